// Stand-in for Selnevel.ManagementConsole.Plugin.Common.SrvcData.ScenarioConfiguration.MailConfigData of the console (host):
// the sender and receivers of a notification mail, as a plug-in hands them to the console's MailUtil.
using System;
using System.Collections.Generic;

namespace Selnevel.ManagementConsole.Plugin.Common.SrvcData.ScenarioConfiguration
{
    [Serializable]
    public partial class MailConfigData
    {
        private List<string> m_toAddressList = new List<string>();

        public string FromAddress { get; set; }

        public List<string> ToAddressList
        {
            get { return m_toAddressList; }
            set { m_toAddressList = value; }
        }
    }
}
