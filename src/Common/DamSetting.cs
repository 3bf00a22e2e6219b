/*
 * Reads the plugin's XML settings file and exposes single values through static getters, each
 * falling back to a built-in default. Every getter calls GetSettings, which looks for the file in
 * the application base directory and then under its bin subfolder. It deserializes the file into
 * XML.Settings and returns null when neither file exists or parsing fails. Nothing is cached, so
 * each call reopens and reparses the file, and edits to it are seen on the next call. The getters
 * differ in what they check: some test only for a null result, others also test a sub-element or a
 * value range.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.XML;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common
{
    /// <summary>
    /// DAMの設定情報を管理するクラス。(シリアライズ)
    /// </summary>
    [Serializable]
    public sealed class DamSetting
    {
        /// <summary>
        /// This name is tried first, directly under the application base directory; the
        /// bin-relative name on the next line is the second candidate.
        /// </summary>
        private const string FILENAME_SETTINGS_FOR_EXE = "Valrotro.Dam.Settings.xml";
        private const string FILENAME_SETTINGS_FOR_ASP = @"bin\Valrotro.Dam.Settings.xml";
        /// <summary>
        /// These limits are returned when the file or its Limit element cannot be read; a value
        /// present in the file is passed through without any range check.
        /// </summary>
        private const int APP_MAX = 100;
        private const int LIC_MAX = 2000;
        private const bool DEFAULT_INITIALIZE_INSTALL = false;
        private const bool DEFAULT_ENABLEBASIC = false;
        private const bool DEFAULT_STARTSUBDISCOVERY = true;
        /// <summary>
        /// The fallback ports apply both when the file is missing and when a configured port falls
        /// outside the 1 to 65535 range below.
        /// </summary>
        private const int DEFAULT_DOWNLOADURLPORT = 80;
        private const int DEFAULT_DOWNLOADURLPORT_HTTPS = 443;
        private const DownloadUrlType DEFAULT_DOWNLOADURL = DownloadUrlType.HTTP;
        private const int DOWNLOADURLPORT_MIN = 1;
        private const int DOWNLOADURLPORT_MAX = 65535;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private DamSetting() { }

        /// <summary>
        /// アプリケーションの最大数を返す。
        /// </summary>
        /// <returns>アプリケーションの最大数</returns>
        public static int GetApplicationLimit()
        {
            // A missing file and a missing Limit element both yield 100; otherwise
            // Limit.Application is returned as stored, including zero or negative values.
            XML.Settings settings = GetSettings();
            if (settings == null || settings.Limit == null)
            {
                return APP_MAX;
            }
            else
            {
                return settings.Limit.Application;
            }
        }

        /// <summary>
        /// ライセンスの最大数を返す。
        /// </summary>
        /// <returns>ライセンスの最大数</returns>
        public static int GetLicenseLimit()
        {
            // Uses the same fallback pattern as GetApplicationLimit, with 2000 as the default.
            XML.Settings settings = GetSettings();
            if (settings == null || settings.Limit == null)
            {
                return LIC_MAX;
            }
            else
            {
                return settings.Limit.License;
            }
        }

        /// <summary>
        /// 一括インストール時の初期インストール有無を返す。
        /// </summary>
        /// <returns>一括インストール時の初期インストール有無</returns>
        public static bool GetInitializeInstallSetting()
        {
            // Returns false unless the file loads and contains a StartOption element.
            XML.Settings settings = GetSettings();
            if (settings == null || settings.StartOption == null)
            {
                return DEFAULT_INITIALIZE_INSTALL;
            }
            else
            {
                return settings.StartOption.InitializeInstall;
            }
        }

        /// <summary>
        /// DAMの設定を返す。
        /// </summary>
        /// <returns>DAMの設定。取得できなければnull。</returns>
        public static XML.Settings GetDamSettings()
        {
            // Gives callers the whole deserialized object, or null, without applying any of the
            // per-value defaults used by the other getters.
            return GetSettings();
        }

        /// <summary>
        /// EnableBasicを返す。
        /// </summary>
        /// <returns>EnableBasic</returns>
        public static bool GetEnableBasic()
        {
            XML.Settings settings = GetSettings();
            if (settings == null)
            {
                // Only a missing or unreadable file reaches this default; when the file loads,
                // EnableBasic holds whatever the deserializer produced for it.
                return DEFAULT_ENABLEBASIC;
            }
            else
            {
                return settings.EnableBasic;
            }
        }

        /// <summary>
        /// 起動時のサブネット探索を行わない設定かを返す。
        /// </summary>
        /// <returns>起動時のサブネット探索を行わない設定時にfalse</returns>
        public static bool GetStartSubDiscovery()
        {
            XML.Settings settings = GetSettings();
            if (settings == null)
            {
                return DEFAULT_STARTSUBDISCOVERY;
            }
            else
            {
                return settings.StartSubDiscovery;
            }
        }

        /// <summary>
        /// URLからデバイスにダウンロードする時に使用するHTTP用ポートを返す。
        /// </summary>
        /// <returns>URLからデバイスにダウンロードする時に使用するHTTP用ポート</returns>
        public static int GetDownLoadUrlPort()
        {
            XML.Settings settings = GetSettings();
            // Out-of-range values are replaced rather than clamped: 0 and 70000 both give 80,
            // while 8080 is returned unchanged.
            if (settings == null || (settings.DownLoadUrlPort < DOWNLOADURLPORT_MIN) || (DOWNLOADURLPORT_MAX < settings.DownLoadUrlPort))
            {
                return DEFAULT_DOWNLOADURLPORT;
            }
            else
            {
                return settings.DownLoadUrlPort;
            }
        }

        /// <summary>
        /// URLをデバイスにダウンロードする時に使用するHTTPS用ポートを返す。
        /// </summary>
        /// <returns>URLからデバイスにダウンロードする時に使用するHTTPS用ポート</returns>
        public static int GetTlsDownLoadUrlPort()
        {
            XML.Settings settings = GetSettings();
            // Uses the same validation as the HTTP port, with 443 as the fallback: 0 gives 443,
            // and 8443 stays 8443.
            if (settings == null || (settings.DownLoadUrlPortForHTTPS < DOWNLOADURLPORT_MIN) || (DOWNLOADURLPORT_MAX < settings.DownLoadUrlPortForHTTPS))
            {
                return DEFAULT_DOWNLOADURLPORT_HTTPS;
            }
            else
            {
                return settings.DownLoadUrlPortForHTTPS;
            }
        }
        
        /// <summary>
        /// URLからデバイスにダウンロードする時に使用するプロトコルを返す。
        /// </summary>
        /// <returns>デバイスによってかわる。</returns>
        public static Definition.DownloadUrlType GetDownLoadUrl()
        {
            XML.Settings settings = GetSettings();
            // The name is uppercased before Enum.IsDefined because that check is case sensitive,
            // and Enum.Parse then ignores case. For example, "http" becomes "HTTP", matches
            // DownloadUrlType.HTTP and parses to it, while an empty value or an undefined name
            // falls back to HTTP.
            if (settings == null || (string.IsNullOrEmpty(settings.DownLoadUrl)) || (false == Enum.IsDefined(typeof(DownloadUrlType), settings.DownLoadUrl.ToUpper()) ))
            {
                return DEFAULT_DOWNLOADURL;
            }
            else
            {
                return (Definition.DownloadUrlType)Enum.Parse(typeof(Definition.DownloadUrlType), settings.DownLoadUrl, true);
            }
        }

        /// <summary>
        /// ヘルプを非表示にするロケールIDのリストを返す。
        /// </summary>
        /// <returns>ロケールIDのListを返す。</returns>
        public static string[] GetHideHelpTargetLocale()
        {
            XML.Settings settings = GetSettings();
            string[] hideHelpTargetLocale = null;
            // Returns null when no settings could be loaded, and otherwise the HideHelp array as
            // deserialized, which may itself be null; callers must handle both.
            if (settings != null)
            {
                hideHelpTargetLocale = settings.HideHelp;
            }

            return hideHelpTargetLocale;
        }


        /// <summary>
        /// DAMの固定値を取得する。
        /// </summary>
        /// <returns>取得した値。取得した値がなければnull。</returns>
        private static Settings GetSettings()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Progress, SrvcTrace.TraceInString());

            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FILENAME_SETTINGS_FOR_EXE);
            if (false == File.Exists(fileName))
            {
                // Exeで無ければASPも見に行く
                fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FILENAME_SETTINGS_FOR_ASP);

                // When neither candidate exists, the name is cleared to an empty string, which the
                // length test below treats as no file.
                if (false == File.Exists(fileName))
                {
                    // exe and asp settings file does not exists.
                    fileName = string.Empty;
                }
            }

            Settings settings = null;
            if (0 < fileName.Length)
            {
                // The stream is opened outside the try block, so an error while opening the file
                // reaches the caller of the getter instead of producing null. FileShare.Read lets
                // other readers open the file at the same time.
                using (FileStream streamer = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    XmlSerializer serializer = null;
                    System.Xml.XmlReader xmlReader = null;
                    try
                    {
                        serializer = new XmlSerializer(typeof(Settings));

                        using (System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(streamer))
                        {
                            // Clearing the resolver stops the reader from fetching external
                            // resources that the document references, such as a DTD.
                            reader.XmlResolver = null;
                            xmlReader = reader;
                            settings = (Settings)serializer.Deserialize(xmlReader);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any deserialization failure, such as malformed XML or elements that do
                        // not fit Settings, is only traced. settings stays null, so every getter
                        // falls back to its default.
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    }
                }
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Progress, SrvcTrace.TraceOutString());
            return settings;
        }
    }
}
