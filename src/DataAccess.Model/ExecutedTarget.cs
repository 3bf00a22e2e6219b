using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// タスク実行済みターゲット情報クラス
    /// </summary>
    [global::System.Serializable]
    public class ExecutedTarget
    {
        /// <summary>
        /// MEAPアプリケーションユニークID
        /// </summary>
        private long m_ApplicationUniqueId;

        /// <summary>
        /// アプリケーション名
        /// </summary>
        private string m_ApplicationName;

        /// <summary>
        /// アプリケーションバージョン
        /// </summary>
        private string m_ApplicationVersion;

        /// <summary>
        /// アプリケーションID
        /// </summary>
        private string m_ApplicationId;

        /// <summary>
        /// MEAPアプリケーションタイプ
        /// </summary>
        private MEAPApplicationCategoryType m_ApplicationType;

        /// <summary>
        /// ライセンスユニークID
        /// </summary>
        private long m_LicenseUniqueId;

        /// <summary>
        /// ライセンスファイルが格納されているフォルダ名
        /// </summary>
        private string m_LicenseName;

        /// <summary>
        /// ライセンスファイルのID
        /// </summary>
        private string m_LicenseFileId;

        /// <summary>
        /// アプリケーションの実行結果
        /// </summary>
        private Definition.ApplicationResultType m_Result;

        /// <summary>
        /// 初期化のコンストラクタ
        /// </summary>
        public ExecutedTarget()
        {
            SrvcTrace.TraceStart(typeof(ExecutedTarget), Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // The type starts as Unknown and the result as NoExecuted. A target that was never processed
            // can be told apart from one that has a recorded result.
            m_ApplicationType = MEAPApplicationCategoryType.Unknown;
            m_Result = Definition.ApplicationResultType.NoExecuted;
        }

        /// <summary>
        /// MEAPアプリケーションユニークIDのプロパティ
        /// </summary>
        public long ApplicationUniqueId
        {
            // The numeric ids default to 0, and the name, version and licence strings stay null
            // until assigned.
            get { return m_ApplicationUniqueId; }
            set { m_ApplicationUniqueId = value; }
        }

        /// <summary>
        /// アプリケーション名のプロパティ
        /// </summary>
        public string ApplicationName
        {
            get { return m_ApplicationName; }
            set { m_ApplicationName = value; }
        }

        /// <summary>
        /// アプリケーションバージョンのプロパティ
        /// </summary>
        public string ApplicationVersion
        {
            get { return m_ApplicationVersion; }
            set { m_ApplicationVersion = value; }
        }

        /// <summary>
        /// アプリケーションIDのプロパティ
        /// </summary>
        public string ApplicationId
        {
            get { return m_ApplicationId; }
            set { m_ApplicationId = value; }
        }

        /// <summary>
        /// MEAPアプリケーションタイプのプロパティ
        /// </summary>
        public MEAPApplicationCategoryType ApplicationType
        {
            get { return m_ApplicationType; }
            set { m_ApplicationType = value; }
        }

        /// <summary>
        /// ライセンスユニークIDのプロパティ
        /// </summary>
        public long LicenseUniqueId
        {
            get { return m_LicenseUniqueId; }
            set { m_LicenseUniqueId = value; }
        }

        /// <summary>
        /// ライセンスファイルが格納されているフォルダ名のプロパティ
        /// </summary>
        public string LicenseName
        {
            get { return m_LicenseName; }
            set { m_LicenseName = value; }
        }

        /// <summary>
        /// ライセンスファイルのIDのプロパティ
        /// </summary>
        public string LicenseFileId
        {
            get { return m_LicenseFileId; }
            set { m_LicenseFileId = value; }
        }

        /// <summary>
        /// アプリケーションの実行結果のプロパティ
        /// </summary>
        public Definition.ApplicationResultType Result
        {
            get { return m_Result; }
            set { m_Result = value; }
        }
    }
}
