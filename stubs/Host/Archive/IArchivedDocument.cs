// Stand-in for Selnevel.ManagementConsole.Archive.IArchivedDocument of the console (host): one
// document of the console's archive store, opened for writing (a new document) or for reading (a
// stored one).
using System.IO;

namespace Selnevel.ManagementConsole.Archive
{
    public interface IArchivedDocument
    {
        /// <summary>The open stream, or null while the document is closed.</summary>
        Stream Stream { get; }

        /// <summary>Size in bytes of the stored document.</summary>
        long Size { get; }

        void Open();

        void Write(byte[] i_buffer, int i_offset, int i_count);

        /// <summary>Reads up to i_count bytes into i_buffer; returns the number read, 0 at the end.</summary>
        int Read(ref byte[] i_buffer, int i_offset, int i_count);

        /// <summary>Closes the stream; a new document is stored when it is closed.</summary>
        void Close();

        /// <summary>Drops a new document that was not stored.</summary>
        void Cancel();
    }
}
