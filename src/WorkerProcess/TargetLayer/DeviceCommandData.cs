
/*
 * Adds two plain long properties, an application ID and a license ID, to what
 * DeviceCommandDataBase already carries.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
	#region DeviceCommandData
	/// <summary>
	/// 装置情報データ
	/// </summary>
	public class DeviceCommandData:DeviceCommandDataBase
	{
		private long mApplicationId;
		/// <summary>
		/// The accessors do no checking, and both IDs stay zero until they are set.
		/// </summary>
		public long ApplicationID
		{
			get { return mApplicationId; }
			set { mApplicationId = value; }
		}

		private long mLicenseId;
		public long LicenseID
		{
			get { return mLicenseId; }
			set { mLicenseId = value; }
		}
	}
	#endregion
}
