// Stand-in for Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.Utility.DeviceGroupAccessUtility
// of the console (host). This file holds the TargetDevice item (a selected device and the group it
// was selected in); the access checks are added in DeviceGroupAccessUtility.<Area>.cs by their users.
using System;

namespace Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.Utility
{
    public partial class DeviceGroupAccessUtility
    {
        [Serializable]
        public partial class TargetDevice
        {
            /// <summary>Device id.</summary>
            public long DeviceID { get; set; }

            /// <summary>Id of the group the device was selected in.</summary>
            public int BelongGroupID { get; set; }
        }
    }
}
