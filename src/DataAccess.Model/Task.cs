/*
 * Base record for tasks: task ID, task type, user ID, notification flag, mail address list and
 * language, built on BaseInfo with ClassId.Task. The start, stop, uninstall and license-update
 * tasks derive from it, so this constructor runs before theirs. Only MailAddressList checks its
 * input, through the inherited ValidateArrayList; the other properties store values as given.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Type;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// Task class
    /// </summary>
    [Serializable]
    public class Task : BaseInfo
    {
        /// <summary>
        /// The property name handed to ValidateArrayList together with the new value.
        /// </summary>
        private static readonly string PROP_MAILADDRESSLIST = "MailAddressList";

        /// <summary>
        /// Task ID
        /// </summary>
        private int m_TaskId;
        /// <summary>
        /// Task type
        /// </summary>
        private TaskType m_Type;
        /// <summary>
        /// ユーザID
        /// </summary>
        private long m_UserID;
        /// <summary>
        /// Notification flag
        /// </summary>
        private bool m_NotificationFlg;
        /// <summary>
        /// Mail Address List
        /// </summary>
        private List<string> m_MailAddressList;
        /// <summary>
        /// Language
        /// </summary>
        private string m_Language;

        /// <summary>
        /// Constructor
        /// </summary>
        public Task()
            : base(ClassId.Task)
        {
            SrvcTrace.TraceStart(typeof(Task),
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            m_TaskId = 0;
            // The type starts as TaskType.Unknown, and the address list starts empty rather than
            // null, so addresses can be added to a new task without a setter call.
            m_Type = TaskType.Unknown;
            m_UserID = 0;
            m_NotificationFlg = false;
            m_MailAddressList = new List<string>();
            // Language stays null until a value is set.
            m_Language = null;
        }

        /// <summary>
        /// Task ID
        /// </summary>
        public int TaskID
        {
            get { return m_TaskId; }
            set { m_TaskId = value; }
        }

        /// <summary>
        /// Task type
        /// </summary>
        public TaskType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        /// <summary>
        /// ユーザID
        /// </summary>
        public long UserID
        {
            get { return m_UserID; }
            set { m_UserID = value; }
        }

        /// <summary>
        /// Notification flag
        /// </summary>
        public bool NotificationFlg
        {
            get { return m_NotificationFlg; }
            set { m_NotificationFlg = value; }
        }

        /// <summary>
        /// 電子メールアドレスリスト
        /// </summary>
        public List<string> MailAddressList
        {
            get { return m_MailAddressList; }
            set
            {
                // Validation runs before assignment: if ValidateArrayList throws,
                // m_MailAddressList keeps its previous list. The string element type and the two
                // false flags are passed to it as they stand.
                ValidateArrayList(PROP_MAILADDRESSLIST, value, typeof(string),
                    false, false);
                m_MailAddressList = value;
            }
        }
        /// <summary>
        /// Language
        /// </summary>
        public string Language
        {
            get { return m_Language; }
            set { m_Language = value; }
        }
    }
}
