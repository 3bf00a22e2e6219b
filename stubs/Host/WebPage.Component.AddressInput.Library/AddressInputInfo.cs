// Stand-in for the console's mail notification settings (Selnevel.ManagementConsole.WebPage.Component.AddressInput.Library.AddressInputInfo):
// whether a task's end is notified by mail, to whom and in which language.
using System;
using System.Collections.Generic;

namespace Selnevel.ManagementConsole.WebPage.Component.AddressInput.Library
{
    [Serializable]
    public partial class AddressInputInfo
    {
        public AddressInputInfo(bool i_isNotify, string[] i_mailAddresses, string i_language)
        {
            IsNotify = i_isNotify;
            MailAddressList = new List<string>(i_mailAddresses ?? new string[0]);
            SelectLanguage = i_language;
        }

        public bool IsNotify { get; set; }
        public List<string> MailAddressList { get; set; }
        public string SelectLanguage { get; set; }
    }
}
