// Stand-in for the function service of the console's device settings plug-in (host),
// Selnevel.ManagementConsole.Plugin.DeviceSettingsManagement.FunctionService: GetMacAddressByMIB reads
// each device's MAC address from its MIB (SNMP). The stand-in console has no SNMP access to devices, so
// it answers every request with ErrorInformation.MibNotAvailable and no address; the worker then skips
// the device as unverified. Keep the worker's appSetting "MIB_Read" false to run without the MAC check.
namespace Selnevel.ManagementConsole.Plugin.DeviceSettingsManagement.FunctionService
{
    public enum ErrorInformation
    {
        None = 0,
        MibNotAvailable = 1,
    }

    public partial class GetMacAddressByMIBParam
    {
        public GetMacAddressByMIBParam(long i_userId, long i_deviceId)
        {
            ErrorInformation = ErrorInformation.None;
        }

        public string MacAddressByMIBInfo { get; set; }

        public ErrorInformation ErrorInformation { get; set; }
    }

    public static partial class FunctionService
    {
        public static void GetMacAddressByMIB(ref GetMacAddressByMIBParam[] io_params)
        {
            foreach (GetMacAddressByMIBParam param in io_params)
            {
                param.MacAddressByMIBInfo = null;
                param.ErrorInformation = ErrorInformation.MibNotAvailable;
            }
        }
    }
}
