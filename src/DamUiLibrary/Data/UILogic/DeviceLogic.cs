using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.DBAccesser.Model;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.Utility;

using DeviceInfo = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.DeviceInfo;
using DeviceBLL = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Device;
using DeviceAuthenticationBLL = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.DeviceAuthentication;
using DeviceFile = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.Device;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic
{
    /// <summary>
    /// Wraps the device and device authentication data layer for the pages, and asks the worker
    /// for what only the devices can tell (an authentication test, fresh application
    /// information). Each call traces entry and exit; failures other than SrvcException are
    /// logged and rethrown as SrvcGeneralException tagged with this module.
    /// </summary>
    public class DeviceLogic
    {
        /// <summary>
        /// The state of one authentication method of a device in the sign-in service (WLS)
        /// authentication lists: not tested, or the result of the last test.
        /// </summary>
        public enum WlsAuthResultStatusType
        {
            Not = 0,
            Success = 1,
            Failure = 2,
        }

        /// <summary>Error code of this class's failures (the UI library module's own range).</summary>
        private const uint API_DEVICELOGIC = 0x0C000;

        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter(
            "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        private static IL10nResourceManager resourceManager
        {
            get { return m_resourceManager; }
        }

        //=================================================================
        // Constructor
        //=================================================================
        public DeviceLogic()
        {
            SrvcTrace.TraceStart(typeof(DeviceLogic), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>Runs i_body between the entry and exit trace, wrapping foreign exceptions.</summary>
        private static T Call<T>(Func<T> i_body)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                return i_body();
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DamUiLibrary, API_DEVICELOGIC, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }
        }

        #region Devices

        /// <summary>The DAM's devices that match the filter.</summary>
        public List<Device> GetDeviceList(DeviceFilter i_filter)
        {
            return Call(() => new DeviceBLL().Enum(i_filter));
        }

        /// <summary>The DAM's devices with the serial numbers (comma separated).</summary>
        public List<Device> GetDeviceList(string i_serialNumbers)
        {
            return Call(() => new DeviceBLL().Enum(i_serialNumbers));
        }

        /// <summary>The DAM's devices of the devices picked in the device select component.</summary>
        public void ChangeSelectDeviceToDamModel(List<SelectDeviceData_ipv6> i_selectDevices, out List<Device> o_devices)
        {
            o_devices = Call(() =>
            {
                List<long> ids = new List<long>();
                foreach (SelectDeviceData_ipv6 device in i_selectDevices ?? new List<SelectDeviceData_ipv6>())
                {
                    ids.Add(device.DeviceID);
                }
                return ids.Count == 0 ? new List<Device>() : new DeviceBLL().GetDamDevices(ids);
            });
        }

        /// <summary>The devices the device select component offers: those the DAM manages.</summary>
        public List<DeviceInfo_IPv6> DeviceSelectDefaultFilter(List<DeviceInfo_IPv6> i_list)
        {
            return Call(() => filterDeviceSelect(i_list, false));
        }

        /// <summary>The devices the device select component offers for setting data tasks: those the DAM manages as Eagle devices.</summary>
        public List<DeviceInfo_IPv6> DeviceSelectDefaultFilter_Eagle(List<DeviceInfo_IPv6> i_list)
        {
            return Call(() => filterDeviceSelect(i_list, true));
        }

        private static List<DeviceInfo_IPv6> filterDeviceSelect(List<DeviceInfo_IPv6> i_list, bool i_eagleOnly)
        {
            List<DeviceInfo_IPv6> result = new List<DeviceInfo_IPv6>();
            if (i_list == null || i_list.Count == 0)
            {
                return result;
            }
            List<long> ids = new List<long>();
            foreach (DeviceInfo_IPv6 info in i_list)
            {
                ids.Add(info.DeviceID);
            }
            Dictionary<long, Device> managed = new Dictionary<long, Device>();
            foreach (Device device in new DeviceBLL().GetDamDevices(ids))
            {
                managed[device.DeviceID] = device;
            }
            foreach (DeviceInfo_IPv6 info in i_list)
            {
                Device device;
                if (managed.TryGetValue(info.DeviceID, out device) && (!i_eagleOnly || device.IsEagle))
                {
                    result.Add(info);
                }
            }
            return result;
        }

        /// <summary>The devices of a device list page: those the DAM manages.</summary>
        public List<DeviceInfo> DeviceListDefaultFilter(List<DeviceInfo> i_list)
        {
            return Call(() =>
            {
                List<DeviceInfo> result = new List<DeviceInfo>();
                if (i_list == null || i_list.Count == 0)
                {
                    return result;
                }
                List<long> ids = new List<long>();
                foreach (DeviceInfo info in i_list)
                {
                    ids.Add(info.DeviceID);
                }
                HashSet<long> managed = new HashSet<long>();
                foreach (Device device in new DeviceBLL().GetDamDevices(ids))
                {
                    managed.Add(device.DeviceID);
                }
                return i_list.FindAll(info => managed.Contains(info.DeviceID));
            });
        }

        /// <summary>True when every device of the filter is a licence-linked (LEA) device.</summary>
        public bool CheckIsALLLEADevice(DeviceFilter i_filter)
        {
            return Call(() =>
            {
                List<Device> devices = new DeviceBLL().Enum(i_filter);
                return devices.Count > 0 && devices.TrueForAll(d => d.IsLEA);
            });
        }

        /// <summary>Asks the worker to read the installed applications of the devices again; false when it could not be asked.</summary>
        public bool UpdateDeviceInfo(List<long> i_deviceIds)
        {
            return Call(() =>
            {
                if (i_deviceIds == null || i_deviceIds.Count == 0)
                {
                    return false;
                }
                new CommunicationNonTaskProcedure().GetApplicationInformation(i_deviceIds);
                return true;
            });
        }

        /// <summary>The CSV of the serial numbers of the devices (FileAccess); o_count is the number of serial numbers, null when none.</summary>
        public byte[] ExportSerialNos(List<long> i_deviceIds, ref int o_count)
        {
            int count = 0;
            byte[] csv = Call(() => new DeviceFile().ExportSerial(i_deviceIds ?? new List<long>(), out count));
            o_count = count;
            return csv;
        }

        /// <summary>
        /// The CSV of the devices with their installed applications (FileAccess), their kinds,
        /// states and licence states in the pages' words; o_count is the number of devices, null when none.
        /// </summary>
        public byte[] ExportInstalledAppInfo(List<long> i_deviceIds, ref int o_count)
        {
            int count = 0;
            byte[] csv = Call(() =>
            {
                Dictionary<int, string> types = new Dictionary<int, string>();
                foreach (MEAPApplicationCategoryType type in Enum.GetValues(typeof(MEAPApplicationCategoryType)))
                {
                    types[(int)type] = ApplicationLogic.ApplicationTypeToString(type);
                }
                Dictionary<int, string> states = new Dictionary<int, string>();
                foreach (ApplicationStatusType state in new[] { ApplicationStatusType.Installed, ApplicationStatusType.Started, ApplicationStatusType.Stopped,
                    ApplicationStatusType.Starting, ApplicationStatusType.Stopping, ApplicationStatusType.Selected, ApplicationStatusType.Unselected })
                {
                    states[(int)state] = resourceManager.GetL10nString("ApplicationStatusType_" + state);
                }
                // An installed licence shows its end (expired, or the days left); the other states their names.
                Hashtable licences = new Hashtable();
                licences[(int)LicenseStatusType.Installed] = new List<string> {
                    resourceManager.GetL10nString("LicenseStatusType_Invalid"), resourceManager.GetL10nString("LicenseStatusType_Installed_ExpiresAfter") };
                foreach (LicenseStatusType state in new[] { LicenseStatusType.NotInstalled, LicenseStatusType.Invalid, LicenseStatusType.Overlimit, LicenseStatusType.Unnecessary })
                {
                    licences[(int)state] = resourceManager.GetL10nString("LicenseStatusType_" + state);
                }
                return new DeviceFile().ExportInstalledAppInfo(i_deviceIds ?? new List<long>(), types, states, licences, out count);
            });
            o_count = count;
            return csv;
        }

        #endregion

        #region Authentication

        /// <summary>The authentication information the user keeps for the devices (only the ones in use when i_currentUsing).</summary>
        public List<DeviceAuthentication> GetAuthInfo(List<long> i_deviceIds, long i_userId, bool i_currentUsing)
        {
            return Call(() => new DeviceAuthenticationBLL().Enum(i_deviceIds, i_userId, i_currentUsing));
        }

        /// <summary>The authentication information in use for the device and user.</summary>
        public DeviceAuthentication GetUsingAuthInfo(long i_deviceId, long i_userId)
        {
            return Call(() => new DeviceAuthenticationBLL().GetUsing(i_deviceId, i_userId));
        }

        /// <summary>Stores authentication information.</summary>
        public void SetAuthInfo(List<DeviceAuthentication> i_authList)
        {
            Call(() =>
            {
                new DeviceAuthenticationBLL().Set(i_authList);
                return true;
            });
        }

        /// <summary>
        /// The devices a task will run on (the picked devices and the devices of the picked
        /// groups that the user may use, of the target type), each with the authentication the
        /// user keeps for it in Device.Authentication: device id (as text) to Device.
        /// </summary>
        public Hashtable GetDeviceAuthList(long i_userId, List<SelectDeviceData_ipv6> i_devices, List<SelectGroupData> i_groups, DeviceTargetType i_targetType)
        {
            return Call(() =>
            {
                List<DeviceGroupAccessUtility.TargetDevice> targets = new List<DeviceGroupAccessUtility.TargetDevice>();
                foreach (SelectDeviceData_ipv6 device in i_devices ?? new List<SelectDeviceData_ipv6>())
                {
                    targets.Add(new DeviceGroupAccessUtility.TargetDevice { DeviceID = device.DeviceID, BelongGroupID = device.BelongGroupID });
                }
                List<int> groupIds = new List<int>();
                foreach (SelectGroupData group in i_groups ?? new List<SelectGroupData>())
                {
                    groupIds.Add(group.GroupID);
                }
                List<Device> devices = new DeviceBLL().GetExecutionDevices(i_userId, targets, groupIds, i_targetType);
                List<long> ids = devices.ConvertAll(d => d.DeviceID);
                Dictionary<long, DeviceAuthentication> kept = new Dictionary<long, DeviceAuthentication>();
                if (ids.Count > 0)
                {
                    foreach (DeviceAuthentication auth in new DeviceAuthenticationBLL().Enum(ids, i_userId, true))
                    {
                        kept[auth.DeviceID] = auth;
                    }
                }
                Hashtable result = new Hashtable();
                foreach (Device device in devices)
                {
                    DeviceAuthentication auth;
                    device.Authentication = kept.TryGetValue(device.DeviceID, out auth) ? auth : new DeviceAuthentication(i_userId, device.DeviceID);
                    result[device.DeviceID.ToString(CultureInfo.InvariantCulture)] = device;
                }
                return result;
            });
        }

        /// <summary>Asks the worker to try the authentication on the device.</summary>
        public Constants_Common.TestAuthResult AuthenticationCheck(DeviceAuthentication i_auth)
        {
            return Call(() =>
            {
                if (i_auth == null)
                {
                    return Constants_Common.TestAuthResult.UnsupportedDevice;
                }
                try
                {
                    return new CommunicationNonTaskProcedure().DeviceProvisionalAuthentication(i_auth)
                        ? Constants_Common.TestAuthResult.Success
                        : Constants_Common.TestAuthResult.AuthenticationFailure;
                }
                catch (SrvcTimeOutException ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                    return Constants_Common.TestAuthResult.CouldNotConnect;
                }
            });
        }

        /// <summary>
        /// The input errors of the authentication the user entered for a task, for the method in
        /// use: a missing domain, account or password.
        /// </summary>
        public List<Constants_Common.WlsErrorType> ValidateWlsInputAuthInfo_Task(DeviceAuthentication i_auth)
        {
            return Call(() =>
            {
                List<Constants_Common.WlsErrorType> errors = new List<Constants_Common.WlsErrorType>();
                if (i_auth == null)
                {
                    return errors;
                }
                switch (i_auth.UseNowAuthType)
                {
                    case WlsAuthType.Ntlm:
                        if (i_auth.AuthNtlm == null || string.IsNullOrEmpty(i_auth.AuthNtlm.NetBios)) errors.Add(Constants_Common.WlsErrorType.DomainError);
                        if (i_auth.AuthNtlm == null || string.IsNullOrEmpty(i_auth.AuthNtlm.Account)) errors.Add(Constants_Common.WlsErrorType.DomainAccountError);
                        if (i_auth.AuthNtlm == null || string.IsNullOrEmpty(i_auth.AuthNtlm.Password)) errors.Add(Constants_Common.WlsErrorType.DomainPasswordError);
                        break;
                    case WlsAuthType.Sdl:
                        if (i_auth.AuthSdl == null || string.IsNullOrEmpty(i_auth.AuthSdl.Account)) errors.Add(Constants_Common.WlsErrorType.LocalAccountError);
                        if (i_auth.AuthSdl == null || string.IsNullOrEmpty(i_auth.AuthSdl.Password)) errors.Add(Constants_Common.WlsErrorType.LocalPasswordError);
                        break;
                    case WlsAuthType.Da:
                        if (i_auth.AuthCpca == null || string.IsNullOrEmpty(i_auth.AuthCpca.Account)) errors.Add(Constants_Common.WlsErrorType.DAAccountError);
                        if (i_auth.AuthCpca == null || string.IsNullOrEmpty(i_auth.AuthCpca.Password)) errors.Add(Constants_Common.WlsErrorType.DAPasswordError);
                        break;
                    case WlsAuthType.Basic:
                        if (i_auth.AuthBasic == null || string.IsNullOrEmpty(i_auth.AuthBasic.Domain)) errors.Add(Constants_Common.WlsErrorType.BasicDomainNameError);
                        if (i_auth.AuthBasic == null || string.IsNullOrEmpty(i_auth.AuthBasic.Account)) errors.Add(Constants_Common.WlsErrorType.BasicAccountError);
                        if (i_auth.AuthBasic == null || string.IsNullOrEmpty(i_auth.AuthBasic.Password)) errors.Add(Constants_Common.WlsErrorType.BasicPasswordError);
                        break;
                }
                return errors;
            });
        }

        /// <summary>
        /// The messages of the input errors, in the order given, each message once: a password
        /// error, or an error of the account (domain, account name).
        /// </summary>
        public List<string> GetWLSAuthInputErrorMessage(List<Constants_Common.WlsErrorType> i_errorTypes)
        {
            return Call(() =>
            {
                List<string> messages = new List<string>();
                foreach (Constants_Common.WlsErrorType error in i_errorTypes ?? new List<Constants_Common.WlsErrorType>())
                {
                    bool isPassword = error == Constants_Common.WlsErrorType.DomainPasswordError
                        || error == Constants_Common.WlsErrorType.LocalPasswordError
                        || error == Constants_Common.WlsErrorType.DAPasswordError
                        || error == Constants_Common.WlsErrorType.BasicPasswordError;
                    string message = resourceManager.GetL10nString(isPassword
                        ? "DeviceWLSSetting_ErrorMsg_PasswordError" : "DeviceWLSSetting_ErrorMsg_AccountError");
                    if (!messages.Contains(message))
                    {
                        messages.Add(message);
                    }
                }
                return messages;
            });
        }

        #endregion
    }
}
