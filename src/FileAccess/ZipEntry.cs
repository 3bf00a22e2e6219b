/*
 * Represents one file or directory entry of a ZIP archive and moves it between the archive stream
 * and the disk. Read parses a local file header from the archive's shared ReadStream, records
 * where the entry's data starts, and leaves the stream after that data, or after its data
 * descriptor when one is found. Extract seeks back to that data and writes it to a file below a
 * base directory, inflating it when deflated. Write works the other way from a file on disk: it
 * compresses into memory, computes the CRC, falls back to storing when compression does not shrink
 * the data, and writes the header and data. WriteCentralDirectoryFileHeader later refers back to
 * the header offset that Write recorded.
 */
using System;
using System.Text;
using System.IO;
using System.IO.Compression;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
    public class ZipEntry
    {
        #region 定数

        /// <summary>
        /// Chunk size used by copyStream.
        /// </summary>
        private const int BUFFER_SIZE = 8192;               //バッファサイズ

        /// <summary>
        /// Standard ZIP local file header signature; Read returns null when it is not found at the
        /// current position.
        /// </summary>
        private const int LOCAL_FILE_HEADER_SIGNATURE = 0x04034b50;
        private const int DATA_DESCRIPTOR_SIGNATURE = 0x08074b50;

        /// <summary>
        /// Signature, CRC and the two sizes at four bytes each; the scan in Read stops where a
        /// whole descriptor could no longer fit.
        /// </summary>
        private const int DATA_DESCRIPTOR_LEN = 16;
        /// <summary>
        /// Bit 3 of the general purpose flag means the CRC and sizes follow the data in a data
        /// descriptor.
        /// </summary>
        private const int DATA_DESCRIPTOR_EXISTS = 1 << 3;

        /// <summary>
        /// The ZIP version field holds major times ten plus minor, so 20 means 2.0.
        /// </summary>
        private const short VERSION_NEEDED = 20;

        /// <summary>
        /// ZIP compression method codes: 8 is deflate and 0 is stored.
        /// </summary>
        private const short COMPRESSION_METHOD_DEFLATED = 8;
        private const short COMPRESSION_METHOD_STORED = 0;

        private const short INTERNAL_FILE_ATTRIBUTES = 1;
        private const uint  EXTERNAL_FILE_ATTRIBUTES = 0x81b60020;  /* Archive Normal File */

        #endregion

        #region メンバ変数

        private short m_versionNeeded = VERSION_NEEDED;
        private short m_generalPurposeBit;
        /// <summary>
        /// Entries built from files start as deflated; Write switches them to stored when deflating
        /// does not shrink the data.
        /// </summary>
        private short m_compressionMethod = COMPRESSION_METHOD_DEFLATED;
        private DateTime m_lastModified;
        private int m_crc32;
        private int m_compressedSize;
        private int m_unCompressedSize;
        /// <summary>
        /// Byte length of the name as written; the Filename setter keeps it in step with
        /// m_filename.
        /// </summary>
        private short m_filenameLength;
        private short m_extraFieldLength;
        private string m_filepath;
        private string m_filename;
        private byte[] m_extraField = new byte[0];

        /// <summary>
        /// Offset of this entry's local header in the archive stream. Read or writeLocalFileHeader
        /// sets it, and the central directory record writes it out.
        /// </summary>
        private long m_positionLocalFileHeader;
        /// <summary>
        /// Offset where this entry's data begins; Extract seeks here.
        /// </summary>
        private long m_positionFileData;

        private ZipArchive m_archive;

        #endregion

        #region 内規情報

        public int CompressedSize
        {
            get { return m_compressedSize; }                    //圧縮後サイズ
        }

        public int UnCompressedSize
        {
            get { return m_unCompressedSize; }                  //解凍後サイズ
        }

        public string Filepath
        {
            get { return m_filepath; }
            private set { m_filepath = value; }
        }

        public string Filename
        {
            get { return m_filename; }
            // The length uses the Encoding.Default bytes, the same encoding writeVariableMembers
            // writes, so the header length matches the bytes that follow. For example, "a.txt"
            // gives 5 and null gives 0. A name longer than 32767 bytes makes Convert.ToInt16 throw
            // OverflowException.
            private set
            {
                m_filename = value;
                if (value == null)
                {
                    m_filenameLength = 0;
                }
                else
                {
                    Byte[] bytes = Encoding.Default.GetBytes(value);
                    m_filenameLength = Convert.ToInt16( bytes.Length);
                }
            }
        }

        #endregion

        #region コンストラクタ

        private ZipEntry() { }

        /// <summary>
        /// Builds an entry for a path on disk that Write will add. The entry name is the path's
        /// last segment, and its time is the file's last write time.
        /// </summary>
        internal ZipEntry(string i_filepath, ZipArchive i_archive)
        {
            Filepath = i_filepath;
            Filename = Path.GetFileName(i_filepath);

            m_lastModified = File.GetLastWriteTime(i_filepath);
            m_archive = i_archive;
        }

        #endregion

        #region ファイル解析

        //ファイルヘッダー（メタデータ）情報を切り出します
        internal static ZipEntry Read(ZipArchive i_archive)
        {
            // Parsing starts at the shared stream's current position, so entries must be read one
            // after another.
            Stream input = i_archive.ReadStream;

            // Saved before the signature check, so the recorded header offset points at the
            // signature itself.
            long pos = input.Position;//初期位置の保存
            if (Helper.CheckSignature(input, LOCAL_FILE_HEADER_SIGNATURE) == false)
            {
                return null;
            }             

            // The fields below are read in the order they appear in the local header.
            ZipEntry entry = new ZipEntry();
            entry.m_positionLocalFileHeader = pos;
            entry.m_archive = i_archive;

            //バイナリれデータの読み込み
            entry.m_versionNeeded = Helper.GetInt16(input);
            entry.m_generalPurposeBit = Helper.GetInt16(input);
            entry.m_compressionMethod = Helper.GetInt16(input);
            entry.m_lastModified = Helper.DosTimeToDateTime(Helper.GetInt32(input));
            entry.m_crc32 = Helper.GetInt32(input);

            entry.m_compressedSize = Helper.GetInt32(input);
            entry.m_unCompressedSize = Helper.GetInt32(input);

            entry.m_filenameLength = Helper.GetInt16(input);
            entry.m_extraFieldLength = Helper.GetInt16(input);

            // Assigned to the field directly, not through the setter, so m_filenameLength keeps
            // the value from the header.
            entry.m_filename = Helper.GetString(input, entry.m_filenameLength);

            //データ本体情報の取得
            byte[] extraField = new byte[entry.m_extraFieldLength];
            // A short read means the archive is truncated; this throws InvalidDataException.
            if (input.Read(extraField, 0, entry.m_extraFieldLength) != entry.m_extraFieldLength)
            {
                entry = null;
                throw new InvalidDataException();
            }
            else
            {
                entry.m_extraField = extraField;
            }

            //圧縮ファイルの位置
            entry.m_positionFileData = input.Position;
            //解析後のアーカイブとして最終データのオフセット位置に移動する
            input.Seek(entry.m_compressedSize, SeekOrigin.Current);

            //割り込み情報として
            if ((entry.m_generalPurposeBit & DATA_DESCRIPTOR_EXISTS) != 0) 
            {
                // With bit 3 set, the header sizes may be zero, so the seek above may not have
                // moved. The scan searches forward from here for the descriptor, and pos keeps
                // this point as the fallback.
                long pos2 = input.Position;
                pos = pos2;

                // Candidate start offsets run up to Length - 17; for example, a 1000-byte stream
                // tests offsets up to 983.
                long lastPos = input.Length - DATA_DESCRIPTOR_LEN;
                bool descriptorExists = false;
                while (pos2 < lastPos)
                {
                    if (Helper.CheckSignature(input, DATA_DESCRIPTOR_SIGNATURE) == true)
                    {
                        // The descriptor's CRC and sizes replace the header values.
                        // m_positionFileData is already set, so Extract reads the corrected size
                        // from the start of the data.
                        entry.m_crc32 = Helper.GetInt32(input);
                        entry.m_compressedSize = Helper.GetInt32(input);
                        entry.m_unCompressedSize = Helper.GetInt32(input);
                        descriptorExists = true;
                        break;
                    }
                    pos2++;
                    // Each candidate offset is tested from a fresh seek, because a failed check
                    // may have moved the stream.
                    input.Seek(pos2, SeekOrigin.Begin);
                }
                if (descriptorExists.Equals(false))
                {
                    // If no descriptor is found, the stream goes back to just after the data, so
                    // the next Read starts there.
                    input.Seek(pos, SeekOrigin.Begin);
                }
            }
            return entry;
        }

        #endregion

        #region ZipEntry書きたし処理

        //ZIPEntryの内容をファイルに展開する
        public void Extract(string i_baseDir)
        {
            Stream input = m_archive.ReadStream;
            //コピー先のファイル名（PATH）を結合する
            string outFilePath = Path.Combine(i_baseDir, Filename);
            // Names that resolve outside the base are refused before anything is created; for
            // example, "../x.txt" throws InvalidDataException.
            if (isInsideBaseDir(i_baseDir, outFilePath) == false)
            {
                throw new InvalidDataException();
            }

            //Directoryの場合はディレクトリを作成する
            if (Filename.EndsWith("/")) //Directory
            {
                // Entries ending in "/" are directories; an existing folder is kept and nothing is
                // written.
                if (Directory.Exists(outFilePath) == false)
                {
                    Directory.CreateDirectory(outFilePath);
                }
                return;
            }

            // Creates missing parent folders for names such as "sub/a.txt".
            if (Directory.Exists(Path.GetDirectoryName(outFilePath)) == false)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(outFilePath));
            }

            // CreateNew throws IOException when the target already exists, so existing files are
            // never overwritten.
            FileStream output = new FileStream(outFilePath, FileMode.CreateNew);

            // Seeks explicitly, so extraction does not depend on where Read left the shared
            // stream.
            input.Seek(m_positionFileData, SeekOrigin.Begin);

            // The whole compressed body is loaded into memory; its size comes from the header or
            // from the data descriptor.
            byte[] buffer = new byte[m_compressedSize];
            int sizeRead = input.Read(buffer, 0, m_compressedSize);

            if (m_compressedSize != sizeRead)
            {
                throw new InvalidDataException();
            }

            MemoryStream inStream = new MemoryStream(buffer);

            Stream stream = inStream;
            DeflateStream deflate = null;
            // Stored entries skip this and are copied byte for byte.
            if (COMPRESSION_METHOD_DEFLATED == m_compressionMethod)
            {
                deflate = new DeflateStream(inStream, CompressionMode.Decompress);   //圧縮ストリーム作成
                stream = deflate;
            }
            copyStream(stream, output); //圧縮展開コピー

            inStream.Close();
            inStream = null;

            if (deflate != null)
            {
                deflate.Close();
                deflate = null;
            }

            output.Close();

            // Set after the stream is closed, so the final flush cannot replace the timestamp.
            File.SetLastWriteTime(outFilePath, m_lastModified);     //ファイル更新日付をセットする
        }

        #endregion

        #region ZipEntry書き込み処理

        /// <summary>
        /// Sizes and the CRC are worked out before the header is written, so the header is
        /// complete, no data descriptor is needed and bit 3 stays clear.
        /// </summary>
        internal void Write(Stream i_output)
        {
            // Filepath must still exist, because its attributes decide between file and directory.
            bool isDirectory = ((File.GetAttributes(Filepath) & FileAttributes.Directory) != 0);
            if (isDirectory && Filename.EndsWith("/") == false)
            {
                // The trailing slash marks a directory entry, and the setter updates the name
                // length to match.
                Filename = Filename + "/";
            }

            DeflateStream deflate;
            MemoryStream memory = new MemoryStream();       //出力用Stream

            if ( isDirectory == false)
            {
                // leaveOpen is true, so memory can still be read after deflate.Close flushes into
                // it.
                deflate = new DeflateStream(memory, CompressionMode.Compress, true);

                Crc32 crc32 = new Crc32();
                //ファイルから情報を取得する
                using (Stream inFs = File.OpenRead(Filepath))
                {
                    //CRC32の計算を実施する
                    m_crc32 = unchecked((int)(crc32.GetCrc32AndOut(inFs, deflate)));
                }
                // Closed before memory.Length is read, so all compressed bytes are counted.
                deflate.Close();


                m_compressedSize = (int)(memory.Length);
                // ByteCount is the number of bytes read from the file, which is the uncompressed
                // size.
                m_unCompressedSize = crc32.ByteCount;

                //解答サイズより圧縮サイズの方が大きい場合は圧縮しない
                if (m_unCompressedSize <= m_compressedSize)
                {
                    // For example, a 100-byte file that deflates to 110 bytes is stored with both
                    // sizes set to 100; equal sizes are stored too. The CRC stays valid because it
                    // was taken over the original bytes.
                    m_compressionMethod = COMPRESSION_METHOD_STORED;
                    m_compressedSize = m_unCompressedSize;
                }
            }
            else
            {
                // A directory has no data, so its CRC and both sizes stay zero.
                m_compressionMethod = COMPRESSION_METHOD_STORED;
            }

            //情報ヘッダの書き込み
            writeLocalFileHeader(i_output);
            //ファイル情報本体の書き込み
            if (isDirectory == false)
            {
                if (m_compressionMethod == COMPRESSION_METHOD_STORED)
                {
                    // Stored data is read from the file a second time rather than taken from the
                    // compressed buffer.
                    Stream inputStream = File.OpenRead(Filepath);
                    copyStream(inputStream, i_output);

                    inputStream.Close();
                }
                else
                {
                    // Rewinds the buffer that deflate filled before copying it out.
                    memory.Position = 0;
                    copyStream(memory, i_output);

                    memory.Close();
                }
            }

            //リソース開放
            deflate = null;
            memory = null;
        }

        //ZIPファイルセントラルディレクトリファイルヘッダへの書き込み
        internal void WriteCentralDirectoryFileHeader(Stream i_output)
        {
            //ファイルヘッダの書き込み
            Helper.Write(i_output, unchecked((int)0x02014b50));
            //バージョン情報の書き込み
            Helper.Write(i_output, m_versionNeeded);

            // The version written just above fills the "version made by" slot; this call writes it
            // again as "version needed", followed by the same fields as the local header.
            writeFixedMembers(i_output);

            // The file comment length and the disk number start, both zero, in the central
            // directory's field order.
            Helper.Write(i_output, (Int16)0);
            Helper.Write(i_output, (Int16)0);
            Helper.Write(i_output, INTERNAL_FILE_ATTRIBUTES);
            Helper.Write(i_output, EXTERNAL_FILE_ATTRIBUTES);
            // Set by writeLocalFileHeader or by Read, so Write must run before this method; it is
            // stored as 32 bits.
            Helper.Write(i_output, (int)(m_positionLocalFileHeader));
            
            writeVariableMembers(i_output);
        }
        //ファイル情報情報ヘッダ書き込み
        private void writeLocalFileHeader(Stream i_output)
        {
            // Recorded before the signature, so the central directory points at the start of the
            // header.
            m_positionLocalFileHeader = i_output.Position;
            Helper.Write(i_output, LOCAL_FILE_HEADER_SIGNATURE);

            writeFixedMembers(i_output);
            writeVariableMembers(i_output);

            // The data follows the name and the extra field directly.
            m_positionFileData = i_output.Position;
        }
        //固定データフィールド
        private void writeFixedMembers(Stream i_output)
        {
            // The field order matches a ZIP local header after the signature: version, flags,
            // method, DOS time and date, CRC, compressed size, uncompressed size, name length,
            // extra length.
            Helper.Write(i_output, m_versionNeeded);
            Helper.Write(i_output, m_generalPurposeBit);
            Helper.Write(i_output, m_compressionMethod);
            Helper.Write(i_output, Helper.DateTimeToDosTime(m_lastModified));
            Helper.Write(i_output, m_crc32);
            Helper.Write(i_output, m_compressedSize);
            Helper.Write(i_output, m_unCompressedSize);
            Helper.Write(i_output, m_filenameLength);
            Helper.Write(i_output, m_extraFieldLength);
        }
        private void writeVariableMembers(Stream i_output)
        {
            //ファイル名の書き込み
            Byte[] filename = System.Text.Encoding.Default.GetBytes(m_filename);     //既定のエンコーディングで取得
            // Uses the same encoding as the Filename setter, so m_filenameLength matches these
            // bytes.
            i_output.Write(filename, 0, filename.Length);
            //エキストラ情報の書きこみ
            foreach (byte item in m_extraField)
            {
                // Entries built from files have an empty extra field, which matches their zero
                // m_extraFieldLength.
                i_output.WriteByte(item);
            }
        }
        //展開先パスが基準ディレクトリ配下かを確認する
        private static bool isInsideBaseDir(string i_baseDir, string i_path)
        {
            // An empty base means the current directory.
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(i_baseDir) ? "." : i_baseDir);
            if (baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()) == false)
            {
                // The trailing separator stops "C:\out" from matching "C:\outside\x" as a prefix.
                baseFull += Path.DirectorySeparatorChar;
            }
            string pathFull = Path.GetFullPath(i_path);
            // Accepts a path equal to the base itself, such as the entry "./".
            if (pathFull.EndsWith(Path.DirectorySeparatorChar.ToString()) == false
                && string.Equals(pathFull + Path.DirectorySeparatorChar, baseFull, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            // The prefix comparison ignores case.
            return pathFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }
        //コピー処理
        private void copyStream(Stream i_input, Stream i_output)
        {
            Byte[] buffer = new byte[BUFFER_SIZE];
            int bytesRead;
            // Copies until Read returns 0; the last chunk may be shorter than the buffer.
            while ((bytesRead = i_input.Read(buffer, 0, buffer.Length)) != 0)
            {
                i_output.Write(buffer, 0, bytesRead);
            }
        }

        #endregion

    }
}
