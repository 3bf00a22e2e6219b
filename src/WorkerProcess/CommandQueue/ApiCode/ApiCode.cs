/*
 * Holds API identifiers, each formed by OR-ing a ClassId value with a method number in bits 8–15;
 * these identify the failing call when an exception is wrapped.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.CommandQueue.ApiCode
{
    class CommandQueue
    {
        /// <summary>
        /// The private constructor leaves only the static identifiers usable.
        /// </summary>
        CommandQueue()
        {
        }

        public static readonly uint ctor =
			ClassId.CommandQueue | 0x0100;
		public static readonly uint Enqueue =
			ClassId.CommandQueue | 0x0200;
		public static readonly uint Dequeue =
			ClassId.CommandQueue | 0x0300;
		public static readonly uint ExecuteQueue =
			ClassId.CommandQueue | 0x0400;
		public static readonly uint GetNextCommand =
			ClassId.CommandQueue | 0x0500;
		public static readonly uint invoke =
			ClassId.CommandQueue | 0x0600;

    }

    class Utility
    {
        Utility()
        {
        }

        public static readonly uint GetOSType =
            ClassId.Utility | 0x0100;
    }
}
