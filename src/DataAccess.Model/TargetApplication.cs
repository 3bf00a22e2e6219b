using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Type;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// Target Application information class
    /// </summary>
    [Serializable]
    public class TargetApplication : BaseInfo
    {
        #region Member variable
        /// <summary>
        /// Application uniqe ID
        /// </summary>
        private long m_AppUniqueID;

        /// <summary>
        /// License unique ID
        /// </summary>
        private long m_LicenseUniqueID;

        /// <summary>
        /// License select flag
        /// </summary>
        private bool m_LicenseSelectFlag;
        #endregion

        #region Constractor
        /// <summary>
        /// Constructor
        /// </summary>
        public TargetApplication()
            : base(ClassId.BaseInfo)
        {
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Application uniqe ID
        /// </summary>
        public long AppUniqueID
        {
            // The constructor assigns nothing, so a new instance reads 0 for both unique IDs and
            // false for the selection flag.
            get { return m_AppUniqueID; }
            set { m_AppUniqueID = value; }
        }

        /// <summary>
        /// License unique ID
        /// </summary>
        public long LicenseUniqueID
        {
            get { return m_LicenseUniqueID; }
            set { m_LicenseUniqueID = value; }
        }

        /// <summary>
        /// License select flag
        /// </summary>
        public bool LicenseSelectFlag
        {
            // The licence selection flag is stored independently of LicenseUniqueID, and nothing
            // here ties the two together.
            get { return m_LicenseSelectFlag; }
            set { m_LicenseSelectFlag = value; }
        }
        #endregion
    }
}
