namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand
{
    using Common.Definition;

    /// <summary>
    /// Holds one lookup array per operation area. In each array an entry's position is the lookup
    /// key and its value is the result code to report. An index outside an array's bounds throws
    /// IndexOutOfRangeException, so callers must check the length before indexing.
    /// </summary>
    public sealed class CommonSoapFaultTable
    {
        /// <summary>
        /// Has 14 entries (0–13). Only position 2 maps to Network and only
        /// position 13 maps to Timeout. Every other position maps to
        /// Others.
        /// </summary>
        private static readonly ApplicationResultType[] m_DIS = new ApplicationResultType[] { 
            ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Network, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, 
            ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Timeout
         };
        /// <summary>
        /// Has 64 entries (0–63), ten per row, so row r, column c is index 10*r + c. For example,
        /// index 19 is InvalidApplication and index 63 is VerifyPassword.
        /// Inserting or removing an entry shifts every later key, so new codes go at the end.
        /// </summary>
        private static ApplicationResultType[] m_Install = new ApplicationResultType[] { 
            ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.InvalidApplication, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, 
            ApplicationResultType.InvalidApplication, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.InvalidApplication, 
            ApplicationResultType.InvalidApplication, ApplicationResultType.Others, ApplicationResultType.InvalidApplication, ApplicationResultType.InvalidApplication, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.File, ApplicationResultType.InvalidApplication, ApplicationResultType.Others, 
            ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.ApplicationStateFault, 
            ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, 
            ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, 
            ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.VerifyPassword
         };
        /// <summary>
        /// Has 7 entries (0–6), and every one maps to Others. The array length still
        /// sets the range of valid keys.
        /// </summary>
        private static ApplicationResultType[] m_Service = new ApplicationResultType[] { 
            ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others
         };
        /// <summary>
        /// Has 45 entries (0–44), ten per row. Indexes 15–17 map to Network,
        /// index 34 to ApplicationNotInstalled, and index 44 to VerifyPassword.
        /// As with the other tables, an entry's position is its key, so the order must not change.
        /// </summary>
        private static ApplicationResultType[] m_Application = new ApplicationResultType[] { 
            ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, 
            ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Network, ApplicationResultType.Network, ApplicationResultType.Network, ApplicationResultType.Others, ApplicationResultType.Others, 
            ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.InvalidApplication, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Timeout, ApplicationResultType.Others, 
            ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.ApplicationNotInstalled, ApplicationResultType.ApplicationStateFault, ApplicationResultType.ApplicationRunning, ApplicationResultType.LicenseFileFault, ApplicationResultType.CapacityFull, ApplicationResultType.CapacityFull, 
            ApplicationResultType.Others, ApplicationResultType.Others, ApplicationResultType.InvalidApplication, ApplicationResultType.InvalidApplication, ApplicationResultType.VerifyPassword
         };

        /// <summary>
        /// The constructor is private and all members are static, so the class is never
        /// instantiated.
        /// </summary>
        private CommonSoapFaultTable()
        {
        }

        /// <summary>
        /// Returns the shared array itself rather than a copy. A write through this reference
        /// changes the mapping for every caller, so callers must treat it as read-only.
        /// </summary>
        public static ApplicationResultType[] DIS
        {
            get
            {
                return m_DIS;
            }
        }

        /// <summary>
        /// Returns the shared array itself. Every key in this table resolves to Others.
        /// </summary>
        public static ApplicationResultType[] Service
        {
            get
            {
                return m_Service;
            }
        }

        /// <summary>
        /// Returns the shared array itself, which has 64 entries. Writes through it affect all
        /// callers.
        /// </summary>
        public static ApplicationResultType[] Install
        {
            get
            {
                return m_Install;
            }
        }

        /// <summary>
        /// Returns the shared array itself, which has 45 entries. Writes through it affect all
        /// callers.
        /// </summary>
        public static ApplicationResultType[] Application
        {
            get
            {
                return m_Application;
            }
        }
    }
}
