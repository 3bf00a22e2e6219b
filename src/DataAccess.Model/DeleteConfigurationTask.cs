using System;
using System.Collections.Generic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
	/// <summary>
	/// Delete configuration task class.
	/// </summary>
    [Serializable]
	public class DeleteConfigurationTask : Task
	{
		/// <summary>
		/// Indicates the destination device of a delete configuration, when only the device specification has been accepted, this member variable is set.
		/// </summary>
		private List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TargetDevice> m_DeviceList;
		/// <summary>
		/// Indicates the destination device of a delete configuration, when only the group specification has been accepted, this member variable is set.
		/// </summary>
		private List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TargetGroup> m_GroupList;
		/// <summary>
		/// Indicates whether or not it is delete configuration of all applications
		/// </summary>
		private bool m_TargetAllApplication;
		/// <summary>
		/// Application unique ID list
		/// </summary>
		private List<long> m_AppUniqueIDList;

		/// <summary>
		/// Constructor.
		/// </summary>
		public DeleteConfigurationTask()
			: base()
		{
			// All lists start empty, not null, so a new task can be filled without null checks.
			m_DeviceList = new List<DataAccess.Model.TargetDevice>();
			m_GroupList = new List<TargetGroup>();
			// By default only the applications in AppUniqueIDList are targeted, not all of them.
			m_TargetAllApplication = false;
			m_AppUniqueIDList = new List<long>();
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
				// The setter stores the reference as given, so the list is shared with the caller
				// and null is accepted.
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
				// A null assigned here replaces the empty list from the constructor, and readers
				// then have to check for null.
				m_AppUniqueIDList = value;
            }
		}

	}
}
