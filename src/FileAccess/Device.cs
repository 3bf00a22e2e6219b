/*
 * Builds CSV exports for a list of device IDs and returns each export as a byte array.
 * ExportSerial puts the serial numbers of the matched devices, sorted, into a single CSV row.
 * ExportInstalledAppInfo writes one row per device that has installed applications. It first
 * fetches application details in batches of Constants.PARAM_LIMIT IDs and the
 * installed-application lists for all devices. It then joins them per device by application unique
 * ID, and getCsvRowData lays out each row. Both public methods rethrow SrvcException unchanged and
 * wrap any other exception in SrvcGeneralException after tracing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Security;

using Selnevel.ManagementConsole.Plugin.Common.CSVUtil;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
	/// <summary>
	/// Stateless apart from tracing: every call builds its own BLL objects, filters and lists, so
	/// one instance can serve repeated exports.
	/// </summary>
	public class Device
	{
		#region Private Constant

		private const string ERR_MSG_PRAMNULL = "parameter is null!";

		private const string ERR_GENERAL = "general error.";

		#endregion

		#region Constructor
		public Device()
		{
			// Each new instance starts tracing for this type against the information XML file
			// name.
			SrvcTrace.TraceStart(typeof(Device), DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
		}
		#endregion

		#region Public API

		/// <summary>
		/// Device Serial information export CSV file.
		/// </summary>
		/// <param name="i_DeviceIDs">Export TargetDevice ID Condition</param>
		/// <param name="o_expCnt">Number of export devices</param>
		/// <returns>The contents of Csv file</returns>
		public byte[] ExportSerial(List<long> i_DeviceIDs,out int o_expCnt)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

			byte[] csvfile = null;
			o_expCnt = 0;

			// The null check sits outside the try block, so this exception reaches the caller as
			// thrown and is never rewrapped as a general error.
			if (i_DeviceIDs == null)
			{
				throw new SrvcInvalidParametertException(ERR_MSG_PRAMNULL);
			}
			try
			{
				DeviceFilter devfilter = new DeviceFilter();
				devfilter.DeviceIDs = i_DeviceIDs;

				// A null or empty result skips the export, leaving csvfile null and o_expCnt at
				// zero.
				List<DataAccess.Model.Device> devlist = new DataAccess.BLL.Device().Enum(devfilter);
				// export csv data
				if (devlist != null && devlist.Count > 0)
				{
					Stream expStream = null;
					List<string[]> expList = new List<String[]>();

					List<string> expSerialList = new List<string>();
					foreach (DataAccess.Model.Device devinfo in devlist)
					{
						// Devices with a null or empty serial are skipped, so o_expCnt counts
						// exported serials and can be lower than the number of devices found.
						if (!String.IsNullOrEmpty(devinfo.DeviceSelectInfo.DeviceSerialNumber))
						{
							expSerialList.Add(devinfo.DeviceSelectInfo.DeviceSerialNumber);
						}
					}

					if (expSerialList != null && expSerialList.Count > 0)
					{
						// Sorted with the default string comparer, then added as one array, so the
						// CSV has a single row with one serial per column. For example, serials B2
						// and A1 become the row A1, B2.
						expSerialList.Sort();
						expList.Add(expSerialList.ToArray());
						o_expCnt = expSerialList.Count;

						using (expStream = CSVUtil.IListToStream(expList))
						{
							// The buffer is sized to the whole stream and filled by a single Read
							// starting at the stream's current position.
							csvfile = new byte[expStream.Length];
							expStream.Read(csvfile, 0, (int)expStream.Length);
						}
					}
					if (expList != null)
					{
						expList.Clear();
					}
					if (expSerialList != null)
					{
						expSerialList.Clear();
					}
				}
				if (devlist != null)
				{
					devlist.Clear();
				}
			}
			catch (SrvcException)
			{
				// Service exceptions pass through as they are; any other failure is traced and
				// wrapped with the FileAccess module and this method's API code.
				throw;
			}
			catch (System.Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
				throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.Device.ExportSerial, ERR_GENERAL, e);
			}
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());

			// Null when no device matched or none had a serial, so callers must handle a null
			// result.
			return csvfile;
		}

		/// <summary>
		/// Installed Application information export csv file.
		/// </summary>
		/// <param name="i_DeviceIDs">Export TargetDevice ID Condition</param>
		/// <param name="i_appTypeString">Application Type Name</param>
		/// <param name="i_appStatusString">Application Status Name</param>
		/// <param name="i_licStatusString">Application License Status Name</param>
		/// <param name="o_expCnt">Number of export devices</param>
		/// <returns>The contents of Csv file</returns>
		public byte[] ExportInstalledAppInfo(List<long> i_DeviceIDs, Dictionary<int, string> i_appTypeString,
												Dictionary<int, string> i_appStatusString, Hashtable i_licStatusString, 
												out int o_expCnt)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
			byte[] csvfile = null;
			o_expCnt = 0;

			if (i_DeviceIDs == null)
			{
				throw new SrvcInvalidParametertException(ERR_MSG_PRAMNULL);
			}

			try
			{
	
				DeviceFilter devfilter = new DeviceFilter();
				devfilter.DeviceIDs = i_DeviceIDs;

				// The list is sorted with DeviceSerialNoCompare, so rows come out in serial-number
				// order, with devices lacking a serial sorting first.
				List<DataAccess.Model.Device> devlist = new DataAccess.BLL.Device().Enum(devfilter);

				// sort device by serial number.
				devlist.Sort(new DeviceSerialNoCompare());

				List<string[]> expList = new List<String[]>();
				// export csv data
				if (devlist.Count > 0)
				{
					// Both lookups are fetched once for all requested IDs before the loop. The
					// detail table is keyed by application unique ID, and the native table is
					// keyed by device ID with a List<InstalledApplication> per device.
					Hashtable appDetailTable = getInstalledAppDetailInfo(i_DeviceIDs);
					Hashtable nativeListTable = getInstalledAppNativeList(i_DeviceIDs);

					foreach (DeviceApplicationManagement.DataAccess.Model.Device device in devlist)
					{
						// A device with no entry in the native table produces no row.
						if (device != null && nativeListTable.ContainsKey(device.DeviceID))
						{
							// installed application native information.
							List<DataAccess.Model.Application> devAppList = null;
							// installed application information
							List<InstalledApplication> devAppInstalledInfoList = null;
							// installed application key information
							Dictionary<long, InstalledApplication> devAppInstalledKeyInfoList = null;

							List<InstalledApplication> appNativeList =
								(List<InstalledApplication>)nativeListTable[device.DeviceID];

							// Splits the device's installed list into Meap applications that have
							// details and option products; the Meap entries are also keyed by
							// unique ID for the license lookup.
							getDeviceInstalledAppNativeInfo(appNativeList, appDetailTable, out devAppList, out devAppInstalledInfoList, out devAppInstalledKeyInfoList);
							
							// get count of Meap application.
							int capplist_cnt = devAppList.Count;
							// get count of Native application
							int nativelist_cnt = devAppInstalledInfoList.Count;

							// A device gets a row only if at least one Meap application or option
							// product remains after the split.
							if ((capplist_cnt + nativelist_cnt) > 0)
							{
								string[] csvRowString = getCsvRowData(device,
																		devAppList, devAppInstalledKeyInfoList, 
																		devAppInstalledInfoList, i_appTypeString, i_appStatusString, i_licStatusString);

								if (csvRowString.Length != 0)
								{
									expList.Add(csvRowString);
									// o_expCnt counts devices written as rows, not applications.
									o_expCnt++;
								}
							}
						}
					}
					if (expList.Count > 0)
					{
						using (Stream expStream = CSV.IListToStream(expList))
						{
							csvfile = new byte[expStream.Length];
							// Returns null when no device produced a row.
							expStream.Read(csvfile, 0, csvfile.Length);
						}
					}
					if (expList != null)
					{
						expList = null;
					}
				}
				if (devlist != null)
				{
					devlist = null;
				}
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (System.Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
				// Same error contract as ExportSerial, but tagged with this method's API code.
				throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.Device.ExportInstalledAppInfo, ERR_GENERAL, e);
			}
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
			return csvfile;
		}

		#endregion

		#region Private Method

		/// <summary>
		/// Queries application details in batches of Constants.PARAM_LIMIT device IDs and merges
		/// them into one table keyed by AppUniqueID. When the same unique ID comes back again, the
		/// first application stays. An empty ID list gives zero loops and an empty table. For
		/// example, if PARAM_LIMIT were 100, 250 IDs give 250 % 100 = 50, loopcnt 3 and isFull
		/// false. The batches then cover indexes 0-99, 100-199 and a last batch of 50 starting at
		/// 200.
		/// </summary>
		private Hashtable getInstalledAppDetailInfo(List<long> i_deviceIdList)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
			Hashtable returntable = new Hashtable();
			try
			{
				DataAccess.BLL.ApplicationLicense appBll = new DataAccess.BLL.ApplicationLicense();

				int reccnt = i_deviceIdList.Count;
				int loopcnt = 0;
				List<long> loopIdList = new List<long>();
				bool isFull = true;

				if (reccnt % Constants.PARAM_LIMIT == 0)
				{
					loopcnt = reccnt / Constants.PARAM_LIMIT;
				}
				else
				{
					loopcnt = reccnt / Constants.PARAM_LIMIT + 1;
					isFull = false;
				}

				// Every batch takes the full limit except a partial last batch, whose size is the
				// remainder.
				int recnt = Constants.PARAM_LIMIT;
				for (int i = 0; i < loopcnt; i++)
				{
					if (i == loopcnt - 1 && !isFull)
					{
						recnt = reccnt % Constants.PARAM_LIMIT;
					}
					loopIdList = i_deviceIdList.GetRange(i * Constants.PARAM_LIMIT, recnt);
					if (loopIdList.Count != 0)
					{
						ApplicationFilter appSeachCondition = new ApplicationFilter();
						List<long> devIdList = new List<long>();

						devIdList = loopIdList;
						appSeachCondition.DeviceIDs = devIdList;

						List<DataAccess.Model.Application> appList = appBll.EnumApplication(appSeachCondition);

						if (appList != null && appList.Count > 0)
						{
							foreach (DataAccess.Model.Application app in appList)
							{
								if (!returntable.ContainsKey(app.AppUniqueID))
								{
									returntable.Add(app.AppUniqueID, app);
								}
							}
						}
					}
				}
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (System.Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
				// Other exceptions are traced and rethrown unchanged; the public caller wraps
				// them. The finally block logs the exit trace on both success and failure.
				throw;
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
			}
			return returntable;
		}

		/// <summary>
		/// Returns an empty table for a null or empty list without calling the BLL. Otherwise the
		/// whole list goes to EnumInstalledApplication in one call, unbatched. The caller expects
		/// device IDs as keys and List&lt;InstalledApplication&gt; as values.
		/// </summary>
		private Hashtable getInstalledAppNativeList(List<long> i_deviceIdList)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
			Hashtable returntable = new Hashtable();
			try
			{
				if (i_deviceIdList != null && i_deviceIdList.Count > 0)
				{
					DataAccess.BLL.ApplicationLicense appBll = new DataAccess.BLL.ApplicationLicense();
					returntable = appBll.EnumInstalledApplication(i_deviceIdList);
				}
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (System.Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
				throw;
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
			}
			return returntable;
		}

		/// <summary>
		/// The three outputs are always new, non-null collections, even for a null or empty input
		/// list. A Meap entry is kept only when the detail table holds its AppUniqueID. If one
		/// device lists the same unique ID twice, the dictionary Add throws. Option products are
		/// kept as they are, and any other kind is ignored.
		/// </summary>
		private void getDeviceInstalledAppNativeInfo(
			List<InstalledApplication> i_appNativeList, 
			Hashtable i_appInfoTalbe,
			out List<DataAccess.Model.Application> o_appList,
			out List<InstalledApplication> o_nativeList,
			out Dictionary<long, InstalledApplication> o_appInstalledInfoList)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
			o_appList = new List<DataAccess.Model.Application>();
			o_nativeList = new List<InstalledApplication>();
			o_appInstalledInfoList = new Dictionary<long, InstalledApplication>();

			if (i_appNativeList != null && i_appNativeList.Count > 0)
			{
				foreach (InstalledApplication appInstInfo in i_appNativeList)
				{
					if (appInstInfo != null)
					{
						if (appInstInfo.AppKind.Equals(AppKind.Meap))
						{
							if (i_appInfoTalbe.ContainsKey(appInstInfo.AppUniqueID))
							{
								o_appList.Add((DataAccess.Model.Application)i_appInfoTalbe[appInstInfo.AppUniqueID]);
								o_appInstalledInfoList.Add(appInstInfo.AppUniqueID, appInstInfo);
							}
						}
						else if (appInstInfo.AppKind.Equals(AppKind.OptionProduct))
						{
							o_nativeList.Add(appInstInfo);
						}
					}
				}
			}
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
		}

		#endregion

		#region csv string data related private methos

		/// <summary>
		/// Returns one row: four device cells (machine, product, serial, last update), then a group
		/// per Meap application and a group per option product. Each group starts with an empty
		/// separator cell. The array is sized from the column constants times the list counts. For
		/// example, if DEVICE were 4, APP 7, SPACE 1 and NATIVE 1, two applications and one product
		/// give 4+14+2+1+1 = 22 cells. Cells not written, for a null entry or missing install data,
		/// stay null.
		/// </summary>
		private string[] getCsvRowData(DeviceApplicationManagement.DataAccess.Model.Device i_devInfo,
										List<DataAccess.Model.Application> i_appList,
										Dictionary<long, InstalledApplication> i_installedAppLicInfoList,
										List<InstalledApplication> i_nativeList,
										Dictionary<int, string> i_appTypeString,
										Dictionary<int, string> i_appStatusString,
										Hashtable i_licStatusString)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

			string[] rowData = null;
			Utility psUtil = new Utility();

			rowData = new string[Constants.INSTALLEDAPP_CSV_COLUMN_LENGTH_DEVICE +
				Constants.INSTALLEDAPP_CSV_COLUMN_LENGTH_APP * i_appList.Count +
				Constants.INSTALLEDAPP_CSV_COLUMN_LENGTH_SPACE * i_appList.Count +
				Constants.INSTALLEDAPP_CSV_COLUMN_LENGTH_NATIVE * i_nativeList.Count +
				Constants.INSTALLEDAPP_CSV_COLUMN_LENGTH_SPACE * i_nativeList.Count];

			int loopcnt = 0;

			// Machine Name
			string mname = string.Empty;
			// Product Name
			string pname = string.Empty;
			// Device Serial Number
			string serial = string.Empty;
			// Device Information Last Update Date
			string devLastUpdatedate = string.Empty;
			// Application Name
			string appName = string.Empty;
			// Application Version
			string appVersion = string.Empty;
			// Application Id
			string appId = string.Empty;
			// Auto Install Appliction
			string autoInstallApp = string.Empty;
			// Application Installation Date
			string appInstDateString = string.Empty;
			// Application Installation Status
			string appStatusString = string.Empty;
			// Application License Status
			string appLicStatusString = string.Empty;

			// These strings are declared outside the loops and are cleared at the start of each
			// application, so a missing value writes an empty cell.
			DateTime appInstDate = DateTime.MinValue;

			InstalledApplication installedAppData = null;

			// Machine Name
			if (i_devInfo.DeviceSelectInfo.MachineName != null)
			{
				mname = i_devInfo.DeviceSelectInfo.MachineName;
			}
			rowData.SetValue(mname, loopcnt++);
			// Product Name
			if (i_devInfo.DeviceSelectInfo.ProductName != null)
			{
				pname = i_devInfo.DeviceSelectInfo.ProductName;
			}
			rowData.SetValue(pname, loopcnt++);
			// Device Serial Number
			if (i_devInfo.DeviceSelectInfo.DeviceSerialNumber != null)
			{
				serial = i_devInfo.DeviceSelectInfo.DeviceSerialNumber;
			}
			rowData.SetValue(serial, loopcnt++);

			// Device Information Last Update Date
			DateTime devupdate = i_devInfo.AppInfoDate;
			// The device's AppInfoDate is turned into a cell string by
			// Utility.GetAddDateTimeString.
			devLastUpdatedate = psUtil.GetAddDateTimeString(devupdate);
			rowData.SetValue(devLastUpdatedate, loopcnt++);

			if (i_appList.Count > 0)
			{
				foreach (DataAccess.Model.Application appdata in i_appList)
				{
					if (appdata != null)
					{
						// Empty separator cell that opens this application's column group.
						rowData.SetValue(string.Empty, loopcnt++);
						appName = string.Empty;
						appVersion = string.Empty;
						appId = string.Empty;
						autoInstallApp = string.Empty;
						appInstDateString = string.Empty;
						appStatusString = string.Empty;
						appLicStatusString = string.Empty;

						// Application Name
						if (appdata.AppName != null)
						{
							appName = appdata.AppName;
						}
						rowData.SetValue(appName, loopcnt++);
						// Application Version
						if (appdata.AppVersion != null)
						{
							appVersion = appdata.AppVersion;
						}
						rowData.SetValue(appVersion, loopcnt++);
						// Application ID
						if (appdata.ApplicationID != null)
						{
							appId = appdata.ApplicationID;
						}
						rowData.SetValue(appId, loopcnt++);
						// Auto Install Appliction
						if (i_appTypeString.ContainsKey((int)appdata.AppType))
						{
							autoInstallApp = i_appTypeString[(int)appdata.AppType];
						}
						rowData.SetValue(autoInstallApp, loopcnt++);

						// get installed application information
						if (appdata.Key > 0 && i_installedAppLicInfoList.ContainsKey(appdata.Key))
						{
							// installed application License infomation
							installedAppData = i_installedAppLicInfoList[appdata.Key];
							if (installedAppData != null)
							{
								// Application Installation Date
								appInstDate = installedAppData.InstalledDate;
								appInstDateString = psUtil.GetAppInstallDateTimeString(appInstDate);
								rowData.SetValue(appInstDateString, loopcnt++);

								// Application Installation Status
								if (i_appStatusString.ContainsKey(installedAppData.ApplicationStatus))
								{
									appStatusString = i_appStatusString[installedAppData.ApplicationStatus];
								}
								rowData.SetValue(appStatusString, loopcnt++);
								// Application License Status
								if (i_licStatusString.ContainsKey((int)installedAppData.LicenseStatus))
								{
									if (installedAppData.LicenseStatus.Equals(LicenseStatusType.Installed))
									{
										List<string> elapsedInfo = i_licStatusString[(int)installedAppData.LicenseStatus] as List<string>;

										if (elapsedInfo != null && elapsedInfo.Count == 2)
										{
											// restricted license period.
											if (installedAppData.ContractEndDate == DateTime.MinValue)
											{
												// use server time base.
												if (installedAppData.ExpiresAfter == 0)
												{
													appLicStatusString = string.Empty;
												}
												else if (installedAppData.ExpiresAfter < 0)
												{
													// execeeded.
													appLicStatusString = elapsedInfo[0];
												}
												else
												{
													appLicStatusString = string.Format(elapsedInfo[1], installedAppData.ExpiresAfter);
												}
											}
											else
											{
												// use client time base.
												appLicStatusString = psUtil.GetAppInstallDateTimeString(installedAppData.ContractEndDate);
											}
										}
									}
									else
									{
										appLicStatusString = i_licStatusString[(int)installedAppData.LicenseStatus] as string;
									}
								}
								// Written even when the status is not in the map, in which case
								// the cell is empty.
								rowData.SetValue(appLicStatusString, loopcnt++);
							}
						}
					}
				}
			}
			if (i_nativeList.Count > 0)
			{
				foreach (InstalledApplication nativeAppData in i_nativeList)
				{
					if (nativeAppData != null)
					{
						// Each option product adds an empty separator cell followed by its name,
						// or an empty string when the name is null.
						rowData.SetValue(string.Empty, loopcnt++);

						string nativeAppName = string.Empty;
						if (nativeAppData.NativeAppName != null)
						{
							nativeAppName = nativeAppData.NativeAppName;
						}
						rowData.SetValue(nativeAppName, loopcnt++);
					}
				}
			}
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());

			return rowData;
		}
		#endregion
	}
}
