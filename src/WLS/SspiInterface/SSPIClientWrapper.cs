/*
 * Drives the client side of an NTLM handshake through the Windows SSPI functions in secur32, using
 * native buffers from the process heap. The three-argument constructor queries the NTLM package
 * for its maximum token size and acquires outbound credentials, throwing if either fails. Each
 * Authenticate call runs one InitializeSecurityContext step: the first sends no input and yields
 * the opening token, and after a non-error step the next call passes its bytes as the server's
 * reply against the stored context. Handles and a context flag persist in m_NtlmData between
 * calls, and FreeCredHndAndDeleteCtxtHndCall releases both handles at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.SspiInterface.ApiCode;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.SspiInterface
{
	public class SSPIClientWrapper
	{
		/// <summary>
		/// Only starts tracing: it neither queries the package nor acquires credentials, so SPI and
		/// m_NtlmData keep their zero defaults and FreeCredHndAndDeleteCtxtHndCall finds no handles
		/// to release.
		/// </summary>
		public SSPIClientWrapper()
		{
			//TraceStart
			SrvcTrace.TraceStart( typeof(SSPIClientWrapper), InfoXMLFilePath.INFOMATION_XML_FILE_NAME );
		}

		#region Members
		/// <summary>
		/// Package name given to both QuerySecurityPackageInfo and AcquireCredentialsHandle, so the
		/// token-size query and the credentials refer to the same package.
		/// </summary>
		static readonly string AUTHTYPE_NTLM = "NTLM";

		/// <summary>
		/// Passed as fCredentialUse, asking for credentials that this process uses to prove itself
		/// to a server.
		/// </summary>
		static readonly int SECPKG_CRED_OUTBOUND = 2;
		/// <summary>
		/// HeapAlloc flag that zero-fills each new block, so native buffers start without stale
		/// bytes.
		/// </summary>
		static readonly int HEAP_ZERO_MEMORY = 8;
		/// <summary>
		/// BufferType given to both the input and the output SecBuffer, marking each as an
		/// authentication token.
		/// </summary>
		static readonly int SECBUFFER_TOKEN = 2;
		/// <summary>
		/// Success status that the QuerySecurityPackageInfo, FreeContextBuffer and
		/// AcquireCredentialsHandle results are compared with.
		/// </summary>
		static readonly int RESULT_OK = 0;
		#endregion

		#region Structures
		// https://msdn.microsoft.com/en-us/library/windows/desktop/aa380502(v=VS.85).aspx
		private struct NtlmData
		{
			/// <summary>
			/// Credential handle written by AcquireCredentialsHandle; a pair with both halves
			/// nonzero counts as held and is released by FreeCredHndAndDeleteCtxtHndCall.
			/// </summary>
			public CredHandle m_credHandle;
			/// <summary>
			/// Context handle created by the first InitializeSecurityContext step and passed back
			/// in and received again by the next; the same both-halves-nonzero test decides whether
			/// it is deleted.
			/// </summary>
			public SecHandle m_secHandle;
			/// <summary>
			/// Expiry value that the credential and context calls write back through their last
			/// argument.
			/// </summary>
			public TimeStamp m_useBefore;
			/// <summary>
			/// False until a step returns a non-error status. While true, the next
			/// Authenticate sends its input as the server's challenge against m_secHandle.
			/// </summary>
			public bool m_haveContext;
			/// <summary>
			/// Sequential layout keeps the two pointer-sized halves in the order the native handle
			/// expects when passed by ref.
			/// </summary>
			[StructLayout(LayoutKind.Sequential)]
				public struct CredHandle
				{
					public IntPtr dwLower;
					public IntPtr dwUpper;
				}
			/// <summary>
			/// Same layout as CredHandle; a continuation step passes it by ref as both the existing
			/// and the new context.
			/// </summary>
			[StructLayout(LayoutKind.Sequential)]
				public struct SecHandle
				{
					public IntPtr dwLower;
					public IntPtr dwUpper;
				}
			/// <summary>
			/// Two 32-bit halves of the expiry value, in native order.
			/// </summary>
			[StructLayout(LayoutKind.Sequential)]
				public struct TimeStamp
				{
					public int LowPart;
					public int HighPart;
				}
		}

		/// <summary>
		/// Copied into unmanaged memory with StructureToPtr; the string fields hold UTF-16 buffers
		/// from StringToCoTaskMemUni and the length fields count characters, not bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct SEC_WINNT_AUTH_IDENTITY
		{
			public IntPtr User;
			public int UserLength;
			public IntPtr Domain;
			public int DomainLength;
			public IntPtr Password;
			public int PasswordLength;
			public int Flags;
		}

		/// <summary>
		/// cbBuffer is a capacity going in and, for the output buffer, the token's length once
		/// InitializeSecurityContext returns.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct SecBuffer
		{
			public int cbBuffer;
			public int BufferType;
			public IntPtr pvBuffer;
		}

		/// <summary>
		/// Describes a native array of cBuffers SecBuffer entries at pBuffers; here each descriptor
		/// holds exactly one entry, placed on the process heap.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct SecBufferDesc
		{
			//SECURITY_STATUS WINAPI InitializeSecurityContextW(... PSecBufferDesc pOutput...)のpOutput用構造体\cbの定義を参照 https://msdn.microsoft.com/ja-jp/library/cc235573.aspx
			public int ulVersion;
			//配列の要素数
			public int cBuffers;
			public IntPtr pBuffers;
		}

		/// <summary>
		/// Receives a by-value copy of the native package record; only the numeric fields are kept,
		/// since Name and Comment would point into the block that initNTLM frees.
		/// </summary>
		private struct SecPkgInfo
		{
			//スペック情報
			public int fCapabilities;
			//スペック情報
			public Int16 wVersion;
			//スペック情報
			public Int16 wRPCID;
			//スペック情報
			public int cbMaxToken;
			//スペック情報
			public IntPtr Name;
			//スペック情報
			public IntPtr Comment;
		}

		/// <summary>
		/// Filled by initNTLM; its cbMaxToken sets the output token capacity in each Authenticate
		/// step.
		/// </summary>
		private SecPkgInfo SPI;
		/// <summary>
		/// Handshake state that persists across Authenticate calls; it is passed by ref to the
		/// helpers so native calls write its handles in place.
		/// </summary>
		private NtlmData m_NtlmData;

		/** 以下のエラーは勝手 **/
		// 十分なメモリがないため、要求された操作を完了できなかったことを示します。 
		// The function failed due to lack of memory.
		const uint SEC_E_INSUFFICIENT_MEMORY = (uint)0x80090300;
		// 渡されたハンドルが無効であることを示します。 
		// The handle specified is invalid.
		const uint SEC_E_INVALID_HANDLE = (uint)0x80090301;
		// 要求された機能が、現在使用されているセキュリティ パッケージでサポートされていないことを示します。
		// The function code is not supported, or you are using a stub
		// DLL and real functionality is not yet available.
		const uint SEC_E_UNSUPPORTED_FUNCTION = (uint)0x80090302;
		// The specified target is unknown or unreachable
		const uint SEC_E_TARGET_UNKNOWN = (uint)0x80090303;
		// DLLが内部セキュリティを動作に失敗したことを示す
		// The Local Security Authority (LSA) cannot be contacted.
		const uint SEC_E_INTERNAL_ERROR = (uint)0X80090304;
		// 認証トークンが他の2つのセキュリティは2つのコンピュータ間で交換されたメッセージを識別するパッケージです。 
		//これらのコンピュータでは、互換性のないセキュリティ パッケージのバージョンを実行しています。
		// The token supplied to the function is invalid.
		const uint SEC_E_INVALID_TOKEN = (uint)0x80090308;
		// セキュリティ・パッケージが、完全なログオン プロセスまたは呼び出しプロセスのセキュリティ コンテキストを確立できなかったことを示す。
		// The logon attempt failed.
		const uint SEC_E_LOGON_DENIED = (uint)0x8009030C;
		// 認証済みのID用の有効な資格情報がないことを示す。 
		// No credentials are available in the security package.
		const uint SEC_E_NO_CREDENTIALS = (uint)0x8009030E;
		// 指定したターゲットをサーバーに認証するために使用できる認証サーバーがないことを示します。 
		// No authority could be contacted for authentication.
		const uint SEC_E_NO_AUTHENTICATING_AUTHORITY = (uint)0x80090311;
		// プリンシパル名を誤って混同し、通信していることを示します。
		const uint SEC_E_WRONG_PRINCIPAL = (uint)0x80090322;
		/** ここまで **/

		#region External Function
		//SECURITY_STATUS SEC_ENTRY QuerySecurityPackageInfo https://msdn.microsoft.com/ja-jp/library/cc236211.aspx
		//※利用不可能なセキュリティパッケージが指定された場合は、次の返却値が返却される。
		//SEC_E_SECPKG_NOT_FOUND
		[DllImport("secur32", EntryPoint = "QuerySecurityPackageInfoW", CharSet = CharSet.Unicode)]
		private static extern int QuerySecurityPackageInfo( string PackageName, out IntPtr pPackageInfo );

		//SECURITY_STATUS SEC_ENTRY FreeContextBuffer https://msdn.microsoft.com/ja-jp/library/cc235863.aspx
		//SEC_E_OK (+エラーなら任意のエラーコード。SEC_E_INVALID_TOKENとか。)
		[DllImport("secur32", EntryPoint = "FreeContextBuffer")]
		private static extern int FreeContextBuffer( IntPtr ByValpvContextBuffer );

		//SECURITY_STATUS SEC_ENTRY AcquireCredentialsHandle https://msdn.microsoft.com/ja-jp/library/cc236612.aspx
		//SEC_E_OK (+エラーなら任意のエラーコード)
		[DllImport("secur32", EntryPoint = "AcquireCredentialsHandleW", CharSet = CharSet.Unicode)]
		private static extern int AcquireCredentialsHandle( IntPtr pszPrincipal,
															string pszPackage,
															int fCredentialUse,
															IntPtr pvLogonId,
															IntPtr pAuthdata,
															IntPtr pGetKeyFn,
															IntPtr pvGetKeyArgument,
															ref NtlmData.CredHandle phCredential,
															ref NtlmData.TimeStamp ptsExpiry );

		//SECURITY_STATUS SEC_ENTRY InitializeSecurityContext https://msdn.microsoft.com/ja-jp/library/cc235573.aspx
		//	SEC_I_COMPLETE_AND_CONTINUE, //SEC_I_COMPLETE_NEEDED+SEC_I_CONTINUE_NEEDED
		//	SEC_I_COMPLETE_NEEDED, PAuthData
		//	SEC_I_CONTINUE_NEEDED, PAuthData
		//	SEC_E_OK, PAuthData, outbuff, outbufflenのポインタ
		[DllImport("secur32", EntryPoint = "InitializeSecurityContextW", CharSet = CharSet.Unicode)]
		private static extern int InitializeSecurityContext( ref NtlmData.CredHandle phCredential,
															ref NtlmData.SecHandle phContext,
															IntPtr pszTargetName,
															int fContextReq,
															int Reserved1,
															int TargetDataRep,
															ref SecBufferDesc pInput,
															int Reserved2,
															ref NtlmData.SecHandle phNewContext,
															ref SecBufferDesc pOutput,
															ref int pfContextAttr,
															ref NtlmData.TimeStamp ptsExpiry );
		//SECURITY_STATUS SEC_ENTRY InitializeSecurityContext https://msdn.microsoft.com/ja-jp/library/cc235573.aspx
		[DllImport("secur32", EntryPoint = "InitializeSecurityContextW", CharSet = CharSet.Unicode)]
		private static extern int InitializeSecurityContext2( ref NtlmData.CredHandle phCredential,
															IntPtr phContext,
															IntPtr pszTargetName,
															int fContextReq,
															int Reserved1,
															int TargetDataRep,
															IntPtr pInput,
															int Reserved2,
															ref NtlmData.SecHandle phNewContext,
															ref SecBufferDesc pOutput,
															ref int pfContextAttr,
															ref NtlmData.TimeStamp ptsExpiry );

		//SECURITY_STATUS SEC_ENTRY FreeCredentialsHandle https://msdn.microsoft.com/ja-jp/library/cc236723.aspx
		//SEC_E_OK (+エラーなら任意のエラーコード。SEC_E_INVALID_HANDLEとか。)
		[DllImport("secur32", EntryPoint = "FreeCredentialsHandle")]
		private static extern int FreeCredentialsHandle( ref NtlmData.CredHandle phContext );

		//SECURITY_STATUS SEC_ENTRY DeleteSecurityContext https://msdn.microsoft.com/ja-jp/library/cc236837.aspx
		//SEC_E_OK (+エラーなら任意のエラーコード。SEC_E_INVALID_HANDLEとか。)
		[DllImport("secur32", EntryPoint = "DeleteSecurityContext")]
		private static extern int DeleteSecurityContext( ref NtlmData.SecHandle phContext );

		//HANDLE WINAPI GetProcessHeap(void); https://msdn.microsoft.com/ja-jp/library/windows/desktop/aa366569(v=vs.85).aspx
		[DllImport("kernel32", EntryPoint = "GetProcessHeap")]
		private static extern IntPtr GetProcessHeap();

		//LPVOID WINAPI HeapAlloc(...SIZE_T dwBytes)で確保したメモリのサイズ。請求サイズ https://msdn.microsoft.com/ja-jp/library/windows/desktop/aa366597(v=vs.85).aspx
		[DllImport("kernel32", EntryPoint = "HeapAlloc")]
		private static extern IntPtr HeapAlloc( IntPtr hHeap, int dwFlags, int dwBytes );

		//BOOL WINAPI HeapFree(... _Frees_ptr_opt_ LPVOID lpMem) https://msdn.microsoft.com/ja-jp/library/windows/desktop/aa366701(v=vs.85).aspx
		[DllImport("kernel32", EntryPoint = "HeapFree")]
		private static extern IntPtr HeapFree( IntPtr hHeap, int dwFlags, IntPtr lpMem );

		//C++でいうメモリの中身のコピー
		[DllImport("kernel32", EntryPoint = "RtlMoveMemory")]
		private static extern void CopyMemory( out SecPkgInfo Destination, IntPtr Source, int Length );
		//C++でいうメモリの中身のコピー
		[DllImport("kernel32", EntryPoint = "RtlMoveMemory")]
		private static extern void CopyMemory( IntPtr Destination, ref SecBuffer Source, int Length );
		//C++でいうメモリの中身のコピー
		[DllImport("kernel32", EntryPoint = "RtlMoveMemory")]
		private static extern void CopyMemory( IntPtr Destination, byte[] Source, int Length );
		//C++でいうメモリの中身のコピー
		[DllImport("kernel32", EntryPoint = "RtlMoveMemory")]
		private static extern void CopyMemory( IntPtr Destination, IntPtr Source, int Length );

		#endregion

		/// <summary>
		/// securityStstusエラーコードテーブル
		/// </summary>
		private List< uint > SEC_E_TABLE
		{
			// A new list is built on every read. createClientProcNTLM treats these codes, and any
			// other status with the error bit set, as failure.
			get{
				return new List< uint >(){
					SEC_E_INSUFFICIENT_MEMORY,
					SEC_E_INVALID_HANDLE,
					SEC_E_UNSUPPORTED_FUNCTION,
					SEC_E_TARGET_UNKNOWN,
					SEC_E_INTERNAL_ERROR,
					SEC_E_INVALID_TOKEN,
					SEC_E_LOGON_DENIED,
					SEC_E_NO_CREDENTIALS,
					SEC_E_NO_AUTHENTICATING_AUTHORITY,
					SEC_E_WRONG_PRINCIPAL };
			}
		}
		#endregion

		#region Public method
		//! <summary>
		//コンストラクタ(認証初期化)
		//!			@param	[in] user
		//!			@param	[in] pwd
		//!			@param	[in] domain
		//</summary>
		//! <returns>
		//なし
		//</returns>

		public SSPIClientWrapper( string i_user, string i_pwd, string i_domain )
		{
			//TraceStart
			SrvcTrace.TraceStart( typeof(SSPIClientWrapper), InfoXMLFilePath.INFOMATION_XML_FILE_NAME );

			//前処理
			initNTLM();

			// initNTLM runs first so SPI.cbMaxToken is set before any Authenticate call, and a
			// failed package query throws before credentials are requested.
			bool result = createClientInitNTLMSession( i_user, i_pwd, i_domain, ref m_NtlmData );

			traceNtlmData( "SSPIClientWrapper()" );

			// A false result leaves the credential handle zeroed, so the exception leaves nothing
			// behind to release.
			if( result == false )
			{
				throw new SrvcBadValueException( ModuleErrId.SspiInterface,
						ApiCode.SSPIClientWrapper.Constructor,
						"AcquireCredentialsHandle Failed." );
			}
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, "AcquireCredentialsHandle Succeeded.", new object[0] );
		}

		public bool FreeCredHndAndDeleteCtxtHndCall()
		{
			// Stays 0 when neither handle is held, so a call with nothing to free returns true.
			int status = 0;
			// Credentials are freed before the context is deleted; each handle is released only
			// when both of its halves are nonzero.
			if(m_NtlmData.m_credHandle.dwLower != IntPtr.Zero &&
				m_NtlmData.m_credHandle.dwUpper != IntPtr.Zero)
			{
				status = FreeCredentialsHandle( ref m_NtlmData.m_credHandle );
				// Zeroing after the call makes a repeated call skip this handle.
				m_NtlmData.m_credHandle.dwLower = IntPtr.Zero;
				m_NtlmData.m_credHandle.dwUpper = IntPtr.Zero;
			}
			if(m_NtlmData.m_secHandle.dwLower != IntPtr.Zero &&
				m_NtlmData.m_secHandle.dwUpper != IntPtr.Zero)
			{
				// Overwrites any status from freeing the credentials, so the result reflects only
				// the last release call made.
				status = DeleteSecurityContext( ref m_NtlmData.m_secHandle );
				m_NtlmData.m_secHandle.dwLower = IntPtr.Zero;
				m_NtlmData.m_secHandle.dwUpper = IntPtr.Zero;
			}

			traceNtlmData( "FreeCredHndAndDeleteCtxtHndCall()" );

			return status == 0;
		}
		//! <summary>
		//!	認証処理
		//!			@param	[in]  i_inBuff  検証バッファ
		//</summary>
		//! <returns>
		//認証バッファ
		//</returns>
		public byte[] Authenticate( byte[] i_inBuff )
		{
			byte[] outBuff = null;

			// Native token buffer of 16384 bytes, matching the limit createClientProcNTLM checks
			// before copying into it; the finally block frees it.
			IntPtr pOutBuff = HeapAlloc( GetProcessHeap(), HEAP_ZERO_MEMORY, 16384 );
			if ( pOutBuff == IntPtr.Zero )
			{
				// Thrown before the try block, so a failed allocation needs no free.
				throw new SrvcBadValueException( ModuleErrId.SspiInterface,
						ApiCode.SSPIClientWrapper.Authenticate,
						"outBuff is null." );
			}
			try
			{
				//outBuffSizeの初期化
				int inBuffSize = 0;
				int outBuffSize = 0;
				// A null input counts as zero bytes; before any step has succeeded the input is
				// not read at all, so the first call can pass null.
				if(i_inBuff != null)
				{
					//inBuffSizeの初期化 inBuffとinBuffSizeは必ず組んで到達する。
					inBuffSize = i_inBuff.Length;
				}

				// Worked order: the first call, with no context, returns the opening token; after
				// a non-error step, the next call sends i_inBuff as the server's reply and returns
				// the response token.
				uint result = createClientProcNTLM( i_inBuff, inBuffSize, pOutBuff, ref outBuffSize, ref m_NtlmData );
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.DEBUG, string.Format( "#-----createClientProcNTLM()[{0}] outBuffLen[{1}]", result, outBuffSize ), new object[0] );

				traceNtlmData( "Authenticate()" );
				// outBuffSize stays 0 when the status is in SEC_E_TABLE or has the error bit set, so
				// such a failure surfaces here as an exception.
				if ( outBuffSize > 0 )
				{
					//マネージドに登録
					outBuff = new byte[outBuffSize];
					// Copies only the token length reported by the step, not the whole 16384-byte
					// block.
					Marshal.Copy( pOutBuff, outBuff, 0, outBuffSize );
				}
				else
				{
					// Also reached when a step succeeds but yields an empty token, since only a
					// positive length is returned to the caller.
					throw new SrvcBadValueException( ModuleErrId.SspiInterface,
						ApiCode.SSPIClientWrapper.Authenticate,
						"InitializeSecurityContext Failed." );
				}
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.DEBUG, "InitializeSecurityContext Succeeded.", new object[0] );
			}
			finally
			{
				// Runs on both the return and the exception paths, so the heap block is released
				// even when the step throws.
				if (pOutBuff != IntPtr.Zero )
				{
					HeapFree( GetProcessHeap(), 0, pOutBuff );
					pOutBuff = IntPtr.Zero;
				}
			}

			return outBuff;
		}
		#endregion

		#region Internal method
		/// <summary>
		/// Queries the NTLM package and keeps its numeric values in SPI; failure surfaces only as
		/// an exception, so the return value is always true.
		/// </summary>
		private bool initNTLM()
		{
			IntPtr pPackageInfo = IntPtr.Zero;
			try
			{
				SPI = new SecPkgInfo();

				// Either a nonzero status or a null info pointer counts as failure.
				if ( QuerySecurityPackageInfo( AUTHTYPE_NTLM, out pPackageInfo ) != RESULT_OK || pPackageInfo == IntPtr.Zero )
				{
					throw new SrvcUnmanageException( ModuleErrId.SspiInterface,
							ApiCode.SSPIClientWrapper.initNTLM,
							"QuerySecurityPackageInfo Failed." );
				}
				SecPkgInfo pSPI;
				// Copies the native record by value into a local before the finally block frees
				// that record.
				CopyMemory( out pSPI, pPackageInfo, Marshal.SizeOf(SPI) );
				SPI.cbMaxToken = pSPI.cbMaxToken;
				SPI.fCapabilities = pSPI.fCapabilities;
				SPI.wRPCID = pSPI.wRPCID;
				SPI.wVersion = pSPI.wVersion;
			}
			finally
			{
				// Frees the package info block on success and after the throw above alike; a
				// failed free is only traced as a warning.
				if ( pPackageInfo != IntPtr.Zero )
				{
					if ( FreeContextBuffer( pPackageInfo ) != RESULT_OK )
					{
						SrvcTrace.WriteLine( SrvcTrace.TraceLevel.WARNING, "FreeContextBuffer Failed.", new object[0] );
					}
					pPackageInfo = IntPtr.Zero;
				}
			}

			return true;
		}

		/// <summary>
		/// Builds an identity record from the arguments, acquires outbound NTLM credentials into
		/// ntlmData.m_credHandle and returns true only on a zero status; the native strings are
		/// freed in every case.
		/// </summary>
		private bool createClientInitNTLMSession( string user, string pwd, string domain, ref NtlmData ntlmData )
		{
			bool retResult = false;

			SEC_WINNT_AUTH_IDENTITY authdataWork = new SEC_WINNT_AUTH_IDENTITY();

			try
			{
				//authDataを設定
				if ( domain != null )
				{
					//パラメータのドメインから、ドメイン名を設定する、localのBufferにdomain(string)を展開しstringの文字数もstruct authdataに代入
					authdataWork.Domain = Marshal.StringToCoTaskMemUni( domain/*文字列*/ );
					authdataWork.DomainLength = domain.Length/*domainの長さを取得*/;
				}
				else
				{
					// A null argument becomes an empty native string with length 0, so every
					// pointer field is set.
					authdataWork.Domain = Marshal.StringToCoTaskMemUni( string.Empty );
					authdataWork.DomainLength = 0;
				}
				if ( authdataWork.Domain == IntPtr.Zero )
				{
					throw new SrvcBadValueException( ModuleErrId.SspiInterface,
							ApiCode.SSPIClientWrapper.createClientInitNTLMSession,
							"authData.Domain is null." );
				}
				if ( user != null )
				{
					//パラメータからIDを設定する、localのBufferにuser(msapcorlib_string)を展開しstringの文字数もstruct authdataに代入
					authdataWork.User = Marshal.StringToCoTaskMemUni( user );
					authdataWork.UserLength = user.Length;
				}
				else
				{
					authdataWork.User = Marshal.StringToCoTaskMemUni( string.Empty );
					authdataWork.UserLength = 0;
				}
				if ( authdataWork.User == IntPtr.Zero )
				{
					throw new SrvcBadValueException( ModuleErrId.SspiInterface,
							ApiCode.SSPIClientWrapper.createClientInitNTLMSession,
							"authData.User is null." );
				}
				if ( pwd != null )
				{
					//パラメータからpwdを設定する、localのBufferにpwd(string)を展開しstringの文字数もstruct authdataに代入
					authdataWork.Password = Marshal.StringToCoTaskMemUni( pwd );
					authdataWork.PasswordLength = pwd.Length;
				}
				else
				{
					authdataWork.Password = Marshal.StringToCoTaskMemUni( string.Empty );
					authdataWork.PasswordLength = 0;
				}
				if ( authdataWork.Password == IntPtr.Zero )
				{
					throw new SrvcBadValueException( ModuleErrId.SspiInterface,
							ApiCode.SSPIClientWrapper.createClientInitNTLMSession,
							"authData.Password is null." );
				}

				//認証方法に使うフラグを決める
				//Unicod● https://msdn.microsoft.com/ja-jp/library/windows/desktop/aa380131%28v=vs.85%29.aspx
				//● https://msdn.microsoft.com/en-us/library/windows/desktop/ms681019.aspx ストラクチャーのメモリレイアウトに設定できる。[フラグ]の記載に従う
				authdataWork.Flags = 0x00000002;


				// Starts nonzero so only the call's own zero result counts as success. With no
				// user name no identity record is passed, so any domain and password given are
				// ignored.
				int result = -1;
				//AcquireCredentialsHandle https://msdn.microsoft.com/ja-jp/library/cc236612.aspx
				if(authdataWork.UserLength == 0)
				{
					result = AcquireCredentialsHandle( IntPtr.Zero,
														AUTHTYPE_NTLM,
														SECPKG_CRED_OUTBOUND,
														IntPtr.Zero,							// pvLogonId
														IntPtr.Zero,							// pAuthdata
														IntPtr.Zero,							// pGetKeyFn
														IntPtr.Zero,							// pvGetKeyArgument
														ref ntlmData.m_credHandle,				// *pointer
														ref ntlmData.m_useBefore );				// *pointer
				}
				else
				{
					//AcquireCredentialsHandleの引数はポインタにしかならない。そのためストラクチャーからポインタを取得する。
					var authdataIptr = Marshal.AllocHGlobal(Marshal.SizeOf(authdataWork));
					// The native copy is freed right after the call; the strings it points to stay
					// valid because the outer finally block frees them later.
					try
					{
						// fDeleteOld is false because the freshly allocated block holds no earlier
						// structure to release.
						Marshal.StructureToPtr(authdataWork,authdataIptr,false);
						result = AcquireCredentialsHandle( IntPtr.Zero,
															AUTHTYPE_NTLM,
															SECPKG_CRED_OUTBOUND,
															IntPtr.Zero,							// pvLogonId
															authdataIptr,							// pAuthdata
															IntPtr.Zero,							// pGetKeyFn
															IntPtr.Zero,							// pvGetKeyArgument
															ref ntlmData.m_credHandle,				// *pointer
															ref ntlmData.m_useBefore );				// *pointer
					}
					finally
					{
						Marshal.FreeHGlobal(authdataIptr);
					}

				}
				// On failure both halves are zeroed so that FreeCredHndAndDeleteCtxtHndCall skips
				// this handle.
				if ( result == RESULT_OK )
				{
					retResult = true;
				}
				else
				{
					//m_crendHandleをnullに
					ntlmData.m_credHandle.dwLower = IntPtr.Zero;
					ntlmData.m_credHandle.dwUpper = IntPtr.Zero;
				}
			}
			finally
			{
				//後処理
				if ( authdataWork.Domain != IntPtr.Zero )
				{
					// Each native string is freed on success, on failed acquisition and after any
					// throw above.
					Marshal.FreeCoTaskMem( authdataWork.Domain );
					authdataWork.Domain = IntPtr.Zero;
				}
				if ( authdataWork.User != IntPtr.Zero )
				{
					Marshal.FreeCoTaskMem( authdataWork.User );
					authdataWork.User = IntPtr.Zero;
				}
				if ( authdataWork.Password != IntPtr.Zero )
				{
					Marshal.FreeCoTaskMem( authdataWork.Password );
					authdataWork.Password = IntPtr.Zero;
				}
			}

			return retResult;
		}

		/// <summary>
		/// Has an empty body, so each call to it only passes a label.
		/// </summary>
		private void traceNtlmData( string i_message )
		{
		}

		/// <summary>
		/// Runs one InitializeSecurityContext step. The token is copied into outBuff, which must
		/// hold 16384 bytes. outBuffSize is set only when the status is neither in SEC_E_TABLE nor an
		/// error. The return value is the raw status.
		/// </summary>
		private uint createClientProcNTLM( byte[] inBuff, int inBuffSize, IntPtr outBuff, ref int outBuffSize, ref NtlmData ntlmData )
		{
			// Overwritten by whichever InitializeSecurityContext call runs below.
			uint result = SEC_E_INTERNAL_ERROR;

			// All four structures start zeroed so the finally block can tell which native blocks
			// were actually allocated, even after an early throw.
			SecBufferDesc ibd = new SecBufferDesc();
			SecBuffer ib = new SecBuffer();
			SecBufferDesc obd = new SecBufferDesc();
			SecBuffer ob = new SecBuffer();
			try
			{
				int pfContextAttr = 0;

				//inbuffer初期化
				ibd.pBuffers = IntPtr.Zero;
				ib.pvBuffer = IntPtr.Zero;
				//outbuffer初期化
				obd.pBuffers = IntPtr.Zero;
				ob.pvBuffer = IntPtr.Zero;

				//outbufferのObj生成
				obd.ulVersion = 0;
				obd.cBuffers = 1;
				// One slot holds the single output SecBuffer; the descriptor points at this native
				// copy, not at the managed ob.
				obd.pBuffers = HeapAlloc( GetProcessHeap( )/*プロセスが生成したメモリを使用する。プロセスのヒープ*/, HEAP_ZERO_MEMORY/*新たに確保している領域はすべてゼロで埋める*/, Marshal.SizeOf( ob ) );
				// Each allocation failure throws; the finally block still frees whatever blocks
				// were obtained before it.
				if ( obd.pBuffers == IntPtr.Zero )
				{
					throw new SrvcBadValueException( ModuleErrId.SspiInterface,
						ApiCode.SSPIClientWrapper.createClientProcNTLM,
						"obd.pBuffers is null." );
				}

				//outputbufferのメモリ確保とセット
				ob.cbBuffer = SPI.cbMaxToken;
				ob.BufferType = SECBUFFER_TOKEN;
				ob.pvBuffer = HeapAlloc( GetProcessHeap(), HEAP_ZERO_MEMORY, SPI.cbMaxToken );
				if ( ob.pvBuffer == IntPtr.Zero )
				{
					throw new SrvcBadValueException( ModuleErrId.SspiInterface,
						ApiCode.SSPIClientWrapper.createClientProcNTLM,
						"ob.pvBuffer is null." );
				}
				// The struct is copied by value, so this must follow setting cbBuffer, BufferType
				// and pvBuffer; later changes to ob would not reach the native slot.
				CopyMemory( obd.pBuffers, ref ob, Marshal.SizeOf( ob ) );

				// Chooses the step: with a context from an earlier non-error step, the input token
				// is sent; otherwise a first step runs with no input and no existing context.
				if ( ntlmData.m_haveContext )
				{
					//inpuFTbufferのObj生成
					ibd.ulVersion = 0;
					ibd.cBuffers = 1;

					// The input descriptor is built only on this branch; on a first step ibd and
					// ib stay zeroed and the finally block skips them.
					ibd.pBuffers = HeapAlloc( GetProcessHeap(), HEAP_ZERO_MEMORY, Marshal.SizeOf( ib ) );
					if ( ibd.pBuffers == IntPtr.Zero )
					{
						throw new SrvcBadValueException( ModuleErrId.SspiInterface,
							ApiCode.SSPIClientWrapper.createClientProcNTLM,
							"ibd.pBuffers is null." );
					}

					//input bufferのメモリ確保とセット NTLMアルゴリズムをもちいて認証を行った出力結果であるinBuffの内容をバッファに展開する。
					ib.cbBuffer = inBuffSize;
					ib.BufferType = SECBUFFER_TOKEN;
					ib.pvBuffer = HeapAlloc( GetProcessHeap(), HEAP_ZERO_MEMORY, inBuffSize );
					if ( ib.pvBuffer == IntPtr.Zero )
					{
						throw new SrvcBadValueException( ModuleErrId.SspiInterface,
							ApiCode.SSPIClientWrapper.createClientProcNTLM,
							"ib.pvBuffer is null." );
					}
					CopyMemory( ib.pvBuffer, inBuff, inBuffSize );
					CopyMemory( ibd.pBuffers, ref ib, Marshal.SizeOf( ib ) );
					//認証シーケンスに存在する"Authenticate.The client sends an Authenticate message to the server. "を実行する。３段階ハンドシェイク
					//NTLMアルゴリズムのハンドシェイクを呼び出す https://msdn.microsoft.com/ja-jp/library/cc236634.aspx
					result = (uint)InitializeSecurityContext( ref ntlmData.m_credHandle,
															ref ntlmData.m_secHandle,
															IntPtr.Zero,									// pszTargetName
															0,												// fContextReq
															0,												// Reserved1
															0x00000010,										// TargetDataRep SECURITY_NATIVE_DREP https://msdn.microsoft.com/ja-jp/library/windows/desktop/aa374765%28v=vs.85%29.aspx
															ref ibd,										// *ptr[in]
															0,												// Reserved2
															ref ntlmData.m_secHandle,					
															ref obd,										// *ptr[in/out]
															ref pfContextAttr,								// pfContextAttr
															ref ntlmData.m_useBefore );						// ptsExpiry
					//1回しか来ない箇所のため、終了する際には初期化を行う
					ntlmData.m_haveContext = false;
				}
				else
				{
					//認証シーケンス"New Client Authentication: Authenticate.The client sends the Connect message without an Authorization token to the server."を実行する。
					result = (uint)InitializeSecurityContext2( ref ntlmData.m_credHandle,
																IntPtr.Zero,
																IntPtr.Zero,
																0,											// fContextReq
																0,											// Reserved1
																0x00000010,									// TargetDataRep SECURITY_NATIVE_DREP https://msdn.microsoft.com/ja-jp/library/windows/desktop/aa374765%28v=vs.85%29.aspx
																IntPtr.Zero,
																0,											// Reserved2
																ref ntlmData.m_secHandle,
																ref obd,									// *ptr[in/out]
																ref pfContextAttr,
																ref ntlmData.m_useBefore );
				}

				// A negative int status becomes a uint with bit 31 set; for example
				// SEC_E_INVALID_TOKEN, 0x80090308, fails both tests while 0 passes. A passing
				// status sets m_haveContext again, restoring the flag that a continuation step
				// clears.
				if ( SEC_E_TABLE.Contains(result) == false && (result & 0x80000000u) == 0 )
				{
					ntlmData.m_haveContext = true;

					//OutputBufferにある、NTLMアルゴリズムを使って認証を行った結果出力される値であるサイズを取得する
					var output = (SecBuffer)Marshal.PtrToStructure( obd.pBuffers, typeof( SecBuffer ) );
					// outBuffSize is set before the size check, but an oversize token still
					// throws, so Authenticate never uses that length.
					outBuffSize = output.cbBuffer;
					// Guards the copy below against overrunning the caller's 16384-byte block.
					if( output.cbBuffer > 16384 )
					{
						SrvcTrace.WriteLine( SrvcTrace.TraceLevel.WARNING, "The buffer is too short!! size = {0}.", new object[]{output.cbBuffer} );
						throw new SrvcBadValueException( ModuleErrId.SspiInterface,
							ApiCode.SSPIClientWrapper.createClientProcNTLM, "The buffer is too short!!" );
					}
					// Copies the token into the caller's buffer before the finally block frees the
					// output token buffer.
					CopyMemory( outBuff, output.pvBuffer, output.cbBuffer );
				}
				return result;
			}
			finally
			{
				//後処理
				if ( ob.pvBuffer != IntPtr.Zero )
				{
					// Each block is freed only if it was allocated, so a throw partway through
					// releases exactly what was obtained.
					HeapFree( GetProcessHeap(), 0, ob.pvBuffer );
					ob.pvBuffer = IntPtr.Zero;
				}
				if ( obd.pBuffers != IntPtr.Zero )
				{
					HeapFree( GetProcessHeap(), 0, obd.pBuffers );
					obd.pBuffers = IntPtr.Zero;
				}
				if ( ib.pvBuffer != IntPtr.Zero )
				{
					HeapFree( GetProcessHeap(), 0, ib.pvBuffer );
					ib.pvBuffer = IntPtr.Zero;
				}
				if ( ibd.pBuffers != IntPtr.Zero )
				{
					HeapFree( GetProcessHeap(), 0, ibd.pBuffers );
					ibd.pBuffers = IntPtr.Zero;
				}
			}
		}
		#endregion
	}
}
