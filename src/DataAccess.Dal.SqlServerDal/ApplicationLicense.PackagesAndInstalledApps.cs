/*
 * Stores and reads license packages and installed-application data in SQL Server. Each public
 * write method opens a connection and one transaction, passes that transaction to private helpers
 * such as removeLicensePackage, setLicensePackage or removeInstalledApp, and then commits, or
 * rolls back and rethrows on any error. The outer handlers log the error, then wrap a SqlException
 * in SrvcDataBaseException and any other exception in SrvcGeneralException, with an ApiCode naming
 * the method. Read paths run a SqlDataReader and map each row into model objects through
 * convertToAppInfo or convertToTargetPackInfo. Every method traces its entry and exit around this
 * work.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.DbUtility;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
	/// <summary>
	/// sql server datadase application(license) operation class
	/// </summary>
	public partial class ApplicationLicense : IApplicationLicense
	{
		#region Public Method

		/// <summary>
		/// Removes the license package.
		/// </summary>
		/// <param name="i_keys">The i_keys.</param>
		public void RemoveLicensePackage(List<Int64> i_keys)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_TRC, SrvcTrace.TraceInString());

			// Holds a comma-prefixed list of parameter names such as ",@UID1,@UID2". The leading
			// comma is stripped before each batch is sent, and sqlprms carries the matching
			// values.
			StringBuilder sql = new StringBuilder();
			List<SqlParameter> sqlprms = new List<SqlParameter>();
			int prmCount = 0;

			try
			{
				using (SqlConnectionFacade connection = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
				using (SqlTransaction tran = connection.BeginTransaction())
				{
					try
					{
						// Splits the keys into batches of at most SQLPARAM_LIMIT parameters. For
						// example, with a limit of 3 and five keys, the loop sends @UID1..@UID3,
						// restarts numbering at @UID1 and sends the last two after the loop. All
						// batches share one transaction, so a failure in a later batch also undoes
						// the earlier ones. An empty list sends nothing and commits an empty
						// transaction.
						foreach (Int64 i_key in i_keys)
						{
							prmCount++;
							sql.Append( ",@UID" + prmCount.ToString() );
							sqlprms.Add(new SqlParameter("@UID" + prmCount.ToString(), i_key));

							//limit on the number of parameters per sql statement
							if (prmCount >= SQLPARAM_LIMIT)
							{
								// Each name was appended with a leading comma, so only the first
								// character has to go to turn ",@UID1,@UID2" into "@UID1,@UID2".
								sql.Remove(0 , ",".Length );
								removeLicensePackage(tran, sql.ToString(), sqlprms.ToArray());
								// Clears the builder and the parameters so the next batch starts
								// empty. A SqlParameter cannot be attached to two commands at
								// once, so the same objects are never reused.
								sql.Remove(0, sql.Length );
								sqlprms.Clear();
								prmCount = 0;
							}
						}
						
						// Sends the leftover keys that did not fill a whole batch. When the key
						// count is an exact multiple of the limit, prmCount is 0 here and nothing
						// is sent.
						if (prmCount > 0)
						{
							sql.Remove(0 , ",".Length );
							removeLicensePackage(tran, sql.ToString(), sqlprms.ToArray());
							sql.Remove(0, sql.Length );
							sqlprms.Clear();
						}

						tran.Commit();
					}
					catch
					{
						// The rollback must happen while the transaction is still open inside the
						// using block. Rethrowing lets the outer handlers choose the wrapping
						// exception type.
						tran.Rollback();
						throw;
					}
				}
			}
			catch (SqlException ex)
			{
				// Exceptions rethrown from the inner catch land here. A SqlException becomes a
				// database error, and anything else, including a null key list, becomes a general
				// error in the next handler.
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCEPTION, SrvcTrace.ErrorString(ex));
				//throw
				throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.RemoveLicensePackage, ERR_MSG_DATABASE, ex);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCEPTION, SrvcTrace.ErrorString(ex));
				//throw
				throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.RemoveLicensePackage, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_TRC, SrvcTrace.TraceOutString());
			}
			return;
		}

		/// <summary>
		/// Sets the license package.
		/// </summary>
		/// <param name="i_LicPackageInfos">The i_ lic package infos.</param>
		public void SetLicensePackage(List<LicensePackage> i_LicPackageInfos)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_TRC, SrvcTrace.TraceInString());

			try
			{
				List<LicensePackage> licPackageInfos = new List<LicensePackage>();
				licPackageInfos = i_LicPackageInfos;

				using (SqlConnectionFacade connection = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
				using (SqlTransaction tran = connection.BeginTransaction())
				{
					try
					{	//Set LicensePackage
						// Writes the package rows first, passing the list by ref. The loop below
						// reads LicensePackageUniqueID from the list as this call leaves it, so
						// license rows are keyed by those ids.
						setLicensePackage(tran, ref licPackageInfos);

						// For each package, writes its license rows, then its native option
						// license rows, then its native application rows, all inside the same
						// transaction.
						foreach (LicensePackage licPackageInfo in licPackageInfos)
						{
							List<License> licenseList = new List<License>();
							licenseList = licPackageInfo.LicenseList;

							//set license table
							setLicense(tran, licPackageInfo.LicensePackageUniqueID, ref licenseList);

							List<NativeOptionLicense> natvieLicList = new List<NativeOptionLicense>();
							// The conversion reads licPackageInfo.LicenseList, not the local
							// licenseList that setLicense may have reassigned through ref.
							natvieLicList = ConvertLicToNativeLic(licPackageInfo.LicenseList);

							//set native option license table
							setNativeOptionLicense(tran, natvieLicList);

							//setNativeApplication
							setNativeApplication(tran,natvieLicList);
						}
						tran.Commit();
					}
					catch
					{
						tran.Rollback();
						throw;
					}
				}
			}
			catch (SqlException ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCEPTION, SrvcTrace.ErrorString(ex));
				//throw
				throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.SetLicensePackage, ERR_MSG_DATABASE, ex);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCEPTION, SrvcTrace.ErrorString(ex));
				//throw
				throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.SetLicensePackage, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_TRC, SrvcTrace.TraceOutString());
			}
			return;
		}

		/// <summary>
		/// Casts each License to NativeOptionLicense and keeps the input order. An empty input
		/// gives an empty list.
		/// </summary>
		private List<NativeOptionLicense> ConvertLicToNativeLic(List<License> i_licList)
		{
			List<NativeOptionLicense> ret = new List<NativeOptionLicense>();

			foreach (License lic in i_licList)
			{
				//License Object -> NativeOptionLicense Object
				NativeOptionLicense nativeLic = new NativeOptionLicense();
				nativeLic = (NativeOptionLicense)lic;
				ret.Add(nativeLic);
			}
			return ret;
		}

		/// <summary>
		/// Sets the used license package.
		/// </summary>
		/// <param name="i_LicensePackageUniqIDs">The i_ license package uniaue ids.</param>
		/// <param name="i_IsUsed">The i_ is used.</param>
		public void SetUsedLicensePackage(List<Int64> i_LicensePackageUniqIDs, LicenseUsed i_IsUsed)
		{
		}

		/// <summary>
		/// Enums the device function id in package.
		/// </summary>
		/// <param name="i_packageID">The i_package ID.</param>
		/// <returns></returns>
		public List<int> EnumDeviceFunctionIdInPackage(Int64 i_packageID)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_TRC, SrvcTrace.TraceInString());

			List<int> deviceFunctionIDs = new List<int>();

			try
			{
				// Binds the package id as a BigInt. The query runs through SqlHelper.ExecuteReader
				// on its own connection, outside any transaction.
				SqlParameter[] sqlPrms = new SqlParameter[] {new SqlParameter("LicensePackageUniqueID", SqlDbType.BigInt, 8)};

				sqlPrms[0].Value = i_packageID;

				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.OTHER_VAL, MSG_EXECUTEREADER);
				using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, SELECT_NATIVEPACK_DEVFUNCID, sqlPrms))
				{
					while (rdr.Read())
					{
						// Rows whose device function id is NULL are skipped. Duplicates are kept
						// as returned, and no rows gives an empty list.
						if (!rdr.IsDBNull(rdr.GetOrdinal(NATIVEAPP_DEVICEFUNCID)))
						{
							//Read NativeApplication Table DevideFunctionID
							deviceFunctionIDs.Add(rdr.GetInt32(rdr.GetOrdinal(NATIVEAPP_DEVICEFUNCID)));
						}
					}
				}
			}
			catch (SqlException ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCEPTION, SrvcTrace.ErrorString(ex));
				//throw
				throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.EnumDeviceFunctionIdInPackage, ERR_MSG_DATABASE, ex);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCEPTION, SrvcTrace.ErrorString(ex));
				//throw
				throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.EnumDeviceFunctionIdInPackage, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_TRC, SrvcTrace.TraceOutString());
			}
			return deviceFunctionIDs;
		}

		/// <summary>
		/// Sets the installed application.
		/// </summary>
		/// <param name="i_DeviceID">The i_device ID.</param>
		/// <param name="i_DeviceType">Type of the i_device.</param>
		public void SetInstalledApplication(Int64 i_DeviceID, DeviceType i_DeviceType)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_TRC, SrvcTrace.TraceInString());

			try
			{
				// An empty filter is passed so that EnumApplication lists applications without
				// narrowing. This read finishes before the transaction below is opened.
				ApplicationFilter filter = new ApplicationFilter();
				//list application
				List<Application> applist = EnumApplication(filter);

				using (SqlConnectionFacade connection = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
				using (SqlTransaction tran = connection.BeginTransaction())
				{
					try
					{
						// Given in the same leading-comma form the batched removals use, so the
						// helper can strip one comma and get "@DeviceID".
						string param = ",@DeviceID";
						SqlParameter[] sqlprms = null;
						sqlprms = new SqlParameter[]
						{
							new SqlParameter("@DeviceID", SqlDbType.BigInt)
						};
						sqlprms[0].Value = i_DeviceID;

						//remove InstalledApp
						removeInstalledApp(tran, param, sqlprms);
						//set InstalledApp
						installedApplicationXML(tran, i_DeviceID, i_DeviceType, applist);
						tran.Commit();
					}
					catch
					{
						tran.Rollback();
						throw;
					}
				}
				// Empties the application list once the transaction has completed. The list is not
				// used after this point.
				if (applist != null)
					applist.Clear();
			}
			catch (SrvcException)
			{
				// Service exceptions, for example from EnumApplication, are rethrown unchanged so
				// they are not wrapped a second time as general errors.
				throw;
			}
			catch (SqlException ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCEPTION, SrvcTrace.ErrorString(ex));
				//throw
				throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.SetInstalledApplication, ERR_MSG_DATABASE, ex);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCEPTION, SrvcTrace.ErrorString(ex));
				//throw
				throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.SetInstalledApplication, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_TRC, SrvcTrace.TraceOutString());
			}
			return;
		}

		/// <summary>
		/// Enums the installed application.
		/// </summary>
		/// <param name="i_DeviceID">The i_device ID.</param>
		/// <returns></returns>
		public List<InstalledApplication> EnumInstalledApplication(Int64 i_DeviceID)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_TRC, SrvcTrace.TraceInString());

			List<InstalledApplication> installedApps = null;
			try
			{
				string bundleCardStatusType;
				string applicationStatusType;
				string unexecutedStatusType;
				//make sql
				bundleCardStatusType = ((int)DeviceApplicationManagement.DataAccess.XML.MEAPApplicationCategoryType.JavaUI).ToString();
				applicationStatusType = ((int)DeviceApplicationManagement.DataAccess.XML.MEAPApplicationCategoryType.Normal).ToString();
				unexecutedStatusType = ((int)DeviceApplicationManagement.DataAccess.XML.MEAPApplicationCategoryType.Unknown).ToString();

				// Only enum constants are formatted into the text; the device id goes through the
				// @DeviceID parameter.
				string sql = SELECT_INSTALLEDAPP + string.Format(WHERE_INSTALLEDAPP,
															bundleCardStatusType + "," + applicationStatusType + "," + unexecutedStatusType);
				//set sql parameter
				SqlParameter[] sqlprms = new SqlParameter[]
				{
					new SqlParameter("@DeviceID", SqlDbType.BigInt)
				};
				sqlprms[0].Value = i_DeviceID;

				//enum
				installedApps = enumInstalledApp(sql, sqlprms);
			}
			catch (SqlException ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCEPTION, SrvcTrace.ErrorString(ex));
				//throw
				throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.EnumInstalledApplication, ERR_MSG_DATABASE, ex);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCEPTION, SrvcTrace.ErrorString(ex));
				//throw
				throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.EnumInstalledApplication, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_TRC, SrvcTrace.TraceOutString());
			}
			return installedApps;
		}

		#endregion

		#region Private

		#region [Method] Application

		/// <summary>
		/// Runs sql on its own connection and maps every row with convertToAppInfo(rdr, false), so
		/// ApplicationStatus is never read here. Exceptions are not caught and reach the caller.
		/// </summary>
		private List<Application> appEnum(string sql, SqlParameter[] sqlprms, bool i_isGetEula)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_TRC, SrvcTrace.TraceInString());

			List<Application> appInfos = new List<Application>();

			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.OTHER_VAL, MSG_EXECUTEREADER);
			using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, sql, sqlprms))
			{
				while (rdr.Read())
				{
					Application appInfo = convertToAppInfo(rdr, false);

					//get eulaInfo
					if (i_isGetEula)
					{
						appInfo.EulaDataList = enumEula(appInfo.AppUniqueID);
					}
					appInfos.Add(appInfo);
				}
			}
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_TRC, SrvcTrace.TraceOutString());

			return appInfos;
		}

		/// <summary>
		/// Maps one reader row into an Application. A NULL column leaves that property at its
		/// default. Every column named here must be in the result set, because GetOrdinal throws
		/// IndexOutOfRangeException for an unknown column name.
		/// </summary>
		private Application convertToAppInfo(SqlDataReader i_rdr, bool i_installedApp)
		{

			Application appInfo = new Application();

			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("AppUniqueID")))
			{
				appInfo.AppUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal("AppUniqueID"));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ApplicationID")))
			{
				appInfo.ApplicationID = i_rdr.GetString(i_rdr.GetOrdinal("ApplicationID"));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(APP_APPVERSION)))
			{
				appInfo.AppVersion = i_rdr.GetString(i_rdr.GetOrdinal(APP_APPVERSION));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(APP_APPNAME)))
			{
				appInfo.AppName = i_rdr.GetString(i_rdr.GetOrdinal(APP_APPNAME));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(APP_APPTYPE)))
			{
				// The stored integer is turned into the category type through
				// intToMEAPApplicationCategoryType rather than by a direct cast.
				appInfo.AppType = intToMEAPApplicationCategoryType(i_rdr.GetInt32(i_rdr.GetOrdinal(APP_APPTYPE)));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(APP_APPDESC)))
			{
				appInfo.AppDesc = i_rdr.GetString(i_rdr.GetOrdinal(APP_APPDESC));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(APP_MANUFACTUERER)))
			{
				appInfo.Manufacturer = i_rdr.GetString(i_rdr.GetOrdinal(APP_MANUFACTUERER));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(APP_APPDOCURL)))
			{
				appInfo.AppDocURL = i_rdr.GetString(i_rdr.GetOrdinal(APP_APPDOCURL));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("LicenseReqd")))
			{
				appInfo.LicenseReqd = i_rdr.GetBoolean(i_rdr.GetOrdinal("LicenseReqd"));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(APP_CONTACTADDR)))
			{
				appInfo.ContactAddr = i_rdr.GetString(i_rdr.GetOrdinal(APP_CONTACTADDR));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(APP_COPYRIGHT)))
			{
				appInfo.Copyright = i_rdr.GetString(i_rdr.GetOrdinal(APP_COPYRIGHT));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(APP_DEVSPECIDS)))
			{
				appInfo.DevSpecID = i_rdr.GetString(i_rdr.GetOrdinal(APP_DEVSPECIDS));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ArchiveName")))
			{
				appInfo.ArchiveName = i_rdr.GetString(i_rdr.GetOrdinal("ArchiveName"));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ArchiveDate")))
			{
				appInfo.ArchiveDate = i_rdr.GetDateTime(i_rdr.GetOrdinal("ArchiveDate"));
			}
			// ApplicationStatus is read only when i_installedApp is true, so queries without that
			// column can pass false. A value not defined in ApplicationStatusType is ignored and
			// the property keeps its default.
			if (i_installedApp)
			{
				if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ApplicationStatus")))
				{
					int applicationStatus = i_rdr.GetInt32(i_rdr.GetOrdinal("ApplicationStatus"));
					//integrity check
					if (Enum.IsDefined(typeof(ApplicationStatusType), applicationStatus))
					{
						appInfo.ApplicationStatus = (DeviceApplicationManagement.DataAccess.XML.ApplicationStatusType)applicationStatus;
					}
				}
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(APP_ISPACKAGE)))
			{
				// Unlike the status, this value is cast with no range check, so any stored integer
				// becomes an IsPackage value.
				appInfo.IsPackage = (IsPackage)i_rdr.GetInt32(i_rdr.GetOrdinal(APP_ISPACKAGE));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(APP_APPLICATIONURL)))
			{
				appInfo.ApplicationUrl = i_rdr.GetString(i_rdr.GetOrdinal(APP_APPLICATIONURL));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("EncryptionID")))
			{
				appInfo.EncryptionID = i_rdr.GetInt32(i_rdr.GetOrdinal("EncryptionID"));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("SettingDataFileUniqueID")))
			{
				appInfo.SettingDataFileUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal("SettingDataFileUniqueID"));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(APP_SERVLETURL)))
			{
				appInfo.ServletURL = i_rdr.GetString(i_rdr.GetOrdinal(APP_SERVLETURL));
			}

			return appInfo;
		}
		#endregion

		#region [Method] TargetPackageInfo

		/// <summary>
		/// Reads only the AppPackageName column. When that column is NULL, PackageName stays at its
		/// default.
		/// </summary>
		private TargetPackageInfo convertToTargetPackInfo(SqlDataReader i_rdr)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_TRC, SrvcTrace.TraceInString());

			TargetPackageInfo targetPackInfo = new TargetPackageInfo();
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("AppPackageName")))
			{
				targetPackInfo.PackageName = i_rdr.GetString(i_rdr.GetOrdinal("AppPackageName"));
			}

			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_TRC, SrvcTrace.TraceOutString());

			return targetPackInfo;
		}

		#endregion

		#region [DataRemove]
		private void removeApplication(SqlTransaction tran, string strpram, SqlParameter[] sqlprms)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_TRC, SrvcTrace.TraceInString());

			#region DAM_Application Table

			string sql = null;

			// strpram must start with a single comma, which is removed here. Only rows that match
			// the IsPackage.Unit value (registered on their own, not for a package) are targeted.
			sql = string.Format(DEL_APP1, (int)IsPackage.Unit, strpram.Substring(",".Length));
			// Runs on the caller's transaction, so the caller decides whether the delete is
			// committed or rolled back.
			Utility.ExecuteNonQuery(tran, CommandType.Text, sql, sqlprms);
			
			#endregion

			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD_TRC, SrvcTrace.TraceOutString());
		}
		#endregion

		#endregion

	}
}
