/*
 * Holds one preference set's record: its numeric ID, name, owning application's ID and name,
 * update time, count of contained settings and a comment. It is serializable and built on
 * BaseInfo. The constructor passes ClassId.PreferenceSet to the base, traces its creation and then
 * puts every field in a known starting state. All properties are plain get/set pairs that store
 * whatever they are given, with no range or null checks.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// Informationセット設定情報クラス
    /// </summary>
    [Serializable]
    public class PreferenceSetInfo : BaseInfo
    {
        /// <summary>
        /// セットID
        /// </summary>
        private long m_PreferenceSetID;
        /// <summary>
        /// セット名
        /// </summary>
        private string m_PreferenceSetName;
        /// <summary>
        /// Application ID
        /// </summary>
        private string m_ApplicationID;
        /// <summary>
        /// Application名
        /// </summary>
        private string m_ApplicationName;
        /// <summary>
        /// 更新日時
        /// </summary>
        private DateTime m_UpdateTime;
        /// <summary>
        /// 含まれるDEA設定数
        /// </summary>
        private int m_NumOfPreference;
        /// <summary>
        /// コメント
        /// </summary>
        private string m_Comment;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PreferenceSetInfo()
            : base(ClassId.PreferenceSet)
        {
            SrvcTrace.TraceStart(typeof(PreferenceSetInfo), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

            // A fresh object reads as not yet filled in: ID 0, null set name, application ID and
            // application name, DateTime.MinValue as update time, and zero contained settings.
            this.m_PreferenceSetID = 0;
            this.m_PreferenceSetName = null;
            this.m_ApplicationID = null;
            this.m_ApplicationName = null;
            this.m_UpdateTime = DateTime.MinValue;
            this.m_NumOfPreference = 0;
            // Comment alone starts as an empty string rather than null, so reading it before
            // assignment gives "" while PreferenceSetName, ApplicationID and ApplicationName give
            // null.
            this.m_Comment = string.Empty;
        }

        /// <summary>
        /// セットID
        /// </summary>
        public long PreferenceSetID
        {
            get { return m_PreferenceSetID; }
            // No range check is made, so zero or negative set IDs are stored as given.
            set { m_PreferenceSetID = value; }
        }

        /// <summary>
        /// セット名
        /// </summary>
        public string PreferenceSetName
        {
            get { return m_PreferenceSetName; }
            set { m_PreferenceSetName = value; }
        }

        /// <summary>
        /// Application ID
        /// </summary>
        public string ApplicationID
        {
            get { return m_ApplicationID; }
            set { m_ApplicationID = value; }
        }

        /// <summary>
        /// Application名
        /// </summary>
        public string ApplicationName
        {
            get { return m_ApplicationName; }
            set { m_ApplicationName = value; }
        }

        /// <summary>
        /// 更新日時
        /// </summary>
        public DateTime UpdateTime
        {
            get { return m_UpdateTime; }
            set { m_UpdateTime = value; }
        }

        /// <summary>
        /// 含まれるDEA設定数
        /// </summary>
        public int NumOfPreference
        {
            get { return m_NumOfPreference; }
            // The count is stored as given and is not derived from any list here, so it can
            // disagree with the settings that are actually held elsewhere.
            set { m_NumOfPreference = value; }
        }

        /// <summary>
        /// コメント
        /// </summary>
        public string Comment
        {
            get { return m_Comment; }
            set { m_Comment = value; }
        }
    }
}
