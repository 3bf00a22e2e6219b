/*
 * Holds connection settings for one named web service: URL, port, timeout and proxy flag. The
 * public constructor requires the service name, which cannot change afterwards, and fills in port
 * "8000", timeout 100000 and no proxy; the URL stays null until assigned.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ACCESS
{
    /// <summary>
    /// Web Service Setting クラス
    /// </summary>
    internal class WSSetting
    {
        private string m_serviceName;  // サービス名
        private string m_url;          // URL
        /// <summary>
        /// Kept as a string, so no numeric range is checked anywhere in this class.
        /// </summary>
        private string m_port;         // ポート
        /// <summary>
        /// The unit is not fixed here; the value is stored and returned unchanged.
        /// </summary>
        private int m_timeout;         // タイムアウト
        private bool m_proxyFlg;       // プロキシ

        /// <summary>
        /// Defaults applied only by the named constructor; the setters can replace them freely.
        /// </summary>
        private const string DEFAULT_PORT = "8000";
        private const int DEFAULT_TIMEOUT = 100000;
        private const bool DEFAULT_PROXY = false;

        /// <summary>
        /// コンストラクタ : プライベート
        /// </summary>
        private WSSetting() { }

        /// <summary>
        ///  コンストラクタ (パラメータあり）
        /// デフォルト値に設定する
        ///    ポート : 8000
        ///    タイムアウト : 100000
        ///    プロキシ : 不使用
        /// </summary>
        /// <param name="i_serviceName">サービス名</param>
        public WSSetting(string i_serviceName)
        {
            m_serviceName = i_serviceName;
            m_port = DEFAULT_PORT;
            m_timeout = DEFAULT_TIMEOUT;
            m_proxyFlg = DEFAULT_PROXY;
        }

        /// <summary>
        /// サービス名
        /// </summary>
        public string ServiceName
        {
            get
            {
                return m_serviceName;
            }
        }

        /// <summary>
        /// URL
        /// </summary>
        public string Url
        {
            get
            {
                return m_url;
            }
            set
            {
                // Setters store values as given with no validation, so empty or null URLs are
                // accepted.
                m_url = value;
            }
        }

        /// <summary>
        /// ポート
        /// </summary>
        public string Port
        {
            get
            {
                return m_port;
            }
            set
            {
                m_port = value;
            }
        }

        /// <summary>
        /// タイムアウト
        /// </summary>
        public int Timeout
        {
            get
            {
                return m_timeout;
            }
            set
            {
                m_timeout = value;
            }
        }

        /// <summary>
        /// プロキシ
        /// </summary>
        public bool ProxyFlg
        {
            get
            {
                return m_proxyFlg;
            }
            set
            {
                m_proxyFlg = value;
            }
        }
    }
}
