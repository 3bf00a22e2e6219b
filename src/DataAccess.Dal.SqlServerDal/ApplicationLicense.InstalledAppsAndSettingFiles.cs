/*
 * Data-access helpers for application licenses that read installed applications, build
 * application-type filters and manage setting data files in SQL Server. enumInstalledApp runs a
 * query and maps each row through ConvertToInstalledAppInfo, while getAppListInDevice splits a
 * device ID list into query batches, runs appEnum on each and merges the results without
 * duplicates. ConvAppTypeToMeapAppCateType turns an AppType into a WHERE fragment, and
 * intToMEAPApplicationCategoryType turns a stored number into a category.
 * checkSettingDataFileIsInDB and updateSettingDataFileInfo read and update setting data file rows,
 * the update running inside a transaction the caller owns. INS_TABLE_NAME and INS_PARA_NAME hold a
 * column list and a matching parameter list for inserting license counters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using System.Diagnostics;

using Selnevel.ManagementConsole.DbUtility;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    public partial class ApplicationLicense : IDAL.IApplicationLicense
    {
        ///**********************
        /// Tool function
        ///**********************
        /// <summary>
        /// Construction for applicationLicence list.
        /// </summary>
        /// <param name="sql">DB information of Application.</param>
        /// <param name="sqlprms">Parameters for sql</param>
        /// <returns>Application information list.</returns>
        private List<InstalledApplication> enumInstalledApp(string sql, SqlParameter[] sqlprms)
        {
            // The exit trace below is written only when no exception escapes, because this method
            // has no finally block.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ITRC_KEY_POINT_FLOW, SrvcTrace.TraceInString());
            List<InstalledApplication> enumeratedInfoList = new List<InstalledApplication>();

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ITRC_CALL_OTHER_FUNC, MSG_EXECUTEREADER);

            // The using block disposes the reader even if a row conversion throws; a query with no
            // rows gives an empty list, never null.
            using (SqlDataReader rdr = SqlHelper.ExecuteReader
                (SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, sql, sqlprms))
            {
                while (rdr.Read())
                {
                    // Rows are converted one at a time and added in the order the query returns
                    // them.
                    InstalledApplication appInfo = ConvertToInstalledAppInfo(rdr);
                    enumeratedInfoList.Add(appInfo);
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ITRC_KEY_POINT_FLOW, SrvcTrace.TraceOutString());
            return enumeratedInfoList;
        }

        /// <summary>
        /// Each column is looked up by name, so the query's result set must contain every column
        /// read here; GetOrdinal throws IndexOutOfRangeException for a missing name. A NULL column
        /// is skipped, leaving that property at the default that InstalledApplication gives it.
        /// </summary>
        private InstalledApplication ConvertToInstalledAppInfo(SqlDataReader i_rdr)
        {
            InstalledApplication info = null;
            info = new InstalledApplication();

            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(INSTAPP_DEVICEID)))
            {
                info.DeviceID = i_rdr.GetInt64(i_rdr.GetOrdinal(INSTAPP_DEVICEID));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("AppUniqueID")))
            {
                info.AppUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal("AppUniqueID"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("LicenseUniqueID")))
            {
                info.LicenseUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal("LicenseUniqueID"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(INSTAPP_INSTALLEDDATE)))
            {
                info.InstalledDate = i_rdr.GetDateTime(i_rdr.GetOrdinal(INSTAPP_INSTALLEDDATE));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ExpirationDate")))
            {
                info.ExpirationDate = i_rdr.GetDateTime(i_rdr.GetOrdinal("ExpirationDate"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ExpiresAfter")))
            {
                info.ExpiresAfter = i_rdr.GetInt32(i_rdr.GetOrdinal("ExpiresAfter"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ApplicationStatus")))
            {
                info.ApplicationStatus = (int)i_rdr.GetInt32(i_rdr.GetOrdinal("ApplicationStatus"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(INSTAPP_LICENSESTATUS)))
            {
                // The number is cast straight to LicenseStatusType with no IsDefined check, so a
                // value outside the enum is kept as an unnamed enum value.
                info.LicenseStatus = (LicenseStatusType)i_rdr.GetInt32(i_rdr.GetOrdinal(INSTAPP_LICENSESTATUS));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(INSTAPP_APPKIND)))
            {
                int appKind = i_rdr.GetInt32(i_rdr.GetOrdinal(INSTAPP_APPKIND));
                // Unlike LicenseStatus, an AppKind number not defined in the enum is dropped and
                // the property keeps its default.
                if (Enum.IsDefined(typeof(AppKind), appKind))
                {
                    info.AppKind = (AppKind)appKind;
                }
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(INSTAPP_NATIVEAPPNAME)))
            {
                info.NativeAppName = i_rdr.GetString(i_rdr.GetOrdinal(INSTAPP_NATIVEAPPNAME));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ContractEndDate")))
            {
                info.ContractEndDate = i_rdr.GetDateTime(i_rdr.GetOrdinal("ContractEndDate"));
            }
            return info;
        }

        private MEAPApplicationCategoryType intToMEAPApplicationCategoryType(int i_appType)
        {
            // default type mecap application
            MEAPApplicationCategoryType appType = MEAPApplicationCategoryType.Unknown;
            // Unknown category numbers fall back to Unknown rather than throwing, so a bad stored
            // value reads as Unknown.
            if (Enum.IsDefined(typeof(MEAPApplicationCategoryType), i_appType))
            {
                appType = (MEAPApplicationCategoryType)i_appType;
            }
            return appType;
        }

        /// <summary>
        /// The category list goes in as the first format argument and namePfx as the second,
        /// letting the same fragment target a column under whichever table prefix the caller's
        /// query uses.
        /// </summary>
        private string ConvAppTypeToMeapAppCateType(AppType typ, string namePfx)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ITRC_KEY_POINT_FLOW, SrvcTrace.TraceInString());
            // Starts as null so that AllApplication, or any AppType not matched below, returns no
            // filter.
            string where = null;
            // AppType.AllApplication adds no filter and returns null, and so does any value not listed below;
            // callers must handle a null clause.
            if (typ != AppType.AllApplication)
            {
                // Each application type maps to a fixed list of category numbers placed in
                // WHERE_APPTYPE with the column prefix; for example, LoginApp gives "3,4".
                if (typ == AppType.GeneralApp)
                {
                    where = String.Format(WHERE_APPTYPE, "0,1", namePfx);
                }
                else if (typ == AppType.LoginApp)
                {
                    where = String.Format(WHERE_APPTYPE, "3,4", namePfx);
                }
                else if (typ == AppType.ExtendedApp)
                {
                    where = String.Format(WHERE_APPTYPE, "2,5", namePfx);
                }
                else if (typ == AppType.FragmentBundle)
                {
                    where = String.Format(WHERE_APPTYPE, "6", namePfx);
                }
                else if (typ == AppType.ApplicationPackage)
                {
                    where = SQL_NOSELECT;
                }
                else if (typ == AppType.Unknown)
                {
                    where = String.Format(WHERE_APPTYPE, "6", namePfx);
                }
            }
            // The exit trace is written on every path, because no branch above can throw before
            // this point.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ITRC_KEY_POINT_FLOW, SrvcTrace.TraceOutString());
            return where;
        }


        ///**********************
        /// Tool function end
        ///**********************

        //imprication of Application license Table Name
        private static readonly string INS_TABLE_NAME = ("LicenseUniqueID," +
            CounterName.FREEREGISTER1 + "," +
            CounterName.FREEREGISTER2 + "," +
            CounterName.FREEREGISTER3 + "," +
            CounterName.FREEREGISTER4 + "," +
            CounterName.FREEREGISTER5 + "," +
            CounterName.FREEREGISTER6 + "," +
            CounterName.FREEREGISTER7 + "," +
            CounterName.FREEREGISTER8 + "," +
            CounterName.FREEREGISTER9 + "," +
            CounterName.FREEREGISTER10 + "," +
            CounterName.FREEREGISTER11 + "," +
            CounterName.FREEREGISTER12 + "," +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS + "," +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW + "," +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW_SMALL + "," +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW_LARGE + "," +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR + "," +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR_SMALL + "," +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR_LARGE + "," +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR + "," +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_SMALL + "," +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_LARGE + "," +
            CounterName.MAXIMUMSCANNEDIMPRESSIONS + "," +
            CounterName.MAXIMUMSCANNEDIMPRESSIONS_BW + "," +
            CounterName.MAXIMUMSCANNEDIMPRESSIONS_COLOR + "," +
            CounterName.MAXIMUMCOLORSCAN1 + "," +
            CounterName.MAXIMUMCOLORSCAN2 + "," +
            CounterName.MAXIMUMCOLORSCAN3 + "," +
            CounterName.MAXIMUMCOLORSCAN4 + "," +
            CounterName.MAXIMUMBWSCAN1 + "," +
            CounterName.MAXIMUMBWSCAN2 + "," +
            CounterName.MAXIMUMBWSCAN3 + "," +
            CounterName.MAXIMUMBWSCAN4);
        /// <summary>
        /// Holds the same 34 names as INS_TABLE_NAME in the same order, each with an "@" prefix, so
        /// the Nth column lines up with the Nth parameter; a counter added to or removed from one
        /// list must change in the other at the same position.
        /// </summary>
        private static readonly string INS_PARA_NAME =
            ("@LicenseUniqueID,@" +
            CounterName.FREEREGISTER1 + ",@" +
            CounterName.FREEREGISTER2 + ",@" +
            CounterName.FREEREGISTER3 + ",@" +
            CounterName.FREEREGISTER4 + ",@" +
            CounterName.FREEREGISTER5 + ",@" +
            CounterName.FREEREGISTER6 + ",@" +
            CounterName.FREEREGISTER7 + ",@" +
            CounterName.FREEREGISTER8 + ",@" +
            CounterName.FREEREGISTER9 + ",@" +
            CounterName.FREEREGISTER10 + ",@" +
            CounterName.FREEREGISTER11 + ",@" +
            CounterName.FREEREGISTER12 + ",@" +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS + ",@" +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW + ",@" +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW_SMALL + ",@" +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW_LARGE + ",@" +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR + ",@" +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR_SMALL + ",@" +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR_LARGE + ",@" +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR + ",@" +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_SMALL + ",@" +
            CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_LARGE + ",@" +
            CounterName.MAXIMUMSCANNEDIMPRESSIONS + ",@" +
            CounterName.MAXIMUMSCANNEDIMPRESSIONS_BW + ",@" +
            CounterName.MAXIMUMSCANNEDIMPRESSIONS_COLOR + ",@" +
            CounterName.MAXIMUMCOLORSCAN1 + ",@" +
            CounterName.MAXIMUMCOLORSCAN2 + ",@" +
            CounterName.MAXIMUMCOLORSCAN3 + ",@" +
            CounterName.MAXIMUMCOLORSCAN4 + ",@" +
            CounterName.MAXIMUMBWSCAN1 + ",@" +
            CounterName.MAXIMUMBWSCAN2 + ",@" +
            CounterName.MAXIMUMBWSCAN3 + ",@" +
            CounterName.MAXIMUMBWSCAN4);

        // function tool of setting file
        private bool checkSettingDataFileIsInDB(System.Int64 i_settingDataFileID)
        {
            // Returns true only when the lookup by setting data file ID finds exactly one row.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ITRC_KEY_POINT_FLOW, SrvcTrace.TraceInString());
            bool isInDB = false;
            // The parameter name must match the placeholder used in SELECT_SETTINGDATAFILE.
            SqlParameter[] sqlprms = 
            {
                 new SqlParameter("@SettingDataFileUniqueID",SqlDbType.BigInt)
            };
            sqlprms[0].Value = i_settingDataFileID;

            int RowCount = 0;
            string sql = SELECT_SETTINGDATAFILE;

            using (SqlDataReader rdr = SqlHelper.ExecuteReader(
                SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, sql,
                sqlprms))
            {
                // Every row is read and counted rather than stopping at the first, so duplicates
                // can be told apart from a single match.
                while (rdr.Read())
                {
                    RowCount++;
                }
            }
            // Zero rows, or two or more rows for the same ID, both leave isInDB false.
            if (RowCount == 1)  // Check whether there is the row.
            {
                isInDB = true;
            }
            sqlprms = null;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ITRC_KEY_POINT_FLOW, SrvcTrace.TraceOutString());
            return isInDB;
        }

        // update AppSettingDataFile 
        private int updateSettingDataFileInfo(SqlTransaction tran, string strpram, SqlParameter[] sqlprms)
        {
            // The caller supplies both the text spliced into the statement and the parameters it
            // refers to.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ITRC_KEY_POINT_FLOW, SrvcTrace.TraceInString());
            int ret = 0;
            string sql = null;

            // strpram is inserted into SQL_UPDATE_APPSETTINGDATAFILE by String.Format, while
            // values travel in sqlprms, so every parameter named in strpram needs a matching entry
            // in sqlprms. The statement runs on the caller's transaction and the row count from
            // ExecuteNonQuery is returned unchanged; committing or rolling back is left to the
            // caller.
            sql = String.Format(SQL_UPDATE_APPSETTINGDATAFILE, strpram);

            //execute sql sentence
            ret = Utility.ExecuteNonQuery(tran, CommandType.Text, sql, sqlprms);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ITRC_KEY_POINT_FLOW, SrvcTrace.TraceOutString());
            return ret;
        }

        /// <summary>
        /// For temporary serial number record
        /// </summary>
        internal class LicSerialTemp
        {
            /// <summary>
            /// Pairs a license unique ID with its serial strings; the ID stays 0 until a caller
            /// sets it.
            /// </summary>
            internal long LicUniqueID = 0;
            /// <summary>
            /// Starts as an empty list rather than null, so callers can add serials without a null
            /// check.
            /// </summary>
            internal List<string> SerialList = new List<string>();
        }

        /// <summary>
        /// Builds one query per batch of device IDs from i_selAppSql plus a WHERE fragment, and
        /// merges the batches into one list with each AppUniqueID at most once.
        /// </summary>
        private  List<Application> getAppListInDevice(
            string i_selAppSql,
            SqlParameter[] i_sqlParamArray,
            List<long> i_deviceIDList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ITRC_KEY_POINT_FLOW, SrvcTrace.TraceInString());
            List<Application> enumeratedInfoList = new List<Application>();
            try
            {
                // An empty device list returns an empty list without touching the database.
                if (i_deviceIDList.Count > 0)
                {
                    // GetSqlAndParamList turns the device IDs into one or more WHERE fragments,
                    // each with its own parameter list; a null or empty result leaves the returned
                    // list empty.
                    List<Utility.SqlStrAndParamList> whereList =
                        Utility.GetSqlAndParamList(
                        WHERE_APP_LIST_INDEVICE,
                        i_deviceIDList);
                    List<long> appUniqueIDCheck = new List<long>();
                    if (whereList != null && whereList.Count > 0)
                    {
                        foreach (Utility.SqlStrAndParamList where in whereList)
                        {
                            if (where != null)
                            {
                                where.AddParameter(i_sqlParamArray);
                                // The caller's parameters have just been added to this batch, so
                                // placeholders in i_selAppSql resolve in every batch; i_selAppSql
                                // must end where the fragment can follow directly.
                                String sql = i_selAppSql + where.SqlStr;
                                SqlParameter[] sqlParamArray = where.ParamList;
                                List<Application> batchApps = appEnum(sql, sqlParamArray, false);
                                // A batch that returns null or no applications is skipped, and the
                                // remaining batches still run.
                                if (batchApps != null && batchApps.Count > 0)
                                {
                                    foreach (Application app in batchApps)
                                    {
                                        // An application found on devices in two batches appears
                                        // in both results; only the first occurrence is kept, so
                                        // the output follows first-seen order.
                                        if (app != null && !appUniqueIDCheck.Contains(app.AppUniqueID))
                                        {
                                            appUniqueIDCheck.Add(app.AppUniqueID);
                                            enumeratedInfoList.Add(app);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return enumeratedInfoList;
            }
            catch (SqlException sqlEx)
            {
                // Both catch blocks log the error and rethrow with throw, which keeps the original
                // stack trace; nothing is swallowed here.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCP_SQL, SrvcTrace.ErrorString(sqlEx));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCP_SQL, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                // The finally block writes the exit trace whether the method returns or throws.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ITRC_KEY_POINT_FLOW, SrvcTrace.TraceOutString());
            }
        }
    }
}
