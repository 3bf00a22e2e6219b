namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL
{
    /// <summary>
    /// Data layer of the SMS authentication settings per user and device (table DamAuthSetSms).
    /// The business layer makes no call through it, so it declares no members.
    /// </summary>
    public interface IDeviceAuthSms
    {
    }
}
