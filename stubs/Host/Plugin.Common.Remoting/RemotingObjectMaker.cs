// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Remoting.RemotingObjectMaker of the console (host):
// opens an HTTP client channel and makes a proxy to a published object. With the connection check on,
// the proxy is called (up to RetryCount more times, IntervalTime ms apart) until the object answers;
// an object that never answers is reported as SrvcBadValueException.
using System;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.Common.Remoting
{
    public partial class RemotingObjectMaker : IDisposable
    {
        private static readonly object s_lock = new object();
        private object m_proxy;

        public void ConnectRemotingObject(ParamOpenChannel i_channel, ParamCreateProxyObject i_param, object i_option)
        {
            if (i_param == null) throw new ArgumentNullException("i_param");
            lock (s_lock)
            {
                if (ChannelServices.GetChannel("http client") == null)
                {
                    ChannelServices.RegisterChannel(new HttpClientChannel("http client", new BinaryClientFormatterSinkProvider()), false);
                }
            }

            object proxy = Activator.GetObject(i_param.Type, i_param.Uri);
            // .NET Framework sets no connection limit for a loopback host; Mono keeps the default of 2, and a
            // third call to the worker then waits for ever behind two connections its channel never gives back.
            Uri uri;
            if (Uri.TryCreate(i_param.Uri, UriKind.Absolute, out uri) && uri.IsLoopback)
            {
                ServicePointManager.FindServicePoint(uri).ConnectionLimit = int.MaxValue;
            }
            if (i_param.CheckConnection)
            {
                Exception last = null;
                for (int i = 0; i <= Math.Max(0, i_param.RetryCount); i++)
                {
                    if (i > 0) Thread.Sleep(Math.Max(0, i_param.IntervalTime));
                    try
                    {
                        ((MarshalByRefObject)proxy).GetLifetimeService();
                        last = null;
                        break;
                    }
                    catch (Exception ex)
                    {
                        last = ex;
                    }
                }
                if (last != null)
                {
                    throw new SrvcBadValueException("The remoting object " + i_param.Uri + " does not answer.", last);
                }
            }
            m_proxy = proxy;
            i_param.OutProxyObject = proxy;
        }

        public void DisconnectRemotingObject(object i_option)
        {
            m_proxy = null;
        }

        public void Dispose()
        {
            m_proxy = null;
        }
    }
}
