/*
 * Holds a fixed set of unsigned integer identifiers, one per kind of stored record, as static
 * fields on a class that cannot be instantiated.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    public sealed class ClassId
    {
        /// <summary>
        /// With the class sealed, this private constructor blocks instances and subclasses, so the
        /// class only holds static values.
        /// </summary>
        private ClassId()
        {
        }

        /// <summary>
        /// These are static readonly rather than const, so they cannot serve as switch case labels
        /// or attribute arguments.
        /// </summary>
        public static readonly uint ApplicationLicense = 0x00004000;
        public static readonly uint Device = 0x00008000;
        /// <summary>
        /// Task is zero, the same as an unassigned uint.
        /// </summary>
        public static readonly uint Task = 0x00000000;
        public static readonly uint TaskLog = 0x00034000;
        public static readonly uint Utility = 0x00048000;
        public static readonly uint Installer = 0x0004C000;
        public static readonly uint ApplicationPackage = 0x00050000;
        public static readonly uint LicensePackage = 0x00054000;
        public static readonly uint DeviceAuthentication = 0x0005C000;
        public static readonly uint DeviceAuthSms = 0x00068000;
        public static readonly uint Preference = 0x0006C000;
        public static readonly uint SettingXML = 0x00070000;
        public static readonly uint Configuration = 0x00074000;
        public static readonly uint Backup = 0x00078000;
        public static readonly uint SettingDataFile = 0x0007C000;
    }
}
