/*
 * Runs a queued job against one networked device as an ordered list of subcommands, and builds the
 * web service clients those subcommands use. Each Execute pass may first check the device MAC
 * address over MIB. It then walks the list in order, running, deferring or finalising entries, and
 * it always posts OnEndCommand to the TargetManager thread so the end callback sees the command. A
 * deferred entry leaves the command in Wait for another pass. Once every entry is Finished,
 * FinishCommand collects results, frees proxies, signals the wait handle and calls the request
 * callback. Endpoint settings come from an XML file beside the executable and are cached in static
 * fields shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.IdentityModel.Tokens;
using System.ServiceModel;
using System.ServiceModel.Channels;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData;
using Selnevel.ManagementConsole.Plugin.Common.SrvcUtil;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.CommandQueue;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Eagle_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceSettingsManagement.FunctionService;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ACCESS;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ExtendingWCF;
using DeviceAuthentication = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.DeviceAuthentication;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    /// <summary>
    /// DeviceTargetレイヤにおける【基底コマンド】
    /// 【アプリケーションコマンド】、【認証コマンド】の基底クラス
    /// </summary>
    internal class CommandBase : ItemBase, IAsyncResult, ICommand
    {
        #region SSL通信フラグ
        /// <summary>SSL通信フラグ(ON)</summary>
        public static readonly bool SSL_ON_DEVICE = true;
        /// <summary>SSL通信フラグ(OFF)</summary>
        public static readonly bool SSL_OFF_DEVICE = false;
        #endregion

        /// <summary>XMLノード属性(URL)</summary>   
        private static readonly string ATTR_NAME_URL = "url";
        /// <summary>XMLノード属性(ポート)</summary>
        private static readonly string ATTR_NAME_PORT = "port";
        /// <summary>XMLノード属性(タイムアウト)</summary>
        private static readonly string ATTR_NAME_TIMEOUT = "timeout";

        /// <summary>
        /// Endpoint settings are cached per service kind in these fields. Because they are static,
        /// every CommandBase instance shares them. getWebServiceSetting fills each one on first
        /// use, and the WebService* property setters replace it for all instances at once.
        /// </summary>
        private static WebServiceBase mWebServiceDis = null;
        private static WebServiceBase mWebServiceDslmlXml = null;
        private static WebServiceBase mWebServiceEagle = null;
        private static WebServiceBase mWebServiceLea = null;
        private static WebServiceBase mWebServiceLeaInfo = null;

        #region ファイルシステム
        /// <summary>設定情報ファイル名</summary>
        private static readonly string CONFIG_FILE = "Valrotro.Dam.WorkerProcess.Setting.xml";
        /// <summary>MIB読み込み設定のキー</summary>
        private static readonly string CONFIG_SETTING_MIB_READ = "MIB_Read";
        #endregion

        #region Default設定(URL)
        /// <summary>設定情報ファイルが存在しない場合DISエンドポイントURLデフォルト値</summary>
        private static readonly string DEFAULT_DIS_URL = "/dis/disservlet";
        /// <summary>設定情報ファイルが存在しない場合DSLMLエンドポイントURLデフォルト値</summary>
        private static readonly string DEFAULT_DSLML_URL = "/dis/xml/dslml.xml?version=3.0";
        /// <summary>設定情報ファイルが存在しない場合EAGLE Administrationエンドポイントデフォルト値</summary>
        private static readonly string DEFAULT_EAGLE_URL = "/e-comm/AdminService.actv";
        /// <summary>設定情報ファイルが存在しない場合LEAエンドポイントURLデフォルト値</summary>
        private static readonly string DEFAULT_LEA_URL = "/lea/service.actv";
        /// <summary>設定情報ファイルが存在しない場合LEA情報エンドポイントURLデフォルト値</summary>
        private static readonly string DEFAULT_LEAINFO_URL = "/lea/InformationService.actv";
        #endregion
        /// <summary>設定情報ファイルが存在しない場合ポートデフォルト値</summary>
        private static readonly string DEFAULT_PORT = "8000";

        #region Eagle接続IP
        /// <summary>サブコマンドの実行を継続させる指示値</summary>
        private static readonly bool SUBCOMMAND_CONTINUE_ON = true;
        /// <summary>サブコマンドの実行の継続を切る指示値</summary>
        private static readonly bool SUBCOMMAND_CONTINUE_OFF = false;
        /// <summary>V6用URL編集用テンポラリ</summary>
        private static readonly string V6URL_TEMP = "[{0}]";
        #endregion

        #region SSL接続
        /// <summary>SSLプロトコル</summary>
        private static readonly string URL_HTTPS = "https";
        #endregion

        /// <summary>EagleService EnableProvider</summary>
        private static readonly string ENABLEPROVIDER_ECOMM = "e-comm";
        /// <summary>
        /// setLeaState compares this application id, ignoring case, against the id of each
        /// installed application to decide whether the device has a usable LEA application.
        /// </summary>
        private static readonly string LEA_APPLICATIONID = "26e6f25a-012e-1000-81df-00e000c4ae6f";

        /// <summary>
        /// <para>DSLML XML取得時のUser-Agentを構築</para>
        /// <para>BuildUAで構築に使う日付を YYYYMMDD形式で作る書式文字列</para>
        /// </summary>
        private static readonly string BUILDDAY_FORMAT = "yyyyMMdd";
        /// <summary>
        /// <para>DSLML XML取得時のUser-Agentを構築</para>
        /// <para>User-Agentの書式文字列</para>
        /// </summary>
        public static readonly string BUILDUA_FORMAT = "{0}(Device Application Management 2.0; {1}; Windows) {2}";
        /// <summary>
        /// <para>DSLML XML取得時のUser-Agentを構築</para>
        /// <para>リモート側で、UserAngentを利用するときの先頭に必ず入る書式文字列</para>
        /// </summary>
        public static readonly string MATCHUA_FORMAT = Framework.SystemConfig.Bll.SystemConfig.CurrentConfig["product name"];
        /// <summary>
        /// <para>DSLML XML取得時のUser-Agentを構築</para>
        /// <para>Iniファイルから返却されるバージョン番号文字列から、YYYYMMDDだけを取り出すときに使う区切り文字</para>
        /// </summary>
        private static readonly char CHAR_PERIOD = '.';
        /// <summary>
        /// This value is public and writable. createUA inserts it as the second field of the
        /// User-Agent, so a change here alters the header of every proxy built afterwards.
        /// </summary>
        public static string BUILD_DATE = "20190820";

        /// <summary>MAX受信バッファ(100MB)</summary>
        private static readonly int MAX_RECIEVE_DATASIZE = 100000000;

        /// <summary>
        /// 通信先デバイスの実行種別列挙型
        /// </summary>
        public enum ProxyKind
        {
            /// <summary>DISマルチ機能プリンタ……DSLMLXML/装置認証/SNMP</summary>
            DIS = 0,
            /// <summary>EAGLEリモートUI……e-Accounting認証/SNMP</summary>
            EAGLE = 1,
            /// <summary>DIS機能を持たないDevice……装置認証/SNMP</summary>
            DI = 2,
            /// <summary>3rd機能Device……3rd認証/SNMP</summary>
            LEA=3,
            /// <summary>3rd機能Device……サービス時間API</summary>
            LEAINFO = 4,
            /// <summary>
            /// None of the proxy builders handles NONE, and neither does authInfoCheck. Passing it
            /// makes them throw SrvcGeneralException with the message "CommandKind Error".
            /// </summary>
            NONE = 5
        }

        /// <summary>
        /// getSetteing looks for the settings element whose name equals the member name returned by
        /// ToString, compared case-sensitively. So DIS reads the DIS element, LEAINFO reads the
        /// LEAINFO element, and so on. Renaming a member changes which element is read.
        /// </summary>
        public enum WebServiceKind
        {
            DIS = 0,
            /// <summary>
            /// The default path for this kind, used when its element has no url attribute, carries
            /// its own query string. The whole value is appended directly after the port.
            /// </summary>
            DSLMLXML,
            EAGLE,
            /// <summary>
            /// LEA gets a WCF client in getWebServiceProxy. LEAINFO gets a plain SOAP client proxy
            /// and has its own settings element and defaults.
            /// </summary>
            LEA,
            LEAINFO
        }
        
        /// <summary>タスクログ情報(登録、ステータス、集計共通)</summary>
        private TaskLogDevice mTaskLogDevice = new TaskLogDevice();
        /// <summary>
        /// This starts as an empty TaskLogDevice, but the constructor replaces it with the object
        /// from the target data without a null check.
        /// </summary>
        public TaskLogDevice TaskLogDevice
        {
            get { return mTaskLogDevice; }
        }

        /// <summary>終了コマンド通知コールバック関数</summary>
        private EndCommandCB mEndCommandCallback;
        /// <summary>
        /// This property is set-only and must be assigned before Execute or
        /// ThreadPoolExceptionFinishCommand runs. OnEndCommand calls the delegate without a null
        /// check, and a failure there is only logged.
        /// </summary>
        public EndCommandCB EndCommandCallback
        {
            set { mEndCommandCallback = value; }
        }

        /// <summary>コマンド優先度</summary>
        private int mPriority;
        /// <summary>
        /// Taken from the target data at construction. ChangePriority can overwrite it later.
        /// </summary>
        public int Priority
        {
            get { return mPriority; }
        }

        /// <summary>DeviceManコマンド(セッション限定フラグ)</summary>
        private bool mSessionLimit;
        /// <summary>
        /// Copied unchanged from the constructor's i_sessionLimit argument.
        /// </summary>
        public bool SessionLimit
        {
            get { return mSessionLimit; }
        }

        /// <summary>機器ID</summary>
        private long mDeviceID;
        /// <summary>機器IPアドレス</summary>
        private System.Net.IPAddress mDeviceIp;
        /// <summary>ユーザID</summary>
        private long mUserId;
        /// <summary>機器MACアドレス</summary>
        private string mDeviceMac;
        /// <summary>機器シリアルアドレス</summary>
        private string mSerialNo;
        /// <summary>認証情報、パスワードは含まない。</summary>
        private DeviceAuthentication mDeviceAuth;
        /// <summary>e-Accounting対応機器フラグ</summary>
        private bool mIsEagle;
        /// <summary>WLS Deviceかのフラグ。</summary>
        private bool mIsWLS;
        /// <summary>ConfigurationファイルスキーマAPIバージョンリスト</summary>
        private List<string> mConfigSchemaVersionList;
        /// <summary>PreferenceファイルスキーマAPIバージョンリスト</summary>
        private List<string> mPrefSchemaVersionList;
        /// <summary>EAGLEサービス実行種別</summary>
        private EagleServiceType mEagleSupportServices;
        /// <summary>タスクログID</summary>
        private int mTaskLogId;


        /// <summary>コマンドの実行結果を受け取るためのコールバック関数</summary>
        private AsyncCallback mRequestCallback;
        /// <summary>コマンドの終了リクエストは来てるか否か</summary>
        private bool mIsTerminate;

        /// <summary>DSLMLの操作Proxy</summary>
        private Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL.DSLWebService m_service = null;

        /// <summary>通信先デバイスの実行種別</summary>
        private ProxyKind mCommandKind;

        /// <summary>機器Coreクラスが保持する通信SSL有無:重要！実際にSSLで通信を行うかどうか</summary>
        private bool mSSL = false;

        /// <summary>機器Coreクラスが保持する通信SSL有無:重要！実際にSSLで通信を行うかどうか</summary>
        private bool mLeaSSL = false;

        /// <summary>サブコマンドの実行データ</summary>
        private List<SubCommandBase> m_subCommandList = new List<SubCommandBase>();
        /// <summary>サブコマンドの実行繰返し</summary>
        private int m_suspendCount = 0;
        /// <summary>サブコマンドの実行回数上限</summary>
        private int m_suspendMaxCount = 0;


        /// <summary>
        /// Remembers a successful MAC match across passes. Once it is true, later Execute calls
        /// skip both the MIB query and the termination sweep that sits in front of it.
        /// </summary>
        private bool m_macCheck = false;

        /// <summary>機器ステート変化フラグ</summary>
        private bool mChangeStateFlg = false;

        #region サブコマンド実行結果情報
        /// <summary>サブコマンドの実行結果リスト</summary>
        private List<TaskLogTarget> mExecTargetList = new List<TaskLogTarget>();

        #endregion


        #region プロパティ
    
        /// <summary>
        /// DeviceID取得
        /// </summary>
        public long DeviceID          
        {
            get { return mDeviceID; }
        }
        /// <summary>機器IPアドレスを返却する</summary>
        /// <returns>機器IPアドレス</returns>
        public System.Net.IPAddress DeviceIP          
        {
            get { return mDeviceIp; }
        }
        /// <summary>デバイスシリアルを返却する</summary>
        /// <returns>デバイスシリアル</returns>
        public string SerialNo          
        {
            get { return mSerialNo; }
        }
        /// <summary>
        /// 認証情報取得
        /// </summary>
        public DeviceAuthentication DeviceAuth          
        {
            get { return mDeviceAuth; }
        }
        /// <summary>
        /// デバイスのe-Accounitng利用フラグ取得
        /// </summary>
        public bool IsEagle          
        {
            get { return mIsEagle; }
        }

        /// <summary>
        /// デバイスのWLS利用フラグ取得
        /// </summary>
        public bool IsWLS      
        {
            get { return mIsWLS; }
        }
        /// <summary>
        /// ConfigurationファイルスキーマAPIバージョンリスト取得
        /// </summary>
        public List<string> ConfigSchemaVersionList          
        {
            // This is the same list object the target data holds, so a change made through either
            // reference is seen by both.
            get { return mConfigSchemaVersionList; }
        }
        /// <summary>
        /// PreferenceファイルスキーマAPIバージョンリスト取得
        /// </summary>
        public List<string> PrefSchemaVersionList          
        {
            get { return mPrefSchemaVersionList; }
        }
        /// <summary>
        /// EAGLEサービス実行種別取得
        /// </summary>
        public EagleServiceType EagleSupportServices          
        {
            get { return mEagleSupportServices; }
        }
        /// <summary>
        /// タスクログID
        /// </summary>
        public int TaskLogId          
        {
            get { return mTaskLogId; }
        }
        /// <summary>
        /// サブコマンドリスト
        /// </summary>
        public List<SubCommandBase> SubCommandList
        {
            // List order is execution order, because GetNextSubCommand always picks the first
            // entry that is not Finished. Adding to the list while one of this class's foreach
            // loops is running over it makes that loop throw when it continues.
            get { return m_subCommandList; }
            set { m_subCommandList = value; }
        }
        /// <summary>
        /// CollectSubCommandResult fills this list during FinishCommand with the ExecTarget of each
        /// subcommand that produced a real result.
        /// </summary>
        public List<TaskLogTarget> ExecTargetList
        {
            get { return mExecTargetList; }
            set { mExecTargetList = value; }
        }
        /// <summary>
        /// 通信先デバイスの実行種別
        /// </summary>
        public ProxyKind CommandKind
        {
            // Selects the branch taken by getDSLProxy, authInfoCheck and the parameterless
            // getWebServiceProxy.
            get { return mCommandKind; }
            set { mCommandKind = value; }
        }
        /// <summary>
        /// DSLMLの操作Proxy
        /// </summary>
        public Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL.DSLWebService Proxy
        {
            get { return m_service; }
            // This class only stores and returns this proxy. Nothing here creates or disposes the
            // object held in it.
            set { m_service = value; }
        }

        /// <summary>
        /// DISの通信SSL指定
        /// </summary>
        public bool Ssl
        {
            // Read only when an EAGLE proxy is built, where it becomes the security flag of the
            // binding. The DIS proxy URL is built with http whatever this value is.
            get { return mSSL; }
            set { mSSL = value; }
        }

        /// <summary>
        /// 3rdの通信SSL指定
        /// </summary>
        public bool LeaSsl
        {
            // Read only when a LEA proxy is built, where it becomes the security flag of that
            // binding.
            get { return mLeaSSL; }
            set { mLeaSSL = value; }
        }

        public WebServiceBase WebServiceDis
        {
            // Reads and writes the static cache. A value set here is seen by every command, and
            // while it is non-null getWebServiceSetting skips the file lookup for DIS.
            get { return mWebServiceDis; }
            set {  mWebServiceDis = value; }
        }

        public WebServiceBase WebServiceDslmlXml
        {
            get { return mWebServiceDslmlXml; }
            set { mWebServiceDslmlXml = value; }
        }

        public WebServiceBase WebServiceEagle
        {
            get { return mWebServiceEagle; }
            set { mWebServiceEagle = value; }
        }

        public WebServiceBase WebServiceLea
        {
            get { return mWebServiceLea; }
            set {  mWebServiceLea = value; }
        }

        public WebServiceBase WebServiceLeaInfo
        {
            get { return mWebServiceLeaInfo; }
            set {  mWebServiceLeaInfo = value; }
        }

        public int SuspendMaxCount
        {
            // Upper limit used by CheckSuspendCancel. Until it is set it stays 0, and then the
            // very first check already returns true.
            set { m_suspendMaxCount = value; }
        }
        #endregion

        #region IAsyncResult メンバ

        /// <summary>コマンドの状態</summary>
        private object m_state;
        /// <summary>
        /// コマンドの状態
        /// 設定・取得をする際は、ディープコピーして操作する
        /// </summary>
        public object AsyncState
        {
            get
            {
                // Returns the i_reserve object handed to the constructor, unless a caller has
                // replaced it through the setter.
                return m_state;
            }
            set
            {
                m_state = value;
            }
        }
        /// <summary>
        /// 未実装
        /// </summary>
        public bool CompletedSynchronously
        {
            get
            {
                // Completion is signalled later by FinishCommand, never during the call that
                // started the command.
                return false;
            }
        }
        /// <summary>WaitHandle</summary>
        private System.Threading.WaitHandle m_WaitHandle;
        /// <summary>
        /// コマンドの終了を通知するためのWaitHandle
        /// </summary>
        public System.Threading.WaitHandle AsyncWaitHandle
        {
            get
            {
                // The event is created on first request, with its initial state taken from
                // m_IsCompleted. A handle first asked for after completion is therefore already
                // signalled, and a waiter on it does not block.
                if (m_WaitHandle == null)
                {
                    // 生成方法が特殊
                    m_WaitHandle = new System.Threading.ManualResetEvent(m_IsCompleted);
                }
                return m_WaitHandle;
            }
        }
        /// <summary>コマンドの終了フラグ</summary>
        private bool m_IsCompleted = false;
        /// <summary>
        /// コマンドの終了の有無
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                // Becomes true only in FinishCommand, just before the wait handle is set.
                return m_IsCompleted;
            }
        }
        /// <summary>
        /// CommandBaseの終了リクエスト（一つでもStatusがStatus.CancelledならTrue）
        /// </summary>
        public bool IsTerminate
        {
            get
            {
                // Terminate raises this flag and nothing in this class clears it. Execute,
                // OnEndCommand and ExecuteUpdateSecurityToken all read it to change their
                // behaviour.
                return mIsTerminate;
            }
        }
        /// <summary>
        /// サブコマンドの終了リクエスト
        /// </summary>
        /// <returns></returns>
        internal bool Terminate()
        {
            // Apart from raising IsTerminate, this method only relabels statuses. No subcommand is
            // called here; the effect shows up on the next Execute pass and in OnEndCommand.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());
            bool ret = false;
            try
            {
                // The flag is raised before the list is examined, so it stays set even if a null
                // entry later makes this method throw.
                mIsTerminate = true;

                // Only subcommands not yet Finished are moved to Terminate; a running one is marked
                // too, and the return value is true if at least one was changed.
                foreach (SubCommandBase subCommand in SubCommandList)
                {
                    if (subCommand == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "subCommand is null.");
                        // A null entry aborts the sweep. Entries before it are already Terminate,
                        // and entries after it keep their old status.
                        throw new SrvcBadValueException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.Terminate, "subCommand is null.");
                    }

                    //Endに関しては
                    //　実行中に関しては成功／失敗共に遷移させない(少し時間がたたないと結果が帰ってこないケースがあるから)
                    //　実行終了の物に関しては、今回のRequest以前に終了したものなので遷移させる必要がない。
                    if (subCommand.Status != (uint)ItemBase.StatusKind.Finished)  //終了で無いなら
                    {
                        //ファイナライズ(後始末)を行う
                        subCommand.Status = (uint)ItemBase.StatusKind.Terminate;
                        ret = true;
                    }
                }
            }
            catch (SrvcException)
            {
                // Service exceptions, including the one thrown above for a null entry, pass
                // through unchanged. Any other exception is logged and wrapped in
                // SrvcGeneralException.
                throw;
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.Terminate, ex.Message, ex);
                #endregion

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }

            // An empty list returns false, and so does a list whose entries are all already
            // Finished.
            return ret;
        }

        /// <summary>
        /// スレッドプールで補足した時用のハンドラ
        /// Statusを操作する
        /// </summary>
        internal void ThreadPoolExceptionFinishCommand()
        {
            // Used when the command failed outside Execute. The command becomes Terminate, and
            // every subcommand becomes Finished with result Others. The end notification is then
            // posted to the TargetManager thread just as EndCommand does, so the end callback
            // still receives the command.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());
            try
            {
                // Statusに設定
                Status = (uint)ItemBase.StatusKind.Terminate;

                // サブコマンドリストのApplicationInfo(サブコマンドのApplicationResultType.Exception)を整理
                foreach (SubCommandBase subCommand in SubCommandList)
                {
                    if (subCommand == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "subCommand is null.");
                        // Entries before a null one already hold Finished and Others. The throw
                        // skips posting OnEndCommand, and the catch below only logs it.
                        throw new SrvcBadValueException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.ThreadPoolExceptionFinishCommand, "subCommand is null.");
                    }
                    // Finished is set first so that GetNextSubCommand skips the entry on any later
                    // pass. ExecTarget must be non-null here; otherwise the exception that follows
                    // is only logged.
                    subCommand.Status = (uint)ItemBase.StatusKind.Finished;
                    //例外言語でサブコマンドがTerminateした場合の挙動としては……
                    //　リクエスト投げた人にサブ処理は正常に動いていてほしいと言うのは原則的に無理です。
                    //　サブコマンドの正常／異常の状況を正しく知りたければ、別途取得を行わないと意味がない。
                    //  つまり、この時点で表面上の取得状態は【Others】にするのが適切と思います。
                    subCommand.ExecTarget.Result = ApplicationResultType.Others;
                }

                // SrvcThreadコールバック関数でEndCommandを呼ぶ
                // コンソールに対する通知は、スレッドコンテキストを介すように変更
                SrvcThread.ChangeContext(TargetManager.Instance.Thread, OnEndCommand, null);
            }
            catch (Exception ex)
            {
                #region 例外処理
                // Nothing is rethrown, so the caller never receives an exception from this method.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                #endregion
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// urlホスト判別に使う文字列に変換
        /// </summary>
        /// <param name="i_ip">機器IPアドレス</param>
        /// <returns>変換した文字列（InterNetwork->ドットのiPv4アドレス、 InterNetworkV6->[]付きのiPv6アドレス）</returns>
        protected string getUrlIPAddressString(IPAddress i_ip)
        {
            string urlIPString = null;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());
                // 変更
                if (i_ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    // IPv4 text is used as it is, for example 192.168.0.10.
                    urlIPString = i_ip.ToString();
                }
                else if (i_ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    // IPv6 text is wrapped in brackets through V6URL_TEMP, so fe80::1 becomes
                    // [fe80::1]. The brackets keep the port that callers append after a colon from
                    // being read as part of the address.
                    urlIPString = string.Format(V6URL_TEMP, i_ip.ToString());
                }
                else
                {
                    // Any other address family leaves the result null. Every caller in this class
                    // treats null or empty as an error and throws.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "IPAddressFamily is invalid.");
                }
            }
            catch (System.Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // A null i_ip fails when AddressFamily is read and arrives here, so it leaves as a
                // wrapped SrvcGeneralException.
                throw new SrvcGeneralException(
                            ModuleErrId.DeviceTarget,
                            ApiCode.CommandBase.getUrlIPAddressString,
                            ex.Message,
                            ex);
                #endregion

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
            // Callers put the result directly into the host part of a URL.
            return urlIPString;
        }

        #endregion

        #region Protectedメソッド

        /// <summary>
        /// ssl接続の確認
        /// </summary>
        /// <param name="i_location">ssl接続のurl</param>
        /// <returns>ssl接続/非ssl接続</returns>
        protected bool checkSslConnect(string i_location)
        {
            bool ret = false;

            if (i_location != null)
            {
                if (i_location.IndexOf(URL_HTTPS) == 0)
                {
                    ret = true;
                }
            }

            return ret;
        }
        /// <summary>
        /// 実行回数上限値判定（マルチスレッド対応可。）
        /// </summary>
        /// <returns>true:中断　false:判定終了まで継続</returns>
        public bool CheckSuspendCancel()
        {
            bool ret = false;
            // Each call counts one attempt. With a limit of 3 the calls return false, false, true;
            // the counter then restarts at 0, so the next three calls repeat that pattern.
            m_suspendCount++;
            if (m_suspendCount >= m_suspendMaxCount)
            {
                // 実行回数上限TimeOutで結果をキャンセルに変更。
                ret = true;
                m_suspendCount = 0;
            }

            return ret;
        }
        #endregion

        #region Privateメソッド

        /// <summary>
        /// ItemBase.Executeオーバーライド
        /// </summary>
        /// <remarks>Itemの状態遷移 B : Lisetning->Connecting->Executing->Finishing->Shaping</remarks>
        public virtual void Execute()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());
            try
            {
                // macCheck decides below whether the subcommands run at all. When the MIB_Read app
                // setting is false or absent (Convert.ToBoolean turns null into false), it is
                // simply true. When the setting is true, macCheck becomes true only from a match
                // recorded on an earlier pass or an equal MAC now. A MIB_Read value that is not a
                // boolean string throws FormatException, which the outer catch turns into
                // finishing every subcommand.
                bool macCheck = false;

                //機器ステート変更（初回のみ実施）
                if (!mChangeStateFlg)
                {
                    // The device state change is made only on the first pass. A command that went
                    // back to Wait and is executed again does not repeat it.
                    ChangeStateExecute();
                    mChangeStateFlg = true;
                }

                //MAC検証(MIBでエラー返却がなければ成功のため他の個所では設定しない
                if (Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings[CONFIG_SETTING_MIB_READ]))
                {
                    if (!m_macCheck)
                    {
                        // A termination request that arrives before the MAC has been verified ends
                        // the command without querying the device. Terminate entries are finalised
                        // and the command is marked Finished.
                        if (mIsTerminate)
                        {
                            SubCommandBase nextSubCommand = null;
                            // This loop relies on SetTerminate moving the subcommand to Finished;
                            // GetNextSubCommand returns the first non-Finished entry, so a
                            // subcommand left in any other state would be returned again and the
                            // loop would not end.
                            while ((nextSubCommand = GetNextSubCommand()) != null)
                            {
                                if (nextSubCommand.Status == (uint)ItemBase.StatusKind.Terminate)
                                {
                                    //SubCommandに対してTerminate()を発行して終了
                                    nextSubCommand.SetTerminate();
                                }
                            }
                            //End(機器IDで次を引く事があるのでend直後には置かない)
                            Status = (uint)ItemBase.StatusKind.Finished;
                            // Returning here still runs the finally block, so EndCommand posts the
                            // end notification just as on every other path.
                            return;
                        }

                        // GetMacAddressByMIB takes its parameters by ref as an array, so a
                        // one-element array is passed and only entry 0 is read back.
                        GetMacAddressByMIBParam[] gmabmp = new GetMacAddressByMIBParam[1];
                        gmabmp[0] = new GetMacAddressByMIBParam(mUserId, mDeviceID);

                        FunctionService.GetMacAddressByMIB(ref gmabmp);
                        // Any error from the MIB query leaves macCheck false. That sends every
                        // subcommand to the Network result further down.
                        if (gmabmp[0].ErrorInformation == Selnevel.ManagementConsole.Plugin.DeviceSettingsManagement.FunctionService.ErrorInformation.None)
                        {
                            // The comparison ignores case, so 00-1A-2B-3C-4D-5E and
                            // 00-1a-2b-3c-4d-5e match. Any other textual difference, including
                            // different separators, counts as a mismatch.
                            if (string.Compare(gmabmp[0].MacAddressByMIBInfo, mDeviceMac, true) == 0)
                            {
                                // Recording the match lets later passes of a command that went
                                // back to Wait run without a new MIB query.
                                macCheck = true;
                                m_macCheck = macCheck;
                            }
                        }
                    }
                    else
                    {
                        macCheck = true;
                    }
                }
                else
                {
                    macCheck = true;
                }

                // The flag stays on until Execute(subCommand) returns false, or until a Terminate
                // subcommand outside the allowed group is finalised. While it is off,
                // allowed-group subcommands in Terminate are finalised instead of run.
                bool SubCommandContinueFlag = SUBCOMMAND_CONTINUE_ON;
                uint preStatus = 0; //最終的処理で内容が決まるのであれば初期値を与えることに問題は発生しない
                SubCommandBase subCommand = null;
                if (macCheck)
                {
                    // Each iteration reads the first entry that is not Finished. The same entry
                    // therefore comes back until some branch moves it to Finished, or until the
                    // loop is left by break.
                    while ((subCommand = GetNextSubCommand()) != null)
                    {
                        // ステータスはFinishのセットを行わず、Terminateと取得
                        preStatus = subCommand.Status;

                        // GetApplicationInfo and CheckAuthState form the allowed group. Unlike
                        // other subcommands, they are still run after a termination request as
                        // long as the continue flag is on. For example, with [other subcommand in
                        // Terminate, GetApplicationInfo in Terminate], the first is finalised and
                        // turns the flag off, so GetApplicationInfo is then finalised too instead
                        // of being run.
                        if ((subCommand is GetApplicationInfo) || (subCommand is CheckAuthState))
                        {
                            if ((preStatus == (uint)ItemBase.StatusKind.Terminate)
                                && (SubCommandContinueFlag == SUBCOMMAND_CONTINUE_OFF))
                            {
                                //許可済みのサブコマンド（認証サブコマンド・アプリケーション情報取得サブコマンド）
                                //　認証データの取得か、或いは、リストに乗ってるApplicationIDの機器への導入状況の取得には解かないと意味がない。
                                subCommand.SetTerminate();
                            }
                            else
                            {
                                // Initial(没)
                                if (preStatus == (uint)ItemBase.StatusKind.Wait)
                                {
                                    // A Wait subcommand is only advanced to Suspend, and the
                                    // command is set back to Wait and the loop left, so the
                                    // caller requeues the command and the subcommand runs on the
                                    // next pass.
                                    subCommand.Status = (uint)ItemBase.StatusKind.Suspend;
                                    // Command-level Wait is what tells the caller to run this
                                    // command again. After this break subCommand is non-null, so
                                    // the check for null below is false and the Wait status is not
                                    // overwritten with Finished.
                                    Status = (uint)ItemBase.StatusKind.Wait;
                                    //サブコマンドの追加を行わずに「リトライ」のリクエストとして
                                    // ProcessManagerに返却 → 詰めなおし処理になる。
                                    break;
                                }
                                //Listeningならサブコマンド個別の実行を行う
                                else if (preStatus == (uint)ItemBase.StatusKind.Suspend)
                                {
                                    subCommand.Status = (uint)ItemBase.StatusKind.Executing;
                                    // Execute(subCommand) returning false stops the whole queue:
                                    // AllSubCommandFinish marks every subcommand Finished, so the
                                    // loop ends on the next GetNextSubCommand.
                                    SubCommandContinueFlag = Execute(subCommand);
                                    //サブコマンドの追加を中断する
                                    if (SubCommandContinueFlag == SUBCOMMAND_CONTINUE_OFF)
                                    {
                                        AllSubCommandFinish();
                                    }
                                }
                                // Terminateは(Initial/Terminate以外のStatus不正の値は行かない)
                                else if (preStatus == (uint)ItemBase.StatusKind.Terminate)
                                {
                                    // A Terminate subcommand of an allowed kind is still executed
                                    // while the continue flag is on; its final status is not known
                                    // until it reaches Finished.
                                    subCommand.Status = (uint)ItemBase.StatusKind.Executing;
                                    SubCommandContinueFlag = Execute(subCommand);
                                    // STATUSはこの時点では、この値なのでFINISになるまで分からない
                                    if (SubCommandContinueFlag == SUBCOMMAND_CONTINUE_OFF)
                                    {
                                        AllSubCommandFinish();
                                    }
                                }
                                else
                                {
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "doesn't pass usually.");
                                }
                            }
                        }
                        else
                        {
                            // Outside the allowed group, an entry in Terminate is never executed.
                            // It is finalised and the continue flag is turned off, so allowed
                            // entries later in the list are finalised too.
                            if (preStatus == (uint)ItemBase.StatusKind.Terminate)
                            {
                                subCommand.SetTerminate();
                                //サブコマンドの追加を中断する
                                SubCommandContinueFlag = SUBCOMMAND_CONTINUE_OFF;
                            }
                            else
                            {
                                // Initial(没)
                                if (preStatus == (uint)ItemBase.StatusKind.Wait)
                                {
                                    subCommand.Status = (uint)ItemBase.StatusKind.Suspend;
                                    // Same deferral as for the allowed group: the entry becomes
                                    // Suspend, the command returns to Wait and this pass ends.
                                    Status = (uint)ItemBase.StatusKind.Wait;
                                    //サブコマンドの追加を行わずに「リトライ」のリクエストとして
                                    // ProcessManagerに返却 → 詰めなおし処理になる。
                                    break;
                                }
                                //Listeningならサブコマンド個別の実行を行う
                                else if (preStatus == (uint)ItemBase.StatusKind.Suspend)
                                {
                                    subCommand.Status = (uint)ItemBase.StatusKind.Executing;
                                    // The return value decides whether later subcommands may still
                                    // run. False finishes the whole list at once.
                                    SubCommandContinueFlag = Execute(subCommand);
                                    //サブコマンドの追加を中断する
                                    if (SubCommandContinueFlag == SUBCOMMAND_CONTINUE_OFF)
                                    {
                                        AllSubCommandFinish();
                                    }
                                }
                                else
                                {
                                    // Reached for statuses other than Wait, Suspend and Terminate.
                                    // The entry is left as it is and only a trace is written.
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "doesn't pass usually.");
                                }
                            }
                        }
                    }
                    //サブコマンドリストが空だったなら
                    //　全部取り終わったので
                    if (subCommand == null)
                    {
                        // subCommand is null only when the loop ended because no entry is left
                        // unfinished. That also covers an empty subcommand list, which finishes
                        // the command on its first pass.
                        Status = (uint)ItemBase.StatusKind.Finished;
                    }
                }
                else
                {
                    // A failed MAC check marks every subcommand Network and Finished
                    // without running any of them.
                    AllSubCommandFinish_ConnectFailure();
                    // Finished here carries the connection failure through each subcommand's
                    // Network result, not through the command's status.
                    Status = (uint)ItemBase.StatusKind.Finished;
                }
            }
            catch (SrvcException)
            {
                // A service exception from any step ends the command, for example the
                // SrvcBadValueException that GetNextSubCommand throws for a null entry. Every
                // subcommand is marked Finished and its Result is left as it was.
                AllSubCommandFinish();
                Status = (uint)ItemBase.StatusKind.Finished;
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                //サブコマンドの追加を行わずにコマンドの終了リクエストとして
                AllSubCommandFinish();
                Status = (uint)ItemBase.StatusKind.Finished;
                #endregion
            }
            finally
            {
                // Runs on every exit, including the early return and the Wait break. The end
                // callback therefore sees the command after each pass and must act on its Status.
                EndCommand();
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>終了コマンド通知コールバック関数</summary>
        public delegate void EndCommandCB(CommandBase i_commandBase);

        /// <summary>
        /// コマンドの終了をProcessManagerに通知する
        /// </summary>
        public void FinishCommand()
        {
            try
            {
                // Results are appended to ExecTargetList, not replaced, so each call adds the
                // qualifying ExecTargets again. CollectSubCommandResult runs first, and its
                // SrvcBadValueException for a null entry stops everything that follows.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());

                //サブコマンドから結果を取得
                CollectSubCommandResult();

                //WebServiceを保持していたならリソースを開放する。
                foreach (SubCommandBase subCommand in SubCommandList)
                {
                    // CollectSubCommandResult has already rejected null entries, so each entry
                    // reached here is non-null.
                    subCommand.DisposeProxy();
                }


                // IsCompleted is set before the wait handle is signalled, so a waiter woken by the
                // handle always sees true; the handle is then closed and cleared, and a later
                // AsyncWaitHandle read creates a new event that is already signalled.
                m_IsCompleted = true;
                if (m_WaitHandle != null)
                {
                    ManualResetEvent manualResetEvent = (ManualResetEvent)m_WaitHandle;
                    manualResetEvent.Set();
                    manualResetEvent.Close();
                    m_WaitHandle = null;
                }
                // The constructor checked mRequestCallback for null. It receives this command as
                // its IAsyncResult, with IsCompleted already true.
                mRequestCallback(this);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.FinishCommand, ex.Message, ex);
                #endregion

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// コマンドをProcessManagerに通知する
        /// </summary>
        protected void EndCommand()
        {
            try
            {
                // Hands OnEndCommand to the TargetManager thread through SrvcThread.ChangeContext
                // rather than calling it on the thread that runs Execute.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());
                //SrvcTaskはコールバック関数を呼び出すための仕組み
                SrvcThread.ChangeContext(TargetManager.Instance.Thread, OnEndCommand, null);
            }
            catch (SrvcException)
            {   // SrvcBadValueExceptionも受けられる
                // ・スレッドが終了している場合は、
                // →trueでThrowしているため
                // ・引数のChangeContextFunctionがnullの場合
                // →nullチェック済

                // どちらの場合もForcedEndにはならないので、上位で処理は行わない
            }
            catch (Exception ex)
            {
                #region 例外処理
                // Neither catch rethrows, so Execute's finally block cannot fail in this method.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                #endregion
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// サブコマンドの終了を通知する
        /// </summary>
        private void OnEndCommand(object i_obj)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());

                // After a termination request, the command is reported as Finished even if this
                // pass left it in Wait. The callback never sees Wait for a terminated command.
                if (mIsTerminate)
                {
                    // 取得完了終了
                    Status = (uint)ItemBase.StatusKind.Finished;
                }

                // A null callback throws NullReferenceException, which the general catch below
                // only logs.
                mEndCommandCallback(this);
            }
            catch (SrvcException)
            {
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                #endregion

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// CommandBaseのコンストラクタ
        /// </summary>
        /// <param name="i_targetData">機器固有情報DataStruct</param>
        /// <param name="i_commandkind">サブコマンドの種類</param>
        /// <param name="i_sessionLimit">DeviceManコマンド(セッション限定フラグ)</param>
        /// <param name="i_callback">コマンドの実行結果通知コールバック</param>
        /// <param name="i_reserve">コマンドの実行結果と一緒に返却されるデータ</param>
        public CommandBase(DeviceTargetData i_targetData, ProxyKind i_commandkind, bool i_sessionLimit, AsyncCallback i_callback, object i_reserve)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());
                // The checks run in order, and the first failure throws
                // SrvcInvalidParametertException. The catch below rethrows it unchanged, so no
                // instance is produced from bad input.
                if (i_targetData == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "targetData is null.");
                    throw new SrvcInvalidParametertException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.Constract, "targetData is null.", null);
                }
                // CommandList is only checked for null here. This constructor does not store it.
                if (i_targetData.CommandList == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "CommandList is null.");
                    throw new SrvcInvalidParametertException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.Constract, "CommandList is null.", null);
                }
                // A non-null IP is required because every URL in this class is built from it
                // through getUrlIPAddressString.
                if (i_targetData.TargetIP == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "TargetIP is null.");
                    throw new SrvcInvalidParametertException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.Constract, "TargetIP is null.", null);
                }
                if (i_callback == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "callback is null.");
                    throw new SrvcInvalidParametertException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.Constract, "callback is null.", null);
                }

                // Callback
                mRequestCallback = i_callback;

                //保持データ
                mPriority = i_targetData.Priority; //優先度
                mDeviceID = i_targetData.TargetID; //機器ID

                mDeviceIp = i_targetData.TargetIP; //機器IP
                mSerialNo = i_targetData.TargetSerialNo; //機器シリアル
                // Held as it is. authInfoCheck later reads AuthSms from it to obtain the DIS PIN.
                mDeviceAuth = i_targetData.DeviceAuth;   //デバイス認証タイプ
                mCommandKind = i_commandkind;  //サブコマンドの種類
                mDeviceMac = i_targetData.TargetMAC; //機器MAC
                // UserID and TargetID are the pair passed to GetMacAddressByMIB when Execute
                // checks the MAC address.
                mUserId = i_targetData.UserID;
                mIsEagle = i_targetData.IsEagle; //e-Accounitng対応機器であるか否か
                mIsWLS = i_targetData.IsWLS; // WLS機器か否か
                mPrefSchemaVersionList = i_targetData.PrefSchemaVersionList; //23以前未使用
                mConfigSchemaVersionList = i_targetData.ConfigSchemaVersionList; //23以前未使用
                // Replaces the empty TaskLogDevice created by the field initializer.
                mTaskLogDevice = i_targetData.TaskLogDeviceData; //3rd対応

                mTaskLogId = i_targetData.TaskLogId; //タスクログID
                mEagleSupportServices = i_targetData.EagleSupportServices; //e-Accounitng対応の度合い

                mSessionLimit = i_sessionLimit; //DeviceMan処理一気通貫で通すかのフラグ（23以前なので未使用）
                // Becomes AsyncState for whoever receives this command through the callbacks.
                m_state = i_reserve;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.Constract, ex.Message, ex);
                #endregion
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region サブ処理用メソッド

        /// <summary>
        /// サブコマンド群のステータスを、全部取り終わったFinishと集計を行う機能で認識可能なExceptionにセットする。
        /// </summary>
        private void AllSubCommandFinish()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());
                foreach (SubCommandBase sc in SubCommandList)
                {
                    if (sc == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "sc is null.");
                        // A null entry stops the sweep part way. Entries before it are Finished,
                        // and the rest keep their status.
                        throw new SrvcBadValueException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.AllSubCommandFinish, "sc is null.");
                    }
                    // Only Status changes here. Each ExecTarget keeps its Result, so
                    // CollectSubCommandResult still leaves out entries whose Result is NoExecuted.
                    sc.Status = (uint)ItemBase.StatusKind.Finished;
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                            ModuleErrId.DeviceTarget, ApiCode.CommandBase.AllSubCommandFinish, ex.Message, ex);
                #endregion
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// サブコマンド群を接続失敗にする
        /// </summary>
        private void AllSubCommandFinish_ConnectFailure()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());
                foreach (SubCommandBase sc in SubCommandList)
                {
                    if (sc == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "sc is null.");
                        throw new SrvcBadValueException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.AllSubCommandFinish_ConnectFailure, "sc is null.");
                    }
                    // Network is set before Finished. CollectSubCommandResult therefore includes
                    // the entry in ExecTargetList, unless it is GetApplicationInfo or
                    // CheckAuthState.
                    sc.ExecTarget.Result = ApplicationResultType.Network;
                    sc.Status = (uint)ItemBase.StatusKind.Finished;
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                            ModuleErrId.DeviceTarget, ApiCode.CommandBase.AllSubCommandFinish_ConnectFailure, ex.Message, ex);
                #endregion
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// サブコマンドを追加
        /// </summary>
        /// <param name="i_subCommand">サブコマンドクラスのインスタンス</param>
        protected void AddSubCommand(SubCommandBase i_subCommand)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());
                // Entries are appended at the end, so subcommands run in the order they are added.
                // A null is accepted here, but it makes every later sweep over the list throw
                // SrvcBadValueException.
                SubCommandList.Add(i_subCommand);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                            ModuleErrId.DeviceTarget, ApiCode.CommandBase.AddSubCommand, ex.Message, ex);
                #endregion

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// 実行中のサブコマンドまたは次に実行するサブコマンドが存在するSubCommandを返却
        /// </summary>
        /// <returns>実行中のサブコマンドまたは次に実行するサブコマンド（なければnull）</returns>
        protected virtual SubCommandBase GetNextSubCommand()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());

            SubCommandBase subCommand = null;
            try
            {
                foreach (SubCommandBase tmpSubCommand in SubCommandList)
                {
                    if (tmpSubCommand == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "tmpSubCommand is null.");
                        throw new SrvcBadValueException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.GetNextSubCommand, "tmpSubCommand is null.");
                    }

                    // Example: statuses [Finished, Suspend, Wait] return the second entry.
                    // [Finished, Finished] or an empty list return null, which Execute takes as
                    // the end of the command.
                    if (tmpSubCommand.Status != (uint)ItemBase.StatusKind.Finished)    //未完了であれば
                    {
                        subCommand = tmpSubCommand;
                        break;
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.GetNextSubCommand, ex.Message, ex);
                #endregion

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }

            return subCommand;
        }
        /// <summary>
        /// サブコマンドの実行結果を取得
        /// </summary>
        protected virtual void CollectSubCommandResult()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());

                // Example: for [GetApplicationInfo, X with Result Network, Y with Result
                // NoExecuted], only X's ExecTarget is added.
                foreach (SubCommandBase tmpSubCommand in SubCommandList)
                {
                    if (tmpSubCommand == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "tmpSubCommand is null.");
                        throw new SrvcBadValueException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.CollectSubCommandResult, "tmpSubCommand is null.");
                    }

                    // Results of GetApplicationInfo and CheckAuthState, results still NoExecuted,
                    // and missing ExecTargets are left out so later consumers reading
                    // ApplicationResultType see only real outcomes.
                    if (!(tmpSubCommand is GetApplicationInfo)
                        && !(tmpSubCommand is CheckAuthState)
                        && (tmpSubCommand.ExecTarget != null)
                        && (tmpSubCommand.ExecTarget.Result != ApplicationResultType.NoExecuted))
                    {
                        // GetApplicationInfo,CheckAuthStateの結果はApplicationResultがApplicationResultType.NoneExecなのでセットしない（後でApplicationResultTypeを見てしまうサブコマンドが有る可能性が有る）
                        // 実行前で忘れてる（サブコマンドが実行中ではない）場合も同様
                        mExecTargetList.Add(tmpSubCommand.ExecTarget);
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                            ModuleErrId.DeviceTarget, ApiCode.CommandBase.CollectSubCommandResult, ex.Message, ex);
                #endregion

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// DSL Proxy生成
        /// </summary>
        /// <param name="i_DeviceId">デバイスID</param>
        protected object getDSLProxy(long i_DeviceId)
        {
            object proxy = null;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());
                // Only DIS builds a proxy. EAGLE, LEA and DI return null, and LEAINFO or NONE
                // throw.
                if (CommandKind == ProxyKind.DIS)
                {
                    //初期値
                    string urlIP = getUrlIPAddressString(mDeviceIp);
                    //not null
                    if (string.IsNullOrEmpty(urlIP))
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "IPAddressFamily is invalid.");
                        throw new SrvcGeneralException(
                            ModuleErrId.DeviceTarget,
                            ApiCode.CommandBase.getDSLProxy,
                            "IPAddressFamily is invalid.");
                    }

                    //DISコマンドを取得
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL.DSLWebService disProxy = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL.DSLWebService();            

                    // Loads or reuses the shared DIS settings. The property setter writes them
                    // back into the static cache.
                    WebServiceDis = getWebServiceSetting(WebServiceKind.DIS);

                    disProxy.Url = string.Format("http://{0}:{1}{2}", urlIP, WebServiceDis.port, WebServiceDis.url);
                    disProxy.SoapVersion = System.Web.Services.Protocols.SoapProtocolVersion.Soap11;
                    // A timeout of -1, which getSetteing produces for an empty or unparsable
                    // value, means no time limit for this SOAP client.
                    disProxy.Timeout = WebServiceDis.timeout;
                    // A WebProxy with no address makes requests go straight to the device instead
                    // of through a system-configured proxy.
                    disProxy.Proxy = new System.Net.WebProxy();
                    //UserAgentはバージョン情報
                    disProxy.UserAgent = createUA(disProxy.UserAgent);

                    //Proxyに返却
                    proxy = disProxy;
                }
                else if (CommandKind == ProxyKind.EAGLE || CommandKind == ProxyKind.LEA || CommandKind == ProxyKind.DI)
                {
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "CommandKind Error");
                    throw new SrvcGeneralException(
                            ModuleErrId.DeviceTarget,
                            ApiCode.CommandBase.getDSLProxy,
                            "CommandKind Error");
                }

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                            ModuleErrId.DeviceTarget,
                            ApiCode.CommandBase.getDSLProxy,
                            ex.Message,
                            ex);
                #endregion
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
            return proxy;
        }

        /// <summary>
        /// Returns a new WebServiceBase with the DSLMLXML url, port and timeout copied from the
        /// shared cache. A caller can change its copy without altering the values other commands
        /// read.
        /// </summary>
        protected WebServiceBase getDslmlxmlBase()
        {
            WebServiceBase dslmlXmlBase = null;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());

                // Storing the result again only makes a difference on the first call, when
                // getWebServiceSetting loads the settings.
                mWebServiceDslmlXml = getWebServiceSetting(WebServiceKind.DSLMLXML);
                dslmlXmlBase = new WebServiceBase();
                dslmlXmlBase.url = mWebServiceDslmlXml.url;
                dslmlXmlBase.port = mWebServiceDslmlXml.port;
                dslmlXmlBase.timeout = mWebServiceDslmlXml.timeout;
            }
            catch(SrvcException)
            {
                throw;
            }
            catch(Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                            ModuleErrId.DeviceTarget,
                            ApiCode.CommandBase.getDSLProxy,
                            ex.Message,
                            ex);
                #endregion
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }

            return dslmlXmlBase;
        }

        /// <summary>
        /// Webサービスプロキシを取得する（使用したURL等は保持していないので、必要ならフィールドに保持する）
        /// </summary>
        /// <returns>Webサービスプロキシ</returns>
        protected object getWebServiceProxy()
        {
            // Uses the command's own CommandKind and no SSL location, so EAGLE and LEA endpoints
            // built this way are plain http.
            return getWebServiceProxy(mCommandKind);
        }

        /// <summary>
        /// Webサービスプロキシを取得する（使用したURL等は保持していないので、必要ならフィールドに保持する）
        /// </summary>
        /// <param name="i_proxyKind">取得するプロキシの種類</param>
        /// <returns>Webサービスプロキシ</returns>
        protected object getWebServiceProxy(ProxyKind i_proxyKind)
        {
            // An empty SSL location makes createEndpointAddress build an http address from the
            // configured port.
            return getWebServiceProxy(i_proxyKind, string.Empty);
        }

        /// <summary>
        /// Webサービスプロキシを取得する（使用したURL等は保持していないので、必要ならフィールドに保持する）
        /// </summary>
        /// <param name="i_proxyKind">取得するプロキシの種類</param>
        /// <param name="i_sslLocation">ssl通信先のURL</param>
        /// <returns>Webサービスプロキシ</returns>
        protected object getWebServiceProxy(ProxyKind i_proxyKind, string i_sslLocation)
        {
            object proxy = null;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());

                // URL作成
                string urlIP = getUrlIPAddressString(mDeviceIp);
                // The IP is converted before the kind is examined. Even DI, which builds nothing,
                // fails here for an address that is neither IPv4 nor IPv6.
                if (string.IsNullOrEmpty(urlIP))
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "IPAddressFamily is invalid.");
                    throw new SrvcGeneralException(
                        ModuleErrId.DeviceTarget,
                        ApiCode.CommandBase.getWebServiceProxy,
                        "IPAddressFamily is invalid.");
                }
                // WebServiceプロキシ取得
                if (i_proxyKind == ProxyKind.DIS)
                {
                    // 保持プロキシ取得
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL.DSLWebService disProxy =
                        new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL.DSLWebService();

                    WebServiceDis = getWebServiceSetting(WebServiceKind.DIS);

                    // Built the same way as in getDSLProxy, and also traced with the final URL
                    // below.
                    disProxy.Url = string.Format("http://{0}:{1}{2}", urlIP, WebServiceDis.port, WebServiceDis.url);
                    disProxy.SoapVersion = System.Web.Services.Protocols.SoapProtocolVersion.Soap11;
                    disProxy.Timeout = WebServiceDis.timeout;
                    disProxy.Proxy = new System.Net.WebProxy();
                    // createUA adds the product prefix only if the default User-Agent does not
                    // already start with it.
                    disProxy.UserAgent = createUA(disProxy.UserAgent);

                    proxy = disProxy;
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, "DSLWebService.Url : {0}", disProxy.Url);
                }
            
                else if (i_proxyKind == ProxyKind.EAGLE)
                {
                    // EAGLE uses WCF. The endpoint comes from the shared EAGLE settings, or from
                    // the host and port of i_sslLocation when one is given.
                    mWebServiceEagle = getWebServiceSetting(WebServiceKind.EAGLE);
                    EndpointAddress address = createEndpointAddress(mWebServiceEagle, urlIP, i_sslLocation);

                    MtomMessageEncodingBindingElement mtomEncoding = new MtomMessageEncodingBindingElement();
                    // Both limits are raised to MAX_RECIEVE_DATASIZE, which is 100,000,000 bytes,
                    // so large MTOM replies are not rejected by the default reader quota or buffer
                    // size.
                    mtomEncoding.ReaderQuotas.MaxArrayLength = MAX_RECIEVE_DATASIZE;
                    mtomEncoding.MaxBufferSize = MAX_RECIEVE_DATASIZE;
                    // The binding receives the configured timeout, no outgoing SAML token binding,
                    // the MTOM encoder, the Ssl flag as its security switch, and client
                    // certificates turned on.
                    ClientSamlHttpBinding wsHttpBinding = new ClientSamlHttpBinding(
                                mWebServiceEagle.timeout             // TimeOut
                                , false             // OutgoingSamlTokenBinding
                                , mtomEncoding    // InnerMessageEncodingBindingElement
                                , Ssl              // Security
                                , true              // clientcertificate
                                );
                    // The client is only constructed here. The caller decides when to invoke it
                    // and when to dispose it.
                    proxy = new EagleWebService(wsHttpBinding, address);
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, "EagleWebService.Url : {0}", address.Uri);
                }
                else if (i_proxyKind == ProxyKind.LEA)
                {
                    mWebServiceLea = getWebServiceSetting(WebServiceKind.LEA);
                    EndpointAddress address = createEndpointAddress(mWebServiceLea, urlIP, i_sslLocation);

                    MtomMessageEncodingBindingElement mtomEncoding = new MtomMessageEncodingBindingElement();
                    mtomEncoding.ReaderQuotas.MaxArrayLength = MAX_RECIEVE_DATASIZE;
                    mtomEncoding.MaxBufferSize = MAX_RECIEVE_DATASIZE;
                    // Same binding as for EAGLE, except that LeaSsl decides security.
                    ClientSamlHttpBinding wsHttpBinding = new ClientSamlHttpBinding(
                                mWebServiceLea.timeout             // TimeOut
                                , false             // OutgoingSamlTokenBinding
                                , mtomEncoding    // InnerMessageEncodingBindingElement
                                , LeaSsl              // Security
                                , true              // clientcertificate
                                );
                    proxy = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL.LeaWebService(wsHttpBinding, address);
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, "LeaWebService.Url : {0}", address.Uri);
                }
                else if(i_proxyKind == ProxyKind.LEAINFO)
                {
                    // The information service uses a SOAP client proxy rather than WCF. It is
                    // addressed over http from the shared LEAINFO settings and ignores
                    // i_sslLocation.
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL.LeaInfoWebService leaInfo = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL.LeaInfoWebService();

                    mWebServiceLeaInfo = getWebServiceSetting(WebServiceKind.LEAINFO);

                    leaInfo.Url = string.Format("http://{0}:{1}{2}", urlIP, mWebServiceLeaInfo.port, mWebServiceLeaInfo.url);
                    leaInfo.Timeout = mWebServiceLeaInfo.timeout;
                    // LEAINFO uses SOAP 1.2, unlike the DIS proxy, which uses SOAP 1.1.
                    leaInfo.SoapVersion = System.Web.Services.Protocols.SoapProtocolVersion.Soap12;
                    leaInfo.Proxy = new System.Net.WebProxy();
                    leaInfo.UserAgent = createUA(leaInfo.UserAgent);
                    

                    proxy = leaInfo;
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, "LeaWebService.Url : {0}", leaInfo.Url);
                }
                // WebServiceプロキシ取得
                else if (i_proxyKind == ProxyKind.DI)
                {

                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "CommandKind Error");
                    throw new SrvcGeneralException(
                            ModuleErrId.DeviceTarget,
                            ApiCode.CommandBase.getWebServiceProxy,
                            "CommandKind Error");
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                            ModuleErrId.DeviceTarget,
                            ApiCode.CommandBase.getWebServiceProxy,
                            ex.Message,
                            ex);
                #endregion
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
            // null for DI, otherwise an object of the client type chosen above, which the caller
            // must cast.
            return proxy;
        }
            /// <summary>
            /// WCF EndpointAddress を作成する
            /// </summary>
            /// <param name="i_wsBase">URL情報</param>
            /// <param name="i_ipAddr">IPアドレス</param>
            /// <param name="i_sslLocation">ssl接続のURL</param>
            /// <returns></returns>
            private EndpointAddress createEndpointAddress(WebServiceBase i_wsBase, string i_ipAddr, string i_sslLocation)
        {
            string strAddress = string.Empty;   // プロキシに設定するエンドポイントアドレス
            if (string.IsNullOrEmpty(i_sslLocation))
            {// sslは未使用
                // 「http://IPアドレス:ポート/e-comm/サービス名」
                strAddress = string.Format("http://{0}:{1}{2}", i_ipAddr, i_wsBase.port, i_wsBase.url);

            }
            else
            {// sslを使用
                Uri uri = new Uri(i_sslLocation);
                string host = uri.Host;
                string sslPort = uri.Port.ToString();
                strAddress = string.Format("https://{0}:{1}{2}", host, sslPort, i_wsBase.url);

            }
            EndpointAddress endPoint = new EndpointAddress(strAddress);
            return endPoint;
        }



        /// <summary>
        /// Webサービス設定情報を返却する（使用したURL等は保持していないので、必要ならフィールドに保持する）
        /// </summary>
        /// <returns>Webサービス情報</returns>
        protected WebServiceBase getWebServiceSetting(WebServiceKind i_webServiceKind)
        {
            WebServiceBase wsBase = null;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());

                // Webサービス情報取得
                if (i_webServiceKind == WebServiceKind.DIS)
                {
                    // 保持情報取得
                    if (mWebServiceDis == null)
                    {
                        // Each kind is loaded once and then served from the cache until a
                        // WebService* setter replaces it, even if the settings file changes
                        // meanwhile. Defaults fill in only an empty url or port; the timeout stays
                        // as read.
                        mWebServiceDis = getSetteing(i_webServiceKind);
                        // URLが取得できない場合、デフォルト値設定
                        if (string.IsNullOrEmpty(mWebServiceDis.url))
                        {
                            // Example: a DIS element with port="80" and no url attribute yields
                            // url /dis/disservlet and port 80.
                            mWebServiceDis.url = DEFAULT_DIS_URL;
                        }
                        // ポートが取得できない場合、デフォルト値設定
                        if (string.IsNullOrEmpty(mWebServiceDis.port))
                        {
                            mWebServiceDis.port = DEFAULT_PORT;
                        }
                    }
                    // The cached object itself is returned, not a copy. A caller that changes its
                    // fields changes them for every command.
                    wsBase = mWebServiceDis;
                }
                else if (i_webServiceKind == WebServiceKind.DSLMLXML)
                {
                    // 保持情報取得
                    if (mWebServiceDslmlXml == null)
                    {
                        mWebServiceDslmlXml = getSetteing(i_webServiceKind);
                        // URLが取得できない場合、デフォルト値設定
                        if (string.IsNullOrEmpty(mWebServiceDslmlXml.url))
                        {
                            mWebServiceDslmlXml.url = DEFAULT_DSLML_URL;
                        }
                        // ポートが取得できない場合、デフォルト値設定
                        if (string.IsNullOrEmpty(mWebServiceDslmlXml.port))
                        {
                            mWebServiceDslmlXml.port = DEFAULT_PORT;
                        }
                    }
                    wsBase = mWebServiceDslmlXml;
                }
                else if (i_webServiceKind == WebServiceKind.EAGLE)
                {
                    // 保持情報取得
                    if (mWebServiceEagle == null)
                    {
                        mWebServiceEagle = getSetteing(i_webServiceKind);
                        // URLが取得できない場合、デフォルト値設定
                        if (string.IsNullOrEmpty(mWebServiceEagle.url))
                        {
                            mWebServiceEagle.url = DEFAULT_EAGLE_URL;
                        }
                        // ポートが取得できない場合、デフォルト値設定
                        if (string.IsNullOrEmpty(mWebServiceEagle.port))
                        {
                            mWebServiceEagle.port = DEFAULT_PORT;
                        }
                    }
                    wsBase = mWebServiceEagle;
                }
                else if (i_webServiceKind == WebServiceKind.LEA)
                {
                    // 保持情報取得
                    if (mWebServiceLea == null)
                    {
                        mWebServiceLea = getSetteing(i_webServiceKind);
                        // URLが取得できない場合、デフォルト値設定
                        if (string.IsNullOrEmpty(mWebServiceLea.url))
                        {
                            mWebServiceLea.url = DEFAULT_LEA_URL;
                        }
                        // ポートが取得できない場合、デフォルト値設定
                        if (string.IsNullOrEmpty(mWebServiceLea.port))
                        {
                            mWebServiceLea.port = DEFAULT_PORT;
                        }
                    }
                    wsBase = mWebServiceLea;
                }
                else if (i_webServiceKind == WebServiceKind.LEAINFO)
                {
                    // 保持情報取得
                    if (mWebServiceLeaInfo == null)
                    {
                        mWebServiceLeaInfo = getSetteing(i_webServiceKind);
                        // URLが取得できない場合、デフォルト値設定
                        if (string.IsNullOrEmpty(mWebServiceLeaInfo.url))
                        {
                            mWebServiceLeaInfo.url = DEFAULT_LEAINFO_URL;
                        }
                        // ポートが取得できない場合、デフォルト値設定
                        if (string.IsNullOrEmpty(mWebServiceLeaInfo.port))
                        {
                            mWebServiceLeaInfo.port = DEFAULT_PORT;
                        }
                    }
                    wsBase = mWebServiceLeaInfo;
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "CommandKind Error");
                    // Unreachable for the five defined kinds. Only a value cast from outside the
                    // enum range gets here.
                    throw new SrvcGeneralException(
                            ModuleErrId.DeviceTarget,
                            ApiCode.CommandBase.getDSLProxy,
                            "CommandKind Error");
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                            ModuleErrId.DeviceTarget,
                            ApiCode.CommandBase.getDSLProxy,
                            ex.Message,
                            ex);
                #endregion

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }

            return wsBase;
        }

        /// <summary>
        /// Webサービスの設定情報を返却する
        /// </summary>
        /// <returns>Webサービス情報</returns>
        protected WebServiceBase getSetteing(WebServiceKind i_webServiceKind)
        {
            WebServiceBase wsBase = new WebServiceBase();
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());

                // The settings file is looked up in the application base directory, not the
                // working directory. A missing file fails on the first Read and comes back as
                // SrvcGeneralException.
                string filePath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, CONFIG_FILE);
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, "filePath={0}", filePath);

                using (XmlTextReader reader = new XmlTextReader(filePath))
                {
                    // A null resolver stops the reader from fetching any external DTD or entity
                    // that the file refers to.
                    reader.XmlResolver = null;
                    bool findFlag = false;

                    while (reader.Read())
                    {
                        System.Xml.XmlNodeType type = reader.NodeType;

                        // Only element names are compared, case-sensitively, against the enum
                        // name. The attributes of the first matching element are taken, and the
                        // scan stops there.
                        if (type == XmlNodeType.Element && string.Compare(reader.Name, i_webServiceKind.ToString()) == 0)
                        {//対象ノードだった場合
                            // ノード取得
                            wsBase.url = reader.GetAttribute(ATTR_NAME_URL);
                            wsBase.port = reader.GetAttribute(ATTR_NAME_PORT);

                            //タイムアウト設定
                            string tmpTimeOut = reader.GetAttribute(ATTR_NAME_TIMEOUT);
                            // Timeout handling: "30000" gives 30000, while "abc", an empty value
                            // or a missing attribute give -1.
                            if (tmpTimeOut != null && tmpTimeOut.Length > 0)
                            {
                                int parsedTimeOut;
                                if (int.TryParse(tmpTimeOut, out parsedTimeOut))
                                {
                                    wsBase.timeout = parsedTimeOut;
                                }
                                else
                                {
                                    wsBase.timeout = -1;
                                }
                            }
                            else
                            {//設定値空はタイムアウト無しの設定
                                wsBase.timeout = -1;
                            }

                            // If no element matches, the reader runs to the end of the file. The
                            // new WebServiceBase is then returned with url and port unset, and
                            // getWebServiceSetting replaces those with defaults.
                            findFlag = true;
                        }                        

                        if (findFlag)
                        {
                            break;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                            ModuleErrId.DeviceTarget,
                            ApiCode.CommandBase.getSetteing,
                            ex.Message,
                            ex);
                #endregion

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }

            // Returns a new object on every call. Caching happens only in getWebServiceSetting.
            return wsBase;
        }

        /// <summary>
        /// 認証情報の中で、PasswordからPINを抜き出す(PIN=mPassword)
        /// </summary>
        protected string authInfoCheck()
        {
            /// <summary>装置認証用PIN番号</summary>
            string mPassword = null;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());

                // Only DIS uses a PIN, and it is the Password held in AuthSms. EAGLE, LEA and DI
                // return null without reading DeviceAuth, and LEAINFO or NONE throw.
                if (CommandKind == ProxyKind.DIS)
                {
                    if (DeviceAuth.AuthSms == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "AuthSms is null.");
                        // Returning inside try still runs the finally trace. A missing AuthSms
                        // gives the caller null, the same value the other supported kinds get.
                        return mPassword;
                    }
                    mPassword = DeviceAuth.AuthSms.Password;
                }
                else if (CommandKind == ProxyKind.EAGLE || CommandKind == ProxyKind.LEA || CommandKind == ProxyKind.DI)
                {
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "CommandKind Error");
                    throw new SrvcGeneralException(
                            ModuleErrId.DeviceTarget,
                            ApiCode.CommandBase.authInfoCheck,
                            "CommandKind Error");
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                            ModuleErrId.DeviceTarget,
                            ApiCode.CommandBase.authInfoCheck,
                            ex.Message,
                            ex);
                #endregion

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }

            return mPassword;
        }

        /// <summary>
        /// アプリケーションリストから、指定したアプリケーションIDのアプリケーションを抜き出す
        /// </summary>
        /// <param name="i_appId">検索対象のアプリケーションID</param>
        /// <param name="i_Dslmlxml">機器情報DisclsXml</param>
        /// <returns>アプリケーション情報</returns>
        protected ApplicationDeviceInfoType getAppInfo(string i_appId, DeviceType i_Dslmlxml)
        {
            /// <summary>アプリケーションリスト中の探索用テンポラリ</summary>
            ApplicationDeviceInfoType appInfo = null;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());
                // 導入アプリケーション一覧取得
                if ((i_appId != null) && (i_Dslmlxml != null))
                {
                    // 導入アプリケーション一覧分ループ
                    for (int ii = 0; (i_Dslmlxml.installedApplication != null) && (ii < i_Dslmlxml.installedApplication.Length); ii++)
                    {
                        // Ids are compared ignoring case, and the first match wins. Its six fields
                        // are copied into a new object, so assigning fields on the result leaves
                        // i_Dslmlxml unchanged.
                        if (string.Compare(i_appId, i_Dslmlxml.installedApplication[ii].appDevInfo.id, true) == 0)
                        {
                            appInfo = new ApplicationDeviceInfoType();
                            appInfo.id = i_Dslmlxml.installedApplication[ii].appDevInfo.id;
                            appInfo.version = i_Dslmlxml.installedApplication[ii].appDevInfo.version;
                            appInfo.name = i_Dslmlxml.installedApplication[ii].appDevInfo.name;
                            appInfo.installDate = i_Dslmlxml.installedApplication[ii].appDevInfo.installDate;
                            appInfo.status = i_Dslmlxml.installedApplication[ii].appDevInfo.status;
                            appInfo.appType = i_Dslmlxml.installedApplication[ii].appDevInfo.appType;
                            break;
                        }
                    }
                    // アプリケーションが導入されていない場合
                    if (appInfo == null)
                    {
                        appInfo = new ApplicationDeviceInfoType();
                    }
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Parameter Error.");
                }
            }
            catch (SrvcException)
            {
                // No exception leaves this method. An entry whose appDevInfo is null, for example,
                // makes the general catch below return null.
                appInfo = null;
            }
            catch (Exception ex)
            {
                appInfo = null;
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                #endregion

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
            return appInfo;

        }


        #region デバイス狗朦⇔RMTCORE朦

        /// <summary>
        /// インストール済アプリケーション情報
        /// </summary>
        /// <param name="i_Dslmlxml">機器情報</param>
        protected void setInstAppInfo(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.DeviceType i_Dslmlxml)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());

                if (i_Dslmlxml != null)
                {
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense appLicense = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense();
                    if (appLicense != null)
                    {
                        // Installed applications are stored for DeviceID before the DIS version is
                        // stored, and both writes use the same device id.
                        appLicense.SetInstalledApplication(DeviceID, i_Dslmlxml);
                    }
                    else
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Model.ApplicationLicense Error.");
                    }

                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Device device = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Device();
                    // The version attribute of the DSLML document is recorded as the device's DIS
                    // version.
                    device.SetDisVersion(mDeviceID, i_Dslmlxml.version);
                }
                else
                {
                    // A null i_Dslmlxml writes nothing and is only logged.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Model.ApplicationLicense Error.");
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.setInstAppInfo, ex.Message, ex);
                #endregion
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>IsWLS状態設置</summary>
        protected void setWlsState(bool i_state)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());

                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Device mDevice = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Device();
                // Only the stored value changes. IsWLS on this command keeps the value it received
                // at construction.
                mDevice.SetIsWLS(mDeviceID, i_state);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.setWlsState, ex.Message, ex);
                #endregion
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>IsEagle状態設置</summary>
        protected void setEagleState(DeviceType i_Dslmlxml)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                if ((i_Dslmlxml != null) && (i_Dslmlxml.deviceFunctionInfo != null) && (i_Dslmlxml.deviceFunctionInfo.enableProviders != null))
                {
                    for (int ii = 0; ii < i_Dslmlxml.deviceFunctionInfo.enableProviders.Length; ii++)
                    {
                        // Provider names are compared with "e-comm" ignoring case. Each match
                        // writes true, and this method never stores false.
                        if (string.Compare(ENABLEPROVIDER_ECOMM, i_Dslmlxml.deviceFunctionInfo.enableProviders[ii], true) == 0)
                        {
                            Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Device mDevice = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Device();
                            mDevice.SetIsEagle(mDeviceID, true);
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.setEagleState, ex.Message, ex);
                #endregion
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>IsLEA状態設置</summary>
        protected bool setLeaState(DeviceType i_Dslmlxml)
        {
            bool isLea = false;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                if ((i_Dslmlxml != null) && (i_Dslmlxml.installedApplication != null))
                {
                    for (int ii = 0; ii < i_Dslmlxml.installedApplication.Length; ii++)
                    {
                        // The first entry with the LEA id decides. Status DISABLED or
                        // LICENSEEXPIRED leaves isLea false, and any other status sets it true.
                        if (string.Compare(LEA_APPLICATIONID, i_Dslmlxml.installedApplication[ii].appDevInfo.id, true) == 0)
                        {
                            if ((i_Dslmlxml.installedApplication[ii].appDevInfo.status == ApplicationStatusType.DISABLED) || (i_Dslmlxml.installedApplication[ii].appDevInfo.status == ApplicationStatusType.LICENSEEXPIRED))
                            {
                                break;
                            }
                            isLea = true;

                            break;
                        }
                    }
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Device mDevice = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Device();
                    // The flag is written whenever the installed list exists, so a missing LEA
                    // application stores false. When the list or i_Dslmlxml is null, nothing is
                    // written and false is returned.
                    mDevice.SetIsLEA(mDeviceID, isLea);
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.CommandBase.setLeaState, ex.Message, ex);
                #endregion
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }

            return isLea;
        }
        #endregion

        #region 機器制御操作
        //各サブコマンドの種別ごとに必要になる通信基盤のオブジェクトが違ってくる
        //  - DISサブコマンド (DSL Proxy)
        //  - EAGLEサブコマンド(Web Service Proxy)

        /// <summary>サブコマンドの実行</summary>
        protected virtual bool Execute(SubCommandBase i_subCommand)
        {
            // The base version reports success, so later subcommands keep running. An override
            // that returns false makes Execute finish every remaining subcommand at once.
            return true;
        }
        #endregion

        /// <summary>
        /// 機器メインステートの更新
        /// </summary>
        /// <remarks>
        /// UpdateDeviceState(mDeviceID, DeviceState.ET2_SET_TERMINATE, SetType.set)可能
        /// </remarks>
        public virtual void ChangeStateExecute() { }

        /// <summary>
        /// 認証トークンの更新
        /// </summary>
        public virtual void UpdateSecurityToken() { }

        /// <summary>
        /// 認証トークンの更新判定
        /// </summary>
        /// <param name="i_interval">判定時間(秒)</param>
        public virtual bool CheckUpdateSecurityToken(int i_interval) { return false; }

        /// <summary>
        /// 認証トークンの更新処理
        /// </summary>
        /// <param name="i_token">トークン情報</param>
        /// <param name="i_location">GetTokenのレスポンスから取得できるLocation情報</param>
        /// <param name="i_lastUpdateToken">認証トークンの最終更新日時</param>
        protected DateTime ExecuteUpdateSecurityToken(SecurityToken i_token, string i_location, DateTime i_lastUpdateToken)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());
            DateTime ret = i_lastUpdateToken;
            try
            {

                // Skipped when there is no token or a termination request is pending. The previous
                // time is then returned unchanged, so CheckTokenUpdate keeps measuring from it.
                if ((null != i_token) && (!mIsTerminate))
                {
                    // WLSAccessにURL作成を投げる
                    WLSClient wlsClient = new WLSClient(getUrlIPAddressString(mDeviceIp));
                    // When the token response supplied a location, the client is pointed there
                    // before the token is renewed.
                    if (false == string.IsNullOrEmpty(i_location))
                    {
                        wlsClient.SetTargetLocation(i_location);
                    }
                    wlsClient.RenewToken(i_token);
                    // The time is taken only after RenewToken returns. If renewal fails, the
                    // failure is logged and the old time is returned, so the next CheckTokenUpdate
                    // still reports that an update is due.
                    ret = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                #region 例外処理
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                #endregion
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
            return ret;
        }

        /// <summary>
        /// 認証トークンの更新判定
        /// </summary>
        /// <param name="i_interval">判定時間(秒)</param>
        /// <param name="i_lastUpdateToken">認証トークンの最終更新日時</param>
        /// <returns>判定結果(TRUE：トークンを更新する必要有り　FALSE：トークンを更新する必要無し)</returns>
        protected bool CheckTokenUpdate(int i_interval, DateTime i_lastUpdateToken)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());
            bool ret = false;

            try
            {
                // Elapsed seconds are truncated. With an interval of 300, an elapsed 299.9 s gives
                // 299 and false, while 300.2 s gives 300 and true.
                int lasttime = (int)(DateTime.Now - i_lastUpdateToken).TotalSeconds;
                if (lasttime >= i_interval)
                {
                    ret = true;
                }
            }
            catch
            {
                // Rethrows unchanged. Only the trace in the finally block is added.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
            return ret;
        }


        /// <summary>
        /// サブコマンドの優先度を変更する。
        /// </summary>
        /// <param name="i_priority"></param>
        public void ChangePriority(CommandPriority i_priority)
        {
            // Stores the enum's numeric value, which the Priority getter then reports.
            mPriority = (int)i_priority;
        }

        /// <summary>
        /// DSLML XML取得時のUser-Agentを構築
        /// </summary>
        /// <param name="i_oldUA">すでに作成されているUser-Agentの値</param>
        /// <returns>取得時のUser-Agent</returns>
        private string createUA(string i_oldUA)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceInString());
            string tempUA = i_oldUA;

            try
            {

                // A User-Agent that already starts with the configured product name is left alone,
                // so applying this twice adds nothing. Otherwise the result is "{product}(Device
                // Application Management 2.0; {BUILD_DATE}; Windows) {old value}", with the old
                // value kept at the end.
                if (!i_oldUA.StartsWith(MATCHUA_FORMAT))
                {
                    tempUA = string.Format(BUILDUA_FORMAT, MATCHUA_FORMAT, BUILD_DATE, i_oldUA);
                }
            }
            finally
            {
                // Logged in the finally block, so the value is traced even when an exception
                // leaves the method.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NONE, "User-Agent is {0}", tempUA);
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNCTION, SrvcTrace.TraceOutString());
            }
            return tempUA;
        }

        #endregion


    }

}
