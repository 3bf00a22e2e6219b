// Stand-in for Selnevel.ManagementConsole.Plugin.Common.SrvcData.DeviceData of the console (host),
// the names the plug-in's device exports and BLL read. The machine name is the device data's
// DeviceName. The serial number is kept in the attribute list (AttributeId.DB_SerialNumber), which
// the plug-in's device BLL shares between a DeviceData and the DeviceInfo built from it; without
// that attribute it is the device data's SerialNumber.
using System;
using System.Globalization;
using Selnevel.ManagementConsole.Plugin.Common.Srvc.Constraint;

namespace Selnevel.ManagementConsole.Plugin.Common.SrvcData
{
    public partial class DeviceData
    {
        public string MachineName
        {
            get { return DeviceName; }
            set { DeviceName = value; }
        }

        public string DeviceSerialNumber
        {
            get
            {
                AttrData attr = GetAttrData(AttributeId.DB_SerialNumber);
                return attr != null ? Convert.ToString(attr.ValData, CultureInfo.InvariantCulture) : SerialNumber;
            }
            set
            {
                SerialNumber = value;
                AttrData attr = GetAttrData(AttributeId.DB_SerialNumber);
                if (attr == null)
                {
                    attr = new AttrData();
                    attr.AttrId = AttributeId.DB_SerialNumber;
                    AttrList.Add(attr);
                }
                attr.ValData = value;
            }
        }
    }
}
