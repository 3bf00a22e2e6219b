/*
 * Holds the authentication data kept for one device and one user: which WLS authentication type is
 * in use, an authentication kind, and one slot each for SMS, NTLM, SDL, CPCA DA and Basic
 * credentials. The parameterless constructor passes ClassId.DeviceAuthentication to BaseInfo, sets
 * both enums to Unknown and sets every credential slot to null. The second constructor runs the
 * first one, then stores the IDs. The class only stores values: it does not link UseNowAuthType or
 * AuthKind to which credential slot is filled, so callers must keep these consistent.
 */
using System;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// 種機認証情報クラス
    /// </summary>
    /// <vermod>1.2.4</vermod>
    [global::System.Serializable]
    public class DeviceAuthentication : BaseInfo
    {
        /// <summary>
        /// デバイスID
        /// </summary>
        private long m_DeviceID;

        /// <summary>
        /// ユーザID(暫定)
        /// </summary>
        private long m_UserID;

        /// <summary>
        /// 使用中の認証情報タイプ
        /// </summary>
        private Definition.WlsAuthType m_UseNowAuthType;

        /// <summary>
        /// SMS認証情報
        /// </summary>
        private SmsAuthInfo m_AuthSms;

        /// <summary>
        /// NTLM認証情報
        /// </summary>
        private NtlmAuthInfo m_AuthNtlm;

        /// <summary>
        /// SDL認証情報
        /// </summary>
        private SdlAuthInfo m_AuthSdl;

        /// <summary>
        /// CPCA DA認証情報
        /// </summary>
        private DaAuthInfo m_AuthCpca;

        /// <summary>
        /// BASIC認証情報
        /// </summary>
        private BasicAuthInfo m_AuthBasic;

        /// <summary>
        /// 認証種別
        /// </summary>
        private Definition.AuthKind m_AuthKind;
        
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public DeviceAuthentication()
            : base(ClassId.DeviceAuthentication)
        {
            SrvcTrace.TraceStart(typeof(DeviceAuthentication), Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // Unknown for both enums means no type has been chosen yet. m_DeviceID and m_UserID
            // are not set here, so they stay 0 when only this constructor is used.
            m_UseNowAuthType = Definition.WlsAuthType.Unknown;
            m_AuthSms = null;
            m_AuthNtlm = null;
            m_AuthSdl = null;
            m_AuthCpca = null;
            m_AuthBasic = null;
            m_AuthKind = Definition.AuthKind.Unknown;
        }

        /// <summary>
        /// コンストラクタです
        /// </summary>
        /// <param name="i_userID">ユーザID</param>
        /// <param name="i_deviceID">デバイスID</param>
        public DeviceAuthentication(long i_userID, long i_deviceID)
            : this()
        {
            // this() has already run, so the enums are Unknown and the credential slots are null
            // when the IDs are stored. Note that the user ID comes first: new
            // DeviceAuthentication(5, 12) gives UserID 5 and DeviceID 12.
            m_DeviceID = i_deviceID;
            m_UserID = i_userID;
        }

        /// <summary>
        /// デバイスIDを取得／設定を行います
        /// </summary>
        public long DeviceID
        {
            get { return m_DeviceID; }
            set { m_DeviceID = value; }
        }

        /// <summary>
        /// ユーザIDを取得／設定を行います
        /// </summary>
        public long UserID
        {
            get { return m_UserID; }
            set { m_UserID = value; }
        }

        /// <summary>
        /// 使用中の認証情報タイプを取得／設定を行います
        /// </summary>
        public Definition.WlsAuthType UseNowAuthType
        {
            // Nothing checks that the credential property matching this type is non-null. Callers
            // reading, for example, AuthSms must check it for null themselves.
            get { return m_UseNowAuthType; }
            set { m_UseNowAuthType = value; }
        }

        /// <summary>
        /// SMS認証情報を取得／設定を行います
        /// </summary>
        public SmsAuthInfo AuthSms
        {
            get { return m_AuthSms; }
            set { m_AuthSms = value; }
        }

        /// <summary>
        /// NTLM認証情報を取得／設定を行います
        /// </summary>
        public NtlmAuthInfo AuthNtlm
        {
            get { return m_AuthNtlm; }
            set { m_AuthNtlm = value; }
        }

        /// <summary>
        /// SDL認証情報を取得／設定を行います
        /// </summary>
        public SdlAuthInfo AuthSdl
        {
            get { return m_AuthSdl; }
            set { m_AuthSdl = value; }
        }

        /// <summary>
        /// CPCA DA認証情報を取得／設定を行います
        /// </summary>
        public DaAuthInfo AuthCpca
        {
            get { return m_AuthCpca; }
            set { m_AuthCpca = value; }
        }

        /// <summary>
        /// BASIC認証情報を取得／設定を行います
        /// </summary>
        public BasicAuthInfo AuthBasic
        {
            get { return m_AuthBasic; }
            set { m_AuthBasic = value; }
        }

        /// <summary>
        /// 認証種別を取得／設定を行います
        /// </summary>
        public Definition.AuthKind AuthKind
        {
            get { return m_AuthKind; }
            set { m_AuthKind = value; }
        }
    }
}
