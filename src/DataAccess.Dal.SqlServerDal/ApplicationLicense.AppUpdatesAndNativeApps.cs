/*
 * Runs the SQL Server reads and writes behind the application-license interface. It deletes
 * applications, reports which application keys are absent, stores a servlet URL, assigns a setting
 * data file to applications, and lists native applications. Every public method follows one
 * pattern: it writes an entry trace at Level16, wraps a SqlException in SrvcDataBaseException and
 * any other exception in SrvcGeneralException, and tags both with the module id and its own
 * ApiCode. The exit trace is written in finally. Methods that take key lists split them into
 * groups of at most SQLPARAM_LIMIT parameters, except the key-list native-application lookup,
 * which binds every key in one statement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using System.Data.SqlClient;
using Selnevel.ManagementConsole.DbUtility;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>対象Sql Server用のアプリケーション・ライセンス関連メソッド詳細定義クラス
    /// </summary>
    public partial class ApplicationLicense :IApplicationLicense
    {
        #region IApplicationLicense メンバー
        /// <summary> アプリケーション削除
        ///  <pre>
        ///  指定したアプリケーションKeyの削除処理
        ///  指定した複数のアプリケーションを一括削除する
        ///  <b>[ メソッド・ロジック ]</b>
        ///  指定した特定のアプリケーションキー一覧を引数にして、下記の条件で削除処理を実施する。
        /// ・下記のDBテーブルの行情報削除。
        ///  </pre>
        /// </summary>
        /// <param name="i_keys">アプリケーションキーのリスト</param>
        /// <returns>アプリケーション名（string）のリスト。
        /// 引数i_keysで指定されたアプリケーションを使用するライセンスパックが存在する場合、
        /// そのアプリケーション名がリストで返却される。存在しない場合は空のリストが返却される。</returns>
        public List<String> RemoveApplication(List<long> i_keys)
        {
            // The exit trace in the finally block pairs with this entry trace. It runs on every
            // exit, including when a wrapped exception is thrown.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level16, SrvcTrace.TraceInString());
            // Collects each non-null name that checkAppID returns. The list is returned after the
            // deletes have been committed.
            List<String> appnames = new List<String>();
            // Holds the parameter names of the current batch, each prefixed with a comma, such as
            // ",@UID1,@UID2". It is passed to removeApplication as built.
            StringBuilder uids = new StringBuilder();
            List<SqlParameter> prms = new List<SqlParameter>();
            // Counts the keys in the current batch and numbers their parameters. Because it resets
            // to 0 after each flush, every batch starts again at @UID1.
            int pos = 0;
            try
            {
                // One connection and one transaction cover every batch, so either all deletes
                // commit or none do.
                using (SqlConnectionFacade con = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    using (SqlTransaction tran = con.BeginTransaction())
                    {
                        // The inner try only handles rollback. The rethrow keeps the original
                        // exception so the outer catches can still tell a SqlException from any
                        // other error.
                        try
                        {

                        //　Applicationをアプリケーションkeyで抽出し指定したアプリケーションを削除
                        foreach (long key in i_keys)
                        {
                            //クエリ生成処理
                            string appname = checkAppID(key, i_keys);

                            // checkAppID also receives the full key list. A returned name is only
                            // recorded: the key is still added to the delete batch below.
                            if (appname != null)
                            {
                                appnames.Add(appname);
                            }
                            pos++;
                            uids.Append(",@UID" + pos.ToString());
                            prms.Add(new SqlParameter("@UID" + pos.ToString(), key));
                            // Flushes a full batch. With a limit of 3 and five keys, the third key
                            // sends ",@UID1,@UID2,@UID3" to removeApplication, and the two keys
                            // left over go out after the loop as ",@UID1,@UID2".
                            if (pos >= SQLPARAM_LIMIT)
                            {
                                this.removeApplication(tran, uids.ToString(), prms.ToArray());
                                // Clearing both the name list and the parameter list keeps the
                                // next batch from reusing names or SqlParameter objects that the
                                // previous command already used.
                                uids.Remove(0, uids.Length);
                                prms.Clear();
                                pos = 0;
                            }
                        }
                        // pos is 0 here when the key count is an exact multiple of the limit or
                        // the list is empty. In the empty case no delete runs, the transaction
                        // still commits, and an empty list is returned.
                        if (pos > 0)
                        {
                            this.removeApplication(tran, uids.ToString(), prms.ToArray());
                            prms.Clear();
                        }
                        // Commits only after every batch has run, so a failure in a later batch
                        // also undoes the earlier ones.
                        tran.Commit();

                        }
                        catch (Exception)
                        {
                            // Undoes every batch already executed in this transaction before the
                            // exception propagates.
                            tran.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                //  DBエラー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level4, SrvcTrace.ErrorString(ex));
                // Database errors from any batch, or from opening the connection, arrive here and
                // are rethrown with the SqlException as the inner exception.
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.RemoveApplication, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                //  論理エラー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level4, SrvcTrace.ErrorString(ex));
                // Any other failure, including a NullReferenceException when i_keys is null, is
                // reported as a general error.
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.RemoveApplication, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level16, SrvcTrace.TraceOutString());
            }

            // Reached only when no exception was thrown.
            return appnames;
        }

        /// <summary> アプリケーションの存在チェック
        /// </summary>
        /// <param name="i_keys">アプリケーションKeyのリスト</param>
        /// <returns>存在しないアプリケーションKeyのリストを返却</returns>
        public List<long> CheckApplications(List<long> i_keys)
        {
            // Unlike RemoveApplication, each chunk is checked by a separate call, and no
            // transaction is opened here.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level16, SrvcTrace.TraceInString());
            List<long> invalidKeyList = new List<long>();
            try
            {
                // An empty list returns an empty result without touching the database.
                if (i_keys.Count != 0)
                {
                    List<long> chunkKeys = new List<long>();
                    int listCount = 0;
                    bool modFlag = true; //割り算の余りが0であったか
                    // listCount is the key count divided by SQLPARAM_LIMIT, rounded up. With a
                    // limit of 100, 200 keys give 2 chunks with modFlag true, and 250 keys give 3
                    // chunks with modFlag false.
                    if (i_keys.Count % SQLPARAM_LIMIT == 0)
                    {
                        listCount = i_keys.Count / SQLPARAM_LIMIT; //指定したキーのListを分割する回数
                    }
                    else
                    {
                        listCount = i_keys.Count / SQLPARAM_LIMIT + 1;
                        modFlag = false;
                    }

                    // Size of the current chunk. It is the full limit for every chunk except a
                    // shorter last one.
                    int count = SQLPARAM_LIMIT;

                    for (int i = 0; i < listCount; i++)
                    {
                        // Continuing the 250-key example, i = 2 is the last pass, so count becomes
                        // 250 % 100 = 50 and GetRange(200, 50) takes the final 50 keys.
                        if (i == (listCount - 1) && !modFlag)
                        {
                            //最後のループで、かつ、割りきれなかったとき
                            count = i_keys.Count % SQLPARAM_LIMIT;
                        }
                        // The start index i * SQLPARAM_LIMIT plus count never runs past the end of
                        // i_keys, because the remainder only applies on the last pass.
                        chunkKeys = i_keys.GetRange(i * SQLPARAM_LIMIT, count);

                        if (chunkKeys.Count != 0)
                        {
                            //チェックしたアプリケーションが下記条件に該当しない場合、
                            //"存在しないアプリケーションキー"のリストに格納する
                            //該当する場合はListに格納しない
                            //条件：
                            // 　Keyがアプリケーションテーブルの"AppUniqueID"に存在している。
                            invalidKeyList.AddRange(checkApplications(chunkKeys));
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                //  DBエラー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level4, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.CheckApplications, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                //  論理エラー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level4, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.CheckApplications, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level16, SrvcTrace.TraceOutString());
            }

            // Holds the keys that checkApplications reported for every chunk, or is empty when
            // i_keys was empty.
            return invalidKeyList;
        }

        /// <summary> サーブレット URL 登録。
        /// </summary>
        /// <returns>処理結果</returns>
        public ServletUpdateResult SetAppServletAddress(long i_key, String i_appServletAddress)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level16, SrvcTrace.TraceInString());
            // The result stays OtherError if the update reports more than one affected row.
            ServletUpdateResult result = ServletUpdateResult.OtherError;      //  返却情報
            try
            {
                // Both parameters are typed, and their values are assigned below.
                SqlParameter[ ] prms = 
                {
                    new SqlParameter( "@ServletURL", SqlDbType.NVarChar ),
                    new SqlParameter( "@AppUniqueID", SqlDbType.BigInt )
                };
                // Both a null and an empty address are stored as SQL NULL, so passing either
                // clears the stored URL.
                if (! String.IsNullOrEmpty(i_appServletAddress))
                {
                    prms[0].Value = i_appServletAddress;
                }
                else
                {
                    prms[0].Value = DBNull.Value;
                }
                prms[1].Value = i_key;

                string sql = SQL_UPDATE_APPSERVLETURL;

                // resCount is the number of rows that SQL_UPDATE_APPSERVLETURL changed for the
                // given @AppUniqueID.
                int resCount = Utility.ExecuteNonQuery(null, System.Data.CommandType.Text, sql, prms);
                // Zero affected rows means no application matched i_key and is reported as
                // AppNotExists, not as an exception.
                if (resCount == 0)
                {
                    result = ServletUpdateResult.AppNotExists;
                }
                else if (resCount == 1)
                {
                    result = ServletUpdateResult.Success;
                }
            }
            catch (SqlException ex)
            {
                //  DBエラー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level4, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.SetAppServletAddress, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                //  論理エラー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level4, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.SetAppServletAddress, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level16, SrvcTrace.TraceOutString());
            }

            // Returns OtherError, AppNotExists or Success. Database and other failures surface as
            // exceptions instead.
            return result;
        }

        /// <summary> 自動割当情報設定(自アプリの設定情報)
        /// 指定されたアプリケーションの自アプリ情報を更新する。※設定ファイルのフレームワーク対応
        /// <pre>
        /// [ メソッド・ロジック ]
        /// →引数として登録するアプリケーションのKey一覧と“自動割当情報ユニークID”を受け取る。
        ///   ・“自動割当情報ユニークID（SettingDataFileUniqueID）”を含めて呼び出された場合
        ///      自動割当情報ユニークIDがSettingDataFileのテーブルのIDに存在するか確認
        ///       → 存在しない場合は結果:2
        ///       → 存在する場合判断処理へ
        ///    ・判断処理
        ///       各アプリケーションの自アプリ情報を探す。
        ///       自アプリ情報の設定されているアプリを抜き出して一覧を作成する。
        ///     → その一覧が存在する場合
        ///          結果:3と共にその一覧を返して処理を抜ける。
        ///      → 一覧が空の場合
        ///         下記「更新処理」へ移る。
        ///   ・“自動割当情報ユニークID0（デフォルト０：登録削除変更無し）” or “自動割当情報ユニークID空”で呼び出された場合
        ///    下記の「更新処理」を行って処理を抜ける。
        ///  ■更新処理
        ///     　“自動割当情報ユニークID”に対応する アプリケーションKey一覧を更新
        ///       更新件数が0件の場合は結果:1
        /// </pre>
        /// </summary>
        /// <returns>        ・処理結果を以下の点で返却する。
        ///       ０：正常終了
        ///       １：更新されたアプリケーションが存在しない
        ///       ２：自動割当情報ユニークＩＤが指定されているが、
        ///         該当する自動割当情報ユニークＩＤが存在し無い
        ///       ３：自アプリ情報IDが指定されているが、エラーアプリケーションキーに
        ///         変更しようとしているキーの自アプリIDが設定されている
        ///  </returns>
        public SettingDataFileAddData SetAppSettingDataFile(List<long> i_appKeys, long i_settingDataFileKey)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level16, SrvcTrace.TraceInString());
            // OperationResult is set on every path that returns normally. ErrorAppKeyList is only
            // allocated when the conflict check below runs with at least one chunk.
            SettingDataFileAddData result = new SettingDataFileAddData();
            try
            {
                // Gates the update phase. It is cleared when the setting data file is missing or
                // when an application already has one.
                bool bUpdate = true;
                // A key of 0 skips both checks and goes straight to the update, with 0 as the
                // bound value.
                if (i_settingDataFileKey != 0)
                {
                    if (checkSettingDataFileIsInDB(i_settingDataFileKey))
                    {
                        // With an existing setting data file and no application keys, the conflict
                        // check is skipped and the update phase runs.
                        if (i_appKeys.Count > 0)
                        {
                            // Splits i_appKeys into chunks, each pairing a SQL fragment built with
                            // WHERE_APP_UNIQIDS with the parameters for that chunk's keys.
                            List<Utility.SqlStrAndParamList> ksp = Utility.GetSqlAndParamList(WHERE_APP_UNIQIDS, i_appKeys);
                            if (ksp != null && ksp.Count > 0)
                            {
                                result.ErrorAppKeyList = new List<long>();
                                foreach (Utility.SqlStrAndParamList x in ksp)
                                {
                                    if (x != null)
                                    {
                                        // The select for each chunk is SELECT_APP, then the
                                        // chunk's key condition, then
                                        // WHERE_APPLIST_HAVESETTINGDATAFILE.
                                        StringBuilder sqlStr = new StringBuilder(SELECT_APP + x.SqlStr + WHERE_APPLIST_HAVESETTINGDATAFILE);
                                        SqlParameter[] param = x.ParamList;

                                        List<Application> apps = this.appEnum(sqlStr.ToString(), param, false);
                                        if (apps != null && apps.Count > 0)
                                        {
                                            foreach (Application app in apps)
                                            {
                                                if (app != null)
                                                {
                                                    // Keys are gathered from every chunk before the
                                                    // decision below, so the caller receives all
                                                    // conflicting keys at once.
                                                    result.ErrorAppKeyList.Add(app.AppUniqueID);
                                                }
                                            }
                                        }
                                    }
                                }
                                // If any application is already assigned, nothing is updated. The
                                // caller gets AppHavedSettingDataFile together with the offending
                                // keys.
                                if (result.ErrorAppKeyList.Count > 0)
                                {
                                    result.OperationResult = SettingDataFileAddResult.AppHavedSettingDataFile;
                                    bUpdate = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The update phase is skipped entirely, and ErrorAppKeyList is left
                        // unassigned.
                        result.OperationResult = SettingDataFileAddResult.SettingDataFileNotExists;
                        bUpdate = false;
                    }
                }

                if (bUpdate)
                {
                    // The update opens its own connection and transaction. The existence and
                    // conflict queries above run before it.
                    using (SqlConnectionFacade con = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                    {
                        using (SqlTransaction tran = con.BeginTransaction())
                        {
                            try
                            {
                                int updatedRows = 0;
                                // The same key chunking is used, this time with an empty prefix.
                                // Each chunk's SqlStr goes to updateSettingDataFileInfo as its
                                // condition.
                                List<Utility.SqlStrAndParamList> ksp = Utility.GetSqlAndParamList(string.Empty, i_appKeys);
                                if (ksp != null && ksp.Count > 0)
                                {
                                    foreach (Utility.SqlStrAndParamList x in ksp)
                                    {
                                        if (x != null)
                                        {
                                            //" SettingDataFileUniqueID = @SettingDataFileUniqueID " 自動割当情報を追加
                                            SqlParameter[] tmpParam = { new SqlParameter("@SettingDataFileUniqueID", SqlDbType.BigInt) };
                                            tmpParam[0].Value = i_settingDataFileKey;
                                            x.AddParameter(tmpParam);
                                            // updatedRows accumulates the affected rows across all chunks.
                                            // All chunks share the one transaction.
                                            updatedRows += updateSettingDataFileInfo(tran, x.SqlStr, x.ParamList);
                                        }
                                    }
                                }
                                // Commits before the row count is evaluated. A run that changed
                                // nothing still commits.
                                tran.Commit();
                                // updatedRows is also 0 when GetSqlAndParamList returns null or no
                                // chunks, which also gives SelectedAppNoData.
                                if (updatedRows == 0)
                                {
                                    result.OperationResult = SettingDataFileAddResult.SelectedAppNoData;
                                }
                                else
                                {
                                    result.OperationResult = SettingDataFileAddResult.Success;
                                }
                            }
                            catch (Exception)
                            {
                                // Rolls back every chunk already updated, then rethrows so the
                                // outer catches wrap the exception.
                                tran.Rollback();
                                throw;
                            }
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                //  DBエラー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level4, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.SetAppSettingDataFile, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                //  論理エラー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level4, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.SetAppSettingDataFile, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level16, SrvcTrace.TraceOutString());
            }

            return result;
        }

        /// <summary> ネイティブアプリケーション一覧取得処理
        /// </summary>
        /// <param name="i_KeyList">ネイティブアプリケーションキーのリスト</param>
        /// <returns>ネイティブアプリケーションのリスト</returns>
        public List<NativeApplication> EnumNativeApplication(List<long> i_KeyList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level16, SrvcTrace.TraceInString());
            List<NativeApplication> nativeAppList = new List<NativeApplication>();
            try
            {
                // prms stays null for the unfiltered query used when the key list is empty.
                string sql = string.Empty;
                SqlParameter[] prms = null;
                //指定したListが空の場合、全てのネイティブアプリケーションを返却
                if (i_KeyList.Count == 0)
                {
                    sql = SELECT_NATIVEAPP;
                }
                else
                {
                    // Every key becomes its own parameter in a single statement. This method does
                    // not split the keys by SQLPARAM_LIMIT.
                    StringBuilder uids = new StringBuilder();
                    List<SqlParameter> prmList = new List<SqlParameter>();
                    int pos = 0;
                    foreach (long key in i_KeyList)
                    {
                        pos++;
                        uids.Append( "," + PRM_NATIVEAPP_UNIQUEID + pos.ToString() );
                        prmList.Add(new SqlParameter(PRM_NATIVEAPP_UNIQUEID + pos.ToString(), key));
                    }
                    prms = prmList.ToArray();
                    // Substring drops the leading comma before the names fill
                    // WHERE_NATIVEAPPUNIQUEID. For two keys, ",<prm>1,<prm>2" becomes
                    // "<prm>1,<prm>2", where <prm> is PRM_NATIVEAPP_UNIQUEID.
                    sql = SELECT_NATIVEAPP + String.Format(WHERE_NATIVEAPPUNIQUEID, uids.ToString().Substring(",".Length));
                }
                // The reader is disposed by using. convertToNativeApp maps the current row, so
                // results keep the order in which the query returns them.
                using (SqlDataReader res = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, sql, prms))
                {
                    while (res.Read())
                    {
                        nativeAppList.Add(convertToNativeApp(res));
                    }
                }
            }
            catch (SqlException ex)
            {
                //  DBエラー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level4, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.EnumNativeApplication, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                //  論理エラー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level16, SrvcTrace.ErrorString(ex));
                // A null i_KeyList fails on its Count access and is reported here as a general
                // error.
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.EnumNativeApplication, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level16, SrvcTrace.TraceOutString());
            }

            return nativeAppList;
        }

        /// <summary> ネイティブアプリケーション一覧取得処理(SP+FL アプリ用)
        /// </summary>
        /// <returns>ネイティブアプリケーションのリスト</returns>
        public List<NativeApplication> EnumNativeApplication_AppSelect()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level16, SrvcTrace.TraceInString());
            List<NativeApplication> nativeAppList = new List<NativeApplication>();
            try
            {
                // Runs the fixed SELECT_NATIVEAPP_APPSELECT query with no parameters and maps
                // every row through convertToNativeApp.
                using (SqlDataReader res = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, SELECT_NATIVEAPP_APPSELECT, null))
                {
                    while (res.Read())
                    {
                        nativeAppList.Add(convertToNativeApp(res));
                    }
                }
            }
            catch (SqlException ex)
            {
                //  DBエラー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level4, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.EnumNativeApplication_AppSelect, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                //  論理エラー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level16, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.EnumNativeApplication_AppSelect, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level16, SrvcTrace.TraceOutString());
            }

            return nativeAppList;
        }


        /// <summary> ネイティブアプリケーション一覧取得処理
        ///  アプリパッケージ名で検索
        /// </summary>
        /// <param name="i_AppPackageName">アプリパッケージ名</param>
        /// <returns>同一アプリケーションパッケージに含まれるネイティブアプリケーションのリスト</returns>
        public List<NativeApplication> EnumNativeApplication(String i_AppPackageName)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level16, SrvcTrace.TraceInString());
            List<NativeApplication> nativeAppList = new List<NativeApplication>();

            try
            {
                // ネイティブアプリ
                string sqlESApp = SELECT_NATIVEAPP_WHERE_APPPACKNAME;
                // The package name is bound as an NVarChar parameter rather than concatenated into
                // the SQL text.
                SqlParameter[] prmESApp =  new SqlParameter[] {
                    new SqlParameter("@AppPackageName", SqlDbType.NVarChar)
                 };
                prmESApp[0].Value = i_AppPackageName;

                using (SqlDataReader res = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, sqlESApp, prmESApp))
                {
                    while (res.Read())
                    {
                        nativeAppList.Add(convertToNativeApp(res));
                    }
                }
            }
            catch (SqlException ex)
            {
                //  DBエラー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level4, SrvcTrace.ErrorString(ex));
                // This overload shares the ApiCode of the key-list overload, so errors from either
                // report the same code.
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.EnumNativeApplication, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                //  論理エラー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level16, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.EnumNativeApplication, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Level16, SrvcTrace.TraceOutString());
            }

            return nativeAppList;
        }

        #endregion
    }
}
