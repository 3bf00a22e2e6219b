using System;
using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// ファイルアクセス結果クラス
    /// </summary>
    /// <vermod>1.2.4</vermod>
    [global::System.Serializable]
    public class FileAccessResult
    {
        /// <summary>
        /// TargetID
        /// </summary>
        private long m_targetID;

        /// <summary>
        /// PrefAppIDList
        /// </summary>
        private List<string> m_prefAppIdList;

        /// <summary>
        /// PrefPath
        /// </summary>
        private string m_prefPath;

        /// <summary>
        /// ConfigAppIDList
        /// </summary>
        private List<string> m_configAppIdList;

        /// <summary>
        /// ConfigPath
        /// </summary>
        private string m_configPath;

        /// <summary>
        /// BackupPath
        /// </summary>
        private string m_backupPath;

        /// <summary>
        /// State
        /// </summary>
        private Definition.FileAccessState m_state;

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public FileAccessResult()
        {
            SrvcTrace.TraceStart(typeof(FileAccessResult), Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // The default state is Success. A result that no
            // code updates therefore reads as fully successful. The lists and paths stay null
            // until assigned.
            m_state = Definition.FileAccessState.Success;
        }

        /// <summary>
        /// TargetIDプロパティです
        /// </summary>
        public long TargetID
        {
            get { return m_targetID; }
            set { m_targetID = value; }
        }

        /// <summary>
        /// PrefAppIDListを取得／設定します
        /// </summary>
        public List<string> PrefAppIdList
        {
            // Unlike the lists in other model classes, this list is not created in the constructor
            // and is null until set.
            get { return m_prefAppIdList; }
            set { m_prefAppIdList = value; }
        }

        /// <summary>
        /// PrefPathを取得／設定します
        /// </summary>
        public string PrefPath
        {
            get { return m_prefPath; }
            set { m_prefPath = value; }
        }

        /// <summary>
        /// ConfigAppIDListを取得／設定します
        /// </summary>
        public List<string> ConfigAppIdList
        {
            get { return m_configAppIdList; }
            set { m_configAppIdList = value; }
        }

        /// <summary>
        /// ConfigPathを取得／設定します
        /// </summary>
        public string ConfigPath
        {
            get { return m_configPath; }
            set { m_configPath = value; }
        }

        /// <summary>
        /// BackupPathを取得／設定します
        /// </summary>
        public string BackupPath
        {
            get { return m_backupPath; }
            set { m_backupPath = value; }
        }

        /// <summary>
        /// Stateを取得／設定します
        /// </summary>
        public Definition.FileAccessState State
        {
            get { return m_state; }
            set { m_state = value; }
        }

    }
}
