/*
 * Defines API codes for the file command base by OR-ing ClassId.FileCommandBase with per-operation
 * offsets; the class cannot be instantiated.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer.ApiCode
{
    internal class FileCommandBase
    {
        private FileCommandBase()
        {
        }

        public static readonly uint Constract = ClassId.FileCommandBase | 0x0000;
        public static readonly uint FinishCommand = ClassId.FileCommandBase | 0x0200;
    }
}
