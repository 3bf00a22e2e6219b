/*
 * Builds fixed uint codes for the classes of the device-target layer. Each holder class takes one
 * ClassId member and ORs it with a per-member offset, then casts the result to uint. Most offsets
 * are multiples of 0x100. The holders share no state and need no call order: callers only read
 * static fields such as DeviceTarget.ExecuteStartApp. Each holder has a private constructor and
 * only static readonly fields, so its values are set once, when the type is initialized. Because
 * the fields are readonly and not const, they cannot be used as switch case labels; matching
 * against them needs equality tests.
 */
using System.Windows.Forms;




namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode
{
    /// <summary>
    /// DeviceTarget
    /// </summary>
    /// <remarks>
    /// 特定装置
    /// </remarks>
    class DeviceTarget
    {
        /// <summary>
        /// The private constructor stops code outside the class from creating or subclassing
        /// DeviceTarget, so the class serves only as a holder for codes. Constract uses offset
        /// 0x000, so its code is the DeviceTarget ClassId value itself. The other offsets rise by
        /// 0x100, skipping 0x300, 0xf00 and 0x1000. ExecuteBackup then uses 0x1100, which is 0x1000
        /// | 0x100, so it is the only offset here that also sets bit 12.
        /// </summary>
        private DeviceTarget()
        {
        }

        /// <summary>
        /// DeviceTarget
        /// </summary>
        public static readonly uint  Constract                  = (uint)(ClassId.DeviceTarget | 0x000);

        /// <summary>
        /// ExecuteInstallApp
        /// </summary>
        public static readonly uint  ExecuteInstallApp          = (uint)(ClassId.DeviceTarget | 0x100);

        /// <summary>
        /// ExecuteGetAppInfo
        /// </summary>
        public static readonly uint  ExecuteGetAppInfo          = (uint)(ClassId.DeviceTarget | 0x200);

        /// <summary>
        /// ExecuteStartApp
        /// </summary>
        public static readonly uint  ExecuteStartApp            = (uint)(ClassId.DeviceTarget | 0x400);

        /// <summary>
        /// ExecuteStopApp
        /// </summary>
        public static readonly uint  ExecuteStopApp             = (uint)(ClassId.DeviceTarget | 0x500);

        /// <summary>
        /// ExecuteUninstallApp
        /// </summary>
        public static readonly uint  ExecuteUninstallApp        = (uint)(ClassId.DeviceTarget | 0x600);

        /// <summary>
        /// ExecuteUpdateLicense
        /// </summary>
        public static readonly uint  ExecuteUpdateLicense       = (uint)(ClassId.DeviceTarget | 0x700);

        /// <summary>
        /// DeviceProvisionalAuthentication
        /// </summary>
        public static readonly uint  DeviceProvisionalAuthentication
                                                                = (uint)(ClassId.DeviceTarget | 0x800);

        /// <summary>
        /// GetResult
        /// </summary>
        public static readonly uint  GetResult                  = (uint)(ClassId.DeviceTarget | 0x900);

        /// <summary>
        /// Terminate
        /// </summary>
        public static readonly uint  Terminate                  = (uint)(ClassId.DeviceTarget | 0xa00);

        /// <summary>
        /// Dispose
        /// </summary>
        public static readonly uint  Dispose                    = (uint)(ClassId.DeviceTarget | 0xb00);

        /// <summary>
        /// Shutdown
        /// </summary>
        public static readonly uint  Shutdown                   = (uint)(ClassId.DeviceTarget | 0xc00);
        
		/// <summary>
        /// ExecuteDistributeSetting
        /// </summary>
        public static readonly uint  ExecuteDistributeSetting   = (uint)(ClassId.DeviceTarget | 0xd00);

        /// <summary>
        /// ExecuteDeleteSetting
        /// </summary>
        public static readonly uint  ExecuteDeleteSetting       = (uint)(ClassId.DeviceTarget | 0xe00);

        /// <summary>
        /// ExecuteBackup
        /// </summary>
        public static readonly uint  ExecuteBackup              = (uint)(ClassId.DeviceTarget | 0x1100);

    }

    /// <summary>
    /// Target
    /// </summary>
    /// <remarks>
    /// 対象装置抽象クラス
    /// </remarks>
    class Target
    {
        /// <summary>
        /// Code holder with a private constructor and seven codes at offsets 0x000 to 0x600,
        /// stepping by 0x100 with no gaps. OR, not addition, joins the two parts, so members stay
        /// distinct only while the Target ClassId value has none of the bits 0x100, 0x200 or 0x400
        /// set. For example, if 0x100 were already set, AddCommand would equal Constract, and
        /// ShutDown (0x300) would equal GetNextCommand (0x200).
        /// </summary>
        private Target()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract              = (uint)(ClassId.Target | 0x000);

        /// <summary>
        /// AddCommand
        /// </summary>
        public static readonly uint  AddCommand             = (uint)(ClassId.Target | 0x100);

        /// <summary>
        /// GetNextCommand
        /// </summary>
        public static readonly uint  GetNextCommand         = (uint)(ClassId.Target | 0x200);

        /// <summary>
        /// ShutDown
        /// </summary>
        public static readonly uint  ShutDown               = (uint)(ClassId.Target | 0x300);

        /// <summary>
        /// SetReqCanExec
        /// </summary>
        public static readonly uint  SetReqCanExec          = (uint)(ClassId.Target | 0x400);

        /// <summary>
        /// EndCommand
        /// </summary>
        public static readonly uint  EndCommand             = (uint)(ClassId.Target | 0x500);

        /// <summary>
        /// GetWaitTerminateCommand
        /// </summary>
        public static readonly uint  GetWaitTerminateCommand
                                                            = (uint)(ClassId.Target | 0x600);
    }

    /// <summary>
    /// TargetManager
    /// </summary>
    /// <remarks>
    /// 実行対象装置管理クラス
    /// </remarks>
    class TargetManager
    {
        /// <summary>
        /// Code holder for TargetManager with five codes at offsets 0x000, 0x200, 0x500, 0x600 and
        /// 0x700; 0x100, 0x300 and 0x400 are unused. Its Shutdown differs in casing from ShutDown
        /// in Target. Because each is read through its own class name, the two never collide, but
        /// the spelling must match the class being used.
        /// </summary>
        private TargetManager()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract              = (uint)(ClassId.TargetManager | 0x000);

        /// <summary>
        /// Shutdown
        /// </summary>
        public static readonly uint  Shutdown               = (uint)(ClassId.TargetManager | 0x200);

        /// <summary>
        /// GetTarget
        /// </summary>
        public static readonly uint  GetTarget              = (uint)(ClassId.TargetManager | 0x500);

        /// <summary>
        /// ToCommandQueue
        /// </summary>
        public static readonly uint  ToCommandQueue         = (uint)(ClassId.TargetManager | 0x600);

        /// <summary>
        /// EndTargetCommandCb
        /// </summary>
        public static readonly uint  EndTargetCommandCb     = (uint)(ClassId.TargetManager | 0x700);
    }

    /// <summary>
    /// SmsAuthenticate
    /// </summary>
    /// <remarks>
    /// SMS認証サブコマンド処理
    /// </remarks>
    class SmsAuthenticate
    {
        /// <summary>
        /// Code holder with two codes. Unlike DeviceTarget, Target and TargetManager, numbering
        /// here starts at 0x100 for Constract, so neither code equals the bare SmsAuthenticate
        /// ClassId value unless that value already has bit 0x100 set.
        /// </summary>
        private SmsAuthenticate()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract  = (uint)(ClassId.SmsAuthenticate | 0x100);

        /// <summary>
        /// Execute
        /// </summary>
        public static readonly uint  Execute    = (uint)(ClassId.SmsAuthenticate | 0x200);

    }

    /// <summary>
    /// GetApplicationInfo
    /// </summary>
    /// <remarks>
    /// アプリケーション情報取得サブコマンド処理
    /// </remarks>
    class GetApplicationInfo
    {
        /// <summary>
        /// Code holder with three codes at 0x100, 0x200 and 0x300. The field getDeviceType starts
        /// with a lower-case letter, and callers must use that exact spelling. Its offset 0x300 is
        /// 0x100 | 0x200, so it covers the bits of both other offsets.
        /// </summary>
        private GetApplicationInfo()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract      = (uint)(ClassId.GetApplicationInfo | 0x100);

        /// <summary>
        /// Execute
        /// </summary>
        public static readonly uint  Execute        = (uint)(ClassId.GetApplicationInfo | 0x200);

        /// <summary>
        /// getDeviceType
        /// </summary>
        public static readonly uint  getDeviceType  = (uint)(ClassId.GetApplicationInfo | 0x300);

    }

    /// <summary>
    /// InstallApplication
    /// </summary>
    /// <remarks>
    /// アプリ導入サブコマンド処理
    /// </remarks>
    class InstallApplication
    {
        /// <summary>
        /// Holds the three-code layout shared by the application install, start, stop and uninstall
        /// holders: Constract 0x100, Execute 0x200, statusMatching 0x300. For instance, Execute
        /// here is the InstallApplication ClassId value OR 0x200. The equal offsets mean codes from
        /// these classes differ only through their ClassId part.
        /// </summary>
        private InstallApplication()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract          = (uint)(ClassId.InstallApplication | 0x100);

        /// <summary>
        /// Execute
        /// </summary>
        public static readonly uint  Execute            = (uint)(ClassId.InstallApplication | 0x200);

        /// <summary>
        /// statusMatching
        /// </summary>
        public static readonly uint  statusMatching     = (uint)(ClassId.InstallApplication | 0x300);

    }

    /// <summary>
    /// InstallTLSApplication
    /// </summary>
    /// <remarks>
    /// TLSアプリ導入サブコマンド処理
    /// </remarks>
    class InstallTLSApplication
    {
        /// <summary>
        /// Uses the same offsets as InstallApplication, so Execute in both classes is its ClassId
        /// value OR 0x200. Telling the two apart therefore rests entirely on InstallTLSApplication
        /// and InstallApplication having different ClassId values in the bits above the offsets.
        /// </summary>
        private InstallTLSApplication()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract          = (uint)(ClassId.InstallTLSApplication | 0x100);

        /// <summary>
        /// Execute
        /// </summary>
        public static readonly uint  Execute            = (uint)(ClassId.InstallTLSApplication | 0x200);

        /// <summary>
        /// statusMatching
        /// </summary>
        public static readonly uint  statusMatching     = (uint)(ClassId.InstallTLSApplication | 0x300);

    }
    /// <summary>
    /// InstallNativeLicense
    /// </summary>
    /// <remarks>
    /// ネイティブアプリライセンスコマンド
    /// </remarks>
    class InstallNativeLicense
    {
        /// <summary>
        /// Code holder with Constract, Execute and statusMatching at 0x100, 0x200 and 0x300, the
        /// same layout as the application install holders, on the InstallNativeLicense ClassId
        /// value.
        /// </summary>
        private InstallNativeLicense()
        {
        }

        /// <summary>Constract</summary>
        public static readonly uint Constract = (uint)(ClassId.InstallNativeLicense | 0x100);

        /// <summary>Execute</summary>
        public static readonly uint Execute = (uint)(ClassId.InstallNativeLicense | 0x200);

        /// <summary>statusMatching</summary>
        public static readonly uint statusMatching = (uint)(ClassId.InstallNativeLicense | 0x300);
    }
    /// <summary>
    /// InstallNativeLicensePackage
    /// </summary>
    /// <remarks>
    /// ネイティブアプリライセンスPKコマンド
    /// </remarks>
    class InstallNativeLicensePackage
    {
        /// <summary>
        /// Code holder with the same three offsets (0x100, 0x200, 0x300) as InstallNativeLicense.
        /// Only the InstallNativeLicensePackage ClassId value separates its codes from that
        /// class's.
        /// </summary>
        private InstallNativeLicensePackage()
        {
        }

        /// <summary>Constract</summary>
        public static readonly uint Constract = (uint)(ClassId.InstallNativeLicensePackage | 0x100);

        /// <summary>Execute</summary>
        public static readonly uint Execute = (uint)(ClassId.InstallNativeLicensePackage | 0x200);

        /// <summary>statusMatching</summary>
        public static readonly uint statusMatching = (uint)(ClassId.InstallNativeLicensePackage | 0x300);

    }
    /// <summary>
    /// InstallTLSNativeLicensePackage
    /// </summary>
    /// <remarks>
    /// TLSネイティブアプリライセンスPKコマンド
    /// </remarks>
    class InstallTLSNativeLicensePackage
    {
        /// <summary>
        /// Code holder with the same three offsets again, on the InstallTLSNativeLicensePackage
        /// ClassId value. For example, its statusMatching is that value OR 0x300.
        /// </summary>
        private InstallTLSNativeLicensePackage()
        {
        }

        /// <summary>Constract</summary>
        public static readonly uint Constract = (uint)(ClassId.InstallTLSNativeLicensePackage | 0x100);

        /// <summary>Execute</summary>
        public static readonly uint Execute = (uint)(ClassId.InstallTLSNativeLicensePackage | 0x200);

        /// <summary>statusMatching</summary>
        public static readonly uint statusMatching = (uint)(ClassId.InstallTLSNativeLicensePackage | 0x300);

    }
    /// <summary>
    /// StartApplication
    /// </summary>
    /// <remarks>
    /// アプリ起動サブコマンド処理
    /// </remarks>
    class StartApplication
    {
        /// <summary>
        /// Code holder with the shared three-code layout: Constract 0x100, Execute 0x200,
        /// statusMatching 0x300, each ORed into the StartApplication ClassId value.
        /// </summary>
        private StartApplication()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract          = (uint)(ClassId.StartApplication | 0x100);

        /// <summary>
        /// Execute
        /// </summary>
        public static readonly uint  Execute            = (uint)(ClassId.StartApplication | 0x200);

        /// <summary>
        /// statusMatching
        /// </summary>
        public static readonly uint  statusMatching     = (uint)(ClassId.StartApplication | 0x300);

    }

    /// <summary>
    /// StopApplication
    /// </summary>
    /// <remarks>
    /// アプリ停止サブコマンド処理
    /// </remarks>
    class StopApplication
    {
        /// <summary>
        /// Code holder with the shared three-code layout on the StopApplication ClassId value. Its
        /// codes line up offset for offset with StartApplication's.
        /// </summary>
        private StopApplication()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract          = (uint)(ClassId.StopApplication | 0x100);

        /// <summary>
        /// Execute
        /// </summary>
        public static readonly uint  Execute            = (uint)(ClassId.StopApplication | 0x200);

        /// <summary>
        /// statusMatching
        /// </summary>
        public static readonly uint  statusMatching     = (uint)(ClassId.StopApplication | 0x300);

    }
    /// <summary>
    /// SubCommandBase
    /// </summary>
    /// <remarks>
    /// サブ処理リスト
    /// </remarks>
    class SubCommandBase
    {
        /// <summary>
        /// Code holder with only two codes: Constract at 0x100 and SetTerminate at 0x800. Offset
        /// 0x800 is a single bit well above 0x100, so the two offsets share no bits, and no value
        /// between them is used.
        /// </summary>
        private SubCommandBase()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract      = (uint)(ClassId.SubCommandBase | 0x100);

        /// <summary>
        /// SetTerminate
        /// </summary>
        public static readonly uint  SetTerminate   = (uint)(ClassId.SubCommandBase | 0x800);

    }

    /// <summary>
    /// UnInstallApplication
    /// </summary>
    /// <remarks>
    /// アプリ削除サブコマンド処理
    /// </remarks>
    class UnInstallApplication
    {
        private UnInstallApplication()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract          = (uint)(ClassId.UnInstallApplication | 0x100);

        /// <summary>
        /// Execute
        /// </summary>
        public static readonly uint  Execute            = (uint)(ClassId.UnInstallApplication | 0x200);

        /// <summary>
        /// statusMatching
        /// </summary>
        public static readonly uint  statusMatching     = (uint)(ClassId.UnInstallApplication | 0x300);

    }

    /// <summary>
    /// UpdateLicense
    /// </summary>
    /// <remarks>
    /// ライセンス更新サブコマンド処理
    /// </remarks>
    class UpdateLicense
    {
        /// <summary>
        /// Code holder with two codes, Constract 0x100 and Execute 0x200. Unlike the install,
        /// start, stop and uninstall holders, it has no statusMatching at 0x300.
        /// </summary>
        private UpdateLicense()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract      = (uint)(ClassId.UpdateLicense | 0x100);

        /// <summary>
        /// Execute
        /// </summary>
        public static readonly uint  Execute        = (uint)(ClassId.UpdateLicense | 0x200);

    }

    /// <summary>
    /// CommandDeviceAuthSms
    /// </summary>
    /// <remarks>
    /// 装置認証SMS方式のサブ処理群
    /// </remarks>
    class CommandDeviceAuthSms
    {
        /// <summary>
        /// Code holder with three codes: Constract 0x100, Execute 0x200, CreateSubCommand 0x300.
        /// CommandDeviceAuthWLS uses the same names in the opposite order, so the same name can
        /// carry a different offset in each class.
        /// </summary>
        private CommandDeviceAuthSms()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract              = (uint)(ClassId.CommandDeviceAuthSms | 0x100);

        /// <summary>
        /// Execute
        /// </summary>
        public static readonly uint  Execute                = (uint)(ClassId.CommandDeviceAuthSms | 0x200);

        /// <summary>
        /// CreateSubCommand
        /// </summary>
        public static readonly uint  CreateSubCommand       = (uint)(ClassId.CommandDeviceAuthSms | 0x300);

    }

    /// <summary>
    /// CommandGetAppInfo
    /// </summary>
    /// <remarks>
    /// アプリケーション情報取得コマンド
    /// </remarks>
    class CommandGetAppInfo
    {
        /// <summary>
        /// Code holder with the same order as CommandDeviceAuthSms: Constract 0x100, Execute 0x200,
        /// CreateSubCommand 0x300, on the CommandGetAppInfo ClassId value.
        /// </summary>
        private CommandGetAppInfo()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract          = (uint)(ClassId.CommandGetAppInfo | 0x100);

        /// <summary>
        /// Execute
        /// </summary>
        public static readonly uint  Execute            = (uint)(ClassId.CommandGetAppInfo | 0x200);

        /// <summary>
        /// CreateSubCommand
        /// </summary>
        public static readonly uint  CreateSubCommand   = (uint)(ClassId.CommandGetAppInfo | 0x300);

    }

    /// <summary>
    /// CommandInstallApp
    /// </summary>
    /// <remarks>
    /// アプリインストールコマンド
    /// </remarks>
    class CommandInstallApp
    {
        /// <summary>
        /// Code holder with four codes. It adds appStatusMatching at 0x400, a bit of its own, after
        /// Constract 0x100, Execute 0x200 and CreateSubCommand 0x300. The same four-offset layout
        /// repeats in the start, stop, uninstall and license-update command holders.
        /// </summary>
        private CommandInstallApp()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract              = (uint)(ClassId.CommandInstallApp | 0x100);

        /// <summary>
        /// Execute
        /// </summary>
        public static readonly uint  Execute                = (uint)(ClassId.CommandInstallApp | 0x200);

        /// <summary>
        /// CreateSubCommand
        /// </summary>
        public static readonly uint  CreateSubCommand       = (uint)(ClassId.CommandInstallApp | 0x300);

        /// <summary>
        /// appStatusMatching
        /// </summary>
        public static readonly uint  appStatusMatching      = (uint)(ClassId.CommandInstallApp | 0x400);

    }

    /// <summary>
    /// CommandStartApp
    /// </summary>
    /// <remarks>
    /// アプリ起動コマンド
    /// </remarks>
    class CommandStartApp
    {
        /// <summary>
        /// Code holder with the four-offset layout: Constract 0x100, Execute 0x200,
        /// CreateSubCommand 0x300, appStatusMatching 0x400, on the CommandStartApp ClassId value.
        /// </summary>
        private CommandStartApp()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract          = (uint)(ClassId.CommandStartApp | 0x100);

        /// <summary>
        /// Execute
        /// </summary>
        public static readonly uint  Execute            = (uint)(ClassId.CommandStartApp | 0x200);

        /// <summary>
        /// CreateSubCommand
        /// </summary>
        public static readonly uint  CreateSubCommand   = (uint)(ClassId.CommandStartApp | 0x300);

        /// <summary>
        /// appStatusMatching
        /// </summary>
        public static readonly uint  appStatusMatching  = (uint)(ClassId.CommandStartApp | 0x400);

    }

    /// <summary>
    /// CommandStopApp
    /// </summary>
    /// <remarks>
    /// アプリケーション停止コマンド
    /// </remarks>
    class CommandStopApp
    {
        /// <summary>
        /// Code holder with the four-offset layout on the CommandStopApp ClassId value. For
        /// example, its appStatusMatching is that value OR 0x400.
        /// </summary>
        private CommandStopApp()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract          = (uint)(ClassId.CommandStopApp | 0x100);

        /// <summary>
        /// Execute
        /// </summary>
        public static readonly uint  Execute            = (uint)(ClassId.CommandStopApp | 0x200);

        /// <summary>
        /// CreateSubCommand
        /// </summary>
        public static readonly uint  CreateSubCommand   = (uint)(ClassId.CommandStopApp | 0x300);

        /// <summary>
        /// appStatusMatching
        /// </summary>
        public static readonly uint  appStatusMatching  = (uint)(ClassId.CommandStopApp | 0x400);

    }

    /// <summary>
    /// CommandUninstallApp
    /// </summary>
    /// <remarks>
    /// アプリアンインストールコマンド
    /// </remarks>
    class CommandUninstallApp
    {
        /// <summary>
        /// Code holder with the four-offset layout on the CommandUninstallApp ClassId value. Its
        /// offsets match CommandInstallApp's one for one.
        /// </summary>
        private CommandUninstallApp()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract          = (uint)(ClassId.CommandUninstallApp | 0x100);

        /// <summary>
        /// Execute
        /// </summary>
        public static readonly uint  Execute            = (uint)(ClassId.CommandUninstallApp | 0x200);

        /// <summary>
        /// CreateSubCommand
        /// </summary>
        public static readonly uint  CreateSubCommand   = (uint)(ClassId.CommandUninstallApp | 0x300);

        /// <summary>
        /// appStatusMatching
        /// </summary>
        public static readonly uint  appStatusMatching  = (uint)(ClassId.CommandUninstallApp | 0x400);

    }

    /// <summary>
    /// CommandUpdateLicense
    /// </summary>
    /// <remarks>
    /// ライセンス更新コマンド
    /// </remarks>
    class CommandUpdateLicense
    {
        /// <summary>
        /// Code holder with the four-offset layout on the CommandUpdateLicense ClassId value.
        /// Unlike UpdateLicense, it also carries CreateSubCommand and appStatusMatching.
        /// </summary>
        private CommandUpdateLicense()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract          = (uint)(ClassId.CommandUpdateLicense | 0x100);

        /// <summary>
        /// Execute
        /// </summary>
        public static readonly uint  Execute            = (uint)(ClassId.CommandUpdateLicense | 0x200);

        /// <summary>
        /// CreateSubCommand
        /// </summary>
        public static readonly uint  CreateSubCommand   = (uint)(ClassId.CommandUpdateLicense | 0x300);

        /// <summary>
        /// appStatusMatching
        /// </summary>
        public static readonly uint  appStatusMatching  = (uint)(ClassId.CommandUpdateLicense | 0x400);

    }

    /// <summary>
    /// DISSubCommandBase
    /// </summary>
    /// <remarks>
    /// DIS関連のサブ処理定義
    /// </remarks>
    class DISSubCommandBase
    {
        /// <summary>
        /// Code holder with offsets 0x100, 0x200, 0x300, 0x500, 0x700 and 0x320. The last is not a
        /// multiple of 0x100: 0x320 is 0x300 | 0x020, so the GetFileTlsDownloadURL code equals the
        /// InitResult code with bit 0x20 added. The field is declared last, though its value falls
        /// between InitResult and GetFileDownloadURL. GetCredentials here is plural.
        /// </summary>
        private DISSubCommandBase()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint  Constract          = (uint)(ClassId.DISSubCommandBase | 0x100);

        /// <summary>
        /// GetCredentials
        /// </summary>
        public static readonly uint  GetCredentials     = (uint)(ClassId.DISSubCommandBase | 0x200);

        /// <summary>
        /// InitResult
        /// </summary>
        public static readonly uint  InitResult         = (uint)(ClassId.DISSubCommandBase | 0x300);

        /// <summary>
        /// GetFileDownloadURL
        /// </summary>
        public static readonly uint  GetFileDownloadURL = (uint)(ClassId.DISSubCommandBase | 0x500);

        /// <summary>
        /// getSoapFaultKind
        /// </summary>
        public static readonly uint  getSoapFaultKind   = (uint)(ClassId.DISSubCommandBase | 0x700);

        /// <summary>
        /// GetFileTlsDownloadURL
        /// </summary>
        public static readonly uint  GetFileTlsDownloadURL = (uint)(ClassId.DISSubCommandBase | 0x320);

    }

    /// <summary>
    /// CommandDeviceAuthWLS
    /// </summary>
    /// <remarks>
    /// 装置認証WLS方式のサブ処理群
    /// </remarks>
    class CommandDeviceAuthWLS
    {
        /// <summary>
        /// Code holder whose CreateSubCommand is 0x200 and Execute is 0x300, the reverse of
        /// CommandDeviceAuthSms. A code with offset 0x300 therefore means Execute in this class but
        /// CreateSubCommand in that one.
        /// </summary>
        private CommandDeviceAuthWLS()
        {
        }

        /// <summary>Constract</summary>
        public static readonly uint Constract = (uint)(ClassId.CommandDeviceAuthWLS | 0x100);

        /// <summary>CreateSubCommand</summary>
        public static readonly uint CreateSubCommand = (uint)(ClassId.CommandDeviceAuthWLS | 0x200);

        /// <summary>Execute</summary>
        public static readonly uint Execute = (uint)(ClassId.CommandDeviceAuthWLS | 0x300);


    }

    /// <summary>
    /// WLSAuthenticate
    /// </summary>
    /// <remarks>
    /// WLS認証サブコマンド処理
    /// </remarks>
    class WLSAuthenticate
    {
        /// <summary>
        /// Code holder with two codes: Constract 0x100 and CollectSubCommandResult 0x200, on the
        /// WLSAuthenticate ClassId value.
        /// </summary>
        private WLSAuthenticate()
        {
        }

        /// <summary>Constract</summary>
        public static readonly uint Constract = (uint)(ClassId.WLSAuthenticate | 0x100);

        /// <summary>CollectSubCommandResult</summary>
        public static readonly uint CollectSubCommandResult = (uint)(ClassId.WLSAuthenticate | 0x200);
    }

    /// <summary>
    /// EagleSubCommandBase
    /// </summary>
    /// <remarks>
    /// Eagle関連のサブ処理定義
    /// </remarks>
    class EagleSubCommandBase
    {
        /// <summary>
        /// Code holder with a single code, Constract at 0x100, on the EagleSubCommandBase ClassId
        /// value.
        /// </summary>
        private EagleSubCommandBase()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint Constract = (uint)(ClassId.EagleSubCommandBase | 0x100);
    }

    /// <summary>
    /// CommandDistributeSetting
    /// </summary>
    /// <remarks>
    /// 設定情報配付クラス
    /// </remarks>
    class CommandDistributeSetting
    {
        /// <summary>
        /// Code holder with codes at 0x100, 0x200, 0x300, 0x500 and 0x600; 0x400 is skipped. The
        /// summary tag reads CheckExecutableTarget, but the field is spelled checkExecutableTarget,
        /// and only the field's spelling compiles.
        /// </summary>
        private CommandDistributeSetting()
        {
        }

        /// <summary>Constract</summary>
        public static readonly uint Constract = (uint)(ClassId.CommandDistributeSetting | 0x100);

        /// <summary>CreateSubCommand</summary>
        public static readonly uint CreateSubCommand = (uint)(ClassId.CommandDistributeSetting | 0x200);

        /// <summary>Execute</summary>
        public static readonly uint Execute = (uint)(ClassId.CommandDistributeSetting | 0x300);

        /// <summary>CollectSubCommandResult</summary>
        public static readonly uint CollectSubCommandResult = (uint)(ClassId.CommandDistributeSetting | 0x500);

        /// <summary>CheckExecutableTarget</summary>
        public static readonly uint checkExecutableTarget = (uint)(ClassId.CommandDistributeSetting | 0x600);
    }

    /// <summary>
    /// ImportPreference
    /// </summary>
    /// <remarks>
    /// 設定情報配付クラス内からインスタンス化される環境設定書込みクラス
    /// </remarks>
    class ImportPreference
    {
        /// <summary>
        /// Code holder with Constract at 0x100 and Execute at 0x300; 0x200 is left unused. The same
        /// gap appears in ErasePreference, ImportConfiguration and EraseConfiguration.
        /// </summary>
        private ImportPreference()
        {
        }

        /// <summary>Constract</summary>
        public static readonly uint Constract = (uint)(ClassId.ImportPreference | 0x100);

        /// <summary>Execute</summary>
        public static readonly uint Execute = (uint)(ClassId.ImportPreference | 0x300);
    }

    /// <summary>
    /// CommandDeleteSetting
    /// </summary>
    /// <remarks>
    /// 設定情報削除クラス
    /// </remarks>
    class CommandDeleteSetting
    {
        /// <summary>
        /// Code holder with the same five offsets and names as CommandDistributeSetting, including
        /// the lower-case checkExecutableTarget at 0x600. Only the CommandDeleteSetting ClassId
        /// value tells its codes apart from that class's.
        /// </summary>
        private CommandDeleteSetting()
        {
        }

        /// <summary>Constract</summary>
        public static readonly uint Constract = (uint)(ClassId.CommandDeleteSetting | 0x100);

        /// <summary>CreateSubCommand</summary>
        public static readonly uint CreateSubCommand = (uint)(ClassId.CommandDeleteSetting | 0x200);

        /// <summary>Execute</summary>
        public static readonly uint Execute = (uint)(ClassId.CommandDeleteSetting | 0x300);

        /// <summary>CollectSubCommandResult</summary>
        public static readonly uint CollectSubCommandResult = (uint)(ClassId.CommandDeleteSetting | 0x500);

        /// <summary>checkExecutableTarget</summary>
        public static readonly uint checkExecutableTarget = (uint)(ClassId.CommandDeleteSetting | 0x600);
    }

    /// <summary>
    /// ErasePreference
    /// </summary>
    /// <remarks>
    /// アプリケーション設定情報・ライセンス削除クラス
    /// </remarks>
    class ErasePreference
    {
        /// <summary>
        /// Code holder with Constract 0x100 and Execute 0x300, the pattern of ImportPreference, on
        /// the ErasePreference ClassId value.
        /// </summary>
        private ErasePreference()
        {
        }

        /// <summary>Constract</summary>
        public static readonly uint Constract = (uint)(ClassId.ErasePreference | 0x100);

        /// <summary>Execute</summary>
        public static readonly uint Execute = (uint)(ClassId.ErasePreference | 0x300);
    }

    /// <summary>
    /// ImportConfiguration
    /// </summary>
    /// <remarks>
    /// アプリケーション設定情報インポートクラス
    /// </remarks>
    class ImportConfiguration
    {
        /// <summary>
        /// Code holder with Constract 0x100 and Execute 0x300, with 0x200 unused, on the
        /// ImportConfiguration ClassId value.
        /// </summary>
        private ImportConfiguration()
        {
        }

        /// <summary>Constract</summary>
        public static readonly uint Constract = (uint)(ClassId.ImportConfiguration | 0x100);

        /// <summary>Execute</summary>
        public static readonly uint Execute = (uint)(ClassId.ImportConfiguration | 0x300);
    }

    /// <summary>
    /// EraseConfiguration
    /// </summary>
    /// <remarks>
    /// アプリケーション設定情報削除クラス
    /// </remarks>
    class EraseConfiguration
    {
        /// <summary>
        /// Code holder with Constract 0x100 and Execute 0x300 on the EraseConfiguration ClassId
        /// value.
        /// </summary>
        private EraseConfiguration()
        {
        }

        /// <summary>Constract</summary>
        public static readonly uint Constract = (uint)(ClassId.EraseConfiguration | 0x100);

        /// <summary>Execute</summary>
        public static readonly uint Execute = (uint)(ClassId.EraseConfiguration | 0x300);
    }

    /// <summary>
    /// ImportLEA
    /// </summary>
    /// <remarks>
    /// ライセンス情報インポートクラス
    /// </remarks>
    class ImportLEA
    {
        /// <summary>
        /// Code holder whose second code, initResult, takes offset 0x200. The name starts with a
        /// lower-case i, unlike InitResult in DISSubCommandBase.
        /// </summary>
        private ImportLEA()
        {
        }

        /// <summary>Constract</summary>
        public static readonly uint Constract = (uint)(ClassId.ImportLEA | 0x100);

        /// <summary>initResult</summary>
        public static readonly uint initResult = (uint)(ClassId.ImportLEA | 0x200);
    }

    /// <summary>
    /// EraseLEA
    /// </summary>
    /// <remarks>
    /// ライセンス情報削除クラス
    /// </remarks>
    class EraseLEA
    {
        /// <summary>
        /// Code holder with the same layout as ImportLEA: Constract 0x100 and initResult 0x200, on
        /// the EraseLEA ClassId value.
        /// </summary>
        private EraseLEA()
        {
        }

        /// <summary>Constract</summary>
        public static readonly uint Constract = (uint)(ClassId.EraseLEA | 0x100);

        /// <summary>initResult</summary>
        public static readonly uint initResult = (uint)(ClassId.EraseLEA | 0x200);
    }

    /// <summary>
    /// CommandBackup
    /// </summary>
    /// <remarks>
    /// アプリケーション設定情報・ライセンス バックアップクラス
    /// </remarks>
    class CommandBackup
    {
        /// <summary>
        /// Code holder with codes at 0x100, 0x200, 0x300 and 0x500. It follows
        /// CommandDistributeSetting's numbering but has no checkExecutableTarget at 0x600.
        /// </summary>
        private CommandBackup()
        {
        }

        /// <summary>Constract</summary>
        public static readonly uint Constract = (uint)(ClassId.CommandBackup | 0x100);

        /// <summary>CreateSubCommand</summary>
        public static readonly uint CreateSubCommand = (uint)(ClassId.CommandBackup | 0x200);

        /// <summary>Execute</summary>
        public static readonly uint Execute = (uint)(ClassId.CommandBackup | 0x300);

        /// <summary>CollectSubCommandResult</summary>
        public static readonly uint CollectSubCommandResult = (uint)(ClassId.CommandBackup | 0x500);
    }

    /// <summary>
    /// ExportPreference
    /// </summary>
    /// <remarks>
    /// アプリケーション設定情報・ライセンスエクスポートクラス
    /// </remarks>
    class ExportPreference
    {
        /// <summary>
        /// Code holder with three codes at consecutive offsets 0x100, 0x200 and 0x300. Here
        /// initResult sits between Constract and Execute, where the import and erase holders leave
        /// 0x200 empty.
        /// </summary>
        private ExportPreference()
        {
        }

        /// <summary>Constract</summary>
        public static readonly uint Constract = (uint)(ClassId.ExportPreference | 0x100);

        /// <summary>initResult</summary>
        public static readonly uint initResult = (uint)(ClassId.ExportPreference | 0x200);

        /// <summary>Execute</summary>
        public static readonly uint Execute = (uint)(ClassId.ExportPreference | 0x300);
    }

    /// <summary>
    /// ExportConfiguration
    /// </summary>
    /// <remarks>
    /// アプリケーション設定情報エクスポートクラス
    /// </remarks>
    class ExportConfiguration
    {
        /// <summary>
        /// Code holder with the same three offsets as ExportPreference: Constract 0x100, initResult
        /// 0x200, Execute 0x300, on the ExportConfiguration ClassId value.
        /// </summary>
        private ExportConfiguration()
        {
        }

        /// <summary>Constract</summary>
        public static readonly uint Constract = (uint)(ClassId.ExportConfiguration | 0x100);

        /// <summary>initResult</summary>
        public static readonly uint initResult = (uint)(ClassId.ExportConfiguration | 0x200);

        /// <summary>Execute</summary>
        public static readonly uint Execute = (uint)(ClassId.ExportConfiguration | 0x300);
    }
    /// <summary>
    /// VerifyWLSAccount
    /// </summary>
    /// <remarks>
    /// WLSアカウント検証クラス
    /// </remarks>
    class VerifyWLSAccount
    {
        /// <summary>
        /// Code holder with a single code, Constract at 0x100, on the VerifyWLSAccount ClassId
        /// value.
        /// </summary>
        private VerifyWLSAccount()
        {
        }

        /// <summary>
        /// Constract
        /// </summary>
        public static readonly uint Constract = (uint)(ClassId.VerifyWLSAccount | 0x100);
    }
    /// <summary>
    /// クラス：Credential取得
    /// </summary>
    class GetCredential
    {
        /// <summary>
        /// Code holder with one code. Here the 0x100 slot carries Execute, where most holders put
        /// Constract there.
        /// </summary>
        private GetCredential()
        {
        }

        /// <summary>Execute</summary>
        public static readonly uint Execute = (uint)(ClassId.GetCredential | 0x100);
    }

    /// <summary>
    /// LEASubcommandBase
    /// </summary>
    /// <remarks>
    /// LEA関連のサブ処理定義
    /// </remarks>
    class LEASubcommandBase
    {
        /// <summary>
        /// Code holder with one code at 0x100. Its field GetCredential shares a name with the
        /// GetCredential class. By C# lookup rules, inside this class the bare name resolves to the
        /// field, while elsewhere in the namespace it resolves to the class.
        /// </summary>
        private LEASubcommandBase()
        {
        }

        /// <summary>GetCredential</summary>
        public static readonly uint GetCredential = (uint)(ClassId.LEASubcommandBase | 0x100);
    }
}
