// Stand-in for the console's device select results (Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass):
// the devices and groups a user picked, and those a page hands back to the component to pick again.
using System;

namespace Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass
{
    /// <summary>A device the user picked.</summary>
    [Serializable]
    public partial class SelectDeviceData_ipv6
    {
        public long DeviceID { get; set; }
        /// <summary>The group the device was picked in (0: picked from all devices).</summary>
        public int BelongGroupID { get; set; }
        public string DeviceName { get; set; }
        public string IPAddress { get; set; }
        public string IPv6Address { get; set; }
    }

    /// <summary>A device group the user picked (all its devices).</summary>
    [Serializable]
    public partial class SelectGroupData
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
    }

    /// <summary>A group to show as picked when a task is edited.</summary>
    [Serializable]
    public partial class EditInfoGroup
    {
        public int GroupID { get; set; }
    }

    /// <summary>A device to show as picked when a task is edited.</summary>
    [Serializable]
    public partial class EditInfoDevice
    {
        public long DeviceID { get; set; }
    }
}
