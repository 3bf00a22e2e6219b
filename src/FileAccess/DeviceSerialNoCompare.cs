/*
 * Orders devices by serial number so installed-application export rows follow serial order. A
 * device whose DeviceSelectInfo is null, or whose serial is null or empty, compares as an empty
 * string, so it sorts ahead of devices with serials.
 */
using System;
using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
	#region Class DeviceSerialNoCompare
	/// <summary>
	/// Device Serial Number Comparer
	/// </summary>
	public class DeviceSerialNoCompare : IComparer<DataAccess.Model.Device>
	{
		#region IComparer<Device> Members

		/// <summary>
		/// Device Serial Number comparing method.
		/// </summary>
		/// <param name="x">x</param>
		/// <param name="y">y</param>
		/// <returns>int</returns>
		public int Compare(DataAccess.Model.Device x, DataAccess.Model.Device y)
		{
			// Both serials default to empty strings so that CompareTo never sees a null.
			string xSerial = string.Empty;
			string ySerial = string.Empty;
			if (x.DeviceSelectInfo != null && !string.IsNullOrEmpty(x.DeviceSelectInfo.DeviceSerialNumber))
			{
				xSerial = x.DeviceSelectInfo.DeviceSerialNumber;
			}
			if (y.DeviceSelectInfo != null && !string.IsNullOrEmpty(y.DeviceSelectInfo.DeviceSerialNumber))
			{
				ySerial = y.DeviceSelectInfo.DeviceSerialNumber;
			}
			// string.CompareTo uses culture-sensitive comparison, so the order follows the current
			// culture's rules, not raw character codes.
			return xSerial.CompareTo(ySerial);
		}

		#endregion
	}
	#endregion
}
