namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
	/// <summary>
	/// モジュールIDを格納するクラス。
	/// </summary>
	public sealed class ModuleId
	{
		/// <summary>
		/// Module identifiers use bit 28 for this plugin plus a module number in bits 20 to 27.
		/// Bits 0 to 19 and bit 31 are left free.
		/// </summary>
		private ModuleId()
		{
		}

		/// <summary>
		/// Device Application Manager の定義値
		/// </summary>
		public static readonly uint DeviceApplicationManagement =
			0x10000000u;

		/// <summary>
		/// Common プロパティ
		/// </summary>
		public static readonly uint Common =
			DeviceApplicationManagement | 0x00100000u;

		/// <summary>
		/// UI プロパティ
		/// </summary>
		public static readonly uint UI =
			DeviceApplicationManagement | 0x00200000u;

		/// <summary>
		/// DAM UI Libraryモジュール プロパティ
		/// </summary>
		public static readonly uint DamUiLibrary =
			DeviceApplicationManagement | 0x00300000u;

		/// <summary>
		/// Model プロパティ
		/// </summary>
		public static readonly uint Model =
			DeviceApplicationManagement | 0x01000000u;

		/// <summary>
		/// BLL プロパティ
		/// </summary>
		public static readonly uint BLL =
			DeviceApplicationManagement | 0x01100000u;

		/// <summary>
		/// SqlServerDal プロパティ
		/// </summary>
		public static readonly uint SqlServerDal =
			DeviceApplicationManagement | 0x01200000u;

		/// <summary>
		/// Communication プロパティ
		/// </summary>
		public static readonly uint Communication =
			DeviceApplicationManagement | 0x02000000u;

		/// <summary>
		/// ValrotroDam プロパティ
		/// </summary>
		public static readonly uint ValrotroDam =
			DeviceApplicationManagement | 0x02100000u;

		/// <summary>
		/// Mail Utility プロパティ
		/// </summary>
		public static readonly uint MailUtil =
			DeviceApplicationManagement | 0x02200000u;

		/// <summary>
		/// Stub プロパティ
		/// </summary>
		public static readonly uint Stub =
			DeviceApplicationManagement | 0x02300000u;

		/// <summary>
		/// DIS1_WRLプロパティ
		/// </summary>
		public static readonly uint DIS1_WRL =
				DeviceApplicationManagement | 0x02400000u;

		/// <summary>
		/// FileAccessモジュールプロパティ
		/// </summary>
		public static readonly uint FileAccess =
			DeviceApplicationManagement | 0x02500000u;

		/// <summary>
		/// CommandQueue プロパティ
		/// </summary>
		public static readonly uint CommandQueue =
				DeviceApplicationManagement | 0x02600000u;

		/// <summary>
		/// DeviceTarget プロパティ
		/// </summary>
		public static readonly uint DeviceTarget =
				DeviceApplicationManagement | 0x02700000u;

		/// <summary>
		/// RequestProcessor プロパティ
		/// </summary>
		public static readonly uint RequestProcessor =
				DeviceApplicationManagement | 0x02800000u;

		/// <summary>
		/// FileTarget プロパティ
		/// </summary>
		public static readonly uint FileTarget =
				DeviceApplicationManagement | 0x02900000u;

		/// <summary>
		/// MigrateTarget プロパティ
		/// </summary>
		public static readonly uint MigrateTarget =
				DeviceApplicationManagement | 0x02A00000u;

		/// <summary>
		/// SettingDataEditor プロパティ
		/// </summary>
		public static readonly uint SettingDataEditor =
				DeviceApplicationManagement | 0x03000000u;

		/// <summary>
		/// EditorLibrary プロパティ
		/// </summary>
		public static readonly uint EditorLibrary =
				DeviceApplicationManagement | 0x03100000u;

		/// <summary>
		/// SspiInterface プロパティ
		/// </summary>
		public static readonly uint SspiInterface =
				DeviceApplicationManagement | 0x03200000u;

		/// <summary>
		/// WLSAccess プロパティ
		/// </summary>
		public static readonly uint WLSAccess =
			DeviceApplicationManagement | 0x03300000u;
	}
}
