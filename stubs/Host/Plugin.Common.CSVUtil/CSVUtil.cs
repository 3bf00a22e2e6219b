// Stand-in for Selnevel.ManagementConsole.Plugin.Common.CSVUtil.CSVUtil of the console (host):
// writes a list of rows (each row an array of fields) as CSV text (UTF-8, CRLF line ends; a field
// holding a comma, a quote or a line break is quoted, quotes doubled) into a stream positioned at
// its start.
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Selnevel.ManagementConsole.Plugin.Common.CSVUtil
{
    public partial class CSVUtil
    {
        public static Stream IListToStream(IList i_iList)
        {
            if (i_iList == null)
            {
                throw new ArgumentNullException("i_iList");
            }
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(true));
            foreach (object row in i_iList)
            {
                IEnumerable fields = row as IEnumerable;
                if (fields == null || row is string)
                {
                    fields = new object[] { row };
                }
                StringBuilder line = new StringBuilder();
                bool first = true;
                foreach (object field in fields)
                {
                    if (!first)
                    {
                        line.Append(',');
                    }
                    first = false;
                    string text = field == null ? string.Empty : field.ToString();
                    if (text.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
                    {
                        text = "\"" + text.Replace("\"", "\"\"") + "\"";
                    }
                    line.Append(text);
                }
                writer.Write(line.ToString());
                writer.Write("\r\n");
            }
            writer.Flush();
            stream.Position = 0;
            return stream;
        }
    }
}
