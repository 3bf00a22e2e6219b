using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility
{
    /// <summary>
    /// The check of the plug-in's own licence, made before a page of the plug-in is shown. The
    /// licence is granted by the console's licence management, which is not part of this project
    /// and has no stand-in that could grant it: here the check always refuses, and the pages show
    /// their licence error.
    /// </summary>
    public class Licensee
    {
        /// <summary>True while the plug-in's licence is in force.</summary>
        public bool VerifyLicense()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "No plug-in licence from the console's licence management.");
            return false;
        }
    }
}
