using System.Xml.Serialization;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
    /// <summary>
    /// Root of the closed-application list file (Constants.CLOSEDAPP_XML) that
    /// Application.EnumClosedApplications deserializes.
    /// </summary>
    [XmlRoot("ClosedApplications")]
    public class ClosedApplications
    {
    }
}
