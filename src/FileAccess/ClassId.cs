/*
 * ClassId holds a fixed set of unsigned class identifiers as static members; its private
 * constructor means it is never instantiated, and the values are only read.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
    public sealed class ClassId
    {
        // private constructor
        private ClassId() { }
        /// <summary>
        /// These are static readonly fields rather than constants, so they are read at run time and
        /// cannot be used as case labels in a switch.
        /// </summary>
        public static readonly uint Application = (uint)16384;
        public static readonly uint License = (uint)32768;
        public static readonly uint Utility = (uint)49152;
        public static readonly uint Device = (uint)65536;
        public static readonly uint Preference = (uint)98304;
        public static readonly uint Configuration = (uint)114688;
        public static readonly uint Backup = (uint)131072;
        public static readonly uint SettingDataFile = (uint)147456;
        public static readonly uint LEA = (uint)163840;
    }
}
