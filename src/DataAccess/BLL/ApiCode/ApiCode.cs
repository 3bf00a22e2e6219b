using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApiCode
{
    /// <summary>
    /// API codes of the application and license access class
    /// </summary>
    public sealed class ApplicationLicense
    {
        /// <summary>
        /// Private constructors stop instances from being created; these classes only hold code
        /// values.
        /// </summary>
        private ApplicationLicense(){}
        /// <summary>
        /// Constructor
        /// </summary>
        public static readonly uint Constructer = (uint)ClassId.ApplicationLicense | 0x00000100;

        /// <summary>
        /// Full list of applications
        /// </summary>
        public static readonly uint ApplicationFullList = (uint)ClassId.ApplicationLicense | 0x00000200;

        /// <summary>
        /// Get application by key
        /// </summary>
        public static readonly uint GetApplication_ikey = (uint)ClassId.ApplicationLicense | 0x00000300;

        /// <summary>
        /// Get application by application id
        /// </summary>
        public static readonly uint GetApplication_iAppId = (uint)ClassId.ApplicationLicense | 0x00000400;

        /// <summary>
        /// Enumerate applications by filter
        /// </summary>
        public static readonly uint EnumApplication_iFilter = (uint)ClassId.ApplicationLicense | 0x00000500;

        /// <summary>
        /// Enumerate applications by key
        /// </summary>
        public static readonly uint EnumApplication_ikey = (uint)ClassId.ApplicationLicense | 0x00000600;

        /// <summary>
        /// Remove application
        /// </summary>
        public static readonly uint RemoveApplication = (uint)ClassId.ApplicationLicense | 0x00000700;

        /// <summary>
        /// Set application info
        /// </summary>
        public static readonly uint SetApplication_iAppliInfo = (uint)ClassId.ApplicationLicense | 0x00000800;

        /// <summary>
        /// Set application info list
        /// </summary>
        public static readonly uint SetApplication_iAppliInfoList = (uint)ClassId.ApplicationLicense | 0x00000900;

        /// <summary>
        /// Check applications
        /// </summary>
        public static readonly uint CheckApplications = (uint)ClassId.ApplicationLicense | 0x00000A00;

        /// <summary>
        /// Get license
        /// </summary>
        public static readonly uint GetLicense = (uint)ClassId.ApplicationLicense | 0x00000B00;

        /// <summary>
        /// Enumerate licenses
        /// </summary>
        public static readonly uint EnumLicense = (uint)ClassId.ApplicationLicense | 0x00000C00;

        /// <summary>
        /// Enumerate used license info
        /// </summary>
        public static readonly uint EnumLicUsedInfo = (uint)ClassId.ApplicationLicense | 0x00000D00;

        /// <summary>
        /// Set license info
        /// </summary>
        public static readonly uint SetLicense_iLicenseInfo = (uint)ClassId.ApplicationLicense | 0x00000E00;

        /// <summary>
        /// Set license info list
        /// </summary>
        public static readonly uint SetLicense_iLicenseinfoList = (uint)ClassId.ApplicationLicense | 0x00000F00;

        /// <summary>
        /// Set used license info
        /// </summary>
        public static readonly uint SetLicUsedInfo = (uint)ClassId.ApplicationLicense | 0x00001000;

        /// <summary>
        /// Confirm that a license exists
        /// </summary>
        public static readonly uint ExistLicense = (uint)ClassId.ApplicationLicense | 0x00001100;

        /// <summary>
        /// Set used license
        /// </summary>
        public static readonly uint SetUsedLicense = (uint)ClassId.ApplicationLicense | 0x00001200;

        /// <summary>
        /// Remove license
        /// </summary>
        public static readonly uint RemoveLicense = (uint)ClassId.ApplicationLicense | 0x00001300;

        /// <summary>
        /// Check licenses
        /// </summary>
        public static readonly uint CheckLicenses = (uint)ClassId.ApplicationLicense | 0x00001400;

        /// <summary>
        /// Enumerate application packages
        /// </summary>
        public static readonly uint EnumApplicationPackage = (uint)ClassId.ApplicationLicense | 0x00001500;

        /// <summary>
        /// Get application package
        /// </summary>
        public static readonly uint GetApplicationPackage = (uint)ClassId.ApplicationLicense | 0x00001600;

        /// <summary>
        /// Remove application package
        /// </summary>
        public static readonly uint RemoveApplicationPackage = (uint)ClassId.ApplicationLicense | 0x00001700;

        /// <summary>
        /// Set application package info
        /// </summary>
        public static readonly uint SetApplicationPackage_iAppPackInfo = (uint)ClassId.ApplicationLicense | 0x00001800;

        /// <summary>
        /// Set application package info list
        /// </summary>
        public static readonly uint SetApplicationPackage_iAppPackInfoList = (uint)ClassId.ApplicationLicense | 0x00001900;

        /// <summary>
        /// Enumerate license packages
        /// </summary>
        public static readonly uint EnumLicensePackage = (uint)ClassId.ApplicationLicense | 0x00001A00;

        /// <summary>
        /// Get license package
        /// </summary>
        public static readonly uint GetLicensePackage = (uint)ClassId.ApplicationLicense | 0x00001B00;

        /// <summary>
        /// Remove license package
        /// </summary>
        public static readonly uint RemovelicensePackage = (uint)ClassId.ApplicationLicense | 0x00001C00;

        /// <summary>
        /// Set license package info
        /// </summary>
        public static readonly uint SetLicensePackage_iLicPackInfo = (uint)ClassId.ApplicationLicense | 0x00001D00;

        /// <summary>
        /// Set license package info list
        /// </summary>
        public static readonly uint SetLicensePackage_iLicPackInfoList = (uint)ClassId.ApplicationLicense | 0x00001E00;

        /// <summary>
        /// Set used license package
        /// </summary>
        public static readonly uint SetUsedLicensePackage = (uint)ClassId.ApplicationLicense | 0x00001F00;

        /// <summary>
        /// Set installed application
        /// </summary>
        public static readonly uint SetInstalledApplication = (uint)ClassId.ApplicationLicense | 0x00002000;

        /// <summary>
        /// Enumerate installed applications
        /// </summary>
        public static readonly uint EnumInstalledApplication = (uint)ClassId.ApplicationLicense | 0x00002100;

        /// <summary>
        /// Enumerate native option licenses
        /// </summary>
        public static readonly uint EnumNativeOptionLicense = (uint)ClassId.ApplicationLicense | 0x00002200;

        /// <summary>
        /// Set native option license info list
        /// </summary>
        public static readonly uint SetNativeOptionLicense_iLicenseinfoList = (uint)ClassId.ApplicationLicense | 0x00002300;

        /// <summary>
        /// Check license packages
        /// </summary>
        public static readonly uint CheckLicensePackages = (uint)ClassId.ApplicationLicense | 0x00002400;

        /// <summary>
        /// Enumerate native applications
        /// </summary>
        public static readonly uint EnumNativeApplication = (uint)ClassId.ApplicationLicense | 0x00002500;

        /// <summary>
        /// Get native application by application id
        /// </summary>
        public static readonly uint GetNativeApplication_iAppID = (uint)ClassId.ApplicationLicense | 0x00002600;

        /// <summary>
        /// Enumerate native applications for application selection
        /// </summary>
        public static readonly uint EnumNativeApplication_AppSelect = (uint)ClassId.ApplicationLicense | 0x00002700;

        /// <summary>
        /// Enumerate device function ids in a package
        /// </summary>
        public static readonly uint EnumDeviceFunctionIdInPackage = (uint)ClassId.ApplicationLicense | 0x00002800;

        /// <summary>
        /// Set application servlet address
        /// </summary>
        public static readonly uint SetAppServletAddress = (uint)ClassId.ApplicationLicense | 0x00002900;

        /// <summary>
        /// Set application setting data file
        /// </summary>
        public static readonly uint SetAppSettingDataFile = (uint)ClassId.ApplicationLicense | 0x00002A00;

        /// <summary>
        /// Enumerate application licenses
        /// </summary>
        public static readonly uint EnumApplicationLicense = (uint)ClassId.ApplicationLicense | 0x00002B00;

        /// <summary>
        /// Update application license
        /// </summary>
        public static readonly uint UpdateAppLicense = (uint)ClassId.ApplicationLicense | 0x00002C00;
    }
    /// <summary>
    /// API codes of the device access class
    /// </summary>
    public sealed class Device
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private Device(){}
        /// <summary>
        /// Constructor
        /// </summary>
        public static readonly uint Constructer = (uint)ClassId.Device | 0x00000100;
        /// <summary>
        /// Enumerate devices
        /// </summary>
        public static readonly uint Enum = (uint)ClassId.Device | 0x00000200;
        /// <summary>
        /// Get device
        /// </summary>
        public static readonly uint Get = (uint)ClassId.Device | 0x00000300;
        /// <summary>
        /// Update device attributes
        /// </summary>
        public static readonly uint Set = (uint)ClassId.Device | 0x00000400;
        /// <summary>
        /// Remove device by key
        /// </summary>
        public static readonly uint Remove_ikey = (uint)ClassId.Device | 0x00000500;
        /// <summary>
        /// Remove devices by device id list
        /// </summary>
        public static readonly uint Remove_iDeviceIdList = (uint)ClassId.Device | 0x00000600;
		/// <summary>
		/// Set device
		/// </summary>
		public static readonly uint SetDevice = (uint)ClassId.Device | 0x00000700;
        /// <summary>
        /// Get execution devices
        /// </summary>
        public static readonly uint GetExecutionDevices = (uint)ClassId.Device | 0x00000800;
        /// <summary>
        /// Set DIS version
        /// </summary>
        public static readonly uint SetDISVersion = (uint)ClassId.Device | 0x00000900;
        /// <summary>
        /// Set WLS flag
        /// </summary>
        public static readonly uint SetIsWLS = (uint)ClassId.Device | 0x00000A00;
        /// <summary>
        /// Get DIS version
        /// </summary>
        public static readonly uint GetDISVersion = (uint)ClassId.Device | 0x00000B00;
        /// <summary>
        /// Get WLS flag
        /// </summary>
        public static readonly uint GetIsWLS = (uint)ClassId.Device | 0x00000C00;
        /// <summary>
        /// Set LEA flag
        /// </summary>
        public static readonly uint SetIsEagle = (uint)ClassId.Device | 0x00000D00;
        /// <summary>
        /// Enumerate devices (string)
        /// </summary>
        public static readonly uint Enum_string = (uint)ClassId.Device | 0x00000E00;
        /// <summary>
        /// Get all device ids with MEAP enabled
        /// </summary>
		public static readonly uint GetAllDeviceIdList_EnableMeapOn = (uint)ClassId.Device | 0x00000F00;
		/// <summary>
		/// Set DAMEAGLE_DEVICE_FLAG
		/// </summary>
		public static readonly uint SetIsLEA = (uint)ClassId.Device | 0x00002000;
		/// <summary>
		/// Check DAMEAGLE_DEVICE_FLAG
		/// </summary>
		public static readonly uint CheckLEADevice = (uint)ClassId.Device | 0x00002100;
        /// <summary>
        /// Get DAM devices
        /// </summary>
        public static readonly uint GetDamDevices = (uint)ClassId.Device | 0x00002200;
    }

    /// <summary>
    /// API codes of the device selection access class
    /// </summary>
    public sealed class DeviceSelect
    {
        /// <summary>
        /// Codes combine the class id with an operation number in bits 8 and up, for example
        /// ClassId.DeviceSelect | 0x00000500 for GetDeviceInfo_iDeviceId, so each code names both
        /// the class and the operation.
        /// </summary>
        private DeviceSelect(){}
        /// <summary>
        /// Instance creation
        /// </summary>
        public static readonly uint DeviceSelectDB = (uint)ClassId.DeviceSelect | 0x00000100;

        /// <summary>
        /// Get device info by group id
        /// </summary>
        public static readonly uint GetDeviceInfo_iGroupId = (uint)ClassId.DeviceSelect | 0x00000200;

        /// <summary>
        /// Get device info by cmc id
        /// </summary>
        public static readonly uint GetDeviceInfo_iCmcId = (uint)ClassId.DeviceSelect | 0x00000300;

        /// <summary>
        /// Get device status filter
        /// </summary>
        public static readonly uint GetDeviceStatusFilter = (uint)ClassId.DeviceSelect | 0x00000400;
        /// <summary>
        /// Get device info by device id
        /// </summary>
        public static readonly uint GetDeviceInfo_iDeviceId = (uint)ClassId.DeviceSelect | 0x00000500;
        /// <summary>
        /// Get device info by device id list
        /// </summary>
        public static readonly uint GetDeviceInfo_iDeviceIdList = (uint)ClassId.DeviceSelect | 0x00000600;

        /// <summary>
        /// Get group path
        /// </summary>
        public static readonly uint GetGroupPath = (uint)ClassId.DeviceSelect | 0x00000700;
        /// <summary>
        /// Convert device info
        /// </summary>
        public static readonly uint ConvertDeviceInfo = (uint)ClassId.DeviceSelect | 0x00000800;
    }

    /// <summary>
    /// API codes of the task access class
    /// </summary>
    public sealed class Task
    {
        /// <summary>
        /// Operation numbers step by 0x100 per method, so a new entry should take the next free
        /// step in its class to stay unique.
        /// </summary>
        private Task(){}
        /// <summary>
        /// Constructor
        /// </summary>
        public static readonly uint Constructer = (uint)ClassId.Task | 0x00000100;

        /// <summary>
        /// Add task
        /// </summary>
        public static readonly uint Add = (uint)ClassId.Task | 0x00000200;

        /// <summary>
        /// Update task
        /// </summary>
        public static readonly uint Set = (uint)ClassId.Task | 0x00000300;

        /// <summary>
        /// Get task
        /// </summary>
        public static readonly uint Get = (uint)ClassId.Task | 0x00000400;

        /// <summary>
        /// Enumerate tasks
        /// </summary>
        public static readonly uint Enum = (uint)ClassId.Task | 0x00000500;

        /// <summary>
        /// Remove task
        /// </summary>
        public static readonly uint Remove = (uint)ClassId.Task | 0x00000600;
    }

    /// <summary>
    /// API codes of the task log access class
    /// </summary>
    public sealed class TaskLog
    {
        /// <summary>
        /// Each TaskLog BLL method reports its own code from this class; SetResult is 0x0A00 and
        /// GetTaskLogDevice is 0x0900, for example.
        /// </summary>
        private TaskLog(){}

        /// <summary>
        /// Constructor
        /// </summary>
        public static readonly uint Constructer = (uint)ClassId.TaskLog | 0x00000100;

		/// <summary>
		/// Add or update task log
		/// </summary>
        public static readonly uint Set = (uint)ClassId.TaskLog | 0x00000200;

        /// <summary>
        /// Get task log
        /// </summary>
        public static readonly uint Get = (uint)ClassId.TaskLog | 0x00000300;

		/// <summary>
		/// Add or update task log detail
		/// </summary>
		public static readonly uint SetTaskLogDetail = (uint)ClassId.TaskLog | 0x00000400;

		/// <summary>
		/// Add or update task log detail list
		/// </summary>
		public static readonly uint SetTaskLogDetail_iTaskLogDetailInfoList = (uint)ClassId.TaskLog | 0x00000500;
		
		/// <summary>
		/// Get task log detail
		/// </summary>
		public static readonly uint GetTaskLogDetail = (uint)ClassId.TaskLog | 0x00000600;

        /// <summary>
        /// Get recovery task
        /// </summary>
        public static readonly uint GetRecoveryTask = (uint)ClassId.TaskLog | 0x00000700;

        /// <summary>
        /// Clean up
        /// </summary>
        public static readonly uint CleanUp = (uint)ClassId.TaskLog | 0x00000800;

        /// <summary>
        /// Get task log device
        /// </summary>
        public static readonly uint GetTaskLogDevice = (uint)ClassId.TaskLog | 0x00000900;

        /// <summary>
        /// Set task log result
        /// </summary>
        public static readonly uint SetResult = (uint)ClassId.TaskLog | 0x00000A00;
    }

    /// <summary>
    /// API codes of the device TMM update access class
    /// </summary>
    public sealed class UpdateTMMDevice
    {
        /// <summary>
        /// Only the constructor has a code for this class so far; new operations should start at
        /// 0x00000200.
        /// </summary>
        private UpdateTMMDevice(){}

        /// <summary>
        /// Constructor
        /// </summary>
        public static readonly uint Constructer = (uint)ClassId.UpdateTMMDevice | 0x00000100;
    }
}
