namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
    /// <summary>
    /// FileAccessInfo Class.
    /// </summary>
    public class FileAccessInfo
    {
        #region Properties
        /// <summary>
        /// Extraction Temporary folder Path.
        /// </summary>
        private string m_extractTempPath;
        /// <summary>
        /// Extraction Temporary folder Path.
        /// </summary>
        public string ExtractTempPath
        {
            // Plain holder for a temporary extraction folder path; no check is made on the value.
            get { return m_extractTempPath; }
            set { m_extractTempPath = value; }
        }

        #endregion

    }
}
