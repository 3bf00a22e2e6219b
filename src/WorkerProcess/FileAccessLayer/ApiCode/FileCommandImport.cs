/*
 * Defines API codes for the import command by OR-ing ClassId.FileCommandImport with offsets for
 * construction and execution; no instances exist.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer.ApiCode
{
    internal class FileCommandImport
    {
        private FileCommandImport()
        {
        }

        public static readonly uint Constract = ClassId.FileCommandImport | 0x0000;
        public static readonly uint Execute = ClassId.FileCommandImport | 0x0100;
    }
}
