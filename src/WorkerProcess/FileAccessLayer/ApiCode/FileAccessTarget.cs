/*
 * Holds the numeric API codes for the file access target. Each code is formed by OR-ing
 * ClassId.FileAccessTarget with an operation offset stepped by 0x0100. The private constructor
 * keeps the class from being instantiated, so only its static fields are used.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer.ApiCode
{
    internal class FileAccessTarget
    {
        private FileAccessTarget()
        {
        }

        public static readonly uint Constract = ClassId.FileAccessTarget | 0x0000;
        public static readonly uint ExecuteExportFileData = ClassId.FileAccessTarget | 0x0100;
        public static readonly uint GetResult = ClassId.FileAccessTarget | 0x0200;
        public static readonly uint Terminate = ClassId.FileAccessTarget | 0x0300;
        public static readonly uint Dispose = ClassId.FileAccessTarget | 0x0400;
        public static readonly uint ExecuteImportFileData = ClassId.FileAccessTarget | 0x0500;
    }
}
