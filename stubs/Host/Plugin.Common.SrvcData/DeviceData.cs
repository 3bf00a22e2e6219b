// Stand-in for Selnevel.ManagementConsole.Plugin.Common.SrvcData.DeviceData of the console (host):
// a registered device with its attribute list. Other areas add the device properties they read in
// DeviceData.<Area>.cs.
using System;

namespace Selnevel.ManagementConsole.Plugin.Common.SrvcData
{
    [Serializable]
    public partial class DeviceData : AttrDataList
    {
    }
}
