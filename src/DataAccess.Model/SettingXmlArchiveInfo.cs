/*
 * Describes one preference or configuration archive by three strings: the application ID, the
 * archive file name and a file type.
 */
using System;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// 環境設定もしくはコンフィグアーカイブ情報クラス
    /// </summary>
    [global::System.Serializable]
    public class SettingXmlArchiveInfo
    {
        /// <summary>
        /// The three fields are plain strings, and their format is not checked. The constructor
        /// sets each one to null, so callers must check for null before use.
        /// </summary>
        private string m_ApplicationID;
        private string m_ArchiveName;
        private string m_FileType;

        /// <summary>
        /// SettingXmlArchiveInfoクラスのコンストラクタです
        /// </summary>
        public SettingXmlArchiveInfo()
        {
            SrvcTrace.TraceStart(typeof(SettingXmlArchiveInfo), Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            m_ApplicationID = null;
            m_ArchiveName = null;
            m_FileType = null;
        }

        /// <summary>
        /// 配信対象環境設定もしくはコンフィグのアプリケーションIDを取得／設定を行います
        /// </summary>
        public string ApplicationID
        {
            get { return m_ApplicationID; }
            set { m_ApplicationID = value; }
        }

        /// <summary>
        /// 【環境設定もしくはコンフィグ：アーカイブファイル名プロパティです
        /// </summary>
        public string ArchiveName
        {
            get { return m_ArchiveName; }
            set { m_ArchiveName = value; }
        }

        /// <summary>
        /// 【環境設定もしくはコンフィグ：ファイル種別プロパティです
        /// </summary>
        public string FileType
        {
            // FileType is free text here; this class does not enforce any set of allowed values.
            get { return m_FileType; }
            set { m_FileType = value; }
        }
    }
}
