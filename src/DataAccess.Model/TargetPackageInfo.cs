/*
 * Holds a package name on top of BaseInfo, passing ClassId.TargetPackageInfo to the base
 * constructor and tracing its creation.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Type;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// Target package information class
    /// </summary>
    [Serializable]
    public class TargetPackageInfo : BaseInfo
    {
        /// <summary>
        /// Package name
        /// </summary>
        private string m_PackageName;

        /// <summary>
        /// Constructor
        /// </summary>
        public TargetPackageInfo():base(ClassId.TargetPackageInfo)
        {
            SrvcTrace.TraceStart(typeof(TargetPackageInfo),
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // The name starts null, and the property stores any value, null or empty, without
            // checks.
            m_PackageName = null;
        }

        /// <summary>
        /// Package name
        /// </summary>
        public string PackageName
        {
            get { return m_PackageName; }
            set { m_PackageName = value; }
        }
    }
}
