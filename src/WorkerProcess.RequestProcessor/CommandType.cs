namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// ターゲットが機器に対して実行するコマンドの種類。The sub-requests pass 1 for reading the
    /// application information and 8 for device authentication.
    /// </summary>
    internal enum CommandType : uint
    {
        Nop = 0,
        GetAppInfo = 1,
        Install = 2,
        Uninstall = 3,
        SetLicense = 4,
        Start = 5,
        Stop = 6,
        DeviceAuth = 8,
        UpdateConfigureFile = 9,
        DeleteSetting = 10,
        Backup = 11,
    }
}
