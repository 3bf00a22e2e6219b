/*
 * Stores and reads setting data file records in SQL Server: one DamSettingDataFile row per file,
 * plus DamSettingDataFileAppLink rows that tie the file to application IDs and versions, with any
 * pass code written only in encrypted form. Set inserts the file row and its link rows in one
 * transaction and returns the new identity key. Enum and GetSettingDataFileList build a select and
 * pass it to enumSettingDataFile, which merges the joined rows into one model per key through
 * convertToSettingDataFile and convertToSettingDataFileAppInfo. Remove selects the requested files
 * that no DamApplication row refers to and deletes them through the private remove in a separate
 * transaction. It then drops their encryption keys from the symmetric key ring and returns their
 * archive names. The public methods trace entry and exit, rethrow SqlException as
 * SrvcDataBaseException and rethrow any other exception as SrvcGeneralException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.DbUtility;
using Selnevel.ManagementConsole.Framework.KeyRingManagement.Bll;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// Holds only constants, so an instance carries no state from one call to the next. Each query
    /// or transaction gets its connection from SqlHelper under SqlHelper.SQL_CONNECTION_NAME.
    /// </summary>
    public class SettingDataFile : ISettingDataFile
    {
        /// <summary>
        /// パラメータNULL時エラー
        /// </summary>
        private const string ERR_PARAM = "Parameter is null or zero";

        /// <summary>
        /// DB一般エラー
        /// </summary>
        private const string ERR_GENERAL = "general error.";

        /// <summary>
        /// データベース関連エラー
        /// </summary>
        private const string ERR_MSG_DATABASE = "dataBase error.";

        /// <summary>
        /// DamSettingDataFileテーブル
        /// </summary>
        private const string TBL_SETTINGDATAFILE = "DamSettingDataFile";
        /// <summary>
        /// DamSettingDataFileAppLinkテーブル
        /// </summary>
        private const string TBL_SETTINGDATAFILEAPPLINK = "DamSettingDataFileAppLink";
        /// <summary>
        /// DamApplicationテーブル
        /// </summary>
        private const string TBL_APPLICATION = "DamApplication";

        /// <summary>
        /// SettingDataFileUniqueIDカラム
        /// </summary>
        private const string COL_SETTINGDATAFILEUNIQUEID = "SettingDataFileUniqueID";
        /// <summary>
        /// FormatVersionカラム
        /// </summary>
        private const string COL_FORMATVERSION = "FormatVersion";
        /// <summary>
        /// FileAuthorカラム
        /// </summary>
        private const string COL_FILEAUTHOR = "FileAuthor";
        /// <summary>
        /// LastUpdateTimeカラム
        /// </summary>
        private const string COL_LASTUPDATETIME = "LastUpdateTime";
        /// <summary>
        /// DataFileNameカラム
        /// </summary>
        private const string COL_DATAFILENAME = "DataFileName";
        /// <summary>
        /// ArchiveNameカラム
        /// </summary>
        private const string COL_ARCHIVENAME = "ArchiveName";
        /// <summary>
        /// ArchiveDateカラム
        /// </summary>
        private const string COL_ARCHIVEDATE = "ArchiveDate";
        /// <summary>
        /// PassCodeDataカラム
        /// </summary>
        private const string COL_PASSCODEDATA = "PassCodeData";
        /// <summary>
        /// PassCodeVectorカラム
        /// </summary>
        private const string COL_PASSCODEVECTOR = "PassCodeVector";
        /// <summary>
        /// EncryptKeyカラム
        /// </summary>
        private const string COL_ENCRYPTKEY = "EncryptKey";

        /// <summary>
        /// App情報：ユニークIDカラム
        /// </summary>
        private const string COL_FILEAPPINFO_SETTINGDATAFILEUNIQUEID = COL_SETTINGDATAFILEUNIQUEID;
        /// <summary>
        /// App情報：アプリケーションIDカラム
        /// </summary>
        private const string COL_FILEAPPINFO_APPLICATIONID = "ApplicationID";
        /// <summary>
        /// App情報：アプリケーションバージョンカラム
        /// </summary>
        private const string COL_FILEAPPINFO_APPVERSION = "AppVersion";

        /// <summary>
        /// アプリケーションテーブル：ユニークIDカラム
        /// </summary>
        private const string COL_APP_SETTINGDATAFILEUNIQUEID = COL_SETTINGDATAFILEUNIQUEID;

        /// <summary>
        /// SettingDataFileクエリ項番：設定ファイルユニークID
        /// </summary>
        private const Int32 IDX_SETTINGDATAFILEUNIQUEID = 0;
        /// <summary>
        /// SettingDataFileクエリ項番：フォーマットバージョン
        /// </summary>
        private const Int32 IDX_FORMATVERSION = 1;
        /// <summary>
        /// SettingDataFileクエリ項番：作成者
        /// </summary>
        private const Int32 IDX_FILEAUTHOR = 2;
        /// <summary>
        /// SettingDataFileクエリ項番：最終更新時間
        /// </summary>
        private const Int32 IDX_LASTUPDATETIME = 3;
        /// <summary>
        /// SettingDataFileクエリ項番：データファイル名
        /// </summary>
        private const Int32 IDX_DATAFILENAME = 4;
        /// <summary>
        /// SettingDataFileクエリ項番：アーカイブ名
        /// </summary>
        private const Int32 IDX_ARCHIVENAME = 5;
        /// <summary>
        /// SettingDataFileクエリ項番：アーカイブ作成日時
        /// </summary>
        private const Int32 IDX_ARCHIVEDATE = 6;
        /// <summary>
        /// SettingDataFileクエリ項番：暗号化されたパスコード配列
        /// </summary>
        private const Int32 IDX_PASSCODEDATA = 7;
        /// <summary>
        /// SettingDataFileクエリ項番：パスコード暗号化の初期化ベクタ
        /// </summary>
        private const Int32 IDX_PASSCODEVECTOR = 8;
        /// <summary>
        /// SettingDataFileクエリ項番：パスコード暗号化のキー
        /// </summary>
        private const Int32 IDX_ENCRYPTKEY = 9;

        /// <summary>
        /// SettingDataFileAppInfoクエリ項番：設定ファイルユニークID
        /// </summary>
        private const Int32 IDX_FILEAPPINFO_SETTINGDATAFILEUNIQUEID = 0;
        /// <summary>
        /// SettingDataFileAppInfoクエリ項番：アプリケーションID
        /// </summary>
        private const Int32 IDX_FILEAPPINFO_APPLICATIONID = 1;
        /// <summary>
        /// SettingDataFileAppInfoクエリ項番：アプリケーションバージョン
        /// </summary>
        private const Int32 IDX_FILEAPPINFO_APPVERSION = 2;

        /// <summary>
        /// パラメータ名　＠前置詞
        /// </summary>
        private const string PRM_PFX = "@";

        /// <summary>
        /// カンマ文字列
        /// </summary>
        private const string COMMA = ",";

        /// <summary>
        /// パラメータ名　ユーザID
        /// </summary>
        private const string P_UID = "UID";


        #region .sql

        /// <summary>
        /// 設定ファイルテーブル:オールインサート
        /// </summary>
        private const string SQL_INSERT_SETTINGDATAFILE = " INSERT INTO DamSettingDataFile" +
                                                          "(" +
                                                          " FormatVersion" +
                                                          ",FileAuthor" +
                                                          ",LastUpdateTime" +
                                                          ",DataFileName" +
                                                          ",ArchiveName" +
                                                          ",ArchiveDate" +
                                                          ",PassCodeData" +
                                                          ",PassCodeVector" +
                                                          ",EncryptKey" +
                                                          ")" +
                                                          " VALUES " +
                                                          " (" +
                                                          " @FormatVersion" +
                                                          ", @FileAuthor" +
                                                          ", @LastUpdateTime" +
                                                          ", @DataFileName" +
                                                          ", @ArchiveName" +
                                                          ", @ArchiveDate" +
                                                          ", @PassCodeData" +
                                                          ", @PassCodeVector" +
                                                          ", @EncryptKey" +
                                                          " )" +
                                                          " SELECT" +
                                                          " @SettingDataFileUniqueID"+
                                                          "= SCOPE_IDENTITY()";

        /// <summary>
        /// 設定ファイルAppLinkテーブル:オールインサート
        /// </summary>
        private const string SQL_INSERT_SETTINGDATAFILE_APPINFO = " INSERT INTO DamSettingDataFileAppLink" +
                                                              "(" +
                                                              " SettingDataFileUniqueID" +
                                                              ",ApplicationID" +
                                                              ",AppVersion" +
                                                              ")" +
                                                              " VALUES " +
                                                              " (" +
                                                              " @SettingDataFileUniqueID" +
                                                              ", @ApplicationID" +
                                                              ", @AppVersion" +
                                                              " )";

        /// <summary>
        /// 設定ファイルテーブル:オールセレクト
        /// </summary>
        private const string SQL_SELECT_SETTINGDATAFILE_ALL = " SELECT" +
                                                              " DamSettingDataFile.SettingDataFileUniqueID" +
                                                              ",FormatVersion" +
                                                              ",FileAuthor" +
                                                              ",LastUpdateTime" +
                                                              ",DataFileName" +
                                                              ",ArchiveName" +
                                                              ",ArchiveDate" +
                                                              ",PassCodeData" +
                                                              ",PassCodeVector" +
                                                              ",EncryptKey" +
                                                              ",ApplicationID" +
                                                              ",AppVersion" +
                                                              " FROM DamSettingDataFile" +
                                                              " INNER JOIN DamSettingDataFileAppLink ON" +
                                                              " DamSettingDataFile" +
                                                              " . SettingDataFileUniqueID =" +
                                                              " DamSettingDataFileAppLink" +
                                                              " . SettingDataFileUniqueID";

        // ApplicationID：情報なし
        /// <summary>
        /// 設定ファイルテーブル:オールセレクト
        /// </summary>
        private const string SQL_SELECT_SETTINGDATAFILE = " SELECT" +
                                                          " SettingDataFileUniqueID" +
                                                          ",FormatVersion" +
                                                          ",FileAuthor" +
                                                          ",LastUpdateTime" +
                                                          ",DataFileName" +
                                                          ",ArchiveName" +
                                                          ",ArchiveDate" +
                                                          ",PassCodeData" +
                                                          ",PassCodeVector" +
                                                          ",EncryptKey" +
                                                          " FROM DamSettingDataFile";

        /// <summary>
        /// 設定ファイルテーブル:アプリケーションIDでの絞込条件
        /// </summary>
        private const string SQL_WHERE_APPID = " WHERE" +
                                              " DamSettingDataFile.SettingDataFileUniqueID IN" +
                                              "(" +
                                              " SELECT DISTINCT SettingDataFileUniqueID" +
                                              " FROM DamSettingDataFileAppLink" +
                                              " WHERE ApplicationID = @ApplicationID) ";

        /// <summary>
        /// 設定ファイルテーブル:ユニークIDでの絞込条件
        /// </summary>
        private const string SQL_WHERE_UNIQUEID = " WHERE" +
                                              " DamSettingDataFile.SettingDataFileUniqueID IN({0})";

        /// <summary>
        /// 設定ファイルテーブル:ユニークIDでの絞込条件/但し使用中の設定ファイルを除く
        /// </summary>
        private const string SQL_WHERE_UNIQUEID_NOAPPREF = " AND DamSettingDataFile.SettingDataFileUniqueID NOT IN(" +
                                                           " SELECT DISTINCT SettingDataFileUniqueID" +
                                                           " FROM " +
                                                           " DamApplication" +
                                                           " WHERE SettingDataFileUniqueID > 0 ) ";

        /// <summary>
        /// 設定ファイルテーブル:オールデリート
        /// </summary>
        private const string SQL_DELETE_SETTINGDATAFILE = " DELETE FROM DamSettingDataFile";

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingDataFile()
        {
            // Starts tracing for this type with the information XML file named by InfoXMLFilePath,
            // so later SrvcTrace calls in the methods have a trace to write to.
            SrvcTrace.TraceStart(
                                typeof(SettingDataFile),
                                InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// 設定ファイルテーブルに情報をセットする。
        /// </summary>
        /// <param name="i_settingDataFile">設定ファイル情報</param>
        /// <returns>
        /// 登録した設定ファイルのユニークID（登録しなかった場合は0）
        /// </returns>
        public long Set(Model.SettingDataFile i_settingDataFile)
        {
            // Pairs with the FUNC_OUT trace in the finally block, which runs on both success and
            // failure. The null check below sits before the try, so that path exits without the
            // FUNC_OUT line.
            SrvcTrace.WriteLine(
                                        SrvcTrace.TraceLevel.FUNC_IN,
                                        SrvcTrace.TraceInString());

            // Stays 0 unless the file row and its link rows were committed, so a return value of 0
            // means nothing was stored.
            Int64 key = 0;

            // Checked before the try block, so the SrvcInvalidParametertException reaches the
            // caller unchanged instead of being wrapped as SrvcGeneralException by the catch
            // blocks below.
            if(i_settingDataFile == null)
            {
                SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.ERROR,
                                SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.ERROR,
                                ERR_PARAM);

                throw new SrvcInvalidParametertException(
                                                         ModuleErrId.SqlServerDal,
                                                         ApiCode.SettingDataFile.Set,
                                                         ERR_PARAM);
            }

            // Any exception thrown inside, including those rethrown after a rollback, is logged
            // here and wrapped with ApiCode.SettingDataFile.Set. The original exception is kept as
            // the inner exception.
            try
            {
                // コネクション取得
                using (SqlConnectionFacade sqlConn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    // The file row and all of its link rows share this one transaction, so either
                    // the whole setting data file is stored or none of it is.
                    using (SqlTransaction tran = sqlConn.BeginTransaction())
                    {
                        try
                        {
                            // 設定ファイル情報登録
                            Int64 uniKey = setSettingDataFile(tran, i_settingDataFile);

                            // uniKey is the SCOPE_IDENTITY value that setSettingDataFile reads
                            // back. A value of 0 or less rolls back the inserted row and leaves
                            // key at 0.
                            if (uniKey > 0)
                            {
                                // 設定ファイルApp情報登録
                                if (i_settingDataFile.AppInfoList != null &&
                                    i_settingDataFile.AppInfoList.Count > 0)
                                {
                                    // A null or empty AppInfoList takes the else branch below and
                                    // rolls back. Inside the loop, entries that are null or have
                                    // an empty ApplicationID are skipped, and the commit still
                                    // happens. For example, a list holding one entry with an empty
                                    // ID commits the file row with no link rows, and then the
                                    // inner-join reads in Enum and GetSettingDataFileList do not
                                    // return it.
                                    foreach (SettingDataFileAppInfo appInfo in i_settingDataFile.AppInfoList)
                                    {
                                        if (appInfo != null &&
                                            string.IsNullOrEmpty(appInfo.ApplicationID) == false)
                                        {
                                            // Writes one link row for each non-empty version of
                                            // this application, all under the same transaction and
                                            // the same uniKey.
                                            setSettingDataFileAppInfo(tran, uniKey, appInfo);
                                        }
                                    }

                                    // コミット
                                    tran.Commit();

                                    // Assigned only after Commit returns, so a failed commit
                                    // leaves the return value at 0 and goes to the catch path
                                    // instead.
                                    key = uniKey;
                                }
                                else
                                {
                                    // ロールバック
                                    tran.Rollback();
                                }
                            }
                            else
                            {
                                // ロールバック
                                tran.Rollback();
                            }
                        }
                        catch (Exception)
                        {
                            // ロールバック
                            tran.Rollback();

                            // Rethrows after the rollback so the outer handlers can log the
                            // exception and wrap it. A SqlException from any insert becomes
                            // SrvcDataBaseException.
                            throw;
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                // DBアクセス時エラー
                SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.ERROR,
                                SrvcTrace.ErrorString(ex));

                // Database failures keep the SqlException as the inner exception, so callers can
                // still read its error number.
                throw new SrvcDataBaseException(
                                                ModuleErrId.SqlServerDal,
                                                ApiCode.SettingDataFile.Set,
                                                ERR_MSG_DATABASE,
                                                ex);
            }
            catch (Exception ex)
            {
                // 予期せぬエラー発生、エラーログ出力。
                SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.ERROR,
                                SrvcTrace.ErrorString(ex));

                // Covers every other exception, such as one thrown by CryptString while the pass
                // code is encrypted.
                throw new SrvcGeneralException(
                                              ModuleErrId.SqlServerDal,
                                              ApiCode.SettingDataFile.Set,
                                              ERR_GENERAL,
                                              ex);
            }
            finally
            {
                // Runs after the return value is fixed and also when an exception leaves the try
                // block.
                SrvcTrace.WriteLine(
                                        SrvcTrace.TraceLevel.FUNC_OUT,
                                        SrvcTrace.TraceOutString());
            }

            // Returns the identity of the stored file, or 0 when the transaction was rolled back
            // without an exception.
            return key;
        }

        /// <summary>
        /// 設定ファイルテーブルから情報をリストで返す。
        /// </summary>
        /// <param name="i_appID">アプリケーションID</param>
        /// <returns>設定ファイル情報リスト</returns>
        public List<Model.SettingDataFile> Enum(string i_appID)
        {
            // Pairs with the FUNC_OUT trace in the finally block. The parameter check below exits
            // before that block is entered.
            SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.FUNC_IN,
                                SrvcTrace.TraceInString());
            // Replaced by the result of enumSettingDataFile. It comes back empty when no file
            // matches.
            List<Model.SettingDataFile> settingDataFileList = new List<Model.SettingDataFile>();

            // A null or empty application ID is rejected before the try, so the caller receives
            // SrvcInvalidParametertException unwrapped.
            if(string.IsNullOrEmpty(i_appID) == true)
            {
                SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.ERROR,
                                SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.ERROR,
                                ERR_PARAM);

                throw new SrvcInvalidParametertException(
                                                        ModuleErrId.SqlServerDal,
                                                        ApiCode.SettingDataFile.Enum,
                                                        ERR_PARAM);
            }

            try
            {
                // The application ID goes in as an NVarChar parameter and is never concatenated
                // into the SQL text.
                SqlParameter[] prms = new SqlParameter[] { new SqlParameter("@ApplicationID", SqlDbType.NVarChar) };

                prms[0].Value = i_appID;

                // Joins file rows to link rows and keeps files that have at least one link row
                // with the given application ID. Because the filter is a subquery on the file key,
                // every link row of a matching file comes back. For example, file 7 linked to
                // applications A and B is found by Enum("A") and carries both A and B in its
                // AppInfoList.
                String sql = SQL_SELECT_SETTINGDATAFILE_ALL+
                             SQL_WHERE_APPID;

                // isGetAppInfo is true because the joined select supplies the ApplicationID and
                // AppVersion columns that convertToSettingDataFileAppInfo reads.
                settingDataFileList = enumSettingDataFile(sql, prms, true);
            }
            catch (SqlException ex)
            {
                // DBアクセス時エラー
                SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.ERROR,
                                SrvcTrace.ErrorString(ex));

                // The SqlException from the reader or from the connection is wrapped with
                // ApiCode.SettingDataFile.Enum.
                throw new SrvcDataBaseException(
                                                ModuleErrId.SqlServerDal,
                                                ApiCode.SettingDataFile.Enum,
                                                ERR_MSG_DATABASE,
                                                ex);
            }
            catch (Exception ex)
            {
                // 予期せぬエラー発生、エラーログ出力。
                SrvcTrace.WriteLine(
                                        SrvcTrace.TraceLevel.ERROR,
                                        SrvcTrace.ErrorString(ex));

                throw new SrvcGeneralException(
                                                ModuleErrId.SqlServerDal,
                                                ApiCode.SettingDataFile.Enum,
                                                ERR_GENERAL,
                                                ex);
            }
            finally
            {
                SrvcTrace.WriteLine(
                                        SrvcTrace.TraceLevel.FUNC_OUT,
                                        SrvcTrace.TraceOutString());
            }

            // Each returned model has its decrypted PassCode filled in when the three pass-code
            // columns were present in its row.
            return settingDataFileList;
        }

        /// <summary>
        /// 指定されたキーの情報を返す。
        /// </summary>
        /// <param name="i_keys">ユニークIDリスト</param>
        /// <returns>設定ファイル情報リスト</returns>
        public List<Model.SettingDataFile> GetSettingDataFileList(List<Int64> i_keys)
        {
            // Pairs with the FUNC_OUT trace in the finally block, which runs on every path because
            // this method checks nothing before its try.
            SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.FUNC_IN,
                                SrvcTrace.TraceInString());
            // Stays empty when the helper returns no fragment pairs.
            List<Model.SettingDataFile> settingDataFileList = new List<Model.SettingDataFile>();

            try
            {
                // Always uses the inner-join select, so a file without link rows is never
                // returned, even when its key is requested.
                String sql = SQL_SELECT_SETTINGDATAFILE_ALL;

                // A null or empty key list takes the else branch and returns every file that has
                // at least one link row.
                if (i_keys != null &&
                    i_keys.Count > 0)
                {
                    // Utility.GetSqlAndParamList takes the IN({0}) template and the keys and
                    // returns WHERE fragments, each paired with the SqlParameter array that goes
                    // with it.
                    List<Utility.SqlStrAndParamList> sqlStrAndParamListList = Utility.GetSqlAndParamList(
                                                                      SQL_WHERE_UNIQUEID,
                                                                      i_keys);

                    if (sqlStrAndParamListList != null &&
                        sqlStrAndParamListList.Count > 0)
                    {
                        #region foreach

                        // Each pair runs as its own query and the results are appended in order.
                        // Joined rows are merged only within one query's results, because each
                        // enumSettingDataFile call uses a fresh dictionary.
                        foreach (Utility.SqlStrAndParamList sqlStrAndParamList in sqlStrAndParamListList)
                        {
                            if (sqlStrAndParamList != null)
                            {
                                String sqlStr = sql + sqlStrAndParamList.SqlStr;

                                SqlParameter[] prms = sqlStrAndParamList.ParamList;

                                // isGetAppInfo is true for the same reason as in Enum: the joined
                                // select has the application columns.
                                settingDataFileList.AddRange(enumSettingDataFile(sqlStr, prms, true));
                            }
                        }

                        #endregion
                    }
                }
                else
                {
                    // Runs with no parameters because the select has no WHERE clause.
                    settingDataFileList = enumSettingDataFile(sql, null, true);
                }
            }
            catch (SqlException ex)
            {
                // DBアクセス時エラー
                SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.ERROR,
                                SrvcTrace.ErrorString(ex));

                throw new SrvcDataBaseException(
                                                ModuleErrId.SqlServerDal,
                                                ApiCode.SettingDataFile.GetSettingDataFileList,
                                                ERR_MSG_DATABASE,
                                                ex);
            }
            catch (Exception ex)
            {
                // 予期せぬエラー発生、エラーログ出力。
                SrvcTrace.WriteLine(
                                        SrvcTrace.TraceLevel.ERROR,
                                        SrvcTrace.ErrorString(ex));

                throw new SrvcGeneralException(
                                                ModuleErrId.SqlServerDal,
                                                ApiCode.SettingDataFile.GetSettingDataFileList,
                                                ERR_GENERAL,
                                                ex);
            }
            finally
            {
                SrvcTrace.WriteLine(
                                        SrvcTrace.TraceLevel.FUNC_OUT,
                                        SrvcTrace.TraceOutString());
            }

            return settingDataFileList;
        }

        /// <summary>
        /// 指定されたキーのレコードを削除する。
        /// </summary>
        /// <param name="i_keys">ユニークIDリスト</param>
        /// <returns>アーカイブ名リスト</returns>
        public List<string> Remove(List<Int64> i_keys)
        {
            // Pairs with the FUNC_OUT trace in the finally block.
            SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.FUNC_IN,
                                SrvcTrace.TraceInString());
            // Returned empty when i_keys is null or empty. In that case nothing is selected or
            // deleted.
            List<string> archiveNameList = new List<string>();

            try
            {
                // Uses the plain select without the join, because only the key, the archive name
                // and the encryption key are needed here.
                String sql = SQL_SELECT_SETTINGDATAFILE;

                if(i_keys != null &&
                   i_keys.Count > 0)
                {
                    List<Model.SettingDataFile> settingDataFileList = new List<Model.SettingDataFile>();

                    List<Utility.SqlStrAndParamList> sqlStrAndParamListList = Utility.GetSqlAndParamList(
                                                                      SQL_WHERE_UNIQUEID,
                                                                      i_keys);

                    if (sqlStrAndParamListList != null &&
                        sqlStrAndParamListList.Count > 0)
                    {
                        #region foreach

                        foreach (Utility.SqlStrAndParamList sqlStrAndParamList in sqlStrAndParamListList)
                        {
                            if (sqlStrAndParamList != null)
                            {
                                // Adds the NOT IN clause after the key filter, so files whose ID
                                // appears in DamApplication.SettingDataFileUniqueID with a
                                // positive value are left out. Those files are neither deleted nor
                                // reported. For example, keys 3 and 4, while an application still
                                // points at 4, result in only file 3 being removed and only its
                                // archive name being returned.
                                String sqlStr = sql + sqlStrAndParamList.SqlStr + SQL_WHERE_UNIQUEID_NOAPPREF;

                                SqlParameter[] prms = sqlStrAndParamList.ParamList;

                                // isGetAppInfo must stay false here. This select has no
                                // ApplicationID or AppVersion columns, and GetOrdinal on a missing
                                // column throws IndexOutOfRangeException.
                                settingDataFileList.AddRange(enumSettingDataFile(sqlStr, prms, false));
                            }
                        }

                        #endregion
                    }

                    // キー、アーカイブ名退避
                    List<Int64> uniquIdList = new List<Int64>();
                    // The three lists are filled from the same records in the same order, so index
                    // i in each list refers to the same file.
                    List<String> archiveList = new List<string>();
                    List<Int32> keyList = new List<int>();

                    if (settingDataFileList != null &&
                        settingDataFileList.Count > 0)
                    {
                        #region foreach

                        foreach (Model.SettingDataFile settingDataFile in settingDataFileList)
                        {
                            if (settingDataFile != null)
                            {
                                // SettingDataFileID holds the key read from the row by
                                // convertToSettingDataFile.
                                uniquIdList.Add(settingDataFile.SettingDataFileID);
                                archiveList.Add(settingDataFile.ArchiveName);
                                // EncryptKey comes from the row only when all three pass-code
                                // columns were non-null. Otherwise it keeps the model's default
                                // value.
                                keyList.Add(settingDataFile.EncryptKey);
                            }
                        }

                        #endregion
                    }

                    // remove opens its own connection and transaction, separate from the select
                    // above.
                    if (uniquIdList.Count > 0)
                    {
                        // 設定ファイル情報削除
                        remove(uniquIdList);
                    }

                    // The key ring is changed only after remove has committed. If remove throws,
                    // control goes to the catch blocks and no key is removed.
                    if (keyList.Count > 0)
                    {
                        // 暗号化キー情報削除
                        SymmetricKeyRing symmetricKeyRing = new SymmetricKeyRing();

                        foreach (int key in keyList)
                        {
                            // Removes each key number stored with a deleted file, one call at a
                            // time.
                            symmetricKeyRing.Remove(key);
                        }
                    }

                    // The archive names of the records that were selected for deletion are what
                    // the caller receives.
                    archiveNameList = archiveList;
                }
            }
            catch (SqlException ex)
            {
                // DBアクセス時エラー
                SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.ERROR,
                                SrvcTrace.ErrorString(ex));

                // Wraps failures from the select and from the delete with
                // ApiCode.SettingDataFile.Remove.
                throw new SrvcDataBaseException(
                                                ModuleErrId.SqlServerDal,
                                                ApiCode.SettingDataFile.Remove,
                                                ERR_MSG_DATABASE,
                                                ex);
            }
            catch (Exception ex)
            {
                // 予期せぬエラー発生、エラーログ出力。
                SrvcTrace.WriteLine(
                                        SrvcTrace.TraceLevel.ERROR,
                                        SrvcTrace.ErrorString(ex));

                // Covers every other exception, including any thrown by SymmetricKeyRing.Remove.
                // By that point the database delete has already been committed.
                throw new SrvcGeneralException(
                                                ModuleErrId.SqlServerDal,
                                                ApiCode.SettingDataFile.Remove,
                                                ERR_GENERAL,
                                                ex);
            }
            finally
            {
                SrvcTrace.WriteLine(
                                        SrvcTrace.TraceLevel.FUNC_OUT,
                                        SrvcTrace.TraceOutString());
            }

            return archiveNameList;
        }

        /// <summary>
        /// 設定ファイル情報を蓄積する
        /// </summary>
        /// <param name="i_tran">
        /// トランザクション情報
        /// </param>
        /// <param name="i_settingDataFile">
        /// 設定ファイル情報
        /// </param>
        /// <returns>設定ファイルの内部キー</returns>
        /// <exception cref="DataBaseException">DBアクセス時エラー</exception>
        /// <exception cref="GeneralException">予期せぬエラー</exception>
        private long setSettingDataFile(
                               SqlTransaction i_tran,
                               Model.SettingDataFile i_settingDataFile)
        {
            // This method traces on entry and on normal exit only. Exceptions go straight to Set's
            // handlers.
            SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.FUNC_IN,
                                SrvcTrace.TraceInString());
            // Receives the identity value from the output parameter after the insert runs.
            long retKey = 0;

            //　引き渡しパラメータ
            SqlParameter[] prms = new SqlParameter[]{new SqlParameter("@SettingDataFileUniqueID", SqlDbType.BigInt),
                                                     new SqlParameter("@FormatVersion" ,SqlDbType.NVarChar),
                                                     new SqlParameter("@FileAuthor",SqlDbType.NVarChar),
                                                     new SqlParameter("@LastUpdateTime",SqlDbType.NVarChar),
                                                     new SqlParameter("@DataFileName",SqlDbType.NVarChar),
                                                     new SqlParameter("@ArchiveName",SqlDbType.NVarChar),
                                                     new SqlParameter("@ArchiveDate",SqlDbType.DateTime),
                                                     new SqlParameter("@PassCodeData", SqlDbType.VarBinary),
                                                     new SqlParameter("@PassCodeVector", SqlDbType.VarBinary),
                                                     new SqlParameter("@EncryptKey", SqlDbType.Int)  
                                                    };

            // The positions in prms must stay in step with the IDX_ constants. Position 0 is the
            // output @SettingDataFileUniqueID, and positions 1 to 9 follow IDX_FORMATVERSION
            // through IDX_ENCRYPTKEY, so reordering either one breaks every assignment below. An
            // empty string is stored as NULL, and a NULL column is left unset when the row is read
            // back.
            if (string.IsNullOrEmpty(i_settingDataFile.FormatVersion) == false)
            {
                prms[IDX_FORMATVERSION].Value = i_settingDataFile.FormatVersion;
            }
            else
            {
                prms[IDX_FORMATVERSION].Value = DBNull.Value;
            }

            if (string.IsNullOrEmpty(i_settingDataFile.FileAuthor) == false)
            {
                prms[IDX_FILEAUTHOR].Value = i_settingDataFile.FileAuthor;
            }
            else
            {
                prms[IDX_FILEAUTHOR].Value = DBNull.Value;
            }

            // LastUpdateTime is sent as text in an NVarChar parameter and read back with
            // GetString, so its format is whatever the caller supplied.
            if (string.IsNullOrEmpty(i_settingDataFile.LastUpdateTime) == false)
            {
                prms[IDX_LASTUPDATETIME].Value = i_settingDataFile.LastUpdateTime;
            }
            else
            {
                prms[IDX_LASTUPDATETIME].Value = DBNull.Value;
            }

            if (string.IsNullOrEmpty(i_settingDataFile.FileName) == false)
            {
                prms[IDX_DATAFILENAME].Value = i_settingDataFile.FileName;
            }
            else
            {
                prms[IDX_DATAFILENAME].Value = DBNull.Value;
            }

            if (string.IsNullOrEmpty(i_settingDataFile.ArchiveName) == false)
            {
                prms[IDX_ARCHIVENAME].Value = i_settingDataFile.ArchiveName;
            }
            else
            {
                prms[IDX_ARCHIVENAME].Value = DBNull.Value;
            }

            // DateTime.MinValue stands for "no archive date" and is stored as NULL.
            if (i_settingDataFile.ArchiveDate != DateTime.MinValue)
            {
                prms[IDX_ARCHIVEDATE].Value = i_settingDataFile.ArchiveDate;
            }
            else
            {
                prms[IDX_ARCHIVEDATE].Value = DBNull.Value;
            }

            // The three pass-code columns are written together, either all filled or all NULL.
            // convertToSettingDataFile decrypts only when all three are non-null.
            if (string.IsNullOrEmpty(i_settingDataFile.PassCode) == false)
            {
                byte[] passCodeData = null;
                byte[] passCodeVector = null;
                int encryptKey = 0;

                // EncryptString returns a key number, the encrypted bytes and a vector through its
                // out parameters. Only these three values reach the table.
                CryptString.EncryptString(i_settingDataFile.PassCode,
                                          out encryptKey,
                                          out passCodeData,
                                          out passCodeVector);

                prms[IDX_PASSCODEDATA].Value = passCodeData;
                prms[IDX_PASSCODEVECTOR].Value = passCodeVector;
                // The key number is stored as Int. Remove later passes this value to
                // SymmetricKeyRing.Remove.
                prms[IDX_ENCRYPTKEY].Value = encryptKey;
            }
            else
            {
                prms[IDX_PASSCODEDATA].Value = DBNull.Value;
                prms[IDX_PASSCODEVECTOR].Value = DBNull.Value;
                prms[IDX_ENCRYPTKEY].Value = DBNull.Value;
            }

            // The direction must be set before execution. It lets the SCOPE_IDENTITY value
            // assigned in the same batch come back to the caller in prms[0].
            prms[IDX_SETTINGDATAFILEUNIQUEID].Direction = ParameterDirection.Output;

            string sqlStr = SQL_INSERT_SETTINGDATAFILE;

            // Runs on the caller's transaction, so a later rollback in Set also undoes this
            // insert.
            SqlHelper.ExecuteNonQuery(i_tran,
                                      CommandType.Text,
                                      sqlStr, 
                                      prms);

            // The unboxing cast to long matches the BigInt parameter type. The value becomes the
            // key of every link row that Set writes for this file.
            retKey = (long)prms[IDX_SETTINGDATAFILEUNIQUEID].Value;

            SrvcTrace.WriteLine(
                                   SrvcTrace.TraceLevel.FUNC_OUT,
                                   SrvcTrace.TraceOutString());

            return retKey;
        }

        /// <summary>
        /// 設定ファイルAPP情報を蓄積する
        /// </summary>
        /// <param name="i_tran">
        /// トランザクション情報
        /// </param>
        /// <param name="i_settingDataFileID">
        /// 設定ファイルID
        /// </param>
        /// <param name="i_settingDataFileAppInfo">
        /// 設定ファイルApp情報
        /// </param>
        /// <exception cref="DataBaseException">DBアクセス時エラー</exception>
        /// <exception cref="GeneralException">予期せぬエラー</exception>
        private void setSettingDataFileAppInfo(
                                      SqlTransaction i_tran,
                                      long i_settingDataFileID,
                                      SettingDataFileAppInfo i_settingDataFileAppInfo)
        {
            // Traces on entry and on normal exit only. Exceptions go back to Set, which rolls back
            // the whole file.
            SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.FUNC_IN,
                                SrvcTrace.TraceInString());

            // An application with a null or empty AppVersionList inserts nothing, so its ID does
            // not appear in the link table.
            if(i_settingDataFileAppInfo.AppVersionList != null &&
               i_settingDataFileAppInfo.AppVersionList.Count > 0)
            {
                #region foreach

                foreach (string appVersion in i_settingDataFileAppInfo.AppVersionList)
                {
                    // Empty versions are skipped. For example, ApplicationID "A" with versions
                    // "1.0", "" and "2.0" writes two rows: (key, A, 1.0) and (key, A, 2.0).
                    if (string.IsNullOrEmpty(appVersion) == false)
                    {
                        //　引き渡しパラメータ
                        SqlParameter[] prms = new SqlParameter[] { new SqlParameter("@SettingDataFileUniqueID", SqlDbType.BigInt),
                                                                   new SqlParameter("@ApplicationID", SqlDbType.NVarChar),
                                                                   new SqlParameter("@AppVersion", SqlDbType.NVarChar)
                                                                 };
                        // The indexes follow the IDX_FILEAPPINFO_ constants, which must match the
                        // order of the array above.
                        prms[IDX_FILEAPPINFO_SETTINGDATAFILEUNIQUEID].Value = i_settingDataFileID;
                        prms[IDX_FILEAPPINFO_APPLICATIONID].Value = i_settingDataFileAppInfo.ApplicationID;
                        prms[IDX_FILEAPPINFO_APPVERSION].Value = appVersion;

                        string sqlStr = SQL_INSERT_SETTINGDATAFILE_APPINFO;

                        // Executes on the transaction passed in from Set, so all link rows commit
                        // or roll back together with the file row.
                        Utility.ExecuteNonQuery(i_tran,
                                                  CommandType.Text,
                                                  sqlStr,
                                                  prms);
                    }
                }

                #endregion
            }

            SrvcTrace.WriteLine(
                                  SrvcTrace.TraceLevel.FUNC_OUT,
                                  SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// SqlDataReaderを判定して、eachIFリストを返す
        /// </summary>
        /// <param name="sql">
        /// select文
        /// </param>
        /// <param name="sqlprms">
        /// プリペアドパラメータ
        /// </param>
        /// <param name="isGetAppInfo">
        /// App情報を取得するかどうか
        /// </param>
        /// <returns>eachIFのList</returns>
        /// <exception cref="DataBaseException">DBアクセス時エラー</exception>
        /// <exception cref="GeneralException">予期せぬエラー</exception>
        private List<Model.SettingDataFile> enumSettingDataFile(
                                                        String sql,
                                                        SqlParameter[] sqlprms,
                                                        bool isGetAppInfo)
        {
            // Traces on entry and on normal exit only. Exceptions go to the calling public method.
            SrvcTrace.WriteLine(
                                        SrvcTrace.TraceLevel.FUNC_IN,
                                        SrvcTrace.TraceInString());
            List<Model.SettingDataFile> settingDataFileList = new List<Model.SettingDataFile>();

            // ユニークIDと設定ファイルリストのペアを格納
            Dictionary<Int64, Model.SettingDataFile> uniqueIDsettingDataFileMap =
                new Dictionary<Int64, Model.SettingDataFile>();

            // Each link row of the joined select repeats the file columns. For example, file 5
            // with rows (5, A, 1.0) and (5, A, 2.0) produces one model whose AppInfoList has a
            // single entry A with versions 1.0 and 2.0.
            using (SqlDataReader rdr = SqlHelper.ExecuteReader(
                        SqlHelper.SQL_CONNECTION_NAME,
                        CommandType.Text,
                        sql,
                        sqlprms))
            {
                // SettingDataFile
                while (rdr.Read())
                {
                    // 設定ファイル情報
                    convertToSettingDataFile(rdr, ref uniqueIDsettingDataFileMap);

                    // convertToSettingDataFile must run first on each row, so that the model
                    // exists before its application data is attached to it.
                    if (isGetAppInfo == true)
                    {
                        // 設定ファイルApp情報
                        convertToSettingDataFileAppInfo(rdr, ref uniqueIDsettingDataFileMap);
                    }
                }
            }

            #region foreach

            // The results follow the dictionary's enumeration order, which Dictionary does not
            // guarantee, so callers should not depend on any particular sort.
            foreach (Model.SettingDataFile eachData in uniqueIDsettingDataFileMap.Values)
            {
                if (eachData != null)
                {
                    settingDataFileList.Add(eachData);
                }
            }

            #endregion

            SrvcTrace.WriteLine(
                                        SrvcTrace.TraceLevel.FUNC_OUT,
                                        SrvcTrace.TraceOutString());

            return settingDataFileList;
        }

        /// <summary>
        /// レコードー＞設定ファイルへ変換
        /// </summary>
        /// <param name="i_rdr">
        /// レコード
        /// </param>
        /// <param name="io_settingDataFileInfo">
        /// 出力パラメータ：設定ファイルDictionary
        /// </param>
        private void convertToSettingDataFile(
                                SqlDataReader i_rdr,
                                ref Dictionary<Int64, Model.SettingDataFile> io_settingDataFileInfo)
        {
            // Builds the model from the first row for each key and ignores later rows for that
            // key.
            SrvcTrace.WriteLine(
                                        SrvcTrace.TraceLevel.FUNC_IN,
                                        SrvcTrace.TraceInString());
            // A row with a NULL key is skipped entirely. convertToSettingDataFileAppInfo skips it
            // too.
            if (i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_SETTINGDATAFILEUNIQUEID)) == false)
            {
                long uniqueKey = i_rdr.GetInt64(i_rdr.GetOrdinal(COL_SETTINGDATAFILEUNIQUEID));

                // Later rows for the same key, one per link row, do not rebuild the model or
                // decrypt the pass code again.
                if (io_settingDataFileInfo.ContainsKey(uniqueKey) == false)
                {
                    Model.SettingDataFile settingDataFile = new Model.SettingDataFile();

                    settingDataFile.SettingDataFileID = uniqueKey;
                    // Key and SettingDataFileID both receive the same value.
                    settingDataFile.Key = uniqueKey;

                    if (i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_FORMATVERSION)) == false)
                    {
                        settingDataFile.FormatVersion = i_rdr.GetString(i_rdr.GetOrdinal(COL_FORMATVERSION));
                    }

                    if (i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_FILEAUTHOR)) == false)
                    {
                        settingDataFile.FileAuthor = i_rdr.GetString(i_rdr.GetOrdinal(COL_FILEAUTHOR));
                    }

                    if (i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_LASTUPDATETIME)) == false)
                    {
                        settingDataFile.LastUpdateTime = i_rdr.GetString(i_rdr.GetOrdinal(COL_LASTUPDATETIME));
                    }

                    if (i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_DATAFILENAME)) == false)
                    {
                        settingDataFile.FileName = i_rdr.GetString(i_rdr.GetOrdinal(COL_DATAFILENAME));
                    }

                    if (i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_ARCHIVENAME)) == false)
                    {
                        settingDataFile.ArchiveName = i_rdr.GetString(i_rdr.GetOrdinal(COL_ARCHIVENAME));
                    }

                    if (i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_ARCHIVEDATE)) == false)
                    {
                        settingDataFile.ArchiveDate = i_rdr.GetDateTime(i_rdr.GetOrdinal(COL_ARCHIVEDATE));
                    }

                    // All three columns must be non-null before decryption is attempted. Otherwise
                    // PassCode and EncryptKey keep the model's defaults.
                    if (i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_PASSCODEDATA)) == false && 
                        i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_PASSCODEVECTOR)) == false &&
                        i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_ENCRYPTKEY)) == false)
                    {
                        int encryptKey = i_rdr.GetInt32(i_rdr.GetOrdinal(COL_ENCRYPTKEY));
                        // VarBinary columns come back from GetValue as byte[], which makes the
                        // cast valid for non-null values.
                        byte[] passCodeData = (byte[])i_rdr.GetValue(i_rdr.GetOrdinal(COL_PASSCODEDATA));
                        byte[] passCodeVector = (byte[])i_rdr.GetValue(i_rdr.GetOrdinal(COL_PASSCODEVECTOR));

                        string passCode = null;
                        // Reverses the EncryptString call in setSettingDataFile, using the stored
                        // key number, data and vector.
                        CryptString.DecryptString(encryptKey, 
                                                  passCodeData,
                                                  passCodeVector,
                                                  out passCode);

                        settingDataFile.PassCode = passCode;
                        // The key number is kept on the model so Remove can delete the matching
                        // key ring entry.
                        settingDataFile.EncryptKey = encryptKey;
                    }

                    // The key was checked just above, so Add cannot hit a duplicate.
                    io_settingDataFileInfo.Add(uniqueKey, settingDataFile);
                }
            }

            SrvcTrace.WriteLine(
                                        SrvcTrace.TraceLevel.FUNC_OUT,
                                        SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// レコードー＞設定ファイルApp情報へ変換
        /// </summary>
        /// <param name="i_rdr">
        /// レコード
        /// </param>
        /// <param name="io_settingDataFileInfo">
        /// 出力パラメータ：設定ファイルDictionary
        /// </param>
        private void convertToSettingDataFileAppInfo(
                                SqlDataReader i_rdr,
                                ref Dictionary<Int64, Model.SettingDataFile> io_settingDataFileInfo)
        {
            // Merges one joined row's ApplicationID and AppVersion into the model that
            // convertToSettingDataFile has already built.
            SrvcTrace.WriteLine(
                                        SrvcTrace.TraceLevel.FUNC_IN,
                                        SrvcTrace.TraceInString());
            if (i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_SETTINGDATAFILEUNIQUEID)) == false)
            {
                long uniqueKey = i_rdr.GetInt64(i_rdr.GetOrdinal(COL_SETTINGDATAFILEUNIQUEID));

                // NULL columns become empty strings. So a NULL application ID is grouped with
                // other NULL or empty IDs, and a NULL version is added as "".
                string appId = string.Empty;
                string appVersion = string.Empty;

                if (i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_FILEAPPINFO_APPLICATIONID)) == false)
                {
                    appId = i_rdr.GetString(i_rdr.GetOrdinal(COL_FILEAPPINFO_APPLICATIONID));
                }

                if (i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_FILEAPPINFO_APPVERSION)) == false)
                {
                    appVersion = i_rdr.GetString(i_rdr.GetOrdinal(COL_FILEAPPINFO_APPVERSION));
                }

                // The key is present whenever the same row passed through convertToSettingDataFile
                // first. Otherwise the row's application data is dropped.
                if (io_settingDataFileInfo.ContainsKey(uniqueKey) == true)
                {
                    Model.SettingDataFile settingDataFile = io_settingDataFileInfo[uniqueKey];

                    bool isHit = false;

                    if (settingDataFile.AppInfoList != null &&
                        settingDataFile.AppInfoList.Count > 0)
                    {
                        #region foreach

                        // Application IDs are compared ignoring case. For example, rows (5, App,
                        // 1.0) and (5, APP, 2.0) give one entry with ApplicationID App and
                        // versions 1.0 and 2.0.
                        foreach (SettingDataFileAppInfo appInfo in settingDataFile.AppInfoList)
                        {
                            if (appInfo != null &&
                                string.Compare(appId,appInfo.ApplicationID,true) == 0)
                            {
                                isHit = true;
                                // Versions are not de-duplicated, so the same version on two rows
                                // is listed twice. The loop stops at the first matching entry.
                                appInfo.AppVersionList.Add(appVersion);

                                break;
                            }
                        }

                        #endregion
                    }
                    else
                    {
                        // The first application row for a file creates the list. The isHit check
                        // below then adds that row as the list's first entry.
                        settingDataFile.AppInfoList = new List<SettingDataFileAppInfo>();
                    }

                    if (isHit == false)
                    {
                        // A new entry starts with its own version list, which holds this row's
                        // version. Later rows with the same ID append to it.
                        SettingDataFileAppInfo appInfo = 
                            new SettingDataFileAppInfo();
                    
                        appInfo.ApplicationID = appId;
                        appInfo.AppVersionList = new List<string>();
                        appInfo.AppVersionList.Add(appVersion);

                        settingDataFile.AppInfoList.Add(appInfo);
                    }
                }
            }

            SrvcTrace.WriteLine(
                                        SrvcTrace.TraceLevel.FUNC_OUT,
                                        SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 設定ファイル情報を削除
        /// </summary>
        /// <param name="i_keys">
        /// ユニークIDリスト
        /// </param>
        /// <exception cref="DataBaseException">DBアクセス時エラー</exception>
        /// <exception cref="GeneralException">予期せぬエラー</exception>
        private void remove(List<Int64> i_keys)
        {
            // Traces on entry and on normal exit only. Exceptions go to Remove's handlers.
            SrvcTrace.WriteLine(
                                        SrvcTrace.TraceLevel.FUNC_IN,
                                        SrvcTrace.TraceInString());

            // コネクション取得
            using (SqlConnectionFacade sqlConn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
            {
                // All of the delete statements share one transaction, so a failure in any of them
                // undoes the deletes already run.
                using (SqlTransaction tran = sqlConn.BeginTransaction())
                {
                    try
                    {
                        // With a null or empty key list nothing runs and no commit happens.
                        // Disposing the uncommitted SqlTransaction rolls it back.
                        if (i_keys != null &&
                            i_keys.Count > 0)
                        {
                            // 設定ファイル情報削除
                            List<Utility.SqlStrAndParamList> sqlStrAndParamListList = Utility.GetSqlAndParamList(
                                                                              SQL_WHERE_UNIQUEID,
                                                                              i_keys);

                            if (sqlStrAndParamListList != null &&
                                sqlStrAndParamListList.Count > 0)
                            {
                                #region foreach

                                foreach (Utility.SqlStrAndParamList sqlStrAndParamList in sqlStrAndParamListList)
                                {
                                    if (sqlStrAndParamList != null)
                                    {
                                        // Combines the DELETE statement with one WHERE IN
                                        // fragment. Only DamSettingDataFile rows are deleted by
                                        // this statement.
                                        String sqlStr = SQL_DELETE_SETTINGDATAFILE + sqlStrAndParamList.SqlStr;
                                        SqlParameter[] prms = sqlStrAndParamList.ParamList;

                                        // 削除実行
                                        SqlHelper.ExecuteNonQuery(tran,
                                           CommandType.Text,
                                           sqlStr,
                                           prms);
                                    }
                                }

                                #endregion
                            }

                            // 設定ファイル情報のコミット
                            tran.Commit();
                        }
                    }
                    catch (Exception)
                    {
                        // ロールバック
                        tran.Rollback();
                        // Rethrows after the rollback so Remove's handlers can log the exception
                        // and wrap it.
                        throw;
                    }
                }
            }

            SrvcTrace.WriteLine(
                                        SrvcTrace.TraceLevel.FUNC_OUT,
                                        SrvcTrace.TraceOutString());
        }
    }
}
