/*
 * Imports, stores, deletes and exports settings files with the .def extension, which are linked to
 * device applications. Import reads the tagged header of an uploaded text stream, validates it,
 * copies the whole stream into a temporary folder, and returns the parsed metadata with the
 * temporary path. SaveSettingDataFile takes that path, archives the file, records it in the
 * database and links it to applications. If any of those steps fails, it removes whatever was
 * already written. The temporary path is the state handed from Import to SaveSettingDataFile, and
 * DeleteTmpImportFile discards it when the import is abandoned. Remove deletes records along with
 * their archives, and both Export overloads write archived files into a folder and return
 * per-application file paths with passphrases.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
    /// <summary>
    /// SettingDataFileクラス
    /// </summary>
    /// <remarks>設定格納ファイルの取得および格納を行います</remarks>
    public class SettingDataFile
    {
        #region 固定値
        /// <summary>
        /// Message text for the SrvcGeneralException that Remove and both Export overloads wrap
        /// unexpected exceptions in.
        /// </summary>
        private static readonly string ERR_GENERAL = "general error.";
        /// <summary>
        /// Message text for the SrvcInvalidParametertException that the Export overloads throw when
        /// the destination folder or the target list is missing.
        /// </summary>
        private static readonly string ERR_INVALID_DATA = "invalid error.";

        private static readonly string ITEM_FORMAT_FORMATVERSION = "@format:";
        private static readonly string ITEM_FORMAT_AUTHOR = "@author:";
        private static readonly string ITEM_FORMAT_LASTUPDATE = "@LastUpdated:";
        private static readonly string ITEM_FORMAT_APPLICATIONID = "@ApplicationId:";
        private static readonly string ITEM_FORMAT_APPLICATIONVERSION = "@ApplicationVersion:";
        private static readonly string ITEM_FORMAT_APPLICATIONSIGNATURE = "@ApplicationSignature:";

        /// <summary>
        /// Required extension for imported file names; Export also appends it to the archive name
        /// when it writes files out.
        /// </summary>
        private static readonly string EXTENSION_DEF = ".def";

        /// <summary>
        /// Length bounds used by checkSettingDataFile: 256 characters for the format, author and
        /// last-updated values, and 20 characters for each split application version entry after
        /// trimming.
        /// </summary>
        private static readonly int ITEM_STRINGCOUNT_LIMIT = 256;
        private static readonly int ITEM_STRINGCOUNT_LIMIT_APPVERSION = 20;

        /// <summary>
        /// 1 MiB, or 1,048,576 bytes. Import rejects only streams longer than this, so a stream of
        /// exactly 1,048,576 bytes still passes.
        /// </summary>
        private static readonly int MAX_FILE_LENGTH = 1024 * 1024;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// SettingDataFileクラスのインスタンス化を初期化する
        /// </summary>
        /// <remarks>初期化を行いません</remarks>
        public SettingDataFile()
        {
            // Only writes a trace entry naming this type. The class has no instance fields, so one
            // object can serve any number of calls.
            SrvcTrace.TraceStart(typeof(SettingDataFile), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }
        #endregion

        #region 各IFメソッド

        #region Import
        /// <summary>
        /// 設定格納ファイルのインポートを行います
        /// </summary>
        /// <param name="i_streamFile">設定格納ファイルのFileStream
        /// <para>設定格納ファイルを格納したFileStream</para>
        /// </param>
        /// <param name="i_fileName">ファイル名
        /// <para>Stream格納ファイルのファイル名</para>
        /// </param>
        /// <param name="i_passCode">パスフレーズ</param>
        /// <returns>設定格納ファイルのデータ
        /// <para>不正（拡張子/Checksum/フォーマット/サイズ）の場合はOperationResultにエラー遷移を返却されます</para>
        /// </returns>
        /// <exception cref="SrvcException">エラーが発生する場合</exception>
        public SettingDataFileAddData Import(Stream i_streamFile, string i_fileName, string i_passCode)
        {
            // Every public method pairs this entry trace with an exit trace in its finally block.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel4, SrvcTrace.TraceInString());

            Utility utility = new Utility();

            // When the input check below fails, this object is returned as it is, so
            // OperationResult keeps whatever value SettingDataFileAddData starts with. The finally
            // block also compares against that value.
            SettingDataFileAddData settingDataFileAddData = new SettingDataFileAddData();

            // Filled by SaveFileToTemp through a ref parameter. The finally block uses it to
            // decide whether a temporary folder needs removing.
            string in_importTmpFilePath = string.Empty;  // 取込ファイルの一時ファイルパス

            // The stream, the file name and the passphrase must all be present. Otherwise nothing
            // is parsed, no temporary file is created, and the result is returned untouched.
            try
            {
                // 入力チェック
                if (null != i_streamFile && !string.IsNullOrEmpty(i_fileName) && !string.IsNullOrEmpty(i_passCode))
                {
                    // A wrong extension and an oversized stream both report InvalidFileError, so
                    // callers cannot tell the two apart from the result alone.
                    if (false == i_fileName.EndsWith(EXTENSION_DEF, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // The extension test ignores case under the current culture, so
                        // 'Settings.DEF' passes while 'settings.def.txt' does not.
                        settingDataFileAddData.OperationResult = SettingDataFileAddResult.InvalidFileError;
                    }
                    else if (i_streamFile.Length > MAX_FILE_LENGTH)
                    {
                        // Reached when the stream is longer than MAX_FILE_LENGTH, before any byte
                        // is read. Reading Length and the later Seek both need a seekable stream;
                        // a non-seekable one throws NotSupportedException, which is logged and
                        // rethrown by the generic catch.
                        settingDataFileAddData.OperationResult = SettingDataFileAddResult.InvalidFileError;
                    }
                    else
                    {
                        // One slot per header tag. A tag that never appears, or whose value is
                        // empty, leaves its slot empty. checkSettingDataFile rejects that for the
                        // format, application ID, version and signature, but not for author or
                        // last-updated.
                        String in_formatVersion = String.Empty;
                        String in_author = string.Empty;
                        String in_lastUpdate = String.Empty;
                        String in_applicationId = string.Empty;
                        String in_applicationVersion = String.Empty;
                        String in_applicationSignature = String.Empty;

                        // ファイルを開く
                        using (StreamReader strmReader = new StreamReader(i_streamFile))
                        {
                            // Reads line by line until the stream ends or all six tags have
                            // values. Lines without a known tag, including any body content, are
                            // skipped. When a tag repeats before the loop stops, the later value
                            // overwrites the earlier one.
                            while (!strmReader.EndOfStream)
                            {
                                // ReadLine strips the line terminator. EndOfStream was checked
                                // first, so the value here is never null.
                                String strReadLine = strmReader.ReadLine();

                                // Because of the else-if chain, each line fills at most one slot.
                                if (strReadLine.StartsWith(ITEM_FORMAT_FORMATVERSION))
                                {
                                    // @format:の中身をin_formatVersionへ
                                    strReadLine = strReadLine.Substring(ITEM_FORMAT_FORMATVERSION.Length);
                                    // Only leading whitespace is removed. Trailing spaces stay in
                                    // the value and count toward the 256-character limit.
                                    strReadLine = strReadLine.TrimStart();

                                    in_formatVersion = strReadLine;
                                }
                                else if (strReadLine.StartsWith(ITEM_FORMAT_AUTHOR))
                                {
                                    // @author:の中身をin_authorへ
                                    strReadLine = strReadLine.Substring(ITEM_FORMAT_AUTHOR.Length);
                                    strReadLine = strReadLine.TrimStart();

                                    in_author = strReadLine;
                                }
                                else if (strReadLine.StartsWith(ITEM_FORMAT_LASTUPDATE))
                                {
                                    // @LastUpdated:の中身をin_lastUpdateへ
                                    strReadLine = strReadLine.Substring(ITEM_FORMAT_LASTUPDATE.Length);
                                    strReadLine = strReadLine.TrimStart();

                                    in_lastUpdate = strReadLine;
                                }
                                else if (strReadLine.StartsWith(ITEM_FORMAT_APPLICATIONID))
                                {
                                    // @ApplicationId:の中身をin_applicationIdへ
                                    strReadLine = strReadLine.Substring(ITEM_FORMAT_APPLICATIONID.Length);
                                    // ApplicationId and ApplicationVersion keep their leading
                                    // whitespace, because checkSettingDataFile trims each entry
                                    // itself after splitting on Constants.CHAR_COMMA.
                                    in_applicationId = strReadLine;
                                }
                                else if (strReadLine.StartsWith(ITEM_FORMAT_APPLICATIONVERSION))
                                {
                                    // @ApplicationVersion:の中身をin_applicationVersionへ
                                    strReadLine = strReadLine.Substring(ITEM_FORMAT_APPLICATIONVERSION.Length);
                                    in_applicationVersion = strReadLine;
                                }
                                else if (strReadLine.StartsWith(ITEM_FORMAT_APPLICATIONSIGNATURE))
                                {
                                    // @ApplicationSignature:の中身をin_applicationSignatureへ
                                    strReadLine = strReadLine.Substring(ITEM_FORMAT_APPLICATIONSIGNATURE.Length);
                                    strReadLine = strReadLine.TrimStart();

                                    in_applicationSignature = strReadLine;
                                }

                                // Stops reading as soon as every slot is non-empty, so later
                                // header lines, even repeated tags, are never looked at. For the
                                // four tags that get TrimStart, a whitespace-only value ends up
                                // empty and does not count toward this stop condition.
                                if (!String.IsNullOrEmpty(in_formatVersion) && !String.IsNullOrEmpty(in_author) && !String.IsNullOrEmpty(in_lastUpdate) && !String.IsNullOrEmpty(in_applicationId) && !String.IsNullOrEmpty(in_applicationVersion) && !String.IsNullOrEmpty(in_applicationSignature))
                                {
                                    break;
                                }
                            }

                            // ストリームポジションを元に戻す
                            i_streamFile.Seek(0, SeekOrigin.Begin);

                            // The stream was rewound just above because the header scan left it
                            // partway through, and the full copy below must start at byte 0. The
                            // two lists are filled by checkSettingDataFile and are read only on
                            // Success.
                            List<String> out_appIdList = null;
                            List<String> out_appVerList = null;

                            // Validation looks only at the extracted header strings; the rest of
                            // the file is not inspected.
                            SettingDataFileAddResult checkResult = checkSettingDataFile(in_formatVersion, in_author, in_lastUpdate, in_applicationId, in_applicationVersion, in_applicationSignature,
                                out out_appIdList, out out_appVerList);

                            // Only a valid header leads to the byte copy and the temporary save.
                            // Any other check result is passed through unchanged in the else
                            // branch.
                            if (checkResult == SettingDataFileAddResult.Success)
                            {
                                // ファイルのバイト数をキャッシュ
                                byte[] fileBytes = new byte[i_streamFile.Length];

                                // StreamからByte[]へコピー
                                i_streamFile.Read(fileBytes, 0, fileBytes.Length);

                                // SaveFileToTemp fills this name and in_importTmpFilePath through
                                // ref parameters; only the path is used afterwards.
                                String out_tmp_file_name = String.Empty;

                                // 一時フォルダの作成と格納
                                utility.SaveFileToTemp(fileBytes, i_fileName, ref out_tmp_file_name, ref in_importTmpFilePath);

                                // チェック
                                if (!String.IsNullOrEmpty(in_importTmpFilePath) && System.IO.File.Exists(in_importTmpFilePath))
                                {
                                    // AppInfoの作成
                                    List<SettingDataFileAppInfo> settingDataFileAppInfoList = new List<SettingDataFileAppInfo>();

                                    // Builds one AppInfo per application ID, and each one carries
                                    // the full version list. For example, IDs A and B with
                                    // versions 1.0 and 2.0 give two entries that both list 1.0 and
                                    // 2.0.
                                    foreach (string appId in out_appIdList)
                                    {
                                        SettingDataFileAppInfo settingDataFileAppInfo = new SettingDataFileAppInfo();

                                        settingDataFileAppInfo.ApplicationID = appId;

                                        foreach (string appVer in out_appVerList)
                                        {
                                            settingDataFileAppInfo.AppVersionList.Add(appVer);
                                        }

                                        settingDataFileAppInfoList.Add(settingDataFileAppInfo);
                                    }

                                    // 設定格納ファイルのデータを作成
                                    DataAccess.Model.SettingDataFile settingDataFile = new DataAccess.Model.SettingDataFile();

                                    // The signature was required during validation but is not
                                    // copied onto the model. Only the app list, format, author,
                                    // last-updated, file name and passphrase are stored.
                                    settingDataFile.AppInfoList = settingDataFileAppInfoList;
                                    settingDataFile.FormatVersion = in_formatVersion;
                                    settingDataFile.FileAuthor = in_author;
                                    settingDataFile.LastUpdateTime = in_lastUpdate;
                                    settingDataFile.FileName = i_fileName;
                                    settingDataFile.PassCode = i_passCode;

                                    // インポートに必要な情報を取得
                                    settingDataFileAddData.TempFilePath = in_importTmpFilePath;
                                    settingDataFileAddData.SettingDataFileClass = settingDataFile;
                                    // Set only after every field is filled, so a failure anywhere
                                    // earlier leaves a non-Success result for the finally block to
                                    // act on.
                                    settingDataFileAddData.OperationResult = SettingDataFileAddResult.Success;
                                }
                                else
                                {
                                    // Reached when SaveFileToTemp left no path, or no file exists
                                    // at that path.
                                    settingDataFileAddData.OperationResult = SettingDataFileAddResult.SaveFileError;
                                }
                            }
                            else
                            {
                                // checkSettingDataFile returns only Success or InvalidFileError,
                                // so this branch always reports InvalidFileError.
                                settingDataFileAddData.OperationResult = checkResult;
                            }
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                // Service exceptions are rethrown untouched. Unlike Remove and Export, Import does
                // not wrap other exceptions either; it only logs them before rethrowing.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel1, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                // The temporary folder is removed on any outcome other than Success, including
                // thrown exceptions; on success it is left in place for SaveSettingDataFile or
                // DeleteTmpImportFile to remove later.
                if (!settingDataFileAddData.OperationResult.Equals(SettingDataFileAddResult.Success)
                    && (!String.IsNullOrEmpty(in_importTmpFilePath) && System.IO.File.Exists(in_importTmpFilePath)))
                {
                    // 一時ファイルの削除
                    utility.TmpRemove(Path.GetDirectoryName(in_importTmpFilePath));
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel4, SrvcTrace.TraceOutString());
            }

            return settingDataFileAddData;
        }
        #endregion

        #region checkSettingDataFile
        /// <summary>
        /// 設定格納ファイルのチェックを行います
        /// </summary>
        /// <param name="i_formatVersion">ファイルフォーマット
        /// <para>設定格納ファイルのファイルフォーマット</para>
        /// </param>
        /// <param name="i_author">著者
        /// <para>設定格納ファイルの著者</para>
        /// </param>
        /// <param name="i_lastUpdate">更新日
        /// <para>設定格納ファイルの更新日</para>
        /// </param>
        /// <param name="i_applicationId">アプリケーションID
        /// <para>設定格納ファイルのアプリケーションID</para>
        /// </param>
        /// <param name="i_applicationVersion">アプリケーションバージョン
        /// <para>設定格納ファイルのアプリケーションバージョン</para>
        /// </param>
        /// <param name="i_applicationSignature">アプリケーション署名
        /// <para>設定格納ファイルのアプリケーション署名</para>
        /// </param>
        /// <param name="o_appIdList">アプリケーションIDの配列
        /// <para>設定格納ファイルのアプリケーションIDを(分割して)キャッシュするリスト</para>
        /// </param>
        /// <param name="o_appVerList">アプリケーションVerの配列
        /// <para>設定格納ファイルのアプリケーションVerを(分割して)キャッシュするリスト</para>
        /// </param>
        /// <returns>取込ファイル形式チェック結果
        /// <para>設定格納ファイルのチェック結果を返却されます。問題なければ「Operated」を返却。</para>
        /// </returns>
        private SettingDataFileAddResult checkSettingDataFile(String i_formatVersion, String i_author, String i_lastUpdate, String i_applicationId, String i_applicationVersion, String i_applicationSignature, 
            out List<String> o_appIdList, out List<String> o_appVerList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel4, SrvcTrace.TraceInString());

            // Starts as InvalidFileError so every failed check below falls through to that result
            // without setting it again.
            SettingDataFileAddResult result = SettingDataFileAddResult.InvalidFileError;
            // The out lists are never null but may be partly filled when validation fails, so
            // callers read them only after a Success result.
            o_appIdList = new List<string>();
            o_appVerList = new List<string>();

            // Format version, application ID, version and signature must be non-empty. Author and
            // last-updated may be empty, but like the format version they must not exceed 256
            // characters. The signature's length and content are not checked. Author and
            // last-updated must not be null; Import ensures this by starting them as empty
            // strings.
            if (!String.IsNullOrEmpty(i_formatVersion) && !String.IsNullOrEmpty(i_applicationId) && !String.IsNullOrEmpty(i_applicationVersion) && !String.IsNullOrEmpty(i_applicationSignature)
                && i_formatVersion.Length <= ITEM_STRINGCOUNT_LIMIT && i_author.Length <= ITEM_STRINGCOUNT_LIMIT && i_lastUpdate.Length <= ITEM_STRINGCOUNT_LIMIT)
            {
                // A single flag shared by the ID loop and the version loop. Either loop clears it
                // on the first invalid or duplicate entry, and later steps are skipped.
                bool isValidityAppIDList = true;

                // AppIDで分割
                string[] applicationId = i_applicationId.Split(new char[] { Constants.CHAR_COMMA }, StringSplitOptions.RemoveEmptyEntries);

                // RemoveEmptyEntries drops only zero-length pieces. An ID value made solely of
                // separators yields no entries and fails, while a piece of only spaces survives
                // the split and is trimmed to an empty string before CheckApplicationID sees it.
                if (applicationId.Length > 0)
                {
                    // AppIDのチェック
                    foreach (string appId in applicationId)
                    {
                        // Duplicates are detected after trimming, using an exact case-sensitive
                        // match: ' a1' and 'a1 ' collide, while 'a1' and 'A1' do not.
                        string chkAppId = appId.Trim();

                        // AppIDのチェック
                        if (ValidateChecker.CheckApplicationID(chkAppId))
                        {
                            if (o_appIdList.Contains(chkAppId))
                            {
                                isValidityAppIDList = false;
                                break;
                            }
                            o_appIdList.Add(chkAppId);
                        }
                        else
                        {
                            isValidityAppIDList = false;
                            break;
                        }
                    }

                    if (isValidityAppIDList)
                    {
                        // AppVerで分割
                        string[] applicationVersion = i_applicationVersion.Split(new char[] { Constants.CHAR_COMMA }, StringSplitOptions.RemoveEmptyEntries);

                        // Versions are split the same way as IDs. A value made of the entries '
                        // 1.0' and ' 2.0 ' followed by a trailing separator yields '1.0' and
                        // '2.0', and the empty piece after the trailing separator is dropped.
                        if (applicationVersion.Length > 0)
                        {
                            // AppVerのチェック
                            foreach (string appVer in applicationVersion)
                            {
                                string chkAppVer = appVer.Trim();

                                // The 20-character limit applies to each trimmed entry, not to the
                                // whole ApplicationVersion value, and one 21-character version
                                // fails the whole file. A whitespace-only entry trims to an empty
                                // string, passes this limit, and is kept.
                                if (chkAppVer.Length <= ITEM_STRINGCOUNT_LIMIT_APPVERSION)
                                {
                                    if (o_appVerList.Contains(chkAppVer))
                                    {
                                        isValidityAppIDList = false;
                                        break;
                                    }
                                    o_appVerList.Add(chkAppVer);
                                }
                                else
                                {
                                    isValidityAppIDList = false;
                                    break;
                                }
                            }

                            // Success needs at least one valid ID and at least one version, with
                            // no duplicates in either list. Every other path leaves the initial
                            // InvalidFileError.
                            if(isValidityAppIDList)
                            {
                                // 操作結果に成功をセット
                                result = SettingDataFileAddResult.Success;
                            }
                        }
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel4, SrvcTrace.TraceOutString());

            return result;
        }
        #endregion

        #region SaveSettingDataFile
        /// <summary>
        /// 設定格納ファイルの格納を行います
        /// </summary>
        /// <param name="i_importSettingDataFile">設定格納ファイル
        /// <para>DBに格納する設定格納ファイルのデータ</para>
        /// </param>
        /// <param name="i_tmpFilePath">取込ファイルの一時ファイルパス
        /// <para>取込ファイルの一時ファイルパスを指定してください</para>
        /// </param>
        /// <param name="i_appUniqueIdList">アプリケーション固有情報IDのリスト
        /// <para>設定対象アプリケーションのアプリケーション固有情報IDのリスト</para>
        /// </param>
        /// <param name="i_userId">アップロードユーザID
        /// <para>設定格納ファイルをアップロードしたユーザのユーザID</para>
        /// </param>
        /// <returns>設定格納ファイル追加結果のデータ
        /// <para>結果はOperationResultで返却されます</para>
        /// </returns>
        /// <exception cref="SrvcException">エラーが発生する場合</exception>
        public SettingDataFileAddData SaveSettingDataFile(DataAccess.Model.SettingDataFile i_importSettingDataFile, String i_tmpFilePath, List<long> i_appUniqueIdList, Int64 i_userId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel4, SrvcTrace.TraceInString());

            Utility utility = new Utility();
            // This is the data-access class of the same name, distinct from this class and from
            // the model. It performs the database Set and Remove used here and in the rollback.
            Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.SettingDataFile settingDataFileAccess = new DataAccess.BLL.SettingDataFile();
            // Its OperationResult starts at the type's initial value. If the input check fails,
            // that value is returned, and the finally block runs its cleanup checks against it.
            SettingDataFileAddData settingDataFileAddData = new SettingDataFileAddData();

            // These three locals record how far the save got, so the finally block can undo
            // exactly the steps that completed: the archive alone, or the archive plus the
            // database record.
            bool in_isArchive = false;                      // アーカイブ保管状況確認用フラグ
            string in_archiveName = string.Empty;           // アーカイブ名（インポートファイル）
            long in_settingDataFileID = 0;                  // 設定格納ファイルID

            // The input requires a model, at least one application unique ID, and an existing
            // temporary file; otherwise nothing is written.
            try
            {
                // 入力データのチェック
                if (null != i_importSettingDataFile && null != i_appUniqueIdList && i_appUniqueIdList.Count > 0 && !String.IsNullOrEmpty(i_tmpFilePath) 
                    && System.IO.File.Exists(i_tmpFilePath))
                {
                    // アーカイブ保管向けの名前を生成
                    in_archiveName = Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME);

                    // アーカイブテーブル保険処理
                    if (!utility.SaveArchivedDocument(i_tmpFilePath, i_userId, in_archiveName, Common.Definition.Archive.ARCHIVE_GROUPTYPE_SETTINGDATAFILE))
                    {
                        // The archive write failed, so there is neither a database record nor an
                        // archive to undo. SaveFileError is not in the temp-file cleanup set, so
                        // the temporary file is kept.
                        settingDataFileAddData.OperationResult = SettingDataFileAddResult.SaveFileError;
                    }
                    else
                    {
                        // アーカイブ名を保険しきれたことを確認するフラグ。以下、DBへの反映失敗した場合はアーカイブ再削除が必要
                        in_isArchive = true;

                        // アーカイブ名をインポートファイルにセット
                        i_importSettingDataFile.ArchiveName = in_archiveName;
                        // The caller's model object is modified in place with the archive name and
                        // the local time before it is stored, so the caller sees these values
                        // afterwards.
                        i_importSettingDataFile.ArchiveDate = DateTime.Now;

                        // アーカイブ保管は成功したため、設定格納ファイルをDBに保管する
                        in_settingDataFileID = settingDataFileAccess.Set(i_importSettingDataFile);

                        // Set returning 0 is treated as a failed insert. Any other value is the
                        // new record ID, used both for linking and for rollback. On that path the
                        // whole result object is replaced by what SetAppSettingDataFile returns,
                        // so its OperationResult decides the rollback and temp-file cleanup below.
                        if (in_settingDataFileID == 0)
                        {
                            settingDataFileAddData.OperationResult = SettingDataFileAddResult.SaveFileError;
                        }
                        else
                        {
                            // 設定格納ファイルの紐付け
                            settingDataFileAddData = new DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense().SetAppSettingDataFile(i_appUniqueIdList,
                                in_settingDataFileID);
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                // Neither catch block changes the result. An exception thrown after the archive or
                // database step therefore still triggers rollback in finally before the exception
                // leaves.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel1, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                // Rollback runs on any non-Success result, including exceptions; SelectedAppNoData also
                // counts as a failure here and triggers database and archive removal.
                if (!settingDataFileAddData.OperationResult.Equals(SettingDataFileAddResult.Success))
                {
                    //エラー決定、アーカイブ削除
                    List<String> out_archiveNameList = new List<String>();

                    // When a record was stored, the archive names to delete come from the database
                    // Remove, not from in_archiveName. For example, if Set returned an ID but
                    // linking failed, that record is deleted and each archive name it returns is
                    // removed. When only the archive was written, in_archiveName alone is removed.
                    // When neither step completed, nothing is undone.
                    if (in_settingDataFileID != 0)
                    {
                        // DBに保存完了の状態
                        List<long> in_Ids = new List<long>();
                        in_Ids.Add(in_settingDataFileID);
                        // DB削除
                        out_archiveNameList = settingDataFileAccess.Remove(in_Ids);
                        // アーカイブ削除
                        utility.RemoveArchivedDocument(out_archiveNameList, Common.Definition.Archive.ARCHIVE_GROUPTYPE_SETTINGDATAFILE);
                    }
                    else if (in_isArchive)
                    {
                        // DBに保存失敗で、アーカイブだけ成功保存された場合の処理
                        out_archiveNameList.Add(in_archiveName);
                        // アーカイブ削除
                        utility.RemoveArchivedDocument(out_archiveNameList, Common.Definition.Archive.ARCHIVE_GROUPTYPE_SETTINGDATAFILE);
                    }
                }

                // ※正常完了もアラーム発生の場合も、一時ファイルの削除
                if (settingDataFileAddData.OperationResult.Equals(SettingDataFileAddResult.Success) ||
                    settingDataFileAddData.OperationResult.Equals(SettingDataFileAddResult.SelectedAppNoData))
                {
                    // Only Success and SelectedAppNoData remove the temporary data, and they
                    // remove the whole directory containing the file. After any other failure the
                    // file stays, and its path can be passed again to this method or to
                    // DeleteTmpImportFile.
                    if (!String.IsNullOrEmpty(i_tmpFilePath) && System.IO.File.Exists(i_tmpFilePath))
                    {
                        utility.TmpRemove(Path.GetDirectoryName(i_tmpFilePath));
                    }
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel4, SrvcTrace.TraceOutString());
            }

            return settingDataFileAddData;
        }
        #endregion

        #region Remove
        /// <summary>
        /// 設定格納ファイルの削除を行います
        /// </summary>
        /// <param name="i_keys">設定格納ファイル管理IDのリスト
        /// <para>削除対象の設定格納ファイルの設定格納ファイル管理ID群</para>
        /// </param>
        /// <returns>削除成功件数
        /// </returns>
        /// <exception cref="SrvcException">エラーが発生する場合</exception>
        public int Remove(List<long> i_keys)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel4, SrvcTrace.TraceInString());

            // Stays 0 for a null or empty key list, in which case neither the database nor the
            // archive is touched.
            int out_CountofRemovedRecord = 0;

            try
            {
                // リストが存在する場合のみ削除する
                if (i_keys != null && i_keys.Count != 0)
                {
                    // DB削除
                    List<string> out_removedArchiveNames = new DataAccess.BLL.SettingDataFile().Remove(i_keys);

                    // The count is the number of archive names the data layer returns for the
                    // deleted records, not a row count read from the database.
                    out_CountofRemovedRecord = out_removedArchiveNames.Count;

                    // アーカイブ削除
                    if (out_removedArchiveNames.Count != 0)
                    {
                        // Archive removal runs only after the database delete has returned. If it
                        // throws, the records are already gone and the exception is wrapped below.
                        Utility utility = new Utility();

                        utility.RemoveArchivedDocument(out_removedArchiveNames, Common.Definition.Archive.ARCHIVE_GROUPTYPE_SETTINGDATAFILE);
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel1, SrvcTrace.ErrorString(e));
                // Non-service exceptions are logged and wrapped with this module's Remove API
                // code, while service exceptions pass through unchanged.
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.SettingDataFile.Remove, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel4, SrvcTrace.TraceOutString());
            }

            return out_CountofRemovedRecord;
        }
        #endregion

        #region Export
        /// <summary>
        /// 取込フォルダパスを使って選択したアプリケーションの関連ファイル群を取り出す
        /// </summary>
        /// <param name="i_appUniqueIDs">アプリケーション固有情報ID
        /// <para>取り出しするアプリケーション固有情報IDのリスト</para>
        /// </param>
        /// <param name="i_folderPath">書込み先のフォルダパス
        /// <para>関連ファイルの書込み先フォルダパス</para>
        /// </param>
        /// <returns>OperationResultとして返却されます</returns>
        /// <returns>アプリケーションの関連ファイルリストのIOData</returns>
        /// <exception cref="SrvcException">エラーが発生する場合</exception>
        public List<LeaTargetFilePathData> Export(List<long> i_appUniqueIDs, string i_folderPath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel4, SrvcTrace.TraceInString());

            // Stays empty when no listed application has a stored settings file.
            List<LeaTargetFilePathData> outputDatas = new List<LeaTargetFilePathData>();

            try
            {
                // 書込み先の存在チェック
                if (String.IsNullOrEmpty(i_folderPath))
                {
                    // Only the folder path is checked here. The ID list goes straight into the
                    // filter, and how null or empty is handled is left to EnumApplication.
                    throw new SrvcInvalidParametertException(ModuleId.FileAccess, ApiCode.SettingDataFile.Export, ERR_INVALID_DATA);
                }

                // アプリケーションライセンス情報アクセスに対応なクラスをインスタンス化
                DataAccess.BLL.ApplicationLicense applicationLicenseBLL = new DataAccess.BLL.ApplicationLicense();

                // アプリケーションライセンス情報を取得
                ApplicationFilter applicationFilter = new ApplicationFilter();
                applicationFilter.AppUniqIDs = i_appUniqueIDs;

                List<DataAccess.Model.Application> applicationList = applicationLicenseBLL.EnumApplication(applicationFilter);

                // アプリケーションのリストより設定格納ファイルのIDリストを作成
                List<long> settingDataFileIdList = new List<long>();

                // Collects distinct non-zero settings-file IDs, where 0 marks an application with
                // no settings file. For example, three applications pointing at files 7, 7 and 0
                // give the list [7].
                foreach (DataAccess.Model.Application application in applicationList)
                {
                    if (0 != application.SettingDataFileUniqueID && false == settingDataFileIdList.Contains(application.SettingDataFileUniqueID))
                    {
                        settingDataFileIdList.Add(application.SettingDataFileUniqueID);
                    }
                }

                // 設定格納ファイルリスト取得
                List<DataAccess.Model.SettingDataFile> settingDataFileList = new DataAccess.BLL.SettingDataFile().GetSettingDataFileList(settingDataFileIdList);

                // アーカイブファイル名とパスフレーズを持つ辞書型を作成
                int keyVersion = 0;
                // Index 0 of each array holds the archive name and index 1 the passphrase;
                // keyVersion and keyPath are just those two index constants.
                int keyPath = 1;
                string[] targetValue = null;
                Dictionary<long, string[]> archiveInfoDic = new Dictionary<long, string[]>();

                foreach (DataAccess.Model.SettingDataFile settingDataFile in settingDataFileList)
                {
                    // 初期化
                    targetValue = new string[2];

                    // 設定格納ファイルを辞書型に追加
                    targetValue[keyVersion] = settingDataFile.ArchiveName;
                    targetValue[keyPath] = settingDataFile.PassCode;

                    // Uses indexer assignment rather than Add, so a repeated SettingDataFileID
                    // overwrites the earlier entry instead of throwing.
                    archiveInfoDic[settingDataFile.SettingDataFileID] = targetValue;
                }

                // アーカイブ情報リストアップ
                List<LeaTargetFileArchiveData> targetFileList = new List<LeaTargetFileArchiveData>();

                // 変数初期化
                LeaTargetFileArchiveData leaTargetFileArchiveData = null;
                string[] targetArchiveValue = null;

                foreach (DataAccess.Model.Application application in applicationList)
                {
                    // Applications are walked again so that each one gets its own entry. Two
                    // applications sharing one settings file produce two entries with the same
                    // archive name and passphrase. An application whose file ID was not returned
                    // by GetSettingDataFileList is skipped.
                    if (0 != application.SettingDataFileUniqueID && archiveInfoDic.ContainsKey(application.SettingDataFileUniqueID))
                    {
                        // 初期化
                        leaTargetFileArchiveData = new LeaTargetFileArchiveData();
                        leaTargetFileArchiveData.ApplicationID = application.ApplicationID;

                        // アーカイブ名とパスフレーズを取得
                        targetArchiveValue = archiveInfoDic[application.SettingDataFileUniqueID];

                        leaTargetFileArchiveData.SettingDataArchiveName = targetArchiveValue[keyVersion];
                        leaTargetFileArchiveData.SignaturePassphrase = targetArchiveValue[keyPath];

                        targetFileList.Add(leaTargetFileArchiveData);
                    }
                }

                // アーカイブの永続化からコピー先フォルダにファイルの保管
                outputDatas = exportFile(targetFileList, i_folderPath);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel1, SrvcTrace.ErrorString(e));
                // Like Remove, this wraps unexpected exceptions with this method's API code, and a
                // service exception from exportFile or the data layer passes through.
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.SettingDataFile.Export, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel4, SrvcTrace.TraceOutString());
            }

            return outputDatas;
        }
        #endregion

        #region Export(オーバーロード)
        /// <summary>
        /// 保存するアプリの関連ファイルリストを使って選択したアプリケーション群の関連ファイルをファイル群をすべて取り出す
        /// </summary>
        /// <param name="i_targetFileList">アーカイブファイル名などの情報のリスト
        /// <para>アプリケーションに紐付く固有IDを与えることで、アーカイブ名やパスフレーズを取得するリスト</para>
        /// </param>
        /// <param name="i_folderPath">フォルダパス
        /// <para>関連ファイルの書込み先フォルダパス</para>
        /// </param>
        /// <returns>OperationResultとして返却されます。</returns>
        /// <returns>アプリケーションの関連ファイルリスト</returns>
        /// <exception cref="SrvcException">エラーが発生する場合</exception>
        public List<LeaTargetFilePathData> Export(List<LeaTargetFileArchiveData> i_targetFileList, string i_folderPath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel4, SrvcTrace.TraceInString());

            List<LeaTargetFilePathData> outputDatas = new List<LeaTargetFilePathData>();

            try
            {
                // 書込み先の存在チェック
                if (null == i_targetFileList || string.IsNullOrEmpty(i_folderPath))
                {
                    // A null list or an empty folder path is rejected. An empty list is allowed:
                    // the folder is still created and an empty result is returned.
                    throw new SrvcInvalidParametertException(ModuleId.FileAccess, ApiCode.SettingDataFile.Export, ERR_INVALID_DATA);
                }

                // アーカイブの永続化からコピー先フォルダにファイルの保管
                outputDatas = exportFile(i_targetFileList, i_folderPath);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel1, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.SettingDataFile.Export, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel4, SrvcTrace.TraceOutString());
            }

            return outputDatas;
        }

        /// <summary>
        /// アーカイブファイルを取出す
        /// </summary>
        /// <param name="i_targetFileList">アーカイブファイル名などの情報のリスト
        /// <para>アプリケーションに紐付く固有IDを与えることで、アーカイブ名やパスフレーズを取得するリスト</para>
        /// </param>
        /// <param name="i_folderPath">書込み先のフォルダパス
        /// <para>関連ファイルの書込み先フォルダパス</para>
        /// </param>
        /// <returns>アプリケーションの関連ファイルリスト</returns>
        /// <exception cref="SrvcException">エラーが発生する場合</exception>
        private List<LeaTargetFilePathData> exportFile(List<LeaTargetFileArchiveData> i_targetFileList, string i_folderPath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel4, SrvcTrace.TraceInString());

            List<LeaTargetFilePathData> outputDatas = new List<LeaTargetFilePathData>();

            // 目的フォルダが存在しない場合は作成
            if (!System.IO.Directory.Exists(i_folderPath))
            {
                // Because the folder is created first, even an empty target list, or one whose
                // archives are all missing, leaves the folder behind.
                System.IO.Directory.CreateDirectory(i_folderPath);
            }

            Utility utility = new Utility();

            // アーカイブの取出し
            Selnevel.ManagementConsole.Archive.IArchivedDocument archivedInfo = null;

            LeaTargetFilePathData leaTargetFolderData = null;

            foreach (LeaTargetFileArchiveData archiveInfo in i_targetFileList)
            {
                string targetArchivedName = archiveInfo.SettingDataArchiveName;

                // When GetArchivedDocument returns null, the entry is skipped silently, so the
                // output can have fewer entries than the input.
                archivedInfo = utility.GetArchivedDocument(targetArchivedName, Common.Definition.Archive.ARCHIVE_GROUPTYPE_SETTINGDATAFILE);

                if (null != archivedInfo)
                {
                    // The try covers one entry at a time. On failure the archive is closed and the
                    // exception rethrown, so files already written for earlier entries stay on
                    // disk and no list is returned.
                    try
                    {
                        // コンポーネント内でデータを保持するためのクラスをインスタンス化
                        leaTargetFolderData = new LeaTargetFilePathData();

                        // IODataに対使用な情報を格納
                        leaTargetFolderData.ApplicationID = archiveInfo.ApplicationID;
                        leaTargetFolderData.SignaturePassphrase = archiveInfo.SignaturePassphrase;

                        // 設定格納ファイルのファイルパスを作成
                        string targetFileName = targetArchivedName + EXTENSION_DEF;
                        // The file is named after the archive name plus .def; for example, archive
                        // 'x' in folder 'out' becomes out/x.def. Entries that share an archive
                        // therefore share this path.
                        string writeFilePath = System.IO.Path.Combine(i_folderPath, targetFileName);

                        // An existing file at this path is reused without being rewritten, whether
                        // it was written earlier in this loop or was already in the folder.
                        if (!System.IO.File.Exists(writeFilePath))
                        {
                            // アーカイブからバイト型を取得
                            byte[] archiveByte = new byte[archivedInfo.Size];

                            // アーカイブの呼び出し
                            archivedInfo.Open();
                            // The buffer is sized from the archive's reported Size and filled by a
                            // single Read call between Open and Close.
                            archivedInfo.Read(ref archiveByte, 0, archiveByte.Length);
                            archivedInfo.Close();

                            // 取り出したファイルの入力先に書込む
                            System.IO.File.WriteAllBytes(writeFilePath, archiveByte);
                        }

                        // formatファイルの入力先をIODataにセット
                        leaTargetFolderData.SettingDataFilePath = writeFilePath;
                        // Added even when the file already existed, so every entry whose archive
                        // was found gets an output path.
                        outputDatas.Add(leaTargetFolderData);
                    }
                    catch
                    {
                        // Closes the archive before rethrowing, covering failures after Open such
                        // as in Read or WriteAllBytes. The Stream check skips Close when no stream
                        // is held.
                        if (null != archivedInfo && null != archivedInfo.Stream)
                        {
                            archivedInfo.Close();
                        }
                        throw;
                    }
                }
            }

            // Reached only when every entry succeeded; an exception skips this exit trace.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel4, SrvcTrace.TraceOutString());

            return outputDatas;
        }
        #endregion

        #region DeleteTmpImportFile
        /// <summary>
        /// 一時ファイルを削除する。
        /// </summary>
        /// <param name="i_importTmpFilePath">取込ファイルの一時ファイルパス
        /// <para>取込ファイルの一時保管先である一時ファイルパス</para>
        /// </param>
        public void DeleteTmpImportFile(String i_importTmpFilePath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel4, SrvcTrace.TraceInString());

            try
            {
                Utility utility = new Utility();

                // Like the cleanup in Import and SaveSettingDataFile, this deletes the whole
                // directory containing the file. A null, empty or no-longer-existing path does
                // nothing.
                if (!String.IsNullOrEmpty(i_importTmpFilePath) && System.IO.File.Exists(i_importTmpFilePath))
                {
                    // 一時ファイルの削除
                    utility.TmpRemove(Path.GetDirectoryName(i_importTmpFilePath));
                }
            }
            catch (Exception e)
            {
                // Every exception is logged and swallowed, so the caller cannot tell from this
                // method whether the temporary folder was actually removed.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel1, SrvcTrace.ErrorString(e));
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TraceLevel4, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #endregion
    }
}
