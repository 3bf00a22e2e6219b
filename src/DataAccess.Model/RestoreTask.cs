/*
 * Holds a restore task: one target device and the ID of the backup to restore, on top of what Task
 * holds.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// リストアタスク情報クラス
    /// </summary>
    /// <vermod>1.2.5</vermod>
    [global::System.Serializable]
    public class RestoreTask : Task
    {
        /// <summary>
        /// 対象種機
        /// </summary>
        private TargetDevice m_Device;

        /// <summary>
        /// バックアップID
        /// </summary>
        private long m_BackupID;

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public RestoreTask()
        {
            // Device is created here, so it is non-null unless a caller assigns null. BackupID
            // starts at 0 until it is set.
            m_Device = new TargetDevice();
            m_BackupID = 0;
        }

        /// <summary>
        /// 対象種機を取得／設定を行います
        /// </summary>
        public TargetDevice Device
        {
            get { return m_Device; }
            set { m_Device = value; }
        }

        /// <summary>
        /// バックアップIDを取得／設定を行います
        /// </summary>
        public long BackupID
        {
            get { return m_BackupID; }
            set { m_BackupID = value; }
        }
    }
}
