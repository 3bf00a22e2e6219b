/*
 * Describes a task that starts applications. On top of the Task fields, it keeps the application
 * IDs to act on and the target devices and groups. Task's constructor runs before this one, so its
 * trace call and field setup happen first; then the three lists start empty, not null.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// Applicationスタートタスククラス
    /// </summary>
    [Serializable]
    public class StartTask : Task
    {
        /// <summary>
        /// Application ID一覧
        /// </summary>
        private List<long> m_ApplicationIdList;
        /// <summary>
        /// 機器リスト
        /// </summary>
        private List<TargetDevice> m_DeviceList;
        /// <summary>
        /// グループリスト
        /// </summary>
        private List<TargetGroup> m_GroupList;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public StartTask()
        {
            SrvcTrace.TraceStart(typeof(Task),
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // Lists are created here so items can be added to a new task at once without null
            // checks.
            m_ApplicationIdList = new List<long>();
            m_DeviceList = new List<TargetDevice>();
            m_GroupList = new List<TargetGroup>();
        }

        /// <summary>
        /// Application ID一覧
        /// </summary>
        public List<long> ApplicationIdList
        {
            get { return m_ApplicationIdList; }
            // Setters replace the list reference, so null can be stored, and the task then shares
            // the given list with the caller.
            set { m_ApplicationIdList = value; }
        }

        /// <summary>
        /// 機器リスト
        /// </summary>
        public List<TargetDevice> DeviceList
        {
            get { return m_DeviceList; }
            set { m_DeviceList = value; }
        }

        /// <summary>
        /// グループリスト
        /// </summary>
        public List<TargetGroup> GroupList
        {
            get { return m_GroupList; }
            set { m_GroupList = value; }
        }
    }
}
