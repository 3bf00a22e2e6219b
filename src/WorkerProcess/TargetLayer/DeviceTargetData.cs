using System.Net;
using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using DeviceAuthentication = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.DeviceAuthentication;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
	/// <summary>
    /// Represents a target device.
    /// </summary>
    public class DeviceTargetData
    {
        #region Properties

        /// <summary>
        /// Holds the default value 0 until assigned; nothing here checks that the identifier is set
        /// or unique.
        /// </summary>
        private long mTargetId;
        /// <summary>
        /// Gets/sets identifier of this target.
        /// </summary>
        public long TargetID
        {
            get { return mTargetId; }
            set { mTargetId = value; }
        }

        private DeviceAuthentication mDeviceAuth;
        /// <summary>
        /// Gets/sets device authentication information of this target.
        /// </summary>
        public DeviceAuthentication DeviceAuth
        {
            get { return mDeviceAuth; }
            set { mDeviceAuth = value; }
        }

        /// <summary>
        /// Null until assigned, since no address is parsed or checked here.
        /// </summary>
        private IPAddress mTargetIp;
        /// <summary>
        /// Gets/sets IP address of this target.
        /// </summary>
        public IPAddress TargetIP
        {
            get { return mTargetIp; }
            set { mTargetIp = value; }
        }

        /// <summary>
        /// Starts as an empty list, so reading CommandList on a fresh instance never yields null;
        /// only an explicit null assignment through the setter can make it null.
        /// </summary>
        private List<DeviceCommandDataBase> mCommandList = new List<DeviceCommandDataBase>();
        /// <summary>
        /// Gets/sets list of commands to be executed at this target.
        /// </summary>
        public List<DeviceCommandDataBase> CommandList
        {
            get { return mCommandList; }
            // The setter replaces the list reference rather than copying items, so later changes
            // made through the caller's list are visible here too.
            set { mCommandList = value; }
        }

        /// <summary>
        /// Any int is accepted; this class puts no range or ordering meaning on the value.
        /// </summary>
        private int mPriority;
        /// <summary>
        /// Gets/sets priority of the task execution for this target.
        /// </summary>
        public int Priority
        {
            get { return mPriority; }
            set { mPriority = value; }
        }

        /// <summary>
        /// Kept as a plain string with no format check, and may stay null when no MAC address is
        /// known.
        /// </summary>
        private string mTargetMac;
        /// <summary>
        /// Gets/sets Mac Address of target device if available.
        /// </summary>
        public string TargetMAC
        {
            get { return mTargetMac; }
            set { mTargetMac = value; }
        }

        private long mUserId;
        /// <summary>
        /// Gets/sets internal user identifier who originates this operation.
        /// </summary>
        public long UserID
        {
            get { return mUserId; }
            set { mUserId = value; }
        }

        private string mSerialNo;
        /// <summary>
        /// Gets/sets target device serial number.
        /// </summary>
        public string TargetSerialNo
        {
            get { return mSerialNo; }
            set { mSerialNo = value; }
        }

        /// <summary>
        /// IsWLS and IsEagle are stored independently, so nothing here stops both from being true
        /// at once.
        /// </summary>
        private bool mIsWLS;
        /// <summary>
        /// Gets/sets if this target is under WLS management
        /// </summary>
        public bool IsWLS
        {
            get { return mIsWLS; }
            set { mIsWLS = value; }
        }

        private bool mIsEagle;
        /// <summary>
        /// Gets/sets if this target is managed by Eagle.
        /// </summary>
        public bool IsEagle
        {
            get { return mIsEagle; }
            set { mIsEagle = value; }
        }

        /// <summary>
        /// Starts empty so callers can enumerate or add versions without a null check; an empty
        /// list means no configuration schema version has been recorded.
        /// </summary>
        private List<string> mConfigSchemaVersionList = new List<string>();
        /// <summary>
        /// Gets/sets supported configuration schema version list.
        /// </summary>
        public List<string> ConfigSchemaVersionList
        {
            get { return mConfigSchemaVersionList; }
            set { mConfigSchemaVersionList = value; }
        }

        /// <summary>
        /// Starts empty for the same reason as the configuration schema list; the setter stores the
        /// given reference as is.
        /// </summary>
        private List<string> mPrefSchemaVersionList = new List<string>();
        /// <summary>
        /// Gets/sets supported device preference schema version list.
        /// </summary>
        public List<string> PrefSchemaVersionList
        {
            get { return mPrefSchemaVersionList; }
            set { mPrefSchemaVersionList = value; }
        }

        private EagleServiceType mEagleSupportServices;
        /// <summary>
        /// Gets/sets the Eagle services that are supported by this device.
        /// </summary>
        public EagleServiceType EagleSupportServices
        {
            get { return mEagleSupportServices; }
            set { mEagleSupportServices = value; }
        }

        /// <summary>
        /// Stays 0 unless set.
        /// </summary>
        private int mTaskLogId;
        /// <summary>
        /// Gets/sets task log identifier if device debug trace is enabled.
        /// </summary>
        public int TaskLogId
        {
            get { return mTaskLogId; }
            set { mTaskLogId = value; }
        }

        /// <summary>
        /// Null until assigned, and read only when trace data is attached.
        /// </summary>
        private TaskLogDevice mTaskLogDeviceData;
        /// <summary>
        /// Gets/sets device data for task log trace.
        /// </summary>
        public TaskLogDevice TaskLogDeviceData
        {
            get { return mTaskLogDeviceData; }
            set { mTaskLogDeviceData = value; }
        }

        #endregion
    }
}
