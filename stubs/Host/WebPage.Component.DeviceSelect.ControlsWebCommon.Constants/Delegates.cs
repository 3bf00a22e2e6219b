// Stand-in for the console's device select component delegates
// (Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.Constants).
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.DBAccesser.Model;

namespace Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.Constants
{
    /// <summary>Tells the page of an exception inside the component.</summary>
    public delegate void NotifyException(Exception ex);

    /// <summary>A filter of the filter list was picked (its id; the "add" id for a new one).</summary>
    public delegate void FilterDetailClick(long i_selectFilterID);

    /// <summary>Lets the page narrow the devices the component offers.</summary>
    public delegate void DefaultFilter_ipv6(ref List<DeviceInfo_IPv6> io_list);
}
