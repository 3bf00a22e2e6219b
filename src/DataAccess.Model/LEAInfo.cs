using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
	/// <summary>
	/// LEA information.
	/// </summary>
	[Serializable()]
	public class LEAInfo : BaseInfo
	{
		#region Private variable
		// Unique-ID.
		private long m_LEAID;
		// License data.
		private byte[] m_RDLData;
		// License data length.
		private long m_RDLDataSize;
		// Array of byte data of wrapped matching information of application LEA identifier and LEA or list of export file Application ID.
		private byte[] m_ExportData;
		// Length of export data(m_exportdata).
		private long m_ExportDataSize;
		// Array holding composition features LEAAPPInfoType
		private List<LEARDLAppInfo> m_AppInfoList;
		// Application ID.
		private string m_SourceApplicationId;
		#endregion
		
		#region Constructor

		/// <summary>
		/// Constructor builder.
		/// </summary>
		public LEAInfo()
			: base(ClassId.LEAInfo)
		{
			// The trace is written before any field is set, so it runs even if a later step were
			// to fail.
			SrvcTrace.TraceStart(typeof(LEAInfo), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

			m_LEAID = 0;
			// The license data starts as null rather than an empty array, so readers must check
			// for null before they use it.
			m_RDLData = null;
			// The size is kept apart from the array and is not checked against RDLData.Length, so
			// whoever sets one must keep the other in step.
			m_RDLDataSize = 0;
			m_ExportData = null;
			// The export data and its size follow the same rule as the license data: null with a
			// size of zero until they are set, and the two are kept in step by hand.
			m_ExportDataSize = 0;
			// The source application ID starts as an empty string, not null, which is unlike the
			// IDs in the other model classes.
			m_SourceApplicationId = string.Empty;
			// The list starts empty, so it can be iterated without a null check unless a caller
			// replaces it with null.
			m_AppInfoList = new List<LEARDLAppInfo>();
		}
		#endregion

		#region Public Data

		/// <summary>
		/// Unique-ID.
		/// </summary>
		public long LEAID
		{
			get { return m_LEAID; }
			set { m_LEAID = value; }
		}

		/// <summary>
		/// License data.
		/// </summary>
		public byte[] RDLData
		{
			get { return m_RDLData; }
			set { m_RDLData = value; }
		}

		/// <summary>
		/// License data size.
		/// </summary>
		public long RDLDataSize
		{
			get { return m_RDLDataSize; }
			set { m_RDLDataSize = value; }
		}

		/// <summary>
		/// Array of byte data of wrapped matching information of application LEA identifier and LEA, or list of export file Application ID.
		/// </summary>
		public byte[] ExportData
		{
			get { return m_ExportData; }
			set { m_ExportData = value; }
		}

		/// <summary>
		/// Length of export data.
		/// </summary>
		public long ExportDataSize
		{
			get { return m_ExportDataSize; }
			set { m_ExportDataSize = value; }
		}

		/// <summary>
		/// Array holding composition features LEAAPPInfoType.
		/// </summary>
		public List<LEARDLAppInfo> AppInfoList
		{
			get { return m_AppInfoList; }
			set { m_AppInfoList = value; }
		}

		/// <summary>
		/// Application ID.
		/// </summary>
		public string SourceApplicationId
		{
			get { return m_SourceApplicationId; }
			set { m_SourceApplicationId = value; }
		}

		#endregion

	}
}
