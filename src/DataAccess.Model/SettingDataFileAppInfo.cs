/*
 * Pairs the application ID of a preference or configuration file with a list of application
 * version strings.
 */
using System;
using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// 環境設定情報/コンフィグファイル情報クラス
    /// </summary>
    [global::System.Serializable]
    public class SettingDataFileAppInfo
    {
        /// <summary>
        /// The application ID for the setting data. It starts null.
        /// </summary>
        private string m_ApplicationID;
        private List<string> m_AppVersionList;

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public SettingDataFileAppInfo()
        {
            SrvcTrace.TraceStart(typeof(SettingDataFileAppInfo), Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            m_ApplicationID = null;
            // The list starts empty, not null, so AppVersionList can be looped over or added to
            // right after construction. Its setter can still replace it with null.
            m_AppVersionList = new List<string>();
        }

        /// <summary>
        /// 環境設定もしくはコンフィグのアプリケーションIDを取得／設定を行います
        /// </summary>
        public string ApplicationID
        {
            get { return m_ApplicationID; }
            set { m_ApplicationID = value; }
        }


        /// <summary>
        /// アプリケーションバージョンリストを取得／設定を行います
        /// </summary>
        public List<string> AppVersionList
        {
            get { return m_AppVersionList; }
            set { m_AppVersionList = value; }
        }
    }
}
