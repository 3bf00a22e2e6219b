/*
 * Holds a fixed set of uint identifiers as static readonly fields. The private constructor keeps
 * the class from being instantiated, so the values are read only through the type.
 */
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common
{
    /// <summary>
    /// クラス識別子クラス
    /// </summary>
    public sealed class ClassId
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private ClassId()
        { }

        /// <summary>
        /// The values step by 16384, from 1 × 16384 up to 7 × 16384 = 114688.
        /// </summary>
        public static readonly uint ChangeException = 16384u;

        public static readonly uint CryptString = 32768u;

        public static readonly uint SrvcSoapException = 49152u;

        public static readonly uint SrvcWebException = 65536u;

        public static readonly uint MeapThread = 81920u;

        public static readonly uint InfoXMLFilePath = 98304u;

        public static readonly uint AESCrawler = 114688u;
    }
}
