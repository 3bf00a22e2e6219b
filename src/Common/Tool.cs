/*
 * Provides static helpers for the device application management plugin: building unique temporary
 * file names, reading the current user id from the HTTP request context, finding this plugin's id
 * by its display name, forming a fixed temporary folder path and normalizing device serial
 * numbers. Its two RecoverCheck methods map result codes to a yes or no answer on whether
 * device-side information can be fetched, returning true only for the listed results tied to
 * operations on the device. The methods share no mutable state; the static fields are constants
 * for names, folder parts and serial-number rules. getUserId needs an active HTTP request, and
 * getPluginId queries the framework's plugin list on every call.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Web;
using Selnevel.ManagementConsole.Framework.Plugin.Bll;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common
{ 
    /// <summary>
    /// Commonライブラリーの為のツールクラス。
    /// </summary>
    [Serializable]
    public sealed class Tool
    {
        /// <summary>
        /// プラグイン名を表示。
        /// </summary>
        private static readonly string PLUGIN_NAME = "Device Application Management";

        /// <summary>
        /// Temporary作成時にフォルダにつける名称を表示。
        /// </summary>
        public static readonly string FOLDERHEAD = "Dam_";

        /// <summary>
        /// Temporaryフォルダ名を表示。
        /// </summary>
        public static readonly string TEMPORARYFOLDERPATH = @"3652840C-25E1-4a36-B76D-353B3F73638B\";

        /// <summary>
        /// スペシャルSerialNumberを作る時に変換するデバイスの種類のためのSerialNumber頭文字表示
        /// </summary>
        private static readonly string SERIALHEAD = "000085";

        /// <summary>
        /// コロンを表示。
        /// </summary>
        private static readonly char COLON = ':';

        /// <summary>
        /// スペシャルSerialNumberを作る時に変換するデバイスの種類のためのSerialNumber長さ表示
        /// </summary>
        private static readonly int SERIALLENGTH = 12;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Tool()
        {
        }

        /// <summary>
        /// ユニークなファイル名を作成します。
        /// </summary>
        /// <param name="i_path">作成するファイルパス名[nullは相対パス(作成時にカレントディレクトリが使用される)][拡張子を指定する場合は、拡張子無しのファイル名]</param>
        /// <param name="i_ext">拡張子の指定(文字列のみ。".は先頭につけなくてよい")</param>
        /// <returns>生成されたファイル生成文字列を返します。</returns>
        public static string mkUniqName(string i_path, string i_ext)
        {
            // パス無指定(null指定時は現在のパスになる)または拡張子指定時
            if (null == i_path)
            {
                // A null path is replaced by an empty string before it is handed to
                // TempFileCollection.
                i_path = string.Empty;
            }
            // Both null and empty extensions fall back to "tmp"; string == compares contents, so
            // any empty string matches.
            if (null == i_ext || string.Empty == i_ext)
            {
                i_ext = "tmp";
            }

            // A new collection is created per call, so each result comes from a fresh random base
            // name. AddExtension joins that base path and the extension with a dot, and passing
            // true as keepFile marks the file to be kept rather than removed when the collection
            // deletes its files.
            TempFileCollection fileClass = new TempFileCollection(i_path);
            return fileClass.AddExtension(i_ext, true);
        }

        /// <summary>
        /// ユニークなファイル名を作成します。
        /// </summary>
        /// <param name="i_path">作成するファイルパス名（拡張子を指定する場合は、拡張子無しのファイル名）</param>
        /// <param name="i_head">一時ファイルの頭文字</param>
        /// <param name="i_ext">拡張子の指定(文字列のみ。".は先頭につけなくてよい")</param>
        /// <returns>生成されたファイル生成文字列を返します。</returns>
        private static string uniqFileName(string i_path, string i_head, string i_ext)
        {
            // Head and extension are concatenated into one extension string, so head "log" with
            // ext "txt" yields a name ending in ".logtxt" after the random base.
            return mkUniqName(i_path, i_head + i_ext);
        }

        /// <summary>
        /// HttpContextのユーザーID取得メソッド。
        /// </summary>
        /// <returns>取得したユーザーID。</returns>
        public static long getUserId()
        {
            long result = 0;
            // HttpContext.Current is set only on a thread serving an HTTP request, so this must be
            // called from such a thread. The value is read from the per-request Items bag under
            // the key "user id".
            object _messageId = HttpContext.Current.Items["user id"];

            // Only a boxed long is accepted: a missing entry or a value stored as another type,
            // such as int, leaves the result at 0.
            if (_messageId is long)
            {
                result = (long)_messageId;
            }

            return result;
        }
        
        /// <summary>
        /// プラグインのIDを取得するメソッド。
        /// </summary>
        /// <returns>プラグインID</returns>
        public static int getPluginId()
        {
            // Stays 0 when no plugin in the list carries the expected name, so 0 doubles as not
            // found.
            int pluginId = 0;

            // Frameworkでプラグインを取得するメソッド呼んで
            List<PluginInformation> pluginList = new Framework.Plugin.Bll.Plugin().GetPluginInformations();

            // 取得したリストからアプリケーション管理プラグインのプラグインIDを探す。
            for (int i = 0; i < pluginList.Count; i++)
            {
                // プラグイン名が一致したら、Listからプラグインを指すIDを取得して、ループを抜ける。
                if (0 == string.Compare(PLUGIN_NAME, pluginList[i].PluginName, true))
                {
                    // The comparison ignores case, so "device application management" also
                    // matches. The first matching entry wins, and later entries with the same name
                    // are never examined.
                    pluginId = pluginList[i].PluginId;
                    break;
                }
            }

            // ループが終わり、プラグインIDを返す。
            return pluginId;
        }

        /// <summary>
        /// TempFileフォルダーのパスを取得します。
        /// </summary>
        /// <returns>フォルダーのパス。</returns>
        public static string GetTempFilePath()
        {
            // Path.GetTempPath points at the current user's temp folder, and the folder part ends
            // in a backslash, so the result ends in a separator and file names can be appended
            // directly. The folder itself is not created here.
            string path = string.Empty;
            try
            {
                // ユーザーの一時フォルダーのパスに、“Dam_3652840C-25E1-4a36-B76D-353B3F73638B\”を足したパスを作成。
                path = Path.Combine(Path.GetTempPath(), FOLDERHEAD + TEMPORARYFOLDERPATH);
            }
            catch
            {
                // The bare throw rethrows the original exception with its stack trace, so callers
                // see the same error as they would without the try block.
                throw;
            }

            // パスを返す。
            return path;
        }
        
        /// <summary>
        /// プラグイン名を取得するメソッド。
        /// </summary>
        /// <returns>プラグイン名</returns>
        public static string getPluginName()
        {
            return PLUGIN_NAME;
        }

        /// <summary>
        /// シリアルナンバーを変換するメソッド。
        /// </summary>
        /// <param name="i_MacAddress">MacAddress</param>
        /// <param name="i_ProductType">ProductType</param>
        /// <param name="i_SerialNumber">SerialNumber</param>
        /// <returns>変換済みシリアルナンバー</returns>
        public static string ConvertSerialNumber(string i_MacAddress, int i_ProductType, string i_SerialNumber)
        {
            // Starts from the input, so serials of other product types, and serials that fit
            // neither rule below, are returned unchanged.
            string convertSerialNumber = i_SerialNumber;

            try
            {
                // 特定の機種のときはSerialNumber変換。
                if ((int)ProductType.DynamicSegment == i_ProductType 
                    || (int)ProductType.Shooter == i_ProductType)
                {
                    // SerialNumberがnullだったとき。
                    if (string.IsNullOrEmpty(i_SerialNumber))
                    {
                        // Reached only for a null or empty serial; a null MAC address throws here
                        // and the exception propagates. The first two colon-separated groups are
                        // skipped and the rest appended, so "00:11:22:33:44:55" gives "22334455".
                        // Because string concatenation treats null as empty, a null serial still
                        // produces that string.
                        string[] macArray = i_MacAddress.Split(new char[] { COLON });
                        // A MAC with fewer than three groups appends nothing, leaving the original
                        // null or empty serial as the result.
                        for (int i = 2; i < macArray.Length; i++)
                        {
                            convertSerialNumber += macArray[i];
                        }
                    }
                    // SerialNumberがあるとき。
                    else if (i_SerialNumber.Length == SERIALLENGTH && i_SerialNumber.StartsWith(SERIALHEAD))
                    {
                        // Applies only to a 12-character serial starting with "000085". Dropping
                        // the first four characters keeps the last eight, so "000085123456"
                        // becomes "85123456".
                        convertSerialNumber = i_SerialNumber.Substring(4);
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged, preserving the stack trace; the method adds no handling of
                // its own.
                throw;
            }
            return convertSerialNumber;
        }

        /// <summary>
        /// InfomationManifestをデバイスから取得する為の、AppResultの値がデバイスの電源ON状態で取得可能化不可能化を判定するメソッド。
        /// </summary>
        /// <param name="i_result">AppResult</param>
        /// <returns>取得可能）true 取得不可能）false</returns>
        public static bool RecoverCheck_AppResult(ApplicationResultType i_result)
        {
            bool returnResult = false;

            // Results from operations carried out on the device map to true. Results produced only
            // on the management server, and any value not listed, map to false through the shared
            // default label.
            switch (i_result)
            {
                // Every label from here to the break shares one body, so adding a result code to
                // this group makes it count as retrievable.
                case ApplicationResultType.InstallApplication:                  //アプリケーションのインストール
                case ApplicationResultType.UninstallApplication:                //アプリケーションのアンインストール
                case ApplicationResultType.StartApplication:                    //アプリケーションの始動
                case ApplicationResultType.StopApplication:                     //アプリケーションの停止
                case ApplicationResultType.UpdateLicense:                       //ライセンスファイルの変更
                case ApplicationResultType.DeviceAuth:                          //デバイス認証処理
                case ApplicationResultType.VerifyPassword:                      //パスワード認証処理のデバイスでのエラー発生
                case ApplicationResultType.Remoting:                            //アプリケーション管理サーバとの通信
                case ApplicationResultType.Timeout:                             //タイムアウト
                case ApplicationResultType.Network:                             //通信
                case ApplicationResultType.NoAuthData:                          //AuthenticationServerからの認証情報取得失敗
                case ApplicationResultType.StopApplicationFault:                //アプリケーション停止要求に失敗
                case ApplicationResultType.ApplicationRunning:                  //アプリケーション実行中エラー
                case ApplicationResultType.DistributePreference:                //Preference配布
                case ApplicationResultType.DeletePreference:                    //Preference削除
                case ApplicationResultType.DistributeConfiguration:             //Configuration配布
                case ApplicationResultType.DeleteConfiguration:                 //Configuration削除
                case ApplicationResultType.Backup:                              //バックアップ要求
                case ApplicationResultType.Restore:                             //リストア要求
                case ApplicationResultType.VerifyPassword_DeviceTime:           //パスワード認証処理のデバイスでのエラー発生
                case ApplicationResultType.VerifyPassword_DomainCredential:     //パスワード認証処理のデバイスでのエラー発生
                case ApplicationResultType.VerifyPassword_LocalCredential:      //パスワード認証処理のデバイスでのエラー発生
                case ApplicationResultType.VerifyPassword_AD:                   //パスワード認証処理のデバイスでのエラー発生
                case ApplicationResultType.VerifyPassword_Setting:              //パスワード認証処理のデバイスでのエラー発生
                case ApplicationResultType.VerifyPassword_UnmatchedAuthType:    //パスワード認証処理のデバイスでのエラー発生
                case ApplicationResultType.VerifyPassword_UnmatchedDomain:      //パスワード認証処理のデバイスでのエラー発生
                case ApplicationResultType.VerifyPassword_LockOutError:			//パスワード認証処理のデバイスでのエラー発生
                case ApplicationResultType.DistributeSetting:                   //Setting.xml配布
                case ApplicationResultType.DeleteSetting:                       //Setting.xml削除
                case ApplicationResultType.HttpsRequiredError:                  //ConfigurationサーバがHTTPSを必要とする
                case ApplicationResultType.ApplicationStateFault:               //アプリケーションのステートでバックアップリストアが出来ない
                case ApplicationResultType.DeviceShutdown:                      //DeviceApplicationManagementの管理するデータ変更後のデバイスシャットダウン
                case ApplicationResultType.ProcessingApplicationInfo:           //DeviceApplicationManagement -要記憶情報-リスト
                    returnResult = true;
                    break;
                // アプリケーション管理サーバー上の処理のみが対象のAppResult。
                case ApplicationResultType.GetApplicationInfo:                  //Application.xmlの取得要求 要記憶情報だが、ユーザがアクション開始したものではない。
                // These labels fall through to default and return the same false as an unlisted
                // value, so listing them here changes nothing. A code is treated as retrievable
                // only when it is placed in the true group above.
                case ApplicationResultType.NativeInstall:                       //Native Install処理の開始
                case ApplicationResultType.RebootApplication:                   //アプリケーション管理サーバへの再起動要求
                case ApplicationResultType.ThreadPool:                          //スレッドプール
                case ApplicationResultType.Terminate:                           //アプリケーション管理サーバ上の停止処理
                case ApplicationResultType.DB:                                  //データベースのエラー発生
                case ApplicationResultType.Others:                              //その他のエラー
                case ApplicationResultType.NoAppLic:                            //アプリケーションライセンスが取得出来ません
                case ApplicationResultType.LicenseFileSaveError:                //ライセンスファイルの保存に失敗
                case ApplicationResultType.LicenseFileFault:                    //有効期限切れ台数制限
                case ApplicationResultType.UsedLicenseFileFault:                //ライセンスファイルの使用期限切れ
                case ApplicationResultType.OverfullApplication:                 //アプリケーションの制限を超えて処理
                case ApplicationResultType.AlreadyUninstall:                    //アプリケーションが登録されていない
                case ApplicationResultType.NoTarget:                            //対象なし
                case ApplicationResultType.GetWLSState:                         //WLSの動作状態取得
                case ApplicationResultType.OptionNone:                          //処理の必要なし
                case ApplicationResultType.CapacityFull:                        //容量超過により処理失敗
                case ApplicationResultType.BackupDataFull:                      //バックアップ最大数を超過
                case ApplicationResultType.NoBackupData:                        //バックアップデータ 不存在
                case ApplicationResultType.InvalidPreferenceData:               //不正なPreference
                case ApplicationResultType.NonCorrespondsPreference:            //機種不一致Preference
                case ApplicationResultType.NonCorrespondsConfiguration:         //機種不一致Configuration
                case ApplicationResultType.SuccessNecessaryToReboot:            //再起動要求有りのDevice処理終了
                case ApplicationResultType.SettingsFileInvalid:                 //Settingのフォーマット不正
                case ApplicationResultType.ApplicationNotInstalled:             //アプリケーションがデバイスにインストールされていない
                case ApplicationResultType.EnableApplicationOver:               //Enable可能数以上の起動要求
                case ApplicationResultType.NecessaryApplicationStop:            //より優先度の高いアプリケーションが起動中
                case ApplicationResultType.ChangeApplicationInfo:               //Application.xml途中状態
                case ApplicationResultType.FlagmentBandleReserveUpdate:			// 断片バンドル：「予約アップデート」状態
				case ApplicationResultType.FlagmentBandleReserveUninstall:		// 断片バンドル：「予約アンインストール」状態
				case ApplicationResultType.FlagmentHostReserveUpdate:			//【ホストレット】断片バンドル突合状態通知：「予約即時」状態で更新通知を受けた
				case ApplicationResultType.FlagmentBandleLicenseUninstall:		// 断片バンドル：「ライセンス削除」状態
				case ApplicationResultType.ManifestInvalid:						// マニフェスト取得処理のエラー発生
				case ApplicationResultType.FlagmentBandleReserveEnable:			//断片バンドル：予約起動処理が次回起動時多重時
				case ApplicationResultType.FlagmentBandleReserveDisable:		//断片バンドル：予約停止処理が次回停止時多重時
                case ApplicationResultType.NotRedistributionModule:              //組み込み不可
                case ApplicationResultType.InvalidPermissionNotInstall:          //サーバ未完了依頼起動可否確認での不許可要求
                case ApplicationResultType.ApplicationLock:                     //アプリケーション操作不可状態
                default:

                    returnResult = false;
                    break;
            }

            return returnResult;
        }

        /// <summary>
        /// InfomationManifestをデバイスから取得する為の、DeviceResultの値がデバイスの電源ON状態で取得可能化不可能化を判定するメソッド。
        /// </summary>
        /// <param name="i_deviceStatus">DeviceResult</param>
        /// <returns>取得可能）true 取得不可能）false</returns>
        public static bool RecoverCheck_DeviceResult(DeviceResultType i_deviceStatus)
        {
            // Mirrors RecoverCheck_AppResult for device result codes: the same device-operation
            // group returns true, while server-side outcomes, including Success, return false.
            bool returnResult = false;

            switch (i_deviceStatus)
            {
                // サーバ上での結果のみ。
                case DeviceResultType.Success:                  //処理成功
                // Outcomes decided on the server, success and partial success included, share the
                // false body below. An unlisted code would reach the same false through default.
                case DeviceResultType.SuccessStartAfterReboot:  //「再起動後開始」次回起動通知成功
                case DeviceResultType.Error:                    //処理失敗	
                case DeviceResultType.ErrorPartial:             //処理失敗（一部デバイスに失敗した時）
                case DeviceResultType.RebootDevice:             //デバイス再起動処理要求	
                case DeviceResultType.GetApplicationInfo:       //Application.xmlの取得要求	
                case DeviceResultType.RebootApplication:        //アプリケーションの再起動要求	
                case DeviceResultType.SetLicenseFile:           //ライセンスファイルの登録要求	
                case DeviceResultType.ThreadPool:               //スレッドプール		
                case DeviceResultType.Terminate:                //アプリケーションサーバーの停止処理	
                case DeviceResultType.File:                     //ファイルシステムのエラー発生（機種依存ファイルの読込み、書込みのエラー）	
                case DeviceResultType.DB:                       //アプリケーション管理サーバのDBのエラー発生	
                case DeviceResultType.NoAppLic:                 //ライセンスが未登録エラー	
                case DeviceResultType.LicenseFileSaveError:     //ライセンスファイルの保存に失敗	
                case DeviceResultType.LicenseFileFault:         //ライセンスファイル台数制限	
                case DeviceResultType.UsedLicenseFileFault:     //ライセンスファイルの使用台数制限	
                case DeviceResultType.OverfullApplication:      //アプリケーションの制限を超えて処理	
                case DeviceResultType.AlreadyUninstall:         //アプリケーションが登録されていない
                case DeviceResultType.NoTarget:                 //対象なし	
                case DeviceResultType.OptionNone:               //処理の必要なし	
                case DeviceResultType.CapacityFull:             //容量超過により処理失敗	
                case DeviceResultType.Partial:                  //一部成功	
                case DeviceResultType.BackupDataFull:           //バックアップ最大数を超過	
                case DeviceResultType.NoBackupData:             //バックアップデータ不存在	
                case DeviceResultType.InvalidPreferenceData:    //不正な機器設定	
                case DeviceResultType.Others:                   //その他のエラー	
                case DeviceResultType.NonCorrespondsPreference: //機種不一致Preference
                case DeviceResultType.NonCorrespondsConfiguration:  //機種不一致Configuration
                case DeviceResultType.SuccessNecessaryToReboot:     //再起動要求有りで正常終了

                    // Because Success and SuccessNecessaryToReboot land here, a successful
                    // server-side result does not by itself mark device information as
                    // retrievable.
                    returnResult = false;
                    break;

                // デバイスの操作関連。
                case DeviceResultType.InstallApplication:           //アプリケーションのインストール
                // These device-operation codes carry the same names as their ApplicationResultType
                // counterparts in the true group above, and they are the only values that yield
                // true here.
                case DeviceResultType.UninstallApplication:         //アプリケーションのアンインストール
                case DeviceResultType.StartApplication:             //アプリケーションの始動
                case DeviceResultType.StopApplication:              //アプリケーションの停止
                case DeviceResultType.UpdateLicense:                //ライセンスファイルの変更	
                case DeviceResultType.DeviceAuth:                   //デバイス認証処理	
                case DeviceResultType.VerifyPassword:               //パスワード認証処理のデバイスでのエラー発生	
                case DeviceResultType.Remoting:                     //アプリケーション管理サーバとの通信	
                case DeviceResultType.Timeout:                      //タイムアウト	
                case DeviceResultType.Network:                      //通信	
                case DeviceResultType.NoAuthData:                   //AuthenticationServerからの認証情報取得失敗	
                case DeviceResultType.StopApplicationFault:         //アプリケーション停止要求に失敗	
                case DeviceResultType.ApplicationRunning:           //アプリケーション実行中エラー	
                case DeviceResultType.DistributePreference:         //Preference配布	
                case DeviceResultType.DeletePreference:             //Preference削除	
                case DeviceResultType.DistributeConfiguration:      //Configuration配布	
                case DeviceResultType.DeleteConfiguration:          //Configuration削除	
                case DeviceResultType.Backup:                       //バックアップ要求	
                case DeviceResultType.Restore:                      //リストア要求	
                case DeviceResultType.VerifyPassword_DeviceTime:    //パスワード認証処理のデバイスでのエラー発生	
                case DeviceResultType.VerifyPassword_DomainCredential://パスワード認証処理のデバイスでのエラー発生	
                case DeviceResultType.VerifyPassword_LocalCredential://パスワード認証処理のデバイスでのエラー発生	
                case DeviceResultType.VerifyPassword_AD:            //パスワード認証処理のデバイスでのエラー発生	
                case DeviceResultType.VerifyPassword_Setting:       //パスワード認証処理のデバイスでのエラー発生	
                case DeviceResultType.VerifyPassword_UnmatchedAuthType: //パスワード認証処理のデバイスでのエラー発生	
                case DeviceResultType.VerifyPassword_UnmatchedDomain: //パスワード認証処理のデバイスでのエラー発生
                case DeviceResultType.VerifyPassword_LockOutError://パスワード認証処理のデバイスでのエラー発生
                case DeviceResultType.DistributeSetting:            //Setting.xml配布	
                case DeviceResultType.DeleteSetting:                //Setting.xml削除	
                case DeviceResultType.HttpsRequiredError:           //ConfigurationサーバがHTTPSを必要とする
                case DeviceResultType.ApplicationStateFault:        //アプリケーションのステートでバックアップリストアが出来ない	
                case DeviceResultType.DeviceShutdown:               //DeviceApplicationManagementの管理するデータ変更後のデバイスシャットダウン
                case DeviceResultType.ProcessingApplicationInfo:    //DeviceApplicationManagement -要記憶情報-リスト
                    returnResult = true;
                    break;
                default:

                    // Any code outside both groups is treated as not retrievable.
                    returnResult = false;
                    break;
            }

            return returnResult;
        }
    }
}
