/*
 * Holds uint class identifiers as static readonly fields on a class that cannot be instantiated.
 * The values rise by 0x4000 from 0x4000 to 0x28000, so no two fields share a value.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess
{
    /// <summary>
    /// Class ID define.
    /// </summary>
    internal class ClassId {
        /// <summary>
        /// Private, so the identifiers are reached only through the static fields.
        /// </summary>
        private ClassId() {
        }

        public static readonly uint MEAPProxySTSClient = 0x4000 ;
        public static readonly uint WLSSecurity        = 0x8000 ;
        public static readonly uint SamlToken          = 0xC000 ;
        public static readonly uint SamlTokenManager   = 0x10000 ;
        public static readonly uint MEAPCredential     = 0x14000 ;
        public static readonly uint WLSConfigFileAccesser = 0x18000 ;
        public static readonly uint MEAPSecCtxNTLM = 0x1C000;
        public static readonly uint MEAPSecCtxSDL = 0x20000;
        public static readonly uint MEAPSecCtxSDL2 = 0x24000;
        public static readonly uint WLSAccesser = 0x28000;
    }
}
