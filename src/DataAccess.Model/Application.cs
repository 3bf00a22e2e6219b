using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
	/// <summary>
	/// Application information.
	/// </summary>
	[Serializable()]
	public class Application : BaseInfo
	{
		#region Private variable
		// Application ID.
		private string m_ApplicationID;
		// Version.
		private string m_AppVersion;
		// Application name.
		private string m_AppName;
		// MEAPApplicationCategoryType
		private MEAPApplicationCategoryType m_AppType;
		// Application description.
		private string m_AppDesc;
		// Application url.
		private string m_AppDocURL;
		// Manufacture.
		private string m_Manufacturer;
		// License Required
		private bool m_LicenseReqd;
		// Contact address.
		private string m_ContactAddr;
		// Copyright
		private string m_Copyright;
		// Device specific id.
		private string m_DevSpecID;
		// License.
		private string m_License;
		// Application status
		private ApplicationStatusType m_ApplicationStatus;
		// Application storage filename and path.
		private string m_ArchiveName;
		// Application storage date and time.
		private DateTime m_ArchiveDate;
		// License information.
		private List<License> m_RelationalLicense;
		// Pack-in flag.
		private IsPackage m_IsPackage;
		// Application url.
		private string m_ApplicationUrl;
		// Task Result
		private TaskDetailResult m_TaskResult;
		// Encryption ID
		private int m_EncryptionID;
		// Eula Data List
		private List<EulaData> m_EulaDataList;
		// Setting file Unique-ID
		private long m_SettingDataFileUniqueID;
		// Host URL
		private string m_ServletURL;
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor builder.
		/// </summary>
		public Application()
			: base(ClassId.Application)
		{
			// Trace is written before the fields are initialised.
			SrvcTrace.TraceStart(typeof(Application), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

			m_ApplicationID = null;
			m_AppVersion = null;
			m_AppName = null;
			// Unknown is the starting category until the application data is loaded.
			m_AppType = MEAPApplicationCategoryType.Unknown;
			m_AppDesc = null;
			m_AppDocURL = null;
			m_Manufacturer = null;
			m_LicenseReqd = false;
			m_ContactAddr = null;
			m_Copyright = null;
			m_DevSpecID = null;
			m_License = null;
			// The status also starts as Unknown until it is set.
			m_ApplicationStatus = ApplicationStatusType.Unknown;
			m_ArchiveName = null;
			// MinValue stands in for "not archived", because DateTime cannot be null.
			m_ArchiveDate = DateTime.MinValue;
			// RelationalLicense starts as null, not an empty list, so callers must create the list
			// or check for null before they add to it.
			m_RelationalLicense = null;
			m_IsPackage = IsPackage.Unit;
			m_ApplicationUrl = null;
			// The task result starts as Succeeded, so an entry that no task has touched will read as
			// successful.
			m_TaskResult = TaskDetailResult.Succeeded;
			m_EncryptionID = 0;
			// The EULA list starts empty, unlike RelationalLicense, which starts as null.
			m_EulaDataList = new List<EulaData>();
			// Zero means no setting file is linked to this application.
			m_SettingDataFileUniqueID = 0;
			m_ServletURL = null;
		}
		#endregion

		#region Public Data

		/// <summary>
		/// Application key.
		/// </summary>
		public long AppUniqueID
		{
			// AppUniqueID has no field of its own and reads and writes the m_Key key inherited
			// from BaseInfo, so setting it changes the base key.
			get { return m_Key; }
			set { m_Key = value; }
		}

		/// <summary>
		/// Application ID.
		/// </summary>
		public string ApplicationID
		{
			get { return m_ApplicationID; }
			set { m_ApplicationID = value; }
		}

		/// <summary>
		/// Version.
		/// </summary>
		public string AppVersion
		{
			get { return m_AppVersion; }
			set { m_AppVersion = value; }
		}

		/// <summary>
		/// Application name.
		/// </summary>
		public string AppName
		{
			get { return m_AppName; }
			set { m_AppName = value; }
		}

		/// <summary>
		/// MEAPApplicationCategoryType
		/// </summary>
		public MEAPApplicationCategoryType AppType
		{
			get { return m_AppType; }
			set { m_AppType = value; }
		}

		/// <summary>
		/// Application description.
		/// </summary>
		public string AppDesc
		{
			get { return m_AppDesc; }
			set { m_AppDesc = value; }
		}

		/// <summary>
		/// Application url.
		/// </summary>
		public string AppDocURL
		{
			get { return m_AppDocURL; }
			set { m_AppDocURL = value; }
		}

		/// <summary>
		/// Manufacture.
		/// </summary>
		public string Manufacturer
		{
			get { return m_Manufacturer; }
			set { m_Manufacturer = value; }
		}

		/// <summary>
		/// License Required.
		/// </summary>
		public bool LicenseReqd
		{
			get { return m_LicenseReqd; }
			set { m_LicenseReqd = value; }
		}

		/// <summary>
		/// Contact address.
		/// </summary>
		public string ContactAddr
		{
			get { return m_ContactAddr; }
			set { m_ContactAddr = value; }
		}

		/// <summary>
		/// Copyright.
		/// </summary>
		public string Copyright
		{
			get { return m_Copyright; }
			set { m_Copyright = value; }
		}

		/// <summary>
		/// Device specific id.
		/// </summary>
		public string DevSpecID
		{
			get { return m_DevSpecID; }
			set { m_DevSpecID = value; }
		}

		/// <summary>
		/// License.
		/// </summary>
		public string License
		{
			get { return m_License; }
			set { m_License = value; }
		}

        /// <summary>
        /// Application Status
        /// </summary>
        public ApplicationStatusType ApplicationStatus
        {
            get { return m_ApplicationStatus; }
            set { m_ApplicationStatus = value; }
        }

		/// <summary>
		/// Application storage filename and path.
		/// </summary>
		public string ArchiveName
		{
			get { return m_ArchiveName; }
			set { m_ArchiveName = value; }
		}

		/// <summary>
		/// Application storage date and time.
		/// </summary>
		public DateTime ArchiveDate
		{
			get { return m_ArchiveDate; }
			set { m_ArchiveDate = value; }
		}

		/// <summary>
		/// License information.
		/// </summary>
		public List<License> RelationalLicense
		{
			get { return m_RelationalLicense; }
			// Assigning null here puts the list back in its starting state.
			set { m_RelationalLicense = value; }
		}

		/// <summary>
		/// Pack-in flag.
		/// </summary>
		public IsPackage IsPackage
		{
			get { return m_IsPackage; }
			set { m_IsPackage = value; }
		}

		/// <summary>
		/// Application url.
		/// </summary>
		public string ApplicationUrl
		{
			get { return m_ApplicationUrl; }
			set { m_ApplicationUrl = value; }
		}

		/// <summary>
		/// Task Result.
		/// </summary>
		public TaskDetailResult TaskResult
		{
			get { return m_TaskResult; }
			set { m_TaskResult = value; }
		}

		/// <summary>
		/// Encryption ID.
		/// </summary>
		public int EncryptionID
		{
			get { return m_EncryptionID; }
			set { m_EncryptionID = value; }
		}

		/// <summary>
		/// Eula Data List.
		/// </summary>
		public List<EulaData> EulaDataList
		{
			get { return m_EulaDataList; }
			set { m_EulaDataList = value; }
		}

		/// <summary>
		/// Setting file unique-ID.
		/// </summary>
		public long SettingDataFileUniqueID
		{
			get { return m_SettingDataFileUniqueID; }
			set { m_SettingDataFileUniqueID = value; }
		}

		/// <summary>
		/// Host URL.
		/// </summary>
		public string ServletURL
		{
			get { return m_ServletURL; }
			set { m_ServletURL = value; }
		}
		#endregion
	}
}
