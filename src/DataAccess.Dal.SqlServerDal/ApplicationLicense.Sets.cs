/*
 * Writes license-package and installed-application data inside a transaction supplied by the
 * caller. setLicensePackage first gives every incoming package an AppPackageName through
 * setAppPackageName, then calls a stored procedure once per package and stores the returned unique
 * ID on that package. setAppPackageName reuses the name of an installed native option package that
 * covers the same applications; otherwise it builds a new name from the archive date and a counter
 * placed after the stored maximum. installedApplicationXML turns the applications reported by a
 * device into InstalledApplication rows, inserting application records it has not seen, and passes
 * the rows to setInstalledApp, which inserts one row per entry. The two remove methods format
 * caller-supplied text into DELETE templates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    partial class ApplicationLicense
    {
        /// <summary>
        /// Remove license package from DamLicensePackage table.
        /// </summary>
        /// <param name="i_tran">SqlTransaction(in) - the instance of SqlTransaction</param>
        /// <param name="i_strPrms">string(in) - target license package uniqueID to remove.</param>
        /// <param name="i_prms">SqlParameter{}(in) - input parameter array of sql statement.</param>
        /// <remarks>本テーブルへの操作はトランザクション機能を使用</remarks>
        private void removeLicensePackage(SqlTransaction i_tran, string i_strPrms, SqlParameter[] i_prms)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());
            // i_strPrms is spliced into the DELETE_LICPACKAGE template as literal SQL text, so it
            // must already be in the form the template expects; only i_prms are sent as bound
            // parameters.
            string sql = string.Format(DELETE_LICPACKAGE, i_strPrms);
            Utility.ExecuteNonQuery(i_tran, System.Data.CommandType.Text, sql, i_prms);
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Set license package on DamLicenscePackage table.
        /// </summary>
        /// <param name="i_tran">SqlTransaction(in) - the instance of SqlTransaction</param>
        /// <param name="io_licPackList">List of struct LicensePackage</param>
        /// <remarks>本テーブルへの操作はトランザクション機能を使用</remarks>
        private void setLicensePackage(SqlTransaction i_tran, ref List<LicensePackage> io_licPackList)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // Create sql parameters. (*Set cach.*)
            SqlParameter[] dbParam = Selnevel.ManagementConsole.DbUtility.SqlHelper.GetCachedParameters(SET_SP_LIPK_NAME);
            // When no array is cached under SET_SP_LIPK_NAME, one is built; the loop below
            // addresses it by position, so the order must stay as follows: 0 package ID, 1 URL, 2
            // name, 3 package type, 4 order type, 5 order version, 6 archive name, 7 archive date,
            // 8 app package name, 9 encryption ID.
            if (dbParam == null)
            {
                dbParam = new SqlParameter[] {
                    new SqlParameter(PRM_LICPACK_PACKFILEID  , System.Data.SqlDbType.NVarChar, 256 ),
                    new SqlParameter("@PackageUrl"           , System.Data.SqlDbType.NVarChar, 2100 ),
                    new SqlParameter(PRM_LICPACK_PACKFILENAME, System.Data.SqlDbType.NVarChar, 128  ),
                    new SqlParameter(PRM_LICPACK_PACKTYPE    , System.Data.SqlDbType.Int              ),
                    new SqlParameter(PRM_LICPACK_ORDERTYPE   , System.Data.SqlDbType.Int              ),
                    new SqlParameter(PRM_LICPACK_ORDERVER    , System.Data.SqlDbType.NVarChar, 10  ),
                    new SqlParameter("@ArchiveName"          , System.Data.SqlDbType.VarChar, 128  ),
                    new SqlParameter("@ArchiveDate"          , System.Data.SqlDbType.DateTime         ),
                    new SqlParameter("@AppPackageName"       , System.Data.SqlDbType.NVarChar, 128 ),
                    new SqlParameter(PRM_LICPACK_ENCRYPTIONID, System.Data.SqlDbType.Int              )
                };
                // Later calls find this array through the same procedure name and skip the
                // construction above.
                Selnevel.ManagementConsole.DbUtility.SqlHelper.CacheParameters(SET_SP_LIPK_NAME, dbParam);
            }

            // Set license pacakge's AppPackageName
            setAppPackageName(ref io_licPackList);

            // The same parameter array is reused for every package, so each slot is overwritten on
            // every iteration and no value can carry over from the previous package.
            foreach (LicensePackage licPackage in io_licPackList)
            {
                // Null strings are sent as DBNull.Value because a parameter whose Value is null is
                // not sent as SQL NULL.
                if (licPackage.PackageID == null)
                {
                    dbParam[0].Value = DBNull.Value;
                }
                else
                {
                    dbParam[0].Value = licPackage.PackageID;
                }

                if (licPackage.PackageUrl == null)
                {
                    dbParam[1].Value = DBNull.Value;
                }
                else
                {
                    dbParam[1].Value = licPackage.PackageUrl;
                }

                if (licPackage.LicPackageName == null)
                {
                    dbParam[2].Value = DBNull.Value;
                }
                else
                {
                    dbParam[2].Value = licPackage.LicPackageName;
                }

                // Both enum values are always sent as their integer values and are never NULL.
                dbParam[3].Value = (int)licPackage.PackageType;
                dbParam[4].Value = (int)licPackage.OrderType;

                if (licPackage.OrderVersion == null)
                {
                    dbParam[5].Value = DBNull.Value;
                }
                else
                {
                    dbParam[5].Value = licPackage.OrderVersion;
                }

                if (licPackage.ArchiveName == null)
                {
                    dbParam[6].Value = DBNull.Value;
                }
                else
                {
                    dbParam[6].Value = licPackage.ArchiveName;
                }

                // DateTime.MinValue is treated as "no archive date" and stored as NULL.
                if (licPackage.ArchiveDate == DateTime.MinValue)
                {
                    dbParam[7].Value = DBNull.Value;
                }
                else
                {
                    dbParam[7].Value = licPackage.ArchiveDate;
                }

                if (licPackage.AppPackageName == null)
                {
                    dbParam[8].Value = DBNull.Value;
                }
                else
                {
                    dbParam[8].Value = licPackage.AppPackageName;
                }

                dbParam[9].Value = licPackage.EncryptionID;

                long scalarUniqueID = 0;
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)(SrvcTrace.TraceLevel.MANAGED_API), MSG_EXECUTESCALAR);
                // The procedure's scalar result (first column of the first row) is converted to
                // long. A null result becomes 0, and a DBNull result makes Convert.ToInt64 throw
                // InvalidCastException.
                scalarUniqueID = Convert.ToInt64(Utility.ExecuteScalar(i_tran, System.Data.CommandType.StoredProcedure, SET_SP_LIPK_NAME, dbParam));
                // The ID is stored on the list element itself, so after the method returns the
                // caller's list holds the new unique IDs.
                licPackage.LicensePackageUniqueID = scalarUniqueID;
            }
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Set package name
        /// </summary>
        /// <param name="io_licPackageList">LicensePackage data</param>
        private void setAppPackageName(ref List<LicensePackage> io_licPackageList)
        {
            // Works in two passes. The first copies the name of an installed native option package
            // whose license list has the same application IDs. The second gives each package that
            // is still unnamed a newly generated name and shares that name with the other unnamed
            // packages that cover the same applications.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // A null or empty list returns at once and issues no queries.
            if (io_licPackageList != null && io_licPackageList.Count > 0)
            {
                // Get native option license packages list
                List<LicensePackage> nativeOptionLicPackList = EnumNativeOptionLicPackage(new List<long>());

                // Check same license package between installing license package and installed native option license package.
                // Find the maching one in the native option package 
                foreach (LicensePackage setLicPack in io_licPackageList)
                {
                    // Null entries are skipped. Because of the break, the first native package
                    // with a matching license list supplies the name.
                    if (setLicPack != null && nativeOptionLicPackList != null && nativeOptionLicPackList.Count > 0)
                    {
                        foreach (LicensePackage nativeLicPack in nativeOptionLicPackList)
                        {
                            if (compareLicenseList(setLicPack.LicenseList, nativeLicPack.LicenseList))
                            {
                                setLicPack.AppPackageName = nativeLicPack.AppPackageName;
                                break;
                            }
                        }
                    }
                }

                // Get native package unique number max
                Int64 nativePackageNumberMax = 0;

                // Get Max id number
                using (SqlDataReader sqlReader = Selnevel.ManagementConsole.DbUtility.SqlHelper.ExecuteReader(Selnevel.ManagementConsole.DbUtility.SqlHelper.SQL_CONNECTION_NAME
                                                        , System.Data.CommandType.Text
                                                        , SELECT_NATIVEPACK_UNIQUEID_MAX
                                                        , null))
                {
                    // Only the first column of the first row is read. A NULL or non-positive value
                    // leaves the counter at 0, so the first generated number is 1.
                    if (sqlReader.Read())
                    {
                        if (!sqlReader.IsDBNull(0) && sqlReader.GetInt64(0) > 0)
                        {
                            nativePackageNumberMax = sqlReader.GetInt64(0);
                        }
                    }
                }

                foreach (LicensePackage licPack in io_licPackageList)
                {
                    if (licPack != null)
                    {
                        if (string.IsNullOrEmpty(licPack.AppPackageName))
                        {
                            // The counter is incremented before it is formatted. For example, with
                            // a stored maximum of 41, the first unnamed group gets 42 and the next
                            // group gets 43. The date part comes from ArchiveDate formatted with
                            // FORMAT_DATETIME. The incremented counter stays in this method and is
                            // not written back here.
                            licPack.AppPackageName = string.Format(FORMAT_PACKAGENAME, licPack.ArchiveDate.ToString(FORMAT_DATETIME), ++nativePackageNumberMax);
                            // This inner pass gives the name just generated to each other
                            // still-unnamed package with a matching application set. Those
                            // packages already have a name when the outer loop reaches them, so
                            // they do not use up a number of their own.
                            foreach (LicensePackage inLicStep2 in io_licPackageList)
                            {
                                if (inLicStep2 != null)
                                {
                                    if (string.IsNullOrEmpty(inLicStep2.AppPackageName))
                                    {
                                        // string.Compare treats two null PackageIDs as equal, so
                                        // packages with the same ID, including two with no ID,
                                        // never receive each other's name here.
                                        if (string.Compare(licPack.PackageID, inLicStep2.PackageID) != 0)
                                        {
                                            if (compareLicenseList(licPack.LicenseList, inLicStep2.LicenseList))
                                            {
                                                inLicStep2.AppPackageName = licPack.AppPackageName;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Compare license lists
        /// </summary>
        /// <param name="i_licListA">License list A</param>
        /// <param name="i_licListB">License list B</param>
        /// <returns>true: compare ok,  false:compare NG</returns>
        private Boolean compareLicenseList(List<License> i_licListA, List<License> i_licListB)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // The result starts as true, so two null lists count as equal.
            bool rs_equalLicList = true;
            if (i_licListA != null && i_licListB != null)
            {
                //condition 2 list with same quantity of applications.
                if (i_licListA.Count == i_licListB.Count)
                {
                    //Check the same application.
                    List<string> licListATmpAppID = new List<string>();
                    foreach (License lic in i_licListB)
                    {
                        if (lic != null)
                        {
                            licListATmpAppID.Add(lic.ApplicationID);
                        }
                    }

                    foreach (License lic in i_licListA)
                    {
                        if (lic != null)
                        {
                            // List.Contains uses default string equality, so application IDs match
                            // only when they are equal with the same case.
                            if (!licListATmpAppID.Contains(lic.ApplicationID))
                            {
                                rs_equalLicList = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Lists of different lengths never match.
                    rs_equalLicList = false;
                }
            }
            else if (i_licListA != null && i_licListB == null)
            {
                // When exactly one list is null, the lists do not match.
                rs_equalLicList = false;
            }
            else if (i_licListA == null && i_licListB != null)
            {
                rs_equalLicList = false;
            }
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            return rs_equalLicList;
        }

        /// <summary>
        /// Installed application for sql server database.
        /// </summary>
        /// <param name="i_tran">SQLTransaction(In) - the instance of SQLTransaction.</param>
        /// <param name="i_DeviceID">long(in) - target device uniqueID.</param>
        /// <param name="i_DeviceType">struct(in) - structer type of device table.</param>
        /// <param name="i_appList">List of struct Application</param>
        /// <remarks>本テーブルへの操作はトランザクション機能を使用</remarks>
        private void installedApplicationXML(
            SqlTransaction i_tran
            , Int64 i_DeviceID
            , DeviceType i_DeviceType
            , List<Application> i_appList
        )
        {
            // Builds one installed-application row per entry the device reports. Meap-family
            // apps not yet known in i_appList are inserted first so their unique ID is available.
            // After the loop, all rows are written through setInstalledApp.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());
            List<Application> appInsertList = null;
            List<InstalledApplication> InstalledList = new List<InstalledApplication>();

            // These two values are declared outside the loop, so an entry whose appType fits
            // neither branch below keeps the kind and native name left by the previous entry. The
            // Meap branch resets the kind but not setNativeApplicationName.
            AppKind setAppKind = AppKind.Meap;
            String setNativeApplicationName = null;

            const int UNIQUE_ZERO = 0;

            // i_DeviceType.installedApplication must not be null. Each element yields exactly one
            // InstalledApplication row.
            for (int i = 0; i < i_DeviceType.installedApplication.Length; i++)
            {
                // Reset for each entry; the value stays 0 when appType fits neither branch.
                Int64 appInstalledCheckedUniqueID = 0;
                bool matchedApp = false;

                // Get InstalledApplication data input
                DateTime installDate;
                // A null or unparsable install date becomes DateTime.MinValue, which
                // setInstalledApp writes as NULL.
                if (DateTime.TryParse(i_DeviceType.installedApplication[i].appDevInfo.installDate, out installDate))
                {
                    //nop
                }
                else
                {
                    installDate = DateTime.MinValue;
                }
                // The device status enum is stored as its integer value.
                int appStatus = (int)i_DeviceType.installedApplication[i].appDevInfo.status;
                LicenseStatusType licStatus = LicenseStatusType.Unknown;
                bool licenseReqd = false;
                String expiresAfter = null;
                DateTime contractEndDate = DateTime.MinValue;

                // Without licenseInfo the row keeps these defaults: status Unknown, license not
                // required, no expiry text and no contract end date.
                if (i_DeviceType.installedApplication[i].licenseInfo != null)
                {
                    licenseReqd = i_DeviceType.installedApplication[i].licenseInfo.licenseReqd;
                    expiresAfter = i_DeviceType.installedApplication[i].licenseInfo.expiresAfter;
                    licStatus = i_DeviceType.installedApplication[i].licenseInfo.licenseStatus;
                    // An unparsable contract end date likewise falls back to MinValue and is
                    // stored as NULL.
                    if (DateTime.TryParse(i_DeviceType.installedApplication[i].licenseInfo.contractEndDate, out contractEndDate))
                    {
                        //nop
                    }
                    else
                    {
                        contractEndDate = DateTime.MinValue;
                    }
                }

                InstalledApplication installedApp;

                // Check standard application
                if (i_DeviceType.installedApplication[i].appDevInfo.appType
                    == MEAPApplicationCategoryType.Normal
                    || i_DeviceType.installedApplication[i].appDevInfo.appType
                    == MEAPApplicationCategoryType.System
                    || i_DeviceType.installedApplication[i].appDevInfo.appType
                    == MEAPApplicationCategoryType.SystemUpgrade
                    || i_DeviceType.installedApplication[i].appDevInfo.appType
                    == MEAPApplicationCategoryType.LoginService
                    || i_DeviceType.installedApplication[i].appDevInfo.appType
                    == MEAPApplicationCategoryType.CpLogin
                    || i_DeviceType.installedApplication[i].appDevInfo.appType
                    == MEAPApplicationCategoryType.Installer
                    || i_DeviceType.installedApplication[i].appDevInfo.appType
                    == MEAPApplicationCategoryType.JavaUI
                  )
                {
                    // Set AppKind as standard app kind
                    setAppKind = AppKind.Meap;
                    // Create new application structer
                    Application app = new Application();
                    app.ApplicationID = i_DeviceType.installedApplication[i].appDevInfo.id;
                    app.AppVersion = i_DeviceType.installedApplication[i].appDevInfo.version;
                    app.AppName = i_DeviceType.installedApplication[i].appDevInfo.name;
                    app.AppType = i_DeviceType.installedApplication[i].appDevInfo.appType;
                    app.LicenseReqd = licenseReqd;
                    // Check same app in DamApplication?
                    foreach (Application appCheck in i_appList)
                    {
                        // Both ID and version are compared ignoring case. The first match in
                        // i_appList supplies the existing AppUniqueID, and no insert follows.
                        if (string.Compare(appCheck.ApplicationID, app.ApplicationID, true) == 0)
                        {
                            if (string.Compare(appCheck.AppVersion, app.AppVersion, true) == 0)
                            {
                                appInstalledCheckedUniqueID = appCheck.AppUniqueID;
                                matchedApp = true;
                                break;
                            }
                        }
                    }
                    //Check new app and insert it to DamApplication table.
                    if (!matchedApp)
                    {
                        // A new single-item list is built for each unmatched application. Its
                        // unique ID is then read back from that list element after setApplication
                        // has run in the same transaction.
                        appInsertList = new List<Application>();
                        appInsertList.Add(app);
                        setApplication(i_tran, appInsertList, UNIQUE_ZERO);
                        appInstalledCheckedUniqueID = appInsertList[0].AppUniqueID;
                    }

                }
                else if (i_DeviceType.installedApplication[i].appDevInfo.appType
                    == MEAPApplicationCategoryType.OptionProduct
                )
                {
                    // Set AppKind as native app kind
                    setAppKind = AppKind.OptionProduct;
                    setNativeApplicationName = i_DeviceType.installedApplication[i].appDevInfo.name;
                    // Option products get an AppUniqueID of -1 and carry their device-reported
                    // name in NativeAppName.
                    appInstalledCheckedUniqueID = -1;
                }

                installedApp = new InstalledApplication();
                installedApp.AppUniqueID = appInstalledCheckedUniqueID;
                installedApp.DeviceID = i_DeviceID;
                installedApp.InstalledDate = installDate;
                // ExpiresAfter is -1 when the text is missing or is not an integer. For example,
                // "30" gives 30, while "30d" or "" gives -1.
                if (string.IsNullOrEmpty(expiresAfter))
                {
                    installedApp.ExpiresAfter = -1;
                }
                else
                {
                    int result = 0;
                    if (int.TryParse(expiresAfter, out result))
                    {
                        installedApp.ExpiresAfter = result;
                    }
                    else
                    {
                        installedApp.ExpiresAfter = -1;
                    }
                }
                installedApp.ApplicationStatus = appStatus;
                installedApp.LicenseStatus = licStatus;
                installedApp.AppKind = setAppKind;
                installedApp.ContractEndDate = contractEndDate;
                installedApp.NativeAppName = setNativeApplicationName;

                InstalledList.Add(installedApp);
            }
            // Execute update query.
            setInstalledApp(i_tran, InstalledList);

            if (appInsertList != null) { appInsertList.Clear(); }
            if (InstalledList != null) { InstalledList.Clear(); }

            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            return;
        }

        /// <summary>
        /// Remove device's installed all apps from DamInstalledApplication table.
        /// </summary>
        /// <param name="tran">SqlTransaction(in) - the instance of SqlTransaction</param>
        /// <param name="strpram">string(in) - device uniqueID happend with comma.</param>
        /// <param name="sqlprms">SqlParameter{}(in) - input parameter array of sql statement.</param>
        /// <remarks>本テーブルへの操作はトランザクション機能を使用</remarks>
        private void removeInstalledApp(
            SqlTransaction tran
            , string strpram
            , SqlParameter[] sqlprms
        )
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());
            string deletesql = null;
            // Substring(",".Length) drops the first character, so strpram is expected to begin
            // with a comma; for example ",12,15" becomes "12,15" in DEL_APPINST. An empty string
            // throws ArgumentOutOfRangeException.
            deletesql = string.Format(DEL_APPINST, strpram.Substring(",".Length));
            //execute
            Utility.ExecuteNonQuery(tran, System.Data.CommandType.Text, deletesql, sqlprms);

            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Add device's installed all apps to DamInstalledApplication table.
        /// </summary>
        /// <param name="tran">SqlTransaction(in) - the instance of SqlTransaction</param>
        /// <param name="i_Installeds">List of struct InstalledApplication</param>
        /// <remarks>本テーブルへの操作はトランザクション機能を使用</remarks>
        private void setInstalledApp(
            SqlTransaction tran
            , List<InstalledApplication> i_Installeds
        )
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // Create insert params
            SqlParameter[] mySqlParameters = new SqlParameter[] { 
                new SqlParameter("@DeviceID", SqlDbType.BigInt)
                , new SqlParameter("@AppUniqueID", SqlDbType.BigInt)
                , new SqlParameter("@LicenseUniqueID", SqlDbType.BigInt)
                , new SqlParameter("@InstalledDate", SqlDbType.DateTime)
                , new SqlParameter(PRM_APPLIC_EXPIRATIONDATE, SqlDbType.DateTime)
                , new SqlParameter(PRM_APPLIC_EXPIRESAFTER , SqlDbType.Int)
                , new SqlParameter(PRAM_APPINST_APPLICATIONSTATUS, SqlDbType.Int)
                , new SqlParameter("@LicenseStatus", SqlDbType.Int)
                , new SqlParameter("@AppKind", SqlDbType.Int)
                , new SqlParameter("@NativeAppName", SqlDbType.NVarChar)
                , new SqlParameter(PRM_APPLIC_CONTRACTENDDATE, SqlDbType.DateTime)
            };

            // i_Installeds must not be null; an empty list executes nothing.
            foreach (InstalledApplication installedApp in i_Installeds)
            {
                mySqlParameters[0].Value = installedApp.DeviceID;
                mySqlParameters[1].Value = installedApp.AppUniqueID;
                // A LicenseUniqueID of 0 means no license and is stored as NULL.
                if (installedApp.LicenseUniqueID == 0)
                {
                    mySqlParameters[2].Value = DBNull.Value;
                }
                else
                {
                    mySqlParameters[2].Value = installedApp.LicenseUniqueID;
                }
                // As elsewhere in this class, DateTime.MinValue stands for "no date" and becomes
                // NULL.
                if (installedApp.InstalledDate.Equals(DateTime.MinValue)) //default value minus
                {
                    mySqlParameters[3].Value = DBNull.Value; //default null
                }
                else
                {
                    mySqlParameters[3].Value = installedApp.InstalledDate;
                }
                if (installedApp.ExpirationDate.Equals(DateTime.MinValue)) //default value minus
                {
                    mySqlParameters[4].Value = DBNull.Value; //default null
                }
                else
                {
                    mySqlParameters[4].Value = installedApp.ExpirationDate;
                }
                // ExpiresAfter is always sent as a number, so -1 rather than NULL marks a missing
                // or unparsable value.
                mySqlParameters[5].Value = installedApp.ExpiresAfter;
                mySqlParameters[6].Value = installedApp.ApplicationStatus;
                mySqlParameters[7].Value = (Int32)installedApp.LicenseStatus;
                mySqlParameters[8].Value = (Int32)installedApp.AppKind;
                // The native application name is only set for option products, and a null name is
                // stored as NULL.
                if (installedApp.NativeAppName == null)
                {
                    mySqlParameters[9].Value = DBNull.Value;
                }
                else
                {
                    mySqlParameters[9].Value = installedApp.NativeAppName;
                }
                if (installedApp.ContractEndDate == DateTime.MinValue)
                {
                    mySqlParameters[10].Value = DBNull.Value;
                }
                else
                {
                    mySqlParameters[10].Value = installedApp.ContractEndDate;
                }

                //execute
                Utility.ExecuteNonQuery(tran, System.Data.CommandType.Text, SET_INSTALLED, mySqlParameters);
            }

            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
        }
    }
}
