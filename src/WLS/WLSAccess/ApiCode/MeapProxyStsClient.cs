namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ApiCode {
    //
    // 機　能：MEAPProxySTSClient クラスの API コード
    // 備　考：上位 3bit : Class ID
    //         下位 9bit : Method ID
    //
    class MEAPProxySTSClient {
        //(プライベート コンストラクタ)
        private MEAPProxySTSClient() {
        }
        /// <summary>
        /// Each API code is this class's ClassId ORed with a method code, so codes stay distinct
        /// within the class and can be traced back to the class that raised them.
        /// </summary>
        public static readonly uint Constructor = ClassId.MEAPProxySTSClient | 0x100;
        public static readonly uint IssueMEAPSecurityToken = ClassId.MEAPProxySTSClient | 0x200;
    }


    //
    // 機　能：WLSSecurity クラスの API コード
    // 備　考：上位 3bit : Class ID
    //         下位 9bit : Method ID
    //
    class WLSSecurity {

        //(プライベート コンストラクタ)
        private WLSSecurity() {
        }
        /// <summary>
        /// Method codes are assigned within each class on their own. The same method code may
        /// appear in other classes, and the ClassId keeps the combined values apart.
        /// </summary>
        public static readonly uint Authenticate = ClassId.WLSSecurity | 0x200;
        public static readonly uint CancelToken = ClassId.WLSSecurity | 0x300;
        public static readonly uint RenewToken = ClassId.WLSSecurity | 0x400;
    }


    //
    // 機　能：SamlToken クラスの API コード
    // 備　考：上位 3bit : Class ID
    //         下位 9bit : Method ID
    //
    class SamlToken {

        //(プライベート コンストラクタ)
        private SamlToken() {
        }
        /// <summary>
        /// GetXml and LoadXml differ only in the method code. Changing either code changes the
        /// value reported in errors.
        /// </summary>
        public static readonly uint GetXml = ClassId.SamlToken | 0x100;
        public static readonly uint LoadXml = ClassId.SamlToken | 0x200;
    }


    //
    // 機　能：SamlTokenManager クラスの API コード
    // 備　考：上位 3bit : Class ID
    //         下位 9bit : Method ID
    //
    class SamlTokenManager {

        //(プライベート コンストラクタ)
        private SamlTokenManager() {
        }
        /// <summary>
        /// These three codes must stay distinct from each other inside SamlTokenManager.
        /// </summary>
        public static readonly uint LoadTokenFromXml = ClassId.SamlTokenManager | 0x100;
        public static readonly uint LoadTokenFromKeyInfo = ClassId.SamlTokenManager | 0x200;
        public static readonly uint VerifyToken = ClassId.SamlTokenManager | 0x300;
    }


    //
    // 機　能：MEAPCredential クラスの API コード
    // 備　考：上位 3bit : Class ID
    //         下位 9bit : Method ID
    //
    class MEAPCredential {
        //(プライベート コンストラクタ)
        private MEAPCredential() {
        }
        /// <summary>
        /// This class has a single code. New methods need a method code that is not already used
        /// here.
        /// </summary>
        public static readonly uint GetPasswordHash = ClassId.MEAPCredential | 0x100;
    }


    //
    // 機　能：WLSConfigFileAccesser クラスの API コード
    // 備　考：上位 3bit : Class ID
    //         下位 9bit : Method ID
    //
    class WLSConfigFileAccesser {

        //(プライベート コンストラクタ)
        private WLSConfigFileAccesser() {
        }
        /// <summary>
        /// This code is passed to SrvcBadValueException when the config file has no url attribute.
        /// </summary>
        public static readonly uint GetSettingData = ClassId.WLSConfigFileAccesser | 0x100;
    }


    //
    // 機　能：MEAPSecCtxNTLM クラスの API コード
    // 備　考：上位 3bit : Class ID
    //         下位 9bit : Method ID
    //

    class MEAPSecCtxNTLM {

        //(プライベート コンストラクタ)
        private MEAPSecCtxNTLM() {
        }
        /// <summary>
        /// The field name is lower-case as it stands. Callers refer to it by this exact name.
        /// </summary>
        public static readonly uint authenticateNTLM = ClassId.MEAPSecCtxNTLM | 0x100;
    }


    //
    // 機　能：MEAPSecCtxSDL クラスの API コード
    // 備　考：上位 3bit : Class ID
    //         下位 9bit : Method ID
    //
    class MEAPSecCtxSDL {
        
        //(プライベート コンストラクタ)
        private MEAPSecCtxSDL() {
        }
        /// <summary>
        /// MEAPSecCtxSDL2 declares a member with the same name, so the enclosing class must always
        /// be named when the code is used.
        /// </summary>
        public static readonly uint generateSDLClientChallengeResponse = ClassId.MEAPSecCtxSDL | 0x100;

    }

    class MEAPSecCtxSDL2
    {

        //(プライベート コンストラクタ)
        private MEAPSecCtxSDL2()
        {
        }
        /// <summary>
        /// The ClassId differs from MEAPSecCtxSDL, so the two values differ even though the method
        /// code is the same.
        /// </summary>
        public static readonly uint generateSDLClientChallengeResponse = ClassId.MEAPSecCtxSDL2 | 0x100;

    }


    //
    // 機　能：WLSAccesser クラスの API コード
    // 備　考：上位 3bit : Class ID
    //         下位 9bit : Method ID
    //
    class WLSAccesser {

        //(プライベート コンストラクタ)
        private WLSAccesser() {
        }
        /// <summary>
        /// CreateURL is the only code defined for this class.
        /// </summary>
        public static readonly uint CreateURL = ClassId.WLSAccesser | 0x100;
    }
}
