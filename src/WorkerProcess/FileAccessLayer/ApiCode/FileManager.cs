/*
 * Defines the API codes that the FileManager in FileAccessLayer passes to the exceptions it raises
 * or wraps, each formed by OR-ing ClassId.FileManager with an operation offset. A code found in an
 * error therefore identifies which FileManager method produced it.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer.ApiCode
{
    internal class FileManager
    {
        private FileManager()
        {
        }

        public static readonly uint Constract = ClassId.FileManager | 0x0000;
        public static readonly uint addCommand = ClassId.FileManager | 0x0400;
        public static readonly uint EndCommand = ClassId.FileManager | 0x0500;
        public static readonly uint ExecuteFileCommandThread = ClassId.FileManager | 0x0600;
        public static readonly uint getNextCommand = ClassId.FileManager | 0x0700;
        public static readonly uint invoke = ClassId.FileManager | 0x0800;
        public static readonly uint terminateCommandList = ClassId.FileManager | 0x0900;
    }
}
