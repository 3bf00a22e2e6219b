using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
	/// <summary>
	/// Setting file information.
	/// </summary>
	[Serializable()]
	public class SettingDataFile : BaseInfo
	{
		#region Private variable
		// Setting file key.
		private long m_SettingDataFileID;
		// Setting file format version.
		private string m_FormatVersion;
		// Settings file creator.
		private string m_FileAuthor;
		// Last update of the file.
		private string m_LastUpdateTime;
		// Setting file name.
		private string m_FileName;
		// File name(full path specification).
		private string m_ArchiveName;
		// Stored settings file creation date.
		private DateTime m_ArchiveDate;
		// Settings file creation application information.
		private List<SettingDataFileAppInfo> m_AppInfoList;
		// Password.
		private string m_passCode;
		// Password encryption algorithm.
		private int m_encryptKey;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor builder.
		/// </summary>
		public SettingDataFile()
			: base(ClassId.SettingDataFile)
		{
			// Trace is written before the fields are initialised.
			SrvcTrace.TraceStart(typeof(SettingDataFile), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

			m_SettingDataFileID = 0;
			// Every text field starts as null, not empty, so readers must check for null.
			m_FormatVersion = null;
			m_FileAuthor = null;
			m_LastUpdateTime = null;
			m_FileName = null;
			m_ArchiveName = null;
			// DateTime.MinValue stands in for "no archive date" because DateTime cannot be null.
			m_ArchiveDate = DateTime.MinValue;
			// The list of creating applications starts empty and can be appended to at once.
			m_AppInfoList = new List<SettingDataFileAppInfo>();
			// Both the passcode and the encryption key start unset: the passcode is null and the
			// key is zero.
			m_passCode = null;
			m_encryptKey = 0;
		}
		#endregion

		#region Public Data

		/// <summary>
		/// Setting file key.
		/// </summary>
		public long SettingDataFileID
		{
			get { return m_SettingDataFileID; }
			set { m_SettingDataFileID = value; }
		}

		/// <summary>
		/// Setting file format version.
		/// </summary>
		public string FormatVersion
		{
			get { return m_FormatVersion; }
			set { m_FormatVersion = value; }
		}

		/// <summary>
		/// Settings file creator.
		/// </summary>
		public string FileAuthor
		{
			get { return m_FileAuthor; }
			set { m_FileAuthor = value; }
		}

		/// <summary>
		/// Last update of the file.
		/// </summary>
		public string LastUpdateTime
		{
			get { return m_LastUpdateTime; }
			set { m_LastUpdateTime = value; }
		}

		/// <summary>
		/// Setting file name.
		/// </summary>
		public string FileName
		{
			get { return m_FileName; }
			set { m_FileName = value; }
		}

		/// <summary>
		/// File name(full path specification).
		/// </summary>
		public string ArchiveName
		{
			get { return m_ArchiveName; }
			set { m_ArchiveName = value; }
		}

		/// <summary>
		/// Stored settings file creation date.
		/// </summary>
		public DateTime ArchiveDate
		{
			get { return m_ArchiveDate; }
			set { m_ArchiveDate = value; }
		}

		/// <summary>
		/// Settings file creation application information.
		/// </summary>
		public List<SettingDataFileAppInfo> AppInfoList
		{
			get { return m_AppInfoList; }
			set { m_AppInfoList = value; }
		}

        /// <summary>
        /// Password.
        /// </summary>
        public string PassCode
        {
            get { return m_passCode; }
            // The value is stored as given, and this class does no encoding.
            set { m_passCode = value; }
        }

        /// <summary>
        /// Password encryption algorithm.
        /// </summary>
        public int EncryptKey
        {
            get { return m_encryptKey; }
            set { m_encryptKey = value; }
        }
		#endregion
	}
}
