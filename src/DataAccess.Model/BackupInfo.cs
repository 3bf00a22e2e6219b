using System;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
	/// <summary>
	/// Backup information.
	/// </summary>
	[Serializable()]
	public class BackupInfo : BaseInfo
	{
		#region Private variable
		// Backup Unique-ID.
		private long m_BackupID;
		// Backup name.
		private string m_BackupName;
		// Registered department.
		private string m_Registered;
		// Device name.
		private string m_DeviceName;
		// IPv4 address.
		private long m_Ipv4Address;
		// IPv6 address.
		private string m_Ipv6Address;
		// Import flag.
		private bool m_ImportFlg;
		// Registered date.
		private DateTime m_RegisteredDate;
		// Device Unique-ID.
		private long m_DeviceID;
		// Backup type.
		private BackupType m_Type;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor builder.
		/// </summary>
		public BackupInfo()
			: base(ClassId.Backup)
		{
			// Trace is written before the fields are set.
			SrvcTrace.TraceStart(typeof(BackupInfo), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

			m_BackupID = 0;
			m_BackupName = null;
			m_Registered = null;
			m_DeviceName = null;
			// The IPv4 address is stored as a long, not text, and zero means no address; the IPv6
			// address is kept as a string and starts as null.
			m_Ipv4Address = 0;
			m_Ipv6Address = null;
			// The import flag starts as false.
			m_ImportFlg = false;
			// MinValue means no registration date has been recorded.
			m_RegisteredDate = DateTime.MinValue;
			m_DeviceID = 0;
			// None means the backup type is not yet known.
			m_Type = BackupType.None;
		}
		#endregion

		#region Public Data

		/// <summary>
		/// Backup information unique.
		/// </summary>
		public long BackupID
		{
			get { return m_BackupID; }
			set { m_BackupID = value; }
		}

		/// <summary>
		/// Backup name.
		/// </summary>
		public string BackupName
		{
			get { return m_BackupName; }
			set { m_BackupName = value; }
		}

		/// <summary>
		/// Registration manager.
		/// </summary>
		public string Registered
		{
			get { return m_Registered; }
			set { m_Registered = value; }
		}

		/// <summary>
		/// Device name.
		/// </summary>
		public string DeviceName
		{
			get { return m_DeviceName; }
			set { m_DeviceName = value; }
		}

		/// <summary>
		/// IPv4 address.
		/// </summary>
		public long Ipv4Address
		{
			get { return m_Ipv4Address; }
			set { m_Ipv4Address = value; }
		}

		/// <summary>
		/// IPv6 address.
		/// </summary>
		public string Ipv6Address
		{
			get { return m_Ipv6Address; }
			set { m_Ipv6Address = value; }
		}

		/// <summary>
		/// Import flag.
		/// </summary>
		public bool ImportFlg
		{
			get { return m_ImportFlg; }
			set { m_ImportFlg = value; }
		}

		/// <summary>
		/// Registered date.
		/// </summary>
		public DateTime RegisteredDate
		{
			get { return m_RegisteredDate; }
			set { m_RegisteredDate = value; }
		}

		/// <summary>
		/// Device information unique ID.
		/// </summary>
		public long DeviceID
		{
			get { return m_DeviceID; }
			set { m_DeviceID = value; }
		}

		/// <summary>
		/// Backup type.
		/// </summary>
		public BackupType Type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}
		#endregion
	}
}
