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
        /// Has 14 entries (0–13). Only position 2 maps to DM_DEVICE_COMMUNICATION_FAILED and only
        /// position 13 maps to DM_DEVICE_COMMUNICATION_TIMEOUT. Every other position maps to
        /// DM_INTERNAL_ERROR.
        /// </summary>
        private static readonly ApplicationResultType[] m_DIS = new ApplicationResultType[] { 
            ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_DEVICE_COMMUNICATION_FAILED, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, 
            ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_DEVICE_COMMUNICATION_TIMEOUT
         };
        /// <summary>
        /// Has 64 entries (0–63), ten per row, so row r, column c is index 10*r + c. For example,
        /// index 19 is DM_INVALID_PARAMETER_TAG and index 63 is DM_ADMINISTRATOR_PASSWORD_ERROR.
        /// Inserting or removing an entry shifts every later key, so new codes go at the end.
        /// </summary>
        private static ApplicationResultType[] m_Install = new ApplicationResultType[] { 
            ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INVALID_SCRIPT_FILE_FORMAT, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, 
            ApplicationResultType.DM_INVALID_SCRIPT_FILE_FORMAT, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INVALID_PARAMETER_TAG, 
            ApplicationResultType.DM_INVALID_SCRIPT_FILE_FORMAT, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INVALID_SCRIPT_FILE_FORMAT, ApplicationResultType.DM_INVALID_INPUT_PARAMETER_VALUE_OR_RANGE_OUT, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_FILE_IO_ERROR, ApplicationResultType.DM_INVALID_SCRIPT_FILE_FORMAT, ApplicationResultType.DM_INTERNAL_ERROR, 
            ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_CUP_WAITING_DATA, ApplicationResultType.DM_INVALID_OPERATION_SEQUENCE, 
            ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_NOT_CONNECTED_TO_CUP, ApplicationResultType.DM_CUP_NO_SERVICE, ApplicationResultType.DM_CUP_NO_SERVICE, ApplicationResultType.DM_CUP_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_CUP_FAIL_READ_OPERATOR_LIST, ApplicationResultType.DM_CUP_OPERATION_COLLISION, ApplicationResultType.DM_INTERNAL_ERROR, 
            ApplicationResultType.DM_CUP_UNSUPPORTED_OPERATION, ApplicationResultType.DM_CUP_INVALID_INPUT_TYPE, ApplicationResultType.DM_CUP_INVALID_INPUT_VALUE_RANGE_OUT, ApplicationResultType.DM_CUP_DEVICE_DATA_UNREADY, ApplicationResultType.DM_CUP_DEVICE_DATA_UNREADY, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_CUP_INVALID_RETURN_TYPE, ApplicationResultType.DM_CUP_DATA_NONCOMPLIANCE, ApplicationResultType.DM_CUP_INTERNAL_DATA_ERROR, 
            ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_CUP_SENSOR_FAIL, ApplicationResultType.DM_CUP_UNMATCHING_SERVICE_PROFILE, ApplicationResultType.DM_ADMINISTRATOR_PASSWORD_ERROR
         };
        /// <summary>
        /// Has 7 entries (0–6), and every one maps to DM_INTERNAL_ERROR. The array length still
        /// sets the range of valid keys.
        /// </summary>
        private static ApplicationResultType[] m_Service = new ApplicationResultType[] { 
            ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR
         };
        /// <summary>
        /// Has 45 entries (0–44), ten per row. Indexes 15–17 map to DM_DEVICE_COMMUNICATION_FAILED,
        /// index 34 to DM_APPLICATION_NOT_FOUND, and index 44 to DM_ADMINISTRATOR_PASSWORD_ERROR.
        /// As with the other tables, an entry's position is its key, so the order must not change.
        /// </summary>
        private static ApplicationResultType[] m_Application = new ApplicationResultType[] { 
            ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, 
            ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_DEVICE_COMMUNICATION_FAILED, ApplicationResultType.DM_DEVICE_COMMUNICATION_FAILED, ApplicationResultType.DM_DEVICE_COMMUNICATION_FAILED, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, 
            ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INVALID_INPUT_FILE, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_UPDATE_DEVICE_TIMEOUT_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, 
            ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_APPLICATION_NOT_FOUND, ApplicationResultType.DM_APPLICATION_ALREADY_INSTALLED, ApplicationResultType.DM_APPLICATION_RUNNING, ApplicationResultType.DM_APPLICATION_LICENSE_ERROR, ApplicationResultType.DM_INSUFFICIENT_MEMORY, ApplicationResultType.DM_INSUFFICIENT_STORAGE, 
            ApplicationResultType.DM_CUP_FAIL_READ_OPERATOR_LIST, ApplicationResultType.DM_INTERNAL_ERROR, ApplicationResultType.DM_APPLICATION_DEPENDENCY_ERROR, ApplicationResultType.DM_APPLICATION_VERSION_ERROR, ApplicationResultType.DM_ADMINISTRATOR_PASSWORD_ERROR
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
        /// Returns the shared array itself. Every key in this table resolves to DM_INTERNAL_ERROR.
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
