namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
	/// <summary>
	/// 認証方式
	/// </summary>
	public enum WlsAuthType
	{
		/// <summary>
		/// NTLM
		/// </summary>
		Ntlm = 1,
		/// <summary>
		/// SDL
		/// </summary>
		Sdl = 2,
		/// <summary>
		/// DA
		/// </summary>
		Da = 3,
		/// <summary>
		/// Basic
		/// </summary>
		Basic = 4,
		/// <summary>
		/// 未設定
		/// </summary>
		Unknown = 0
	}
}
