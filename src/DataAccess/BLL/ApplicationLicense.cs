/*
 * Business-layer facade that checks arguments and forwards requests about applications, native
 * applications, licenses, native option licenses, license packages and the applications installed
 * on devices to one data-access object, m_dal. That object is built by the DAL factory once per
 * instance and checked for null in the constructor; it is the only state the methods share. Most
 * methods follow one pattern: trace entry, reject bad arguments, call the DAL inside try, rethrow
 * SrvcException unchanged, log any other exception and wrap it in SrvcGeneralException tagged with
 * the BLL module ID and the method's ApiCode, then trace exit in finally. Many list-taking reads
 * turn a null argument into an empty list before the DAL call, while checks and writes usually
 * reject null instead. SetInstalledApplication also goes through the Device business class before
 * it writes installed applications.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL
{
	/// <summary>
	/// This class defines the BLL of Application.
	/// </summary>
	public class ApplicationLicense
	{
		#region Code Declaration
		/// <summary>
		/// dal component object
		/// </summary>
		IDAL.IApplicationLicense m_dal = DataAccess.DALFactory.DataAccess.CreateApplicationLicense();

		/// <summary>
		/// Error message
		/// </summary>
		private const string ERR_GENERAL = "general error.";
		/// <summary>
		/// Message for the constructor failure raised when the DAL factory hands back null; nothing
		/// else in the class uses it.
		/// </summary>
		private const string ERR_MSG = "m_dal is null.";
		/// <summary>
		/// Message used by the positive-key range checks. It is also used by the empty-string
		/// checks in EnumNativeApplication(string), GetNativeApplication and
		/// EnumLicUsedInfo(string), and by the null check on the device ID list in
		/// EnumInstalledApplication.
		/// </summary>
		private const string ERR_MSG_PARAMETER_ZERO = "Parameter Less than 0.";
		/// <summary>
		/// Message for null or empty arguments. SetInstalledApplication also uses it when the
		/// device ID is zero or negative.
		/// </summary>
		private const string ERR_MSG_PARAMETER_NULL = "Parameter is null.";
		#endregion

		#region Constructor Declaration
		/// <summary>
		/// Constructor
		/// </summary>
		public ApplicationLicense()
		{
			// Tracing for the class is started with the information XML file. The m_dal field
			// initializer has already run at this point, because C# runs field initializers before
			// the constructor body.
			SrvcTrace.TraceStart(typeof(ApplicationLicense), Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

			// If the factory returned null the instance cannot work, so construction fails here
			// rather than on the first DAL call; the methods below dereference m_dal without
			// checking it again.
			if (m_dal == null)
			{
				throw new SrvcNullReferenceException(ModuleErrId.BLL, ApiCode.ApplicationLicense.Constructer, ERR_MSG);
			}
		}
		#endregion

		#region Public Methods

        #region Application

		/// <summary>
		/// GetAppListFull
		/// </summary>
		/// <param name="i_getAppListFilter">Filter of Application to be retrieved</param>
		/// <returns>List of Application which matches the filter</returns>
        public List<Application> ApplicationFullList(GetAppListFilter i_getAppListFilter)
		{
			// Entry trace. The matching exit trace sits in finally, so it is written both on
			// success and when an exception leaves the try block.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			// Starts empty, so that a null filter gives an empty list and the DAL is never called.
			List<Application> list = new List<Application>();
			try
			{
				// A null filter is not an error here: no exception is thrown and the caller gets
				// the empty list.
				if (i_getAppListFilter != null)
				{
                    list = m_dal.ApplicationFullList(i_getAppListFilter);
				}
			}
			catch (SrvcException)
			{
				// Exceptions already in the Srvc family pass through unchanged and keep the error
				// code set below this layer. This catch has to come before the general one, and C#
				// enforces that order.
				throw;
			}
			catch (Exception ex)
			{
				// Any other exception is logged at error level and then wrapped in
				// SrvcGeneralException with the BLL module ID, this method's ApiCode and the
				// original exception as inner exception, so callers see a single exception family.
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.ApplicationFullList, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return list;
		}

		/// <summary>
		/// Get Application Information.
		/// </summary>
		/// <param name="i_appId">App ID</param>
		/// <returns>The application list</returns>
		public List<Application> EnumApplication(string i_appId)
		{
			// Unlike the filter overload, this one requires an application ID.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
			List<Application> list = null;

			// Null or empty IDs are rejected before the try block, so for this case the exit trace
			// in finally is not written.
			if (string.IsNullOrEmpty(i_appId))
			{
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumApplication_ikey, ERR_MSG_PARAMETER_NULL);
			}
			try
			{
				// The result starts as null and no empty-list default is set in this overload; the
				// caller receives exactly what the DAL returns.
				list = m_dal.EnumApplication(i_appId);
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumApplication_ikey, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return list;
		}

		/// <summary>
		/// Get Application Information.
		/// </summary>
		/// <param name="i_Filter">Filter</param>
		/// <returns>The application list</returns>
		public List<Application> EnumApplication(ApplicationFilter i_Filter)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			List<Application> list = null;
			try
			{

                // A null filter is replaced by a newly built ApplicationFilter, so passing null
                // behaves the same as passing a default filter.
                list = m_dal.EnumApplication(i_Filter ?? new ApplicationFilter());
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumApplication_iFilter, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return list;
		}

		/// <summary>
		/// Get Application Information. (function for I/F)
		/// </summary>
		/// <param name="i_key">Primary Key</param>
		/// <returns>application</returns>
		public Application GetApplication(long i_key)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			Application application = null;
			// Keys must be positive. For example 5 passes, while 0 and -3 throw before any DAL
			// access.
			if (i_key <= 0)
			{
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.GetApplication_ikey, ERR_MSG_PARAMETER_ZERO);
			}
			try
			{
				// Builds a one-key filter and reuses the filter-based DAL enumeration instead of a
				// dedicated lookup. For key 42 the filter's AppUniqIDs is the list [42].
				ApplicationFilter filter = new ApplicationFilter();
				List<long> keys = new List<long>();
				keys.Add(i_key);

				filter.AppUniqIDs = keys;
				List<Application> list = null;
                list = m_dal.EnumApplication(filter);
				// Only the first entry of the result is taken. When nothing matches, the method
				// returns null and does not throw.
				if (list.Count > 0)
				{
					application = list[0];
				}
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.GetApplication_ikey, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return application;
		}

		/// <summary>
		/// Get Application Information.
		/// </summary>
		/// <param name="i_AppID">App ID</param>
		/// <param name="i_AppVer">The version of app</param>
		/// <returns>Application Information</returns>
		public Application GetApplication(string i_AppID, string i_AppVer)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			Application application = null;
			// Both the ID and the version are required. Both checks report the same ApiCode, so
			// the error code alone does not show which argument was missing.
			if (string.IsNullOrEmpty(i_AppID))
			{
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.GetApplication_iAppId, ERR_MSG_PARAMETER_NULL);
			}
			if (string.IsNullOrEmpty(i_AppVer))
			{
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.GetApplication_iAppId, ERR_MSG_PARAMETER_NULL);
			}
			try
			{
				// The two-part lookup is left entirely to the DAL. This layer applies no filter
				// and no first-match logic of its own.
				application = m_dal.GetApplication(i_AppID, i_AppVer);
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.GetApplication_iAppId, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return application;
		}

		/// <summary>
		/// Get Application Information.
		/// </summary>
		/// <param name="i_AppID">App ID</param>
		/// <returns>Application Information</returns>
		public Application GetApplication(string i_AppID)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
			// Same mandatory-ID rule and the same ApiCode as the two-argument overload, but this
			// check runs before the local variable is declared. It still runs before the try, so a
			// rejected ID gets no exit trace.
			if (string.IsNullOrEmpty(i_AppID))
			{
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.GetApplication_iAppId, ERR_MSG_PARAMETER_NULL);
			}
			Application application = null;
			try
			{
				application = m_dal.GetApplication(i_AppID);
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.GetApplication_iAppId, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return application;
		}

        /// <summary>
        /// Removes existing Applications.
        /// </summary>
        /// <param name="i_keys">List of primary key</param>
        /// <returns>List of deleted Application</returns>
        public List<string> RemoveApplication(List<long> i_keys)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // Defaults to an empty list, so null keys skip the DAL and report that nothing was
            // removed. An empty key list is still passed to the DAL.
            List<string> removedList = new List<string>();
            try
            {
                if (i_keys != null)
                {
                    removedList = m_dal.RemoveApplication(i_keys);
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.RemoveApplication, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
            return removedList;
        }

        /// <summary>
        /// Registers the class Application.
        /// </summary>
        /// <param name="i_appInfo">Application data in form of class</param>
        public void SetApplication(Application i_appInfo)
		{
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			// Only null is rejected; this layer does not check the fields of the application.
			if (i_appInfo == null)
			{
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetApplication_iAppliInfo, ERR_MSG_PARAMETER_NULL);
			}

			try
			{
				// Wraps the single application in a one-element list so that both SetApplication
				// overloads use the same list-based DAL call.
				System.Collections.Generic.List<Application> listdata = new List<Application>();
				listdata.Add(i_appInfo);
				m_dal.SetApplication(listdata);
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetApplication_iAppliInfo, ERR_GENERAL, ex);
			}
			finally
			{
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// Registers the class Application.
		/// </summary>
		/// <param name="i_appInfoList">Application data in form of class</param>
		public void SetApplication(List<Application> i_appInfoList)
		{
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			// Only null is rejected. An empty list is forwarded to the DAL as it is.
			if (i_appInfoList == null)
			{
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetApplication_iAppliInfoList, ERR_MSG_PARAMETER_NULL);
			}

			try
			{
				m_dal.SetApplication(i_appInfoList);
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetApplication_iAppliInfoList, ERR_GENERAL, ex);
			}
			finally
			{
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
		}

        /// <summary>
        /// Check whether the deleted application is in use in user groups.
        /// </summary>
        /// <param name="i_keys">List of primary key of Application to be deleted</param>
        /// <returns>List of primary key of Application being used by user groups </returns>
        public List<long> CheckApplications(List<long> i_keys)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            List<long> checkedKeys = null;
            // Null keys are rejected here instead of being turned into an empty list as the
            // enumeration methods do. An empty list still reaches the DAL.
            if (i_keys == null)
            {
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.CheckApplications, ERR_MSG_PARAMETER_NULL);
            }
            try
            {
                checkedKeys = m_dal.CheckApplications(i_keys);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.CheckApplications, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
            return checkedKeys;
        }

        /// <summary>
        /// Update URL of Application screen servlet
        /// </summary>
        /// <param name="i_key">Application key</param>
        /// <param name="i_appServletAddress">Application screen servlet</param>
        /// <returns>Servlet updating result</returns>
        public ServletUpdateResult SetAppServletAddress(long i_key, string i_appServletAddress)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // OtherError is only a starting value. Every path either overwrites it with the DAL
            // result or throws, so the method never returns it unchanged.
            ServletUpdateResult servletUpdateResult = ServletUpdateResult.OtherError;

            // The key must be positive. The servlet address is not checked, so null or empty
            // strings reach the DAL.
            if (i_key <= 0)
            {
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetAppServletAddress, ERR_MSG_PARAMETER_ZERO);
            }


            try
            {
                servletUpdateResult = m_dal.SetAppServletAddress(i_key, i_appServletAddress);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetAppServletAddress, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }

            return servletUpdateResult;
        }

        /// <summary>
        /// Update Setting data file of native Application.
        /// </summary>
        /// <param name="i_appKeys">Native Application key list</param>
        /// <param name="i_settingDataFileKey">Setting data file unique key</param>
        /// <returns>Setting data file updating result</returns>
        public SettingDataFileAddData SetAppSettingDataFile(List<long> i_appKeys, long i_settingDataFileKey)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // As with the servlet result, this default is replaced by the DAL result on success;
            // on failure the method throws, so the caller never receives the default.
            SettingDataFileAddData settingDataFileAddData = new SettingDataFileAddData();

            if (i_appKeys == null)
            {
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetAppSettingDataFile, ERR_MSG_PARAMETER_NULL);
            }

            // This check uses < 0, not <= 0 like the other key checks, so a setting data file key
            // of 0 is accepted and -1 is rejected. The application key list may be empty but not
            // null.
            if (i_settingDataFileKey < 0)
            {
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetAppSettingDataFile, ERR_MSG_PARAMETER_ZERO);
            }

            try
            {
                settingDataFileAddData = m_dal.SetAppSettingDataFile(i_appKeys, i_settingDataFileKey);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetAppSettingDataFile, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }

            return settingDataFileAddData;
        }

        #endregion

        #region App Basic Info

        /// <summary>
        /// Gets all native Application data from database.
        /// </summary>
        /// <param name="i_Keys">Keys to filter</param>
        /// <returns>Native Applications that match the filters</returns>
        public List<NativeApplication> EnumNativeApplication(List<long> i_Keys)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // Null keys become an empty list before the call, so in this overload the DAL always
            // receives a non-null list.
            List<NativeApplication> nativeAppInfo = new List<NativeApplication>();
            try
            {
                nativeAppInfo = m_dal.EnumNativeApplication(i_Keys ?? new List<long>());
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumNativeApplication, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }

            return nativeAppInfo;
        }

		/// <summary>
		/// Gets all native Application data from database.
		/// </summary>
		/// <param name="i_AppPackName">Application Package Name</param>
		/// <returns>Native Application list</returns>
		public List<NativeApplication> EnumNativeApplication(string i_AppPackName)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			List<NativeApplication> nativeAppInfo = new List<NativeApplication>();
			try
			{
				// This check is inside the try. When it throws, the exception goes through the
				// catch clauses and the exit trace in finally is still written, unlike the
				// overloads that check before the try.
				if (string.IsNullOrEmpty(i_AppPackName))
				{
					throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumNativeApplication, ERR_MSG_PARAMETER_ZERO);
				}
				nativeAppInfo = m_dal.EnumNativeApplication(i_AppPackName);
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumNativeApplication, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return nativeAppInfo;
		}

		/// <summary>
		/// Gets all native Application data from database. For business class screen.
		/// </summary>
		/// <returns>Application list</returns>
		public List<NativeApplication> EnumNativeApplication_AppSelect()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			List<NativeApplication> nativeAppInfo = new List<NativeApplication>();
			try
			{
				// No argument and no filtering at this layer: the list is exactly what the DAL
				// selection returns.
				nativeAppInfo = m_dal.EnumNativeApplication_AppSelect();
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumNativeApplication_AppSelect, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return nativeAppInfo;
		}

		/// <summary>
		/// Gets native Application data from database.
		/// </summary>
		/// <param name="i_AppID">Application ID</param>
		/// <returns>Native Application</returns>
		public NativeApplication GetNativeApplication(string i_AppID)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			// mandatory check
			if (string.IsNullOrEmpty(i_AppID))
			{
				// Errors from this single lookup, including this argument check, are reported
				// under the EnumNativeApplication ApiCode, the same code the enumeration overloads
				// use.
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumNativeApplication, ERR_MSG_PARAMETER_ZERO);
			}
			NativeApplication nativeAppInfo = null;
			try
			{
				// Looks up one native application by ID; whatever the DAL returns is handed back
				// unchanged.
				nativeAppInfo = m_dal.GetNativeApplication(i_AppID);
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumNativeApplication, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return nativeAppInfo;
		}

		/// <summary>
		/// Get the app info covered by the app package designated .
		/// </summary>
		/// <param name="i_Keys">package name key</param>
		/// <returns>collection of app info</returns>
		public List<TargetPackageInfo> EnumTargetPackageInfo(List<string> i_Keys)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			List<TargetPackageInfo> targetPackageList = new List<TargetPackageInfo>();
			try
			{
				// A null package-name list becomes an empty list. Failures are reported under the
				// EnumApplicationPackage ApiCode.
				targetPackageList = m_dal.EnumTargetPackageInfo(i_Keys ?? new List<string>());
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumApplicationPackage, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return targetPackageList;
		}

		/// <summary>
		/// Check whether the application package to install already exist.
		/// </summary>
		/// <param name="i_PackageNameList">the list of application package name</param>
		/// <returns>the check result</returns>
		public Boolean CheckTargetPackage(List<string> i_PackageNameList)
		{
            bool isExist = false;
            try
            {
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
			return isExist;
		}
		#endregion

		#region License

		/// <summary>
		/// Retrieves a license.
		/// </summary>
		/// <param name="i_key">Primary key of license to be retrieved</param>
		/// <returns>License which matches the primary key</returns>
		public Model.ApplicationLicense GetLicense(long i_key)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			Model.ApplicationLicense license = null;
			// Same positive-key rule as GetApplication(long). For key 7 the filter is built with
			// LicenseUniqIDs set to [7].
			if (i_key <= 0)
			{
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.GetLicense, ERR_MSG_PARAMETER_ZERO);
			}

			try
			{
				LicenseFilter filter = new LicenseFilter();

				List<long> licenseIdlist = new List<long>();
				licenseIdlist.Add(i_key);
				filter.LicenseUniqIDs = licenseIdlist;
				// Only this single-license path sets IsGetCounter to true. Through
				// EnumLicense(LicenseFilter) the caller's own filter decides the flag.
				filter.IsGetCounter = true;
				List<Model.ApplicationLicense> licenseList = new List<Model.ApplicationLicense>();
				licenseList = m_dal.EnumLicense(filter);
				// The first match is returned; when nothing matches, the result is null.
				if (licenseList.Count > 0)
				{
					license = licenseList[0];
				}
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.GetLicense, ERR_GENERAL, ex);
			}
			finally
			{
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return license;
		}

		/// <summary>
        /// Gets all Application Licenses from database by the filter.
		/// </summary>
        /// <param name="i_Filter">LicenseFilter</param>
		/// <returns>List of Licenses that match the filter</returns>
        public List<Model.ApplicationLicense> EnumLicense(LicenseFilter i_Filter)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			List<Model.ApplicationLicense> licenseList = null;
			try
			{
                // A null filter is replaced by a default LicenseFilter. The result starts as null
                // and ends up as whatever the DAL returns.
                licenseList = m_dal.EnumLicense(i_Filter ?? new LicenseFilter());
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumLicense, ERR_GENERAL, ex);
			}
			finally
			{
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return licenseList;
		}

        /// <summary>
        /// Gets all Application Licenses from database by the list of filter
        /// </summary>
        /// <param name="i_Filter">the list of TargetAppLicenseFilter</param>
        /// <returns>Application Licenses match the filters</returns>
        public List<ApplicationLicenseSet> EnumLicense(List<TargetAppLicenseFilter> i_Filter)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            List<ApplicationLicenseSet> applicationLicenseList = new List<ApplicationLicenseSet>();
            try
            {
                // A null list of filters becomes an empty list; the grouping into
                // ApplicationLicenseSet entries comes from the DAL.
                applicationLicenseList = m_dal.EnumLicense(i_Filter ?? new List<TargetAppLicenseFilter>());
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumLicense, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
            
            return applicationLicenseList;
        }

		/// <summary>
        /// Gets all Application Licenses from database by the list of primary keys.
		/// </summary>
        /// <param name="i_Keys">the list of primary keys</param>
        /// <returns>Application Licenses that match the list of primary keys</returns>
		public List<Model.ApplicationLicense> EnumLicense(List<long> i_Keys)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			List<Model.ApplicationLicense> licenseList = new List<Model.ApplicationLicense>();
			try
			{
				// Same null-to-empty rule for primary keys. An empty list is still forwarded to
				// the DAL.
				licenseList = m_dal.EnumLicense(i_Keys ?? new List<long>());
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumLicense, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return licenseList;
		}

		/// <summary>
		/// Gets all License data from database.
		/// </summary>
		/// <param name="i_LicIdList">License ID list</param>
		/// <returns>License list</returns>
		public List<License> EnumLicense(List<string> i_LicIdList)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			List<License> licenseInfoList = new List<License>();
			try
			{
				// Null or empty ID lists return an empty list without touching the DAL. This
				// differs from the key overload, which forwards an empty list.
				if (i_LicIdList != null && i_LicIdList.Count > 0)
				{
					licenseInfoList = m_dal.EnumLicense(i_LicIdList);
				}
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumLicense, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
			return licenseInfoList;
		}

		/// <summary>
		/// Retrieves license used.
		/// </summary>
		/// <param name="i_LicUniqueId">license unique id</param>
		/// <returns>License value list</returns>
		public List<string> EnumLicUsedInfo(long i_LicUniqueId)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
			List<string> licUsedInfo = null;
			// License unique IDs must be positive; 0 and negative values throw before the try.
			if (i_LicUniqueId <= 0)
			{
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumLicUsedInfo, ERR_MSG_PARAMETER_ZERO);
			}
			try
			{
				licUsedInfo = m_dal.EnumLicUsedInfo(i_LicUniqueId);
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumLicUsedInfo, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
			return licUsedInfo;
		}


		/// <summary>
		/// Retrieves license used information
		/// </summary>
		/// <param name="i_deviceSerialNo">device serial number</param>
		/// <returns>License unique ID</returns>
        public List<long> EnumLicUsedInfo(string i_deviceSerialNo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            List<long> licUsedInfo = new List<long>();
            // The serial number must be non-empty. This overload calls the DAL's
            // EnumUsedLicenseUniqueID and returns license unique IDs as longs, where the other
            // overload returns strings.
            if (string.IsNullOrEmpty(i_deviceSerialNo))
            {
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumLicUsedInfo, ERR_MSG_PARAMETER_ZERO);
            }
            try
            {
                licUsedInfo = m_dal.EnumUsedLicenseUniqueID(i_deviceSerialNo);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumLicUsedInfo, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
            return licUsedInfo;
        }

		/// <summary>
		/// Registers the class License.
		/// </summary>
		/// <param name="i_AppLicList">License data in form of class</param>
		public void SetLicense(List<Model.ApplicationLicense> i_AppLicList)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			// Only null is rejected. The DAL's SetAppLicense receives the list unchanged, whether
			// or not it is empty.
			if (i_AppLicList == null)
			{
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetLicense_iLicenseinfoList, ERR_MSG_PARAMETER_NULL);
			}

			try
			{
				m_dal.SetAppLicense(i_AppLicList);
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetLicense_iLicenseinfoList, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// Record the information about the license used by the device.
		/// </summary>
        /// <param name="i_DeviceSerialNo">device serial number</param>
		/// <param name="i_LicenseUniqIDs">the list of license unique id which used by device</param>
        public void SetLicUsedInfo(string i_DeviceSerialNo, List<long> i_LicenseUniqIDs)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // The serial number and the ID list are each checked only for null. An empty serial
            // string passes here, while EnumLicUsedInfo(string) rejects it.
            if (i_DeviceSerialNo == null)
            {
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetLicUsedInfo, ERR_MSG_PARAMETER_NULL);
            }
			if (i_LicenseUniqIDs == null)
			{
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetLicUsedInfo, ERR_MSG_PARAMETER_NULL);
			}

			try
			{
                m_dal.SetLicUsedInfo(i_DeviceSerialNo, i_LicenseUniqIDs);
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetLicUsedInfo, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// Check if a license exists.
		/// </summary>
		/// <param name="i_licenseIDs">license IDs</param>
		/// <returns>license IDs exist in database</returns>
		public List<string> ExistLicense(List<string> i_licenseIDs)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			List<string> checkedKeys = null;
			try
			{
				// Null input gives an empty list instead of a DAL call. For a non-null input the
				// caller gets exactly what the DAL returns.
				if (i_licenseIDs != null)
				{
					checkedKeys = m_dal.ExistLicense(i_licenseIDs);
				}
				else
				{
					checkedKeys = new List<string>();
				}
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.ExistLicense, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
			return checkedKeys;
		}

		/// <summary>
		/// Set use status of license
		/// </summary>
		/// <param name="i_LicenseUniqID">license unique ID</param>
		/// <param name="i_IsUsed">use status</param>
		public void SetUsedLicense(long i_LicenseUniqID, LicenseUsed i_IsUsed)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			try
			{
				// No argument checks at this layer: any ID, including 0 or a negative value, and
				// any LicenseUsed value go straight to the DAL.
				m_dal.SetUsedLicense(i_LicenseUniqID, i_IsUsed);
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetUsedLicense, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// Removes existing licenses.
		/// </summary>
		/// <param name="i_keys">Primary Key of License to be removed</param>
		public void RemoveLicense(List<long> i_keys)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
			try
			{
				// Null keys make this call do nothing, without error. CheckLicenses, by contrast,
				// rejects null.
				if (i_keys != null)
				{
					m_dal.RemoveLicense(i_keys);
				}
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.RemoveLicense, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// Check the license to be deleted whether is in use.
		/// </summary>
		/// <param name="i_keys">the list of primary key of license to be deleted</param>
		/// <returns>the list of primary key of license in use</returns>
		public List<long> CheckLicenses(List<long> i_keys)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
			List<long> checkedKeys = null;
			// Null keys throw instead of being defaulted, the same rule as CheckApplications.
			if (i_keys == null)
			{
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.CheckLicenses, ERR_MSG_PARAMETER_NULL);
			}

			try
			{
				checkedKeys = m_dal.CheckLicenses(i_keys);
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.CheckLicenses, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
			return checkedKeys;
		}
		#endregion


		#region Application License

        /// <summary>
        /// Gets all ApplicationLicenses from database with filter
        /// </summary>
        /// <param name="i_LicIdList">License ID list</param>
        /// <returns>Application Licenses match the filters</returns>
        public List<Model.ApplicationLicense> EnumApplicationLicense(List<string> i_LicIdList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            List<Model.ApplicationLicense> appLicList = new List<Model.ApplicationLicense>();
            try
            {
                // Null license IDs become an empty list. The empty list is forwarded to the DAL,
                // not short-circuited as in EnumLicense(List<string>).
                appLicList = m_dal.EnumApplicationLicense(i_LicIdList ?? new List<string>());
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumApplicationLicense, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }

            return appLicList;
        }

		/// <summary>
		/// Insert application license when only migrating update license.
		/// </summary>
		/// <param name="i_AppLicList">License data in form of class</param>
		public void MigerateUpdateAppLicense(List<Model.ApplicationLicense> i_AppLicList)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			try
			{
				// Null or empty lists skip the DAL without error. Failures are reported under the
				// UpdateAppLicense ApiCode.
				if (i_AppLicList != null && i_AppLicList.Count > 0)
				{
					m_dal.MigerateUpdateAppLicense(i_AppLicList);
				}
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.UpdateAppLicense, ERR_GENERAL, ex);
			}
			finally
			{
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
		}

        /// <summary>
		/// Migrate S1 update license.
		/// </summary>
		/// <param name="i_s1UpdateLicList">S1 update license data in form of class</param>
        public void MigrateS1UpdateLicense(List<Model.ApplicationLicense> i_s1UpdateLicList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Same rule for this migration: null or empty input skips the DAL.
                if (i_s1UpdateLicList != null && i_s1UpdateLicList.Count > 0)
                {
                    m_dal.MigrateS1UpdateLicense(i_s1UpdateLicList);
                }
            }
            catch (Exception)
            {
                // Every exception, Srvc or not, is rethrown unchanged, with no error trace and no
                // wrapping; the only thing added is the exit trace in finally.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

		/// <summary>
		/// Migrate Get S1 update license ids.
		/// </summary>
		/// <returns>S1 update license data in form of class</returns>
		public List<Model.ApplicationLicense> MigrateEnumS1UpdateLicenseIds()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
			try
			{
				// Returns straight from inside try. The finally block still writes the exit trace
				// before the value reaches the caller, and exceptions pass through unwrapped as in
				// the migration above.
				return m_dal.MigrateEnumS1UpdateLicenseIds();
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
		}
		#endregion

		#region Native Option License

        /// <summary>
        /// Registers the class Native Option License.
        /// </summary>
        /// <param name="i_NativeLicList">License data in form of class</param>
        public void SetNativeOptionLicense(List<NativeOptionLicense> i_NativeLicList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // Only null is rejected; an empty list passes through to the DAL.
            if (i_NativeLicList == null)
            {
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetNativeOptionLicense_iLicenseinfoList, ERR_MSG_PARAMETER_NULL);
            }

            try
            {
                m_dal.SetNativeOptionLicense(i_NativeLicList);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetNativeOptionLicense_iLicenseinfoList, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Get the Native Option Licenses by filter.
        /// </summary>
        /// <param name="i_FilterList">List of fliter</param>
        /// <returns>License list</returns>
		public List<NativeOptionLicenseSet> EnumNativeOptionLicense(List<TargetNativeOptionLicFilter> i_FilterList)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			List<NativeOptionLicenseSet> nativeOptionLicenseList = new List<NativeOptionLicenseSet>();
			try
			{
				// This method has no separate SrvcException catch, so every exception from the
				// DAL, including Srvc ones, is logged and wrapped in a new SrvcGeneralException
				// under the EnumNativeOptionLicense code.
				nativeOptionLicenseList = m_dal.EnumNativeOptionLicense(i_FilterList ?? new List<TargetNativeOptionLicFilter>());
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumNativeOptionLicense, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return nativeOptionLicenseList;
		}

        /// <summary>
        /// Get the Native Option Licenses by keys.
        /// </summary>
        /// <param name="i_Keys">List of key</param>
        /// <returns>List of Native Option License</returns>
        public List<NativeOptionLicense> EnumNativeOptionLicense(List<long> i_Keys)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            List<NativeOptionLicense> nativeOptionLicenseList = new List<NativeOptionLicense>();

            try
            {
                // The key overload keeps the usual two-catch pattern, so Srvc exceptions pass
                // through unwrapped here, unlike the filter overload.
                nativeOptionLicenseList = m_dal.EnumNativeOptionLicense(i_Keys ?? new List<long>());
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumNativeOptionLicense, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }

            return nativeOptionLicenseList;
        }

        /// <summary>
        /// Check the license to be registered whether is contained the license package
        /// </summary>
        /// <param name="i_Keys">the list of Native Option license primary key to be deleted</param>
        /// <returns>the list of Native Option license primary key in use</returns>
        public List<long> CheckNativeOptionLicensePackage(List<long> i_Keys)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            List<long> checkedKeys = new List<long>();
            // Null keys throw. The DAL method called is CheckNativeOptionPackage, and failures are
            // reported under the CheckLicensePackages ApiCode.
            if (i_Keys == null)
            {
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.CheckLicensePackages, ERR_MSG_PARAMETER_NULL);
            }

            try
            {
                checkedKeys = m_dal.CheckNativeOptionPackage(i_Keys);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.CheckLicensePackages, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
            return checkedKeys;
        }

        /// <summary>
        /// Gets Native Option Licenses from database by the list of primary keys.
        /// </summary>
        /// <param name="i_Keys">the list of primary keys</param>
        /// <returns>Native Option Licenses that match the list of primary keys</returns>
        public List<LicensePackage> EnumNativeOptionLicPackage(List<long> i_Keys)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            List<LicensePackage> licPackageList = new List<LicensePackage>();
            try
            {
                // Null keys become an empty list. Like the other two EnumNativeOptionLicPackage
                // overloads, this method wraps every exception, Srvc ones included, and reports it
                // under the EnumLicensePackage code.
                licPackageList = m_dal.EnumNativeOptionLicPackage(i_Keys ?? new List<long>());
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumLicensePackage, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }

            return licPackageList;

        }

		/// <summary>
		/// Get Native Option license info
		/// </summary>
		/// <param name="i_FilterList">summary license filter</param>
		/// <returns>native option license info</returns>
		public List<NativeOptionLicPackageSet> EnumNativeOptionLicPackage(List<TargetNativeOptionLicPackageFilter> i_FilterList)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			List<NativeOptionLicPackageSet> licPackageList = new List<NativeOptionLicPackageSet>();
			try
			{
				// A null filter list becomes an empty list; the NativeOptionLicPackageSet entries
				// are built by the DAL.
				licPackageList = m_dal.EnumNativeOptionLicPackage(i_FilterList ?? new List<TargetNativeOptionLicPackageFilter>());
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumLicensePackage, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return licPackageList;

		}

		/// <summary>
		/// get native option license package by filter
		/// </summary>
		/// <param name="i_PackageIdList">license package ID list</param>
		/// <returns>license package list</returns>
		public List<LicensePackage> EnumNativeOptionLicPackage(List<string> i_PackageIdList)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			List<LicensePackage> licPackageInfoList = new List<LicensePackage>();
			try
			{
				// Null or empty package ID lists return an empty list without calling the DAL.
				if (i_PackageIdList != null && i_PackageIdList.Count > 0)
				{
					licPackageInfoList = m_dal.EnumNativeOptionLicPackage(i_PackageIdList);
				}
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumLicensePackage, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
			return licPackageInfoList;

		}
		#endregion

		#region License Package
		/// <summary>
		/// Retrieves a license packages.
		/// </summary>
		/// <param name="i_keys">Primary keys of license packages to be retrieved</param>
		/// <returns>List of license packages</returns>
		public List<LicensePackage> EnumLicensePackage(List<long> i_keys)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			List<LicensePackage> package = null;
			try
			{
				if (i_keys == null)
				{
					i_keys = new List<long>();
				}
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumLicensePackage, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return package;
		}

		/// <summary>
		/// Retrieves a license package.
		/// </summary>
		/// <param name="i_key">Primary key of license package to be retrieved</param>
		/// <returns>License package which matches the primary key</returns>
		public LicensePackage GetLicensePackage(long i_key)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
			LicensePackage package = null;

			// Keys must be positive; the package itself comes from the DAL's GetLicensePackage
			// unchanged.
			if (i_key <= 0)
			{
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.GetLicensePackage, ERR_MSG_PARAMETER_ZERO);
			}

			try
			{
				package = m_dal.GetLicensePackage(i_key);
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.GetLicensePackage, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return package;
		}

		/// <summary>
		/// Removes existing license packages.
		/// </summary>
		/// <param name="i_keys">Primary key of license packages to be removed</param>
		public void RemovelicensePackage(List<long> i_keys)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
			try
			{
				// Null keys: nothing is removed and no error is raised.
				if (i_keys != null)
				{
					m_dal.RemoveLicensePackage(i_keys);
				}
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.RemovelicensePackage, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// Registers the class License packages.
		/// </summary>
		/// <param name="i_licPackInfo">License packages data in form of class</param>
		public void SetLicensePackage(LicensePackage i_licPackInfo)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			if (i_licPackInfo == null)
			{
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetLicensePackage_iLicPackInfo, ERR_MSG_PARAMETER_NULL);
			}

			try
			{
				// Wraps the single package in a one-element list so that both SetLicensePackage
				// overloads use the same list-based DAL call.
				List<LicensePackage> packageInfoList = new List<LicensePackage>();
				packageInfoList.Add(i_licPackInfo);
				m_dal.SetLicensePackage(packageInfoList);
				if (packageInfoList != null)
				{
					// Clear empties only the local wrapper list. The package object the caller
					// passed in is left as it is.
					packageInfoList.Clear();
				}
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetLicensePackage_iLicPackInfo, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// Registers the class License packages.
		/// </summary>
		/// <param name="i_licPackInfos">License packages data in form of class</param>
		public void SetLicensePackage(List<LicensePackage> i_licPackInfos)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			if (i_licPackInfos == null)
			{
				// Only null is rejected; an empty list is forwarded to the DAL.
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetLicensePackage_iLicPackInfoList, ERR_MSG_PARAMETER_NULL);
			}

			try
			{
				m_dal.SetLicensePackage(i_licPackInfos);
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetLicensePackage_iLicPackInfoList, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// Set use status of license package
		/// </summary>
		/// <param name="i_LicensePackageUniqIDs">license package unique IDs</param>
		/// <param name="i_IsUsed">use status</param>
		public void SetUsedLicensePackage(List<long> i_LicensePackageUniqIDs, LicenseUsed i_IsUsed)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
			try
			{
				// Null IDs mean nothing happens and no error is raised. The LicenseUsed value is
				// passed on together with the whole ID list.
				if (i_LicensePackageUniqIDs != null)
				{
					m_dal.SetUsedLicensePackage(i_LicensePackageUniqIDs, i_IsUsed);
				}
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetUsedLicensePackage, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
		}
		#endregion
		/// <summary>
		/// Gets the device function IDs contained in a package.
		/// </summary>
		/// <param name="i_packageID">Package ID</param>
		/// <returns>device function ID</returns>
		public List<int> EnumDeviceFunctionIdInPackage(long i_packageID)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			List<int> deviceAppTypeCategory = null;
			try
			{
                // Package ID 0 gives an empty list without a DAL call. Negative IDs are not caught
                // here and do reach the DAL. For example 0 gives an empty list, and 12 gives
                // whatever the DAL returns for 12.
                if (i_packageID == 0)
				{
					deviceAppTypeCategory = new List<int>();
				}
				else
				{
					deviceAppTypeCategory = m_dal.EnumDeviceFunctionIdInPackage(i_packageID);
				}
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumDeviceFunctionIdInPackage, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return deviceAppTypeCategory;
		}


		/// <summary>
		/// Record the application information of the device
		/// </summary>
		/// <param name="i_DeviceID">Device ID</param>
		/// <param name="i_DeviceType"> Model </param>
		public void SetInstalledApplication(long i_DeviceID, XML.DeviceType i_DeviceType)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			// A device ID of 0 or less, or a null device type, is rejected with the null-parameter
			// message before the try.
			if (i_DeviceID <= 0 || i_DeviceType == null)
			{
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetInstalledApplication, ERR_MSG_PARAMETER_NULL);
			}

			try
			{
				// The device record is written first, through a new Device business object.
				// Installed applications are recorded only when SetDevice returns true and the
				// device type carries installedApplication data, so when the device write reports
				// false, installed applications are not written.
				Device blDevice = new Device();
				if (blDevice.SetDevice(i_DeviceID, i_DeviceType))
				{
					if (i_DeviceType.installedApplication != null)
					{
						m_dal.SetInstalledApplication(i_DeviceID, i_DeviceType);
					}
				}
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.SetInstalledApplication, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// Gets all Device Application data from database.
		/// </summary>
		/// <param name="i_DeviceID">Device ID</param>
		/// <returns>installed applications of the device</returns>
		public List<InstalledApplication> EnumInstalledApplication(long i_DeviceID)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			List<InstalledApplication> deviceAppInfo = null;
			// The device ID must be positive.
			if (i_DeviceID <= 0)
			{
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumInstalledApplication, ERR_MSG_PARAMETER_ZERO);
			}
			try
			{
				deviceAppInfo = m_dal.EnumInstalledApplication(i_DeviceID);
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumInstalledApplication, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			return deviceAppInfo;
		}
		/// <summary>
		/// Gets all Device Application data from database.
		/// </summary>
		/// <param name="i_DeviceIDs">device ids</param>
		/// <returns>device informations</returns>
		public Hashtable EnumInstalledApplication(List<long> i_DeviceIDs)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

			Hashtable deviceApp = null;
			// A null list throws. An empty list skips the loop and returns null, not an empty
			// Hashtable.
			if (i_DeviceIDs == null)
			{
				throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumInstalledApplication, ERR_MSG_PARAMETER_ZERO);
			}
			try
			{
				if (i_DeviceIDs.Count > 0)
				{
					deviceApp = new Hashtable();

					// Builds a map from device ID, stored as a boxed long, to its installed
					// application list, with one DAL query per ID. For example [3, 0, 7] gives
					// keys 3 and 7, and 0 is skipped without error. A repeated ID makes
					// Hashtable.Add throw ArgumentException, which the general catch wraps.
					foreach (long id in i_DeviceIDs)
					{
						if (id > 0)
						{
							List<InstalledApplication> deviceAppInfo = m_dal.EnumInstalledApplication(id);
							if (deviceAppInfo == null)
							{
								// A null DAL result is stored as an empty list, so each key in the
								// map points to a list.
								deviceAppInfo = new List<InstalledApplication>();
							}
							deviceApp.Add(id, deviceAppInfo);
						}
					}
				}
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.ApplicationLicense.EnumInstalledApplication, ERR_GENERAL, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}

			// Returns null for an empty input list, otherwise the Hashtable; callers must cast
			// each value back to List<InstalledApplication>.
			return deviceApp;
		}

        #endregion
    }
}
