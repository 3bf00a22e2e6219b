namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess
{
    /// <summary>
    /// Module error value definition.
    /// </summary>
    internal class ModuleErrId {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ModuleErrId() {
        }

        /// <summary>
        /// The module code : WLSAccess
        /// </summary>
        public static uint WLSAccess = ( uint ) 0x93300000;
    }
}
