using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Configuration.Data;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// Configuration情報インポート結果クラス
    /// </summary>
    [Serializable]
    public class ConfigurationImportResult
    {
        /// <summary>
        /// Configuration情報
        /// </summary>
        private ConfigurationData m_ConfigurationData;

        /// <summary>
        /// インポート結果
        /// </summary>
        private SettingFileImportResult m_ImportResult;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ConfigurationImportResult()
        {
            // Does not derive from BaseInfo. Tracing runs on every construction.
            SrvcTrace.TraceStart(typeof(ConfigurationImportResult),
                InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // The result starts as OtherError (no import done yet). ConfigurationData is left null until it is set.
            m_ImportResult = SettingFileImportResult.OtherError;
        }

        /// <summary>
        /// Configuration情報
        /// </summary>
        public ConfigurationData ConfigurationData
        {
            get { return m_ConfigurationData; }
            set { m_ConfigurationData = value; }
        }

        /// <summary>
        /// インポート結果
        /// </summary>
        public SettingFileImportResult ImportResult
        {
            get { return m_ImportResult; }
            set { m_ImportResult = value; }
        }
    }
}
