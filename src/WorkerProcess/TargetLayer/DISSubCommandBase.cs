/*
 * Base for sub-commands that talk to one device through a DSLWebService SOAP proxy, which each
 * instance holds along with a device ID. It builds challenge-response credentials and retries once
 * over HTTPS when the device answers with a 302 redirect. It also prepares task log entries from
 * the application database, finds an installed application in a device's reported state, and
 * builds HTTP and HTTPS download URLs pointing at this server in the same address family as the
 * proxy URL. SOAP fault strings are mapped to result codes only for devices whose stored DIS
 * version has a major number of 3 or more. Most methods pass SrvcException through and wrap other
 * exceptions in SrvcGeneralException, while soapFaultError and the DISVersion overloads swallow
 * errors and return defaults. The proxy is shared state: the URL builders read its Url, and
 * DisposeProxy releases it and sets it to null.
 */
using System;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using System.Net;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.ServiceDBAccessor.Bll;
using System.Net.Sockets;

using Selnevel.ManagementConsole.Plugin.Common.SrvcUtil;
using ApplicationLicense = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;
using Device = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Device;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    internal class DISSubCommandBase : SubCommandBase
    {
        #region ------------------------------ Field ------------------------------

        /// <summary>
        /// Separates the error kind from the numeric code in a fault string, so
        /// "InstallOperation-5" splits into the kind "InstallOperation" and the code 5.
        /// </summary>
        protected static readonly char SoapFaultString_SplitChar = '-';
        /// <summary>
        /// These four constants are the only error kinds that soapFaultError maps; any other kind
        /// leaves the caller's default result in place.
        /// </summary>
        protected const string SoapFaultString_DIS = "DISOperation";
        protected const string SoapFaultString_Service = "ServiceManagement";
        protected const string SoapFaultString_Application = "ApplicationOperation";
        protected const string SoapFaultString_Install = "InstallOperation";

        /// <summary>
        /// Proxy for the device's web service; GetCredentials can rewrite its Url, and DisposeProxy
        /// disposes it and sets it to null.
        /// </summary>
        private DSLWebService mProxy;
        private bool mStartOnInstall;
        /// <summary>
        /// Key that soapFaultError uses to look up the device's stored DIS version.
        /// </summary>
        private long mDeviceID;
        /// <summary>
        /// Separates the parts of a DIS version string; only the part before the first '.' is read,
        /// as the major number.
        /// </summary>
        protected static readonly char DISVersion_SplitChar = '.';
        private bool mTryHTTPConnection;
        /// <summary>
        /// Wraps an IPv6 literal in brackets so it can be used as a URL host, for example
        /// "[2001:db8::1]".
        /// </summary>
        private static readonly string V6URL_FORMAT = "[{0}]";

        #endregion ------------------------- Field -------------------------

        #region ------------------------------ Public ------------------------------

        /// <summary>
        /// Stores the proxy and the device ID after tracing starts; a SrvcException passes through
        /// unchanged and any other failure is logged and wrapped in SrvcGeneralException, the same
        /// pattern most methods here follow.
        /// </summary>
        public DISSubCommandBase(int i_order, DSLWebService i_proxy, long i_devID)
            : base(i_order)
        {
            try
            {
                // Tracing is started with the worker process's info XML path before the entry
                // trace line is written.
                SrvcTrace.TraceStart(typeof(DISSubCommandBase), DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.GetInfoXmlFilePath(
                       DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FS, SrvcTrace.TraceInString());

                mProxy = i_proxy;
                mDeviceID = i_devID;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode.DISSubCommandBase.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FS, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Returns a credentials string built from the password and a challenge fetched from the
        /// device, so each call asks for a new challenge. A null password throws
        /// SrvcInvalidParametertException and a null proxy throws SrvcGeneralException. On a 302
        /// reply over plain HTTP it switches to HTTPS, repoints the proxy at the redirect target
        /// and calls itself once more.
        /// </summary>
        public string GetCredentials(string i_password, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL.DSLWebService i_proxy)
        {
            string credentials = null;

            try
            {
                if (i_password == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR,  "SubCommandBase GetCredentials() Error Password is Null");
                    throw new SrvcInvalidParametertException(ModuleErrId.DeviceTarget, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode.DISSubCommandBase.GetCredentials, "Password is Null.", null);
                }

                if (i_proxy == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "proxy or password Parameter Error.");
                    throw new SrvcGeneralException(ModuleErrId.DeviceTarget, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode.DISSubCommandBase.GetCredentials, "proxy or password Parameter Error");
                }

                // The challenge comes from the same proxy whose Url may have been rewritten by an
                // earlier redirect.
                string challenge = i_proxy.GetChallenge();
                MD5Encrypt enc = new MD5Encrypt();
                // The password is transformed by itself first, and that result is then combined
                // with the challenge, so the raw password is never passed to the challenge step.
                string md5pass1 = enc.EncryptPassword(i_password);
                credentials = enc.EncryptPasswordChallenge(md5pass1, challenge);
            }
            catch (WebException webex)
            {
                // A WebException without an HTTP response, such as a connection failure, has
                // nothing to redirect on and is rethrown.
                HttpWebResponse response = webex.Response as HttpWebResponse;
                if (response == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(webex));
                    throw webex;
                }

                if (response.StatusCode == HttpStatusCode.Found)//Status code:302 (Located to other URL)
                {
                    // Ssl is set to true before the recursive call, so a second 302 on the retry
                    // reaches the else branch and is rethrown, which limits the redirect retry to
                    // one.
                    if (!Ssl)//Not using SSL
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FS, "Required SSL Access...");
                        Ssl = true;

                        // The Location header supplies the host and port for the HTTPS retry;
                        // setRedirectURL keeps the proxy's existing path.
                        string policy_url = response.Headers.Get("Location");
                        setRedirectURL(i_proxy, policy_url);
                        // If setRedirectURL failed and only logged, the proxy Url is unchanged and
                        // this retry goes to the same address, now with Ssl true.
                        credentials = GetCredentials(i_password, i_proxy);
                    }
                    else
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(webex));
                        throw webex;
                    }
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(webex));
                    throw webex;
                }
            }
            catch (SrvcException ex)
            {
                // SrvcException, including the parameter errors thrown above, is logged with the
                // current thread ID and rethrown unchanged.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "DIS_" + SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "DIS_" + SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode.DISSubCommandBase.GetCredentials, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FS, SrvcTrace.TraceOutString());
            }

            return credentials;
        }

        /// <summary>
        /// Every result starts as Others, so the caller must set success explicitly. The entry
        /// becomes ApplicationNotInstalled when the application no longer exists in the database.
        /// </summary>
        public TaskLogTarget InitResult(TaskType i_type, long i_appUniqueID, string i_packageName, long i_licenseUniqueID, bool i_isPackage, bool i_isNative)
        {
            // The entry is filled in one of three ways: a package keeps only the given name and
            // ID, a native application is read from the native list, and any other application is
            // read by its unique ID.
            TaskLogApplication target = null;
            try
            {
                target = new TaskLogApplication();
                target.Type = i_type;
                target.Result = ApplicationResultType.Others;
                if (i_isPackage == false)
                {
                    if (i_isNative == false)
                    {
                        // If the application is missing, AppUniqueId is still set but the name,
                        // version, ID, license ID and type stay unset.
                        Application application = new ApplicationLicense().GetApplication(i_appUniqueID);
                        target.AppUniqueId = i_appUniqueID;
                        if (application != null)
                        {
                            target.ApplicationName = application.AppName;
                            target.ApplicationVersion = application.AppVersion;
                            target.ApplicationId = application.ApplicationID;
                            target.LicUniqueId = i_licenseUniqueID;
                            target.ApplicationType = getApplicationType(application.AppType);
                        }
                        else
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARN, "Application has already been deleted.");
                            target.Result = ApplicationResultType.ApplicationNotInstalled;
                        }
                    }
                    else
                    {
                        ApplicationLicense bll = new ApplicationLicense();
                        List<long> appIdList = new List<long>();
                        appIdList.Add(i_appUniqueID);
                        // The lookup takes a list, so the single ID is wrapped in one; only the
                        // first match is used, and if nothing matches none of the identifying
                        // fields are set.
                        List<NativeApplication> natList = bll.EnumNativeApplication(appIdList);
                        if (natList.Count > 0)
                        {
                            target.ApplicationName = natList[0].ApplicationName;
                            target.ApplicationId = natList[0].ApplicationID;
                            target.AppUniqueId = i_appUniqueID;
                            target.LicUniqueId = i_licenseUniqueID;
                            target.ApplicationType = ApplicationCategory.NativeOption;
                        }
                        else
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARN, "Native Application was none.");
                            target.Result = ApplicationResultType.ApplicationNotInstalled;
                        }
                    }
                }
                else
                {
                    target.ApplicationName = i_packageName;
                    target.ApplicationType = ApplicationCategory.NativeOptionPackage;
                    // For packages the license ID argument is stored as the package's unique ID,
                    // and AppUniqueId and LicUniqueId stay unset.
                    target.PackageUniqueId = i_licenseUniqueID;
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode.DISSubCommandBase.InitResult, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FS, SrvcTrace.TraceOutString());
            }

            return target;
        }

        /// <summary>
        /// Does nothing here; derived classes can override it to compare their own state against
        /// the device's reported XML.
        /// </summary>
        public virtual void statusMatching(DeviceType i_Dslmlxml)
        {
        }

        #endregion ------------------------- Public -------------------------

        #region ------------------------------ Protected ------------------------------

        /// <summary>
        /// Has three outcomes: a copy of the matching entry's id, version, name, installDate,
        /// status and appType; an empty ApplicationDeviceInfoType when no entry matches; or null
        /// when either argument is null or any exception occurs, for example when
        /// installedApplication is null.
        /// </summary>
        protected ApplicationDeviceInfoType getAppInfo(string i_appId, DeviceType i_Dslmlxml)
        {
            ApplicationDeviceInfoType info = null;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FS, SrvcTrace.TraceInString());

                if (i_appId != null && i_Dslmlxml != null)
                {
                    for (Int32 i = 0; i < i_Dslmlxml.installedApplication.Length; i++)
                    {
                        // The ID match ignores case, so "App.One" matches "app.one", and the loop
                        // stops at the first match.
                        if (String.Compare(i_appId, i_Dslmlxml.installedApplication[i].appDevInfo.id, true) == 0)
                        {
                            info = new ApplicationDeviceInfoType();
                            info.id = i_Dslmlxml.installedApplication[i].appDevInfo.id;
                            info.version = i_Dslmlxml.installedApplication[i].appDevInfo.version;
                            info.name = i_Dslmlxml.installedApplication[i].appDevInfo.name;
                            info.installDate = i_Dslmlxml.installedApplication[i].appDevInfo.installDate;
                            info.status = i_Dslmlxml.installedApplication[i].appDevInfo.status;
                            info.appType = i_Dslmlxml.installedApplication[i].appDevInfo.appType;
                            break;
                        }
                    }

                    // An empty object, rather than null, tells the caller that the device state
                    // was read but the application is not installed.
                    if (info == null)
                    {
                        info = new ApplicationDeviceInfoType();
                    }
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Parameter Error.");
                }
            }
            catch (SrvcException)
            {
                info = null;
            }
            catch (Exception ex)
            {
                info = null;
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FS, SrvcTrace.TraceOutString());
            }

            return info;
        }

        /// <summary>
        /// Read by GetFileDownloadURL and GetFileTlsDownloadURL for the device URL, and cleared by
        /// DisposeProxy.
        /// </summary>
        public DSLWebService Proxy
        {
            get
            {
                return mProxy;
            }
            set
            {
                mProxy = value;
            }
        }

        public bool StartOnInstall
        {
            get
            {
                return mStartOnInstall;
            }
            set
            {
                mStartOnInstall = value;
            }
        }

        public long DeviceID
        {
            get
            {
                return mDeviceID;
            }
            set
            {
                mDeviceID = value;
            }
        }

        public bool TryHTTPConnection
        {
            get
            {
                return mTryHTTPConnection;
            }
            set
            {
                mTryHTTPConnection = value;
            }
        }
        /// <summary>
        /// Values are ordinal codes, not version numbers; DISVersion returns v30 for any major
        /// version of 3 or more.
        /// </summary>
        protected enum DIS_Version : int
        {
            v20 = 1, v30 = 2
        }

        /// <summary>
        /// Member names are used through ToString() as the URL scheme, so renaming a member changes
        /// the scheme in built URLs.
        /// </summary>
        private enum Url_Scheme : int
        {
            http = 0, https = 1
        }

        /*
         * Get FileDownload URL String
         */
        protected string GetFileDownloadURL(string i_urlFormat)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FS, SrvcTrace.TraceInString());

            string URL = string.Empty;

            try
            {
                long ownIwemcId = SrvcUtil.GetOwnIwemcId();

                ServiceDBAccessor bll = new ServiceDBAccessor();
                // The address comes from this server's own service record, not from the device, so
                // the device is told where to download from.
                DistributedServiceData data = bll.GetService(ownIwemcId);
                string addr = string.Empty;

                // A null Proxy or a relative Url throws here and is wrapped in
                // SrvcGeneralException.
                Uri requestUri = new Uri(Proxy.Url);
                switch (requestUri.HostNameType)
                {
                    case UriHostNameType.IPv4:
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FS, "Target Device Protocol : IPv4");
                        addr = new IPAddress(data.IPADDRESS).ToString();  //IPv4
                        break;

                    case UriHostNameType.IPv6:
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FS, "Target Device Protocol : IPv6");
                        addr = String.Format(V6URL_FORMAT, data.IPv6Address);
                        break;

                    // A DNS host name in the proxy URL lands here, because only IPv4 and IPv6
                    // literals pick a server address.
                    default:
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Target Device Protocol is invalid !!!!!");
                        throw new SrvcGeneralException(ModuleErrId.DeviceTarget, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode.DISSubCommandBase.GetFileDownloadURL, "Target Device Protocol is invalid !!!!!");
                }

                int port = DamSetting.GetDownLoadUrlPort();

                // Whatever scheme and port the format string contains are replaced by http and the
                // configured download port.
                URL = new UriBuilder(String.Format(i_urlFormat, addr)) { Port = port, Scheme = Url_Scheme.http.ToString() }.ToString();
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode.DISSubCommandBase.GetFileDownloadURL, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FS, SrvcTrace.TraceOutString());
            }

            return URL;
        }

        /*
         * Get FileTlsDownload URL String
         */
        protected string GetFileTlsDownloadURL(string i_urlFormat)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FS, SrvcTrace.TraceInString());

            string URL = string.Empty;

            try
            {
                long ownIwemcId = SrvcUtil.GetOwnIwemcId();

                ServiceDBAccessor bll = new ServiceDBAccessor();
                DistributedServiceData data = bll.GetService(ownIwemcId);
                string addr = string.Empty;

                Uri requestUri = new Uri(Proxy.Url);
                switch (requestUri.HostNameType)
                {
                    case UriHostNameType.IPv4:
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FS, "Target Device Protocol : IPv4");
                        addr = new IPAddress(data.IPADDRESS).ToString();  //IPv4
                        break;

                    case UriHostNameType.IPv6:
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FS, "Target Device Protocol : IPv6");
                        addr = String.Format(V6URL_FORMAT, data.IPv6Address);
                        break;

                    default:
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Target Device Protocol is invalid !!!!!");
                        throw new SrvcGeneralException(ModuleErrId.DeviceTarget, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode.DISSubCommandBase.GetFileTlsDownloadURL, "Target Device Protocol is invalid !!!!!");
                }

                int port = DamSetting.GetTlsDownLoadUrlPort();

                // The scheme and port from the format string are overridden here as well, so the
                // format only needs to supply the path and the {0} host.
                URL = new UriBuilder(String.Format(i_urlFormat, addr)) { Port = port, Scheme = DISSubCommandBase.Url_Scheme.https.ToString() }.ToString();
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode.DISSubCommandBase.GetFileTlsDownloadURL, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FS, SrvcTrace.TraceOutString());
            }

            return URL;
        }

        /// <summary>
        /// Returns i_defaultResult unless the device's DIS version is 3.x or later and the fault
        /// string parses into a known kind and number. For example, "ServiceManagement-7" yields
        /// CommonSoapFaultTable.Service[7]. Parse errors, unknown kinds and lookup failures all
        /// fall back to the default, because every exception is swallowed.
        /// </summary>
        protected ApplicationResultType soapFaultError(string i_faultString, ApplicationResultType i_defaultResult)
        {
            ApplicationResultType result = i_defaultResult;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "DIS_FaultString = {0}[{1}]", i_faultString, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // Older devices, and devices whose version cannot be read (which DISVersion
                // reports as v20), always get the default result.
                if (DISVersion(DeviceID) == DIS_Version.v30)
                {
                    string errorKind = string.Empty;
                    int val = 0;

                    // If the string has no '-', errorKind stays empty, no case matches and the
                    // default is kept.
                    getSoapFaultKind(i_faultString, ref errorKind, ref val);

                    switch (errorKind)
                    {
                        case SoapFaultString_DIS:
                            // A code that the table does not cover throws inside the try, and the
                            // empty catch returns the default.
                            result = CommonSoapFaultTable.DIS[val];
                            break;

                        case SoapFaultString_Service:
                            result = CommonSoapFaultTable.Service[val];
                            break;

                        case SoapFaultString_Application:
                            result = CommonSoapFaultTable.Application[val];
                            break;

                        case SoapFaultString_Install:
                            result = CommonSoapFaultTable.Install[val];
                            break;
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Splits the fault string on '-' and writes the first part as the kind and the second as
        /// an integer code. Parts after the second are ignored, and both ref values stay unchanged
        /// when there are fewer than two parts. A null string or a non-numeric code throws
        /// SrvcGeneralException, which soapFaultError swallows.
        /// </summary>
        private void getSoapFaultKind(string i_faultString, ref string io_errorKind, ref int io_val)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARN, "FaultString = {0} [{1}]", i_faultString, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                string[] separete = i_faultString.Split(SoapFaultString_SplitChar);
                if (separete.Length >= 2)
                {
                    io_errorKind = separete[0];
                    io_val = int.Parse(separete[1]);
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "FaultString is invalid[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode.DISSubCommandBase.getSoapFaultKind, ex.Message, ex);
            }
        }

        /// <summary>
        /// Looks up the device's stored version string and classifies it; any failure, including a
        /// missing device, yields v20.
        /// </summary>
        protected DIS_Version DISVersion(long i_deviceID)
        {
            DIS_Version version = DIS_Version.v20;
            try
            {
                Device bll = new Device();

                version = DISVersion(bll.GetDISVersion(i_deviceID));
            }
            catch
            {
            }

            return version;
        }

        /// <summary>
        /// Reads the number before the first '.', so "3.1" and "10" give v30, while "2.5", "abc"
        /// and null give v20 because parse failures are swallowed.
        /// </summary>
        protected DIS_Version DISVersion(string i_ver)
        {
            DIS_Version version = DIS_Version.v20;
            try
            {
                if (int.Parse(i_ver.Split(DISVersion_SplitChar)[0]) >= 3)
                {
                    version = DIS_Version.v30;
                }
            }
            catch
            {
            }
            return version;
        }

        #endregion ------------------------- Protected -------------------------

        #region ------------------------------ Override ------------------------------

        /// <summary>
        /// Setting Proxy to null after disposal makes repeated calls do nothing. After this, the
        /// URL builders on this instance throw SrvcGeneralException because Proxy.Url cannot be
        /// read.
        /// </summary>
        public override void DisposeProxy()
        {
            if (Proxy != null)
            {
                Proxy.Dispose();
                Proxy = null;
            }
        }

        #endregion ------------------------- Override -------------------------

        #region ------------------------------ Private ------------------------------

        private void setRedirectURL(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL.DSLWebService i_proxy, string i_policyUrl)
        {
            try
            {
                Uri location = new Uri(i_policyUrl);
                Uri uri = new Uri(i_proxy.Url);

                string host = location.Host;
                // A Location without an explicit port gets its scheme's default port from Uri,
                // which is then written out explicitly.
                string port = location.Port.ToString();

                i_proxy.Url = string.Format("https://{0}:{1}{2}", host, port, uri.LocalPath);
            }
            catch (Exception ex)
            {
                // Failures, such as a null or relative Location, are only logged; the proxy Url
                // stays as it was and GetCredentials still retries.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Critical error!! {0}", ex);
            }
        }

        /// <summary>
        /// Maps each MEAP category to the ApplicationCategory of the same name; any value not
        /// listed, including Unknown, maps to Unknown.
        /// </summary>
        private ApplicationCategory getApplicationType(MEAPApplicationCategoryType i_type)
        {
            ApplicationCategory type = ApplicationCategory.Unknown;
            switch (i_type)
            {
                case MEAPApplicationCategoryType.Normal:
                    type = ApplicationCategory.Normal;
                    break;

                case MEAPApplicationCategoryType.System:
                    type = ApplicationCategory.System;
                    break;

                case MEAPApplicationCategoryType.SystemUpgrade:
                    type = ApplicationCategory.SystemUpgrade;
                    break;

                case MEAPApplicationCategoryType.LoginService:
                    type = ApplicationCategory.LoginService;
                    break;

                case MEAPApplicationCategoryType.CpLogin:
                    type = ApplicationCategory.CpLogin;
                    break;

                case MEAPApplicationCategoryType.Installer:
                    type = ApplicationCategory.Installer;
                    break;

                case MEAPApplicationCategoryType.Unknown:
                default:
                    type = ApplicationCategory.Unknown;
                    break;
            }

            return type;
        }

        #endregion ------------------------- Private -------------------------
    }
}
