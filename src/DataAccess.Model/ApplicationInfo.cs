/*
 * Holds, as a serializable object, one application's ID, name and category together with its
 * preference sets and configurations. Every member is a plain field behind a get/set property with
 * no checks, so any value, including null, is stored exactly as given.
 */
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
	public class ApplicationInfo
	{
		#region Private variable
		// Application ID.
		private string m_ApplicationID;
		// Application name.
		private string m_ApplicationName;
		// MEAPApplicationCategoryType
		private MEAPApplicationCategoryType m_AppType;
		// Preference sets information
		private List<PreferenceSetInfo> m_PreferenceSets;
		// Configurations
		private List<ConfigurationInfo> m_Configurations;
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor builder.
		/// </summary>
		public ApplicationInfo()
		{
			SrvcTrace.TraceStart(typeof(ApplicationInfo), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

			m_ApplicationID = null;
			m_ApplicationName = null;
			// The category reads as Unknown until a caller assigns one.
			m_AppType = MEAPApplicationCategoryType.Unknown;
			// Unlike the other models here, both lists start as null rather than empty, so code
			// that reads PreferenceSets or Configurations must check for null before iterating or
			// adding to them.
			m_PreferenceSets = null;
			m_Configurations = null;
		}
		#endregion

		#region Public Data

		/// <summary>
		/// Application ID.
		/// </summary>
		public string ApplicationID
		{
			get { return m_ApplicationID; }
			set { m_ApplicationID = value; }
		}

		/// <summary>
		/// Application name.
		/// </summary>
		public string ApplicationName
		{
			get { return m_ApplicationName; }
			set { m_ApplicationName = value; }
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
		/// Preference sets information.
		/// </summary>
		public List<PreferenceSetInfo> PreferenceSets
		{
			// The setter keeps the caller's list reference, so later changes the caller makes to
			// that list also show through this property.
			get { return m_PreferenceSets; }
			set { m_PreferenceSets = value; }
		}

		/// <summary>
		/// Configurations.
		/// </summary>
		public List<ConfigurationInfo> Configurations
		{
			get { return m_Configurations; }
			set { m_Configurations = value; }
		}
		#endregion
	}
}
