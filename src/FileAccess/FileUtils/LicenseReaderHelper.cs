using System;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.FileUtils;
using System.IO;
using System.Xml.Serialization;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.FileUtils
{
    /// <summary>
    /// Helper class to read the contents of a license file.
    /// </summary>
    public class LicenseReaderHelper
    {
        // constructor
        public LicenseReaderHelper()
        {
         }

        /// <summary>
        /// method to set the contents of the licsensefile to an object
        /// </summary>
        /// <param name="license">The path of the license file</param>
        /// <returns></returns>
        public LicenseReader setObjectToClass(String license)
        {
            // The path is read twice: once for the fields and once to detect the encryption type.
            LicenseReader obj = new LicenseReader();
            obj.getContentValues(license, obj.fileType);
            obj.setAccessorValue();
            obj.SetLicenseEncryptType(license, obj.fileType);
            return obj;
        }

        /// <summary>
        /// Returns the raw file text decoded with the system default code page.
        /// </summary>
        public string licenseString(String license)
        {
            LicenseReader licObj = new LicenseReader();
            return licObj.fileBuffer(license);
        }
    }
    // classs ended-----------------------------
}
