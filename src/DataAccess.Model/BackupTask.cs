using System;
using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
	/// <summary>
	/// Backup task class.
	/// </summary>
    [Serializable]
	public class BackupTask : Task
	{
		/// <summary>
		/// Indicates the destination device of the backup, when only the device specification has been accepted, this member variable is set.
		/// </summary>
		private List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TargetDevice> m_DeviceList;
		/// <summary>
		/// Indicates the destination device of the backup, when only the group specification has been accepted, this member variable is set.
		/// </summary>
		private List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TargetGroup> m_GroupList;
		/// <summary>
		/// Backup type.
		/// </summary>
		private BackupType m_TargetType;
		/// <summary>
		/// Indicates whether or not it is backup of all apps
		/// </summary>
		private bool m_TargetAllApplication;
		/// <summary>
		/// Application unique ID list
		/// </summary>
		private List<long> m_AppUniqueIDList;
		/// <summary>
		/// Whether the application version is checked.
		/// </summary>
		private bool m_CheckVersion;

		/// <summary>
		/// Constructor.
		/// </summary>
		public BackupTask()
			: base()
		{
			// The lists start empty rather than null, so a new task can be read or appended to
			// without a null check.
			m_DeviceList = new List<TargetDevice>();
			m_GroupList = new List<TargetGroup>();
			// A new task has no backup data type chosen (None).
			m_TargetType = BackupType.None;
			m_TargetAllApplication = false;
			m_AppUniqueIDList = new List<long>();
			// Version checking is on unless a caller turns it off.
			m_CheckVersion = true;
		}

		/// <summary>
		/// Property of m_TargetDevice.
		/// </summary>
        public List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TargetDevice> DeviceList
		{
			get
			{
				return m_DeviceList;
			}
			set
			{
				// The setter stores the reference as given, so null is accepted here and the
				// caller's list is shared, not copied.
				m_DeviceList = value;
			}
		}

		/// <summary>
		/// Property of m_TargetGroup.
		/// </summary>
        public List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TargetGroup> GroupList
		{
			get
			{
				return m_GroupList;
			}
			set
			{
				m_GroupList = value;
			}
		}

		/// <summary>
		/// Property of m_TargetType.
		/// </summary>
		public BackupType TargetType
		{
			get
			{
				return m_TargetType;
			}
			set
			{
				m_TargetType = value;
			}
		}

		/// <summary>
		/// Property of m_TargetAllApplication.
		/// </summary>
		public bool TargetAllApplication
        {
			get
            {
				return m_TargetAllApplication;
            }
			set
			{
				m_TargetAllApplication = value;
			}
		}

		/// <summary>
		/// Property of m_AppUniqueIDList.
		/// </summary>
		public List<long> AppUniqueIDList
		{
			get
			{
				return m_AppUniqueIDList;
			}
			set
			{
				// The setter does not check the list, so a null assigned here replaces the empty
				// list made by the constructor.
				m_AppUniqueIDList = value;
			}
		}
		/// <summary>
		/// Property of m_CheckVersion.
		/// </summary>
		public bool CheckVersion
		{
			get
			{
				return m_CheckVersion;
			}
			set
			{
				m_CheckVersion = value;
			}
		}
	}
}
