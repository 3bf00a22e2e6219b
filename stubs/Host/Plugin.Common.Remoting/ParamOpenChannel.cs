// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Remoting.ParamOpenChannel of the console (host):
// the client channel to open before a proxy is made (an HTTP client channel, binary formatted).
namespace Selnevel.ManagementConsole.Plugin.Common.Remoting
{
    public partial class ParamOpenChannel
    {
        public ParamOpenChannel()
        {
        }
    }
}
