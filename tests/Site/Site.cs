using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using Valrotro.Dam.Tests.Worker;
using Xunit;

namespace Valrotro.Dam.Tests.Site
{
    /// <summary>
    /// The console's site stand-in as the README starts it (stubs/Web/start.sh, 127.0.0.1:18090), and the
    /// console-side domain that makes the records its pages show. A site that already runs is used and left running.
    /// </summary>
    public class Site : IDisposable
    {
        public const string PLUGIN = "http://127.0.0.1:18090/Plugin/DeviceApplicationManagement/";

        private readonly bool m_started;

        public Site()
        {
            // A site already answering on 18090 is reused and m_started stays false, so Dispose
            // stops only a site this fixture started.
            if (!Answers())
            {
                Run("start.sh");
                m_started = true;
            }
            AppDomain domain;
            ConsoleSide.Create(out domain);
            // The records object lives in its own console-side domain.
            Records = (SiteRecords)domain.CreateInstanceAndUnwrap(typeof(SiteRecords).Assembly.FullName, typeof(SiteRecords).FullName);
        }

        public SiteRecords Records { get; private set; }

        public void Dispose()
        {
            if (m_started) Run("stop.sh");
        }

        /// <summary>A GET of the page (not following redirects), in a session of its own.</summary>
        public static Response Get(string i_url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(i_url);
            // Redirects come back unfollowed so tests can check a 302 and its Location.
            request.AllowAutoRedirect = false;
            // A fresh cookie container means no session carries over from another request.
            request.CookieContainer = new CookieContainer();
            // The timeout is 120000 ms, two minutes per request.
            request.Timeout = 120000;
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // An error status still becomes a Response. Only failures with no response at all,
                // such as a refused connection, throw, and Answers counts those as no site.
                response = (HttpWebResponse)ex.Response;
            }
            using (response)
            using (MemoryStream body = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(body);
                return new Response((int)response.StatusCode, response.Headers, body.ToArray());
            }
        }

        private static bool Answers()
        {
            try
            {
                return Get("http://127.0.0.1:18090/Menu/MenuTop.aspx").Status == 200;
            }
            catch (WebException)
            {
                return false;
            }
        }

        private static void Run(string i_script)
        {
            // The parent of the bin directory holds stubs/Web and is the scripts' working
            // directory.
            string root = Path.GetDirectoryName(Worker.Worker.BinDir);
            ProcessStartInfo info = new ProcessStartInfo("bash", "stubs/Web/" + i_script) { UseShellExecute = false, WorkingDirectory = root };
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        public class Response
        {
            public Response(int i_status, WebHeaderCollection i_headers, byte[] i_body)
            {
                Status = i_status;
                Headers = i_headers;
                Body = i_body;
            }

            public int Status { get; private set; }
            public WebHeaderCollection Headers { get; private set; }
            public byte[] Body { get; private set; }
            /// <summary>
            /// The body is decoded as UTF-8 on every read.
            /// </summary>
            public string Text { get { return Encoding.UTF8.GetString(Body); } }
        }
    }
}
