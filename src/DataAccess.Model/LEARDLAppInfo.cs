/*
 * Pairs one application ID with the list of version strings recorded for it, as held in the
 * AppInfoList of LEAInfo.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
	/// <summary>
	/// LEARDLAppInfo
	/// </summary>
	[Serializable()]
	public class LEARDLAppInfo
	{
		#region Private variable
		// Application ID.
		private string m_ApplicationID;
		// Version.
		private List<string> m_AppVersionList;
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor builder.
		/// </summary>
		public LEARDLAppInfo()
		{
			SrvcTrace.TraceStart(typeof(LEARDLAppInfo), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

			m_ApplicationID = null;
			// The version list starts empty rather than null, so versions can be added straight
			// away, while the ID stays null until set; assigning null through the setter removes
			// that guarantee.
			m_AppVersionList = new List<string>();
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
		/// Version.
		/// </summary>
		public List<string> AppVersionList
		{
			get { return m_AppVersionList; }
			set { m_AppVersionList = value; }
		}

		#endregion
	}
}
