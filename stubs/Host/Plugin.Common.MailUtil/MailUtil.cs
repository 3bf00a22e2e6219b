// Stand-in for Selnevel.ManagementConsole.Plugin.Common.MailUtil.MailUtil of the console (host): the
// task result mail. A plug-in registers its string resources (SetResource) and the resource keys
// of the mail (SetResKey: plug-in name, task kind name, four unused places, then the detail texts
// for all succeeded / all failed / succeeded and failed / aborted); SendMail builds the mail for
// the result (MailID) from those texts, the task and the counts, and delivers it with SmtpClient
// into the pickup folder named by the appSettings key "MailPickupDirectory" (relative: beside the program).
using System;
using System.Configuration;
using System.IO;
using System.Net.Mail;
using System.Text;

using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData.ScenarioConfiguration;

namespace Selnevel.ManagementConsole.Plugin.Common.MailUtil
{
    public partial class MailUtil
    {
        /// <summary>
        /// Result of a task run. The plug-in's tasks name the same four results in three ways, so each name
        /// is one of the four values: the worker ends every run with one of them and each task reads it under
        /// its own names.
        /// </summary>
        public enum MailID
        {
            SUCCESS = 0, ERROR = 1, ERROR_CANCEL = 2, CANCEL = 3,
            Success = SUCCESS, Error = ERROR, SuccessAndError = ERROR_CANCEL, SuccessAndErrorAndAbort = CANCEL, Abort = ERROR_CANCEL, UserCancel = CANCEL,
            TaskSuccess = SUCCESS, TaskError = ERROR, TaskCancelExecFromRetry = ERROR_CANCEL, TaskMeasurementError = CANCEL,
            TaskFinishedAll = SUCCESS, TaskFinishedError = ERROR, TaskFinishedWarning = ERROR_CANCEL, TaskFinishedErrorSpecific = CANCEL,
        }

        /// <summary>appSettings key of the pickup folder the mails are delivered to.</summary>
        public const string PICKUP_DIRECTORY_KEY = "MailPickupDirectory";

        private const int KEY_PLUGIN_NAME = 0;
        private const int KEY_TASK_KIND = 1;
        private const int KEY_DETAIL_FIRST = 6;

        private IL10nResourceManager[] m_resources = new IL10nResourceManager[0];
        private string[] m_resKeys = new string[0];

        public MailUtil()
        {
        }

        /// <summary>Registers the string sources, looked up in the given order.</summary>
        public void SetResource(IL10nResourceManager[] i_resources)
        {
            m_resources = i_resources ?? new IL10nResourceManager[0];
        }

        /// <summary>Sets the resource keys of the mail texts (see the class comment for their order).</summary>
        public void SetResKey(params string[] i_keys)
        {
            m_resKeys = i_keys ?? new string[0];
        }

        /// <summary>
        /// Sends the result mail of the task run to the recipients of the task's mail settings;
        /// i_counts fill the placeholders of the detail text.
        /// </summary>
        public void SendMail(MailID i_mailId, MailConfigData i_mailConfig, ExecutedTaskInfo i_taskInfo, params object[] i_counts)
        {
            if (i_mailConfig == null)
            {
                throw new ArgumentNullException("i_mailConfig");
            }
            if (i_mailConfig.ToAddressList == null || i_mailConfig.ToAddressList.Count == 0)
            {
                // No recipient: there is nobody to send the mail to.
                return;
            }
            string pickup = ConfigurationManager.AppSettings[PICKUP_DIRECTORY_KEY];
            if (string.IsNullOrEmpty(pickup))
            {
                throw new InvalidOperationException("appSettings key " + PICKUP_DIRECTORY_KEY + " is not set.");
            }
            // A relative folder lies beside the program, as the console's other data files do.
            pickup = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pickup);
            Directory.CreateDirectory(pickup);

            string pluginName = text(KEY_PLUGIN_NAME);
            string taskKind = text(KEY_TASK_KIND);
            string detail = text(KEY_DETAIL_FIRST + DetailIndex(i_mailId));
            string taskName = i_taskInfo != null ? i_taskInfo.TaskName : string.Empty;

            StringBuilder body = new StringBuilder();
            body.AppendLine(pluginName + " - " + taskKind);
            body.AppendLine(taskName);
            if (i_taskInfo != null)
            {
                body.AppendLine(i_taskInfo.StartTime.ToString("yyyy/MM/dd HH:mm:ss") + " - " + i_taskInfo.EndTime.ToString("yyyy/MM/dd HH:mm:ss"));
            }
            body.AppendLine(string.Format(detail, i_counts ?? new object[0]));

            using (MailMessage message = new MailMessage())
            {
                message.From = new MailAddress(string.IsNullOrEmpty(i_mailConfig.FromAddress) ? i_mailConfig.ToAddressList[0] : i_mailConfig.FromAddress);
                foreach (string to in i_mailConfig.ToAddressList)
                {
                    message.To.Add(to);
                }
                message.Subject = "[" + pluginName + "] " + taskKind + " " + taskName + " (" + i_mailId + ")";
                message.SubjectEncoding = Encoding.UTF8;
                message.Body = body.ToString();
                message.BodyEncoding = Encoding.UTF8;

                using (SmtpClient client = new SmtpClient())
                {
                    client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                    client.PickupDirectoryLocation = pickup;
                    client.Send(message);
                }
            }
        }

        /// <summary>0: all succeeded, 1: all failed, 2: succeeded and failed, 3: aborted.</summary>
        public static int DetailIndex(MailID i_mailId)
        {
            return (int)i_mailId;
        }

        /// <summary>The text of the key at that place, from the first resource that holds it; else the key itself.</summary>
        private string text(int i_index)
        {
            if (i_index >= m_resKeys.Length || string.IsNullOrEmpty(m_resKeys[i_index]))
            {
                return string.Empty;
            }
            string key = m_resKeys[i_index];
            foreach (IL10nResourceManager resource in m_resources)
            {
                string value = null;
                try
                {
                    value = resource.GetL10nString(key);
                }
                catch (Exception)
                {
                    // A resource set that cannot be loaded is passed over for the next one.
                }
                if (value != null)
                {
                    return value;
                }
            }
            return key;
        }
    }
}
