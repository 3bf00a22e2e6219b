// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Remoting.RemotingRegistType of the console (host):
// how a service type is published (the values of System.Runtime.Remoting.WellKnownObjectMode).
namespace Selnevel.ManagementConsole.Plugin.Common.Remoting
{
    public enum RemotingRegistType : uint
    {
        Singleton = 1,
        SingleCall = 2,
    }
}
