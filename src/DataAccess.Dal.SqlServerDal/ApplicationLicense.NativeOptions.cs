/*
 * Reads native applications, package names, native option licenses and license packages from SQL
 * Server and turns the rows into model objects through the convertTo helpers. Each public method
 * logs an entry trace, builds SQL text with SqlParameter values, reads rows through
 * SqlHelper.ExecuteReader, and logs an exit trace in its finally block. A SqlException becomes
 * SrvcDataBaseException and any other exception becomes SrvcGeneralException, with the original
 * kept as the inner exception. The key-based enumerations split their key lists into groups of at
 * most SQLPARAM_LIMIT parameters, run one query per group and append the results in group order.
 * The private helpers attach device serial lists and package contents row by row while the outer
 * reader is still open.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.DbUtility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using System.Data;
using System.Data.SqlClient;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    public partial class ApplicationLicense : IApplicationLicense
    {
        /// <summary>
        /// Finds a native application by ApplicationID, but only one that also has a row in
        /// DamLicense because of the inner join. Returns null when nothing matches.
        /// </summary>
        public NativeApplication GetNativeApplication(string i_AppID)
        {
            // This entry trace is paired with the exit trace in the finally block, so every call
            // logs both, whether it returns or throws.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());
            NativeApplication objNativeApp = null;

            try
            {
                #region SQL取得
                SqlParameter[] prms =
                {
                    new SqlParameter(PRM_LIC_APPLICATIONID, System.Data.SqlDbType.NVarChar)
                };

                prms[0].Value = i_AppID;   // ApplicationID

                // The join with DamLicense gives one row per license. DISTINCT folds these back to
                // one row per native application record, because only DamNativeApplication columns
                // are selected.
                const string GET_NATIVE_APP =
                    "SELECT DISTINCT DamNativeApplication.NativeAppUniqueID, DamNativeApplication.ApplicationID, DamNativeApplication.ApplicationName, DamNativeApplication.DeviceFunctionID FROM DamNativeApplication "
                    + "INNER JOIN DamLicense ON DamNativeApplication.ApplicationID = DamLicense.ApplicationID "
                    + "WHERE (DamNativeApplication.ApplicationID = @ApplicationID)";

                using (SqlDataReader reader =
                    SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text,
                    GET_NATIVE_APP, prms))
                {
                    // Only the first row is read. If several native application records share the
                    // ApplicationID, the one returned depends on the order the server delivers
                    // them.
                    if (reader.Read())
                    {
                        objNativeApp = convertToNativeApp(reader);
                    }
                }
                #endregion
            }
            catch (SqlException sqle)
            {
                // Because this throw is inside a catch clause, the general catch below does not
                // wrap the SrvcDataBaseException a second time.
                SrvcTrace.WriteLine(SrvcTrace.ErrorLevel, SrvcTrace.ErrorString(sqle));
                throw new SrvcDataBaseException(
                    ModuleErrId.SqlServerDal,
                    ApiCode.ApplicationLicense.EnumNativeApplication,
                    ERR_MSG_DATABASE,
                    sqle);
            }
            catch (Exception e)
            {
                // Covers failures outside SQL Server, such as an exception from
                // convertToNativeApp, and wraps them as SrvcGeneralException.
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.ErrorString(e));
                // 一般エラー
                throw new SrvcGeneralException(
                    ModuleErrId.SqlServerDal,
                    ApiCode.ApplicationLicense.EnumNativeApplication,
                    ERR_GENERAL,
                    e);
            }
            finally
            {
                // Runs on every path, including after either catch has thrown.
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }
            // Null here means no application with a matching license row was found.
            return objNativeApp;
        }
        /// <summary>
        /// Enumerates the distinct application package names of the registered packages.
        /// </summary>
        /// <param name="i_PackNameList">A list of application package names to filter by</param>
        public List<TargetPackageInfo> EnumTargetPackageInfo(List<string> i_PackNameList)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());
            var targetPackInfoList = new List<TargetPackageInfo>();


            try
            {
                // A null i_PackNameList throws NullReferenceException at the Count check, and the
                // general catch turns it into SrvcGeneralException.
                string sql = String.Empty;
                SqlParameter[] parms = null;

                // An empty list runs SELECT_APPPACKAGENAME on its own with a null parameter array,
                // which returns every package name.
                if (i_PackNameList.Count == 0)
                {
                    sql = SELECT_APPPACKAGENAME;
                }
                else
                {
                    // Each name gets its own parameter, numbered from 1. For ["a", "b"] the text
                    // is ",@AppPackageName1,@AppPackageName2", and the leading comma is cut off
                    // before the list is formatted into AND_APPPACKAGENAME.
                    var sb = new System.Text.StringBuilder();
                    var parmsL = new List<SqlParameter>();
                    int idx = 0;

                    foreach (var i in i_PackNameList)
                    {
                        idx++;
                        sb.Append(",@AppPackageName" + idx.ToString());
                        parmsL.Add(new SqlParameter("@AppPackageName" + idx.ToString(), i));
                    }

                    // The list is not split by SQLPARAM_LIMIT here, so every name becomes a
                    // parameter of this one statement.
                    parms = parmsL.ToArray();
                    sql = SELECT_APPPACKAGENAME + String.Format(
                        AND_APPPACKAGENAME, sb.ToString().Substring(",".Length));
                }

                // parms is null in the empty-list case. Rows are converted one at a time in reader
                // order.
                using (SqlDataReader reader =
                        SqlHelper.ExecuteReader(
                            SqlHelper.SQL_CONNECTION_NAME,
                            CommandType.Text,
                            sql,
                            parms))
                {
                    while (reader.Read())
                    {
                        targetPackInfoList.Add(
                            convertToTargetPackInfo(reader));
                    }
                }
            }
            catch (SqlException sqle)
            {
                // This catch logs at ErrorLevel, while the general catch in this method also logs
                // at ErrorLevel rather than the entry trace level.
                SrvcTrace.WriteLine(SrvcTrace.ErrorLevel, SrvcTrace.ErrorString(sqle));
                throw new SrvcDataBaseException(
                    ModuleErrId.SqlServerDal,
                    ApiCode.ApplicationLicense.EnumTargetPackageInfo,
                    ERR_MSG_DATABASE,
                    sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.ErrorLevel, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                    ModuleErrId.SqlServerDal,
                    ApiCode.ApplicationLicense.EnumTargetPackageInfo,
                    ERR_GENERAL,
                    e);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }
            return targetPackInfoList;
        }

        #region Nativeオプションライセンス

        /// <summary>
        /// Loads native option licenses by LicenseUniqueID, each with its device serial list filled
        /// in by enumNativeOptionLicense. An empty key list loads every license through
        /// SELECT_NATIVELIC and uses no parameters.
        /// </summary>
        public List<NativeOptionLicense> EnumNativeOptionLicense(List<long> i_Keys)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());
            var licenseList = new List<NativeOptionLicense>();

            try
            {
                string sql = null;
                SqlParameter[] parms = null;

                // A null i_Keys throws NullReferenceException here, which ends up as
                // SrvcGeneralException.
                if (i_Keys.Count == 0)
                {
                    //アクティベートキーがない場合

                    licenseList = enumNativeOptionLicense(SELECT_NATIVELIC, parms);
                }
                else
                {
                    //アクティベートキーが存在するならば

                    var groupcnt = 0;
                    var divparam = true;

                    // groupcnt is the key count divided by SQLPARAM_LIMIT and rounded up, so no
                    // statement carries more parameters than the limit. divparam stays true only
                    // when the count divides evenly.
                    if (i_Keys.Count % SQLPARAM_LIMIT == 0)
                    {
                        groupcnt = i_Keys.Count / SQLPARAM_LIMIT;
                    }
                    else
                    {
                        groupcnt = (i_Keys.Count / SQLPARAM_LIMIT) + 1;
                        divparam = false;
                    }

                    // Every group takes SQLPARAM_LIMIT keys, except the last group when divparam
                    // is false, which takes the remainder. With a limit of 2 and 5 keys, groupcnt
                    // is 3 and the ranges are (0,2), (2,2) and (4,1).
                    var prmCnt = SQLPARAM_LIMIT;

                    for (var i = 0; i < groupcnt; i++)
                    {
                        if (i == groupcnt - 1)
                        {
                            if (divparam == false)
                            {
                                //最後のループで、パラメータを分けなければならないならば
                                prmCnt = i_Keys.Count % SQLPARAM_LIMIT;
                            }
                        }

                        // The groups start at i * SQLPARAM_LIMIT. Shrinking the last count keeps
                        // the range inside the list; a full-size last range would make GetRange
                        // throw ArgumentException.
                        var IDs = i_Keys.GetRange(
                            i * SQLPARAM_LIMIT,
                            prmCnt);
                        // パラメータの付与
                        var count = 0;
                        // Parameter numbering restarts at 1 in each group. This does not clash,
                        // because each group is sent as its own command with its own parameter
                        // array.
                        var sb = new System.Text.StringBuilder();
                        var prms = new List<SqlParameter>();
                        foreach (var KEY in IDs)
                        {
                            count++;
                            sb.Append(",@LicenseUniqueID" + count.ToString());
                            prms.Add(new SqlParameter("@LicenseUniqueID" + count.ToString(), KEY));
                        }
                        parms = prms.ToArray();
                        // A filtered query uses SELECT_NATIVELIC_ALL as its base, not the
                        // SELECT_NATIVELIC used for the empty case. The comma-stripped name list
                        // is formatted into WHERE_NATIVELIC_UNIQUEID.
                        sql = SELECT_NATIVELIC_ALL + string.Format(
                            WHERE_NATIVELIC_UNIQUEID, sb.ToString().Substring(",".Length));

                        // Results are appended group by group, so the output follows the chunking
                        // of i_Keys, and there is no combined sort across groups.
                        licenseList.AddRange(enumNativeOptionLicense(sql, parms));
                    }
                }
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.ErrorLevel, SrvcTrace.ErrorString(sqle));
                throw new SrvcDataBaseException(
                    ModuleErrId.SqlServerDal,
                    ApiCode.ApplicationLicense.EnumNativeOptionLicense,
                    ERR_MSG_DATABASE,
                    sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.ErrorString(e));
                // 一般エラー
                throw new SrvcGeneralException(
                    ModuleErrId.SqlServerDal,
                    ApiCode.ApplicationLicense.EnumNativeOptionLicense,
                    ERR_GENERAL,
                    e);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }
            return licenseList;
        }

        /// <summary>
        /// Runs the given statement and turns each row into a NativeOptionLicense. It catches
        /// nothing, so a failure here reaches the calling method's catch blocks and is wrapped
        /// there.
        /// </summary>
        private List<NativeOptionLicense> enumNativeOptionLicense(string i_sql, SqlParameter[] i_prms)
        {
            var licenseList = new List<NativeOptionLicense>();
            NativeOptionLicense license = null;

            using (SqlDataReader reader =
                SqlHelper.ExecuteReader(
                    SqlHelper.SQL_CONNECTION_NAME,
                    CommandType.Text,
                    i_sql,
                    i_prms))
            {
                while (reader.Read())
                {
                    // getDeviceSerialNo is called once for each row while this reader is still
                    // open, so a result of n licenses makes n extra calls.
                    license = convertToNativeOption(reader);
                    // デバイスシリアルの付与(単体のライセンスで登録されているデバイスシリアルが必要になるため)
                    license.DeviceSerialNoList = getDeviceSerialNo(
                        license.LicenseUniqueID);
                    licenseList.Add(license);
                }
            }
            // The list is empty when the statement returns no rows; null is never returned.
            return licenseList;
        }
        /// <summary>
        /// Builds one NativeOptionLicenseSet for each filter and NativeAppUniqueID, in filter order
        /// and then ID order, each tagged with the filter's DeviceID and DeviceSerialNo. Filters
        /// with a null DeviceSerialNo, or a null or empty ID list, add nothing to the result.
        /// </summary>
        public List<NativeOptionLicenseSet> EnumNativeOptionLicense(
            List<TargetNativeOptionLicFilter> i_FilterList)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());
            // ●戻り値
            var optionLicenseSetList = new List<NativeOptionLicenseSet>();
            var optionLicenseSet = new NativeOptionLicenseSet();
            optionLicenseSet.NativeOptionLicenceList =
                new List<NativeOptionLicense>();
            // ●Native optionライセンスのセット
            var license = new NativeOptionLicense();
            // ●Native optionライセンスのセットを作る際に取得した情報が保存されている
            var listDict = new Dictionary<long, List<NativeOptionLicense>>();

            try
            {
                #region フィルタ反復処理
                foreach (var fItem in i_FilterList)
                {
                    // ●デバイスシリアルがnullでないならば
                    if (fItem.DeviceSerialNo != null)
                    {
                        // forceEnum is true for an empty serial, which is the common-license case.
                        // Results are cached only then, because the cache key is the
                        // NativeAppUniqueID alone and the query's other parameter is always the
                        // empty string.
                        bool forceEnum = false;

                        #region レコード位置の算出
                        var nativeIDs = fItem.NativeAppUniqueIDList;

                        // ●デバイスシリアルが指定されていない == 共通ライセンスを取得する場合
                        if (fItem.DeviceSerialNo.Length == 0)
                            forceEnum = true;
                        #endregion

                        #region Native Optionライセンスを取得
                        //  ●Native個別オプションライセンスリストが指定されているならば
                        if (nativeIDs != null && nativeIDs.Count != 0)
                        {
                            // A new set is created for each ID, so sets already added to the
                            // result are not changed by later iterations.
                            foreach (var id in nativeIDs)    // NativeAppUniqueIDごとに取得
                            {
                                //  ★初期化
                                optionLicenseSet = new NativeOptionLicenseSet();
                                optionLicenseSet.NativeOptionLicenceList =
                                new List<NativeOptionLicense>();

                                // ●NativeAppUniqueIDをセット
                                optionLicenseSet.NativeAppUniqueID = id;
                                // ●デバイスIDをセット
                                optionLicenseSet.DeviceID = fItem.DeviceID;
                                // ●デバイスシリアルNoをセット
                                optionLicenseSet.DeviceSerialNo = fItem.DeviceSerialNo;

                                #region Dictionary
                                // On a cache hit, the cached list object itself is assigned. Sets
                                // for the same ID across several empty-serial filters therefore
                                // share one list instance, and changing one set's list changes all
                                // of them.
                                if (forceEnum)  // 共通ライセンスのみを対象としているならば
                                {
                                    // 共通ライセンス
                                    var olList = new List<NativeOptionLicense>();
                                    if (listDict.TryGetValue(id, out olList))
                                    {
                                        // ●キャッシュが存在する場合は
                                        optionLicenseSet.NativeOptionLicenceList = olList;
                                        optionLicenseSetList.Add(optionLicenseSet);
                                        //  ★以下の処理を抜ける
                                        continue;
                                    }
                                }
                                #endregion

                                // A non-empty serial always queries the database, so duplicate IDs
                                // in such a filter run the query twice and produce two sets.
                                var sql = SELECT_NATIVEOPTION_FOR_LICSELECT;

                                var prms = new SqlParameter[]
                                {
                                    new SqlParameter(PRM_NATIVEAPP_UNIQUEID, System.Data.SqlDbType.BigInt),
                                    new SqlParameter(PRM_DEVSERIALNO, System.Data.SqlDbType.NVarChar)
                                };

                                // For the common-license case the serial parameter is the empty
                                // string, not DBNull.
                                prms[0].Value = id;
                                prms[1].Value = fItem.DeviceSerialNo;

                                using (SqlDataReader reader =
                                    SqlHelper.ExecuteReader(
                                        SqlHelper.SQL_CONNECTION_NAME,
                                        CommandType.Text,
                                        sql,
                                        prms))
                                {
                                    // These licenses come only from convertToNativeOption; unlike
                                    // the key-based enumeration, no device serial list is attached
                                    // to them.
                                    while (reader.Read())
                                    {
                                        license = convertToNativeOption(reader);
                                        // ●ライセンスリストに追加
                                        optionLicenseSet.NativeOptionLicenceList.Add(license);
                                    }
                                    // The set is added even when no rows come back, leaving it
                                    // with an empty license list. An empty result is cached the
                                    // same way.
                                    optionLicenseSetList.Add(optionLicenseSet);
                                    // ●キャッシュをセットする
                                    // 個別ライセンスの場合にはデバイスによってライセンスの取得結果が異なる
                                    // 共通ライセンスだけを対象とした場合には、キャッシュすることが可能
                                    if (forceEnum)
                                    {
                                        // The indexer overwrites any earlier entry. The cache
                                        // lives only for this call and is rebuilt on the next one.
                                        listDict[id] = optionLicenseSet.NativeOptionLicenceList;
                                    }
                                }
                            }// NativeAppUniqueIDごとに取得
                        }
                        #endregion
                    }
                }
                #endregion
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.ErrorLevel, SrvcTrace.ErrorString(sqle));
                throw new SrvcDataBaseException(
                    ModuleErrId.SqlServerDal,
                    ApiCode.ApplicationLicense.EnumNativeOptionLicense,
                    ERR_MSG_DATABASE,
                    sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.ErrorString(e));
                // 一般エラー
                throw new SrvcGeneralException(
                    ModuleErrId.SqlServerDal,
                    ApiCode.ApplicationLicense.EnumNativeOptionLicense,
                    ERR_GENERAL,
                    e);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }
            return optionLicenseSetList;
        }
        #endregion

        #region Nativeオプションライセンスパッケージ
        /// <summary>
        /// Loads license packages by LicensePackageUniqueID, grouped exactly as in
        /// EnumNativeOptionLicense. SELECT_NATIVEPACKAGE is the base for both the empty case and
        /// the filtered case.
        /// </summary>
        public List<LicensePackage> EnumNativeOptionLicPackage(List<long> i_Keys)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());
            var packList = new List<LicensePackage>();

            try
            {
                string sql = String.Empty;
                SqlParameter[] parms = null;

                // An empty key list runs SELECT_NATIVEPACKAGE on its own with a null parameter
                // array and returns every package.
                if (i_Keys.Count == 0)
                {
                    packList = enumNativeOptionLicPackage(SELECT_NATIVEPACKAGE, parms);
                }
                else
                {
                    var groupcnt = 0;
                    var divparam = true;

                    // Twice the limit gives two full groups: divparam stays true and prmCnt never
                    // changes from SQLPARAM_LIMIT.
                    if (i_Keys.Count % SQLPARAM_LIMIT == 0)
                    {
                        groupcnt = i_Keys.Count / SQLPARAM_LIMIT;
                    }
                    else
                    {
                        groupcnt = (i_Keys.Count / SQLPARAM_LIMIT) + 1;
                        divparam = false;
                    }

                    var prmCnt = SQLPARAM_LIMIT;

                    for (var i = 0; i < groupcnt; i++)
                    {
                        if (i == groupcnt - 1)
                        {
                            if (divparam == false)
                            {
                                //最後のループで、パラメータを分けなければならないならば
                                prmCnt = i_Keys.Count % SQLPARAM_LIMIT;
                            }
                        }

                        // Same remainder rule as for licenses, so the last GetRange stays inside
                        // i_Keys.
                        var IDs = i_Keys.GetRange(
                            i * SQLPARAM_LIMIT,
                            prmCnt);

                        // パラメータの付与
                        var count = 0;
                        var sb = new System.Text.StringBuilder();
                        var prms = new List<SqlParameter>();

                        foreach (var id in IDs)
                        {
                            count++;
                            // Names run @LicensePackageUniqueID1 to @LicensePackageUniqueIDn
                            // within each group and restart in the next one.
                            sb.Append(",@LicensePackageUniqueID" + count.ToString());
                            prms.Add(new SqlParameter("@LicensePackageUniqueID" + count.ToString(), id));
                        }
                        parms = prms.ToArray();
                        sql = SELECT_NATIVEPACKAGE + String.Format(
                            WHERE_PACKAGEUNIQUEID, sb.ToString().Substring(",".Length));

                        // Each group's packages arrive with their licenses already filled in by
                        // enumNativeOptionLicPackage.
                        packList.AddRange(enumNativeOptionLicPackage(sql, parms));
                    }
                }
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.ErrorLevel, SrvcTrace.ErrorString(sqle));
                throw new SrvcDataBaseException(
                    ModuleErrId.SqlServerDal,
                    ApiCode.ApplicationLicense.EnumNativeOptionLicPackage,
                    ERR_MSG_DATABASE,
                    sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.ErrorString(e));
                // 一般エラー
                throw new SrvcGeneralException(
                    ModuleErrId.SqlServerDal,
                    ApiCode.ApplicationLicense.EnumNativeOptionLicPackage,
                    ERR_GENERAL,
                    e);
            }
            finally
            {
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }
            return packList;
        }

        /// <summary>
        /// For each package row, a second query lists the licenses in that package. The outer
        /// reader stays open while the inner one runs, and nothing here catches exceptions.
        /// </summary>
        private List<LicensePackage> enumNativeOptionLicPackage(string i_sql, SqlParameter[] i_prms)
        {
            var packList = new List<LicensePackage>();
            NativeOptionLicense license = null;

            using (SqlDataReader reader =
                SqlHelper.ExecuteReader(
                    SqlHelper.SQL_CONNECTION_NAME,
                    CommandType.Text,
                    i_sql,
                    i_prms))
            {
                while (reader.Read())
                {
                    // convertToLicPackage must leave LicenseList non-null, otherwise the Add below
                    // throws NullReferenceException.
                    var pack = convertToLicPackage(reader);
                    // The package's own ID is formatted into SELECT_NATIVELIC_IN_PACKAGE as text,
                    // so this inner query passes a null parameter array.
                    using (SqlDataReader reader2 =
                                 SqlHelper.ExecuteReader(
                                     SqlHelper.SQL_CONNECTION_NAME,
                                     CommandType.Text,
                                     String.Format(SELECT_NATIVELIC_IN_PACKAGE,
                                         pack.LicensePackageUniqueID.ToString()),
                                     null))
                    {

                        while (reader2.Read())
                        {

                            // Each license also gets its device serial list, one getDeviceSerialNo
                            // call per license, so a package with m licenses makes m extra calls.
                            license = convertToNativeOption(reader2);
                            // デバイスシリアルの付与(単体のライセンスで登録されているデバイスシリアルが必要になるため)
                            license.DeviceSerialNoList = getDeviceSerialNo(
                                license.LicenseUniqueID);
                            pack.LicenseList.Add(license);
                        }
                    }
                    // The package is added only after its inner reader is finished, so each
                    // returned package already holds its full license list.
                    packList.Add(pack);
                }
            }


            // Packages are returned in the outer reader's row order, and each package appears once
            // for each row the outer query returns.
            return packList;
        }
        #endregion

    }
}
