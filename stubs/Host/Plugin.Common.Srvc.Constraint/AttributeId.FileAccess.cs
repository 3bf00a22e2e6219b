// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.Constraint.AttributeId of the console
// (host): the attribute that holds a device's serial number in its attribute list.
namespace Selnevel.ManagementConsole.Plugin.Common.Srvc.Constraint
{
    public static partial class AttributeId
    {
        /// <summary>Serial number of the device (DeviceData.DeviceSerialNumber).</summary>
        public const uint DB_SerialNumber = 3;
    }
}
