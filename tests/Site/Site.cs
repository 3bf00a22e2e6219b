/*
 * Gives the site tests a running web site at a fixed local address, an object that writes the
 * records its pages read, and helpers that send GET requests and form postbacks to it. The
 * constructor probes the menu page and starts the site by a shell script only when that probe
 * fails, remembering that, so Dispose stops the site only if this instance started it. Every
 * request uses its own cookie container and does not follow redirects, so each call is a new
 * session and 3xx answers reach the test unchanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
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
        /// <summary>
        /// Base address of the plug-in's pages; tests append a page path and query.
        /// </summary>
        public const string PLUGIN = "http://127.0.0.1:18090/Plugin/DeviceApplicationManagement/";

        private readonly bool m_started;

        public Site()
        {
            if (!Answers())
            {
                Run("start.sh");
                // Set only here, so a site found already running is left running by Dispose.
                m_started = true;
            }
            AppDomain domain;
            // SiteRecords is created inside the domain that ConsoleSide.Create returns and
            // unwrapped for use from this one.
            ConsoleSide.Create(out domain);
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
            return Send(i_url, null);
        }

        /// <summary>
        /// A postback of the page as a browser sends it from the page's answer <paramref name="i_page"/>: its hidden
        /// fields (view state, event validation), with the fields given (name, value, ...) set.
        /// </summary>
        public static Response Post(string i_url, Response i_page, params string[] i_namesAndValues)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            // The pattern needs the attributes in the order type, name, id, value, so a hidden
            // input written otherwise is not carried over; values are HTML-decoded because the
            // page encodes them in its markup.
            foreach (Match hidden in Regex.Matches(i_page.Text, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                fields[hidden.Groups[1].Value] = WebUtility.HtmlDecode(hidden.Groups[2].Value);
            }
            // Names and values alternate, so the array needs an even length; a given name replaces
            // a hidden field of the same name, such as __EVENTTARGET.
            for (int i = 0; i < i_namesAndValues.Length; i += 2)
            {
                fields[i_namesAndValues[i]] = i_namesAndValues[i + 1];
            }
            // Every key and value is percent-escaped, so the body is plain ASCII.
            string form = string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)));
            return Send(i_url, Encoding.ASCII.GetBytes(form));
        }

        private static Response Send(string i_url, byte[] i_form)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(i_url);
            // Keeps 302 answers and their Location header visible to the test.
            request.AllowAutoRedirect = false;
            request.CookieContainer = new CookieContainer();
            // Two minutes, in milliseconds.
            request.Timeout = 120000;
            if (i_form != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (Stream body = request.GetRequestStream()) body.Write(i_form, 0, i_form.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // An error status still carries a response, which is returned like a success so
                // tests can assert on 4xx and 5xx codes; a WebException with no response, such as
                // a refused connection, propagates.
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
                // Any answer other than 200 also counts as not running; only a connection failure
                // reaches the catch.
                return Get("http://127.0.0.1:18090/Menu/MenuTop.aspx").Status == 200;
            }
            catch (WebException)
            {
                return false;
            }
        }

        private static void Run(string i_script)
        {
            // The scripts are found relative to the directory above the worker's bin directory.
            string root = Path.GetDirectoryName(Worker.Worker.BinDir);
            ProcessStartInfo info = new ProcessStartInfo("bash", "stubs/Web/" + i_script) { UseShellExecute = false, WorkingDirectory = root };
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                // A failing start or stop script fails the fixture.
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
            /// Decoded as UTF-8 on each read.
            /// </summary>
            public string Text { get { return Encoding.UTF8.GetString(Body); } }
        }
    }
}
