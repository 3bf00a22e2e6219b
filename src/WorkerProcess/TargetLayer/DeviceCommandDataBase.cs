namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    /// <summary>
    /// Shared base for the device command data classes; every command carries a unique key.
    /// </summary>
    public class DeviceCommandDataBase
    {
        #region member

        /// <summary>
        /// Unique key of the command
        /// </summary>
        private string mUniqueKey = string.Empty;

        #endregion

        #region property
        /// <summary>
        /// Unique key of the command
        /// </summary>
        public string UniqueKey
        {
            // Starts as an empty string, not null; no uniqueness or format check is made here.
            get { return mUniqueKey; }
            set { mUniqueKey = value; }
        }

        #endregion
    }
}
