/*
 * Describes a license update task: on top of the Task fields it holds a list of per-device
 * distribution records, each with the applications and licenses to apply.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// ライセンス更新タスク情報クラス
    /// </summary>
    [Serializable]
    public class UpdateLicenseTask : Task
    {
        /// <summary>
        /// アプリケーション配布タスク対象機器情報一覧
        /// </summary>
        private System.Collections.Generic.List<TargetDistributeInfo> m_targetList;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UpdateLicenseTask()
        {
            SrvcTrace.TraceStart(typeof(Task),
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
                .InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // Task's constructor has already run; the target list then starts empty, and its
            // setter accepts any list or null as is.
            m_targetList = new System.Collections.Generic
                .List<TargetDistributeInfo>();
        }

        /// <summary>
        /// アプリケーション配布タスク対象機器情報一覧プロパティ
        /// </summary>
        public System.Collections.Generic.List<TargetDistributeInfo> TargetList
        {
            get { return m_targetList; }
            set { m_targetList = value; }
        }
    }
}
