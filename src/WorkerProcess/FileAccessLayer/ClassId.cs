namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer
{
	#region ClassId class

	/// <summary>
	/// クラス識別子
	/// </summary>
	internal class ClassId
	{
		#region Constract/Destract
		/// <summary>
		/// コンストラクタ
		/// </summary>
		private ClassId ()
		{
		}
		#endregion Constract/Destract

		#region Field
		/// <summary>FileAccessTarget</summary>
		public static readonly uint FileAccessTarget = 16384u;
		/// <summary>FileManager</summary>
		public static readonly uint FileManager = 32768u;
		/// <summary>FileCommandBase</summary>
		public static readonly uint FileCommandBase = 49152u;
		/// <summary>FileCommandExport</summary>
		public static readonly uint FileCommandExport = 65536u;
		/// <summary>FileCommandImport</summary>
		public static readonly uint FileCommandImport = 81920u;
		#endregion Field
	}
	#endregion ClassId class
}
