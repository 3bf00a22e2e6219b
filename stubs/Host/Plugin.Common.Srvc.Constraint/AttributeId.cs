// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.Constraint.AttributeId of the console (host):
// ids of the device attributes kept in a device's attribute list (SrvcData.AttrData.AttrId).
namespace Selnevel.ManagementConsole.Plugin.Common.Srvc.Constraint
{
    public static partial class AttributeId
    {
        /// <summary>Communication status of the device with the console (see CmnDeviceAttribute).</summary>
        public const uint DB_CommunicationStatus = 35;
    }
}
