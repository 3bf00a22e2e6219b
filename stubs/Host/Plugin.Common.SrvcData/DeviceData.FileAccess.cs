// Stand-in for Selnevel.ManagementConsole.Plugin.Common.SrvcData.DeviceData of the console (host),
// the names the plug-in's device exports and BLL read: the machine name and the serial number are
// the device data's DeviceName and SerialNumber.
namespace Selnevel.ManagementConsole.Plugin.Common.SrvcData
{
    public partial class DeviceData
    {
        public string MachineName
        {
            get { return DeviceName; }
            set { DeviceName = value; }
        }

        public string DeviceSerialNumber
        {
            get { return SerialNumber; }
            set { SerialNumber = value; }
        }
    }
}
