namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
	/// <summary>
	/// モジュールエラーIDを格納するクラス。
	/// </summary>
	public sealed class ModuleErrId
	{
		/// <summary>
		/// Holds only static members. Every value is the matching ModuleId with the top bit
		/// 0x80000000 set, marking it as an error identifier.
		/// </summary>
		private ModuleErrId()
		{
		}

		//Device Application Management
		public static readonly uint DeviceApplicationManagement = (
			0x80000000u |
			ModuleId.DeviceApplicationManagement);

		/// <summary>
		/// 共通モジュール
		/// </summary>
		public static readonly uint Common = (
			0x80000000u |
			ModuleId.Common);

		/// <summary>
		/// UIモジュール
		/// </summary>
		public static readonly uint UI = (
			0x80000000u
			| ModuleId.UI);

		/// <summary>
		/// DAM UI Libraryモジュール
		/// </summary>
		public static readonly uint DamUiLibrary = (
			0x80000000u
			| ModuleId.DamUiLibrary);

		/// <summary>
		/// Modelモジュール
		/// </summary>
		public static readonly uint Model = (
			0x80000000u
			| ModuleId.Model);

		/// <summary>
		/// BLLモジュール
		/// </summary>
		public static readonly uint BLL = (
			0x80000000u
			| ModuleId.BLL);

		/// <summary>
		/// SQL_SERVER DAL Manager
		/// </summary>
		public static readonly uint SqlServerDal = (
			0x80000000u |
			ModuleId.SqlServerDal);

		/// <summary>
		/// Communication Utilityモジュール
		/// </summary>
		public static readonly uint Communication = (
			0x80000000u
			| ModuleId.Communication);

		/// <summary>
		/// ValrotroDam
		/// </summary>
		public static readonly uint ValrotroDam = (
			0x80000000u
			| ModuleId.ValrotroDam);

		/// <summary>
		/// Mail Utility
		/// </summary>
		public static readonly uint MailUtil = (
			0x80000000u
			| ModuleId.MailUtil);

		/// <summary>
		/// Stubモジュール
		/// </summary>
		public static readonly uint Stub = (
			0x80000000u
			| ModuleId.Stub);

		/// <summary>
		/// DIS1_WRL モジュール
		/// </summary>
		public static readonly uint DIS1_WRL = (
			0x80000000u
			| ModuleId.DIS1_WRL);
		/// <summary>
		/// CommandQueue
		/// </summary>
		public static readonly uint CommandQueue = (
			0x80000000u
			| ModuleId.CommandQueue);
		/// <summary>
		/// DeviceTarget
		/// </summary>
		public static readonly uint DeviceTarget = (
			0x80000000u
			| ModuleId.DeviceTarget);
		/// <summary>
		/// RequestProcessor
		/// </summary>
		public static readonly uint RequestProcessor = (
			0x80000000u
			| ModuleId.RequestProcessor);
		/// <summary>
		/// FileTaret
		/// </summary>
		public static readonly uint FileTarget = (
			0x80000000u
			| ModuleId.FileTarget);
		/// <summary>
		/// MigrateTaret
		/// </summary>
		public static readonly uint MigrateTarget = (
			0x80000000u
			| ModuleId.MigrateTarget);
		/// <summary>
		/// SettingDataEditor
		/// </summary>
		public static readonly uint SettingDataEditor = (
			0x80000000u
			| ModuleId.SettingDataEditor);
		/// <summary>
		/// EditorLibrary
		/// </summary>
		public static readonly uint EditorLibrary = (
			0x80000000u
			| ModuleId.EditorLibrary);
		/// <summary>
		/// FileAccess
		/// </summary>
		public static readonly uint FileAccess = (
			0x80000000u
			| ModuleId.FileAccess);
		/// <summary>
		/// SspiInterface
		/// </summary>
		public static readonly uint SspiInterface = (
			0x80000000u
			| ModuleId.SspiInterface);
		/// <summary>
		/// WLSAccessプロック
		/// </summary>
		public static readonly uint WLSAccess = (
			0x80000000u
			| ModuleId.WLSAccess);
	}
}
