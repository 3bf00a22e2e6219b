/*
 * Imports device application packages and manages their temporary files. ReadManifestAndEulaData
 * extracts a package into its own GUID folder under the shared temp root from GetExtractPath. It
 * reads the manifest and then hands the EULA folder to readEulaData. readEulaData parses each
 * property line with getCultureInfo, picks a text encoding with getEULAEncoding and reads only
 * files that isInsideFolder places under that folder. The same temp root also holds the folders
 * made by SaveFileToTemp, and RemoveDamTempFolder deletes it whole. The other members check a
 * package signature, store and fetch documents in the archive store, encrypt or decrypt files with
 * a passcode and format timestamps.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Archive;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
    /// <summary>
    /// 機能：ファイル操作クラス
    /// 説明：
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// Message used by the SrvcGeneralException wrappers built with ModuleId in the folder,
        /// archive and file-data methods. The two file-exchange methods pass the caught exception's
        /// own message instead.
        /// </summary>
        private const string ERR_GENERAL = "general error.";

        /// <summary>
        /// Each new instance starts tracing for this type and passes the info XML file name to
        /// SrvcTrace, so constructing one has a tracing side effect before any method runs.
        /// </summary>
        public Utility()
        {
            SrvcTrace.TraceStart(typeof(Utility), DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        #region MEAPアプリケーションを展開、展開したmanifestファイルを取得する処理

        /// <summary>
        /// MEAPアプリケーションを展開、展開したmanifestファイルを取得する処理
        /// </summary>
        /// <param name="i_jarPath">ファイルパス</param>
        /// <param name="io_manifest">manifest</param>
        /// <param name="o_eulaList">eula</param>
        /// <returns>結果</returns>
        internal ImportResult ReadManifestAndEulaData(string i_jarPath, ref string io_manifest, out List<EulaData> o_eulaList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceInString());

            //戻り値初期化
            ImportResult result = ImportResult.InvalidKind;
            // The EULA list is never null on return: it starts empty here and is only ever
            // replaced by the list that readEulaData creates.
            o_eulaList = new List<EulaData>();

            //取込みファイルを一時格納
            string tmp = Path.Combine(GetExtractPath(), Guid.NewGuid().ToString());

            // Each call extracts into its own GUID folder, so parallel imports never share files.
            // The finally removes that folder whether reading succeeded, failed or threw. If
            // FileExtract returns false, no branch runs and the result stays InvalidKind.
            try
            {
                //MEAPアプリケーションを展開
                if (FileExtract(i_jarPath, tmp))
                {
                    //manifestファイル情報を取得
                    FileInfo fileInfo = new FileInfo(Path.Combine(tmp, Constants.MANIFEST_PATH));

                    // When the manifest is absent, io_manifest keeps the value the caller passed
                    // in, because this ref parameter is written only after a successful read.
                    if (fileInfo.Exists)
                    {
                        using (FileStream fs = fileInfo.OpenRead())
                        {
                            // The buffer is sized to the file length, so one Read call fills the
                            // whole manifest before it is decoded with Encoding.Default.
                            byte[] tmpManifest = new byte[fileInfo.Length];

                            fs.Read(tmpManifest, 0, tmpManifest.Length);

                            //データをセット
                            io_manifest = Encoding.Default.GetString(tmpManifest);
                        }

                        //正常終了
                        result = ImportResult.Success;
                    }
                    else
                    {
                        result = ImportResult.NonManifest;
                    }

                    // EULA files are looked for only after a manifest was read. A package without
                    // a manifest returns NonManifest and its EULA list stays empty.
                    if (result.Equals(ImportResult.Success))
                    {
                        //EULAデータを取得
                        string strEulaPath = Path.Combine(tmp, Constants.EULA_PATH);

                        DirectoryInfo directoryInfo = new DirectoryInfo(strEulaPath);

                        // A missing EULA folder is not an error; the result stays Success with an
                        // empty list.
                        if (directoryInfo.Exists)
                        {
                            // A failure while reading EULA files replaces the success result with
                            // InvalidKind, even though the manifest was read.
                            result = readEulaData(strEulaPath, out o_eulaList);
                        }
                    }
                }
            }
            finally
            {
                //一時ファイルを削除
                TmpRemove(tmp);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceOutString());

            // The possible outcomes are Success, NonManifest, or InvalidKind when extraction
            // failed or EULA reading threw. An exception while opening or reading the manifest
            // propagates to the caller after the temp folder is removed.
            return result;
        }

        /// <summary>
        /// EULAデータを取得
        /// </summary>
        /// <param name="i_tmpPath">tmp</param>
        /// <param name="o_eulaList">eula</param>
        /// <returns>結果</returns>
        private ImportResult readEulaData(string i_tmpPath, out List<EulaData> o_eulaList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceInString());

            //戻り値初期化
            ImportResult result = ImportResult.Success;
            // The out list is assigned before the try, so the caller always gets a list. Entries
            // added before a failure stay in it even though the result turns to InvalidKind.
            o_eulaList = new List<EulaData>();

            try
            {
                // A null or empty folder path skips all reading and returns Success with an empty
                // list. So does a folder without the properties file.
                if (!string.IsNullOrEmpty(i_tmpPath))
                {
                    //eula.propertiesファイル情報を取得
                    FileInfo fileInfo = new FileInfo(Path.Combine(i_tmpPath, Constants.EULA_PROPERTY));

                    //ファイルのエンコードを線引かないと文字化けになるため、
                    //ANSIを指定して、eula.propertiesを読む
                    if (fileInfo.Exists)
                    {
                        using (StreamReader srEulaProperties = new StreamReader(fileInfo.FullName, Encoding.Default))
                        {
                            // FileIndex starts at 1 and advances only when a EULA file is actually
                            // read, so skipped lines leave no gaps. Example: lines naming a.txt, a
                            // missing b.txt and c.txt give FileIndex 1 to a.txt and 2 to c.txt.
                            Int32 index = 1;
                            while (!srEulaProperties.EndOfStream)
                            {
                                //行データ
                                string propertyLine = srEulaProperties.ReadLine();

                                //eulaファイル名
                                string eulaFileName = string.Empty;

                                //ファイルのエンコード
                                string encodingName = string.Empty;

                                // getCultureInfo never throws on a malformed line. It leaves both
                                // outputs empty, and the empty file name then makes this loop skip
                                // the line.
                                getCultureInfo(propertyLine, out eulaFileName
                                    , out encodingName);

                                if (!string.IsNullOrEmpty(eulaFileName))
                                {
                                    //ファイルエンコード取得
                                    Encoding encoding = getEULAEncoding(encodingName);

                                    //eulaファイルを読む
                                    FileInfo eulaFileInfo = new FileInfo(Path.Combine(i_tmpPath, eulaFileName));

                                    // The file name comes from the property line. Path.Combine
                                    // returns a rooted name unchanged, and ".." segments can climb
                                    // out of the folder. isInsideFolder rejects both cases before
                                    // the existence check.
                                    if (isInsideFolder(i_tmpPath, eulaFileInfo.FullName) && eulaFileInfo.Exists)
                                    {
                                        // This StreamReader constructor still detects a byte order
                                        // mark. A marked file is therefore read by its mark, and
                                        // the encoding from the property line is used only when no
                                        // mark is found.
                                        using (StreamReader srEula = new StreamReader(eulaFileInfo.FullName, encoding))
                                        {
                                            //ファイルのすべてをstriing変数におく
                                            string eula = srEula.ReadToEnd();

                                            //EULAデータ
                                            EulaData data = new EulaData();

                                            //EULAデータを設定する
                                            data.Culture = propertyLine;

                                            // The Culture set just above is the whole raw property
                                            // line, including the part after the '=', and not only
                                            // the file name that getCultureInfo extracted.
                                            data.Eula = eula;

                                            data.FileIndex = index;

                                            index++;

                                            //eula結果にEULAデータを加える
                                            o_eulaList.Add(data);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception from opening, decoding or reading a file replaces Success with
                // InvalidKind. The exception itself is not logged here.
                result = ImportResult.InvalidKind;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceOutString());
            }

            return result;
        }

        /// <summary>
        /// 指定したパスがフォルダ配下にあるかどうかを判定する
        /// </summary>
        /// <param name="i_folderPath">フォルダパス</param>
        /// <param name="i_path">判定するパス</param>
        /// <returns>true:フォルダ配下/false:フォルダ外</returns>
        private static bool isInsideFolder(string i_folderPath, string i_path)
        {
            // Both paths go through GetFullPath, which resolves "." and ".." segments, so the
            // prefix test sees the real target. The added trailing separator stops a sibling
            // folder from matching. Example: C:\t\eula becomes C:\t\eula\, so C:\t\eula2\x.txt
            // fails the test while C:\t\eula\ja\x.txt passes.
            string folder = Path.GetFullPath(i_folderPath);
            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                folder += Path.DirectorySeparatorChar;
            }

            // The prefix comparison is ordinal and ignores case.
            return Path.GetFullPath(i_path).StartsWith(folder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// EULAファイルのプロパティ情報を取得する
        /// </summary>
        /// <param name="i_culture">プロパティ情報</param>
        /// <param name="o_culturename">辞書情報が取れる</param>
        /// <param name="o_encoding">エンコードが取れる</param>
        private void getCultureInfo(string i_culture, out string o_culturename, out string o_encoding)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceInString());

            // Both outputs start empty, so every early exit hands back empty strings, which
            // readEulaData treats as a line to skip.
            o_culturename = string.Empty;

            o_encoding = string.Empty;

            //パラメータはNULLであれば処理しない。
            if (!string.IsNullOrEmpty(i_culture)
                && i_culture.IndexOf(Constants.CHAR_EQUALS) > Constants.IZERO)
            {
                //'='で対象データをを分ける。
                string[] cultures = i_culture.Split(Constants.CHAR_EQUALS);

                // The line must split on Constants.CHAR_EQUALS into exactly Constants.ITWO pieces,
                // so a line with one more '=' is rejected entirely. Element Constants.ICZERO
                // becomes the EULA file name that readEulaData opens.
                if (cultures != null
                    && cultures.Length == Constants.ITWO)
                {
                    //辞書情報を取得
                    o_culturename = cultures[Constants.ICZERO];

                    //エンコード情報取得
                    string encoding = cultures[Constants.ICONE];

                    //区切り文字で対象データをを分ける。
                    if (encoding.IndexOf(Constants.CHAR_KORON) > Constants.IZERO)
                    {
                        // The value part is split again on Constants.CHAR_KORON. It is used only
                        // when that separator appears after index Constants.IZERO and the split
                        // gives Constants.ITWO pieces. Otherwise o_encoding stays empty and
                        // getEULAEncoding falls back to UTF-8.
                        string[] encode = encoding.Split(Constants.CHAR_KORON);

                        //エンコード情報取得
                        if (encode != null
                            && encode.Length == Constants.ITWO)
                        {
                            o_encoding = encode[Constants.ICONE];
                        }
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// エンコードを取得し、実行
        /// </summary>
        /// <param name="i_encodingname">エンコードの種類</param>
        /// <returns>生成されたエンコード</returns>
        private Encoding getEULAEncoding(string i_encodingname)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceInString());

            //戻り値初期化は（UTF8)
            Encoding encoding = Encoding.UTF8;

            try
            {
                // An empty name keeps the UTF-8 default without calling GetEncoding.
                if (!string.IsNullOrEmpty(i_encodingname))
                {
                    //EncodingNameを使って、Encodingを生成
                    encoding = Encoding.GetEncoding(i_encodingname);

                    if (encoding == null)
                    {
                        encoding = Encoding.UTF8;
                    }
                }
            }
            catch
            {
                // An unknown or unsupported encoding name makes GetEncoding throw and lands here.
                // A bad entry therefore never stops the EULA read; that file is read as UTF-8
                // instead.
                encoding = Encoding.UTF8;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceOutString());
            }

            // This debug line is written after the finally's exit trace. It logs the requested
            // name next to the encoding actually chosen, so a silent fallback shows up in the
            // logs.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "Encoding Name:{0} Create Encoding: {1}", i_encodingname, encoding.EncodingName);

            return encoding;
        }

        #endregion

        #region jarファイルの整合性チェック

        /// <summary>
        /// jarファイルの整合性をチェックする
        /// </summary>
        /// <param name="i_filePath">jarファイルのパス</param>
        /// <returns>true:整合性OK/false:整合性NG</returns>
        private ImportResult jarfileVerification(string i_filePath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceInString());
            
            //戻り値用変数を初期化(エラーで)
            ImportResult resultData = ImportResult.InvalidKind;

            // Any exception in this block, such as a missing certificate file, an unreadable file
            // or a failed signature decode, is logged below, and the result stays InvalidKind.
            try
            {
                // 証明書ファイルのパスを作成
                string certFilePath = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.PLUGIN_FOLDER_PATH), Constants.DAM_FOLDER_PATH), Constants.CERT_FILEPATH);
                // The certificate is found relative to the application base directory and does not
                // depend on the package being checked.
                if ( !System.IO.File.Exists(certFilePath))
                {
                    throw new SrvcFileNotFoundException("Cert file is not found.");
                }

                // Eula判定用配列
                string[] eulaFileArray = new string[] { };

                // Eulaファイルへのフルパス：%Eula%/*/eula.properties
                string eulaPath = System.IO.Path.Combine(i_filePath, Constants.EULA_PATH);
                // i_filePath here is an already extracted folder, not the package file; every
                // lookup below is combined with it.
                if (System.IO.Directory.Exists(eulaPath))
                { 
                    // The search is recursive, so a properties file anywhere below the EULA folder
                    // counts.
                    eulaFileArray = System.IO.Directory.GetFiles(eulaPath, Constants.EULA_PROPERTY, System.IO.SearchOption.AllDirectories);
                }

                // 署名を含んでいるファイルの絶対パスを格納する配列：%mecopt%/Selnevel/*/*.jar.RSA
                string[] signatureFileArray = new string[] { };

                // 署名を含んだファイルへのフルパス：%mecopt%/Selnevel/*/*.jar.RSA
                string signatureFolderPath = System.IO.Path.Combine(i_filePath, Constants.MEAP_OPT_PATH);
                if (System.IO.Directory.Exists(signatureFolderPath))
                {
                    signatureFileArray = System.IO.Directory.GetFiles(signatureFolderPath, Constants.EULA_SIG, System.IO.SearchOption.AllDirectories);
                }

                if ( eulaFileArray.Length == Constants.IZERO || signatureFileArray.Length == Constants.IZERO ) // eula.propertiesか、*.RSAファイルが無くてもＯＫ
                {
                    resultData = ImportResult.Success;
                }
                else
                {
                    // jarファイルに含まれる、すべてのファイルを取得
                    string[] fileArray = System.IO.Directory.GetFiles(i_filePath, Constants.WILDSTR, System.IO.SearchOption.AllDirectories);

                    // ファイルをstringのユーティリティメソッドを使って、ソートする
                    Array.Sort(fileArray, CompareByFilePath);

                    // すべてのファイルのバイナリ用
                    byte[] data = null;

                    // ファイルの合計を計算する（MEAPが提供するプログラムを使って）
                    // javaバージョンにも同じようにやる（サイズとBytesの書き込みは同じかどうか、
                    // でないと、チェックした時に不整合が出る）。

                    // ファイルのバイナリをメモリに書き込む
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // 文字で署名ファイルへのパスを置き換えることで型注釈に比較を実施
                        string exceptPath1 = System.IO.Path.Combine(i_filePath, Constants.MEAP_OPT_PATH) + System.IO.Path.DirectorySeparatorChar;                          // mecoptファイル基準パス
                        string exceptPath2 = System.IO.Path.Combine(i_filePath, Constants.OSGI_OPT_PATH) + System.IO.Path.DirectorySeparatorChar;                          // osgiファイル基準パス

                        // Files are appended back to back in sorted order with no names or
                        // separators. The hash therefore covers file contents plus their order,
                        // and identical input always gives the same bytes.
                        foreach ( string filepath in fileArray )
                        {
                            // 署名ファイルはskip
                            if ( ! ( filepath.ToUpper().StartsWith(exceptPath1.ToUpper()) || filepath.ToUpper().StartsWith(exceptPath2.ToUpper()) ) )
                            {
                                byte[] tmpData = System.IO.File.ReadAllBytes(filepath);             // ファイルの取得
                                ms.Write(tmpData, 0, tmpData.Length);                               // メモリに配置
                            }
                        }
                        // data holds every included file in sequence. With no included files it is
                        // an empty array, whose hash is still computed and checked.
                        data = ms.ToArray();
                    }

                    // バイナリチェック
                    if (data != null)
                    {
                        // jarファイルに含まれる、ファイルのハッシュ値を計算
                        SHA256Managed sha256 = new SHA256Managed();
                        byte[] hashValue    = sha256.ComputeHash(data);
                        // Element 0 is whichever signature file Directory.GetFiles returned first.
                        // Its raw bytes are passed as the PKCS#1 signature.
                        byte[] sigValue     = System.IO.File.ReadAllBytes(signatureFileArray[0]);      // 署名ファイルは一つだと想定

                        // 署名ファイルを.Netで使用できる形式にしてから、デコードする
                        X509Certificate2 cert   = new X509Certificate2(certFilePath);
                        // The cast assumes the certificate key is an RSACryptoServiceProvider. Any
                        // other key type throws, which is caught and reported as InvalidKind.
                        RSAPKCS1SignatureDeformatter verifier = new RSAPKCS1SignatureDeformatter((RSACryptoServiceProvider)cert.PublicKey.Key);
                        // VerifySignature checks hashValue against the signature, so the algorithm
                        // named here has to be the one that produced hashValue, which is SHA-256
                        // above.
                        verifier.SetHashAlgorithm(Constants.VERIFY_HASH_ALGORITHM);

                        // hashValueとデコードしたサインが一致するか、チェック
                        if (verifier.VerifySignature(hashValue, sigValue))
                        {
                            // A signature mismatch leaves InvalidKind without any exception, the
                            // same as every other failure path.
                            resultData = ImportResult.Success;
                        }
                    }
                    else
                    {
                        throw new SrvcEmptyDataException("FileData is null.");
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown; callers see only InvalidKind.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceOutString());

            return resultData;
        }

        /// <summary>
        /// ファイルのフルパスでソートを実施する
        /// </summary>
        /// <param name="x">パス１文字列</param>
        /// <param name="y">パス２文字列</param>
        /// <returns>比較結果</returns>
        private int CompareByFilePath(string x, string y)
        {
            //string.CompareOrdinaizeの作用は比較する文字列は全部UTF16のチャットコードでCharで比較されることであり。
            //C#の言語だそストリング比較の作用がJAVAと少し異なるのでチャットコード比較方式を利用する
            return System.Globalization.CultureInfo.InvariantCulture.CompareInfo.Compare(x, y, System.Globalization.CompareOptions.Ordinal);
        }

        #endregion

        #region 整合性チェックOKな場合、指定したフォルダを配下にファイルを展開

        /// <summary>
        /// FileExtract
        /// </summary>
        /// <param name="i_file">i_file</param>
        /// <param name="i_tmpPath">i_tmpPath</param>
        /// <returns>Result</returns>
        internal bool FileExtract(string i_file, string i_tmpPath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceInString());

            //戻り値用変数を初期化
            bool result = false;

            // Any failure, such as a missing file or a damaged archive, is logged at Debug level
            // only and reported as false. Files written before the failure stay in i_tmpPath for
            // the caller to remove.
            try
            {
                //整合性OKな場合、指定したファイルを配下に対象ファイルを展開
                using (ZipArchive zip = ZipArchive.Load(i_file))
                {
                    zip.ExtractAll(i_tmpPath);
                }

                result = true;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.ErrorString(ex));
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceOutString());

            return result;
        }

        /// <summary>
        /// 整合性チェクOKなし場合、指定したフォルダを配下にファイルを展開
        /// </summary>
        /// <param name="i_file">展開したファイルパス</param>
        /// <param name="i_tmpPath">ファイルパス</param>
        /// <param name="i_extensionList">ファイル拡張</param>
        /// <returns>展開したファイルパス</returns>
        internal string[] ZipExtract(string i_file, string i_tmpPath, List<string> i_extensionList)
        {
           SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceInString());

            //戻り値用結果
            string[] result = new string[] { };

            // When extraction fails, the empty array is returned and the extension list is never
            // read.
            if (FileExtract(i_file, i_tmpPath))
            {
                //拡張子を条件に展開したファイルパスを取得
                string searchPattern = null;

                List<String> resultList = new List<string>();

                foreach (string item in i_extensionList)
                {
                    // Each extension is appended to Constants.WILDSTR to form a search pattern,
                    // which is then matched recursively over the whole extracted tree.
                    searchPattern = Constants.WILDSTR + item;

                    // Matches are appended per extension in list order, so an extension given
                    // twice lists the same files twice. A null list throws here, after extraction
                    // has already written files.
                    resultList.AddRange(Directory.GetFiles(i_tmpPath, searchPattern, System.IO.SearchOption.AllDirectories));
                }
                result = resultList.ToArray();
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceOutString());

            return result;
        }

        #endregion

        #region License Packageファイルを取得して、指定したフォルダを配下にファイルを展開

        /// <summary>
        /// ライセンスパッケージファイルを取得して、指定したフォルダを配下にファイルを展開
        /// </summary>
        /// <param name="i_file">展開したファイルパス</param>
        /// <param name="i_tmpPath">ファイルパス</param>
        /// <returns>FileExtractValue</returns>
        internal Constants.FileExtractValue LicPackageFileExtract(string i_file, string i_tmpPath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceInString());

            //戻り値用結果
            Constants.FileExtractValue result = Constants.FileExtractValue.Error;

            // Unlike FileExtract, this method keeps the kind of failure so the caller can report
            // it. Extracted files are not removed on failure.
            try
            {
                //整合性OKな場合、指定したファイルを配下に対象ファイルを展開
                using (ZipArchive zip = ZipArchive.Load(i_file))
                {
                    zip.ExtractAll(i_tmpPath);
                }

                result = Constants.FileExtractValue.Success;
            }
            catch (InvalidDataException ex)
            {
                // An InvalidDataException from loading or extracting maps to InvalidData.
                result = Constants.FileExtractValue.InvalidData;
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.ErrorString(ex));
            }
            catch (PathTooLongException lpex)
            {
                // Catch order is required here: C# rejects a more specific catch placed after
                // catch (Exception). The general handler therefore comes last.
                result = Constants.FileExtractValue.TooLongPath;
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.ErrorString(lpex));
            }
            catch (Exception ex)
            {
                result = Constants.FileExtractValue.Error;
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.ErrorString(ex));
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceOutString());

            return result;
        }

        #endregion

        #region ファイルを指定したフォルダに保存

        /// <summary>
        /// ファイルを指定したフォルダに保存
        /// </summary>
        /// <param name="i_data">ファイルData</param>
        /// <param name="i_filePath">ファイル名称</param>
        /// <param name="io_dirPath">パス</param>
        /// <param name="io_filePath">ファイルパス</param>
        //.Netプログラムの中のファイルは管理者ユーザで作って、ユーザ端末権限で管理者ユーザの取り込みファイルが読めないため、
        //対象dllフォルダでファイルを取り込み後（管理者ユーザ）、tempファイルで固有のGUIDファイルを作成して（ユーザ端末権限）、
        //再度そのファイルにコピーして読むようになっている
        internal void SaveFileToTemp(byte[] i_data, string i_filePath, ref string io_dirPath, ref string io_filePath)
        {
            FileStream fs = null;

            // io_dirPath is assigned before the folder exists. If Create throws, the caller
            // already holds the new path. On success the caller owns this folder and has to remove
            // it later.
            try
            {
                //フォルダをユニークにするために、GUIDが入っているフォルダを作って、そのフォルダにコピー
                io_dirPath = Path.Combine(GetExtractPath(), Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME));

                //取り込みの時にはtempファイルを作成する
                DirectoryInfo dirInfo = new DirectoryInfo(io_dirPath);
                // DirectoryInfo.Create also makes missing parent folders, including the shared
                // temp root.
                dirInfo.Create();

                //ファイルを保存する
                io_filePath = Path.Combine(io_dirPath, Path.GetFileName(i_filePath));

                //引き渡すtempファイル内(ユニークな名前)にコピーする
                fs = new FileStream(io_filePath, FileMode.Create);
                // FileMode.Create above overwrites an existing file. Only the file-name part of
                // i_filePath is used, so any folder part it carries is dropped.
                fs.Write(i_data, Constants.IZERO, i_data.Length);
                fs.Close();
                // fs is nulled after a normal Close so the finally closes it only when Write
                // threw.
                fs = null;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        #endregion

        #region フォルダを削除

        /// <summary>
        /// 作成したフォルダを削除
        /// </summary>
        /// <param name="i_removeApplicationPath">ファイルパス</param>
        public void RemoveExtractFolder(string i_removeApplicationPath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceInString());

            // This early return writes its own exit trace because the finally below is not reached
            // from here.
            if (string.IsNullOrEmpty(i_removeApplicationPath))
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceOutString());
                return;
            }

            try
            {
                DirectoryInfo info = new DirectoryInfo(i_removeApplicationPath);

                // A folder that does not exist is not an error; the method returns quietly.
                if (info.Exists)
                {
                    //ファイル属性をを削除
                    removeFileAttribute(info);

                    // Attributes are cleared first because a recursive delete throws on read-only
                    // entries.
                    info.Delete(true);
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                // The failure is logged and rethrown wrapped. GetFileData calls this method from
                // its finally, so this exception can surface there.
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.Utility.RemoveExtractFolder, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ファイル属性をを削除
        /// </summary>
        /// <param name="i_currentDirectory">現在のディレクトリパス</param>
        private void removeFileAttribute(DirectoryInfo i_currentDirectory)
        {
            // The folder's own attributes are reset first, then those of each direct child, files
            // and subfolders alike. Recursion then handles deeper levels, so each subfolder is
            // reset once as a child and again as a recursion root.
            i_currentDirectory.Attributes = FileAttributes.Normal;

            FileSystemInfo[] fileSystemInfo = i_currentDirectory.GetFileSystemInfos();

            foreach (FileSystemInfo file in fileSystemInfo)
            {
                file.Attributes = FileAttributes.Normal;
            }

            DirectoryInfo[] diArr = i_currentDirectory.GetDirectories();

            foreach (DirectoryInfo info in diArr)
            {
                removeFileAttribute(info);
            }
        }

        #endregion

        #region tmp

        /// <summary>
        /// ファイルを削除
        /// </summary>
        /// <param name="i_path">ファイルパス</param>
        //tmpフォルダ削除処理
        public void TmpRemove(string i_path)
        {
            try
            {
                // The delete is recursive and every error is only logged, so a missing folder or a
                // locked file never reaches the caller. Unlike RemoveExtractFolder, read-only
                // attributes are not cleared first.
                System.IO.Directory.Delete(i_path, true);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
            }
        }

        #endregion

        #region DAMのtempフォルダの削除

        /// <summary>
        /// DAMのTempフォルダを削除
        /// </summary>
        //データベースからファイルを取って、サーバー層にtempファイルを作るとき、空のtempファイルを作る可能性がある、
        //そうしないと、取り込みの時に、jarを取り込んだ場合、不正なバイナリ状態であれば、マスターにデータ削除するが、
        //実ファイルは削除できないまま、Tempの中に001403.jsrが残っています。
        public void RemoveDamTempFolder()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceInString());

            try
            {
                // This is the same root that GetExtractPath returns. Deleting it removes every
                // GUID folder made by ReadManifestAndEulaData and SaveFileToTemp.
                string path = Path.Combine(Path.GetTempPath(), Constants.TEMPFOLDERHEAD + Constants.TEMPFOLDERPATH);

                if (System.IO.Directory.Exists(path))
                {
                    // Errors are logged and swallowed, so cleanup never fails the caller.
                    System.IO.Directory.Delete(path, true);
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Tempパスを取得
        /// </summary>
        /// <returns>Tempパスの文字列</returns>
        internal string GetExtractPath()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceInString());
            
            // The root sits under the process temp folder and is not created here. SaveFileToTemp
            // creates it as a parent of its own folder when needed.
            string tmp = Path.Combine(Path.GetTempPath(), Constants.TEMPFOLDERHEAD + Constants.TEMPFOLDERPATH);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceOutString());

            return tmp;
        }

        #endregion

        #region Archiveの参考

        #region アーカイブ保存

        /// <summary>
        /// Archiveに保存
        /// </summary>
        /// <param name="i_filePath">ファイルパス</param>
        /// <param name="i_userId">ユーザID</param>
        /// <param name="i_archiveName">アーカイブ名</param>
        /// <param name="i_archiveGroup">アーカイブグループ</param>
        internal bool SaveArchivedDocument(string i_filePath, long i_userId, string i_archiveName, string i_archiveGroup)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceInString());

            //戻り値用変数を初期化
            bool result = false;

            try
            {
                // FileMode.Open requires the file to exist. A missing file throws and ends as a
                // SrvcGeneralException.
                using (FileStream fileStream = new FileStream(i_filePath, FileMode.Open))
                {
                    // An exception from the stream overload is already a SrvcGeneralException and
                    // is wrapped once more by the catch below.
                    result = SaveArchivedDocument(fileStream, i_userId, i_archiveName, i_archiveGroup);
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.Utility.SaveArchivedDocument, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceOutString());
            }

            return result;
        }

        /// <summary>
        /// Archiveに保存
        /// </summary>
        /// <param name="i_streamData">ファイルデータ</param>
        /// <param name="i_userId">ユーザID</param>
        /// <param name="i_archiveName">アーカイブ名</param>
        /// <param name="i_archiveGroup">アーカイブグループ</param>
        internal bool SaveArchivedDocument(Stream i_streamData, long i_userId, string i_archiveName, string i_archiveGroup)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceInString());

            //戻り値用変数を初期化
            bool result = false;

            // 保存ドキュメント変数を初期化
            Selnevel.ManagementConsole.Archive.IArchivedDocument archivedDocument = null;

            try
            {
                //PluginIDを取得
                int pluginId = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Tool.getPluginId();

                //useridを取得
                if (i_userId != 0L && pluginId != 0)
                {
                    // This point is reached only with a nonzero user id and plugin id; otherwise
                    // the method logs and returns false. Length needs a seekable stream, and
                    // reading starts at the stream's current position.
                    byte[] fileData = new byte[i_streamData.Length];

                    // A single Read call is made. It returns zero only when nothing is left to
                    // read, which is logged as "FileData is null" and returns false before any
                    // document is created.
                    if (i_streamData.Read(fileData, 0, fileData.Length) != 0)
                    {
                        //PluginIDを取得できる場合
                        Selnevel.ManagementConsole.Archive.Archive archieve = new Selnevel.ManagementConsole.Archive.Archive();

                        // アーカイブしたドキュメントを作成
                        archivedDocument = archieve.CreateNewDocument(i_archiveName, i_archiveGroup, i_userId, pluginId);
                        
                        // A null document from CreateNewDocument is logged and returns false.
                        if (archivedDocument != null)
                        {
                            // Open, Write and Close run in this order, and result becomes true
                            // only after Close. A throw from any of them leaves result false, and
                            // the finally then cancels the document.
                            archivedDocument.Open();
                            archivedDocument.Write(fileData, 0, fileData.Length);
                            archivedDocument.Close();

                            result = true;
                        }
                        else
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, "Archive Document is null");
                        }
                    }
                    else
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, "FileData is null");
                    }
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, "Can't get UserID or PluginID.");
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.Utility.SaveArchivedDocument, ERR_GENERAL, ex);
            }
            finally
            {
                // エラーが発生する場合、作成したアーカイブを削除
                if (result == false && archivedDocument != null)
                {
                    // Cancel runs for any created document that was not completed. It runs before
                    // a wrapped exception from the catch above propagates.
                    archivedDocument.Cancel();
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceOutString());
            }

            return result;
        }

        #endregion

        #region Archiveを取得

        /// <summary>
        /// Archiveを取得
        /// </summary>
        /// <param name="i_archiveName">アーカイブ名</param>
        /// <param name="i_archiveGroup">アーカイブグループ</param>
        /// <returns>IArchivedDocument</returns>
        internal IArchivedDocument GetArchivedDocument(string i_archiveName, string i_archiveGroup)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceInString());

            //戻り値用変数を初期化
            IArchivedDocument resultData = null;

            try
            {
                //PluginIDを取得
                int pluginId = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Tool.getPluginId();

                // A zero plugin id skips the lookup and returns null, as does a missing document.
                // Callers check for null instead of catching an exception.
                if (pluginId != 0)
                {
                    //PluginIDを取得できる場合
                    Selnevel.ManagementConsole.Archive.Archive archiev = new Selnevel.ManagementConsole.Archive.Archive();

                    resultData = archiev.Get(i_archiveName, i_archiveGroup, pluginId);

                    if (resultData == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, "Archive Document is null");
                    }
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, "Can't get PluginID.");
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.Utility.GetArchivedDocument, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceOutString());
            }

            return resultData;
        }

        #endregion

        #region Archiveを削除

        /// <summary>
        /// Archiveを削除
        /// </summary>
        /// <param name="i_archiveNameList">削除Archiveワとリスト</param>
        /// <param name="i_archiveGroup">アーカイブグループ</param>
        internal void RemoveArchivedDocument(List<string> i_archiveNameList, string i_archiveGroup)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceInString());

            try
            {
                int pluginId = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Tool.getPluginId();

                Selnevel.ManagementConsole.Archive.Archive archieve = new Selnevel.ManagementConsole.Archive.Archive();

                foreach (string arcName in i_archiveNameList)
                {
                    // Empty names are skipped. A null entry throws and is wrapped, and names
                    // handled before it stay removed, because removal goes one name at a time.
                    if (arcName.Length != Constants.IZERO)
                    {
                        archieve.Remove(arcName, i_archiveGroup, pluginId);
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.Utility.RemoveArchivedDocument, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #endregion

        #region 操作ファイル

        /// <summary>
        /// ファイルデータを取得
        /// </summary>
        /// <param name="i_filePath">ファイルパス</param>
        /// <returns>ファイルデータ</returns>
        public byte[] GetFileData(string i_filePath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceInString());

            // tempファイルフォルダ削除対象を初期化
            string removeTempFilePath = null;

            try
            {
                // 削除対象のtempファイルフォルダを取得
                removeTempFilePath = Path.GetDirectoryName(i_filePath);

                byte[] filedata = null;

                // A missing file returns null instead of throwing.
                if (System.IO.File.Exists(i_filePath))
                {
                    filedata = File.ReadAllBytes(i_filePath);
                }

                // The finally runs after this return and deletes the file's whole folder. This
                // method is therefore meant for files in a disposable folder such as one from
                // SaveFileToTemp.
                return filedata;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.Utility.GetFileData, ERR_GENERAL, ex);
            }
            finally
            {
                // GetDirectoryName returns null for a null path or a root path, and then nothing
                // is removed.
                if (removeTempFilePath != null)
                {
                    // RemoveExtractFolder can throw here. That exception replaces both the return
                    // value and any exception from the try.
                    RemoveExtractFolder(removeTempFilePath);
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodInOut, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ファイル保存
        /// </summary>
        /// <param name="i_data">データ</param>
        /// <param name="i_filePath">ファイルパス</param>
        internal void SaveFileEx(byte[] i_data, string i_filePath)
        {
            // tempファイルフォルダパス変数を初期化
            DirectoryInfo tempFileDirecotry = new DirectoryInfo(Path.GetDirectoryName(i_filePath));

            // The folder is created before the write, so on a failed write the whole folder is
            // removed and the error is rethrown.
            if (!tempFileDirecotry.Exists)
            {
                // フォルダを作成
                tempFileDirecotry.Create();
            }

            // WriteAllBytes replaces any existing file at i_filePath.
            try
            {
                // ファイルを保存
                File.WriteAllBytes(i_filePath, i_data);
            }
            catch (Exception)
            {
                //ゴミファイルを削除
                tempFileDirecotry.Delete(true);
                // The folder is deleted recursively even when it existed before this call,
                // together with any other files in it. The bare throw then rethrows the original
                // exception with its stack.
                throw;
            }
        }

        //ファイル交換暗号化
        internal string FileExchangeEncript(string i_passcode, string i_srcPath, string i_descPath ,byte[] i_key)
        {
            try
            {
                //戻り値用変数を初期化
                string resultData = string.Empty;

                // 入力ファイルのバイナリデータを取得
                byte[] srcData = File.ReadAllBytes(i_srcPath);

                byte[] encryptData = null;

                // Only a null key leads to encryption. With a non-null key nothing is written,
                // resultData stays empty and the method fails with "Encript fail".
                if (i_key == null)
                {
                    try
                    {
                        //入力ファイルのバイナリデータを暗号化
                        encryptData = AESCrawler.FileEncrypt(i_passcode, srcData);
                    }
                    catch
                    {
                        // Any exception from FileEncrypt is reported as an invalid passcode,
                        // whatever its cause.
                        throw new SrvcEncryptionException(ModuleErrId.FileAccess, ApiCode.Utility.FileExchangeEncript
                            , "passcode is invalid");
                    }

                    // A null result also leaves resultData empty. The InvalidDataException below
                    // then reaches the general catch and is rewrapped.
                    if (encryptData != null)
                    {
                        //暗号化したファイルのバイナリデータを入力ファイルパスで格納
                        File.WriteAllBytes(i_descPath, encryptData);
                        // WriteAllBytes replaces an existing destination file, and the destination
                        // path is what the method returns.
                        resultData = i_descPath;
                    }
                }

                if (string.IsNullOrEmpty(resultData))
                {
                    throw new InvalidDataException("Encript fail");
                }

                return resultData;
            }
            catch (SrvcException)
            {
                // Srvc exceptions pass through unchanged so their codes survive. Any other
                // exception is logged and rewrapped with its message.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.FileAccess, ApiCode.Utility.FileExchangeEncript, ex.Message);
            }
        }

        //ファイル交換複合化
        internal string FileExchangeDecrypt(string i_passcode, string i_srcPath, string i_descPath, byte[] i_key)
        {
            try
            {
                //戻り値用変数を初期化
                string resultData = string.Empty;

                // 入力ファイルのバイナリデータを取得
                byte[] srcData = File.ReadAllBytes(i_srcPath);

                byte[] decryptData = null;

                // Mirrors FileExchangeEncript: only a null key leads to decryption, and a non-null
                // key ends in "Decrypt fail".
                if (i_key == null)
                {
                    try
                    {
                        //入力ファイルのバイナリデータを複合化
                        decryptData = AESCrawler.FileDecrypt(i_passcode, srcData);
                    }
                    catch
                    {
                        // Any exception from FileDecrypt, such as one caused by a wrong passcode
                        // or by damaged data, is reported as an invalid passcode.
                        throw new SrvcEncryptionException(ModuleErrId.FileAccess, ApiCode.Utility.FileExchangeDecrypt
                            , "passcode is invalid");
                    }

                    if (decryptData != null)
                    {
                        //複合化したファイルのバイナリデータを入力ファイルパスで格納
                        File.WriteAllBytes(i_descPath, decryptData);
                        // The decrypted bytes replace any existing file at i_descPath, and that
                        // path is returned.
                        resultData = i_descPath;
                    }
                }

                if (string.IsNullOrEmpty(resultData))
                {
                    throw new InvalidDataException("Decrypt fail");
                }

                return resultData;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                // Non-Srvc failures, including the "Decrypt fail" case, are logged and rewrapped
                // with their message.
                throw new SrvcGeneralException(ModuleErrId.FileAccess, ApiCode.Utility.FileExchangeDecrypt, ex.Message);
            }

        }

        #endregion

        #region 時間表示文字列を取得

        /// <summary>
        /// 時間表示文字列を取得：年/月/日/時/分/秒　
        /// </summary>
        /// <param name="i_time">時間</param>
        /// <returns>時間表示文字列</returns>
        public string GetAddDateTimeString(System.Nullable<System.DateTime> i_time)
        {
            string resultData = string.Empty;

            try
            {
                // Both null and DateTime.MinValue give an empty string.
                if (i_time != null && i_time != System.DateTime.MinValue)
                {
                    //秒からミリ秒は必要がないため、値を差し引く
                    System.DateTime dt = System.DateTime.MinValue;
                    dt = i_time.Value;
                    // In two's complement ~m equals -m - 1, so the offset added is Constants.ICONE
                    // - m - 1 milliseconds. For 12:00:05.789 that is Constants.ICONE - 790.
                    dt = dt.AddMilliseconds(~i_time.Value.Millisecond + Constants.ICONE);

                    // Formatting uses the current thread's UI culture, so the output follows the
                    // display language.
                    resultData = dt.ToString(Constants.STRING_DATETIME_TO_SECOND
                           , Thread.CurrentThread.CurrentUICulture);
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                // The bare throw keeps the original exception and its stack after logging.
                throw;
            }

            return resultData;
        }

        /// <summary>
        /// アプリケーションインストール時間表示文字列を取得：年月日　
        /// </summary>
        /// <param name="i_time">アプリケーションインストール時間</param>
        /// <returns>アプリケーションインストール時間表示文字列</returns>
        public string GetAppInstallDateTimeString(System.Nullable<System.DateTime> i_time)
        {
            string resultData = string.Empty;

            try
            {
                // Same rules as GetAddDateTimeString: null or DateTime.MinValue gives an empty
                // string.
                if (i_time != null && i_time != System.DateTime.MinValue)
                {
                    //秒からミリ秒は必要がないため、値を差し引く
                    System.DateTime dt = System.DateTime.MinValue;
                    dt = i_time.Value;
                    // Same millisecond offset as in GetAddDateTimeString, Constants.ICONE - m - 1.
                    dt = dt.AddMilliseconds(~i_time.Value.Millisecond + Constants.ICONE);

                    // Only the day-level format is applied here, using the current thread's UI
                    // culture.
                    resultData = dt.ToString(Constants.STRING_DATETIME_TO_DAY
                           , Thread.CurrentThread.CurrentUICulture);
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw;
            }

            return resultData;
        }

        #endregion
    }
}
