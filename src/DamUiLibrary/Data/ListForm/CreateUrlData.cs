using System.Web.UI;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm
{
    /// <summary>
    /// URL creation required data
    /// </summary>
    [System.Serializable]
    public class CreateUrlData
    {
        /// <summary>
        /// Application path
        /// </summary>
        private string m_applicationPath = string.Empty;

        /// <summary>
        /// Port number
        /// </summary>
        private int m_portNo = 0;

        /// <summary>
        /// page
        /// </summary>
        [System.NonSerialized]
        private Page m_page = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public CreateUrlData()
        {
        }

        /// <summary>
        /// Application path
        /// </summary>
        public string ApplicationPath
        {
            get { return m_applicationPath; }
            set { m_applicationPath = value; }
        }

        /// <summary>
        /// Port number
        /// </summary>
        public int PortNo
        {
            get
            {
                // Stays 0 until a caller assigns a port.
                return m_portNo;
            }
            set
            {
                m_portNo = value;
            }
        }

        /// <summary>
        /// page
        /// </summary>
        public Page PageData
        {
            get
            {
                // Always null after this object is deserialized, because the field is excluded
                // from serialization. Reassign the page before building links from it.
                return m_page;
            }
            set
            {
                // The page is held only in memory and is not carried when this object is
                // serialized.
                m_page = value;
            }
        }
    }
}
