namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// LEA Target path set class
    /// </summary>
    public class LeaTargetFileArchiveData
    {
        /// <summary>
        /// Application ID
        /// </summary>
        private string m_applicationId = string.Empty;

        /// <summary>
        /// LEA Setting data archive name
        /// </summary>
        private string m_settingDataArchiveName = string.Empty;

        /// <summary>
        /// Key generation character
        /// </summary>
        private string m_signaturePassphrase = string.Empty;

        /// <summary>
        /// Application ID
        /// </summary>
        public string ApplicationID
        {
            // All three fields start as empty strings, but the setters accept null.
            get { return this.m_applicationId; }
            set { this.m_applicationId = value; }
        }

        /// <summary>
        /// LEA Setting data archive name
        /// </summary>
        public string SettingDataArchiveName
        {
            get { return this.m_settingDataArchiveName; }
            set { this.m_settingDataArchiveName = value; }
        }

        /// <summary>
        /// Key generation character
        /// </summary>
        public string SignaturePassphrase
        {
            // This value is held as a plain string in memory and is never cleared by this class.
            get { return this.m_signaturePassphrase; }
            set { this.m_signaturePassphrase = value; }
        }
    }
}
