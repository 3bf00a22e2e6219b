/*
 * Holds a task that distributes configuration data. On top of what Task holds, it keeps the target
 * devices, the target groups and the setting data entries to send. The constructor creates all
 * three lists empty, so a new task has no targets and no data until items are added. The setters
 * accept any list, including null.
 */
using System;
using System.Collections.Generic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// 配信情報クラス
    /// </summary>
    [global::System.Serializable]
    public class DistributeConfigurationTask : Task
    {
        /// <summary>
        /// 対象種機リスト
        /// </summary>
        private List<TargetDevice> m_DeviceList;

        /// <summary>
        /// 対象グループリスト
        /// </summary>
        private List<TargetGroup> m_GroupList;

        /// <summary>
        /// 環境設定やコンフィグデータリスト
        /// </summary>
        private List<DistributeSettingData> m_DistributeSettingDataList;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public DistributeConfigurationTask()
        {
            // The lists are created here, not left null, so callers can Add to them right after
            // construction without a null check.
            m_DeviceList = new List<TargetDevice>();
            m_GroupList = new List<TargetGroup>();
            m_DistributeSettingDataList = new List<DistributeSettingData>();
        }

        /// <summary>
        /// 対象種機リストを取得／設定を行います
        /// </summary>
        public List<TargetDevice> DeviceList
        {
            get { return m_DeviceList; }
            set { m_DeviceList = value; }
        }

        /// <summary>
        /// 対象グループリストを取得／設定を行います
        /// </summary>
        public List<TargetGroup> GroupList
        {
            get { return m_GroupList; }
            set { m_GroupList = value; }
        }

        /// <summary>
        /// 環境設定やコンフィグデータリストを取得／設定を行います
        /// </summary>
        public List<DistributeSettingData> DistributeSettingDataList
        {
            get { return m_DistributeSettingDataList; }
            set { m_DistributeSettingDataList = value; }
        }
    }
}
