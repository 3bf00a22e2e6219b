using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// Target Group class
    /// </summary>
    [Serializable]
    public class TargetGroup : BaseInfo
    {
        /// <summary>
        /// Group ID
        /// </summary>
        private int m_GroupId;

        /// <summary>
        /// Parent Group ID
        /// </summary>
        private int m_ParentGroupId;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TargetGroup()
            : base(ClassId.Task)
        {
            // Tracing runs on every construction. Both IDs keep their default of 0.
            SrvcTrace.TraceStart(typeof(Task),
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Group ID
        /// </summary>
        public int GroupId
        {
            // GroupId and ParentGroupId are int, the same width as TargetDevice.ParentGroupId.
            get { return m_GroupId; }
            set { m_GroupId = value; }
        }

        /// <summary>
        /// Parent Group ID
        /// </summary>
        public int ParentGroupId
        {
            get { return m_ParentGroupId; }
            set { m_ParentGroupId = value; }
        }
    }
}
