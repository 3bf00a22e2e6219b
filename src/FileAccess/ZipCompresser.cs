/*
 * Implements a small ZIP writer and reader on plain streams. A ZipArchive is created either for
 * writing or, through Load, for reading. In write mode, entries are added by file or folder name,
 * Write writes them in order, and Save finishes the file with a central directory and an end
 * record. In read mode, parse walks the entry records, steps over the central directory headers
 * and checks the end record. Helper supplies little-endian reads and writes, signature checks and
 * DOS time conversion; Crc32 copies one stream to another while computing a CRC-32;
 * DirectoryFileHeader decodes one central directory record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
    /// <summary>
    /// http://monobook.org/wiki/System.IO.Compression.ZipFile_%E3%82%AF%E3%83%A9%E3%82%B9
    /// Crc32を計算するクラス
    /// </summary>
    internal class Crc32
    {
        /// <summary>
        /// Reflected form of the standard CRC-32 polynomial, matching the right shifts in
        /// makeCrc32Table.
        /// </summary>
        private const uint CRC32_POLYNOMIAL = 0xEDB88320;   // CRC32の計算に使用する多項式の値
        /// <summary>
        /// Chunk size for each Read in GetCrc32AndOut; the CRC does not depend on it because bytes
        /// are folded in one at a time.
        /// </summary>
        private const int BUFFER_SIZE = 8192;               // ファイルを読み込む際のバッファ

        /// <summary>
        /// Reset at the start of each GetCrc32AndOut call, so ByteCount describes only the most
        /// recent copy.
        /// </summary>
        private int m_byteCount;   // 読み込んだバイト数

        // m_crc32Tableは全インスタンスで共有
        private static readonly uint[] m_crc32Table = makeCrc32Table();

        /// <summary>
        /// Crc32を計算後、入力ストリームのデータを出力ストリームに出力する
        /// </summary>
        /// <param name="i_input">入力ストリーム</param>
        /// <param name="i_output">出力ストリーム</param>
        /// <returns>Crc32</returns>
        public uint GetCrc32AndOut(Stream i_input, Stream i_output)
        {
            // The register starts with all bits set and is inverted on return, the usual CRC-32
            // pre- and post-conditioning; an empty input returns ~0xFFFFFFFF, which is 0.
            uint result = 0xFFFFFFFF;
            m_byteCount = 0;

            byte[] buffer = new byte[BUFFER_SIZE];
            // The loop runs until Read returns 0, so the input is consumed from its current
            // position to its end, and the output receives every byte in the same order.
            int readSize = i_input.Read(buffer, 0, buffer.Length);

            while (readSize > 0)
            {
                // 入力ストリームのデータからCrc32を算出しつつ、出力も行う
                i_output.Write(buffer, 0, readSize);
                m_byteCount += readSize;

                for (int i = 0; i < readSize; i++)
                {
                    // Each byte is XORed with the low byte of the register to pick a table entry,
                    // and that entry is XORed into the register shifted right by 8, which replaces
                    // eight single-bit steps.
                    result = (result >> 8) ^
                            m_crc32Table[buffer[i] ^ (int)(result & 0x000000FF)];
                }
                // 入力が無くなるまでの繰り返し
                readSize = i_input.Read(buffer, 0, buffer.Length);
            }
            return ~result;
        }

        /// <summary>
        /// 出力ストリームに出力したバイト数を返す
        /// </summary>
        public int ByteCount
        {
            get { return m_byteCount; }
        }

        /// <summary>
        /// Crc32算出の為のテーブルを作成する
        /// </summary>
        /// <returns>Crc32算出用テーブル</returns>
        private static uint[] makeCrc32Table()
        {
            // Entry i holds the register after byte value i has been pushed through eight bit
            // steps; the table is built once by the static initializer and shared by all
            // instances.
            uint[] crc32Table = new uint[256];
            uint crc;

            for (uint i = 0; i < 256; i++)
            {
                crc = i;
                for (int j = 0; j < 8; j++)
                {
                    // When the low bit is set, the register is shifted and XORed with the
                    // polynomial, otherwise only shifted; for i = 0 no bit is ever set, so entry 0
                    // is 0.
                    if ((crc & 1) == 1)
                    {
                        crc = (crc >> 1) ^ CRC32_POLYNOMIAL;
                    }
                    else
                    {
                        crc >>= 1;
                    }
                }
                crc32Table[i] = crc;
            }
            return crc32Table;
        }
    }

    /// <summary>
    /// Zipファイル内のフォルダに含まれたファイルの情報を格納する
    /// 値の内容は、参照元サンプルを使用して確認しました
    /// </summary>
    internal class DirectoryFileHeader
    {
        /// <summary>
        /// Central directory file header signature, compared with the first four little-endian
        /// bytes of each record.
        /// </summary>
        internal const int DIRECTORY_FILE_HEADER_SIGNATURE = 0x02014b50;

        // 体裁整えた・・・
        private short m_versionMadeBy;
        private short m_versionNeeded;
        private short m_generalPurposeBit;
        private short m_compressionMethod;
        /// <summary>
        /// Converted from the packed 32-bit DOS time and date field by Helper.DosTimeToDateTime.
        /// </summary>
        private DateTime m_lastModified;
        private int m_crc32;
        private int m_compressedSize;
        private int m_unCompressedSize;
        private short m_filenameLength;
        private short m_extraFieldLength;
        private short m_fileCommentLength;
        private short m_diskNumberStart;
        private short m_internalFileAttributes;
        private int m_externalFileAttributes;
        private int m_relativeOffset;
        /// <summary>
        /// Filename and comment are decoded with Encoding.Default by Helper.GetString.
        /// </summary>
        private string m_filename;
        private byte[] m_extraField;
        private string m_fileComment;

        /// Readからのみ使用
        private DirectoryFileHeader() { }
            
        /// <summary>
        /// あるストリームから次のDirectoryFileHeaderを読み込む
        /// http://www.pkware.com/ の、"APPENDIX E - File Format"を参考にしてくだされ
        /// </summary>
        /// <param name="i_input">入力ストリーム</param>
        /// <returns>DirectoryFileHeader</returns>
        internal static DirectoryFileHeader Read(Stream i_input)
        {
            // On a mismatch the stream is rewound by four bytes and null is returned, which tells
            // the caller the run of central directory records has ended.
            if (false == Helper.CheckSignature(i_input, DIRECTORY_FILE_HEADER_SIGNATURE))
            {
                return null;
            }
            // Fields are read in the fixed order of the ZIP central directory record: versions,
            // flags, method, DOS time, CRC, sizes, the three variable lengths, disk start,
            // attributes and local header offset; moving any read shifts every later field.
            DirectoryFileHeader directoryFileHeader = new DirectoryFileHeader();

            // 値セットしまくる
            directoryFileHeader.m_versionMadeBy = Helper.GetInt16(i_input);
            directoryFileHeader.m_versionNeeded = Helper.GetInt16(i_input);
            directoryFileHeader.m_generalPurposeBit = Helper.GetInt16(i_input);
            directoryFileHeader.m_compressionMethod = Helper.GetInt16(i_input);
            directoryFileHeader.m_lastModified = Helper.DosTimeToDateTime(Helper.GetInt32(i_input));
            directoryFileHeader.m_crc32 = Helper.GetInt32(i_input);
            directoryFileHeader.m_compressedSize = Helper.GetInt32(i_input);
            directoryFileHeader.m_unCompressedSize = Helper.GetInt32(i_input);
            directoryFileHeader.m_filenameLength = Helper.GetInt16(i_input);
            directoryFileHeader.m_extraFieldLength = Helper.GetInt16(i_input);
            directoryFileHeader.m_fileCommentLength = Helper.GetInt16(i_input);
            directoryFileHeader.m_diskNumberStart = Helper.GetInt16(i_input);
            directoryFileHeader.m_internalFileAttributes = Helper.GetInt16(i_input);
            directoryFileHeader.m_externalFileAttributes = Helper.GetInt32(i_input);
            directoryFileHeader.m_relativeOffset = Helper.GetInt32(i_input);
            // The variable-length name, extra field and comment follow the fixed part in that
            // order, using the lengths just read; a length of 0 reads nothing and gives an empty
            // string or array.
            directoryFileHeader.m_filename = Helper.GetString(i_input, directoryFileHeader.m_filenameLength);
            byte[] extraField = new byte[directoryFileHeader.m_extraFieldLength];
            // A short read means the record is truncated, so it is reported with
            // InvalidDataException, like the Helper reads.
            if (i_input.Read(extraField, 0, directoryFileHeader.m_extraFieldLength) != directoryFileHeader.m_extraFieldLength)
            {
                directoryFileHeader = null; /// インスタンス消したつもり・・・
                throw new InvalidDataException();
            }
            directoryFileHeader.m_extraField = extraField;
            directoryFileHeader.m_fileComment = Helper.GetString(i_input, directoryFileHeader.m_fileCommentLength);

            return directoryFileHeader;
        }
    }

    /// <summary>
    /// ヘルパーっぽい
    /// </summary>
    internal class Helper
    {

        /// <summary>
        /// int32 の内容をLittlaEndianで出力する
        /// </summary>
        /// <param name="i_stream">出力ストリーム</param>
        /// <param name="i_value">出力する値</param>
        internal static void Write(Stream i_stream, int i_value)
        {
            // Bytes go out lowest first; for example, 0x12345678 is written as 78 56 34 12.
            i_stream.WriteByte((byte)(i_value & 0xFF));
            i_stream.WriteByte((byte)((i_value & 0x0000FF00) >> 8));
            i_stream.WriteByte((byte)((i_value & 0x00FF0000) >> 16));
            // The mask is a uint literal, so this expression is computed as long, and the top byte
            // comes out as 0–255 even when i_value is negative.
            i_stream.WriteByte((byte)((i_value & 0xFF000000) >> 24));
        }

        /// <summary>
        /// uint32 の内容をLittlaEndianで出力する
        /// </summary>
        /// <param name="i_stream">出力ストリーム</param>
        /// <param name="i_value">出力する値</param>
        internal static void Write(Stream i_stream, uint i_value)
        {
            // Same byte order as the int overload, for unsigned values such as the uint returned
            // by Crc32.GetCrc32AndOut.
            i_stream.WriteByte((byte)(i_value & 0xFF));
            i_stream.WriteByte((byte)((i_value & 0x0000FF00) >> 8));
            i_stream.WriteByte((byte)((i_value & 0x00FF0000) >> 16));
            i_stream.WriteByte((byte)((i_value & 0xFF000000) >> 24));
        }

        /// <summary>
        /// int16 の内容をLittlaEndianで出力する
        /// </summary>
        /// <param name="i_stream">出力ストリーム</param>
        /// <param name="i_value">出力する値</param>
        internal static void Write(Stream i_stream, short i_value)
        {
            // Writes two bytes, low byte first; a short of -1 becomes FF FF.
            i_stream.WriteByte((byte)(i_value & 0xFF));
            i_stream.WriteByte((byte)((i_value & 0xFF00) >> 8));
        }

        /// <summary>
        /// uint16 の内容をLittlaEndianで出力する
        /// </summary>
        /// <param name="i_stream">出力ストリーム</param>
        /// <param name="i_value">出力する値</param>
        internal static void Write(Stream i_stream, ushort i_value)
        {
            i_stream.WriteByte((byte)(i_value & 0xFF));
            i_stream.WriteByte((byte)((i_value & 0xFF00) >> 8));
        }

        /// <summary>
        /// 入力されたストリームから、Int32の値を取り出す
        /// i_streamが価値を失ったらInvalidDataExceptionを投げる
        /// </summary>
        /// <param name="i_stream">ストリーム</param>
        /// <returns>抽出した値</returns>
        internal static int GetInt32(Stream i_stream)
        {
            byte[] bytes = new byte[4];
            // A read shorter than four bytes, including end of stream, throws
            // InvalidDataException, so every caller treats truncation as bad data.
            if (i_stream.Read(bytes, 0, bytes.Length) != bytes.Length)
            {
                throw new InvalidDataException();
            }
            // LittleEndian
            int result = ((bytes[3] * 256 + bytes[2]) * 256 + bytes[1]) * 256 + bytes[0];

            // Bytes 01 00 00 00 give 1 and 00 01 00 00 give 256; when the top byte is 0x80 or
            // more, the product wraps in the default unchecked context to the matching negative
            // value.
            return result;
        }

        /// <summary>
        /// 入力されたストリームから、Int16の値を取り出す
        /// i_streamが価値を失ったらInvalidDataExceptionを投げる
        /// </summary>
        /// <param name="i_stream">ストリーム</param>
        /// <returns>抽出した値</returns>
        internal static short GetInt16(Stream i_stream)
        {
            byte[] bytes = new byte[2];
            if (i_stream.Read(bytes, 0, bytes.Length) != bytes.Length)
            {
                throw new InvalidDataException();
            }
            // Little-endian: 00 01 gives 256, and FF FF gives 65535, which the unchecked cast
            // turns into -1.
            short result = (short)(bytes[1] * 256 + bytes[0]);

            return result;
        }

        /// <summary>
        /// 入力されたストリームから、string を取り出す
        /// </summary>
        /// <param name="i_stream">ストリーム</param>
        /// <param name="i_length">取り出す文字列の長さ</param>
        /// <returns>抽出した値</returns>
        internal static string GetString(Stream i_stream, int i_length)
        {
            // A length of 0 allocates an empty array and returns an empty string without reading.
            byte[] bytes = new byte[i_length];
            if (i_stream.Read(bytes, 0, i_length) != i_length)
            {
                throw new InvalidDataException();
            }
            // Encoding.Default depends on the runtime and the system, so the same stored bytes can
            // decode to different names on another machine.
            return System.Text.Encoding.Default.GetString(bytes); ;
        }

        /// <summary>
        /// ストリームのシグネチャがExpectedと一致しているかを調べる
        /// 一致しない場合は読み込み位置を戻す
        /// </summary>
        /// <param name="i_stream">ストリーム</param>
        /// <param name="i_expected">シグネチャ</param>
        /// <returns>一致していればtrue</returns>
        internal static bool CheckSignature(Stream i_stream, int i_expected)
        {
            // GetInt32 throws when fewer than four bytes remain, so at end of stream this throws
            // InvalidDataException instead of returning false.
            int signature = Helper.GetInt32(i_stream);
            bool result = (i_expected == signature);

            // The stream must support seeking; rewinding leaves it where it was, so the caller can
            // read the same bytes again as another kind of record.
            if (i_expected != signature)
            {
                // 戻そう
                i_stream.Seek(-4, SeekOrigin.Current);
            }
            return result;
        }

        /// <summary>
        /// i_dosTimeをDateTime型に変換して返す
        /// </summary>
        /// <param name="i_dosTime">変換する値</param>
        /// <returns>変換された時間</returns>
        internal static DateTime DosTimeToDateTime(int i_dosTime)
        {
            // The high 16 bits hold the date and the low 16 bits hold the time.
            short dosDate = (short)(((uint)i_dosTime & 0xFFFF0000) >> 16);
            short dosTime = (short)((uint)i_dosTime & 0x0000FFFF);

            int year, month, day, hour, minute, second;
            // Date bits: year offset from 1980 in 9–15, month in 5–8, day in 0–4; time bits: hour
            // in 11–15, minute in 5–10, and the seconds field in 0–4, used as stored.
            year = 1980 + ((dosDate & 0xFE00) >> 9);
            month = (dosDate & 0x01E0) >> 5;
            day = dosDate & 0x001F;
            hour = (dosTime & 0xF800) >> 11;
            minute = (dosTime & 0x07E0) >> 5;
            second = dosTime & 0x001F;

            // A month or day of 0 in the packed value is outside DateTime's range, so the
            // constructor throws ArgumentOutOfRangeException.
            return new DateTime(year, month, day, hour, minute, second, 0);
        }

        /// <summary>
        /// i_dateTimeをDosTime型に変換して返す
        /// </summary>
        /// <param name="i_dateTime">変換する日時</param>
        /// <returns>変換された時間</returns>
        internal static int DateTimeToDosTime(DateTime i_dateTime)
        {
            // Packs the fields into the same bit positions that DosTimeToDateTime reads, masking
            // each part so a large value cannot spill into its neighbour.
            ushort dosDate = (ushort)(((i_dateTime.Day) & 0x1F) |
                    ((i_dateTime.Month << 5) & 0x01E0) |
                    ((i_dateTime.Year - 1980) << 9 & 0xFE00));
            ushort dosTime = (ushort)(((i_dateTime.Second) & 0x001F) |
                    ((i_dateTime.Minute << 5) & 0x07E0) |
                    ((i_dateTime.Hour << 11) & 0xF800));

            // The date moves into the high 16 bits; the ushort is promoted to int before the
            // shift, so a year offset of 64 or more sets the sign bit and the result is negative.
            return ((dosDate << 16) | dosTime);
        }
    }

    /// <summary>
    /// Zipファイルを扱うクラス
    /// エントリはZipEntryとして格納される
    /// </summary>
    public class ZipArchive : IEnumerable<ZipEntry>, IDisposable
    {
        // 体裁整えた・・・
        private List<ZipEntry> m_entries = new List<ZipEntry>();
        /// <summary>
        /// End of central directory record signature, written by Save and checked by parse after
        /// the central directory headers.
        /// </summary>
        private const int END_OF_CENTRAL_DIRECTORY_SIGNATURE = 0x06054b50;
        /// <summary>
        /// Set by the constructor and checked by AddFile, AddDirectory, Write, ExtractAll, Length
        /// and ReadStream, so read and write operations stay apart.
        /// </summary>
        private bool m_forRead;
        private string m_filename;
        private Stream m_readStream;
        /// <summary>
        /// Opened by the first Write and kept open, so later Write calls and Save append to the
        /// same file.
        /// </summary>
        private FileStream m_writeStream;
        /// <summary>
        /// Index of the first entry not yet written, so each Write call writes only the entries
        /// added since the previous call.
        /// </summary>
        private int m_wroteIndex;
        private bool _disposed;

        /// <summary>
        /// 出力モードで空のインスタンスを生成する
        /// </summary>
        /// <param name="i_filename">出力先のファイル名</param>
        public ZipArchive(string i_filename)
        {
            m_forRead = false;
            m_filename = i_filename;
        }

        /// <summary>
        /// 入力モードで空のインスタンスを生成する
        /// </summary>
        private ZipArchive()
        {
            // Called by Load, which sets the file name before parse opens the read stream.
            m_forRead = true;
        }
        ~ZipArchive()
        {
            // The finalizer passes false, so the streams are not touched here and only the
            // disposed flag is set.
            Dispose(false);
        }

        /// <summary>
         /// i_filenameのファイルからZip情報を読み込む
         /// </summary>
         /// <param name="i_filename">読み込むファイル名</param>
         /// <returns>取得したZipオブジェクト</returns>
         public static ZipArchive Load(string i_filename)
        {
            // A missing file gives null rather than an exception, so callers must check the
            // result; a file that exists but does not parse makes parse throw.
            if (File.Exists(i_filename) == false)
            {
                return null;
            }
            // m_filenameからReadStreamが作られるから
            ZipArchive zip = new ZipArchive();
            // The name must be set before parse, because ReadStream opens the file from
            // m_filename.
            zip.m_filename = i_filename;
            zip.parse();

            return zip;
        }

        /// <summary>
        /// ファイル名でファイルをzipに追加する
        /// ファイル情報はLocalFileHeaderの内容の先頭に追加される
        /// </summary>
        /// <param name="i_filename">追加するファイル名</param>
        public void AddFile(string i_filename)
        {
            if (m_forRead == true)
            {
                // An archive created by Load cannot take new entries.
                throw new InvalidOperationException();
            }
            // Passes this archive to the new entry together with the name stripped of a leading
            // dot-backslash.
            m_entries.Add(new ZipEntry(trimCurrentDirectory(i_filename), this));
        }

        /// <summary>
        /// フォルダ丸ごとをzipに追加する
        /// </summary>
        /// <param name="i_directoryName"></param>
        public void AddDirectory(string i_directoryName)
        {
            if (m_forRead == true)
            {
                throw new InvalidOperationException();
            }

            // 該当フォルダ内のファイルをすべてzipに追加する
            string[] fileNameInDirectory = Directory.GetFiles(i_directoryName);
            // ファイル名取得
            foreach (string fileName in fileNameInDirectory)
            {
                // ファイルを追加する
                AddFile(fileName);
            }
            // 階層の下位にある字ファイルに対し、再帰
            string[] subDirectoryName = Directory.GetDirectories(i_directoryName);
            // The files of a folder are added before its subfolders, recursing depth first, so
            // entry order follows that walk.
            foreach (string subName in subDirectoryName)
            {
                AddDirectory(subName);
            }

            // Without this, a folder with neither files nor subfolders would produce no entry; it
            // becomes one entry whose name is i_directoryName followed by "/".
            if (fileNameInDirectory.Length == 0 && subDirectoryName.Length == 0)
            {
                // 空フォルダはフォルダのエントリとして追加する
                AddFile(i_directoryName + "/");
            }
        }
        /// <summary>
        /// Zipファイルにエントリを出力し、リソースを解放する
        /// </summary>
        public void Save()
        {
            // エントリの書き込み
            Write();

            // Central Directory and End Of Central Directory記録
            writeCentralDirectory();

            // 出力ファイルClose
            m_writeStream.Close();
        }

        /// <summary>
        /// エントリをZipファイルに出力する
        /// リソースの開放は後でやれよ
        /// </summary>
        public void Write()
        {
            // 読み込みオブジェクトが、書き込みは出来ないよ
            if (m_forRead == true)
            {
                // An archive created by Load cannot be written.
                throw new InvalidOperationException();
            }

            // 出力ファイルOpen
            if (m_writeStream == null)
            {
                // FileMode.Create truncates an existing file, so the first Write replaces whatever
                // was at m_filename.
                m_writeStream = new FileStream(m_filename, FileMode.Create);
            }
            // Starts at m_wroteIndex, so calling Write again after adding entries appends only the
            // new ones; Save relies on this before it writes the central directory.
            while (m_wroteIndex < m_entries.Count)
            {
                // エントリ順に出力する
                m_entries[m_wroteIndex].Write(m_writeStream);
                m_wroteIndex++;
            }
        }

        /// <summary>
        /// Zipファイル内のファイルを取り出す
        /// </summary>
        /// <param name="i_baseDir"></param>
        public void ExtractAll(string i_baseDir)
        {
            if (m_forRead == false)
            {
                // Extraction is refused on an archive built for writing.
                throw new InvalidOperationException();
            }
            foreach (ZipEntry entry in m_entries)
            {
                // Each entry is extracted under i_baseDir, in the order parse read them.
                entry.Extract(i_baseDir);
            }
        }
        /// <summary>
        /// Yields entries in list order; adding an entry during enumeration makes the List
        /// enumerator throw InvalidOperationException.
        /// </summary>
        public IEnumerator<ZipEntry> GetEnumerator()
        {
            foreach (ZipEntry entry in m_entries)
            {
                yield return entry;
            }
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            Dispose(true);
            // finalizationから恩赦
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The _disposed flag makes repeated calls do nothing; the streams are released only on the
        /// true path from Dispose().
        /// </summary>
        protected virtual void Dispose(bool disposeManagedResources)
        {
            if (!this._disposed)
            {
                // 開放すんのかしねーのか
                if (disposeManagedResources)
                {
                    // Each stream is set to null after disposal, so Length then reports 0.
                    if (m_readStream != null)
                    {
                        m_readStream.Dispose();
                        m_readStream = null;
                    }
                    if (m_writeStream != null)
                    {
                        m_writeStream.Dispose();
                        m_writeStream = null;
                    }
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Reports the length of the stream for the current mode, or 0 when that stream is null;
        /// after Load, parse has closed the read stream, so this is 0 until ReadStream opens it
        /// again.
        /// </summary>
        public long Length
        {
            get 
            {
                if (m_forRead == true)
                {
                    if (m_readStream != null)
                    {
                        return m_readStream.Length;
                    }
                }
                else 
                {
                    if (m_writeStream != null)
                    {
                        return m_writeStream.Length;
                    }
                }
                return 0;
            }
        }
        /// Zipファイルを読み込むためのSstream
        /// 一度作ったらオブジェクト内にとっておく
        internal Stream ReadStream
        {
            get
            {
                // Opens the file on first use in read mode and returns that same stream
                // afterwards; in write mode it stays null.
                if (m_readStream == null && m_forRead == true)
                {
                    m_readStream = File.OpenRead(m_filename);
                }
                return m_readStream;
            }
        }

        /// <summary>
        /// Zipファイルを完成させるため、
        /// CentralDirectoryと、EndOfCentralDirectoryを出力する
        /// </summary>
        private void writeCentralDirectory()
        {
            // 現在のストリーム位置の記録(CentralDirectoryの開始位置)
            long positionCentralDirectory = m_writeStream.Position;

            // 読み込み済みのCentralDirectoryを出力
            foreach (ZipEntry entry in m_entries)
            {
                // One central directory header per entry, in the order the entries were written,
                // starting at the position recorded before the loop.
                entry.WriteCentralDirectoryFileHeader(m_writeStream);
            }
            // The recorded start lets the end record give both the offset and the byte size of the
            // central directory.
            writeEndOfCentralDirectoryRecord(positionCentralDirectory);
        }

        /// <summary>
        /// CentralDirectoryの最後にEndOfCentralDirectoryを出力するメソッド
        /// </summary>
        /// <param name="i_positionCentralDirectory"></param>
        private void writeEndOfCentralDirectoryRecord(long i_positionCentralDirectory)
        {
            // CentralDirectoryの出力後の開始位置
            long endOfCentralDirectory = m_writeStream.Position;

            // EndOfCentralDirectoryのシグネチャー出しつつ、情報も出すっと
            Helper.Write(m_writeStream, END_OF_CENTRAL_DIRECTORY_SIGNATURE);
            // After the signature come the disk number, the disk holding the central directory,
            // the entry count on this disk, the total entry count, the directory size, the
            // directory offset and the comment length; both disk fields are 0 for a single file.
            Helper.Write(m_writeStream, (short)0);// Disk Number
            Helper.Write(m_writeStream, (short)0);// Disk Start (Central Directoryのディスク)
            Helper.Write(m_writeStream, (short)m_entries.Count);
            Helper.Write(m_writeStream, (short)m_entries.Count);
            // Size is end minus start; for example, a directory written from offset 1000 to 1150
            // records a size of 150 and an offset of 1000.
            Helper.Write(m_writeStream, (int)(endOfCentralDirectory - i_positionCentralDirectory));
            Helper.Write(m_writeStream, (int)i_positionCentralDirectory);
            Helper.Write(m_writeStream, (short)0);// zip comment length
        }

        /// <summary>
        /// Zipファイルをパースする
        /// </summary>
        private void parse()
        {
            try
            {
                ZipEntry entry;
                // Entry records are read until ZipEntry.Read returns null, and the central
                // directory headers are then read from the same stream position.
                while ((entry = ZipEntry.Read(this)) != null)
                {
                    m_entries.Add(entry);
                }
                DirectoryFileHeader directory;
                // DirectoryFileHeader.Read moves past each central directory record and returns
                // null, with the stream rewound, when the next four bytes carry a different
                // signature.
                do
                {
                    // エントリ読み込み
                    directory = DirectoryFileHeader.Read(this.ReadStream);
                }
                while (directory != null);

                // シグネチャのチェック
                if (Helper.CheckSignature(ReadStream, END_OF_CENTRAL_DIRECTORY_SIGNATURE) == false)
                {
                    // Anything other than the end record after the headers means the file does not
                    // have the expected layout.
                    throw new InvalidDataException();
                }
            }
            finally
            {
                // 情報を取ったら開放だよ
                if (m_readStream != null)
                {
                    // Runs on success and on failure, so a failed Load leaves no file handle open;
                    // ReadStream can reopen the file later.
                    m_readStream.Close();
                    m_readStream = null;
                }
            }
        }

        /// <summary>
        /// i_pathの先頭に".\"が付いていたら取り除いて返す
        /// </summary>
        /// <param name="i_path">パス</param>
        /// <returns>".\"が取り除かれたパス</returns>
        static private string trimCurrentDirectory(string i_path)
        {
            // ".\".Substring(2)で.こうなるから
            if (i_path.StartsWith(@".\"))
            {
                // Strips just one leading prefix, so ".\data\a.txt" becomes "data\a.txt", while a
                // name without the prefix is returned unchanged.
                return i_path.Substring(2);
            }
            return i_path;
        }
    }
}
