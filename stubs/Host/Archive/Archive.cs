// Stand-in for Selnevel.ManagementConsole.Archive.Archive of the console (host): the console's
// document archive, kept per plug-in and archive group. Here each document is a file
// <root>/<pluginId>/<group>/<name>; the root is the appSettings key "ArchiveDirectory" (default:
// <temp>/SelnevelArchive).
using System;
using System.Configuration;
using System.IO;

namespace Selnevel.ManagementConsole.Archive
{
    public partial class Archive
    {
        private static readonly Archive m_instance = new Archive();

        public static Archive Instance
        {
            get { return m_instance; }
        }

        /// <summary>Creates a document that is stored when it is written and closed.</summary>
        public IArchivedDocument CreateNewDocument(string i_name, string i_group, long i_userId, int i_pluginId)
        {
            string path = documentPath(i_name, i_group, i_pluginId);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return new ArchivedDocument(path, true);
        }

        /// <summary>The stored document, or null when there is none under that name.</summary>
        public IArchivedDocument Get(string i_name, string i_group, int i_pluginId)
        {
            string path = documentPath(i_name, i_group, i_pluginId);
            return File.Exists(path) ? new ArchivedDocument(path, false) : null;
        }

        public void Remove(string i_name, string i_group, int i_pluginId)
        {
            string path = documentPath(i_name, i_group, i_pluginId);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        private static string documentPath(string i_name, string i_group, int i_pluginId)
        {
            if (string.IsNullOrEmpty(i_name) || i_name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException("Illegal archive name: " + i_name);
            }
            string root = ConfigurationManager.AppSettings["ArchiveDirectory"];
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Path.GetTempPath(), "SelnevelArchive");
            }
            // A relative root lies beside the program (as the console's other data files do), not in the current folder.
            root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, root);
            return Path.Combine(Path.Combine(Path.Combine(root, i_pluginId.ToString()), i_group ?? string.Empty), i_name);
        }

        private class ArchivedDocument : IArchivedDocument
        {
            private readonly string m_path;
            private readonly bool m_new;
            private Stream m_stream;

            public ArchivedDocument(string i_path, bool i_new)
            {
                m_path = i_path;
                m_new = i_new;
            }

            public Stream Stream
            {
                get { return m_stream; }
            }

            public long Size
            {
                get { return File.Exists(m_path) ? new FileInfo(m_path).Length : 0; }
            }

            public void Open()
            {
                // A new document is written beside its final name and moved there on Close.
                m_stream = m_new ? new FileStream(m_path + ".part", FileMode.Create, FileAccess.Write)
                                 : new FileStream(m_path, FileMode.Open, FileAccess.Read, FileShare.Read);
            }

            public void Write(byte[] i_buffer, int i_offset, int i_count)
            {
                m_stream.Write(i_buffer, i_offset, i_count);
            }

            public int Read(ref byte[] i_buffer, int i_offset, int i_count)
            {
                return m_stream.Read(i_buffer, i_offset, i_count);
            }

            public void Close()
            {
                if (m_stream == null)
                {
                    return;
                }
                m_stream.Close();
                m_stream = null;
                if (m_new)
                {
                    if (File.Exists(m_path))
                    {
                        File.Delete(m_path);
                    }
                    File.Move(m_path + ".part", m_path);
                }
            }

            public void Cancel()
            {
                if (m_stream != null)
                {
                    m_stream.Close();
                    m_stream = null;
                }
                if (m_new && File.Exists(m_path + ".part"))
                {
                    File.Delete(m_path + ".part");
                }
            }
        }
    }
}
