/*
 * Extends the backup record of BackupInfo with the raw preference and configuration data and the
 * LEA information saved with it. The base constructor runs first, so a new object also carries the
 * BackupInfo defaults, such as BackupType.None and a zero BackupID.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
	/// <summary>
	/// Backup information.
	/// </summary>
	[Serializable()]
	public class Backup : BackupInfo
	{
		#region Private variable

		// Preference data.
		private byte[] m_preferenceData;
		// Configuration data.
		private byte[] m_configurationData;
		// LEA Information.
		private List<LEAInfo> m_LEAData;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor builder.
		/// </summary>
		public Backup()
		{
			SrvcTrace.TraceStart(typeof(Backup), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

			// Both data arrays start as null while the LEA list below starts empty, so readers
			// must null-check the arrays but can add to LEAData at once.
			m_preferenceData = null;
			m_configurationData = null;
			m_LEAData = new List<LEAInfo>();
		}
		#endregion

		#region Public Data

		/// <summary>
		/// Preference data.
		/// </summary>
		public byte[] PreferenceData
		{
			get { return m_preferenceData; }
			set { m_preferenceData = value; }
		}

		/// <summary>
		/// Configuration data.
		/// </summary>
		public byte[] ConfigurationData
		{
			get { return m_configurationData; }
			set { m_configurationData = value; }
		}

		/// <summary>
		/// LEA Information.
		/// </summary>
		public List<LEAInfo> LEAData
		{
			get { return m_LEAData; }
			set { m_LEAData = value; }
		}

		#endregion
	}
}
