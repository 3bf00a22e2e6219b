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
        public static readonly uint Constructer = ClassId.ApplicationLicense | 0x00000100;

        /// <summary>
        /// Full list of applications
        /// </summary>
        public static readonly uint ApplicationFullList = ClassId.ApplicationLicense | 0x00000200;

        /// <summary>
        /// Get application by key
        /// </summary>
        public static readonly uint GetApplication_ikey = ClassId.ApplicationLicense | 0x00000300;

        /// <summary>
        /// Get application by application id
        /// </summary>
        public static readonly uint GetApplication_iAppId = ClassId.ApplicationLicense | 0x00000400;

        /// <summary>
        /// Enumerate applications by filter
        /// </summary>
        public static readonly uint EnumApplication_iFilter = ClassId.ApplicationLicense | 0x00000500;

        /// <summary>
        /// Enumerate applications by key
        /// </summary>
        public static readonly uint EnumApplication_ikey = ClassId.ApplicationLicense | 0x00000600;

        /// <summary>
        /// Remove application
        /// </summary>
        public static readonly uint RemoveApplication = ClassId.ApplicationLicense | 0x00000700;

        /// <summary>
        /// Set application info
        /// </summary>
        public static readonly uint SetApplication_iAppliInfo = ClassId.ApplicationLicense | 0x00000800;

        /// <summary>
        /// Set application info list
        /// </summary>
        public static readonly uint SetApplication_iAppliInfoList = ClassId.ApplicationLicense | 0x00000900;

        /// <summary>
        /// Check applications
        /// </summary>
        public static readonly uint CheckApplications = ClassId.ApplicationLicense | 0x00000A00;

        /// <summary>
        /// Get license
        /// </summary>
        public static readonly uint GetLicense = ClassId.ApplicationLicense | 0x00000B00;

        /// <summary>
        /// Enumerate licenses
        /// </summary>
        public static readonly uint EnumLicense = ClassId.ApplicationLicense | 0x00000C00;

        /// <summary>
        /// Enumerate used license info
        /// </summary>
        public static readonly uint EnumLicUsedInfo = ClassId.ApplicationLicense | 0x00000D00;

        /// <summary>
        /// Set license info
        /// </summary>
        public static readonly uint SetLicense_iLicenseInfo = ClassId.ApplicationLicense | 0x00000E00;

        /// <summary>
        /// Set license info list
        /// </summary>
        public static readonly uint SetLicense_iLicenseinfoList = ClassId.ApplicationLicense | 0x00000F00;

        /// <summary>
        /// Set used license info
        /// </summary>
        public static readonly uint SetLicUsedInfo = ClassId.ApplicationLicense | 0x00001000;

        /// <summary>
        /// Confirm that a license exists
        /// </summary>
        public static readonly uint ExistLicense = ClassId.ApplicationLicense | 0x00001100;

        /// <summary>
        /// Set used license
        /// </summary>
        public static readonly uint SetUsedLicense = ClassId.ApplicationLicense | 0x00001200;

        /// <summary>
        /// Remove license
        /// </summary>
        public static readonly uint RemoveLicense = ClassId.ApplicationLicense | 0x00001300;

        /// <summary>
        /// Check licenses
        /// </summary>
        public static readonly uint CheckLicenses = ClassId.ApplicationLicense | 0x00001400;

        /// <summary>
        /// Enumerate application packages
        /// </summary>
        public static readonly uint EnumApplicationPackage = ClassId.ApplicationLicense | 0x00001500;

        /// <summary>
        /// Get application package
        /// </summary>
        public static readonly uint GetApplicationPackage = ClassId.ApplicationLicense | 0x00001600;

        /// <summary>
        /// Remove application package
        /// </summary>
        public static readonly uint RemoveApplicationPackage = ClassId.ApplicationLicense | 0x00001700;

        /// <summary>
        /// Set application package info
        /// </summary>
        public static readonly uint SetApplicationPackage_iAppPackInfo = ClassId.ApplicationLicense | 0x00001800;

        /// <summary>
        /// Set application package info list
        /// </summary>
        public static readonly uint SetApplicationPackage_iAppPackInfoList = ClassId.ApplicationLicense | 0x00001900;

        /// <summary>
        /// Enumerate license packages
        /// </summary>
        public static readonly uint EnumLicensePackage = ClassId.ApplicationLicense | 0x00001A00;

        /// <summary>
        /// Get license package
        /// </summary>
        public static readonly uint GetLicensePackage = ClassId.ApplicationLicense | 0x00001B00;

        /// <summary>
        /// Remove license package
        /// </summary>
        public static readonly uint RemovelicensePackage = ClassId.ApplicationLicense | 0x00001C00;

        /// <summary>
        /// Set license package info
        /// </summary>
        public static readonly uint SetLicensePackage_iLicPackInfo = ClassId.ApplicationLicense | 0x00001D00;

        /// <summary>
        /// Set license package info list
        /// </summary>
        public static readonly uint SetLicensePackage_iLicPackInfoList = ClassId.ApplicationLicense | 0x00001E00;

        /// <summary>
        /// Set used license package
        /// </summary>
        public static readonly uint SetUsedLicensePackage = ClassId.ApplicationLicense | 0x00001F00;

        /// <summary>
        /// Set installed application
        /// </summary>
        public static readonly uint SetInstalledApplication = ClassId.ApplicationLicense | 0x00002000;

        /// <summary>
        /// Enumerate installed applications
        /// </summary>
        public static readonly uint EnumInstalledApplication = ClassId.ApplicationLicense | 0x00002100;

        /// <summary>
        /// Enumerate native option licenses
        /// </summary>
        public static readonly uint EnumNativeOptionLicense = ClassId.ApplicationLicense | 0x00002200;

        /// <summary>
        /// Set native option license info list
        /// </summary>
        public static readonly uint SetNativeOptionLicense_iLicenseinfoList = ClassId.ApplicationLicense | 0x00002300;

        /// <summary>
        /// Check license packages
        /// </summary>
        public static readonly uint CheckLicensePackages = ClassId.ApplicationLicense | 0x00002400;

        /// <summary>
        /// Enumerate native applications
        /// </summary>
        public static readonly uint EnumNativeApplication = ClassId.ApplicationLicense | 0x00002500;

        /// <summary>
        /// Get native application by application id
        /// </summary>
        public static readonly uint GetNativeApplication_iAppID = ClassId.ApplicationLicense | 0x00002600;

        /// <summary>
        /// Enumerate native applications for application selection
        /// </summary>
        public static readonly uint EnumNativeApplication_AppSelect = ClassId.ApplicationLicense | 0x00002700;

        /// <summary>
        /// Enumerate device function ids in a package
        /// </summary>
        public static readonly uint EnumDeviceFunctionIdInPackage = ClassId.ApplicationLicense | 0x00002800;

        /// <summary>
        /// Set application servlet address
        /// </summary>
        public static readonly uint SetAppServletAddress = ClassId.ApplicationLicense | 0x00002900;

        /// <summary>
        /// Set application setting data file
        /// </summary>
        public static readonly uint SetAppSettingDataFile = ClassId.ApplicationLicense | 0x00002A00;

        /// <summary>
        /// Enumerate application licenses
        /// </summary>
        public static readonly uint EnumApplicationLicense = ClassId.ApplicationLicense | 0x00002B00;

        /// <summary>
        /// Update application license
        /// </summary>
        public static readonly uint UpdateAppLicense = ClassId.ApplicationLicense | 0x00002C00;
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
        public static readonly uint Constructer = ClassId.Device | 0x00000100;
        /// <summary>
        /// Enumerate devices
        /// </summary>
        public static readonly uint Enum = ClassId.Device | 0x00000200;
        /// <summary>
        /// Get device
        /// </summary>
        public static readonly uint Get = ClassId.Device | 0x00000300;
        /// <summary>
        /// Update device attributes
        /// </summary>
        public static readonly uint Set = ClassId.Device | 0x00000400;
        /// <summary>
        /// Remove device by key
        /// </summary>
        public static readonly uint Remove_ikey = ClassId.Device | 0x00000500;
        /// <summary>
        /// Remove devices by device id list
        /// </summary>
        public static readonly uint Remove_iDeviceIdList = ClassId.Device | 0x00000600;
		/// <summary>
		/// Set device
		/// </summary>
		public static readonly uint SetDevice = ClassId.Device | 0x00000700;
        /// <summary>
        /// Get execution devices
        /// </summary>
        public static readonly uint GetExecutionDevices = ClassId.Device | 0x00000800;
        /// <summary>
        /// Set DIS version
        /// </summary>
        public static readonly uint SetDISVersion = ClassId.Device | 0x00000900;
        /// <summary>
        /// Set WLS flag
        /// </summary>
        public static readonly uint SetIsWLS = ClassId.Device | 0x00000A00;
        /// <summary>
        /// Get DIS version
        /// </summary>
        public static readonly uint GetDISVersion = ClassId.Device | 0x00000B00;
        /// <summary>
        /// Get WLS flag
        /// </summary>
        public static readonly uint GetIsWLS = ClassId.Device | 0x00000C00;
        /// <summary>
        /// Set LEA flag
        /// </summary>
        public static readonly uint SetIsEagle = ClassId.Device | 0x00000D00;
        /// <summary>
        /// Enumerate devices (string)
        /// </summary>
        public static readonly uint Enum_string = ClassId.Device | 0x00000E00;
        /// <summary>
        /// Get all device ids with MEAP enabled
        /// </summary>
		public static readonly uint GetAllDeviceIdList_EnableMeapOn = ClassId.Device | 0x00000F00;
		/// <summary>
		/// Set DAMEAGLE_DEVICE_FLAG
		/// </summary>
		public static readonly uint SetIsLEA = ClassId.Device | 0x00002000;
		/// <summary>
		/// Check DAMEAGLE_DEVICE_FLAG
		/// </summary>
		public static readonly uint CheckLEADevice = ClassId.Device | 0x00002100;
        /// <summary>
        /// Get DAM devices
        /// </summary>
        public static readonly uint GetDamDevices = ClassId.Device | 0x00002200;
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
        public static readonly uint DeviceSelectDB = ClassId.DeviceSelect | 0x00000100;

        /// <summary>
        /// Get device info by group id
        /// </summary>
        public static readonly uint GetDeviceInfo_iGroupId = ClassId.DeviceSelect | 0x00000200;

        /// <summary>
        /// Get device info by cmc id
        /// </summary>
        public static readonly uint GetDeviceInfo_iCmcId = ClassId.DeviceSelect | 0x00000300;

        /// <summary>
        /// Get device status filter
        /// </summary>
        public static readonly uint GetDeviceStatusFilter = ClassId.DeviceSelect | 0x00000400;
        /// <summary>
        /// Get device info by device id
        /// </summary>
        public static readonly uint GetDeviceInfo_iDeviceId = ClassId.DeviceSelect | 0x00000500;
        /// <summary>
        /// Get device info by device id list
        /// </summary>
        public static readonly uint GetDeviceInfo_iDeviceIdList = ClassId.DeviceSelect | 0x00000600;

        /// <summary>
        /// Get group path
        /// </summary>
        public static readonly uint GetGroupPath = ClassId.DeviceSelect | 0x00000700;
        /// <summary>
        /// Convert device info
        /// </summary>
        public static readonly uint ConvertDeviceInfo = ClassId.DeviceSelect | 0x00000800;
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
        public static readonly uint Constructer = ClassId.Task | 0x00000100;

        /// <summary>
        /// Add task
        /// </summary>
        public static readonly uint Add = ClassId.Task | 0x00000200;

        /// <summary>
        /// Update task
        /// </summary>
        public static readonly uint Set = ClassId.Task | 0x00000300;

        /// <summary>
        /// Get task
        /// </summary>
        public static readonly uint Get = ClassId.Task | 0x00000400;

        /// <summary>
        /// Enumerate tasks
        /// </summary>
        public static readonly uint Enum = ClassId.Task | 0x00000500;

        /// <summary>
        /// Remove task
        /// </summary>
        public static readonly uint Remove = ClassId.Task | 0x00000600;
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
        public static readonly uint Constructer = ClassId.TaskLog | 0x00000100;

		/// <summary>
		/// Add or update task log
		/// </summary>
        public static readonly uint Set = ClassId.TaskLog | 0x00000200;

        /// <summary>
        /// Get task log
        /// </summary>
        public static readonly uint Get = ClassId.TaskLog | 0x00000300;

		/// <summary>
		/// Add or update task log detail
		/// </summary>
		public static readonly uint SetTaskLogDetail = ClassId.TaskLog | 0x00000400;

		/// <summary>
		/// Add or update task log detail list
		/// </summary>
		public static readonly uint SetTaskLogDetail_iTaskLogDetailInfoList = ClassId.TaskLog | 0x00000500;
		
		/// <summary>
		/// Get task log detail
		/// </summary>
		public static readonly uint GetTaskLogDetail = ClassId.TaskLog | 0x00000600;

        /// <summary>
        /// Get recovery task
        /// </summary>
        public static readonly uint GetRecoveryTask = ClassId.TaskLog | 0x00000700;

        /// <summary>
        /// Clean up
        /// </summary>
        public static readonly uint CleanUp = ClassId.TaskLog | 0x00000800;

        /// <summary>
        /// Get task log device
        /// </summary>
        public static readonly uint GetTaskLogDevice = ClassId.TaskLog | 0x00000900;

        /// <summary>
        /// Set task log result
        /// </summary>
        public static readonly uint SetResult = ClassId.TaskLog | 0x00000A00;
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
        public static readonly uint Constructer = ClassId.UpdateTMMDevice | 0x00000100;
    }
}
