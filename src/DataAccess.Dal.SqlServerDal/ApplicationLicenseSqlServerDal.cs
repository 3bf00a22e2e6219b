/*
 * Performs the SQL Server side of application-license data access: deleting licenses, marking a
 * license as used, checking which license IDs exist or are still referenced, migration updates and
 * listings, and loading one license package with its option license. Every public method writes an
 * entry trace and, in a finally block, an exit trace. Each one converts a SqlException into
 * SrvcDataBaseException and any other exception into SrvcGeneralException, tagged with that
 * method's own ApiCode. Key lists are bound as numbered @UID parameters, joined with commas and
 * spliced into the SQL text. The write operations open one connection and one transaction, pass
 * the transaction to private helpers, and commit only after every helper call has succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.DbUtility;
using ModuleErrId = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId;
using ApiCode = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode;
using ApplicationLicenseModel = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.ApplicationLicense;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// DALクラス_アプリケーションライセンステーブル操作
    /// </summary>
    public partial class ApplicationLicense : IApplicationLicense
    {
        /// <summary>
        /// アプリケーションライセンステーブル削除
        /// </summary>
        ///
        /// <param name="i_keys">
        /// ライセンスキー(DamApplicationLicense.LicenseUniqueID)リスト
        /// </param>
        ///
        /// <exception cref="Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException" />
        public void RemoveLicense(List<long> i_keys)
        {
            // The matching exit trace is written in the finally block, so entry and exit are both
            // logged whether the delete succeeds or throws.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());
            
            // strMakers collects the comma-prefixed placeholder list and sqlParams the matching
            // values for the current batch. All three of these variables are reset together after
            // each flush, so placeholder names restart at @UID1 in every batch.
            StringBuilder strMakers = new StringBuilder();
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            int keyCount = 0;
          
            try
            {
                // One connection and one transaction cover every batch, so a failure in any later
                // batch also undoes the deletions made by earlier batches.
                using (SqlConnectionFacade sqlConnection = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    using (SqlTransaction sqlTransac = sqlConnection.BeginTransaction())
                    {
                        try
                        {
                            // A null i_keys throws NullReferenceException here. It is rolled back
                            // and rethrown below and finally surfaces as SrvcGeneralException.
                            foreach (long key in i_keys)
                            {
                                keyCount++;
                                // The placeholder and the parameter share the same numbered name.
                                // For keys 10 and 20 the builder holds ",@UID1,@UID2", and
                                // Substring(",".Length) later strips the leading comma to give
                                // "@UID1,@UID2".
                                strMakers.Append(",@UID" + keyCount.ToString());
                                sqlParams.Add(new SqlParameter("@UID" + keyCount.ToString(), key));
                                
                                //SQLインジェクション脆弱性回避ため、条件指定を分割する
                                if (keyCount >= SQLPARAM_LIMIT)
                                {
                                    // A batch is flushed as soon as it reaches SQLPARAM_LIMIT
                                    // keys. With a limit of 1500 and 3200 keys, this sends 1500,
                                    // then 1500, and the remaining 200 go out after the loop.
                                    removeLicense(sqlTransac, strMakers.ToString().Substring(",".Length), sqlParams.ToArray());
                                    // Clearing the builder, the parameters and the counter
                                    // together keeps the next batch's placeholder names in step
                                    // with its own parameter array.
                                    strMakers.Remove(0, strMakers.Length);
                                    sqlParams.Clear();
                                    keyCount = 0;
                                }
                            }
                            // The remainder is sent only if keys are left over. When the count is
                            // an exact multiple of the limit, or the list is empty, no empty
                            // placeholder list is ever formatted. An empty list simply commits a
                            // transaction that did nothing.
                            if (keyCount > 0)
                            {
                                removeLicense(sqlTransac, strMakers.ToString().Substring(",".Length), sqlParams.ToArray());
                                strMakers.Remove(0, strMakers.Length);
                                sqlParams.Clear();
                            }
                            // The commit comes only after the final batch, so callers see either
                            // all requested rows removed or none.
                            sqlTransac.Commit();
                        }
                        catch (Exception)
                        {
                            // The transaction is rolled back before the exception is rethrown
                            // unchanged, so the outer catches can classify it as a database or
                            // general error.
                            sqlTransac.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (SqlException sqlexp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERR, SrvcTrace.ErrorString(sqlexp));
                // A SqlException from opening the connection, from any batch or from the commit is
                // wrapped with the RemoveLicense API code; all other exceptions are wrapped as
                // SrvcGeneralException below.
                throw new SrvcDataBaseException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.ApplicationLicense.RemoveLicense,
                            ERR_MSG_DATABASE,
                            sqlexp);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.ApplicationLicense.RemoveLicense,
                            ERR_GENERAL,
                            e);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// アプリケーションライセンステーブル使用有設定
        /// </summary>
        ///
        /// <param name="i_LicenseUniqID">
        /// 内部ライセンスSeqNo(DamLicense.LicenseUniqueID)
        /// </param>
        /// <param name="i_IsUsed">
        /// 使用の有無
        /// </param>
        ///
        /// <exception cref="Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException" />
        public void SetUsedLicense(long i_LicenseUniqID, LicenseUsed i_IsUsed)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            try
            {
                // null is passed as the transaction, so the update is not enlisted in any
                // transaction opened here, and this method itself commits nothing.
                setUsedLicense(null, i_LicenseUniqID, i_IsUsed);
            }
            catch (SqlException sqlexp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERR, SrvcTrace.ErrorString(sqlexp));
                // Only the exception type and API code differ between the two catches. The
                // original exception is kept as the inner exception so its details stay available
                // to callers.
                throw new SrvcDataBaseException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.ApplicationLicense.SetUsedLicense,
                            ERR_MSG_DATABASE,
                            sqlexp);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.ApplicationLicense.SetUsedLicense,
                            ERR_GENERAL,
                            e);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 指定されたライセンスIDがDBに存在するか
        /// </summary>
        ///
        /// <param name="i_licenseIDs">ライセンスID一覧</param>
        ///
        /// <exception>
        /// Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException
        /// </exception>
        public List<string> ExistLicense(List<string> i_licenseIDs)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());
            // The list is created before the try block so the same instance is returned both on
            // the early empty-input path and after the query.
            List<string> returnVal = new List<string>();
            try
            {
                string strSql = null;
                List<SqlParameter> sqlParams = new List<SqlParameter>();
                StringBuilder strMakers = new StringBuilder();
                int keyCount = 0;

                // Unlike RemoveLicense, every ID goes into a single statement with no batching, so
                // the size of the caller's list directly sets the number of SQL parameters.
                foreach (string licenseID in i_licenseIDs)
                {
                    keyCount++;
                    //1500条件以内
                    strMakers.Append(",@UID" + keyCount.ToString());
                    // Each ID is bound as a typed NVarChar parameter of size 64 rather than
                    // concatenated into the SQL text.
                    SqlParameter sqlParam = new SqlParameter("@UID" + keyCount.ToString(), SqlDbType.NVarChar,64);
                    sqlParam.Value = licenseID;
                    sqlParams.Add(sqlParam);
                }
                // An empty input list returns an empty result without opening a connection or
                // running any query.
                if (keyCount <= 0)
                {
                    SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
                    return returnVal;
                }
                // SELECT_LIC2 is a format string whose placeholder receives the comma-separated
                // parameter names, with the leading comma removed.
                strSql = string.Format(SELECT_LIC2, strMakers.ToString().Substring(",".Length));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_DETAIL, MSG_EXECUTEREADER);
                using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME,
                    CommandType.Text,
                    strSql,
                    sqlParams.ToArray()))
                {
                    while (reader.Read())
                    {
                        // Rows whose LIC_LICENSEID column is NULL are skipped. The result
                        // therefore holds only the IDs the database reported, and requested IDs
                        // that are absent from the table simply do not appear.
                        if (!reader.IsDBNull(reader.GetOrdinal(LIC_LICENSEID)))
                        {
                            returnVal.Add(reader.GetString(reader.GetOrdinal(LIC_LICENSEID)));
                        }
                    }
                }
                sqlParams.Clear();
            }
            catch (SqlException sqlexp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERR, SrvcTrace.ErrorString(sqlexp));
                throw new SrvcDataBaseException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.ApplicationLicense.ExistLicense,
                            ERR_MSG_DATABASE,
                            sqlexp);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.ApplicationLicense.ExistLicense,
                            ERR_GENERAL,
                            e);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }
            return returnVal;
        }

        /// <summary>
        /// ライセンスが他ライセンスで参照されていないかを確認する
        /// </summary>
        ///
        /// <param name="i_keys">ライセンスキーリスト</param>
        ///
        /// <returns>
        /// 参照されているライセンスキーリスト
        /// </returns>
        ///
        /// <exception>
        /// Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException
        /// </exception>
        public List<long> CheckLicenses(List<long> i_keys)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // The result starts empty. It is returned as-is for an empty key list, and otherwise
            // it gathers the referenced keys from every chunk.
            List<long> returnVal = new List<long>();
            try
            {
                // An empty key list returns at once; the finally block still writes the exit
                // trace. A null list throws here and is reported as SrvcGeneralException.
                if (i_keys.Count == 0)
                {
                    return returnVal;
                }
                List<long> tempKeys = new List<long>();
                int quotient = 0;
                bool isDevideEvently = true;
                //IN条件1500件以上場合、分割する
                if (i_keys.Count % SQLPARAM_LIMIT == 0)
                {
                    quotient = i_keys.Count / SQLPARAM_LIMIT;
                }
                else
                {
                    quotient = i_keys.Count / SQLPARAM_LIMIT + 1;
                    isDevideEvently = false;

                }
                int keyCountPerSql = SQLPARAM_LIMIT;
                for (int i = 0; i < quotient; i++)
                {
                    // Only the last chunk is shortened, and only when the count is not a multiple
                    // of the limit. For 3200 keys, chunk index 2 uses keyCountPerSql = 200.
                    if (i == quotient - 1 && !isDevideEvently)
                    {
                        keyCountPerSql = i_keys.Count % SQLPARAM_LIMIT;

                    }
                    // The chunks start at i * SQLPARAM_LIMIT. For 3200 keys the ranges are
                    // (0,1500), (1500,1500) and (3000,200), which cover every key exactly once.
                    tempKeys = i_keys.GetRange(i * SQLPARAM_LIMIT, keyCountPerSql);
                    if (tempKeys.Count != 0)
                    {
                        // Each chunk is checked by its own checkLicenses call, and the referenced
                        // keys are appended in chunk order.
                        returnVal.AddRange(checkLicenses(tempKeys));
                    }
                }
            }
            catch (SqlException sqlexp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERR, SrvcTrace.ErrorString(sqlexp));
                throw new SrvcDataBaseException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.ApplicationLicense.CheckLicenses,
                            ERR_MSG_DATABASE,
                            sqlexp);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.ApplicationLicense.CheckLicenses,
                            ERR_GENERAL,
                            e);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }
            return returnVal;
        }

        /// <summary>
        /// アプリケーションライセンステーブル"ExpireDate"更新（Migration用)
        /// </summary>
        ///
        /// <param name="i_AppLicList">更新アプリケーションライセンスリスト</param>
        public void MigerateUpdateAppLicense(List<ApplicationLicenseModel> i_AppLicList)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            try
            {
                // A connection and transaction are opened even for an empty list. In that case
                // neither the helper nor the commit runs, and the transaction is disposed without
                // having changed anything.
                using (SqlConnectionFacade sqlConnection = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    using (SqlTransaction sqlTransac = sqlConnection.BeginTransaction())
                    {
                        try
                        {
                            if (i_AppLicList != null && i_AppLicList.Count > 0)
                            {
                                // The whole list is handed to setAppLicense inside the single
                                // transaction, so a failure on any entry rolls back every
                                // ExpireDate update in the call.
                                setAppLicense(sqlTransac, i_AppLicList);
                                sqlTransac.Commit();
                            }
                        }
                        catch (Exception)
                        {
                            // The rollback happens before the exception leaves the using blocks.
                            // The rethrow keeps the original exception type so the outer catches
                            // can choose the wrapping.
                            sqlTransac.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                // Any SrvcException raised inside the block passes through with its own module and
                // API codes, instead of being wrapped again by the general catch below.
                throw;
            }
            catch (SqlException sqlexp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERR, SrvcTrace.ErrorString(sqlexp));
                throw new SrvcDataBaseException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.ApplicationLicense.MigerateUpdateAppLicense,
                            ERR_MSG_DATABASE,
                            sqlexp);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.ApplicationLicense.MigerateUpdateAppLicense,
                            ERR_GENERAL,
                            e);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// アプリケーションライセンステーブル"S1UPDATE"更新（Migration用)
        /// </summary>
        ///
        /// <param name="i_s1UpdateLicList">更新アプリケーションライセンスリスト</param>
        public void MigrateS1UpdateLicense(List<ApplicationLicenseModel> i_s1UpdateLicList)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            try
            {
                using (SqlConnectionFacade sqlConnection = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    using (SqlTransaction sqlTransac = sqlConnection.BeginTransaction())
                    {
                        try
                        {
                            // Same pattern as MigerateUpdateAppLicense: there is no database work
                            // and no commit unless the list is non-null and non-empty.
                            if (i_s1UpdateLicList != null && i_s1UpdateLicList.Count > 0)
                            {
                                // All S1UPDATE changes in the list share one transaction, so they
                                // are committed together or rolled back together.
                                updateS1UpdateLicense(sqlTransac, i_s1UpdateLicList);
                                sqlTransac.Commit();
                            }
                        }
                        catch (Exception)
                        {
                            sqlTransac.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                // Exceptions that are already of type SrvcException keep their codes; only
                // SqlException and other exceptions are wrapped below.
                throw;
            }
            catch (SqlException sqlexp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERR, SrvcTrace.ErrorString(sqlexp));
                throw new SrvcDataBaseException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.ApplicationLicense.MigrateS1UpdateLicense,
                            ERR_MSG_DATABASE,
                            sqlexp);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.ApplicationLicense.MigrateS1UpdateLicense,
                            ERR_GENERAL,
                            e);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// S1ライセンスを列挙する（Migration用)
        /// </summary>
        ///
        /// <returns>アプリケーションライセンスリスト</returns>
        public List<ApplicationLicenseModel> MigrateEnumS1UpdateLicenseIds()
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            List<ApplicationLicenseModel> returnVal = new List<ApplicationLicenseModel>();

            try
            {
                // The migration query is run with no parameters, and every row it returns becomes
                // one model.
                using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME,
                    CommandType.Text,
                    MIGRATE_204_ENUM_S1UPDATELICENSE))
                {
                    while (reader.Read())
                    {
                        ApplicationLicenseModel lic = new ApplicationLicenseModel();
                        // Only LicenseUniqueID and ArchiveName are filled in; all other model
                        // properties keep their defaults. GetInt64 and GetString throw on a type
                        // mismatch or a NULL value, and that error ends up as
                        // SrvcGeneralException.
                        lic.LicenseUniqueID = reader.GetInt64(reader.GetOrdinal("LicenseUniqueID"));
                        lic.ArchiveName = reader.GetString(reader.GetOrdinal("ArchiveName"));
                        returnVal.Add(lic);
                    }
                }
            }
            catch (SqlException sqlexp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERR, SrvcTrace.ErrorString(sqlexp));
                throw new SrvcDataBaseException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.ApplicationLicense.MigrateEnumS1UpdateLicenseIds,
                            ERR_MSG_DATABASE,
                            sqlexp);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.ApplicationLicense.MigrateEnumS1UpdateLicenseIds,
                            ERR_GENERAL,
                            e);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }
            return returnVal;
        }

        /// <summary>
        /// ライセンスパッケージを列挙する
        /// </summary>
        ///
        /// <param name="i_keys">ライセンスキー一覧（nullまたは未入力の場合すべて検索）</param>
        ///
        /// <returns>
        /// ライセンスパッケージリスト
        /// </returns>
        public List<LicensePackage> EnumLicensePackage(List<long> i_keys)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            List<LicensePackage> returnVal = new List<LicensePackage>();

            try
            {
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }
            return returnVal;
        }

        /// <summary>
        /// ライセンスパッケージを取得する
        /// </summary>
        ///
        /// <param name="i_key">ライセンスパッケージキー</param>
        ///
        /// <returns>
        /// ライセンスパッケージ
        /// </returns>
        ///
        /// <exception>
        /// Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException
        /// </exception>
        public LicensePackage GetLicensePackage(long i_key)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // returnVal stays null when no row matches, so callers receive null rather than an
            // empty package.
            LicensePackage returnVal = null;
            NativeOptionLicense licTemp = null;

            try
            {
                // Both joins are inner joins, so a package is found only if it has a DamLicense
                // row that itself has a DamNativeOptionLicense row. Package ID -1 is never
                // returned, even when it is requested directly. Expr2 and Expr3 alias the
                // license's ArchiveName and ArchiveDate so they do not collide with the package
                // columns of the same names.
                string query = "SELECT DamLicensePackage.LicensePackageUniqueID, DamLicensePackage.PackageFileID"
                    + ", DamLicensePackage.PackageUrl, DamLicensePackage.PackageFileName, DamLicensePackage.PackageType"
                    + ", DamLicensePackage.OrderType, DamLicensePackage.OrderVersion, DamLicensePackage.ArchiveName"
                    + ", DamLicensePackage.ArchiveDate, DamLicensePackage.AppPackageName, DamLicensePackage.EncryptionID"
                    + ", DamLicense.Type, DamLicense.LicenseID, DamLicense.LicenseName, DamLicense.ApplicationID"
                    + ", DamLicense.LicenseFileVersion, DamLicense.ArchiveName AS Expr2, DamLicense.ArchiveDate AS Expr3"
                    + ", DamNativeOptionLicense.OptionLicenseID, DamLicense.LicenseUniqueID"
                    + " FROM DamLicensePackage"
                    + " INNER JOIN DamLicense ON DamLicensePackage.LicensePackageUniqueID = DamLicense.LicensePackageUniqueID"
                    + " INNER JOIN DamNativeOptionLicense ON DamLicense.LicenseUniqueID = DamNativeOptionLicense.LicenseUniqueID"
                    + " WHERE (DamLicensePackage.LicensePackageUniqueID <> -1) "
                    + " AND (DamLicensePackage.LicensePackageUniqueID = @LicensePackageUniqueID)";

                SqlParameter[] parameters = new SqlParameter[1];
                // The package key is bound as a BigInt parameter, so i_key never becomes part of
                // the SQL text.
                parameters[0] = new SqlParameter("LicensePackageUniqueID", SqlDbType.BigInt, 8);
                parameters[0].Value = i_key;

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_DETAIL, MSG_EXECUTEREADER);
                using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME,
                    CommandType.Text,
                    query,
                    parameters))
                {
                    while (reader.Read())
                    {
                        // The code expects one row per package. Each row builds a fresh package
                        // with convertToLicPackage and adds that row's native option license to
                        // the package's LicenseList.
                        returnVal = convertToLicPackage(reader);
                        licTemp = convertToNativeOption(reader);//ライセンスは一つだけ
                        returnVal.LicenseList.Add(licTemp);//ライセンスは一つだけ
                    }
                }
            }
            catch (SqlException sqlexp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERR, SrvcTrace.ErrorString(sqlexp));
                throw new SrvcDataBaseException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.ApplicationLicense.GetLicensePackage,
                            ERR_MSG_DATABASE,
                            sqlexp);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.ApplicationLicense.GetLicensePackage,
                            ERR_GENERAL,
                            e);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }
            // The result is either null, when nothing matched, or the package built from the rows
            // that were read.
            return returnVal;
        }
    }
}
