/*
 * Writes license data to SQL Server for the device application management plugin, and reads back
 * the license IDs recorded as used by a device serial number. Each public write method opens a
 * connection and a transaction, then passes that transaction through private helpers so every
 * statement either commits together or is undone. The helpers never commit or catch errors
 * themselves; failures bubble up to the public method, which rolls back or disposes the
 * transaction and then traces, wraps or rethrows. Each method writes an entry and an exit trace
 * line. Stored-procedure parameter arrays are cached through SqlHelper and reused row by row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Selnevel.ManagementConsole.DbUtility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using System.Collections.Generic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// ライセンス情報データアクセスクラスです。
    /// </summary>
    public partial class ApplicationLicense : IApplicationLicense
    {
        #region IApplicationLicense メンバ
        /// <summary>
        /// Runs SELECT_LICUSED_LICID with the serial number and collects column 0 of each returned
        /// row. The result is an empty list, not null, when no row matches.
        /// </summary>
        public List<long> EnumUsedLicenseUniqueID(String i_serialNo)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());
            List<long> licenseDeviceInfo = new List<long>();
            try
            {
                // The serial number parameter is declared as NVarChar of length 36.
                SqlParameter[] prm = new SqlParameter[] { new SqlParameter(PRM_DEVSERIALNO, SqlDbType.NVarChar, 36) };
                prm[0].Value = i_serialNo;
                using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME,
                                                                  CommandType.Text,
                                                                  SELECT_LICUSED_LICID,
                                                                  prm))
                {
                    while (dr.Read())
                    {
                        // GetInt64 needs a non-null bigint in the first column. A NULL or a value
                        // of another type throws, and that exception reaches the general catch
                        // below rather than the SqlException catch.
                        long LicUniqID = dr.GetInt64(0);
                        licenseDeviceInfo.Add(LicUniqID);
                    }
                }
                // Returning from inside the try still runs the finally block, so the exit trace is
                // written on success as well as on failure.
                return licenseDeviceInfo;
            }
            catch (SqlException e)
            {
                // SqlException is caught before Exception, so database errors become
                // SrvcDataBaseException and anything else becomes SrvcGeneralException. The
                // original exception is kept as the inner exception in both cases.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TL_ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal,
                                                ApiCode.ApplicationLicense.EnumUsedLicenseUniqueID,
                                                ERR_MSG_DATABASE, e);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TL_ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal,
                                               ApiCode.ApplicationLicense.EnumUsedLicenseUniqueID,
                                               ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID,
                SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// アプリケーションライセンス情報の設定
        /// </summary>
        public void SetAppLicense(List<Model.ApplicationLicense> i_AppLicList)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // All of the steps below share one transaction. A failure at any step undoes the
            // license rows, the application rows and the counter changes together.
            try
            {
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    using (SqlTransaction tran = conn.BeginTransaction())
                    {
                        try
                        {
                            // transaction内の処理を行う
                            List<License> lisenseList = new List<License>();
                            
                            // For each incoming license, an existing unique ID is looked up and
                            // written back onto the caller's own object. This means the caller's
                            // list carries those IDs for the counter-removal chunks further down.
                            foreach (Model.ApplicationLicense lic in i_AppLicList)
                            {
                                long uniqueId = getExistsLicenseUniqueId(tran , lic);

                                lic.LicenseUniqueID = uniqueId;

                                lisenseList.Add(lic);
                            }

                            // Passing the list by ref lets setLicense hand back a different list.
                            // The code after this line reads whatever list setLicense leaves
                            // behind, not the one built above.
                            setLicense(tran, -1, ref lisenseList);

                            // 更新したライセンスのデータの共通部分をDTOから取り出す
                            List<Model.ApplicationLicense> applList = new List<Model.ApplicationLicense>();
                            // The cast back to Model.ApplicationLicense assumes every entry left
                            // by setLicense is that type. Any other License subtype throws
                            // InvalidCastException and rolls the transaction back.
                            foreach (License lic in lisenseList)
                            {
                                applList.Add((Model.ApplicationLicense)lic);
                            }

                            // Runs after setLicense, because the application-specific rows are
                            // keyed by the LicenseUniqueID each object holds at this point.
                            setAppLicense(tran, applList);

                            // Splits the caller's list into chunks of at most SQLPARAM_LIMIT. For
                            // example, with a limit of 100 and 250 licenses, 250 % 100 is 50, so
                            // commitCount is 3 and isDivided is false. With exactly 200 licenses,
                            // commitCount is 2 and isDivided stays true. With an empty list,
                            // commitCount is 0 and the loop never runs.
                            int commitCount = 0;
                            bool isDivided = true;
                            if (i_AppLicList.Count % SQLPARAM_LIMIT == 0)
                            {
                                commitCount = i_AppLicList.Count / SQLPARAM_LIMIT;
                            }
                            else
                            {
                                commitCount = (i_AppLicList.Count / SQLPARAM_LIMIT) + 1;
                                isDivided = false;
                            }
                            
                            // Every chunk except a short final one uses the full limit as its
                            // length.
                            int count = SQLPARAM_LIMIT;
                            List<Model.ApplicationLicense> tmpAppLicList = new List<Model.ApplicationLicense>();

                            for (int index = 0; index < commitCount; index++)
                            {
                                // 割り切れなかった場合は余った分のライセンスをtmpAppLicListの要素に含める
                                if (index >= commitCount - 1 && isDivided == false)
                                {
                                    count = i_AppLicList.Count % SQLPARAM_LIMIT;
                                }

                                tmpAppLicList = i_AppLicList.GetRange(index * SQLPARAM_LIMIT, count);

                                // removeLicenseCounter is only called for a chunk that actually
                                // contains licenses.
                                if (tmpAppLicList.Count != 0)
                                {
                                    removeLicenseCounter(tran, tmpAppLicList);
                                }
                            }

                            // Counters are set only after every removal chunk has run, and this
                            // step uses applList, the list returned by setLicense, rather than the
                            // caller's list.
                            setLicenseCounter(tran, applList);

                            // Commit is reached only if every step above succeeded.
                            tran.Commit();
                        }
                        catch (Exception)
                        {
                            // Rolls back the whole batch before rethrowing, so the outer catches
                            // see the original exception.
                            tran.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                // SrvcException is caught ahead of the general Exception clause. Service
                // exceptions therefore pass through unchanged instead of being wrapped a second
                // time as SrvcGeneralException.
                throw;
            }
            catch (SqlException e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TL_ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal,
                                                ApiCode.ApplicationLicense.SetLicense,
                                                ERR_MSG_DATABASE, e);
            }
            catch (Exception e)
            {

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TL_ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal,
                                               ApiCode.ApplicationLicense.SetLicense,
                                               ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID,
                SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// ライセンスに対応するシリアル番号の削除
        /// </summary>
        /// <param name="i_tran">トランザクション</param>
        /// <param name="i_licUniqueId">ライセンスID</param>
        private void removeDeviceSerialNo(SqlTransaction i_tran, long i_licUniqueId)
        {
            // Runs DELETE_SERIALNO for one license ID inside the caller's transaction. There is no
            // catch here, so an error propagates to the caller's rollback.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            string sql = DELETE_SERIALNO;
            SqlParameter[] delParm = new SqlParameter[] {
                    new SqlParameter("@LicenseUniqueID", SqlDbType.BigInt)
                    };
            delParm[0].Value = i_licUniqueId;
            Utility.ExecuteNonQuery(i_tran, CommandType.Text, sql, delParm);

            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
        }
        /// <summary>
        /// ライセンスに対応するシリアル番号の設定
        /// </summary>
        /// <param name="i_tran">トランザクション</param>
        /// <param name="i_lic">ライセンス</param>
        private void setDeviceSerialNo(SqlTransaction i_tran, License i_lic)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            string sql = INSERT_SERIALNO;
            // One parameter array serves the whole loop. The license ID is set once and only the
            // serial number changes per row. The serial parameter is declared as NVarChar with no
            // length given.
            SqlParameter[] insertParm = new SqlParameter[] {
                    new SqlParameter("@LicenseUniqueID", SqlDbType.BigInt),
                    new SqlParameter(PRM_DEVSERIALNO, SqlDbType.NVarChar)
                    };
            insertParm[0].Value = i_lic.LicenseUniqueID;
            // Executes one INSERT_SERIALNO statement per serial number. An empty
            // DeviceSerialNoList writes nothing.
            foreach (string serialno in i_lic.DeviceSerialNoList)
            {
                insertParm[1].Value = serialno;
                Utility.ExecuteNonQuery(i_tran, CommandType.Text, sql, insertParm);
            }

            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// ネイティブ機能の場合のライセンスを登録する
        /// </summary>
        /// <param name="i_NativeList">ネイティブ機能のオプションライセンス</param>
        public void SetNativeOptionLicense(List<NativeOptionLicense> i_NativeList)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // Follows the same transaction pattern as SetAppLicense. Common license data is
            // written first, then the native option rows, then the native application rows, and
            // all of it commits once at the end.
            try
            {
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    using (SqlTransaction tran = conn.BeginTransaction())
                    {
                        try
                        {
                            // transaction内の処理を行う
                            List<License> lisenseList = new List<License>();
                            // Native licenses are copied into a List<License> because setLicense
                            // takes a ref to the base-type list.
                            foreach (NativeOptionLicense lic in i_NativeList)
                            {                                    
                                lisenseList.Add(lic);
                            }

                            // As in SetAppLicense, the list may be replaced by setLicense. The
                            // cast loop below assumes every entry it returns is a
                            // NativeOptionLicense.
                            setLicense(tran, -1, ref lisenseList);

                            // 更新したライセンスのデータの共通部分をDTOから取り出す
                            List<NativeOptionLicense> nativeList = new List<NativeOptionLicense>();
                            foreach (License lic in lisenseList)
                            {
                                nativeList.Add((NativeOptionLicense)lic);
                            }

                            setNativeOptionLicense(tran, nativeList);

                            // DamNativeApplicationへ新規レコードを挿入する
                            setNativeApplication(tran, nativeList);
                            // Committing here covers both the option-license rows and the inserted
                            // native application rows.
                            tran.Commit();
                        }
                        catch (Exception)
                        {
                            tran.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (SqlException e)
            {
                // Unlike the other public methods here, this one traces the error and rethrows the
                // original exception without wrapping it in a service exception.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TL_ERROR, SrvcTrace.ErrorString(e));
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TL_ERROR, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID,
                SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// ネイティブ機能のオプションライセンスを登録する。
        /// </summary>
        /// <param name="i_tran">トランザクション</param> 
        /// <param name="i_nativeList">ネイティブ機能のオプションライセンス</param>
        private void setNativeOptionLicense(SqlTransaction i_tran, List<NativeOptionLicense> i_nativeList)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // The parameter array is looked up in SqlHelper's cache by procedure name and built
            // only on a cache miss. Later calls reuse the cached array, and this loop overwrites
            // its values row by row.
            SqlParameter[] spStoredProcPrms = SqlHelper.GetCachedParameters(SP_SET_NATIVE);
            if (spStoredProcPrms == null)
            {
                spStoredProcPrms = new SqlParameter[] {
                                            new SqlParameter("@LicenseUniqueID", SqlDbType.BigInt, 8),
                                            new SqlParameter(PRM_NATIVE_OPTIONLICID, SqlDbType.NVarChar, 40)};

                SqlHelper.CacheParameters(SP_SET_NATIVE, spStoredProcPrms);
            }
            foreach (NativeOptionLicense lic in i_nativeList)
            {
                spStoredProcPrms[0].Value = lic.LicenseUniqueID;
                // A null OptionLicenseID is sent as DBNull.Value, because a SqlParameter whose
                // Value is null does not pass SQL NULL to the procedure.
                if (lic.OptionLicenseID == null)
                {
                    spStoredProcPrms[1].Value = DBNull.Value;
                }
                else
                {
                    spStoredProcPrms[1].Value = lic.OptionLicenseID;
                }
                // The scalar result is converted to Int64 but not stored. A result that cannot be
                // converted, such as DBNull, throws and rolls back the caller's transaction.
                Convert.ToInt64(Utility.ExecuteScalar(i_tran, CommandType.StoredProcedure,
                                                      SP_SET_NATIVE, spStoredProcPrms));
            }
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// ネイティブ機能のオプションライセンスのOptionLicenseIDが
        /// アプリケーション番号に合致するがアプリケーション番号が登録されていない対応する
        /// NativeApplication表にアプリケーション番号を登録する。
        /// </summary>
        /// <param name="i_tran">トランザクション</param> 
        /// <param name="i_nativeList">ネイティブ機能のオプションライセンス</param>
        private void setNativeApplication(SqlTransaction i_tran, List<NativeOptionLicense> i_nativeList)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // Builds fresh parameters for every license and inserts one INSERT_NATIVEAPP row per
            // entry.
            foreach (NativeOptionLicense lic in i_nativeList)
            {
                SqlParameter[] cmdParms = new SqlParameter[2] {
                        new SqlParameter(PRM_LIC_APPLICATIONID, SqlDbType.NVarChar, 40),
                        new SqlParameter("@ApplicationName", SqlDbType.NVarChar, 160)
                        };

                cmdParms[0].Value = lic.ApplicationID;
                // The application name is filled with the IROPT_UNKNOWN constant; only the
                // application ID comes from the license object.
                cmdParms[1].Value = IROPT_UNKNOWN;

                Utility.ExecuteNonQuery(i_tran, CommandType.Text, INSERT_NATIVEAPP, cmdParms);
            }
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
        }
        /// <summary>
        /// アプリケーションライセンスを登録する。
        /// </summary>
        /// <param name="i_tran">トランザクション</param>
        /// <param name="i_appLicList">アプリケーションライセンス</param>
        private void setAppLicense(SqlTransaction i_tran, List<Model.ApplicationLicense> i_appLicList)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // Uses the same caching pattern as setNativeOptionLicense, with seven parameters that
            // match SP_SET_APPLICENSE by position. Indexes 0 to 6 below must stay in this
            // declaration order.
            SqlParameter[] spStoredProcPrms = SqlHelper.GetCachedParameters(SP_SET_APPLICENSE);
            if (spStoredProcPrms == null)
            {
                spStoredProcPrms = new SqlParameter[] {
                                        new SqlParameter("@LicenseUniqueID", SqlDbType.BigInt, 8),
                                        new SqlParameter(PRM_APPLIC_ISUSED, SqlDbType.Int, 1),
                                        new SqlParameter(PRM_APPLIC_EXPIRATIONDATE, SqlDbType.DateTime, 8),
                                        new SqlParameter(PRM_APPLIC_EXPIRATIONDATESPECIFIED, SqlDbType.Bit, 1),
                                        new SqlParameter(PRM_APPLIC_EXPIRESAFTER, SqlDbType.NVarChar, 64),
                                        new SqlParameter(PRM_APPLIC_ENCRYPTTYPE, SqlDbType.Int, 1),
                                        new SqlParameter(PRM_APPLIC_CONTRACTENDDATE, SqlDbType.DateTime, 8)
                                        };
                SqlHelper.CacheParameters(SP_SET_APPLICENSE, spStoredProcPrms);
            }
            foreach (Model.ApplicationLicense lic in i_appLicList)
            {
                spStoredProcPrms[0].Value = lic.LicenseUniqueID;
                spStoredProcPrms[1].Value = lic.IsUsed;
                // DateTime.MinValue marks a date that was never set, and it is stored as NULL.
                // This also keeps the value out of range for SQL datetime, whose earliest value is
                // in 1753.
                if (lic.ExpirationDate == DateTime.MinValue)
                {
                    spStoredProcPrms[2].Value = DBNull.Value;
                }
                else
                {
                    spStoredProcPrms[2].Value = lic.ExpirationDate;
                }
                spStoredProcPrms[3].Value = lic.ExpirationDateSpecified;
                // A null ExpiresAfter string becomes DBNull.Value for the same reason as the
                // nullable option ID above.
                if (lic.ExpiresAfter == null)
                {
                    spStoredProcPrms[4].Value = DBNull.Value;
                }
                else
                {
                    spStoredProcPrms[4].Value = lic.ExpiresAfter;
                }
                // The encryption type enum is sent as its underlying integer value.
                spStoredProcPrms[5].Value = (int)lic.EncryptType;

                // ContractEndDate uses the same MinValue-means-unset rule as ExpirationDate.
                if (lic.ContractEndDate == DateTime.MinValue)
                {
                    spStoredProcPrms[6].Value = DBNull.Value;
                }
                else
                {
                    spStoredProcPrms[6].Value = lic.ContractEndDate;
                }

                Convert.ToInt64(Utility.ExecuteScalar(i_tran, CommandType.StoredProcedure, SP_SET_APPLICENSE,
                                                      spStoredProcPrms));
            }
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// S1アップデートライセンスの更新日付の登録
        /// </summary>
        /// <param name="i_tran">トランザクション</param>
        /// <param name="i_appLicList">アプリケーションライセンス</param>
        private void updateS1UpdateLicense(SqlTransaction i_tran, List<Model.ApplicationLicense> i_appLicList)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());
            // For each license, runs MIGRATE_204_S1UPDATELICENSE inside the caller's transaction,
            // with a fresh parameter array per row.
            foreach (Model.ApplicationLicense lic in i_appLicList)
            {
                SqlParameter[] cmdPram = new SqlParameter[] {
                                            new SqlParameter("@LicenseUniqueID", SqlDbType.BigInt),
                                            new SqlParameter(PRM_APPLIC_CONTRACTENDDATE, SqlDbType.DateTime, 8)
                                            };
                // The ID parameter is filled from lic.Key, not from LicenseUniqueID as in the
                // other helpers.
                cmdPram[0].Value = lic.Key;
                // An unset ContractEndDate of DateTime.MinValue is written as NULL.
                if (lic.ContractEndDate == DateTime.MinValue)
                {
                    cmdPram[1].Value = DBNull.Value;
                }
                else
                {
                    cmdPram[1].Value = lic.ContractEndDate;
                }

                // This helper executes through SqlHelper.ExecuteNonQuery, while the other helpers
                // use Utility.ExecuteNonQuery.
                SqlHelper.ExecuteNonQuery(i_tran,
                                          CommandType.Text,
                                          MIGRATE_204_S1UPDATELICENSE,
                                          cmdPram);
            }
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
        }
        #endregion

        public void SetLicUsedInfo(string i_DeviceSerialNo, List<long> i_LicenseUniqIDs)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());
            try
            {
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    using (SqlTransaction tran = conn.BeginTransaction())
                    {
                        try
                        {
                            // With an empty ID list, nothing is written, but the transaction is
                            // still opened and committed.
                            if (i_LicenseUniqIDs.Count > 0)
                            {
                                // Records which licenses the device uses, then updates their
                                // IsUsed state within the same transaction, in that order.
                                setLicUsedInfo(tran, i_DeviceSerialNo, i_LicenseUniqIDs);
                                updateIsUsed(tran, i_LicenseUniqIDs, i_DeviceSerialNo);
                            }
                            tran.Commit();
                        }
                        catch (Exception)
                        {
                            // There is no explicit Rollback here. When the using block disposes
                            // the uncommitted SqlTransaction, ADO.NET rolls it back before the
                            // outer catch wraps the error.
                            throw;
                        }
                    }
                }
            }
            catch (SqlException e)
            {
                // As in EnumUsedLicenseUniqueID, SqlException becomes SrvcDataBaseException and
                // any other exception becomes SrvcGeneralException, tagged with the SetLicUsedInfo
                // API code.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TL_ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal,
                                                ApiCode.ApplicationLicense.SetLicUsedInfo,
                                                ERR_MSG_DATABASE, e);
            }
            catch (Exception e)
            {

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TL_ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal,
                                               ApiCode.ApplicationLicense.SetLicUsedInfo,
                                               ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID,
                SrvcTrace.TraceOutString());
            }
        }
    }
}
