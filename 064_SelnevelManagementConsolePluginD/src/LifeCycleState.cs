namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// Life cycle of an application in the application library: registered, being installed,
    /// installed. ApplicationFullList puts the numbers of these states into its lists.
    /// </summary>
    internal static class LifeCycleState
    {
        internal enum AppState : uint
        {
            Registered,
            Installing,
            Installed
        }
    }
}
