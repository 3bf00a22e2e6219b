// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Remoting.RegisterParam of the console (host):
// the object URI and type to publish, and how (RegisterType).
using System;

namespace Selnevel.ManagementConsole.Plugin.Common.Remoting
{
    public partial class RegisterParam
    {
        public RegisterParam(string i_uri, Type i_type)
        {
            Uri = i_uri;
            Type = i_type;
            RegisterType = RemotingRegistType.SingleCall;
        }

        public string Uri { get; private set; }

        public Type Type { get; private set; }

        public RemotingRegistType RegisterType { get; set; }
    }
}
