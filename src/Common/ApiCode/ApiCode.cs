using System.Web;
using System.Windows.Forms;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.ApiCode
{
    /// <summary>
    /// The ChangeException is class for identifying the error code relevant to ManagementSystem.
    /// </summary>
    public sealed class ChangeException
    {
        //コンストラクタを意図的に実装しない（constメンバのみのクラスのため、インスタンスの生成不要）
        /// <remarks>
        /// As this class is a common definition, this constructor does NOT do more.
        /// </remarks>
        private ChangeException()
        { 
        }

        /// <summary> SOAP伝文生成でException発生（:ManageSystem) </summary>
        public static readonly uint GenerateError = ClassId.ChangeException | 0x00000000;
    }

    /// <summary>
    /// Both codes share the same value, so a caller cannot tell client and server SOAP errors apart
    /// by code.
    /// </summary>
    public sealed class SrvcSoapException
    {
        //コンストラクタを意図的に実装しない（constメンバのみのクラスのため、インスタンスの生成不要）
        /// <remarks>
        /// As this class is a common definition, this constructor does NOT do more.
        /// </remarks>
        private SrvcSoapException()
        {
        }

		/// <summary>  SrvcSoapException（Soap Client)推奨 </summary>
        public static readonly uint CreateSrvcSoapException = ClassId.SrvcSoapException | 0x00000000;

        /// <summary> SrvcSoapException（Soap Server 変更禁止) </summary>
        public static readonly uint CreateSrverSrvcSoapException = ClassId.SrvcSoapException | 0x00000000;
    }

    /// <summary>
    /// The SrvcWebException is class for identifying the error code relevant to SrvcWeb.
    /// </summary>
    public sealed class SrvcWebException
    {
        //コンストラクタを意図的に実装しない（constメンバのみのクラスのため、インスタンスの生成不要）
        /// <remarks>
        /// As this class is a common definition, this constructor does NOT do more.
        /// </remarks>
        private SrvcWebException()
        {
        }

		/// <summary>  SrvcWebException（SrvcWeb)推奨 </summary>
        public static readonly uint CreateSrvcWebException = ClassId.SrvcWebException | 0x00000000;
    }

    /// <summary>
    /// The MeapThread is class for identifying the error code relevant to MeapThread.
    /// </summary>
    public sealed class MeapThread
    {
        //コンストラクタを意図的に実装しない（constメンバのみのクラスのため、インスタンスの生成不要）
        /// <remarks>
        /// As this class is a common definition, this constructor does NOT do more.
        /// </remarks>
        private MeapThread()
        {
        }
		/// <summary> MMThread </summary>
        public static readonly uint MMThread = ClassId.MeapThread | 0x00000000;
        /// <summary> ThreadProc </summary>
        public static readonly uint ThreadProc = ClassId.MeapThread | 0x00000000;
        /// <summary> ChangeContextProc </summary>
        public static readonly uint ChangeContextProc = ClassId.MeapThread | 0x00000000;
        /// <summary> GetCurrentContext </summary>
        public static readonly uint GetCurrentContext = ClassId.MeapThread | 0x00000000;
        /// <summary> ChangeContext </summary>
        public static readonly uint ChangeContext = ClassId.MeapThread | 0x00000000;
        /// <summary> Create </summary>
        public static readonly uint Create = ClassId.MeapThread | 0x00000000;
        /// <summary> Destroy </summary>
        public static readonly uint Destroy = ClassId.MeapThread | 0x00000000;
        /// <summary> AppendProc </summary>
        public static readonly uint AppendProc = ClassId.MeapThread | 0x00000000;
        /// <summary> RemoveProc </summary>
        public static readonly uint RemoveProc = ClassId.MeapThread | 0x00000000;
        /// <summary> Post </summary>
        public static readonly uint Post = ClassId.MeapThread | 0x00000000;
        /// <summary> Initialize </summary>
        public static readonly uint Initialize = ClassId.MeapThread | 0x00000000;
        /// <summary> Shutdown </summary>
        public static readonly uint Shutdown = ClassId.MeapThread | 0x00000000;
        /// <summary> OnUserProc </summary>
        public static readonly uint OnUserProc = ClassId.MeapThread | 0x00000000;
        /// <summary> OnAppendProc </summary>
        public static readonly uint OnAppendProc = ClassId.MeapThread | 0x00000000;
        /// <summary> OnRemoveProc </summary>
        public static readonly uint OnRemoveProc = ClassId.MeapThread | 0x00000000;
        /// <summary> OnDestroy </summary>
        public static readonly uint OnDestroy = ClassId.MeapThread | 0x00000000;
    }

    /// <summary>
    /// Only the class ID identifies this code; its low bits are zero.
    /// </summary>
    public sealed class InfoXMLFilePath
    {
        //コンストラクタを意図的に実装しない（constメンバのみのクラスのため、インスタンスの生成不要）
        /// <remarks>
        /// As this class is a common definition, this constructor does NOT do more.
        /// </remarks>
        private InfoXMLFilePath()
        {
        }

        /// <summary>  GetInfoXmlFilePath</summary>
        public static readonly uint GetInfoXmlFilePath = ClassId.InfoXMLFilePath | 0x00000000;
    }

    /// <summary>
    /// Each operation adds a separate step of 0x100 to the class ID, so these codes, unlike the
    /// MeapThread ones, can be told apart.
    /// </summary>
    public sealed class AESCrawler
    {
        //コンストラクタを意図的に実装しない（constメンバのみのクラスのため、インスタンスの生成不要）
        /// <remarks>
        /// As this class is a common definition, this constructor does NOT do more.
        /// </remarks>
        private AESCrawler()
        {
        }

        /// <summary> Encrypt </summary>
        public static readonly uint Encrypt = ClassId.AESCrawler | 0x00000000;
        /// <summary> Decrypt </summary>
        public static readonly uint Decrypt = ClassId.AESCrawler | 0x00000100;
        /// <summary> FileEncrypt </summary>
        public static readonly uint FileEncrypt = ClassId.AESCrawler | 0x00000200;
        /// <summary> FileEncrypt_WithKey </summary>
        public static readonly uint FileEncrypt_WithKey = ClassId.AESCrawler | 0x00000300;
        /// <summary> FileDecrypt </summary>
        public static readonly uint FileDecrypt = ClassId.AESCrawler | 0x00000400;
        /// <summary> FileDecrypt_WithKey </summary>
        public static readonly uint FileDecrypt_WithKey = ClassId.AESCrawler | 0x00000500;
    }
}
