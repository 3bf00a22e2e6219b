// Stand-in for the console's predefined error messages (Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage):
// the messages the console shows for its common errors.
namespace Selnevel.ManagementConsole.WebPage.Resource
{
    public partial class PredefinedErrorMessage
    {
        public static readonly PredefinedErrorMessage SystemError =
            new PredefinedErrorMessage("A system error has occurred. Contact the system administrator.");
        public static readonly PredefinedErrorMessage NoPrivilegeError =
            new PredefinedErrorMessage("You do not have the privilege to use this function.");
        public static readonly PredefinedErrorMessage PluginPaused =
            new PredefinedErrorMessage("This plug-in is paused.");
        public static readonly PredefinedErrorMessage NoLicenseError =
            new PredefinedErrorMessage("There is no valid license for this plug-in.");

        private PredefinedErrorMessage(string i_message)
        {
            ErrorMessage = i_message;
        }

        public string ErrorMessage { get; private set; }
    }
}
