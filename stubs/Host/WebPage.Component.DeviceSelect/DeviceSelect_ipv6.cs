// Stand-in for the console's device select component (Selnevel.ManagementConsole.WebPage.Component.DeviceSelect):
// the wizard step where the user picks target devices and device groups from the console's
// managed devices, and the filter list and filter detail steps that go with it. The managed
// devices are read from the file named by the appSetting "ManagedDeviceFile" (default
// ManagedDevices.xml in the application base folder):
//   <Devices><Device id="1" name="MFP-1" ip="127.0.0.1" ipv6="" model="" serial="" groups="1,2" /></Devices>
// Saved filters (a name and a device name part) are kept in the session.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using Selnevel.ManagementConsole.Framework.DeviceGroupManagement.Bll;
using Selnevel.ManagementConsole.Framework.GroupManagement.Model;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.Constants;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.DBAccesser.Model;

namespace Selnevel.ManagementConsole.WebPage.Component.DeviceSelect
{
    public partial class DeviceSelect_ipv6 : WebControl, INamingContainer
    {
        /// <summary>The tool bar buttons the component predefines (devices: D, groups: G).</summary>
        public enum DefaultToolBarKey
        {
            TB_D_ADD = 1,
            TB_D_SEARCH = 2,
            TB_D_MY_FILTER = 3,
            TB_D_FILTER_START = 5,
            TB_G_ADD = 11,
            TB_G_SEARCH = 12,
            TB_G_MY_FILTER = 13,
            TB_G_FILTER_START = 15,
        }

        private const string SESSION_KEY = "WebPage.Component.DeviceSelect.";
        private readonly List<int> m_deviceToolBar = new List<int>();
        private readonly List<int> m_groupToolBar = new List<int>();
        private CheckBoxList m_devices;
        private CheckBoxList m_groups;

        public DeviceSelect_ipv6() : base(HtmlTextWriterTag.Div)
        {
            AddMaxCount = int.MaxValue;
        }

        /// <summary>Raised with an exception met inside the component.</summary>
        public event NotifyException NotifyExceptionEvent;

        /// <summary>Raised when the user asks for the filter list.</summary>
        public EventHandler FilterEvent { get; set; }

        /// <summary>Narrows the devices offered.</summary>
        public DefaultFilter_ipv6 DefFilter { get; set; }

        public bool GroupListVisible { get; set; }

        /// <summary>Most devices that can be picked.</summary>
        public int AddMaxCount { get; set; }

        public void AddDeviceToolBar(int i_key)
        {
            m_deviceToolBar.Add(i_key);
        }

        public void AddDeviceToolBar(DefaultToolBarKey i_key)
        {
            m_deviceToolBar.Add((int)i_key);
        }

        public void AddGroupToolBar(int i_key)
        {
            m_groupToolBar.Add(i_key);
        }

        public void AddGroupToolBar(DefaultToolBarKey i_key)
        {
            m_groupToolBar.Add((int)i_key);
        }

        protected override void CreateChildControls()
        {
            m_devices = new CheckBoxList { ID = "cblDevices" };
            m_groups = new CheckBoxList { ID = "cblGroups" };
            Controls.Add(m_groups);
            Controls.Add(m_devices);
            if (m_deviceToolBar.Contains((int)DefaultToolBarKey.TB_D_MY_FILTER) || m_groupToolBar.Contains((int)DefaultToolBarKey.TB_G_MY_FILTER))
            {
                LinkButton filter = new LinkButton { ID = "lnbFilter", Text = "My filters" };
                filter.Click += (s, e) => { if (FilterEvent != null) FilterEvent(this, e); };
                Controls.Add(filter);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                EnsureChildControls();
                if (m_devices.Items.Count == 0)
                {
                    List<DeviceInfo_IPv6> devices = ManagedDevices.Load();
                    if (DefFilter != null)
                    {
                        DefFilter(ref devices);
                    }
                    foreach (DeviceInfo_IPv6 device in devices)
                    {
                        m_devices.Items.Add(new ListItem(device.DeviceName + " (" + device.IPAddress + ")",
                            device.DeviceID.ToString(CultureInfo.InvariantCulture)));
                    }
                    foreach (GroupInfo group in new DeviceGroup().GetChildren(0))
                    {
                        m_groups.Items.Add(new ListItem(group.GroupName, group.GroupId.ToString(CultureInfo.InvariantCulture)));
                    }
                    ApplySelection();
                }
                m_groups.Visible = GroupListVisible;
            }
            catch (Exception ex)
            {
                if (NotifyExceptionEvent == null)
                {
                    throw;
                }
                NotifyExceptionEvent(ex);
            }
        }

        /// <summary>Shows the groups and devices as picked (when a task is edited).</summary>
        public void SetSelectTarget(List<EditInfoGroup> i_groups, List<EditInfoDevice> i_devices)
        {
            Page.Session[SESSION_KEY + "groups"] = (i_groups ?? new List<EditInfoGroup>()).Select(g => g.GroupID).ToList();
            Page.Session[SESSION_KEY + "devices"] = (i_devices ?? new List<EditInfoDevice>()).Select(d => d.DeviceID).ToList();
            EnsureChildControls();
            ApplySelection();
        }

        /// <summary>The groups and devices the user picked.</summary>
        public void GetSelectInfo(ref List<SelectGroupData> o_groups, ref List<SelectDeviceData_ipv6> o_devices)
        {
            EnsureChildControls();
            o_groups = new List<SelectGroupData>();
            o_devices = new List<SelectDeviceData_ipv6>();
            foreach (ListItem item in m_groups.Items)
            {
                if (item.Selected)
                {
                    o_groups.Add(new SelectGroupData { GroupID = int.Parse(item.Value, CultureInfo.InvariantCulture), GroupName = item.Text });
                }
            }
            Dictionary<long, DeviceInfo_IPv6> all = ManagedDevices.Load().ToDictionary(d => d.DeviceID);
            foreach (ListItem item in m_devices.Items)
            {
                DeviceInfo_IPv6 device;
                if (item.Selected && o_devices.Count < AddMaxCount && all.TryGetValue(long.Parse(item.Value, CultureInfo.InvariantCulture), out device))
                {
                    o_devices.Add(new SelectDeviceData_ipv6 { DeviceID = device.DeviceID, DeviceName = device.DeviceName, IPAddress = device.IPAddress, IPv6Address = device.IPv6Address });
                }
            }
        }

        private void ApplySelection()
        {
            List<int> groups = Page.Session[SESSION_KEY + "groups"] as List<int> ?? new List<int>();
            List<long> devices = Page.Session[SESSION_KEY + "devices"] as List<long> ?? new List<long>();
            foreach (ListItem item in m_groups.Items)
            {
                item.Selected = groups.Contains(int.Parse(item.Value, CultureInfo.InvariantCulture));
            }
            foreach (ListItem item in m_devices.Items)
            {
                item.Selected = devices.Contains(long.Parse(item.Value, CultureInfo.InvariantCulture));
            }
        }
    }

    /// <summary>The console's managed devices.</summary>
    internal static class ManagedDevices
    {
        internal static List<DeviceInfo_IPv6> Load()
        {
            List<DeviceInfo_IPv6> list = new List<DeviceInfo_IPv6>();
            string path = ConfigurationManager.AppSettings["ManagedDeviceFile"];
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrEmpty(path) ? "ManagedDevices.xml" : path);
            if (!File.Exists(path))
            {
                return list;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Device"))
            {
                list.Add(new DeviceInfo_IPv6
                {
                    DeviceID = long.Parse(e.GetAttribute("id"), CultureInfo.InvariantCulture),
                    DeviceName = e.GetAttribute("name"),
                    IPAddress = e.GetAttribute("ip"),
                    IPv6Address = e.GetAttribute("ipv6"),
                    ModelName = e.GetAttribute("model"),
                    SerialNumber = e.GetAttribute("serial"),
                });
            }
            return list;
        }
    }

    /// <summary>A saved device filter: devices whose name contains the text.</summary>
    [Serializable]
    internal class DeviceFilter
    {
        public long Id;
        public string Name;
        public string NamePart;

        internal const string SESSION_KEY = "WebPage.Component.DeviceSelect.Filters";
    }

    /// <summary>The list of the user's saved device filters.</summary>
    public partial class DeviceSelectListFilter_ipv6 : WebControl, INamingContainer
    {
        private BulletedList m_list;

        public DeviceSelectListFilter_ipv6() : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>Raised with the id of the filter the user picked.</summary>
        public FilterDetailClick DetailEvent { get; set; }

        protected override void CreateChildControls()
        {
            m_list = new BulletedList { ID = "bltFilters", DisplayMode = BulletedListDisplayMode.LinkButton };
            m_list.Click += (s, e) =>
            {
                if (DetailEvent != null)
                {
                    DetailEvent(long.Parse(m_list.Items[e.Index].Value, CultureInfo.InvariantCulture));
                }
            };
            Controls.Add(m_list);
        }

        public void LoadFilterList()
        {
            EnsureChildControls();
            m_list.Items.Clear();
            foreach (DeviceFilter filter in Page.Session[DeviceFilter.SESSION_KEY] as List<DeviceFilter> ?? new List<DeviceFilter>())
            {
                m_list.Items.Add(new ListItem(filter.Name, filter.Id.ToString(CultureInfo.InvariantCulture)));
            }
        }
    }

    /// <summary>The detail of one saved device filter, to add or edit it.</summary>
    public partial class DeviceSelectFilterDetail_ipv6 : WebControl, INamingContainer
    {
        private TextBox m_name;
        private TextBox m_namePart;

        public DeviceSelectFilterDetail_ipv6() : base(HtmlTextWriterTag.Div)
        {
        }

        private long FilterId
        {
            get { return ViewState["FilterId"] == null ? 0L : (long)ViewState["FilterId"]; }
            set { ViewState["FilterId"] = value; }
        }

        protected override void CreateChildControls()
        {
            m_name = new TextBox { ID = "txtFilterName" };
            m_namePart = new TextBox { ID = "txtDeviceName" };
            Controls.Add(m_name);
            Controls.Add(m_namePart);
        }

        /// <summary>Shows the filter with the id; an id of no saved filter starts a new one.</summary>
        public void LoadDetailFilter(long i_filterId)
        {
            EnsureChildControls();
            FilterId = i_filterId;
            DeviceFilter filter = Filters().Find(f => f.Id == i_filterId);
            m_name.Text = filter == null ? string.Empty : filter.Name;
            m_namePart.Text = filter == null ? string.Empty : filter.NamePart;
        }

        /// <summary>Saves the filter shown; false when its name is empty.</summary>
        public bool EntryFilterSetting()
        {
            EnsureChildControls();
            if (m_name.Text.Trim().Length == 0)
            {
                return false;
            }
            List<DeviceFilter> filters = Filters();
            DeviceFilter filter = filters.Find(f => f.Id == FilterId);
            if (filter == null)
            {
                filter = new DeviceFilter { Id = filters.Count == 0 ? 1 : filters.Max(f => f.Id) + 1 };
                filters.Add(filter);
            }
            filter.Name = m_name.Text.Trim();
            filter.NamePart = m_namePart.Text.Trim();
            Page.Session[DeviceFilter.SESSION_KEY] = filters;
            return true;
        }

        private List<DeviceFilter> Filters()
        {
            return Page.Session[DeviceFilter.SESSION_KEY] as List<DeviceFilter> ?? new List<DeviceFilter>();
        }
    }
}
