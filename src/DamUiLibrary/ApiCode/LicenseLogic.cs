/*
 * Defines numeric operation codes as public static readonly uint fields, grouped into sealed
 * holder classes by feature area: licenses, tasks, task logs, log cleanup, backups, preferences
 * and configuration. No class can be instantiated or hold state, so callers read each value
 * through its class name, as in LicenseLogic.CheckLicenses. Each area has its own high-order
 * prefix and numbers its members upward in steps of 0x100, for example 0x10100, 0x10200, 0x10500.
 * Every value in the file is distinct. The fields are readonly rather than const, so they are read
 * at run time and cannot be used as switch case labels or attribute arguments.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.ApiCode 
{
    /// <summary>
    /// License codes span 0x10100 through 0x11A00. The values 0x10300, 0x10400, 0x10700, 0x10900
    /// and 0x11300 are not assigned in this file, so any code added here must avoid every value
    /// already taken.
    /// </summary>
    public sealed class LicenseLogic
    {
        /// <summary>
        /// The private constructor, together with sealed, blocks both creating and deriving from
        /// this holder, so its members are reached only statically. Every class below repeats this
        /// pattern.
        /// </summary>
        private LicenseLogic() { }

        // ライセンス管理
        //   LicenseLogic
        /// <summary>取得ライセンス管理情報</summary>
        public static readonly uint GetMember = 0x10100;
        /// <summary>ライセンス情報の削除</summary>
        public static readonly uint RemoveLicense = 0x10200;
        /// <summary>ライセンス登録（Licキー毎）</summary>
        public static readonly uint GetLicenseInfo_LicKey = 0x10500;
        /// <summary>ライセンスパッケージ登録（PackKey毎）</summary>
        public static readonly uint GetLicensePackageInfo_PackKey = 0x10600;
        /// <summary>ライセンスパッケージ登録（パッケージID毎）</summary>
        public static readonly uint GetLicensePackageInfo_PackId = 0x10800;
        /// <summary>ライセンスパッケージリスト取得</summary>
        public static readonly uint GetLicensePackageList = 0x10A00;
        /// <summary>ライセンスチェック</summary>
        public static readonly uint CheckLicenses = 0x10B00;
        /// <summary>Export処理</summary>
        public static readonly uint ExportLicenseFile = 0x10C00;
        /// <summary>ライセンスチェック/ファイル出力失敗時のエラーメッセージHtml用文字列取得(LicDetail用)</summary>
        public static readonly uint GetAllSerialNoString_LicDetailt = 0x10D00;
        /// <summary>ライセンスチェック/ファイル出力失敗時のエラーメッセージHtml用文字列取得(LicSelect用)</summary>
        public static readonly uint GetAllSerialNoString_LicSelect = 0x10E00;
        /// <summary>Counterライセンス／ライセンスパッケージのCounter totalスペックの取得</summary>
        public static readonly uint GetCounterItemValue = 0x10F00;
        /// <summary>利用先デバイス一覧リストの取得</summary>
        public static readonly uint GetLicenseUsedDeviceList = 0x11000;
        /// <summary>Counterライセンス／ライセンスパッケージの利用先情報のリストの取得、表示用のHTML文字列の生成</summary>
        public static readonly uint LicenseUsedToString = 0x11100;
        /// <summary>インポートファイル情報テーブル登録処理</summary>
        public static readonly uint SaveImportFileInfo = 0x11200;
        /// <summary>ライセンス情報リスト取得（UPDマネージャー管理用）</summary>
        public static readonly uint GetAppLicenseList = 0x11400;
        /// <summary>ライセンス情報リスト取得（リモートアプリケーション管理画面用）</summary>
        public static readonly uint GetNativeLicenseList = 0x11500;
        /// <summary>リモートアップデートパッケージ内のライセンス一覧取得</summary>
        public static readonly uint GetNativePackageLicenseList = 0x11600;
        /// <summary>ライセンス 存在確認処理</summary>
        public static readonly uint CheckLicenseInDB = 0x11700;
        /// <summary>ライセンスパッケージ 存在確認処理</summary>
        public static readonly uint CheckLicensePackageInDB = 0x11800;
        /// <summary>
        /// Continues the 0x100 step from CheckLicensePackageInDB at 0x11800, which gives 0x11900.
        /// </summary>
        public static readonly uint GetPackageDeviceSeiralNo = 0x11900;
        /// <summary>
        /// This is the highest license code in the file. The next step, 0x11B00, would still sit
        /// below the task range that starts at 0x14100.
        /// </summary>
        public static readonly uint GetLicStatusString = 0x11A00;
    }

    // 機器管理系機能API定義
    //   TaskLogic
    public sealed class TaskLogic
    {
        /// <summary>
        /// Task codes use the 0x14 prefix and run through 0x14700 with no gaps.
        /// </summary>
        private TaskLogic() { }
        /// <summary>タスクデータ 一覧取得処理（DB登録済みのタスク）</summary>
        public static readonly uint GetTaskDataFromDB = 0x14100;
        /// <summary>タスクデータ 登録処理</summary>
        public static readonly uint SetTaskData = 0x14200;
        /// <summary>引数のタスク情報が現在実行中か確認する処理</summary>
        public static readonly uint CheckIsExecutingTask = 0x14300;
        /// <summary>タスクで設定された「変更・登録対象アプリ」リストの取得</summary>
        public static readonly uint GetAppliIdList = 0x14400;
        /// <summary>ログインしているアプリ数の取得</summary>
        public static readonly uint GetLoginAppCount = 0x14500;
        /// <summary>
        /// At 0x14600 this keeps the seven task codes contiguous, from GetTaskDataFromDB at 0x14100
        /// to SetDispItem at 0x14700.
        /// </summary>
        public static readonly uint GetTaskName = 0x14600;
        /// <summary>DispItemTypeのデフォルト値取得処理</summary>
        public static readonly uint SetDispItem = 0x14700;
    }

    // ジョブ管理系機能API定義
    //   TaskLogLogic
    public sealed class TaskLogLogic
    {
        /// <summary>
        /// Task log codes use the 0x18 prefix and cover 0x18100 to 0x18300. They share nothing with
        /// TaskLogic's 0x14 range, even though both concern tasks.
        /// </summary>
        private TaskLogLogic() { }
        /// <summary>タスク実行ログ取得（一覧取得）</summary>
        public static readonly uint GetTaskLog = 0x18100;
        /// <summary>タスク実行ログ取得（個別機器）</summary>
        public static readonly uint GetTaskLogDevice = 0x18200;
        /// <summary>異常終了したタスク実行ログ（＝リカバリー対象）を取得</summary>
        public static readonly uint GetRecoveryTask = 0x18300;
    }

    // Log Cleaner系機能
    public sealed class LogCleaner
    {
        /// <summary>
        /// This class holds a single code, 0x1C100, in its own prefix. That prefix lies between
        /// task logs (0x18xxx) and backups (0x20xxx).
        /// </summary>
        private LogCleaner() { }
        /// <summary>
        /// 指定ログ項目のログレコード削除処理
        /// </summary>
        public static readonly uint Cleanup = 0x1C100;
    }

    // Backup系機能
    //   BackupLogic
    public sealed class BackupLogic
    {
        /// <summary>
        /// Twelve backup codes run contiguously from 0x20100 to 0x20C00, and the last hex digit
        /// pair before 00 counts them: 0x20C00 is the twelfth.
        /// </summary>
        private BackupLogic() { }
        /// <summary>バックアップファイル存在チェック処理</summary>
        public static readonly uint CheckBackupFile = 0x20100;
        /// <summary>バックアップ情報一覧取得処理</summary>
        public static readonly uint GetAllBackupInfo = 0x20200;
        /// <summary>バックアップ情報削除処理</summary>
        public static readonly uint RemoveBackup = 0x20300;
        /// <summary>バックアップ情報取得処理</summary>
        public static readonly uint GetBackupInfo = 0x20400;
        /// <summary>バックアップファイル登録処理</summary>
        public static readonly uint SaveImportBackup = 0x20500;
        /// <summary>Exportファイル作成処理</summary>
        public static readonly uint ExportBackupFile = 0x20600;
        /// <summary>自動削除フラグ取得処理</summary>
        public static readonly uint GetAutoDeleteFlag = 0x20700;
        /// <summary>自動削除フラグ設定処理</summary>
        public static readonly uint SetAutoDeleteFlag = 0x20800;
        /// <summary>ライセンス連動アプリ情報JSON格納有無判定処理</summary>
        public static readonly uint LEAExistStatus = 0x20900;
        /// <summary>バックアップ取得処理</summary>
        public static readonly uint GetBackup = 0x20A00;
        /// <summary>バックアップファイルデータ情報取得処理</summary>
        public static readonly uint GetBackupDetail = 0x20B00;
        /// <summary>バックアップで取得できるライセンス紐付アプリケーション一覧を取得</summary>
        public static readonly uint GetLEABackupAppList = 0x20C00;
    }

    // Preference系機能
    //   PreferenceLogic
    public sealed class PreferenceLogic
    {
        /// <summary>
        /// Twelve preference codes run from 0x24100 to 0x24C00. Their low offsets for remove, add,
        /// copy, import and export (0x200 to 0x600) match those in ConfigurationLogic. The member
        /// CheckOverLimit exists in both classes with different values, 0x24B00 here and 0x8A00
        /// there, so references must name the class.
        /// </summary>
        private PreferenceLogic() { }
        /// <summary>全入力値情報抽出処理</summary>
        public static readonly uint GetAllPreferenceSetInfo = 0x24100;
        /// <summary>入力値情報削除処理</summary>
        public static readonly uint RemovePreferenceSet = 0x24200;
        /// <summary>入力値情報登録処理</summary>
        public static readonly uint AddPreferenceSet = 0x24300;
        /// <summary>入力値情報作成処理</summary>
        public static readonly uint CopyPreferenceSet = 0x24400;
        /// <summary>入力値ファイル登録処理</summary>
        public static readonly uint SaveImportPreferenceSet = 0x24500;
        /// <summary>Exportファイル作成処理</summary>
        public static readonly uint ExportPreferenceSetFile = 0x24600;
        /// <summary>ファイルをバイト配列に変換</summary>
        public static readonly uint ReadFileToByteArr = 0x24700;
        /// <summary>プリファレンス対応アプリケーション情報リスト取得</summary>
        public static readonly uint GetPrefApplicationList = 0x24800;
        /// <summary>プリファレンスセット情報取得</summary>
        public static readonly uint GetPreferenceSetInfo = 0x24900;
        /// <summary>プリファレンスセット情報取得</summary>
        public static readonly uint GetPreferenceSet = 0x24A00;
        /// <summary>プリファレンスセットが超過しているかどうかチェック</summary>
        public static readonly uint CheckOverLimit = 0x24B00;
        /// <summary>プリファレンスセット チェック処理</summary>
        public static readonly uint CheckPreferenceSet = 0x24C00;
    }

    // Configuration系機能API定義
    //   ConfigurationLogic
    public sealed class ConfigurationLogic
    {
        /// <summary>
        /// Configuration codes use four hex digits, 0x8100 to 0x8B00, for eleven members. This
        /// makes them the numerically lowest range even though the class comes last. Like
        /// PreferenceLogic, it places remove, add, copy, import and export at offsets 0x200 through
        /// 0x600. From 0x700 on the two classes differ: 0x8700 is GetConfApplicationList here,
        /// while 0x24700 is ReadFileToByteArr.
        /// </summary>
        private ConfigurationLogic() { }
        /// <summary>アプリケーション再起動 全入力値情報抽出処理</summary>
        public static readonly uint GetAllConfigurationInfo = 0x8100;
        /// <summary>アプリケーション再起動 入力値情報削除処理</summary>
        public static readonly uint RemoveConfiguration = 0x8200;
        /// <summary>アプリケーション再起動 入力値情報登録処理</summary>
        public static readonly uint AddConfiguration = 0x8300;
        /// <summary>アプリケーション再起動 入力値情報作成処理</summary>
        public static readonly uint CopyConfiguration = 0x8400;
        /// <summary>アプリケーション再起動 入力値ファイル登録処理</summary>
        public static readonly uint SaveImportConfiguration = 0x8500;
        /// <summary>アプリケーション再起動  Exportファイル作成処理</summary>
        public static readonly uint ExportConfigurationFile = 0x8600;
        /// <summary>アプリケーション再起動 操作対象アプリケーション情報リスト取得処理</summary>
        public static readonly uint GetConfApplicationList = 0x8700;
        /// <summary>コンフィグレーション取得</summary>
        public static readonly uint GetConfigurationInfo = 0x8800;
        /// <summary>アプリケーション再起動 入力値情報取得</summary>
        public static readonly uint GetConfiguration = 0x8900;
        /// <summary>アプリケーション再起動 入力値情報超過判定処理</summary>
        public static readonly uint CheckOverLimit = 0x8A00;
        /// <summary>アプリケーション再起動 入力値情報確認処理</summary>
        public static readonly uint CheckConfiguration = 0x8B00;
    }
}
