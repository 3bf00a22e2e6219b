using System.Collections.Generic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>Tells the page holding an application list whether the list shows licence-linked (LEA) applications, so it can change its guidance.</summary>
    public delegate void NotifyAppListGuidanceType(bool i_isLeaDisplay);

    /// <summary>Hands error messages of a child control to the control that shows them.</summary>
    public delegate void DispErrorMessage(List<string> i_errMessageList);

    /// <summary>Tells that the item (device group or view) shown in a device list changed.</summary>
    public delegate void ChangeCurrentItem(int i_id);

    /// <summary>Tells whether a device list holds devices whose data cannot be shown.</summary>
    public delegate void IsNonDataDevice(bool i_data);

    /// <summary>Asks an authentication control to save what the user entered before the page changes.</summary>
    public delegate void NotifySaveData();
}
