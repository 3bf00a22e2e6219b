using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Valrotro.Dam.Tests.WorkerDirect
{
    /// <summary>
    /// Devices that take the worker's connections on a web-service port and answer nothing: either they hold each
    /// connection, so that a task on them stays running until they are released, or they read the request and
    /// close the connection (a service the device does not offer), keeping the request line.
    /// </summary>
    internal sealed class SilentDevices : IDisposable
    {
        private readonly List<TcpListener> m_listeners = new List<TcpListener>();
        private readonly List<TcpClient> m_connections = new List<TcpClient>();
        private readonly List<string> m_requests = new List<string>();
        private readonly bool m_hold;

        public SilentDevices(IEnumerable<string> i_addresses, int i_port, bool i_hold)
        {
            m_hold = i_hold;
            foreach (string address in i_addresses)
            {
                TcpListener listener = new TcpListener(IPAddress.Parse(address), i_port);
                listener.Start();
                m_listeners.Add(listener);
                new Thread(() => Accept(listener)) { IsBackground = true }.Start();
            }
        }

        /// <summary>How many connections the devices hold.</summary>
        public int Held
        {
            get { lock (m_connections) return m_connections.Count; }
        }

        /// <summary>The first line of each request read.</summary>
        public string[] Requests
        {
            get { lock (m_requests) return m_requests.ToArray(); }
        }

        private void Accept(TcpListener i_listener)
        {
            try
            {
                while (true)
                {
                    TcpClient client = i_listener.AcceptTcpClient();
                    if (m_hold)
                    {
                        lock (m_connections) m_connections.Add(client);
                        continue;
                    }
                    using (client)
                    {
                        string line = new StreamReader(client.GetStream()).ReadLine();
                        lock (m_requests) m_requests.Add(line);
                    }
                }
            }
            catch (Exception)
            {
                // the listener was stopped
            }
        }

        /// <summary>Closes the connections held (the worker's requests fail at once).</summary>
        public void Release()
        {
            lock (m_connections)
            {
                foreach (TcpClient client in m_connections) client.Close();
                m_connections.Clear();
            }
        }

        public void Dispose()
        {
            foreach (TcpListener listener in m_listeners) listener.Stop();
            Release();
        }
    }
}
