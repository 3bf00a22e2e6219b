// Stand-in for the console's mail address input component (Selnevel.ManagementConsole.WebPage.Component.AddressInput.AddressInput):
// the part of a task wizard where the user chooses whether the task's end is mailed, and to whom.
// The settings step and the confirmation step are different controls, so the settings being
// edited are kept in the session between them; EntryMailList adds the addresses to the console's
// address book (the file named by the appSetting "MailAddressBookFile", default MailAddresses.txt).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.WebPage.Component.AddressInput.Library;

namespace Selnevel.ManagementConsole.WebPage.Component.AddressInput
{
    public partial class AddressInput : WebControl, INamingContainer
    {
        public enum DisplayType
        {
            Mail,
            Confirm,
            ReadOnly,
        }

        /// <summary>The console version whose layout the component follows.</summary>
        public enum VersionType
        {
            VERSION_300,
            CMC5_3,
        }

        private const string SESSION_KEY = "WebPage.Component.AddressInput";
        private CheckBox m_notify;
        private TextBox m_addresses;
        private TextBox m_language;
        private Label m_error;
        private DisplayType m_displayType = DisplayType.Mail;

        public AddressInput() : base(HtmlTextWriterTag.Div)
        {
        }

        public VersionType BaseVersion { get; set; }
        /// <summary>The plug-in whose mail settings are used.</summary>
        public int OptionPluginID { get; set; }

        private AddressInputInfo Current
        {
            get
            {
                AddressInputInfo info = Page.Session[SESSION_KEY] as AddressInputInfo;
                if (info == null)
                {
                    info = new AddressInputInfo(false, null, null);
                    Page.Session[SESSION_KEY] = info;
                }
                return info;
            }
        }

        protected override void CreateChildControls()
        {
            m_notify = new CheckBox { ID = "chkNotify", Text = "Notify by mail" };
            m_addresses = new TextBox { ID = "txtAddresses", TextMode = TextBoxMode.MultiLine };
            m_language = new TextBox { ID = "txtLanguage" };
            m_error = new Label { ID = "lblError" };
            Controls.Add(m_notify);
            Controls.Add(m_addresses);
            Controls.Add(m_language);
            Controls.Add(m_error);
        }

        public void SetDisplayType(DisplayType i_type)
        {
            m_displayType = i_type;
            EnsureChildControls();
            bool editable = i_type == DisplayType.Mail;
            m_notify.Enabled = editable;
            m_addresses.ReadOnly = !editable;
            m_language.ReadOnly = !editable;
            Show(Current);
        }

        public void SetInfo(AddressInputInfo i_info)
        {
            Page.Session[SESSION_KEY] = i_info;
            EnsureChildControls();
            Show(i_info);
        }

        public AddressInputInfo GetInfo()
        {
            return Current;
        }

        /// <summary>Takes the user's input into the settings being edited.</summary>
        public void SaveInfo()
        {
            EnsureChildControls();
            if (m_displayType != DisplayType.Mail)
            {
                return;
            }
            string[] addresses = m_addresses.Text.Split(new[] { '\r', '\n', ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(a => a.Trim()).Where(a => a.Length > 0).ToArray();
            Page.Session[SESSION_KEY] = new AddressInputInfo(m_notify.Checked, addresses, m_language.Text);
        }

        /// <summary>Checks the input; false with a message when notification is on without a valid address.</summary>
        public bool Comfirm(out string o_message)
        {
            SaveInfo();
            AddressInputInfo info = Current;
            o_message = string.Empty;
            if (info.IsNotify && info.MailAddressList.Count == 0)
            {
                o_message = "Enter a mail address to notify.";
            }
            else if (info.MailAddressList.Any(a => a.IndexOf('@') <= 0 || a.IndexOf('@') == a.Length - 1))
            {
                o_message = "A mail address is not valid.";
            }
            m_error.Text = o_message;
            return o_message.Length == 0;
        }

        public void ClearErrorMessage()
        {
            EnsureChildControls();
            m_error.Text = string.Empty;
        }

        /// <summary>Adds the addresses of the settings to the console's address book.</summary>
        public void EntryMailList()
        {
            string path = ConfigurationManager.AppSettings["MailAddressBookFile"];
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrEmpty(path) ? "MailAddresses.txt" : path);
            HashSet<string> book = new HashSet<string>(File.Exists(path) ? File.ReadAllLines(path) : new string[0], StringComparer.OrdinalIgnoreCase);
            List<string> added = Current.MailAddressList.Where(a => book.Add(a)).ToList();
            if (added.Count > 0)
            {
                File.AppendAllLines(path, added);
            }
        }

        private void Show(AddressInputInfo i_info)
        {
            m_notify.Checked = i_info.IsNotify;
            m_addresses.Text = string.Join(Environment.NewLine, i_info.MailAddressList);
            m_language.Text = i_info.SelectLanguage ?? string.Empty;
        }
    }
}
