// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Remoting.RemotingObjectType of the console (host):
// how the published object was registered (same numbers as RemotingRegistType).
namespace Selnevel.ManagementConsole.Plugin.Common.Remoting
{
    public enum RemotingObjectType : uint
    {
        Singleton = 1,
        SingleCall = 2,
    }
}
