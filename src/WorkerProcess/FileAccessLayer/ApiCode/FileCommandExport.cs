/*
 * Defines API codes for the export command by OR-ing ClassId.FileCommandExport with offsets for
 * construction and execution; no instances exist.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer.ApiCode
{
    internal class FileCommandExport
    {
        private FileCommandExport()
        {
        }

        public static readonly uint Constract = ClassId.FileCommandExport | 0x0000;
        public static readonly uint Execute = ClassId.FileCommandExport | 0x0100;
    }
}
