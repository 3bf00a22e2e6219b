/*
 * Saves applications and their EULA text to SQL Server inside the caller's transaction, and reads
 * license, native option and package rows back into model objects. setApplication sends each
 * application to a stored procedure and writes the returned key back onto the object. It then
 * calls removeEula and setEula, which inserts one link row per culture and hands each to
 * setEulaData to store the text in 4000-character chunks. The check methods turn key lists into
 * comma-separated parameter lists and query through SqlHelper's named connection rather than the
 * transaction. enumLicense attaches device serial numbers to each row it converts, and the convert
 * methods copy non-null columns and ignore undefined enum values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
using Selnevel.ManagementConsole.DbUtility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// ApplicationLicense data access class.
    /// </summary>
    public partial class ApplicationLicense : IApplicationLicense
    { 
        ///<summary>
        ///Set Application.
        ///</summary>
        /// <param name="i_tran">Transaction.</param>
        /// <param name="i_appList">Application</param>
        /// <param name="i_pkKey">Key Ring Configuration PK.</param>
        private void setApplication(SqlTransaction i_tran, List<Application> i_appList, long i_pkKey)
        {
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceInString());
            // The array is built once and reused for every application, with only the values
            // changing per pass. The IDX_APP_ENCRYPTIONID, IDX_APP_SETTINGDATAFILEUNIQUEID and
            // IDX_APP_SERVLETURL constants must match the positions of their parameters here.
            // @AppLimit gets its value once from DamSetting.GetApplicationLimit() and is sent
            // unchanged with every application.
            SqlParameter[] sqlprms = new SqlParameter[]
            {
                new SqlParameter("@AppUniqueID",SqlDbType.BigInt),
                new SqlParameter(PRM_LIC_APPLICATIONID,SqlDbType.NVarChar,40),
                new SqlParameter("@AppVersion",SqlDbType.NVarChar,20),
                new SqlParameter("@AppName",SqlDbType.NVarChar,160),
                new SqlParameter("@AppType",SqlDbType.Int),
                new SqlParameter("@AppDesc",SqlDbType.NVarChar,64),
                new SqlParameter("@AppDocURL",SqlDbType.NVarChar,256),
                new SqlParameter("@LicenseReqd",SqlDbType.Bit),
                new SqlParameter("@Manufactuerer",SqlDbType.NVarChar,64),
                new SqlParameter("@ContactAddr",SqlDbType.NVarChar,256),
                new SqlParameter("@Copyright",SqlDbType.NVarChar,64),
                new SqlParameter("@DevSpecIDs",SqlDbType.NVarChar,LENGTH_APP_DEVSPECIDS),
                new SqlParameter("@ArchiveName",SqlDbType.VarChar,128),
                new SqlParameter("@ArchiveDate",SqlDbType.DateTime),
                new SqlParameter("@ApplicationUrl",SqlDbType.NVarChar,2100),
                new SqlParameter(PRM_LICPACK_ENCRYPTIONID,SqlDbType.Int),
                new SqlParameter("@SettingDataFileUniqueID",SqlDbType.BigInt),
                new SqlParameter("@ServletURL",SqlDbType.NVarChar),
                new SqlParameter("@AppLimit", DamSetting.GetApplicationLimit())                
            };

            // Applications are written in list order; an over-limit result throws and stops the
            // loop, so later entries are not sent.
            foreach (Application a in i_appList)
            {
                // The value sent here is only the input; the procedure's scalar result replaces it
                // on the object after the call.
                sqlprms[0].Value = a.AppUniqueID;
                sqlprms[1].Value = a.ApplicationID;
                sqlprms[2].Value = a.AppVersion;
                sqlprms[3].Value = a.AppName;
                sqlprms[4].Value = (int)a.AppType;
                // Optional strings are mapped to DBNull.Value because a parameter whose Value is
                // null is not sent at all, rather than being sent as SQL NULL.
                if (a.AppDesc != null)
                {
                    sqlprms[5].Value = a.AppDesc;
                }
                else
                {
                    sqlprms[5].Value = DBNull.Value;
                }
                if (a.AppDocURL != null)
                {
                    sqlprms[6].Value = a.AppDocURL;
                }
                else
                {
                    sqlprms[6].Value = DBNull.Value;
                }
                sqlprms[7].Value = a.LicenseReqd;
                if (a.Manufacturer != null)
                {
                    sqlprms[8].Value = a.Manufacturer;
                }
                else
                {
                    sqlprms[8].Value = DBNull.Value;
                }
                if (a.ContactAddr != null)
                {
                    sqlprms[9].Value = a.ContactAddr;
                }
                else
                {
                    sqlprms[9].Value = DBNull.Value;
                }
                if (a.Copyright != null)
                {
                    sqlprms[10].Value = a.Copyright;
                }
                else
                {
                    sqlprms[10].Value = DBNull.Value;
                }
                if (a.DevSpecID != null)
                {
                    sqlprms[11].Value = a.DevSpecID;
                }
                else
                {
                    sqlprms[11].Value = DBNull.Value;
                }
                if (a.ArchiveName != null)
                {
                    sqlprms[12].Value = a.ArchiveName;
                }
                else
                {
                    sqlprms[12].Value = DBNull.Value;
                }
                // DateTime.MinValue marks an unset archive date and is sent as NULL; it also lies
                // outside the range of SQL DateTime, which starts in 1753.
                if (a.ArchiveDate != DateTime.MinValue)
                {
                    sqlprms[13].Value = a.ArchiveDate;
                }
                else
                {
                    sqlprms[13].Value = DBNull.Value;
                }
                if (a.ApplicationUrl != null)
                {
                    sqlprms[14].Value = a.ApplicationUrl;
                }
                else
                {
                    sqlprms[14].Value = DBNull.Value;
                }
                // These three slots are addressed through index constants, so reordering the
                // parameter array requires updating those constants.
                sqlprms[IDX_APP_ENCRYPTIONID].Value = a.EncryptionID;
                sqlprms[IDX_APP_SETTINGDATAFILEUNIQUEID].Value = a.SettingDataFileUniqueID;
                if (a.ServletURL != null)
                {
                    sqlprms[IDX_APP_SERVLETURL].Value = a.ServletURL;
                }
                else
                {
                    sqlprms[IDX_APP_SERVLETURL].Value = DBNull.Value;
                }
                
                // The stored procedure's first result column is the application's key, or -1 when
                // the limit is exceeded.
                long result = Convert.ToInt64(Utility.ExecuteScalar(i_tran,CommandType.StoredProcedure,SP_SETAPP,sqlprms));

                // -1 is the only result treated as a refusal; any other value is taken as the
                // saved application's key.
                if (result == -1)
                {
                    SrvcTrace.WriteLine(SrvcTrace.ErrorLevel, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.ErrorLevel, ERR_MSG_OVERLIMIT);
                    throw new SrvcOverLimitException(ERR_MSG_OVERLIMIT);
                }

                // The EULA rows written next are keyed by this returned value, not by whatever
                // AppUniqueID the caller supplied.
                a.AppUniqueID = result;

                // When inserting an application, the ''EULA List'' table as well as the ''Eula Data'' table needs to be updated.
                // In addition the previously registered EULA data have to be deleted.
                removeEula(i_tran, a.AppUniqueID);
                // The delete above runs even when the list is null or empty, so saving an
                // application without EULA data leaves it with no EULA rows.
                if ((a.EulaDataList != null) && (a.EulaDataList.Count > 0))
                {
                    setEula(i_tran, a.AppUniqueID, a.EulaDataList);
                }
            }
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Remove eula.
        /// </summary>
        ///  <param name="i_tran">Transaction.</param>
        ///  <param name="i_appUniqueId">Application unique identifier.</param>
        private void removeEula(SqlTransaction i_tran, long i_appUniqueId)
        {
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceInString());
 
            // DELETE_EULA is plain SQL text keyed only by @AppUniqueID; it removes whatever it
            // targets for that application before new rows are inserted.
            string strSql = DELETE_EULA;

            SqlParameter[] sqlprms = new SqlParameter[]
            {
				new SqlParameter("@AppUniqueID",SqlDbType.BigInt)
			};

            sqlprms[0].Value = i_appUniqueId;
            // It runs on the caller's transaction, the same one setApplication and setEula use.
            Utility.ExecuteNonQuery(i_tran, CommandType.Text, strSql, sqlprms);

            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceOutString());       
        }

        /// <summary>
        /// Set Eula.
        /// </summary>
        /// <param name="i_tran">transaction</param>
        /// <param name="i_appUniqueId">Application unique identifier.</param>
        /// <param name="i_eulaList">EULA list</param>
        private void setEula(SqlTransaction i_tran, long i_appUniqueId, List<EulaData> i_eulaList)
        { 
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceInString());
            
            string strSql = INSERT_APPEULALINK;
            // One link row is inserted per culture, and @EulaID comes back as an output parameter
            // so the text rows can reference it.
            SqlParameter[] sqlprms = new SqlParameter[]
            {
                new SqlParameter("@AppUniqueID",SqlDbType.BigInt),
                new SqlParameter("@Culture",SqlDbType.NVarChar),
                new SqlParameter("@FileIndex",SqlDbType.Int),
                new SqlParameter("@EulaID",SqlDbType.BigInt)
            };
            // The application key is the same for every link, so it is set once outside the loop.
            sqlprms[0].Value = i_appUniqueId;
            Int64 eulaId=0;
            foreach (EulaData eula in i_eulaList)
            {
                sqlprms[1].Value = eula.Culture;
                sqlprms[2].Value = eula.FileIndex;
                // Marking @EulaID as output lets INSERT_APPEULALINK hand back the new link's key
                // after execution.
                sqlprms[3].Direction = ParameterDirection.Output;
                Utility.ExecuteNonQuery(i_tran, CommandType.Text, strSql, sqlprms);
                // The SQL must assign a bigint to @EulaID; the unboxing cast throws
                // InvalidCastException if the value is DBNull or another type.
                eulaId = (Int64)sqlprms[3].Value;
                // Each culture's text is stored under its own link ID before the next culture's
                // link is inserted.
                setEulaData(i_tran, eula, eulaId);                
            }
            
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceOutString());        
            
        }

        /// <summary>
        /// Set eula data.
        /// </summary>
        /// <param name="i_tran">transaction</param>
        /// <param name="i_eula">EULA</param>
        /// <param name="i_eulaId">EULA ID</param>
        private void setEulaData(SqlTransaction i_tran, EulaData i_eula, Int64 i_eulaId)
        {
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceInString());

            string strSql = INSERT_EULA;
            SqlParameter[] sqlprms = new SqlParameter[]
            {
                new SqlParameter("@EulaID",SqlDbType.BigInt),
                new SqlParameter("@Index",SqlDbType.Int),
                new SqlParameter("@EulaData",SqlDbType.NVarChar)

            };

            // All chunks of one EULA share this link ID and are told apart by @Index.
            sqlprms[0].Value = i_eulaId;

            // Chunk indexes start at 1 and rise by one per chunk, so the stored order can rebuild
            // the text.
            int EulaIndex = 1;
            int lastindex = 0;
            int devideToN = 4000;
            int devideNumber = 0;
            // A null Eula throws NullReferenceException here. An empty string yields zero chunks
            // and inserts nothing.
            int eulalength = i_eula.Eula.Length;
            string targetEula = null;

            // The chunk count is the length divided by 4000, rounded up. Example: 9000 characters
            // gives 9000 % 4000 = 1000, so 9000 / 4000 + 1 = 3 chunks; 8000 characters gives
            // exactly 2.
            if (eulalength%devideToN == 0)
            {
                devideNumber = eulalength/devideToN;
            }
            else
            {
                devideNumber = eulalength/devideToN + 1;
            }

            for (int i = 0; i < devideNumber; i++)
            {
                // Every chunk but the last is a full 4000 characters, and the rounded-up count
                // guarantees that much text remains. The last chunk takes the rest: 1000
                // characters in the 9000 example, at offset 8000.
                if (i < devideNumber - 1)
                {
                    targetEula = i_eula.Eula.Substring(lastindex, devideToN);
                }
                else
                {
                    targetEula = i_eula.Eula.Substring(lastindex);
                }
                
                sqlprms[1].Value = EulaIndex;
                sqlprms[2].Value = targetEula;
                // This call goes through SqlHelper rather than Utility, but it still passes the
                // caller's transaction.
                SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, strSql, sqlprms);
                EulaIndex++;
                lastindex = lastindex+devideToN;
                
            }
            
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Check Application ID.
        /// </summary>
        /// <param name="i_appUniqueID">Application unique identifier.</param>
        /// <param name="i_appKeys">Application key.</param>
        /// <returns>Application ID.</returns>
        private string checkAppID(long i_appUniqueID, List<long> i_appKeys)
        {
            // Returns the ApplicationID only when the query yields exactly one row; zero or
            // several rows return null.
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceInString());

            //Variables
            int count = 0;
            string appID = null;
            string tempAppID = null;
            string strSql = SELECT_APPID;

            // @AppUniqueID always carries the key being checked; the other keys are added as
            // numbered parameters.
            List<SqlParameter> sqlprm_list = new List<SqlParameter>();
            SqlParameter sqlprm = new SqlParameter("@AppUniqueID", SqlDbType.BigInt);
            sqlprm.Value = i_appUniqueID;
            sqlprm_list.Add(sqlprm);

            // With one key or fewer, SELECT_APPID runs unchanged; the extra clause is only
            // appended for lists of two or more.
            if (i_appKeys.Count > 1)
            {
                StringBuilder sb = new StringBuilder();
                int appUniqueID_Index = 0;
                foreach (long key in i_appKeys)
                {
                    // Keys equal to i_appUniqueID are skipped, so it never appears twice. Example:
                    // keys {5,7,9} with i_appUniqueID 7 gives @AppUniqueID=7, @AppUniqueID1=5 and
                    // @AppUniqueID2=9.
                    if (key != i_appUniqueID)
                    {
                        appUniqueID_Index++;
                        SqlParameter appUniquieID_param =
                            new SqlParameter("@AppUniqueID" + appUniqueID_Index.ToString(), SqlDbType.BigInt);
                        appUniquieID_param.Value = key;
                        sqlprm_list.Add(appUniquieID_param);
                        sb.Append(",@AppUniqueID" + appUniqueID_Index.ToString());
                    }
                }

                // Substring strips the leading comma, so the 5,7,9 example yields
                // "@AppUniqueID1,@AppUniqueID2". If every key equals i_appUniqueID, the builder is
                // empty and Substring throws ArgumentOutOfRangeException.
                strSql = SELECT_APPID + string.Format(AND_APP_UNIQIDS, sb.ToString().Substring(",".Length));
            }

            // The query runs on SqlHelper's named connection, not on a transaction, so it does not
            // see rows that an open transaction has not yet committed.
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, 
                CommandType.Text, strSql, sqlprm_list.ToArray()))
            {
                // Only the last row's value is kept; the count decides whether that value is
                // returned.
                while (reader.Read())
                {
                    tempAppID = reader.GetString(0);
                    count++;
                }
            }

            if (count == 1)
            {
                appID = tempAppID;
            }

            sqlprm_list = null;
            
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceOutString());
            return appID;
        }

        /// <summary>
        /// Check application based on guid.
        /// </summary>
        /// <param name="i_keys">Key.</param>
        /// <returns>License unique identifier.</returns>
        private List<long> checkApplications(List<long> i_keys)
        {
            // Returns the AppUniqueID of each row the query finds for the given keys, so the
            // caller can compare the result with its input to see which keys exist.
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceInString());

            List<long> retApps = new List<long>();
            StringBuilder strWhere = new StringBuilder();
            StringBuilder paramedUIDs = new StringBuilder();
            List<SqlParameter> sqlprms = new List<SqlParameter>();

            int index = 0;
            long uid = 0;
            // Each key becomes a numbered parameter. Example: keys {10,20} give @UID1=10, @UID2=20
            // and the list text "@UID1,@UID2".
            foreach (long key in i_keys)
            {
                index++;
                paramedUIDs.Append(",@UID"+index.ToString());
                sqlprms.Add(new SqlParameter("@UID"+index.ToString(), key));
            }
            // With an empty key list the builder is empty and Substring throws
            // ArgumentOutOfRangeException, so at least one key is required.
            strWhere.Append(SELECT_APPUNIQUEID + string.Format(WHERE_APP_UNIQIDS, paramedUIDs.ToString().Substring(",".Length)));

            // excuting command
            SrvcTrace.WriteLine(SrvcTrace.FLOW_LEVEL, MSG_EXECUTEREADER);
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, strWhere.ToString(), sqlprms.ToArray()))
            {
                while (reader.Read())
                {
                    // The result must have an AppUniqueID column of type bigint, or GetOrdinal or
                    // GetInt64 throws.
                    uid = reader.GetInt64(reader.GetOrdinal("AppUniqueID"));
                    retApps.Add(uid);
                }
            }
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceOutString());
            return retApps;
        }

        /// <summary>
        /// Check native option package based on GUID.
        /// </summary>
        /// <param name="i_keys">NativeOption GUIDs.</param>
        /// <returns>NativeOption LicenseUniqueID.</returns>
        private List<long> checkNativeOptionPackage(List<long> i_keys)
        {
            // Returns the LicensePackageUniqueID values found for the given keys, using the same
            // numbered-parameter pattern as checkApplications.
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceInString());

            List<long> retApps = new List<long>();
            StringBuilder strWhere = new StringBuilder();

            List<SqlParameter> sqlprms = new List<SqlParameter>();

            int index = 0;
            long uid = 0;
            // Keys become @LicensePackageUniqueID1, @LicensePackageUniqueID2 and so on. Unlike the
            // other checks, SELECT_PACKAGEUNIQUEID is itself the format string that receives the
            // list.
            foreach (long key in i_keys)
            {
                index++;
                 strWhere.Append(",@LicensePackageUniqueID" + index.ToString());
                 sqlprms.Add(new SqlParameter("@LicensePackageUniqueID" + index.ToString(), key));
            }
            // An empty key list makes Substring throw ArgumentOutOfRangeException before any query
            // runs.
            string sqlWhere = string.Format(SELECT_PACKAGEUNIQUEID, strWhere.ToString().Substring(",".Length));


            // excuting command
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, sqlWhere, sqlprms.ToArray()))
            {
                while (reader.Read())
                {
                    // Result values are read as bigint from the LicensePackageUniqueID column.
                    uid = reader.GetInt64(reader.GetOrdinal("LicensePackageUniqueID"));
                    retApps.Add(uid);
                }
            }

            return retApps;
        }

        /// <summary>
        /// Get device serial no.
        /// </summary>
        /// <param name="i_licUniqueId">License unique identifier.</param>
        /// <returns>List of device serial no.</returns>
        private List<string> getDeviceSerialNo(long i_licUniqueId)
        {
            // The result is either a list of specific serial numbers or the single entry "*". A
            // row holding "*" discards anything collected before it.
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceInString());
 
            // variables
            List<string> ret = new List<string>();

            // parameters
            SqlParameter[] sqlprms = new SqlParameter[]
			{
				new SqlParameter(LICDEV_LICENSEUNIQUEID, SqlDbType.BigInt)
			};
            sqlprms[0].Value = i_licUniqueId;

            // excuting command
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, SELECT_SERIALNO, sqlprms))
            {
                // NULL serial numbers are skipped, so a license whose rows are all NULL returns an
                // empty list.
                while (reader.Read())
                {
                    // getting serial number
                    if (!reader.IsDBNull(reader.GetOrdinal("DeviceSerialNo")))
                    {
                        string serialNo = reader.GetString(reader.GetOrdinal("DeviceSerialNo"));
						if ("*" == serialNo)
						{
							// all device
							ret = new List<string>();
							ret.Add(serialNo);
							// Reading stops at "*", so rows after it are never examined.
							break;
						}
						else
						{
							ret.Add(serialNo);
						}
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Enum License.
        /// </summary>
        /// <param name="sql">SQL statement.</param>
        /// <param name="sqlprms">SQL parameters.</param>
        /// <param name="isGetCounter">Whether to get the counter.</param>
        /// <returns>List of application licenses.</returns>
        private List<Model.ApplicationLicense> enumLicense(string sql, SqlParameter[] sqlprms, bool isGetCounter)
        {
            // Runs the caller's SQL and turns each row into a model license with its device serial
            // numbers attached.
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceInString());

            List<Model.ApplicationLicense> retLics = new List<Model.ApplicationLicense>();
           
            SrvcTrace.WriteLine(SrvcTrace.FLOW_LEVEL, MSG_EXECUTEREADER);
            // The caller's SQL and parameters are used as given; isGetCounter is only passed
            // through to convertToAppLicense.
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, sql, sqlprms))
            {
                while (reader.Read())
                {
                    Model.ApplicationLicense lic = convertToAppLicense(reader, isGetCounter);

                    // get all device serial nos
                    lic.DeviceSerialNoList = getDeviceSerialNo(lic.LicenseUniqueID);

                    retLics.Add(lic);
                }
            }

            
 
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceOutString());

            return retLics;
        }

        /// <summary>
        /// Change data type to native option.
        /// </summary>
        /// <param name="i_rdr">SQL date reader.</param>
        /// <returns>Native option.</returns>
        private NativeOptionLicense convertToNativeOption(SqlDataReader i_rdr)
        {
            // Each column is copied only when it is not NULL, leaving the new object's own values
            // for NULL columns. GetOrdinal throws IndexOutOfRangeException if the query omits any
            // column read here.
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceInString());
            
            // result
            NativeOptionLicense retLic = new NativeOptionLicense();

            // set value
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("LicenseUniqueID")))
            {
                retLic.LicenseUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal("LicenseUniqueID"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LIC_LICENSEID)))
            {
                retLic.LicenseID = i_rdr.GetString(i_rdr.GetOrdinal(LIC_LICENSEID));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LIC_LICENSEFILEVERSION)))
            {
                retLic.LicenseFileVersion = i_rdr.GetString(i_rdr.GetOrdinal(LIC_LICENSEFILEVERSION));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LIC_LICENSENAME)))
            {
                retLic.LicenseName = i_rdr.GetString(i_rdr.GetOrdinal(LIC_LICENSENAME));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LIC_TYPE)))
            {
                // The column must be an int. Values not defined in LicenseType are ignored rather
                // than cast, so Type keeps whatever value NativeOptionLicense starts with.
                int iLicType = i_rdr.GetInt32(i_rdr.GetOrdinal(LIC_TYPE));
                if (Enum.IsDefined(typeof(LicenseType), iLicType))
                {
                    retLic.Type = (LicenseType)iLicType;
                }
            }

            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ApplicationID")))
            {
                retLic.ApplicationID = i_rdr.GetString(i_rdr.GetOrdinal("ApplicationID"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ArchiveName")))
            {
                retLic.ArchiveName = i_rdr.GetString(i_rdr.GetOrdinal("ArchiveName"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ArchiveDate")))
            {
                retLic.ArchiveDate = i_rdr.GetDateTime(i_rdr.GetOrdinal("ArchiveDate"));
            }
           
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(NATIVE_OPTIONLICENSEID)))
            {
                retLic.OptionLicenseID = i_rdr.GetString(i_rdr.GetOrdinal(NATIVE_OPTIONLICENSEID));
            }

            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceOutString());
            return retLic;
        }

        /// <summary>
        /// Change data type to license package.
        /// </summary>
        /// <param name="i_rdr">SQL date to reader.</param>
        /// <returns>License Package.</returns>
        private LicensePackage convertToLicPackage(SqlDataReader i_rdr)
        {
            // Same mapping rule as convertToNativeOption: NULL columns are skipped, and every
            // column named here must be present in the reader's result.
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceInString());
            
            LicensePackage retLicPackage = new LicensePackage();
            // set value
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("LicensePackageUniqueID")))
            {
                retLicPackage.LicensePackageUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal("LicensePackageUniqueID"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LICPACK_PACKFILEID)))
            {
                retLicPackage.PackageID = i_rdr.GetString(i_rdr.GetOrdinal(LICPACK_PACKFILEID));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("PackageUrl")))
            {
                retLicPackage.PackageUrl = i_rdr.GetString(i_rdr.GetOrdinal("PackageUrl"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LICPACK_PACKFILENAME)))
            {
                retLicPackage.LicPackageName = i_rdr.GetString(i_rdr.GetOrdinal(LICPACK_PACKFILENAME));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LICPACK_PACKTYPE)))
            {
                // Undefined PackageType or OrderType integers are left unassigned instead of
                // producing out-of-range enum values.
                int iPackType = i_rdr.GetInt32(i_rdr.GetOrdinal(LICPACK_PACKTYPE));
                if (Enum.IsDefined(typeof(PackageType), iPackType))
                {
                    retLicPackage.PackageType = (PackageType)iPackType;
                }
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LICPACK_ORDERTYPE)))
            {
                int iOrderType = i_rdr.GetInt32(i_rdr.GetOrdinal(LICPACK_ORDERTYPE));
                if (Enum.IsDefined(typeof(OrderType), iOrderType))
                {
                    retLicPackage.OrderType = (OrderType)iOrderType;
                }
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LICPACK_ORDERVER)))
            {
                retLicPackage.OrderVersion = i_rdr.GetString(i_rdr.GetOrdinal(LICPACK_ORDERVER));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ArchiveName")))
            {
                retLicPackage.ArchiveName = i_rdr.GetString(i_rdr.GetOrdinal("ArchiveName"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ArchiveDate")))
            {
                retLicPackage.ArchiveDate = i_rdr.GetDateTime(i_rdr.GetOrdinal("ArchiveDate"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("AppPackageName")))
            {
                retLicPackage.AppPackageName = i_rdr.GetString(i_rdr.GetOrdinal("AppPackageName"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("EncryptionID")))
            {
                // EncryptionID is read with GetInt32, so the column must be an int; a bigint
                // column would throw InvalidCastException.
                retLicPackage.EncryptionID = i_rdr.GetInt32(i_rdr.GetOrdinal("EncryptionID"));
            }
            SrvcTrace.WriteLine(SrvcTrace.VERBOSE_LEVEL, SrvcTrace.TraceOutString());
            return retLicPackage;
        }
    }
}
