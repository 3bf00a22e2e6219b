/*
 * Defines the two operation codes for ItemBase: ClassId.ItemBase ORed with offsets 0x0000 and
 * 0x0100.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
    class ItemBase
    {
        private ItemBase() { }

        public static readonly uint Constract   = ClassId.ItemBase | 0x0000;
        public static readonly uint Callback    = ClassId.ItemBase | 0x0100;
    }
}
