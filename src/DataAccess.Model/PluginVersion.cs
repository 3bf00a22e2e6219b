using System;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// バージョン情報
    /// </summary>
    [global::System.Serializable]
    public class PluginVersion
    {
        /// <summary>
        /// メンバ変数:バージョンを表す数値を保持します
        /// </summary>
        private int m_version;

        /// <summary>
        /// メンバ変数:状態を示す情報を保持します
        /// </summary>
        private Definition.PluginStatus m_status;
        
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public PluginVersion()
        {
            SrvcTrace.TraceStart(typeof(PluginVersion), Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // Version 0 with status Success is the state before any version has been read.
            m_version = 0;
            m_status = Definition.PluginStatus.Success;
        }

        /// <summary>
        /// バージョンを表す数値プロパティです
        /// </summary>
        public int Version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        /// <summary>
        /// 状態を示す情報プロパティです
        /// </summary>
        public Definition.PluginStatus Status
        {
            get { return m_status; }
            set { m_status = value; }
        }
    }
}
