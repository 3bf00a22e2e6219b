// Stand-in for the office devices' DIS service, test side: the console's download site that the devices fetch
// the files they are told to install from (073 hands a device http://<console address>:<DownLoadUrlPort>/<file>).
// It serves the files of one folder on 127.0.0.1 with plain GET; nothing else.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Valrotro.Dam.Stubs.Device
{
    public class DownloadSite
    {
        private readonly HttpListener m_listener = new HttpListener();

        public DownloadSite(int i_port, string i_folder)
        {
            Port = i_port;
            Folder = i_folder;
            m_listener.Prefixes.Add("http://127.0.0.1:" + i_port + "/");
        }

        public int Port { get; private set; }
        public string Folder { get; private set; }

        public void Start()
        {
            m_listener.Start();
            new Thread(Loop) { IsBackground = true, Name = "DownloadSite" }.Start();
        }

        private void Loop()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(Serve, context);
            }
        }

        private void Serve(object i_state)
        {
            HttpListenerContext context = (HttpListenerContext)i_state;
            try
            {
                string relative = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
                string path = Path.GetFullPath(Path.Combine(Folder, relative));
                if (context.Request.HttpMethod != "GET" || !path.StartsWith(Folder, StringComparison.Ordinal) || !File.Exists(path))
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    return;
                }
                byte[] bytes = File.ReadAllBytes(path);
                context.Response.ContentType = "application/octet-stream";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.OutputStream.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                try { context.Response.StatusCode = 500; context.Response.Close(); } catch (Exception) { }
            }
        }
    }
}
