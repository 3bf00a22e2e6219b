// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Remoting.RemotingRegister of the console (host):
// publishes a type over .NET Remoting. The server channels come from the <system.runtime.remoting>
// section of the process's configuration file (a port already in use makes RegisterService throw).
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;

namespace Selnevel.ManagementConsole.Plugin.Common.Remoting
{
    public partial class RemotingRegister : IDisposable
    {
        private readonly List<IChannel> m_channels = new List<IChannel>();

        public void RegisterService(RegisterParam i_param, object i_channelParam)
        {
            if (i_param == null) throw new ArgumentNullException("i_param");
            if (string.IsNullOrEmpty(i_param.Uri)) throw new ArgumentException("The object URI is not set.", "i_param");

            List<IChannel> before = new List<IChannel>(ChannelServices.RegisteredChannels);
            RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);
            foreach (IChannel channel in ChannelServices.RegisteredChannels)
            {
                if (!before.Contains(channel)) m_channels.Add(channel);
            }
            if (m_channels.Count == 0)
            {
                throw new RemotingException("No server channel is configured in " + AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            }

            RemotingConfiguration.RegisterWellKnownServiceType(i_param.Type, i_param.Uri, (WellKnownObjectMode)i_param.RegisterType);
        }

        public void UnregisterService(string i_uri)
        {
            foreach (IChannel channel in m_channels)
            {
                IChannelReceiver receiver = channel as IChannelReceiver;
                if (receiver != null) receiver.StopListening(null);
                ChannelServices.UnregisterChannel(channel);
            }
            m_channels.Clear();
        }

        public void Dispose()
        {
            if (m_channels.Count > 0) UnregisterService(null);
        }
    }
}
