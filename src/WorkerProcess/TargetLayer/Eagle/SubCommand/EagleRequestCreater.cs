/*
 * Builds the byte payloads sent to the device for preference and configuration operations (import,
 * erase, export, restore and distribution) by filling XML data objects and passing them to
 * `Preference` or `Configuration` converters. Every public method catches all exceptions and
 * returns its starting value on failure: an empty string for the unzip step and null for
 * everything else, so callers must test the result before sending. The XML path returned by the
 * unzip method can be passed, with a seed, to the seed-adding method. The restore methods and
 * `GetDistributeData` create temporary files under a working folder and delete that folder in
 * `finally`, whether the call succeeds or not.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer;
using PrefErase = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data.Erase;
using PrefExportReq = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data.ExportReq;
using ConfErase = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Configuration.Data.Erase;
using ConfExportReq = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Configuration.Data.ExportReq;
using PrefData = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data;
using ConfData = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Configuration.Data;
using System.IO;
using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Eagle.SubCommand {
    /// <summary>
    /// Holds no state of its own. Each method creates fresh converter objects, so one instance can
    /// serve any number of calls.
    /// </summary>
    class EagleRequestCreater {

        /// <summary>
        /// 設定の書き込みのRequest生成
        /// </summary>
        /// <param name="i_data">Zipデータ</param>
        /// <param name="i_folderPath">出力先フォルダ</param>
        /// <returns>String</returns>
        public string CreatePreference_ImportDataARequest_Pre(byte[] i_data, string i_folderPath) {
            // Starts as an empty string rather than null, so a failed unzip returns `""`.
            string retFilePath = string.Empty;
            try {
                // zipファイルをunzipし、xmlデータを取得
                retFilePath = new Preference().ConvertZipByteArrToXmlFile(i_data, i_folderPath);

            } catch {
            }
            return retFilePath;
        }

        /// <summary>
        /// 設定の書き込みのRequest生成
        /// </summary>
        /// <param name="i_filePath">ファイルパス</param>
        /// <param name="i_seed">シード</param>
        /// <returns>byte[]</returns>
        public byte[] CreatePreference_ImportDataARequest(string i_filePath, string i_seed) {
            // Stays null if adding the seed throws.
            byte[] retBytes = null;
            try {

                // Seedを追加する
                retBytes = new Preference().AddPreferenceXmlSeed(i_filePath, i_seed);

            } catch {
            }
            return retBytes;
        }

        /// <summary>
        /// 設定の削除のRequest生成
        /// </summary>
        public byte[] CreatePreference_EraseDataARequest(bool i_all, string i_appID) {
            byte[] retBytes = null;
            try {
                PrefErase.PreferenceData data = new PrefErase.PreferenceData();

                // With `i_all`, a single entry with no `Root` expresses "every application" and
                // `i_appID` is ignored. Otherwise the same single entry carries one `Root` holding
                // that `AppID`.
                if (i_all) {
                    data.PreferenceEntry = new PrefErase.PreferenceEntry[1];
                    data.PreferenceEntry[0] = new PrefErase.PreferenceEntry();
                } else {
                    data.PreferenceEntry = new PrefErase.PreferenceEntry[1];
                    data.PreferenceEntry[0] = new PrefErase.PreferenceEntry();
                    data.PreferenceEntry[0].Root = new PrefErase.Root[1];
                    data.PreferenceEntry[0].Root[0] = new PrefErase.Root();
                    data.PreferenceEntry[0].Root[0].AppID = i_appID;
                }

                // Xmlデータを生成
                retBytes = new Preference().ConvertPreferenceData_EraseToBin(data);

            } catch {
            }
            return retBytes;
        }

        /// <summary>
        /// 設定の取り出しのRequest生成
        /// </summary>
        public byte[] CreatePreference_ExportDataARequest(bool i_all, List<string> i_appIDList, string i_seed, string i_schemaVersion) {
            byte[] retBytes = null;
            try {
                PrefExportReq.PreferenceData data = new PrefExportReq.PreferenceData();
                PrefExportReq.Seed s = new PrefExportReq.Seed();

                s.Value = i_seed;
                // The flag is always set to true, and the seed value is passed through unchanged.
                s.encripted = true;
                data.Seed = s;
                // A null or empty schema version leaves `SchemaVersion` at its default instead of
                // writing an empty value.
                if (!string.IsNullOrEmpty(i_schemaVersion)) {
                    data.SchemaVersion = i_schemaVersion;
                }

                if (i_all) {
                    data.PreferenceEntry = new PrefExportReq.PreferenceEntry[1];
                    data.PreferenceEntry[0] = new PrefExportReq.PreferenceEntry();
                } else {
                    data.PreferenceEntry = new PrefExportReq.PreferenceEntry[1];
                    data.PreferenceEntry[0] = new PrefExportReq.PreferenceEntry();
                    // All requested IDs become `Root` items under one entry. For example,
                    // `["A","B"]` gives `Root[0].AppID="A"` and `Root[1].AppID="B"`. An empty list
                    // gives zero roots, and a null list throws inside the try and returns null.
                    data.PreferenceEntry[0].Root = new PrefExportReq.Root[i_appIDList.Count];
                    int idx = 0;
                    foreach (string appID in i_appIDList) {
                        data.PreferenceEntry[0].Root[idx] = new PrefExportReq.Root();
                        data.PreferenceEntry[0].Root[idx].AppID = appID;
                        idx++;
                    }
                }

                // Xmlデータを生成
                retBytes = new Preference().ConvertPreferenceData_ExportReqToBin(data);

            } catch {
            }
            return retBytes;
        }

        /// <summary>
        /// 設定のリストア処理のリクエスト生成
        /// </summary>
        /// <param name="i_data">Zipファイル</param>
        /// <returns>Xmlファイル</returns>
        public byte[] CreateRestorePreference_ImportDataARequest(byte[] i_data) {
            byte[] retBytes = null;
            string xmlFilePath = null;
            try {
                Preference pref = new Preference();

                // Preferenceのファイルを一時フォルダに保存し、ファイルパスを返す
                xmlFilePath = pref.SaveArchivedPrefFileToTemp(i_data);

                // 保存したZipを同じ一時フォルダに展開し、そのXmlを読む
                string entryXml = pref.ConvertZipByteArrToXmlFile(i_data, Path.GetDirectoryName(xmlFilePath));
                // The archive is extracted again into the saved file's folder, and the resulting
                // XML is read back and parsed into preference data.
                PrefData.PreferenceData prefData = pref.ConvertBinToPreferenceData(File.ReadAllBytes(entryXml));

                // A saved file without any PreferenceEntry converts nothing and returns null.
                if (prefData.PreferenceEntry != null) {
                    retBytes = pref.ConvertPreferenceDataToBin(prefData);
                }
            } catch {
            } finally {
                // The path is set only if the save step succeeded, so cleanup runs only when a
                // temp folder exists. It runs on both success and failure.
                if (!string.IsNullOrEmpty(xmlFilePath)) {
                    // 作成した一時ファイルを削除
                    new FileAccess.Utility().TmpRemove(Path.GetDirectoryName(xmlFilePath));
                }
            }
            return retBytes;
        }

        /// <summary>
        /// 構成の削除のRequest生成
        /// </summary>
        public byte[] CreateConfiguration_EraseDataARequest(bool i_all, string i_appID) {
            byte[] retBytes = null;
            try {
                ConfErase.ConfigurationData config = new ConfErase.ConfigurationData();

                // For an erase, the request always has exactly one entry. An `AppInfoType` without
                // an `AppID` stands for all applications.
                ConfErase.AppInfoType appInfo = new ConfErase.AppInfoType();
                if (!i_all) {
                    appInfo.AppID = i_appID;
                }

                config.ConfigurationEntry = new ConfErase.ConfigurationEntry[1];
                config.ConfigurationEntry[0] = new ConfErase.ConfigurationEntry();
                config.ConfigurationEntry[0].Item = appInfo;

                // Xmlデータを生成
                retBytes = new Configuration().ConvertConfigurationData_EraseToBin(config);

            } catch {
            }
            return retBytes;
        }

        /// <summary>
        /// 構成の取り出しのRequest生成
        /// </summary>
        public byte[] CreateConfiguration_ExportDataARequest(bool i_all, List<string> i_appIDList, string i_schemaVersion) {
            byte[] retBytes = null;
            try {
                ConfExportReq.ConfigurationData config = new ConfExportReq.ConfigurationData();
                ConfExportReq.AppInfoType appInfo = new ConfExportReq.AppInfoType();

                if (!string.IsNullOrEmpty(i_schemaVersion)) {
                    config.SchemaVersion = i_schemaVersion;
                }

                // Unlike the preference export, the configuration export uses one entry per
                // application, not one entry with several roots.
                if (i_all) {
                    config.ConfigurationEntry = new ConfExportReq.ConfigurationEntry[1];
                    config.ConfigurationEntry[0] = new ConfExportReq.ConfigurationEntry();
                    config.ConfigurationEntry[0].Item = appInfo;
                } else {
                    // For example, `["A","B"]` produces two `ConfigurationEntry` items, each with
                    // its own `AppInfoType`. An empty list produces an empty entry array.
                    config.ConfigurationEntry = new ConfExportReq.ConfigurationEntry[i_appIDList.Count];
                    int idx = 0;
                    foreach (string appID in i_appIDList) {
                        config.ConfigurationEntry[idx] = new ConfExportReq.ConfigurationEntry();
                        // A new object is needed for each entry. Reusing one reference would make
                        // every entry show the last `AppID` assigned.
                        appInfo = new ConfExportReq.AppInfoType();
                        appInfo.AppID = appID;
                        config.ConfigurationEntry[idx].Item = appInfo;
                        idx++;
                    }
                }

                // Xmlデータを生成
                retBytes = new Configuration().ConvertConfigurationData_ExportReqToBin(config);

            } catch {
            }
            return retBytes;
        }

        /// <summary>
        /// 構成のリストア処理のリクエスト生成
        /// </summary>
        /// <param name="i_data">Zipファイル</param>
        /// <returns>Xmlファイル</returns>
        public byte[] CreateRestoreConfiguration_ImportDataARequest(byte[] i_data) {
            byte[] retBytes = null;
            string xmlFile = null;
            try {
                // Configurationのファイルを一時フォルダに保存し、ファイルパスを返す
                xmlFile = new Configuration().SaveArchivedConfigFileToTemp(i_data);

                // The archive is extracted into the folder of the saved file, so the single
                // cleanup in `finally` removes both.
                string entryXml = new Configuration().ConvertZipByteArrToXmlFile(i_data, Path.GetDirectoryName(xmlFile));
                ConfData.ConfigurationData retVal = new Configuration().ConvertBinToConfigurationData(File.ReadAllBytes(entryXml));
                Configuration conf = new Configuration();

                // If the parsed data has no `ConfigurationEntry`, nothing is converted and null is
                // returned, as in the preference restore.
                if (retVal.ConfigurationEntry != null) {
                    retBytes = conf.ConvertConfigurationDataToBin(retVal);
                }
            } catch {
            } finally {
                if (!string.IsNullOrEmpty(xmlFile)) {
                    // 作成した一時ファイルを削除
                    new FileAccess.Utility().TmpRemove(Path.GetDirectoryName(xmlFile));
                }
            }
            return retBytes;
        }

        /// <summary>
        /// Passes the backup bytes, the list of application IDs to distribute and a working path to
        /// the converter that matches `i_type`. Any other `BackupType` value returns null.
        /// </summary>
        public byte[] GetDistributeData(byte[] i_fileData, List<string> i_distAppIDList, Definition.BackupType i_type) {
            byte[] retByte = null;
            string fileName = string.Empty;
            try {
                // A GUID name gives each call its own working path under the temp folder, so
                // parallel calls do not collide.
                fileName = Path.Combine(Tool.GetTempFilePath(), System.Guid.NewGuid().ToString());
                // Preference
                if (i_type.Equals(Definition.BackupType.Preference)) {
                    retByte = new Preference().DelNoDistributeAppInfo(i_fileData, i_distAppIDList, fileName);
                } else if (i_type.Equals(Definition.BackupType.Configuration)) {
                    retByte = new Configuration().DelNoDistributeAppInfo(i_fileData, i_distAppIDList, fileName);
                }
            } catch {
            } finally {
                // Deletes the working path recursively only if it exists as a directory, even when
                // the converter threw.
                if (Directory.Exists(fileName)) {
                    Directory.Delete(fileName, true);
                }
            }
            return retByte;
        }
    }
}
