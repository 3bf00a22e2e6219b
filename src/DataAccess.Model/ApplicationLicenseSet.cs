using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
	/// <summary>
	/// License list information after license acquisition.
	/// </summary>
	[Serializable()]
	public class ApplicationLicenseSet : BaseInfo
	{
		#region Private variable
		// Unique-ID.
		private long m_AppUniqueID;
		// Device Unique-ID.
		private long m_DeviceID;
		// Device serial number.
		private string m_DeviceSerialNo;
		// License Data.
		private List<ApplicationLicense> m_LicenseList;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor builder.
		/// </summary>
		public ApplicationLicenseSet()
			: base(ClassId.ApplicationLicenseSet)
		{
			// Trace is written first, and only DeviceSerialNo is set explicitly after it.
			SrvcTrace.TraceStart(typeof(ApplicationLicenseSet), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
			// The other fields keep the language defaults: the IDs are zero and LicenseList is
			// null, so the list has to be created before licenses can be added.
			m_DeviceSerialNo = null;
		}
		#endregion

		#region Public Data

		/// <summary>
		/// Unique-ID.
		/// </summary>
		public long AppUniqueID
		{
			get { return m_AppUniqueID; }
			set { m_AppUniqueID = value; }
		}

		/// <summary>
		/// Device Unique-ID.
		/// </summary>
		public long DeviceID
		{
			get { return m_DeviceID; }
			set { m_DeviceID = value; }
		}

		/// <summary>
		/// Device serial number.
		/// </summary>
		public string DeviceSerialNo
		{
			get { return m_DeviceSerialNo; }
			set { m_DeviceSerialNo = value; }
		}

		/// <summary>
		/// License Data.
		/// </summary>
		public List<ApplicationLicense> LicenseList
		{
			get { return m_LicenseList; }
			set { m_LicenseList = value; }
		}

		#endregion

	}
}
