/*
 * Operation codes for SubRequestBase methods, each ClassId.SubRequestBase ORed with a multiple of
 * 0x100. Unlike most of these holders, it defines no Constract code at offset 0x0000. Its private
 * constructor blocks instantiation.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
    class SubRequestBase
    {
        private SubRequestBase() { }

        public static readonly uint Execute          = ClassId.SubRequestBase | 0x0100;
        public static readonly uint Terminate          = ClassId.SubRequestBase | 0x0300;
        public static readonly uint GetCommandType  = ClassId.SubRequestBase | 0x0400;
        public static readonly uint SubRequestCallback  = ClassId.SubRequestBase | 0x0500;
        public static readonly uint IsItemAllFinished   = ClassId.SubRequestBase | 0x0600;
		public static readonly uint GetExecutionDevices = ClassId.SubRequestBase | 0x0700;
		public static readonly uint CheckExecutionDevice = ClassId.SubRequestBase | 0x0800;
    }
}
