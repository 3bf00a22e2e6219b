/*
 * Builds the authentication payloads that a client exchanges with a server for several sign-in
 * schemes. A credential subclass holds user, password and domain. The matching MEAPSecCtx subclass
 * turns that credential into a MEAPSecCtxData whose AuthDataXml element carries the token, mostly
 * as base64 text. NTLM and the two SDL schemes are challenge-response: the first Authenticate call
 * passes null, and later calls pass back the server's reply. NTLM also needs Initialize before the
 * exchange and Close after it. SecurityProvider and SecUtils provide the MD5, HMAC-MD5, SHA-1 and
 * hex helpers that the contexts and credentials use.
 */
using System;
using System.Text;
using System.Xml;
using System.Security.Principal;
using System.Security.Cryptography;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.SspiInterface;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.SECURITY;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ApiCode;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.MSCTX
{
	// 認証情報の抽象クラス。
	public class MEAPCredential
	{
		//ハッシュ計算タイプを列挙
		private const int MD5  = 1;
		/// <summary>
		/// These are the values GetPasswordHash accepts for i_type: 1 selects MD5 and 2 selects
		/// SHA-1.
		/// </summary>
		private const int SHA1 = 2;
		private String m_user;
		private String m_pwd;
		private String m_domain;
		/// <summary>
		/// All fields stay null until a subclass constructor fills them through the protected
		/// setters.
		/// </summary>
		public MEAPCredential()
		{
			m_user   = null;
			m_pwd    = null;
			m_domain = null;
		}
		// SSPIClientを返す
		public virtual SSPIClientWrapper GetSSPIClientWrapper( int i_sspiType )
		{
			// Base credentials have no SSPI client. When MEAPSecCtxNTLM.Initialize receives this
			// null, it returns false.
			return null;
		}
		// ユーザー認証時のパスワードのハッシュを取得する。
		public Byte[] GetPasswordHash( int i_type )
		{
			// The password is hashed through SecUtils as UTF-16 bytes. When User is null, the
			// method returns null without checking i_type; otherwise any type other than 1 or 2
			// throws.
			Byte[] byteResult = null;
			if( m_user != null )
			{
				switch( i_type )
				{
					case MD5 :
						byteResult = SecUtils.GenerateMD5( m_pwd );
						break;
					case SHA1 :
						byteResult = SecUtils.GenerateSHA1( m_pwd );
						break;

					default :
						throw new SrvcInvalidParametertException(ModuleErrId.WLSAccess, ApiCode.MEAPCredential.GetPasswordHash, "Illegal HashType." );
				}
			}
			return byteResult;
		}

		public String User
		{
			get
			{
				return m_user;
			}
			protected set
			{
				m_user = value;
			}
		}
		public String Password
		{
			get
			{
				return m_pwd;
			}
			protected set
			{
				m_pwd = value;
			}
		}
		public String Domain
		{
			get
			{
				return m_domain;
			}
			protected set
			{
				m_domain = value;
			}
		}
	}
	// NTLM認証の認証情報
	public class NTLMCredential : MEAPCredential
	{
		private NTLMCredential()
		{
		}
		public NTLMCredential( String i_user, String i_pwd, String i_domain )
		{
			String userTmp   = i_user;
			String domainTmp = i_domain;
			
			// domain\\userと指定されている場合はdomainとuserを分割する。
			if( i_user != null )
			{
				Int32 indexOfChar = i_user.IndexOf( "\\" );
				if( indexOfChar > -1 )
				{
					// domain\\userの形で指定されている場合は、domainとユーザーに分割して代入する。
					domainTmp = i_user.Substring( 0, indexOfChar );
					userTmp   = i_user.Substring( indexOfChar + 1 );
				}
			}
			this.User     = userTmp;
			this.Password = i_pwd;
			this.Domain   = domainTmp;
		}
		// SSPIClientを返す
		public override SSPIClientWrapper GetSSPIClientWrapper( int i_sspiType )
		{
			// i_sspiType is ignored. Each call creates a new wrapper from the stored user,
			// password and domain.
			return new SSPIClientWrapper( User, Password, Domain );
		}
	}
	// SDL認証の認証情報
	public class SDLCredential : MEAPCredential
	{
		private SDLCredential()
		{
		}
		/// <summary>
		/// No domain is kept. MEAPSecCtxSDL casts Credential to this type, so it needs an
		/// SDLCredential.
		/// </summary>
		public SDLCredential( String i_user, String i_pwd )
		{
			this.User     = i_user;
			this.Password = i_pwd;
		}
	}
	// SDL2認証の認証情報
	public class SDL2Credential : MEAPCredential
	{
		private SDL2Credential()
		{
		}
		public SDL2Credential( String i_user, String i_pwd )
		{
			// MEAPSecCtxSDL2 casts Credential to this type, so it needs an SDL2Credential.
			this.User     = i_user;
			this.Password = i_pwd;
		}
	}
	// Basic認証の認証情報
	public class BasicCredential : MEAPCredential
	{
		private BasicCredential()
		{
		}
		public BasicCredential( String i_user, String i_pwd, String i_domain )
		{
			this.User     = i_user;
			this.Password = i_pwd;
			this.Domain   = i_domain;
		}
	}
	// Basic2認証の認証情報
	public class Basic2Credential : MEAPCredential
	{
		private Basic2Credential()
		{
		}
		public Basic2Credential( String i_user, String i_pwd, String i_domain )
		{
			this.User     = i_user;
			this.Password = i_pwd;
			this.Domain   = i_domain;
		}
	}
	// 部門ID認証の認証情報
	public class DeptIdCredential : MEAPCredential
	{
		/// <summary>
		/// This is optional. MEAPSecCtxDeptId writes the job-owner element only when it is
		/// non-null, and the two-argument constructor leaves it null.
		/// </summary>
		private String m_cpcaJobOwner = null;
		private DeptIdCredential()
		{
		}
		public DeptIdCredential( String i_user, String i_pwd )
		{
			this.User     = i_user;
			this.Password = i_pwd;
		}
		public DeptIdCredential( String i_user, String i_pwd, String i_jobOwner )
		{
			this.User         = i_user;
			this.Password     = i_pwd;
			this.CPCAJobOwner = i_jobOwner;
		}
		public String CPCAJobOwner
		{
			get
			{
				return m_cpcaJobOwner;
			}
			set
			{
				m_cpcaJobOwner = value;
			}
		}
	}
	// 認証コンテキストの抽象クラス。
	public class MEAPSecCtx
	{
		/// <summary>
		/// It is set through the constructor or the protected Credential setter, and subclasses
		/// read it when building tokens. A context made with the parameterless constructor has no
		/// credential until one is assigned.
		/// </summary>
		private MEAPCredential m_cred;
		public MEAPSecCtx()
		{
			m_cred = null;
		}
		public MEAPSecCtx( MEAPCredential i_mCred )
		{
			this.m_cred = i_mCred;
		}
		public virtual Boolean Initialize()
		{
			// This is the default for schemes that need no setup; only MEAPSecCtxNTLM overrides
			// it.
			return false;
		}
		public virtual MEAPSecCtxData Authenticate( MEAPSecCtxData i_data )
		{
			return null;
		}
		protected MEAPCredential Credential
		{
			get
			{
				return m_cred;
			}
			set
			{
				m_cred = value;
			}
		}
		public virtual Boolean Close()
		{
			// The base holds nothing to release, so it reports success.
			return true;
		}
		// AuthDataXml属性を作成する
		protected XmlElement createAuthDataElement( Byte[] i_data )
		{
			// Each call uses a new document, so the returned element is shared with no other
			// caller. The bytes become base64 text; for example, the bytes of "ab" become "YWI=".
			XmlDocument xmlDoc        = new XmlDocument();
			XmlElement  authDataXmlEl = xmlDoc.CreateElement( WSTrustElementNames.WLS_PREFIX,
			                                                  WSTrustElementNames.WS_TRUST_AUTH_DATA_PARENT_ELEMENT_KEY,
			                                                  WSTrustElementNames.WLS_NS );
			authDataXmlEl.InnerText = Convert.ToBase64String( i_data );
			return authDataXmlEl;
		}
	}

	// NTLM認証コンテキストクラス。
	public class MEAPSecCtxNTLM : MEAPSecCtx
	{
		private SSPIClientWrapper m_sspiCW;
		public MEAPSecCtxNTLM()
		{
			m_sspiCW = null;
		}
		public MEAPSecCtxNTLM( MEAPCredential i_mCred ) : base( i_mCred )
		{
			m_sspiCW = null;
		}
		public override Boolean Initialize()
		{
			Boolean bResult = false;
			base.Initialize();
			// NTLMCredential ignores the argument. With any other credential type this returns
			// null, Initialize returns false, and Authenticate later returns null.
			m_sspiCW = Credential.GetSSPIClientWrapper( 0 );
			if( m_sspiCW != null )
			{
				bResult = true;
			}
			return bResult;
		}
		public override MEAPSecCtxData Authenticate( MEAPSecCtxData i_data )
		{
			return authenticateNTLM( i_data );
		}
		// NTLM認証
		private MEAPSecCtxData authenticateNTLM( MEAPSecCtxData i_data )
		{
			// The method returns null if Initialize did not succeed. Otherwise each leg decodes
			// the previous server token from base64, passes it to the SSPI wrapper, and wraps the
			// wrapper's output as the next AuthDataXml. The first leg passes null.
			MEAPSecCtxData securityData = null;
			if( m_sspiCW != null )
			{
				securityData = new MEAPSecCtxData();
				Byte[] byteClientToken = null;
				if( i_data == null )
				{
					// l_dataがnullの場合は、Machine認証の処理
					byteClientToken = null;
				}
				else
				{
					// l_dataがnull以外の場合は、User認証の処理(Machine認証の2回目以降も含む)
					if( i_data.AuthDataXml == null )
					{
						// A non-null reply must carry non-empty base64 text. Both a missing
						// element and empty text are rejected before decoding.
						throw new SrvcBadValueException(ModuleErrId.WLSAccess, ApiCode.MEAPSecCtxNTLM.authenticateNTLM, "No AuthDataXml." );
					}
					if( String.IsNullOrEmpty( i_data.AuthDataXml.InnerText ) )
					{
						throw new SrvcBadValueException(ModuleErrId.WLSAccess, ApiCode.MEAPSecCtxNTLM.authenticateNTLM, "Illegal AuthDataXml." );
					}
					byteClientToken = Convert.FromBase64String( i_data.AuthDataXml.InnerText );
				}
				// 認証トークンを作る
				securityData.AuthDataXml = createAuthDataElement( m_sspiCW.Authenticate( byteClientToken ) );
			}
			return securityData;
		}

		public override Boolean Close()
		{
			// This releases the SSPI handles. Any exception is swallowed and reported as false,
			// and a context that never initialized reports true.
			Boolean result = true;
			try
			{
				if( m_sspiCW != null )
				{
					result = m_sspiCW.FreeCredHndAndDeleteCtxtHndCall();
				}
			}
			catch
			{
				result = false;
			}
			return result;
		}
	}
	// MEAPSecCtxの認証データクラス。
	public class MEAPSecCtxData
	{
		private XmlElement m_authDataXml;
		public MEAPSecCtxData()
		{
		}
		// 認証データ
		public XmlElement AuthDataXml
		{
			get
			{
				if( m_authDataXml == null )
				{
					return null;
				}
				// This returns a deep copy, so callers who edit the element don't change the
				// stored token. Each get yields a new object.
				return (XmlElement)m_authDataXml.Clone();
			}
			set
			{
				if( value == null )
				{
					m_authDataXml = null;
				}
				else
				{
					// A copy is stored, so later changes to the caller's element are not seen
					// here.
					m_authDataXml = (XmlElement)value.Clone();
				}
			}
		}
	}

	// SDL認証コンテキストクラス。
	public class MEAPSecCtxSDL : MEAPSecCtx
	{
		// SDLChallengeRequest
		private const string SDL_CHALLENGE_REQUEST = "SDLChallengeRequest";

		public MEAPSecCtxSDL()
		{
		}
		public MEAPSecCtxSDL( MEAPCredential i_mCred ) : base( i_mCred )
		{
		}
		public override MEAPSecCtxData Authenticate( MEAPSecCtxData i_data )
		{
			return authenticateSDL( i_data );
		}
		// チャレンジ要求
		private MEAPSecCtxData generateSDLChallenge()
		{
			MEAPSecCtxData outData  = new MEAPSecCtxData();
			// The cast throws InvalidCastException unless the credential is an SDLCredential.
			String         username = ((SDLCredential)Credential).User;

			// AuthToken(SDLChallengeRequest)を作成
			StringBuilder challengeReq = new StringBuilder( SDL_CHALLENGE_REQUEST );
			// The request is the fixed prefix followed directly by the user name, sent as UTF-8
			// and then base64. For example, user "u1" gives "SDLChallengeRequestu1"; a null user
			// appends nothing.
			challengeReq.Append( username );

			outData.AuthDataXml = createAuthDataElement( Encoding.UTF8.GetBytes( challengeReq.ToString() ) );
			return outData;
		}
		// チャレンジ応答
		private MEAPSecCtxData generateSDLClientChallengeResponse( MEAPSecCtxData i_data )
		{
			if( i_data.AuthDataXml == null )
			{
				throw new SrvcBadValueException(ModuleErrId.WLSAccess, ApiCode.MEAPSecCtxSDL.generateSDLClientChallengeResponse, "No AuthDataXml." );
			}
			if( String.IsNullOrEmpty( i_data.AuthDataXml.InnerText ) )
			{
				throw new SrvcBadValueException(ModuleErrId.WLSAccess, ApiCode.MEAPSecCtxSDL.generateSDLClientChallengeResponse, "Illegal AuthDataXml." );
			}
			MEAPSecCtxData outData      = new MEAPSecCtxData();
			String         passwordTxt  = ((SDLCredential)Credential).Password;
			String         encryptedPwd = String.Empty;
			Byte[]         passwordBytes;
			
			// パスワードを変換する
			if( passwordTxt != null && passwordTxt.Length != 0 )
			{
				encryptedPwd = SecurityProvider.EncryptPassword( passwordTxt );
			}
			// サーバーからAuthTokenを取得
			// Code page 28591 is ISO-8859-1, which maps each byte to one char. The challenge bytes
			// therefore survive as text and are encoded back the same way inside EncryptPassword.
			String  challengeReceived = System.Text.Encoding.GetEncoding( 28591 ).GetString( Convert.FromBase64String( i_data.AuthDataXml.InnerText ) );

			// The response is MD5 over two parts: the 32-character lowercase hex of MD5(password),
			// followed by the challenge text. The result is again 32 hex characters.
			String digestValueEncrypted = SecurityProvider.EncryptPassword( encryptedPwd + challengeReceived );

			// The hex string is plain ASCII, so these 32 bytes are the hex characters themselves,
			// which are then base64-encoded.
			passwordBytes = Encoding.GetEncoding( 28591 ).GetBytes( digestValueEncrypted );

			outData.AuthDataXml = createAuthDataElement( passwordBytes );
			return outData;
		}
		// SDL認証
		private MEAPSecCtxData authenticateSDL( MEAPSecCtxData i_data )
		{
			MEAPSecCtxData securityData = null;
			// A null input starts the exchange with a challenge request. Any later call treats
			// i_data as the server's challenge and answers it.
			if( i_data == null )
			{
				// i_dataがnullの場合
				securityData = generateSDLChallenge();
			}else
			{
				// i_dataがnull以外の場合
				securityData = generateSDLClientChallengeResponse( i_data );
			}
			return securityData;
		}
	}

	// SDL2認証コンテキストクラス。
	public class MEAPSecCtxSDL2 : MEAPSecCtx
	{
		// SDLChallengeRequest
		private const string SDL_CHALLENGE_REQUEST = "SDLChallengeRequest";
		// Format for Cram-Md5 Digest 
		private const string FORMAT_CRAM_MD5_DIGEST        = "{0} {1}";
		public MEAPSecCtxSDL2()
		{
		}
		public MEAPSecCtxSDL2( MEAPCredential i_mCred ) : base( i_mCred )
		{
		}
		public override MEAPSecCtxData Authenticate( MEAPSecCtxData i_data )
		{
			return authenticateSDL( i_data );
		}
		// チャレンジ要求
		private MEAPSecCtxData generateSDLChallenge()
		{
			MEAPSecCtxData outData  = new MEAPSecCtxData();
			// The cast throws InvalidCastException unless the credential is an SDL2Credential.
			String username = ((SDL2Credential)Credential).User;
			// AuthToken(SDLChallengeRequest)を作成
			StringBuilder challengeReq = new StringBuilder( SDL_CHALLENGE_REQUEST );
			challengeReq.Append( username );

			outData.AuthDataXml = createAuthDataElement( Encoding.UTF8.GetBytes( challengeReq.ToString() ) );

			return outData;
		}
		// チャレンジ応答
		private MEAPSecCtxData generateSDLClientChallengeResponse( MEAPSecCtxData i_data )
		{
			if( i_data.AuthDataXml == null )
			{
				throw new SrvcBadValueException(ModuleErrId.WLSAccess, ApiCode.MEAPSecCtxSDL2.generateSDLClientChallengeResponse, "No AuthDataXml." );
			}
			if( String.IsNullOrEmpty( i_data.AuthDataXml.InnerText ) )
			{
				throw new SrvcBadValueException(ModuleErrId.WLSAccess, ApiCode.MEAPSecCtxSDL2.generateSDLClientChallengeResponse, "Illegal AuthDataXml." );
			}

			MEAPSecCtxData outData      = new MEAPSecCtxData();
			String         username     = ((SDL2Credential)Credential).User;
			String         password     = ((SDL2Credential)Credential).Password;

			Byte[] encryptedPwdBytes = null;
			// パスワードを変換する
			if( !String.IsNullOrEmpty( password ) )
			{
				// The HMAC key is the 16 raw MD5 bytes of the password, not their hex form. With
				// no password, an empty key is used.
				encryptedPwdBytes = SecurityProvider.EncryptPasswordForByteArray( password );
			}else
			{
				// パスワードが設定されていない場合は、空のByte配列を利用
				encryptedPwdBytes = new Byte[0];
			}

			// サーバーからChallengeを取得
			// Unlike the SDL scheme, the challenge is used as raw bytes and is never decoded to
			// text.
			Byte[] challengeReceived = Convert.FromBase64String( i_data.AuthDataXml.InnerText );

			// hmac codeを生成
			String hmacCodeValue = SecurityProvider.ByteArrayToHexString( SecurityProvider.GetHashedKey( encryptedPwdBytes, challengeReceived ) );
			// 返却するChallengeを生成
			Byte[] returnChallenge = Encoding.UTF8.GetBytes( String.Format( FORMAT_CRAM_MD5_DIGEST, username, hmacCodeValue ) );

			// The token is the user name, a space, and the 32-character lowercase hex HMAC-MD5 of
			// the challenge, encoded as UTF-8 and then base64.
			outData.AuthDataXml = createAuthDataElement( returnChallenge );
			return outData;
		}
		// SDL認証
		private MEAPSecCtxData authenticateSDL( MEAPSecCtxData i_data )
		{
			MEAPSecCtxData securityData = null;
			// This follows the same two-step flow as MEAPSecCtxSDL: null requests a challenge, and
			// non-null answers it.
			if( i_data == null )
			{
				// l_dataがnullの場合
				securityData = generateSDLChallenge();
			}else
			{
				// l_dataがnull以外の場合
				securityData = generateSDLClientChallengeResponse( i_data );
			}
			return securityData;
		}
	}


	// セキュリティの共通ユーティリティプロバイダクラス。
	public abstract class SecurityProvider
	{
		// "iso-8859-1"
		private const String ENCODE_ISO       = "iso-8859-1";

		/// <summary>
		/// A private constructor on an abstract class leaves the class usable only through its
		/// static helpers.
		/// </summary>
		private SecurityProvider()
		{
		}
		// 文字列からMD5ハッシュを計算し、テキスト形式で返す
		public static String EncryptPassword( String i_passwd )
		{
			// This gives the hex form of EncryptPasswordForByteArray: 16 bytes become 32 lowercase
			// hex characters.
			return ByteArrayToHexString( EncryptPasswordForByteArray( i_passwd ) );
		}
		// 文字列からMD5ハッシュを計算し、Byte配列で返す
		public static Byte[] EncryptPasswordForByteArray( String i_passwd )
		{
			// The password is encoded as ISO-8859-1, one byte per character, before hashing, so
			// the digest matches only for text encoded the same way. A null argument throws, which
			// is why callers check for empty passwords first.
			Byte[] encryptedPassword = null;

			// 文字列を"iso-8859-1"のテキストエンコーダーでバイト配列化する
			Byte[] inputData = System.Text.Encoding.GetEncoding( ENCODE_ISO ).GetBytes( i_passwd );

			using( MD5 md5Service = new MD5CryptoServiceProvider() )
			{
				//ハッシュアルゴリズム使用を開始
				md5Service.Initialize();
				//MD5ハッシュに変換したバイト配列を返します。
				encryptedPassword = md5Service.ComputeHash( inputData );
			}
			return encryptedPassword;
		}
		// HMAC-MD5アルゴリズムに使用するHashed Keyを計算する。
		public static byte[] GetHashedKey( byte[] i_password, byte[] i_challenge )
		{
			//Create hasher for the key as hmac_md5 key
			byte[] hashedPassword = null;
			// Step 4 create a new HMAC-MD5 instance
			using( HMACMD5 md5HMAC = new HMACMD5( i_password ) )
			{
				// The password bytes are the HMAC key and the challenge is the hashed data. The
				// result is always 16 bytes.
				md5HMAC.Initialize();
				// Step 5 compute the hashResult
				hashedPassword = md5HMAC.ComputeHash( i_challenge );
			}
			return hashedPassword;
		}
		// バイトをテキストに変換する。
		private static String byteToHexString( Byte i_data )
		{
			//Get the low and high nibble of the byte
			int unsignedByte = i_data;
			if( unsignedByte < 0 )
			{
				//Turn the byte in to an unsigned value
				unsignedByte = 256 + unsignedByte;
			}
			// For example, byte 0xAB is 171: 171/16 = 10 selects "a", and 171%16 = 11 selects "b",
			// giving "ab".
			int highNibble = unsignedByte / 16;
			int lowNibble = unsignedByte % 16;
			StringBuilder encodedText = new StringBuilder();
			//Add in the two hexdigits as a string
			encodedText.Append( HEX_DIGITS[highNibble] );
			encodedText.Append( HEX_DIGITS[lowNibble] );
			return encodedText.ToString();
		}
		// Byte配列をHex形式のテキストに変換する。
		public static String ByteArrayToHexString( Byte[] i_data )
		{
			// The output has two lowercase characters per byte with no separators, and an empty
			// array gives an empty string.
			StringBuilder encodedText = new StringBuilder();
			for( int i = 0;i < i_data.Length;i++ )
			{
				encodedText.Append( byteToHexString( i_data[i] ) );
			}
			return encodedText.ToString();
		}
		//"0","1","2","3","4","5","6","7","8","9","a","b","c","d","e","f" のテキスト
		private readonly static String[] HEX_DIGITS =
		    {
		        "0","1","2","3","4","5","6","7","8","9","a","b","c","d","e","f"
		    };	
	}
	// Secにまつわるツール用クラス
	public sealed class SecUtils
	{
		private SecUtils()
		{}
		// 2つのバイト配列の中身が一致しているか判定する。
		public static Boolean CompareArray( Byte[] i_byteA, Byte[] i_byteB )
		{
			// Two null arrays count as equal. A single null or a difference in length counts as
			// unequal.
			Boolean bResult = false;
			if( i_byteA != null && i_byteB != null && i_byteA.Length == i_byteB.Length )
			{
				int i;
				// The loop walks down from the last index, and i ends at -1 only when no byte
				// differed. Two empty arrays therefore also compare equal.
				for( i = i_byteA.Length; --i > -1; )
				{
					if( i_byteA[i] != i_byteB[i] )
					{
						break;
					}
				}
				bResult = ( i < 0 );
			}
			else if( i_byteA == null && i_byteB == null )
			{
				bResult = true;
			}
			return bResult;
		}
		// MD5ハッシュを作る
		public static Byte[] GenerateMD5( Byte[] i_data )
		{
			Byte[] byteHash = null;
			using( MD5 md5 = new MD5CryptoServiceProvider() )
			{
				md5.Initialize();
				byteHash = md5.ComputeHash( i_data );
			}
			return byteHash;
		}
		// MD5ハッシュを作る
		public static Byte[] GenerateMD5( String i_str )
		{
			// The string is hashed as UTF-16 little-endian bytes. The digest therefore differs
			// from one taken over the ISO-8859-1 bytes that SecurityProvider hashes.
			return GenerateMD5( new UnicodeEncoding().GetBytes( i_str ) );
		}
		// SHA1ハッシュを作る
		public static Byte[] GenerateSHA1( Byte[] i_data )
		{
			Byte[] byteHash = null;
			using( SHA1 sha1 = new SHA1CryptoServiceProvider() )
			{
				sha1.Initialize();
				byteHash = sha1.ComputeHash( i_data );
			}
			return byteHash;
		}
		// SHA1ハッシュを作る
		public static Byte[] GenerateSHA1( String i_str )
		{
			// This uses the same UTF-16 encoding as the MD5 overload.
			return GenerateSHA1( new UnicodeEncoding().GetBytes( i_str ) );
		}
		
	}

	// Basic認証コンテキストクラス。
	public class MEAPSecCtxBasic : MEAPSecCtx
	{
		//Communication
		// Format for user ID input.
		private const String WLS_ID          = "<wls:ID>{0}</wls:ID>";
		// Format for password input.
		private const String WLS_PASSWORD    = "<wls:PASSWORD>{0}</wls:PASSWORD>";
		// Format for domain input.
		private const String WLS_DOMAIN      = "<wls:Domain>{0}</wls:Domain>";
		
		public MEAPSecCtxBasic()
		{
		}
		public MEAPSecCtxBasic( MEAPCredential i_mCred ) : base( i_mCred )
		{
		}
		public override MEAPSecCtxData Authenticate( MEAPSecCtxData i_data )
		{
			// i_data is ignored because one call yields the whole token. Each value is
			// XML-escaped, so a<b becomes a&lt;b. The concatenated fragment has no root element
			// and is sent as UTF-8 base64 text.
			MEAPSecCtxData outData  = new MEAPSecCtxData();
			
			StringBuilder strBasic = new StringBuilder();
			strBasic.Append( String.Format( WLS_ID, System.Security.SecurityElement.Escape( Credential.User ) ) );
			strBasic.Append( String.Format( WLS_PASSWORD, System.Security.SecurityElement.Escape( Credential.Password ) ));
			strBasic.Append( String.Format( WLS_DOMAIN, System.Security.SecurityElement.Escape( Credential.Domain ) ) );
			
			outData.AuthDataXml = createAuthDataElement( System.Text.Encoding.UTF8.GetBytes( strBasic.ToString()));
			
			return outData;
		}
	}
	// 部門ID認証コンテキストクラス。
	public class MEAPSecCtxDeptId : MEAPSecCtx
	{
		//Communication
		// Format for CPCAUserID input.
		private const String WLS_CPCAUserID           = "<wls:CPCAUserID>{0}</wls:CPCAUserID>";
		// Format for CPCAPassword input.
		private const String WLS_CPCAPassword         = "<wls:CPCAPassword>{0}</wls:CPCAPassword>";
		// Format for CPCAJobOwnew input.
		private const String WLS_CPCAJobOwnew         = "<wls:CPCAJobOwner>{0}</wls:CPCAJobOwner>";

		public MEAPSecCtxDeptId()
		{
		}
		public MEAPSecCtxDeptId( MEAPCredential i_mCred ) : base( i_mCred )
		{
		}
		public override MEAPSecCtxData Authenticate( MEAPSecCtxData i_data )
		{
			MEAPSecCtxData outData  = new MEAPSecCtxData();
			
			StringBuilder strDeptId = new StringBuilder();
			strDeptId.Append( String.Format( WLS_CPCAUserID, System.Security.SecurityElement.Escape( Credential.User ) ) );
			strDeptId.Append( String.Format( WLS_CPCAPassword, System.Security.SecurityElement.Escape( Credential.Password ) ));
			// XMLの特殊文字はここでエスケープする。
			DeptIdCredential deptIdCredential = ( Credential as DeptIdCredential );
			if( deptIdCredential.CPCAJobOwner != null )
			{
				strDeptId.Append( String.Format( WLS_CPCAJobOwnew, System.Security.SecurityElement.Escape( deptIdCredential.CPCAJobOwner ) ) );
			}
			
			outData.AuthDataXml = createAuthDataElement( System.Text.Encoding.UTF8.GetBytes( strDeptId.ToString()));
			
			return outData;
		}
	}


	// Basic2認証コンテキストクラス。
	public class MEAPSecCtxBasic2 : MEAPSecCtx
	{
		public MEAPSecCtxBasic2()
		{
		}
		public MEAPSecCtxBasic2( MEAPCredential i_mCred ) : base( i_mCred )
		{
		}
		public override MEAPSecCtxData Authenticate( MEAPSecCtxData i_data )
		{
			// Unlike Basic, the values become real child elements instead of base64 text, and
			// assigning InnerText escapes them. The parent element is created in a local document
			// and copied by the AuthDataXml setter.
			MEAPSecCtxData outData  = new MEAPSecCtxData();
			
			XmlDocument xmlDoc = new XmlDocument();
			XmlElement  basic2El     = xmlDoc.CreateElement( WSTrustElementNames.WLS_PREFIX,
			                                                 WSTrustElementNames.WLS_BASIC2_ELEMENT_KEY,
			                                                 WSTrustElementNames.WLS_NS );
			XmlElement  basic2IdEl = xmlDoc.CreateElement( WSTrustElementNames.WLS_PREFIX,
			                                               WSTrustElementNames.WLS_BASIC_ELEMENT_KEY_ID,
			                                               WSTrustElementNames.WLS_NS );
			basic2IdEl.InnerText = Credential.User;
			XmlElement basic2PwdEl = xmlDoc.CreateElement( WSTrustElementNames.WLS_PREFIX,
			                                               WSTrustElementNames.WLS_BASIC_ELEMENT_KEY_PASSWORD,
			                                               WSTrustElementNames.WLS_NS );
			basic2PwdEl.InnerText = Credential.Password;
			XmlElement basic2DomainEl = xmlDoc.CreateElement( WSTrustElementNames.WLS_PREFIX,
			                                                 WSTrustElementNames.WLS_BASIC_ELEMENT_KEY_DOMAIN,
			                                                 WSTrustElementNames.WLS_NS );
			basic2DomainEl.InnerText = Credential.Domain;

			basic2El.AppendChild( basic2IdEl );
			basic2El.AppendChild( basic2PwdEl );
			basic2El.AppendChild( basic2DomainEl );

			// createAuthDataElement is not used here; the element built above is itself the
			// payload.
			outData.AuthDataXml = basic2El;
			return outData;
		}
	}
}
