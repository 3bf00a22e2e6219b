// Stand-in for Selnevel.ManagementConsole.Plugin.Common.SrvcData.ScenarioConfiguration.MailConfigData of the console (host):
// the sender and receivers of a notification mail, as a plug-in hands them to the console's MailUtil.
using System;
using System.Collections.Generic;

namespace Selnevel.ManagementConsole.Plugin.Common.SrvcData.ScenarioConfiguration
{
    [Serializable]
    public partial class MailConfigData
    {
        public MailConfigData()
        {
            MailTo = new List<string>();
        }

        /// <summary>The sender address.</summary>
        public string MailFrom { get; set; }

        /// <summary>The receiver addresses.</summary>
        public List<string> MailTo { get; set; }
    }
}
