namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// Life cycle of an application in the application library: registered, being installed,
    /// installed. ApplicationFullList puts the numbers of these states into its lists, where they
    /// are compared with the application's category (AppType): each stands for the category of
    /// applications (MEAPApplicationCategoryType) that the lists show in that state, the three
    /// categories an application file may hold.
    /// </summary>
    internal static class LifeCycleState
    {
        internal enum AppState : uint
        {
            Registered = 3,     // LoginService
            Installing = 1,     // System
            Installed = 0       // Normal
        }
    }
}
