/*
 * Reads license package rows from SQL Server into LicensePackage objects. enumLicPackage and
 * readLicensePackage both run caller-supplied SQL text with its parameters through
 * SqlHelper.ExecuteReader on the named connection, then hand each row to ConvertToLicPackInfo.
 * They differ only in failure handling: enumLicPackage writes an error-level trace of the
 * exception before rethrowing it, while readLicensePackage lets it propagate without that trace.
 */
using System;
using System.Collections.Generic;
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
        /// Select - enumerate license package list.
        /// </summary>
        /// <param name="i_sql">string(in) - sql statement.</param>
        /// <param name="i_sqlprms">SqlParameter{}(in) - input parameter array of sql statement.</param>
        /// <param name="i_installedApp">bool(in) - installed application flag.</param>
        /// <returns>List&lt;LicensePackage> - license package model</returns>
        private List<LicensePackage> enumLicPackage(string i_sql, SqlParameter[] i_sqlprms, bool i_installedApp)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            List<LicensePackage> rs_licPackList = null;
            SrvcValidateException srvcVEx = null;

            try
            {
                // The list is created before the query runs, so a query that returns no rows
                // yields an empty list rather than null.
                rs_licPackList = new List<LicensePackage>();
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)(SrvcTrace.TraceLevel.MANAGED_API), MSG_EXECUTEREADER);
                // The using block disposes the reader even when a row conversion throws; packages
                // are appended in the order the reader returns rows.
                using (SqlDataReader reader = Selnevel.ManagementConsole.DbUtility.SqlHelper.ExecuteReader(Selnevel.ManagementConsole.DbUtility.SqlHelper.SQL_CONNECTION_NAME, System.Data.CommandType.Text, i_sql, i_sqlprms))
                {
                    while (reader.Read())
                    {
                        LicensePackage licPackage = ConvertToLicPackInfo(reader, i_installedApp);
                        rs_licPackList.Add(licPackage);
           }
                }
            }
            catch (Exception ex)
            {
                // Dump source exception.
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel.ERROR), SrvcTrace.ErrorString(ex));
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the database or conversion error itself after it has been traced.
                throw;
            }
            if (srvcVEx != null)
            {
                throw srvcVEx;
            }
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            // The exit trace is only written on the success path.
            return rs_licPackList;
        }

        /// <summary>
        /// Maps rows exactly like enumLicPackage but has no catch block, so any exception leaves
        /// without an error-level trace and without the exit trace.
        /// </summary>
        private List<LicensePackage> readLicensePackage(string i_sql, SqlParameter[] i_sqlprms, bool i_installedLic)
        {

            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            List<LicensePackage> rs_licPackList = null;
            rs_licPackList = new List<LicensePackage>();

            SrvcTrace.WriteLine((SrvcTrace.TraceLevel.MANAGED_API), MSG_EXECUTEREADER);
            using (SqlDataReader reader = Selnevel.ManagementConsole.DbUtility.SqlHelper.ExecuteReader(Selnevel.ManagementConsole.DbUtility.SqlHelper.SQL_CONNECTION_NAME, System.Data.CommandType.Text, i_sql, i_sqlprms))
            {
                while (reader.Read())
                {
                    LicensePackage licPackage = ConvertToLicPackInfo(reader, i_installedLic);
                    rs_licPackList.Add(licPackage);
                }
            }

            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());

            return rs_licPackList;
        }

        /// <summary>
        /// Convert from database column type to C# object type.(DamLicensePackage table)
        /// </summary>
        /// <param name="i_rdr">SqlReader(in) - the instance of data reader.</param>
        /// <returns>LicensePackage - LicensePackage model.</returns>
        private LicensePackage ConvertToLicPackInfo(SqlDataReader i_rdr, bool i_installedLic)
        {
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // Each property whose column is DB NULL keeps whatever default a new LicensePackage
            // has. GetOrdinal throws IndexOutOfRangeException for a column name not in the result
            // set, so the SQL must select LicensePackageUniqueID, PackageUrl and the
            // LICPACK_PACKFILEID and LICPACK_PACKFILENAME columns.
            LicensePackage rs_licPackInfo = new LicensePackage();

            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("LicensePackageUniqueID")))
            {
                // GetInt64 requires the column to hold a bigint value; another SQL type throws
                // InvalidCastException.
                rs_licPackInfo.LicensePackageUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal("LicensePackageUniqueID"));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LICPACK_PACKFILEID)))
            {
                rs_licPackInfo.PackageID = i_rdr.GetString(i_rdr.GetOrdinal(LICPACK_PACKFILEID));
            }

            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("PackageUrl")))
            {
                rs_licPackInfo.PackageUrl = i_rdr.GetString(i_rdr.GetOrdinal("PackageUrl"));
            }

            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LICPACK_PACKFILENAME)))
            {
                rs_licPackInfo.LicPackageName = i_rdr.GetString(i_rdr.GetOrdinal(LICPACK_PACKFILENAME));
            }

            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());

            return rs_licPackInfo;
        }
    }
}
