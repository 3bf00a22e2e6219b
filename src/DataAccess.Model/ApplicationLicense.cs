using System;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
	/// <summary>
	/// License information.
	/// </summary>
	[Serializable()]
	public class ApplicationLicense : License
	{
		#region Private variable
		// Used Flag.
		private LicenseUsed m_IsUsed;
		// Expiration date and time.
		private DateTime m_ExpirationDate;
		// Expiration date and time established.
		private bool m_ExpirationDateSpecified;
		// After expiration.
		private string m_ExpiresAfter;
		// License counter.
		private LicenseCounter m_CounterInfo;
		// Encryption type.
		private LicenseEncryptType m_EncryptType;
		// End of contract date and time.
		private DateTime m_ContractEndDate;
		//License type.
		private string m_LicenseType;
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor builder.
		/// </summary>
		public ApplicationLicense()
		{
			// The trace is tagged with typeof(License), the base type, and not with
			// ApplicationLicense.
			SrvcTrace.TraceStart(typeof(License), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

			// A new license starts marked as Used.
			m_IsUsed = LicenseUsed.Used;
			// MinValue is a placeholder for the date; ExpirationDateSpecified tells whether
			// ExpirationDate holds a real value.
			m_ExpirationDate = DateTime.MinValue;
			// Whoever sets ExpirationDate must also set this flag to true, or the date will be
			// read as absent.
			m_ExpirationDateSpecified = false;
			m_ExpiresAfter = null;
			// The counter information starts as null, so readers must check for it.
			m_CounterInfo = null;
			// The encryption type starts as None.
			m_EncryptType = LicenseEncryptType.None;
			// MinValue means no contract end date has been set.
			m_ContractEndDate = DateTime.MinValue;
			m_LicenseType = null;
		}
		#endregion

		#region Public Data

		/// <summary>
		/// Used flag.
		/// </summary>
		public LicenseUsed IsUsed
		{
			get { return m_IsUsed; }
			set { m_IsUsed = value; }
		}

		/// <summary>
		/// Expiration date..
		/// </summary>
		public DateTime ExpirationDate
		{
			get { return m_ExpirationDate; }
			set { m_ExpirationDate = value; }
		}

		/// <summary>
		/// After expiration.
		/// </summary>
		public string ExpiresAfter
		{
			get { return m_ExpiresAfter; }
			set { m_ExpiresAfter = value; }
		}

		/// <summary>
		/// Expiration date established.
		/// </summary>
		public bool ExpirationDateSpecified
		{
			get { return m_ExpirationDateSpecified; }
			set { m_ExpirationDateSpecified = value; }
		}

		/// <summary>
		/// License counter.
		/// </summary>
		public LicenseCounter CounterInfo
		{
			get { return m_CounterInfo; }
			set { m_CounterInfo = value; }
		}

		/// <summary>
		/// Encryption type.
		/// </summary>
		public LicenseEncryptType EncryptType
		{
			get { return m_EncryptType; }
			set { m_EncryptType = value; }
		}

		/// <summary>
		/// End of contract date and time.
		/// </summary>
		public DateTime ContractEndDate
		{
			get { return m_ContractEndDate; }
			set { m_ContractEndDate = value; }
		}

		/// <summary>
		/// License type.
		/// </summary>
		public string LicenseType
		{
			get { return m_LicenseType; }
			set { m_LicenseType = value; }
		}

		#endregion

	}
}
