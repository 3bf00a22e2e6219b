/*
 * Reads and writes application records in a SQL Server database for device application management.
 * The query methods build SQL text from class constants, lifecycle-state lists and filter values,
 * bind the values that come from callers as SqlParameters, and pass both to appEnum or
 * getAppListInDevice, which return Application objects. GetApplication(string) reads one row
 * itself through SqlHelper.ExecuteReader and convertToAppInfo. enumEula joins chunked EULA rows
 * into EulaData objects, and SetApplication runs setApplication inside one transaction. Each query
 * and write method writes an entry and exit trace line and logs errors. It turns a SqlException
 * into SrvcDataBaseException and any other exception into SrvcGeneralException, each tagged with
 * its API code.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlClient;

using Selnevel.ManagementConsole.DbUtility;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

using API = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    public partial class ApplicationLicense : IDAL.IApplicationLicense
    {
        #region Public Function

        /// <summary>
        /// Constructor.
        /// </summary>
        public ApplicationLicense()
        {
            // Calls SrvcTrace.TraceStart with this type and the information XML file name each
            // time an instance is constructed.
            SrvcTrace.TraceStart(typeof(ApplicationLicense), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }
        
        /// <summary>
        /// To acquire the information on the application list satisfying the conditions.
        /// </summary>
        /// <param name="i_getAppListFilter">Filtering condition of info to acquire</param>
        /// <returns>Application information list</returns>
        public List<Application> ApplicationFullList(GetAppListFilter i_getAppListFilter)
        {
            // Entry trace. The matching exit trace is in the finally block, so both lines are
            // written whether the method returns or throws.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // Starts as an empty list rather than null. A null filter, an unmatched list type, or
            // StartApp without device IDs therefore returns an empty list.
            List<Application> apps = new List<Application>();

            try
            {
                // A null filter skips every query and leaves the result empty.
                if (i_getAppListFilter != null)
                {
                    string sqlCmd = null;
                    SqlParameter[] sqlparam = null;

                    // Each state is written as its unsigned numeric value and joined into
                    // comma-separated lists for the format strings below. Only these enum values
                    // are spliced into the SQL text; no caller data is.
                    string sAPP_STATE_REGISTERED = ((uint)LifeCycleState.AppState.Registered).ToString();
                    string sAPP_STATE_INSTALLING = ((uint)LifeCycleState.AppState.Installing).ToString();
                    string sAPP_STATE_INSTALLED = ((uint)LifeCycleState.AppState.Installed).ToString();

                    // AppList: non-package rows in the installed, registered or installing states.
                    // The category condition from ConvAppTypeToMeapAppCateType is appended to the
                    // end of the text.
                    if (i_getAppListFilter.GetAppListType.Equals(AppListType.AppList))//"AllList"
                    {
                        sqlCmd = SELECT_APP + WHERE_NOTPACK
                               + string.Format(WHERE_APP_LIST,
                                               sAPP_STATE_INSTALLED + "," + sAPP_STATE_REGISTERED + "," + sAPP_STATE_INSTALLING)
                               + ConvAppTypeToMeapAppCateType(i_getAppListFilter.AppInfoType, null);
                        // These two BigInt parameters must be bound whenever the command text
                        // contains the package placeholders. That applies to every branch that
                        // builds on SELECT_APP with WHERE_NOTPACK, and to the install query.
                        sqlparam = new SqlParameter[] 
                        { 
                            new SqlParameter(PRM_APP_ISPACKAGE1, System.Data.SqlDbType.BigInt),
                            new SqlParameter(PRM_APP_ISPACKAGE2, System.Data.SqlDbType.BigInt)
                        };
                        // The fixed values 0 and 2 are the same pair that EnumApplication(string)
                        // binds to @IsPackage1 and @IsPackage2.
                        sqlparam[0].Value = 0;
                        sqlparam[1].Value = 2;

                        // Get the application list from application management table.
                        apps = appEnum(sqlCmd, sqlparam, false);
                    }
                    else if (i_getAppListFilter.GetAppListType.Equals(AppListType.Install))
                    {
                        // Install: the state list contains installed and registered only. The
                        // category condition fills the second placeholder of SELECT_APP_INSTALL.
                        sqlCmd = string.Format(SELECT_APP_INSTALL, sAPP_STATE_INSTALLED + "," + sAPP_STATE_REGISTERED,
                                               ConvAppTypeToMeapAppCateType(i_getAppListFilter.AppInfoType, null));
                        sqlparam = new SqlParameter[] 
                        { 
                            new SqlParameter(PRM_APP_ISPACKAGE1, System.Data.SqlDbType.BigInt),
                            new SqlParameter(PRM_APP_ISPACKAGE2, System.Data.SqlDbType.BigInt)
                        };
                        sqlparam[0].Value = 0;
                        sqlparam[1].Value = 2;

                        // Get the application list from application management table.
                        apps = appEnum(sqlCmd, sqlparam, false);
                    }
                    else if (i_getAppListFilter.GetAppListType.Equals(AppListType.UnInstall))
                    {
                        // UnInstall builds no parameters, so sqlparam is still null when it is
                        // passed to appEnum.
                        sqlCmd = string.Format(SELECT_APP_UNINSTALL, sAPP_STATE_INSTALLED + "," + sAPP_STATE_REGISTERED,
                                               ConvAppTypeToMeapAppCateType(i_getAppListFilter.AppInfoType, null));

                        // Get the application list from application management table.
                        apps = appEnum(sqlCmd, sqlparam, false);
                    }
                    else if (i_getAppListFilter.GetAppListType.Equals(AppListType.License))
                    {
                        // License filters on the installed state alone, and sqlparam stays null as
                        // in UnInstall.
                        sqlCmd =  string.Format(SELECT_LICENSEUP,
                                                sAPP_STATE_INSTALLED,
                                                ConvAppTypeToMeapAppCateType(i_getAppListFilter.AppInfoType, null));

                        // Get the application list from application management table.
                        apps = appEnum(sqlCmd, sqlparam, false);
                    }
                    else if (i_getAppListFilter.GetAppListType.Equals(AppListType.AppList))
                    {
                        sqlCmd = SELECT_APP + WHERE_NOTPACK
                               + string.Format(WHERE_APP_LIST,
                                               sAPP_STATE_INSTALLED + "," + sAPP_STATE_REGISTERED + "," + sAPP_STATE_INSTALLING)
                               + ConvAppTypeToMeapAppCateType(i_getAppListFilter.AppInfoType, null);
                        sqlparam = new SqlParameter[] 
                        { 
                            new SqlParameter(PRM_APP_ISPACKAGE1, System.Data.SqlDbType.BigInt),
                            new SqlParameter(PRM_APP_ISPACKAGE2, System.Data.SqlDbType.BigInt)
                        };
                        sqlparam[0].Value = 0;
                        sqlparam[1].Value = 2;

                        // Get the application list from application management table.
                        apps = appEnum(sqlCmd, sqlparam, false);
                    }
                    else if (i_getAppListFilter.GetAppListType.Equals(AppListType.StopApp))
                    {
                        // StopApp has the same shape as License but uses SELECT_STOPAPP: installed
                        // state only, category condition, no parameters.
                        sqlCmd =  string.Format(SELECT_STOPAPP,
                                                sAPP_STATE_INSTALLED,
                                                ConvAppTypeToMeapAppCateType(i_getAppListFilter.AppInfoType, null));

                        // Get the application list from application management table.
                        apps = appEnum(sqlCmd, sqlparam, false);
                    }
                    else if ((i_getAppListFilter.GetAppListType.Equals(AppListType.StartApp)) || (i_getAppListFilter.GetAppListType.Equals(AppListType.StartApp)))
                    {
                        // StartApp needs at least one device ID. With a null or empty DevIDList no
                        // query runs and the empty list is returned.
                        if ((i_getAppListFilter.DevIDList != null) && (i_getAppListFilter.DevIDList.Count > 0))
                        {
                            // Uses the same command as AppList, but getAppListInDevice narrows the
                            // result with the caller's device IDs.
                            sqlCmd = SELECT_APP + WHERE_NOTPACK
                                   + string.Format(WHERE_APP_LIST,
                                                   sAPP_STATE_INSTALLED + "," + sAPP_STATE_REGISTERED + "," + sAPP_STATE_INSTALLING)
                                   + ConvAppTypeToMeapAppCateType(i_getAppListFilter.AppInfoType, null);
                            sqlparam = new SqlParameter[] 
                            { 
                                new SqlParameter(PRM_APP_ISPACKAGE1, System.Data.SqlDbType.BigInt),
                                new SqlParameter(PRM_APP_ISPACKAGE2, System.Data.SqlDbType.BigInt)
                            };
                            sqlparam[0].Value = 0;
                            sqlparam[1].Value = 2;

                            // Get the application list from device application management table.
                            apps = getAppListInDevice(sqlCmd, sqlparam, i_getAppListFilter.DevIDList);
                        }
                    }
                }
            }
            catch (SqlException exc)
            {
                // The database error is logged, then rethrown as SrvcDataBaseException with the
                // original exception kept as the inner exception.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, API.ApplicationLicense.ApplicationFullList,
                                                ERR_MSG_DATABASE, exc);
            }
            catch (Exception exc)
            {
                // Any other failure, including one from building the SQL text or converting rows,
                // is logged and rethrown as SrvcGeneralException.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, API.ApplicationLicense.ApplicationFullList,
                                               ERR_GENERAL, exc);
            }
            finally
            {
                // Exit trace runs on both the return path and the throw path.
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }

            return apps;
        }

        /// <summary>
        /// To acquire the corresponding application information from the specified application ID and application version.
        /// </summary>
        /// <param name="i_AppID">Application ID</param>
        /// <param name="i_AppVer">Application version</param>
        /// <returns>Application information</returns>
        public Application GetApplication(string i_AppID, string i_AppVer)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            Application application = null;

            try
            {
                // Both values are bound as NVarChar parameters and never concatenated into the
                // text. PRM_LIC_APPLICATIONID must produce the @ApplicationID placeholder used
                // here.
                string sqlCmd = "SELECT * FROM DamApplication WHERE ApplicationID=@ApplicationID AND AppVersion=@AppVersion";
                SqlParameter[] sqlParam = { new SqlParameter(PRM_LIC_APPLICATIONID, System.Data.SqlDbType.NVarChar),
                                            new SqlParameter("@AppVersion", System.Data.SqlDbType.NVarChar) };

                // A null ID or version is assigned as is. No row can then compare equal in the
                // WHERE clause, so the method returns null.
                sqlParam[0].Value = i_AppID;
                sqlParam[1].Value = i_AppVer;

                // Get the application ID from application management table.
                List<Application> listApp = appEnum(sqlCmd, sqlParam, false);

                // Only the first matching row is returned. Any further rows are ignored, and no
                // rows leaves the result null.
                if (listApp.Count > 0)
                {
                    application = listApp[0];
                }

            }
            catch (SqlException exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, API.ApplicationLicense.GetApplication,
                                                ERR_MSG_DATABASE, exc);
            }
            catch (Exception exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, API.ApplicationLicense.GetApplication,
                                               ERR_GENERAL, exc);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }

            return application;
        }


        /// <summary>
        /// To acquire the application information of the specified application ID ignoring the application state
        /// </summary>
        /// <returns>Application information</returns>
        public Application GetApplication(string i_AppID)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            Application application = null;

            try
            {
                // Unlike the two-argument overload, this one filters by ID alone through
                // SELECT_APP_APPID.
                SqlParameter[] sqlParam = { new SqlParameter(PRM_LIC_APPLICATIONID, System.Data.SqlDbType.NVarChar) };
                sqlParam[0].Value = i_AppID;

                // The using block disposes the reader whether or not a row is converted.
                using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, System.Data.CommandType.Text, SELECT_APP_APPID, sqlParam))
                {
                    // Reads at most one row. An ID with no match returns null, and with several
                    // matches only the first row the reader returns is used.
                    if (rdr.Read())
                    {
                        application = convertToAppInfo(rdr, false);
                    }
                }
            }
            catch (SqlException exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, API.ApplicationLicense.GetApplication,
                                                ERR_MSG_DATABASE, exc);
            }
            catch (Exception exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, API.ApplicationLicense.GetApplication,
                                               ERR_GENERAL, exc);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }

            return application;
        }


        /// <summary>
        /// To acquire the information on the application list satisfying the conditions.
        /// </summary>
        /// <param name="i_filter">Filtering condition of info to acquire</param>
        /// <returns>Application information list</returns>
        public List<Application> EnumApplication(ApplicationFilter i_filter)
        {
            // Entry trace for the filter-based enumeration.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            List<Application> apps = null;

            try
            {
                StringBuilder sqlCmd = new StringBuilder();
                // existFlag records whether a WHERE clause has already been written. Each later
                // condition is then prefixed with " AND " instead of " WHERE ".
                bool existFlag = false;

                List<SqlParameter> sqlParam = new List<SqlParameter>();

                // A null filter throws here, which the general handler turns into
                // SrvcGeneralException. A null AppUniqIDs list is treated as empty.
                List<long> appUniqIDs = null;
                if (i_filter.AppUniqIDs == null)
                    appUniqIDs = new List<long>();
                else
                    appUniqIDs = i_filter.AppUniqIDs;

                // With no unique IDs the command starts as plain SELECT_APP, so the first
                // condition added below must open its own WHERE.
                if (appUniqIDs.Count == 0)
                {
                    sqlCmd.Append(SELECT_APP);
                }
                else
                {
                    // Builds one numbered placeholder per ID. For IDs {10, 20} the list becomes
                    // ",@UID1,@UID2", and @UID1=10 and @UID2=20 are added as parameters.
                    StringBuilder uniqueList = new StringBuilder();
                    int index = 0;
                    foreach (long uniqueId in appUniqIDs)
                    {
                        index++;
                        uniqueList.Append(",@UID" + index);
                        sqlParam.Add(new SqlParameter("@UID" + index, uniqueId));
                    }
                    // Substring drops the leading comma, so "@UID1,@UID2" is what fills
                    // WHERE_APP_UNIQIDS.
                    sqlCmd.Append(SELECT_APP + string.Format(WHERE_APP_UNIQIDS, uniqueList.ToString().Substring(",".Length)));

                    existFlag = true;
                }

                // The device filter follows the same numbering scheme with @DeviceID1, @DeviceID2
                // and so on, appended to the same parameter list.
                if ((i_filter.DeviceIDs != null) && (i_filter.DeviceIDs.Count > 0))
                {
                    int index = 0;
                    StringBuilder deviceIdsList = new StringBuilder();
                    foreach (long deviceId in i_filter.DeviceIDs)
                    {
                        index++;
                        deviceIdsList.Append(",@DeviceID" + index);
                        sqlParam.Add(new SqlParameter("@DeviceID" + index, deviceId));
                    }

                    if (existFlag)
                    {
                        sqlCmd.Append(" AND ");
                    }
                    else
                    {
                        sqlCmd.Append(" WHERE ");
                    }
                    // The value 0 is formatted as the text "0" into the second placeholder of
                    // FLT_APP.
                    int appFieldBitOff = 0;
                    // Example: with no unique IDs and DeviceIDs {5}, the command so far is
                    // SELECT_APP, " WHERE ", and FLT_APP filled with "@DeviceID1" and "0".
                    sqlCmd.Append(string.Format(FLT_APP, deviceIdsList.ToString().Substring(",".Length), appFieldBitOff.ToString()));
                    existFlag = true;
                }

                // The archive condition is added only when both REG_IsArchive and IsArchive are
                // true. REG_IsArchive alone with IsArchive false adds nothing.
                if (i_filter.REG_IsArchive && i_filter.IsArchive)
                {
                    if (existFlag)
                    {
                        sqlCmd.Append(" AND ");
                    }
                    else
                    {
                        sqlCmd.Append(" WHERE ");
                    }
                    sqlCmd.Append(WHERE_ARCHIVE_NOTNULL);
                    existFlag = true;
                }

                // REG_IsSettingDataFileRef decides whether this condition is applied at all.
                // IsSettingDataFileRef then picks the referenced or the unreferenced form.
                if (i_filter.REG_IsSettingDataFileRef)
                {
                    if (existFlag)
                    {
                        sqlCmd.Append(" AND ");
                    }
                    else
                    {
                        sqlCmd.Append(" WHERE ");
                    }
                    // This is the last condition, so existFlag is not updated. Continuing the
                    // device example with IsSettingDataFileRef false gives "... AND " followed by
                    // WHERE_SETTINGDATAFILE_NOREFERENCE.
                    if (i_filter.IsSettingDataFileRef)
                    {
                        sqlCmd.Append(WHERE_SETTINGDATAFILE_REFERENCE);
                    }
                    else
                    {
                        sqlCmd.Append(WHERE_SETTINGDATAFILE_NOREFERENCE);
                    }
                }

                // Get the relevant application list.
                apps = appEnum(sqlCmd.ToString(), sqlParam.ToArray(), i_filter.IsGetEula);

                // Clears the parameter list after appEnum returns. The array passed to appEnum was
                // created separately by ToArray.
                if (sqlParam != null)
                {
                    sqlParam.Clear();
                }
            }
            catch (SqlException exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, API.ApplicationLicense.EnumApplication,
                                                ERR_MSG_DATABASE, exc);
            }
            catch (Exception exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, API.ApplicationLicense.EnumApplication,
                                               ERR_GENERAL, exc);
            }
            finally
            {
                // Exit trace for the filter-based enumeration.
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }

            return apps;
        }

        /// <summary>
        /// To acquire the Eula from the specified applications unique ID.
        /// </summary>
        /// <param name="i_appUniqueId">Applications unique ID</param>
        /// <returns>Eula</returns>
        private List<EulaData> enumEula(long i_appUniqueId)
        {
            // This method has no try block. Reader and SQL errors reach the caller unwrapped, and
            // in that case the exit trace below is not written.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // Receives one EulaData for each run of rows that share an EulaID.
            List<EulaData> eulaData = new List<EulaData>();
            EulaData eula = null;

            string sqlCmd = SELECT_EULA;
            SqlParameter[] sqlParam = { new SqlParameter("@AppUniqueID", System.Data.SqlDbType.BigInt) };

            sqlParam[0].Value = i_appUniqueId;

            // These values carry over from row to row. A NULL column keeps the previous row's
            // value instead of resetting it.
            long modEulaID = 0;
            string modCulture = null;
            int modFileIndex = 0;
            string modEula = null;
            // The using block disposes the reader after the last row or on an exception.
            using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, System.Data.CommandType.Text, sqlCmd, sqlParam))
            {
                while (rdr.Read())
                {
                    // Holds the previous row's EulaID so a change of group can be detected. Rows
                    // of one EulaID must arrive consecutively, or one EULA is split into several
                    // entries.
                    long saveEulaID = modEulaID;

                    if (!rdr.IsDBNull(rdr.GetOrdinal("EulaID")))
                    {
                        modEulaID = rdr.GetInt64(rdr.GetOrdinal("EulaID"));
                    }
                    if (!rdr.IsDBNull(rdr.GetOrdinal(APP_EULA_LINK_CULTURE)))
                    {
                        modCulture = rdr.GetString(rdr.GetOrdinal(APP_EULA_LINK_CULTURE));
                    }
                    if (!rdr.IsDBNull(rdr.GetOrdinal(APP_EULA_LINK_FILEINDEX)))
                    {
                        modFileIndex = rdr.GetInt32(rdr.GetOrdinal(APP_EULA_LINK_FILEINDEX));
                    }
                    if (!rdr.IsDBNull(rdr.GetOrdinal(EULA_DATA)))
                    {
                        modEula = rdr.GetString(rdr.GetOrdinal(EULA_DATA));
                    }

                    // When the ID changes, the finished EulaData is saved and a new one starts.
                    // The first row is the exception, because saveEulaID is still 0 and there is
                    // nothing to save yet.
                    if (modEulaID != saveEulaID)
                    {
                        if (saveEulaID != 0)
                        {
                            eulaData.Add(eula);
                        }

                        eula = new EulaData();
                        // Culture and file index are taken from the first row of each group only.
                        eula.Culture = modCulture;
                        eula.FileIndex = modFileIndex;
                    }

                    // Appends this row's text chunk. Rows (7,"a"), (7,"b"), (9,"c") produce "ab"
                    // for EulaID 7, which is saved when 9 appears, and then "c".
                    eula.Eula += modEula;
                }
                // Saves the last group, which the loop never saves. With no rows eula stays null
                // and an empty list is returned.
                if (eula != null)
                {
                    eulaData.Add(eula);
                }
            }

            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());

            return eulaData;
        }

        /// <summary>
        /// To acquire the corresponding application information from the specified application ID.
        /// </summary>
        /// <param name="i_key">Application ID</param>
        /// <returns>Application information</returns>
        public List<Application> EnumApplication(string i_key)
        {
            // Entry trace for the ID-based enumeration.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            List<Application> apps = null;

            try
            {
                // Returns every row with this ApplicationID whose IsPackage is one of the two
                // bound values, not just one row.
                string sqlCmd = "SELECT * FROM DamApplication WHERE IsPackage IN ( @IsPackage1,@IsPackage2 ) " +
                                  " AND ApplicationID = @ApplicationID";
                SqlParameter[] sqlParam = null;

                {
                    sqlParam = new SqlParameter[] 
                    { 
                        new SqlParameter(PRM_APP_ISPACKAGE1, System.Data.SqlDbType.BigInt),
                        new SqlParameter(PRM_APP_ISPACKAGE2, System.Data.SqlDbType.BigInt),
                        new SqlParameter(PRM_LIC_APPLICATIONID, System.Data.SqlDbType.NVarChar)
                    };

                    // Binds the same 0 and 2 package values that the list queries in
                    // ApplicationFullList use.
                    sqlParam[0].Value = 0;
                    sqlParam[1].Value = 2;
                    // The ID is bound as NVarChar, so it never becomes part of the SQL text.
                    sqlParam[2].Value = i_key;
                }

                // Get the application list from application management table.
                apps = appEnum(sqlCmd, sqlParam, false);
            }
            catch (SqlException exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc));
                // Uses the EnumApplication_ikey code, so errors from this overload are reported
                // apart from the filter-based EnumApplication.
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, API.ApplicationLicense.EnumApplication_ikey,
                                                ERR_MSG_DATABASE, exc);
            }
            catch (Exception exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, API.ApplicationLicense.EnumApplication_ikey,
                                               ERR_GENERAL, exc);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }

            return apps;
        }

        /// <summary>
        /// To register the application information.
        /// </summary>
        /// <param name="i_applicationInfos">Application list to be registered</param>
        public void SetApplication(List<Application> i_applicationInfos)
        {
            // Entry trace for the transactional write.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            try
            {
                // Opens one connection for the whole write. The using blocks dispose the
                // transaction first and then the connection.
                using (SqlConnectionFacade facade = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    using (SqlTransaction tran = facade.BeginTransaction())
                    {
                        try
                        {
                            // Every application in the list is written through this one
                            // transaction, so they are committed or rolled back together.
                            setApplication(tran, i_applicationInfos, 0L);
                            // Commit is reached only after setApplication has returned without an
                            // exception.
                            tran.Commit();
                        }
                        catch (Exception)
                        {
                            // Rolls back, then rethrows with the original stack. In the outer
                            // handlers a SrvcException passes through unchanged, a SqlException
                            // becomes SrvcDataBaseException, and anything else becomes
                            // SrvcGeneralException.
                            tran.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                //Re-throw the exception to application.
                throw;
            }
            catch (SqlException exc)
            {
                // Only a SqlException that was not already wrapped as a SrvcException reaches this
                // handler, for example one raised while opening the connection or beginning the
                // transaction.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, API.ApplicationLicense.SetApplication,
                                                ERR_MSG_DATABASE, exc);
            }
            catch (Exception exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, API.ApplicationLicense.SetApplication,
                                               ERR_GENERAL, exc);
            }
            finally
            {
                // Exit trace, written after commit, rollback or any failure.
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }
        }

        #endregion
    }
}
