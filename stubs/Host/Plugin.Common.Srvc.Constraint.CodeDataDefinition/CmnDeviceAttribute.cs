// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.Constraint.CodeDataDefinition.CmnDeviceAttribute
// of the console (host): code values of the device attributes.
namespace Selnevel.ManagementConsole.Plugin.Common.Srvc.Constraint.CodeDataDefinition
{
    public static partial class CmnDeviceAttribute
    {
        /// <summary>Value of AttributeId.DB_CommunicationStatus when the console reaches the device (0: it does not).</summary>
        public const int COMMUNICATION_STATUS_OK = 1;
    }
}
