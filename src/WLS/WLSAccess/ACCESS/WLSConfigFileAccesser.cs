/*
 * Reads connection settings from an XML settings file located next to the application's base
 * directory. GetSettingData scans for the first element whose name matches the service name,
 * ignoring case, and builds a WSSetting from its url, port, timeout and proxy attributes. When the
 * file does not exist, it fills in built-in defaults for the Policy and STS services. GetValueData
 * scans the same way for a named element and returns its value attribute. Each call opens the file
 * again, and every error except a missing file in GetSettingData is rethrown to the caller.
 */
using System;
using System.Xml;
using System.IO;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ACCESS {
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ApiCode;
    using Selnevel.ManagementConsole.Plugin.Common.Srvc;

    /// <summary>
    /// Class for accessing the access configuration file.
    /// </summary>
    class WLSConfigFileAccesser {
        //Configurationファイル(Valrotro.Dam.WLS.WlsSetting.config)定義
        private const string CONFIG_FILE = "Valrotro.Dam.WLS.WlsSetting.config";

        /// <summary>
        /// Attribute names read from a matched service element; "url" is mandatory, and the other
        /// three override WSSetting's values only when present and non-empty.
        /// </summary>
        private const string CONFIG_URL = "url";
        private const string CONFIG_PORT = "port";
        private const string CONFIG_TIMEOUT = "timeout";
        private const string CONFIG_PROXY = "proxy";
        private const string CONFIG_VALUE = "value";


        //以下デフォルト値(ファイル読み込み失敗時に使用)
        private const string DEFAULT_POLICYSERVICE_NAME = "Policy";
        private const string DEFAULT_POLICYSERVICE_URL = "/wls/WLSPolicyService.actv";
        private const string DEFAULT_POLICYSERVICE_PORT = "8000";
        /// <summary>
        /// Applied as the SOAP client timeout in PolicyAccesser, which is in milliseconds, so
        /// 180000 means three minutes.
        /// </summary>
        private const int DEFAULT_POLICYSERVICE_TIMEOUT = 180000;
        private const string DEFAULT_STSSERVICE_NAME = "STS";
        private const string DEFAULT_STSSERVICE_URL = "/wls/STSServer.actv";
        private const string DEFAULT_STSSERVICE_PORT = "8000";
        private const int DEFAULT_STSSERVICE_TIMEOUT = 200000;

        /// <summary>
        /// Built once per instance from AppDomain.CurrentDomain.BaseDirectory, so the file is found
        /// beside the application and not in the current working directory.
        /// </summary>
        private string m_settingFilePath;
        #region 関数定義
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WLSConfigFileAccesser() {
            this.m_settingFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_FILE);
        }

        /// <summary>
        /// 設定ファイルから設定情報を取得する
        /// </summary>
        /// <param name="i_serviceName">サービス名（"Policy" or "STS" or "Validation"）</param>
        /// <returns>設定情報。ファイルが存在しないときはデフォルト定義値を返す</returns>
        /// <exception cref="System.Exception">ライブラリ内で発生した例外</exception>
        /// <exception cref="Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcBadValueException">設定ファイルの内容が不正</exception>
        public WSSetting GetSettingData(string i_serviceName) {
            WSSetting wsSetting = new WSSetting(i_serviceName);

            try {
                // XmlReader.Create on a path that does not exist throws FileNotFoundException,
                // which is the only case that switches to defaults below.
                using (XmlReader reader = XmlReader.Create(this.m_settingFilePath)) {

                    bool found = false;
                    while (reader.Read()) {

                        // 要素ノードの場合
                        if (reader.NodeType == XmlNodeType.Element) {
                            // 要素名が「stsname」または「policyname」の場合

                            if (String.Compare(reader.Name, i_serviceName, StringComparison.OrdinalIgnoreCase) == 0) {
                                //urlの取得
                                wsSetting.Url = reader.GetAttribute(CONFIG_URL);
                                // A matched element without a url attribute, or with an empty one,
                                // is rejected with SrvcBadValueException, which the general catch
                                // rethrows.
                                if (String.IsNullOrEmpty(wsSetting.Url)) {
                                    throw new SrvcBadValueException(ModuleErrId.WLSAccess, ApiCode.WLSConfigFileAccesser.GetSettingData, "URL is invalid data.");
                                }

                                //portの取得（設定されていない場合は、DEFAULT_PORTを使用する）
                                string port = reader.GetAttribute(CONFIG_PORT);
                                if ((port != null) && (port.Length != 0)) {
                                    // Parsing and reformatting turns, for example, "08000" into
                                    // "8000"; a non-numeric port throws FormatException, which
                                    // reaches the caller.
                                    wsSetting.Port = Int32.Parse(port).ToString();
                                }

                                //timeoutの取得（設定されていない場合は、DEFAULT_TIMEOUTを使用する）
                                string timeout = reader.GetAttribute(CONFIG_TIMEOUT);
                                if ((timeout != null) && (timeout.Length != 0)) {
                                    // The timeout must also be a valid Int32, or a FormatException
                                    // propagates.
                                    wsSetting.Timeout = Int32.Parse(timeout);
                                }
                                
                                //proxyの取得（設定されていない場合は、DEFAULT_PROXYを使用する）
                                string proxy = reader.GetAttribute(CONFIG_PROXY);
                                if ((proxy != null) && (proxy.Length != 0)) {
                                    // bool.Parse accepts only "true" or "false" in any letter
                                    // case; any other text throws FormatException.
                                    wsSetting.ProxyFlg = bool.Parse(proxy);
                                }

                                found = true;
                            }
                        }

                        // Stops at the first matching element, so a later element with the same
                        // name is never read.
                        if (found) {
                            break;
                        }
                    }
                    // If no element matches, the WSSetting is returned with only the values it was
                    // constructed with.
                    return wsSetting;
                }
            }
            catch (FileNotFoundException) {   //ファイルが存在しないエラー発生時はデフォルト定義値を返す
                //Policyサービスの場合
                if (String.Compare(DEFAULT_POLICYSERVICE_NAME, i_serviceName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The defaults are chosen by comparing the service name with "Policy" and
                    // "STS", ignoring case; any other name, such as "Validation", is returned with
                    // the constructor's values alone.
                    wsSetting.Url = DEFAULT_POLICYSERVICE_URL;
                    wsSetting.Port = DEFAULT_POLICYSERVICE_PORT;
                    wsSetting.Timeout = DEFAULT_POLICYSERVICE_TIMEOUT;
                    wsSetting.ProxyFlg = false;
                }
                //STSサービスの場合
                if (String.Compare(DEFAULT_STSSERVICE_NAME, i_serviceName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    wsSetting.Url = DEFAULT_STSSERVICE_URL;
                    wsSetting.Port = DEFAULT_STSSERVICE_PORT;
                    wsSetting.Timeout = DEFAULT_STSSERVICE_TIMEOUT;
                    wsSetting.ProxyFlg = false;
                }
                // Only a missing file reaches this point; a missing directory raises
                // DirectoryNotFoundException, which is not caught here and is rethrown below.
                return wsSetting;
            }
            catch (Exception) {
                //その他のエラー発生時はエラー
                throw;
            }
        }

        /// <summary>
        /// 設定ファイルから設定情報を取得する
        /// </summary>
        /// <param name="i_getPropertyName">取得したいターゲット( "identifier"を想定 )</param>
        /// <returns>対象要素のバリュー値</returns>
        /// <exception cref="Valrotro.Dam.WLS.WLSAccess.ACCESS.WLSException">ライブラリ内で発生した例外</exception>
        /// <exception cref="System.Exception">ライブラリ内で発生した例外</exception>
        public string GetValueData(string i_getPropertyName) {
            try {

                string value = String.Empty;
                // Returns String.Empty when no element matches, and null when the element exists
                // but has no value attribute.
                using (XmlReader reader = XmlReader.Create(this.m_settingFilePath)) {

                    bool found = false;
                    while (reader.Read()) {

                        // 要素ノードの場合
                        if (reader.NodeType == XmlNodeType.Element) {

                            if (String.Compare(reader.Name, i_getPropertyName, StringComparison.OrdinalIgnoreCase) == 0) {

                                //valueの取得
                                value = reader.GetAttribute(CONFIG_VALUE);

                                found = true;
                            }
                        }

                        if (found) {
                            break;
                        }
                    }
                    // The first element whose name matches, ignoring case, decides the result,
                    // just as in GetSettingData.
                    return value;
                }
            }
            catch (FileNotFoundException) {
                // A missing file is passed on instead of replaced with a default; WLSClient
                // catches it and falls back to its own retry count.
                throw;
            }
            catch (Exception) {

                //その他のエラー発生時はエラー
                throw;
            }
        }
        #endregion
    }
}
