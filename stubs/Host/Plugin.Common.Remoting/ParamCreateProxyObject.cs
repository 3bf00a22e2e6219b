// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Remoting.ParamCreateProxyObject of the console (host):
// what proxy to make (type, URL, registration), whether to check that it answers and how often to retry;
// the proxy comes back in OutProxyObject.
using System;

namespace Selnevel.ManagementConsole.Plugin.Common.Remoting
{
    public partial class ParamCreateProxyObject
    {
        public ParamCreateProxyObject(Type i_type, string i_uri, RemotingObjectType i_objectType, bool i_checkConnection, int i_intervalTime, int i_retryCount)
        {
            Type = i_type;
            Uri = i_uri;
            ObjectType = i_objectType;
            CheckConnection = i_checkConnection;
            IntervalTime = i_intervalTime;
            RetryCount = i_retryCount;
        }

        public Type Type { get; private set; }

        public string Uri { get; private set; }

        public RemotingObjectType ObjectType { get; private set; }

        public bool CheckConnection { get; private set; }

        public int IntervalTime { get; private set; }

        public int RetryCount { get; private set; }

        public object OutProxyObject { get; internal set; }
    }
}
