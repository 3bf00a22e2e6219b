/*
 * Reads application license records from SQL Server into model objects. The public methods select
 * rows by a license filter, by a list of numeric unique IDs, or by a list of license ID strings.
 * Long key lists are cut into batches of at most SQLPARAM_LIMIT. Each batch becomes a numbered
 * parameter list placed into a query template, and the results of all batches are appended in
 * batch order. convertToAppLicense maps one reader row onto Model.ApplicationLicense. Every public
 * method traces entry and exit and rewraps SqlException as SrvcDataBaseException and any other
 * error as SrvcGeneralException, tagged with its ApiCode.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using System.Runtime.Serialization;

using Selnevel.ManagementConsole.DbUtility;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// ライセンス情報(ApplicationLicense)データクラス
    /// </summary>
    public partial class ApplicationLicense : IDAL.IApplicationLicense
    {
        #region 自プロセス内から呼ばれるメソッド

        #region Convert
        /// <summary>
        /// SqlDataReaderクラスから Licenseクラスへ変換する
        /// </summary>
        /// <param name="i_rdr">レコードセット</param>
        /// <param name="isGetCounter">counter取得フラグ</param>
        /// <returns>Licenseクラス</returns>
        private Model.ApplicationLicense convertToAppLicense(SqlDataReader i_rdr, bool isGetCounter)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.BEGIN_END, SrvcTrace.TraceInString());

            // Each column is read only when it is not NULL, so a NULL column leaves the property
            // at whatever value a new Model.ApplicationLicense starts with.
            Model.ApplicationLicense license = new Model.ApplicationLicense();

            // GetOrdinal throws IndexOutOfRangeException when the reader has no column of that
            // name. Any query whose rows pass through here must therefore select every column
            // named below, even when the value is NULL.
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("LicenseUniqueID")))
            {
                license.LicenseUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal("LicenseUniqueID"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LIC_LICENSEID)))
            {
                license.LicenseID = i_rdr.GetString(i_rdr.GetOrdinal(LIC_LICENSEID));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LIC_LICENSEFILEVERSION)))
            {
                license.LicenseFileVersion = i_rdr.GetString(i_rdr.GetOrdinal(LIC_LICENSEFILEVERSION));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LIC_LICENSENAME)))
            {
                license.LicenseName = i_rdr.GetString(i_rdr.GetOrdinal(LIC_LICENSENAME));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LIC_TYPE)))
            {
                // GetInt32 requires the column to come back as a SQL int; another numeric type
                // throws InvalidCastException instead of being converted.
                int iType = i_rdr.GetInt32(i_rdr.GetOrdinal(LIC_TYPE));
                // Enum.IsDefined drops integers that have no LicenseType member, so an unknown
                // stored code leaves Type at its default instead of holding an unnamed enum value.
                if (Enum.IsDefined(typeof(Common.Definition.LicenseType), iType))
                {
                    license.Type = (Common.Definition.LicenseType)iType;
                }
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ApplicationID")))
            {
                license.ApplicationID = i_rdr.GetString(i_rdr.GetOrdinal("ApplicationID"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ArchiveName")))
            {
                license.ArchiveName = i_rdr.GetString(i_rdr.GetOrdinal("ArchiveName"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ArchiveDate")))
            {
                license.ArchiveDate = i_rdr.GetDateTime(i_rdr.GetOrdinal("ArchiveDate"));
            }
            // 取得待遇項目名(ApplicationLicense追加項目)
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(APPLIC_ISUSED)))
            {
                int iIsUsed = i_rdr.GetInt32(i_rdr.GetOrdinal(APPLIC_ISUSED));
                // The same guard as for Type: an IsUsed code outside LicenseUsed is ignored and
                // the property keeps its default.
                if (Enum.IsDefined(typeof(Common.Definition.LicenseUsed), iIsUsed))
                {
                    license.IsUsed = (Common.Definition.LicenseUsed)iIsUsed;
                }
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ExpirationDate")))
            {
                license.ExpirationDate = i_rdr.GetDateTime(i_rdr.GetOrdinal("ExpirationDate"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(APPLIC_EXPIRATIONDATESPECIFIED)))
            {
                // GetBoolean expects a bit column; the flag tells whether ExpirationDate was set,
                // and the two columns are read independently.
                license.ExpirationDateSpecified = i_rdr.GetBoolean(i_rdr.GetOrdinal(APPLIC_EXPIRATIONDATESPECIFIED));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ExpiresAfter")))
            {
                license.ExpiresAfter = i_rdr.GetString(i_rdr.GetOrdinal("ExpiresAfter"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(APPLIC_ENCRYPTTYPE)))
            {
                int iEncryptType = i_rdr.GetInt32(i_rdr.GetOrdinal(APPLIC_ENCRYPTTYPE));
                // An encryption type code that LicenseEncryptType does not define leaves
                // EncryptType at its default.
                if (Enum.IsDefined(typeof(Common.Definition.LicenseEncryptType), iEncryptType))
                {
                    license.EncryptType = (Common.Definition.LicenseEncryptType)iEncryptType;
                }
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ContractEndDate")))
            {
                license.ContractEndDate = i_rdr.GetDateTime(i_rdr.GetOrdinal("ContractEndDate"));
            }

            // The counter columns are read only on request, so callers that pass true must use a
            // query that also returns the columns ConvertToLicenseCounterInfo reads.
            if (isGetCounter)
            {
                // カウンタ情報を取得
                license.CounterInfo = ConvertToLicenseCounterInfo(i_rdr);
            }

            // There is no try/finally here, so a failed column read skips this exit trace and the
            // exception goes to the caller.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.BEGIN_END, SrvcTrace.TraceOutString());

            return license;
        }
        #endregion

        #region EnumLicense
        /// <summary>
        /// 機能:[ライセンス情報]リストを返す。
        /// </summary>
        /// <param name="i_Filter">ライセンスフィルタ</param>
        /// <returns>Licenseクラスリスト</returns>
        /// <remarks>
        /// 機能:全て指定の場合は全件検索して返す
        /// </remarks>
        public List<Model.ApplicationLicense> EnumLicense(Model.Filter.LicenseFilter i_Filter)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.BEGIN_END, SrvcTrace.TraceInString());
            List<Model.ApplicationLicense> licenseList = new List<Model.ApplicationLicense>();
            try
            {
                // The work is done on a copy so that the batching below, which overwrites
                // LicenseUniqIDs, never changes the caller's filter.
                Model.Filter.LicenseFilter lcFilter = null;
                // 引数のコピー
                using (MemoryStream destStream = new MemoryStream())
                {
                    // A BinaryFormatter round trip through memory builds a new object graph, so
                    // lists inside the filter are new instances as well; LicenseFilter must be
                    // marked serializable or Serialize throws.
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    serializer.Serialize(destStream, i_Filter);
                    destStream.Position = 0;
                    lcFilter = (Model.Filter.LicenseFilter)serializer.Deserialize(destStream);
                }
                // Null ID lists are replaced with empty ones so the Count checks below and the
                // code behind enumLicenseMakingSQL see a list rather than null.
                if (lcFilter.LicenseUniqIDs == null)
                {
                    lcFilter.LicenseUniqIDs = new List<long>();
                }
                // The copy holds the same values as i_Filter, so testing the original here gives
                // the same result as testing the copy.
                if (i_Filter.ApplicationIDs == null)
                {
                    lcFilter.ApplicationIDs = new List<string>();
                }
                // ライセンスUniqIDが指定されていない時
                if (lcFilter.LicenseUniqIDs.Count == 0)
                {
                    // With no unique IDs, the whole filter goes to enumLicenseMakingSQL in a
                    // single call.
                    licenseList.AddRange(enumLicenseMakingSQL(lcFilter));
                }
                else
                {
                    // ライセンスUniqueIDが1500以上指定されていた時
                    List<long> UniqIDList = lcFilter.LicenseUniqIDs;
                    // fetchLoop is the ceiling of Count / SQLPARAM_LIMIT. For example, a limit of
                    // 1000 and 2500 IDs give 2 full batches plus 1 partial, so 3 loops; 2000 IDs
                    // give exactly 2.
                    int fetchLoop = 0;
                    if (UniqIDList.Count % SQLPARAM_LIMIT == 0)
                    {
                        fetchLoop = UniqIDList.Count / SQLPARAM_LIMIT;
                    }
                    else
                    {
                        fetchLoop = (UniqIDList.Count / SQLPARAM_LIMIT) + 1;
                    }
                    int fetchCount = SQLPARAM_LIMIT;
                    for (int i = 0; i < fetchLoop; i++)
                    {
                        // Only the last batch can be short. In the 2500-ID example, fetchCount
                        // becomes 500 on the third pass, and GetRange(2000, 500) stays inside the
                        // list.
                        if (i == fetchLoop - 1 && UniqIDList.Count % SQLPARAM_LIMIT != 0)
                        {
                            fetchCount = UniqIDList.Count % SQLPARAM_LIMIT;
                        }
                        // The same filter object is reused with only its ID list swapped, so every
                        // other filter criterion applies to each batch.
                        lcFilter.LicenseUniqIDs = UniqIDList.GetRange(i * SQLPARAM_LIMIT, fetchCount);
                        licenseList.AddRange(enumLicenseMakingSQL(lcFilter));
                    }
                }

            }
            catch (SqlException sqlE)
            {
                // The SqlException catch must stay above the general one. An exception thrown from
                // a catch block is not caught by its sibling catch, so the SrvcDataBaseException
                // reaches the caller unchanged.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(sqlE));
                throw new SrvcDataBaseException(Common.Definition.ModuleErrId.SqlServerDal,
                    ApiCode.ApplicationLicense.EnumLicense, ERR_MSG_DATABASE, sqlE);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(Common.Definition.ModuleErrId.SqlServerDal,
                                 ApiCode.ApplicationLicense.EnumLicense, ERR_GENERAL, e);
            }
            finally
            {
                // The exit trace runs on success and on failure alike.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.BEGIN_END, SrvcTrace.TraceOutString());
            }
            return licenseList;
        }

        /// <summary>
        /// 機能:[ライセンス情報]リストを返す。<br />
        /// 機能:キー指定の場合はキー指定で返す。
        /// </summary>
        /// <param name="i_Keys">条件</param>
        /// <returns>Licenseクラスリスト</returns>
        public List<Model.ApplicationLicense> EnumLicense(List<long> i_Keys)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.BEGIN_END, SrvcTrace.TraceInString());

            List<Model.ApplicationLicense> licenseList = new List<Model.ApplicationLicense>();

            try
            {
                string SQL = null;
                SqlParameter[] param = null;

                // An empty key list runs the base query with no WHERE fragment from this method,
                // so the rows are narrowed neither by key nor by license type.
                if (i_Keys.Count == 0)
                {
                    licenseList = enumLicense(SELECT_APPLICENSE, param, false);
                }
                else
                {
                    List<long> UniqIDList = new List<long>();
                    int fetchLoop = 0;
                    bool fetchFlag = true;
                    // fetchFlag records whether Count divides evenly by SQLPARAM_LIMIT; when it is
                    // false, the last pass shrinks fetchCount to the remainder.
                    if (i_Keys.Count % SQLPARAM_LIMIT == 0)
                    {
                        fetchLoop = i_Keys.Count / SQLPARAM_LIMIT;
                    }
                    else
                    {
                        fetchLoop = (i_Keys.Count / SQLPARAM_LIMIT) + 1;
                        fetchFlag = false;
                    }
                    int fetchCount = SQLPARAM_LIMIT;
                    for (int i = 0; i < fetchLoop; i++)
                    {
                        if (i == fetchLoop - 1 && fetchFlag == false)
                        {

                            fetchCount = i_Keys.Count % SQLPARAM_LIMIT;
                        }
                        // Batches are consecutive slices starting at i * SQLPARAM_LIMIT, so the
                        // results keep the order of i_Keys batch by batch.
                        UniqIDList = i_Keys.GetRange(i * SQLPARAM_LIMIT, fetchCount);
                        int iResultCount = 0;

                        // ライセンスユニークIDリスト 
                        StringBuilder sbUniqIDList = new StringBuilder();

                        // SQLパラメータ
                        List<SqlParameter> paramList = new List<SqlParameter>();

                        // Parameter numbering restarts at 1 in every batch, because each batch
                        // runs as its own command with its own parameter array.
                        foreach (long licUniqID in UniqIDList)
                        {
                            ++iResultCount;

                            // Three keys build
                            // ",@LicenseUniqueID1,@LicenseUniqueID2,@LicenseUniqueID3".
                            // Substring(1) below strips the leading comma. Only parameter names
                            // enter the SQL text; the key values are bound as SqlParameters.
                            sbUniqIDList.Append("," + "@LicenseUniqueID" + iResultCount.ToString());
                            paramList.Add(new SqlParameter("@LicenseUniqueID" + iResultCount.ToString(), licUniqID));
                        }

                        // パラメータリスト
                        param = paramList.ToArray();

                        // 実行するSQLを作成
                        SQL = SELECT_APPLICENSE + string.Format(WHERE_LIC_UNIQUEID_TYPE, sbUniqIDList.ToString().Substring(",".Length), (int)Common.Definition.LicenseType.Application);
                        // The template takes the name list as {0} and the integer of
                        // LicenseType.Application as {1}, so only Application licenses with those
                        // keys come back.
                        licenseList.AddRange(enumLicense(SQL, param, false));
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(sqlEx));
                throw new SrvcDataBaseException(Common.Definition.ModuleErrId.SqlServerDal,
                    ApiCode.ApplicationLicense.EnumLicense, ERR_MSG_DATABASE, sqlEx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(Common.Definition.ModuleErrId.SqlServerDal,
                                 ApiCode.ApplicationLicense.EnumLicense, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.BEGIN_END, SrvcTrace.TraceOutString());
            }
            return licenseList;
        }

        /// <summary>
        /// 機能:[ライセンス情報]リストを返す。<br />
        /// 機能:キー指定の場合はキー指定で返す。
        /// </summary>
        /// <param name="i_LicIdList">条件</param>
        /// <returns>Licenseクラスリスト</returns>
        public List<Model.License> EnumLicense(List<string> i_LicIdList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.BEGIN_END, SrvcTrace.TraceInString());

            List<Model.License> licenseList = new List<Model.License>();

            try
            {
                string SQL = null;
                SqlParameter[] param = null;

                List<string> licIDList = new List<string>();

                int fetchLoop = 0;
                bool fetchFlag = true;
                // An empty list gives fetchLoop 0, so the loop never runs and an empty list is
                // returned without touching the database.
                if (i_LicIdList.Count % SQLPARAM_LIMIT == 0)
                {
                    fetchLoop = i_LicIdList.Count / SQLPARAM_LIMIT;
                }
                else
                {
                    fetchLoop = (i_LicIdList.Count / SQLPARAM_LIMIT) + 1;
                    fetchFlag = false;
                }
                int fetchCount = SQLPARAM_LIMIT;
                for (int i = 0; i < fetchLoop; i++)
                {
                    if (i == fetchLoop - 1 && fetchFlag == false)
                    {
                        fetchCount = i_LicIdList.Count % SQLPARAM_LIMIT;
                    }
                    licIDList = i_LicIdList.GetRange(i * SQLPARAM_LIMIT, fetchCount);
                    int iResultCount = 0;

                    // ライセンスIDリスト 
                    StringBuilder sbLicIDList = new StringBuilder();

                    // SQLパラメータ
                    List<SqlParameter> paramList = new List<SqlParameter>();

                    foreach (string licid in licIDList)
                    {
                        ++iResultCount;

                        // Placeholders use the PRM_LIC_LICENSEID prefix plus a 1-based number per
                        // batch, for example the prefix followed by 1 and 2 for a two-ID batch.
                        sbLicIDList.Append("," + PRM_LIC_LICENSEID + iResultCount.ToString());
                        paramList.Add(new SqlParameter(PRM_LIC_LICENSEID + iResultCount.ToString(), licid));
                    }

                    // パラメータリスト
                    param = paramList.ToArray();

                    // 実行するSQLを作成
                    SQL = string.Format(SELECT_LICENSE_WHERE_LICENSEID, sbLicIDList.ToString().Substring(",".Length));

                    // SQL実行
                    using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, SQL, param))
                    {
                        // The instance created here is replaced by ConvertToLicenseInfo on every
                        // row, and each added item is a separate object.
                        Model.License license = new Model.License();
                        while (rdr.Read())
                        {
                            license = ConvertToLicenseInfo(rdr);
                            // Every row triggers one more lookup by its unique ID, run while this
                            // reader is still open, to fill the device serial numbers.
                            license.DeviceSerialNoList = getDeviceSerialNo(license.LicenseUniqueID);
                            licenseList.Add(license);
                        }
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(sqlEx));
                throw new SrvcDataBaseException(Common.Definition.ModuleErrId.SqlServerDal,
                    ApiCode.ApplicationLicense.EnumLicense, ERR_MSG_DATABASE, sqlEx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(Common.Definition.ModuleErrId.SqlServerDal,
                                 ApiCode.ApplicationLicense.EnumLicense, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.BEGIN_END, SrvcTrace.TraceOutString());
            }
            return licenseList;
        }

        /// <summary>
        /// 機能:[ライセンス情報]リストを返す。<br />
        /// 機能:キー指定の場合はキー指定で返す。
        /// </summary>
        /// <param name="i_LicIdList">条件</param>
        /// <returns>Licenseクラスリスト</returns>
        public List<Model.ApplicationLicense> EnumApplicationLicense(List<string> i_LicIdList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.BEGIN_END, SrvcTrace.TraceInString());

            List<Model.ApplicationLicense> licenseList = new List<Model.ApplicationLicense>();

            try
            {
                string SQL = null;
                SqlParameter[] param = null;

                // Unlike EnumLicense(List<string>), an empty ID list here returns every row of the
                // base query instead of an empty result.
                if (i_LicIdList.Count == 0)
                {
                    licenseList = enumLicense(SELECT_APPLICENSE, param, false);
                }
                else
                {
                    List<string> licIDList = new List<string>();

                    int fetchLoop = 0;
                    bool fetchFlag = true;
                    if (i_LicIdList.Count % SQLPARAM_LIMIT == 0)
                    {
                        fetchLoop = i_LicIdList.Count / SQLPARAM_LIMIT;
                    }
                    else
                    {
                        fetchLoop = (i_LicIdList.Count / SQLPARAM_LIMIT) + 1;
                        fetchFlag = false;
                    }
                    int fetchCount = SQLPARAM_LIMIT;
                    for (int i = 0; i < fetchLoop; i++)
                    {
                        if (i == fetchLoop - 1 && fetchFlag == false)
                        {
                            fetchCount = i_LicIdList.Count % SQLPARAM_LIMIT;
                        }
                        licIDList = i_LicIdList.GetRange(i * SQLPARAM_LIMIT, fetchCount);
                        int iResultCount = 0;

                        // ライセンスIDリスト 
                        StringBuilder sbLicIDList = new StringBuilder();

                        // SQLパラメータ
                        List<SqlParameter> paramList = new List<SqlParameter>();

                        foreach (string licid in licIDList)
                        {
                            ++iResultCount;

                            sbLicIDList.Append("," + PRM_LIC_LICENSEID + iResultCount.ToString());
                            paramList.Add(new SqlParameter(PRM_LIC_LICENSEID + iResultCount.ToString(), licid));
                        }

                        // パラメータリスト
                        param = paramList.ToArray();

                        // 実行するSQLを作成
                        SQL = SELECT_APPLICENSE + string.Format(WHERE_LIC_LICENSEID_TYPE, sbLicIDList.ToString().Substring(",".Length), (int)Common.Definition.LicenseType.Application);
                        // This template filters by license ID and by LicenseType.Application, so
                        // IDs that belong to other license types are left out of the result.
                        licenseList.AddRange(enumLicense(SQL, param, false));
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(sqlEx));
                // Errors here carry the EnumApplicationLicense API code, unlike the three
                // EnumLicense overloads, which all share the EnumLicense code.
                throw new SrvcDataBaseException(Common.Definition.ModuleErrId.SqlServerDal,
                    ApiCode.ApplicationLicense.EnumApplicationLicense, ERR_MSG_DATABASE, sqlEx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(Common.Definition.ModuleErrId.SqlServerDal,
                                 ApiCode.ApplicationLicense.EnumApplicationLicense, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.BEGIN_END, SrvcTrace.TraceOutString());
            }
            return licenseList;
        }
        #endregion
        #endregion

        #region EnumLicUsedInfo
        /// <summary>
        /// 機能:[ライセンス使用デバイス情報]リストを返す。
        /// </summary>
        /// <param name="i_LicenseUniqID">ライセンスUniqID</param>
        /// <returns>デバイスシリアルNoリスト</returns>
        public List<string> EnumLicUsedInfo(long i_LicenseUniqID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.BEGIN_END, SrvcTrace.TraceInString());

            List<string> deviceSerialNoList = null;

            try
            {
                // Set SQL
                string SQL = SELECT_LIC_USED;

                // Set SqlParameters
                SqlParameter[] param ={
					new SqlParameter("@LicenseUniqueID", SqlDbType.BigInt)};

                // The ID is bound as BigInt to match the long key. A query that finds nothing
                // still returns whatever list enumLicUsedInfo builds.
                param[0].Value = i_LicenseUniqID;

                //デバイスシリアルNoリストを取得し返す
                deviceSerialNoList = enumLicUsedInfo(SQL, param);
            }
            catch (SqlException sqlEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(sqlEx));
                throw new SrvcDataBaseException(Common.Definition.ModuleErrId.SqlServerDal,
                    ApiCode.ApplicationLicense.EnumLicUsedInfo, ERR_MSG_DATABASE, sqlEx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(Common.Definition.ModuleErrId.SqlServerDal,
                                 ApiCode.ApplicationLicense.EnumLicUsedInfo, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.BEGIN_END, SrvcTrace.TraceOutString());
            }
            // The return is reached only after a successful assignment in the try block, because
            // every failure path throws.
            return deviceSerialNoList;
        }
        #endregion
    }
}
