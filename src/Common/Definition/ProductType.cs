namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
	/// <summary>
	/// ProductTypeテーブルの機種種別のうち、シリアルナンバーをMACアドレスから作る機種。
	/// The ids continue the ProductType table ids named in DefinitionDBInfo (LBP 3, OTR 4, MFP 8,
	/// uscLBP 11, uscOTR 12, uscMFP 13); the first commit does not give these two, so they take
	/// the next free ids and the schema's ProductType table must use the same.
	/// </summary>
	public enum ProductType
	{
		/// <summary>DynamicSegment機種</summary>
		DynamicSegment = 14,

		/// <summary>Shooter機種</summary>
		Shooter = 15
	}
}
