namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.iROptResource {
	/// <summary>
	/// iROpt Resource Constant
	/// </summary>
	public static class DamiROptL10nResource {
		//--------------------------------------
		//AssemblyName
		//--------------------------------------
		/// <summary>
		/// assembly name.
		/// </summary>
		public const string ASSEMBLY_NAME		= "Cmcp.Dam.iROptResource";
		/// <summary>
		/// resource name.
		/// </summary>
		public const string RESOURCE_NAME		= "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.iROptResource.L10nResource";

		/// <summary>
		///  E N C R Y P T E D P D F
		/// </summary>
		public const string RES_IROPT_ENCRYPTEDPDF = "iROpt_EncryptedPDF";
		/// <summary>
		///  O C R _ P D F _ X P S
		/// </summary>
		public const string RES_IROPT_OCR_PDF_XPS = "iROpt_OCR_PDF_XPS";
		/// <summary>
		///  S E N D
		/// </summary>
		public const string RES_IROPT_SEND = "iROpt_Send";
		/// <summary>
		///  L I P S 4
		/// </summary>
		public const string RES_IROPT_LIPS4 = "iROpt_LIPS4";
		/// <summary>
		///  D I R E C T P R I N T
		/// </summary>
		public const string RES_IROPT_DIRECTPRINT = "iROpt_DirectPrint";
		/// <summary>
		///  B A R D I M M
		/// </summary>
		public const string RES_IROPT_BARDIMM = "iROpt_BarDIMM";
		/// <summary>
		///  C A S C A D E _ R E M O T E
		/// </summary>
		public const string RES_IROPT_CASCADE_REMOTE = "iROpt_Cascade_Remote";
		/// <summary>
		///  E N C R Y P T E D S E C U R E P R I N T S O F T W A R E
		/// </summary>
		public const string RES_IROPT_ENCRYPTEDSECUREPRINTSOFTWARE = "iROpt_EncryptedSecurePrintSoftware";
		/// <summary>
		///  S E C U R I T Y K I T
		/// </summary>
		public const string RES_IROPT_SECURITYKIT = "iROpt_SecurityKit";
		/// <summary>
		///  C H A S I N G
		/// </summary>
		public const string RES_IROPT_CHASING = "iROpt_Chasing";
		/// <summary>
		///  R E M O T E O P E R A T O R S S O F T W A R E
		/// </summary>
		public const string RES_IROPT_REMOTEOPERATORSSOFTWARE = "iROpt_RemoteOperatorsSoftware";
		/// <summary>
		///  W E B A C C E S S S O F T W A R E
		/// </summary>
		public const string RES_IROPT_WEBACCESSSOFTWARE = "iROpt_WebAccessSoftware";
		/// <summary>
		///  E N C R Y P T P D F _ P D F _ O C R
		/// </summary>
		public const string RES_IROPT_ENCRYPTPDF_PDF_OCR = "iROpt_EncryptPDF_PDF_OCR";
		/// <summary>
		///  S E C U R I T Y K I T _ 2
		/// </summary>
		public const string RES_IROPT_SECURITYKIT_2 = "iROpt_SecurityKit_2";
		/// <summary>
		///  P D F _ C O M P A C T
		/// </summary>
		public const string RES_IROPT_PDF_COMPACT = "iROpt_PDF_Compact";
		/// <summary>
		///  P S
		/// </summary>
		public const string RES_IROPT_PS = "iROpt_PS";
		/// <summary>
		///  S E N D _ T R I A L V E R S I O N
		/// </summary>
		public const string RES_IROPT_SEND_TRIALVERSION = "iROpt_Send_TrialVersion";
		/// <summary>
		///  S E C U R E W A T E R M A R K
		/// </summary>
		public const string RES_IROPT_SECUREWATERMARK = "iROpt_SecureWatermark";
		/// <summary>
		///  U S E R S I G N A T U R E _ P D F _ X P S
		/// </summary>
		public const string RES_IROPT_USERSIGNATURE_PDF_XPS = "iROpt_UserSignature_PDF_XPS";
		/// <summary>
		///  D E V I C E S I G N A T U R E _ P D F _ X P S
		/// </summary>
		public const string RES_IROPT_DEVICESIGNATURE_PDF_XPS = "iROpt_DeviceSignature_PDF_XPS";
		/// <summary>
		///  T I M E S T A M P P D F
		/// </summary>
		public const string RES_IROPT_TIMESTAMPPDF = "iROpt_TimeStampPDF";
		/// <summary>
		///  T R A C E S M O O T H _ P D F
		/// </summary>
		public const string RES_IROPT_TRACESMOOTH_PDF = "iROpt_TraceSmooth_PDF";
		/// <summary>
		///  A C C E S S _ M A N A G E M E N T _ S Y S T E M
		/// </summary>
		public const string RES_IROPT_ACCESS_MANAGEMENT_SYSTEM = "iROpt_ACCESS_MANAGEMENT_SYSTEM";
		/// <summary>
		///  E R D S _ 3 R D _ P A R T Y
		/// </summary>
		public const string RES_IROPT_ERDS_3RD_PARTY = "iROpt_ERDS_3rd_party";
		/// <summary>
		///  P C L
		/// </summary>
		public const string RES_IROPT_PCL = "iROpt_PCL";
		/// <summary>
		///  L I P S _ L X
		/// </summary>
		public const string RES_IROPT_LIPS_LX = "iROpt_LIPS_LX";
		/// <summary>
		///  P C L _ P S
		/// </summary>
		public const string RES_IROPT_PCL_PS = "iROpt_PCL_PS";
		/// <summary>
		///  U F R I I _ P C L
		/// </summary>
		public const string RES_IROPT_UFRII_PCL = "iROpt_UFRII_PCL";
		/// <summary>
		///  U F R I I _ P C L _ P S
		/// </summary>
		public const string RES_IROPT_UFRII_PCL_PS = "iROpt_UFRII_PCL_PS";
		/// <summary>
		///  L I P S 4 _ P S
		/// </summary>
		public const string RES_IROPT_LIPS4_PS = "iROpt_LIPS4_PS";
		/// <summary>
		///  L I P S _ V
		/// </summary>
		public const string RES_IROPT_LIPS_V = "iROpt_LIPS_V";
		/// <summary>
		///  L I P S _ V _ P S
		/// </summary>
		public const string RES_IROPT_LIPS_V_PS = "iROpt_LIPS_V_PS";
		/// <summary>
		///  D A T A E R A S E
		/// </summary>
		public const string RES_IROPT_DATAERASE = "iROpt_DataErase";
		/// <summary>
		///  M E M O R Y M E D I A
		/// </summary>
		public const string RES_IROPT_MEMORYMEDIA = "iROpt_MemoryMedia";
		/// <summary>
		///  I P S E C B O A R D
		/// </summary>
		public const string RES_IROPT_IPSECBOARD = "iROpt_IPSecBoard";
		/// <summary>
		///  E M U L A T I O N _ A D D O N
		/// </summary>
		public const string RES_IROPT_EMULATION_ADDON = "iROpt_Emulation_Addon";
		/// <summary>
		///  D O C U M E N T S C A N L O C K
		/// </summary>
		public const string RES_IROPT_DOCUMENTSCANLOCK = "iROpt_DocumentScanLock";
		/// <summary>
		///  M O B I L E C O N N E C T K I T
		/// </summary>
		public const string RES_IROPT_MOBILECONNECTKIT = "iROpt_MobileConnectKit";
		/// <summary>
		///  R E M O T E F A X _ T X
		/// </summary>
		public const string RES_IROPT_REMOTEFAX_TX = "iROpt_RemoteFax_TX";
		/// <summary>
		///  D I R E C T P R I N T _ F O R X P S
		/// </summary>
		public const string RES_IROPT_DIRECTPRINT_FORXPS = "iROpt_DirectPrint_forXPS";
		/// <summary>
		///  R E A D E R E X T E N S I O N S _ P D F
		/// </summary>
		public const string RES_IROPT_READEREXTENSIONS_PDF = "iROpt_ReaderExtensions_PDF";
		/// <summary>
		///  O O X M L
		/// </summary>
		public const string RES_IROPT_OOXML = "iROpt_OOXML";
		/// <summary>
		///  H A R D D I S K
		/// </summary>
		public const string RES_IROPT_HARDDISK = "iROpt_HardDisk";
		/// <summary>
		///  S E C U R I T Y K I T _ I E E E
		/// </summary>
		public const string RES_IROPT_SECURITYKIT_IEEE = "iROpt_SecurityKit_IEEE";
		/// <summary>
		///  P C L _ I N T E R N A T I O N A L F O N T S E T _ A 1
		/// </summary>
		public const string RES_IROPT_PCL_INTERNATIONALFONTSET_A1 = "iROpt_PCL_InternationalFontSet_A1";
		/// <summary>
		///  S T O R E N E T W O R K P A C K E T L O G
		/// </summary>
		public const string RES_IROPT_STORENETWORKPACKETLOG = "iROpt_StoreNetworkPacketLog";
		/// <summary>
		///  I P F A X
		/// </summary>
		public const string RES_IROPT_IPFAX = "iROpt_IPFAX";
		/// <summary>
		///  P S _ D I R E C T P R I N T _ F O R P D F
		/// </summary>
		public const string RES_IROPT_PS_DIRECTPRINT_FORPDF = "iROpt_PS_DirectPrint_forPDF";
		/// <summary>
		///  L I P S L X _ L I P S 4 _ P S _ D I R E C T P R I N T _ F O R P D F
		/// </summary>
		public const string RES_IROPT_LIPSLX_LIPS4_PS_DIRECTPRINT_FORPDF = "iROpt_LIPSLX_LIPS4_PS_DirectPrint_forPDF";
		/// <summary>
		///  U F R I I _ P C L _ P S _ D I R E C T P R I N T _ F O R P D F
		/// </summary>
		public const string RES_IROPT_UFRII_PCL_PS_DIRECTPRINT_FORPDF = "iROpt_UFRII_PCL_PS_DirectPrint_forPDF";
		/// <summary>
		///  S E R V I C E A V A I L A B L E V I A N E T W O R K
		/// </summary>
		public const string RES_IROPT_SERVICEAVAILABLEVIANETWORK = "iROpt_ServiceAvailableviaNetwork";
		/// <summary>
		///  E R D S
		/// </summary>
		public const string RES_IROPT_ERDS = "iROpt_eRDS";
		/// <summary>
		///  P I C T U R E L O G I N
		/// </summary>
		public const string RES_IROPT_PICTURELOGIN = "iROpt_PictureLogin";
		/// <summary>
		///  M S O F F I C E
		/// </summary>
		public const string RES_IROPT_MSOFFICE = "iROpt_MSOffice";
		/// <summary>
		///  P C L A S I A N F O N T S E T A 1
		/// </summary>
		public const string RES_IROPT_PCLASIANFONTSETA1 = "iROpt_PCLAsianFontSetA1";
		/// <summary>
		///  U N K N O W N
		/// </summary>
		public const string RES_IROPT_UNKNOWN = "iROpt_Unknown";
	}
}
