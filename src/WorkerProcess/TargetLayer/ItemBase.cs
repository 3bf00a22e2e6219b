namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    /// <summary>
    /// Module : Device target control
    /// Subtitle : Target layer base class definition
    /// </summary>
    internal class ItemBase
    {

        #region enum ItemBase

        /// <summary>
        /// Define the status of the instance
        /// </summary>
        public enum StatusKind : uint
        {
            // Waiting execution.
            Wait = 0,
            // Suspending execution.
            Suspend = 1,
            // Being executed.
            Executing = 2,
            // Terminated正常終了したとき 
            Finished = 3,
            // Terminated処理中に異常が発生したとき.
            Terminate = 4
        }
        #endregion properties

        #region constructor
        /// <summary>
        /// Status starts at 0, which equals StatusKind.Wait, so a new item begins in the waiting
        /// state.
        /// </summary>
        public ItemBase()
        {
            return ;
        } // public ItemBase
        #endregion constructor

        #region properties

        /// <summary>
        /// Indicates the status of command execution
        /// </summary>
        private uint mStatus;
        /// <summary>
        /// Stored as uint rather than StatusKind, so callers cast the enum both ways and any uint
        /// value is accepted without range checking.
        /// </summary>
        public virtual uint Status
        {
            get
            {
                return mStatus;
            }
            set
            {
                mStatus = value;
            }
        }
        #endregion properties
    }
}
