/*
 * Stores device application task execution logs in SQL Server and reads them back. Each log is one
 * DamTaskLog row with child rows for notification addresses and per-device results. Each device
 * row then has target rows in a table chosen by the task type: applications, setting data, or
 * backups with their backup or distribute target rows. Set and SetResult each do all their writes
 * inside one transaction that is rolled back on any exception, and new identity values come back
 * through output parameters so child rows can point at the parent just inserted. The read methods
 * open one reader per query and rebuild the model objects; NULL columns and undefined enum codes
 * leave the model defaults. GetRecoveryTask turns a stored log into a new task object that holds
 * only the devices and targets marked for re-application, and every public method traces entry and
 * exit and wraps SQL errors in SrvcDataBaseException and other non-Srvc errors in
 * SrvcGeneralException.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Data;
using System.Data.SqlClient;
using System.Reflection;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.DbUtility;

using Tool = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Tool;
using SrvcTraceLevel = Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Dal.SqlServerDal;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// 実行ログデータアクセスレイヤークラス
    /// </summary>
    public partial class TaskLog : ITaskLog
    {
        #region フィールド定義

        /// <summary>実行ログテーブル名</summary>
        private const string TBL_LOG = "DamTaskLog";
        /// <summary>実行ログ通知先アドレステーブル名</summary>
        private const string TBL_ADR = "DamTaskLog_NotificationAddress";
        /// <summary>実行ログネイティブオプション情報テーブル名</summary>
        private const string TBL_NAT = "DamTaskLog_NativeOptionInfomaiton";
        /// <summary>実行ログ機器テーブル名</summary>
        private const string TBL_DEV = "DamTaskLog_Device";
        /// <summary>実行ログアプリケーションテーブル名</summary>
        private const string TBL_APP = "DamTaskLog_Application";
        /// <summary>実行ログ設定データテーブル名</summary>
        private const string TBL_SETTINGDATA = "DamTaskLog_SettingData";
        /// <summary>実行ログバックアップテーブル名</summary>
        private const string TBL_BACKUP = "DamTaskLog_Backup";

        /// <summary>実行ログテーブル/実行ログID列名</summary>
        private const string LOGNM_LOGID = "TaskLogID";
        /// <summary>実行ログテーブル/タスクタイプ列名</summary>
        private const string LOGNM_TASKTYPE = "TaskType";
        /// <summary>実行ログテーブル/通知フラグ列名</summary>
        private const string LOGNM_NOTIFICATIONFLAG = "NotificationFlag";
        /// <summary>実行ログテーブル/言語列名</summary>
        private const string LOGNM_LANGUAGE = "Language";
        /// <summary>実行ログテーブル/インストール時に起動列名</summary>
        private const string LOGNM_STARTONINSTALL = "StartOnInstall";
        /// <summary>実行ログテーブル/対象データ種別列名</summary>
        private const string LOGNM_TARGETTYPE = "TargetType";
        /// <summary>実行ログテーブル/全アプリ列名</summary>
        private const string LOGNM_TARGETALLAPP = "TargetAllApplication";
        /// <summary>実行ログテーブル/配布タイプ列名</summary>
        private const string LOGNM_DISTRIBUTETYPE = "DistributeType";
        /// <summary>実行ログテーブル/バージョンチェック列名</summary>
        private const string LOGNM_CHECKVERSION = "CheckVersion";

        /// <summary>実行ログテーブル.言語の最大長</summary>
        private const int LOGLN_LANGUAGE = 10;

        /// <summary>通知先アドレスログID列文字列</summary>
        private const string ADRNM_LOGID = "TaskLogID";
        /// <summary>通知先アドレスメールアドレス列文字列</summary>
        private const string ADRNM_MAILADDRESS = "MailAddress";
        /// <summary>通知先アドレス..メールアドレスの最大長</summary>
        private const int ADRLN_MAILADDRESS = 256;


        /// <summary>ネイティブオプション情報ログID列文字列</summary>
        private const string NATNM_LOGID = "TaskLogID";
        /// <summary>ネイティブオプション情報・固有ID列文字列</summary>
        private const string NATNM_NATIVEOPTIONUNIQUEID = "NativeOptionUniqueID";
        /// <summary>ネイティブオプション情報・名称列文字列</summary>
        private const string NATNM_NATIVEOPTIONNAME = "NativeOptionName";
        /// <summary>ネイティブオプション情報・パッケージ列文字列</summary>
        private const string NATNM_ISPACKAGE = "IsPackage";

        /// <summary>ネイティブオプション情報テーブル.ネイティブオプション名の最大長</summary>
        private const int NATLN_NATIVEOPTIONNAME = 128;

        /// <summary>機器ログ実行ログ機器ID列文字列</summary>
        private const string DEVNM_LOGDEVID = "TaskLogDeviceID";
        /// <summary>機器ログログID列文字列</summary>
        private const string DEVNM_LOGID = "TaskLogID";
        /// <summary>機器ログ機器ID列文字列</summary>
        private const string DEVNM_DEVICEID = "DeviceID";
        /// <summary>機器ログ機器名列文字列</summary>
        private const string DEVNM_DEVICENAME = "DeviceName";
        /// <summary>機器ログ製品名列文字列</summary>
        private const string DEVNM_PRODUCTNAME = "ProductName";
        /// <summary>機器ログIPアドレス列文字列</summary>
        private const string DEVNM_IPADDRESS = "IPAddress";
        /// <summary>機器ログIPv6アドレス列文字列</summary>
        private const string DEVNM_IPV6ADDRESS = "IPv6Address";
        /// <summary>機器ログ設置場所列文字列</summary>
        private const string DEVNM_LOCATION = "Location";
        /// <summary>機器ログMACアドレス列文字列</summary>
        private const string DEVNM_MACADDRESS = "MacAddress";
        /// <summary>機器ログ結果列文字列</summary>
        private const string DEVNM_RESULT = "Result";
        /// <summary>機器ログ再適用列文字列</summary>
        private const string DEVNM_ISRECOVER = "IsRecover";
        /// <summary>機器ログ実行日時列文字列</summary>
        private const string DEVNM_EXECUTEDATE = "ExecuteDate";


        /// <summary>機器ログログID列インデックス</summary>
        private const int IDX_DEVNM_LOGID = 0;
        /// <summary>機器ログ機器ID列インデックス</summary>
        private const int IDX_DEVNM_DEVICEID = 1;
        /// <summary>機器ログ機器名列インデックス</summary>
        private const int IDX_DEVNM_DEVICENAME = 2;
        /// <summary>機器ログ製品名列インデックス</summary>
        private const int IDX_DEVNM_PRODUCTNAME = 3;
        /// <summary>機器ログIPアドレス列インデックス</summary>
        private const int IDX_DEVNM_IPADDRESS = 4;
        /// <summary>機器ログIPv6アドレス列インデックス</summary>
        private const int IDX_DEVNM_IPV6ADDRESS = 5;
        /// <summary>機器ログ設置場所列インデックス</summary>
        private const int IDX_DEVNM_LOCATION = 6;
        /// <summary>機器ログMACアドレス列インデックス</summary>
        private const int IDX_DEVNM_MACADDRESS = 7;
        /// <summary>機器ログ結果列インデックス</summary>
        private const int IDX_DEVNM_RESULT = 8;
        /// <summary>機器ログ再適用列インデックス</summary>
        private const int IDX_DEVNM_ISRECOVER = 9;
        /// <summary>機器ログ実行日時列インデックス</summary>
        private const int IDX_DEVNM_EXECUTEDATE = 10;
        /// <summary>機器ログ機器ログID列インデックス</summary>
        private const int IDX_DEVNM_LOGDEVID = 11;


        /// <summary>機器ログテーブル.機器名の最大長</summary>
        private const int DEVLN_DEVICENAME = 64;
        /// <summary>機器ログテーブル.製品名の最大長</summary>
        private const int DEVLN_PRODUCTNAME = 64;
        /// <summary>機器ログテーブル.設置場所の最大長</summary>
        private const int DEVLN_LOCATION = 64;
        /// <summary>機器ログテーブル.MACアドレスの最大長</summary>
        private const int DEVLN_MACADDRESS = 17;

        /// <summary>アプリテーブル/実行ログ機器ID列文字列</summary>
        private const string COLNM_TASKLOGDEVID = "TaskLogDeviceID";
        /// <summary>アプリテーブル/固有ID列文字列</summary>
        private const string COLNM_APPUNIQUEID = "AppUniqueID";
        /// <summary>アプリテーブル/名称列文字列</summary>
        private const string COLNM_APPNAME = "ApplicationName";
        /// <summary>アプリテーブル/バージョン列文字列</summary>
        private const string COLNM_APPVER = "ApplicationVersion";
        /// <summary>アプリテーブル/アプリID列文字列</summary>
        private const string COLNM_APPID = "ApplicationID";
        /// <summary>アプリテーブル/アプリタイプ列文字列</summary>
        private const string COLNM_APPTYPE = "ApplicationType";
        /// <summary>アプリテーブル/ライセンス固有ID列文字列</summary>
        private const string COLNM_LICUNIQUEID = "LicUniqueID";
        /// <summary>アプリテーブル/パッケージ列文字列</summary>
        private const string COLNM_PACKUNIQUEID = "PackageUniqueID";
        /// <summary>アプリテーブル/結果列文字列</summary>
        private const string COLNM_RESULT = "Result";
        /// <summary>機器テーブル/機器ID列文字列</summary>
        private const string COLNM_DEVICEID = "DeviceID";

        /// <summary>アプリテーブル/実行ログ機器ID列インデックス</summary>
        private const int IDX_TASKLOGDEVID = 0;
        /// <summary>アプリテーブル/固有ID列インデックス</summary>
        private const int IDX_APPUNIQUEID = 1;
        /// <summary>アプリテーブル/名称列インデックス</summary>
        private const int IDX_APPNAME = 2;
        /// <summary>アプリテーブル/バージョン列インデックス</summary>
        private const int IDX_APPVER = 3;
        /// <summary>アプリテーブル/アプリID列インデックス</summary>
        private const int IDX_APPID = 4;
        /// <summary>アプリテーブル/アプリタイプ列インデックス</summary>
        private const int IDX_APPTYPE = 5;
        /// <summary>アプリテーブル/ライセンス固有ID列インデックス</summary>
        private const int IDX_LICUNIQUEID = 6;
        /// <summary>アプリテーブル/パッケージ固有ID列インデックス</summary>
        private const int IDX_PACKUNIQUEID = 7;
        /// <summary>アプリテーブル/結果列インデックス</summary>
        private const int IDX_RESULT = 8;
        /// <summary>機器テーブル/機器ID列インデックス</summary>
        private const int IDX_DEVICEID = 9;


        /// <summary>設定データ/実行ログ機器ID列名称</summary>
        private const string SETNM_TASKLOGDEVID = "TaskLogDeviceID";
        /// <summary>設定データ/設定データID列名称</summary>
        private const string SETNM_SETTINGDATAID = "SettingDataID";
        /// <summary>設定データ/設定データ名列名称</summary>
        private const string SETNM_SETTINGDATANAME = "SettingDataName";
        /// <summary>設定データ/アプリケーション名列名称</summary>
        private const string SETNM_APPNAME = "ApplicationName";
        /// <summary>設定データ/ApplicationID列名称</summary>
        private const string SETNM_APPID = "ApplicationID";
        /// <summary>設定データ/ApplicationType列名称</summary>
        private const string SETNM_APPTYPE = "ApplicationType";
        /// <summary>設定データ/App固有ID列名称</summary>
        private const string SETNM_APPUNIQUEID = "AppUniqueID";
        /// <summary>設定データ/結果列名称</summary>
        private const string SETNM_RESULT = "Result";


        /// <summary>バックアップ/実行ログバックアップID列名称</summary>
        private const string COL_BK_TASKLOGBACKUPID = "TaskLogBackupID";
        /// <summary>バックアップ/実行ログ機器ID列名称</summary>
        private const string COL_BK_TASKLOGDEVICEID = "TaskLogDeviceID";
        /// <summary>バックアップ/バックアップID列名称</summary>
        private const string COL_BK_BACKUPID = "BackupID";
        /// <summary>バックアップ/バックアップファイル名列名称</summary>
        private const string COL_BK_BACKUPNAME = "BackupFileName";

        /// <summary>バックアップ対象データ/実行ログバックアップID列名称</summary>
        private const string COL_BKTARGET_TASKLOGBACKUPID = "TaskLogBackupID";
        /// <summary>バックアップ対象データ/App固有ID列名称</summary>
        private const string COL_BKTARGET_APPUNIQUEID = "AppUniqueID";

        /// <summary>配布対象データ/実行ログバックアップID列名称</summary>
        private const string COL_DISTRIBUTETARGET_TASKLOGBACKUPID = "TaskLogBackupID";
        /// <summary>配布対象データ/ApplicationID列名称</summary>
        private const string COL_DISTRIBUTETARGET_APPID = "ApplicationID";
        /// <summary>配布対象データ/DistributeType列名称</summary>
        private const string COL_DISTRIBUTETARGET_DISTTYPE = "DistType";

        /// <summary>パラメータプレフィックス文字列</summary>
        private const string PFX = "@";
        /// <summary>インデックス取得SQL文字列</summary>
        private const string IDENT = "IDENT";

        /// <summary>ログID指定SELECT文</summary>
        private const string SELECT_ID_TASKLOG =
            "SELECT * FROM {0} WHERE {1} = @{1}";

        /// <summary>実行ログテーブル取得用SELECT文</summary>
        private const string SELECT_TASKLOG =
            "SELECT "
                + "TaskLogID, "                              //実行ログID
                + "TaskType, "                               //タスクタイプ
                + "NotificationFlag, "                       //通知フラフ
                + "Language, "                               //言語
                + "StartOnInstall, "                         //インストール時に起動
                + "TargetType, "                             //対象データ種別
                + "TargetAllApplication, "                   //全アプリ
                + "DistributeType, "                         //配布タイプ
                + "CheckVersion"                             //バージョンチェック
            + " FROM "
                + TBL_LOG
            + " WHERE "
                + LOGNM_LOGID + " = @" + LOGNM_LOGID;

        /// <summary>機器ログ一覧取得SELECT文</summary>
        private const string SELECT_TASKLOGDEVICE =
            "SELECT "
                + TBL_LOG + ".TaskType, "                                        //タスクタイプ
                + TBL_DEV + ".TaskLogDeviceID, "                                      //実行ログ機器ID
                + TBL_DEV + ".TaskLogID, "                                            //実行ログID
                + TBL_DEV + ".DeviceID, "                                             //機器ID
                + TBL_DEV + ".DeviceName, "                                           //機器名
                + TBL_DEV + ".ProductName, "                                          //製品名
                + TBL_DEV + ".IPAddress, "                                            //IPアドレス
                + TBL_DEV + ".IPv6Address, "                                          //IPv6アドレス
                + TBL_DEV + ".Location, "                                             //設置場所
                + TBL_DEV + ".MacAddress, "                                           //MACアドレス
                + TBL_DEV + ".Result, "                                               //結果
                + TBL_DEV + ".IsRecover, "                                            //再適用
                + TBL_DEV + ".ExecuteDate"                                            //実行日時
                + " FROM " + TBL_LOG
                + " INNER JOIN " + TBL_DEV + " ON " + TBL_LOG + ".TaskLogID = " + TBL_DEV + ".TaskLogID"
                + " WHERE (" + TBL_DEV + ".TaskLogID = @" + LOGNM_LOGID + ")";

        /// <summary>機器ログ一覧取得SELECT文</summary>
        private const string SELECT_TASKLOGDEVICE_TASKID_DEVID =
            "SELECT "
                + TBL_DEV + ".TaskLogDeviceID, "                                      //実行ログ機器ID
                + TBL_DEV + ".TaskLogID, "                                            //実行ログID
                + TBL_DEV + ".DeviceID, "                                             //機器ID
                + TBL_DEV + ".DeviceName, "                                           //機器名
                + TBL_DEV + ".ProductName, "                                          //製品名
                + TBL_DEV + ".IPAddress, "                                            //IPアドレス
                + TBL_DEV + ".IPv6Address, "                                          //IPv6アドレス
                + TBL_DEV + ".Location, "                                             //設置場所
                + TBL_DEV + ".MacAddress, "                                           //MACアドレス
                + TBL_DEV + ".Result,"                                                //結果
                + TBL_DEV + ".IsRecover, "                                            //再適用
                + TBL_DEV + ".ExecuteDate, "                                          //実行日時
                + TBL_LOG + ".TaskType"                                               //タスクタイプ
                + " FROM " + TBL_DEV + ", " + TBL_LOG
                + " WHERE " + "(" + TBL_LOG + ".TaskLogID = @" + LOGNM_LOGID + ")"
                + " AND " + "(" + TBL_LOG + ".TaskLogID = " + TBL_DEV + ".TaskLogID)"
                + " AND " + "(" + TBL_DEV + ".DeviceID = @" + DEVNM_DEVICEID + ")";

        /// <summary>アプリテーブル取得用SELECT文</summary>
        private const string SELECT_TASKLOGAPP =
            "SELECT "
                + COLNM_TASKLOGDEVID + ", "                                     //実行ログ機器ID
                + COLNM_APPUNIQUEID + ", "                                      //App固有ID
                + COLNM_APPNAME + ", "                                          //アプリケーション名
                + COLNM_APPVER + ", "                                           //バージョン情報
                + COLNM_APPID + ", "                                            //アプリケーションID
                + COLNM_APPTYPE + ", "                                          //アプリケーションタイプ
                + COLNM_LICUNIQUEID + ", "                                      //License固有ID
                + COLNM_PACKUNIQUEID + ", "                                     //Package固有ID
                + COLNM_RESULT                                                  //結果
            + " FROM " + TBL_APP
            + " WHERE " + COLNM_TASKLOGDEVID + " = @" + COLNM_TASKLOGDEVID;

        /// <summary>設定データテーブル取得用SELECT文</summary>
        private const string SELECT_TASKLOGSETTINGDATA =
            "SELECT "
                + COLNM_TASKLOGDEVID + ", "                                     //実行ログ機器ID
                + SETNM_SETTINGDATAID + ", "                                    //設定データID
                + SETNM_SETTINGDATANAME + ", "                                  //設定データ名
                + SETNM_APPNAME + ", "                                          //アプリケーション名
                + SETNM_APPID + ", "                                            //アプリケーションID
                + SETNM_APPTYPE + ", "                                          //アプリケーションタイプ
                + SETNM_APPUNIQUEID + ", "                                      //アプリケーション固有ID
                + SETNM_RESULT                                                  //結果
            + " FROM " + TBL_SETTINGDATA
            + " WHERE " + COLNM_TASKLOGDEVID + " = @" + COLNM_TASKLOGDEVID;

        /// <summary>バックアップテーブル取得用SELECT文</summary>
        private const string SELECT_TASKLOGBACKUPDATA =
            "SELECT "
                + TBL_BACKUP + "." + COL_BK_TASKLOGBACKUPID + ", "                  //実行ログバックアップID
                + TBL_BACKUP + "." + COL_BK_BACKUPID + ", "                         //バックアップID
                + TBL_BACKUP + "." + COL_BK_BACKUPNAME                              //バックアップ名
            + " FROM " + TBL_BACKUP
            + " WHERE " + "(" + TBL_BACKUP + "." + COL_BK_TASKLOGDEVICEID + " = @" + COLNM_TASKLOGDEVID + ")";

        /// <summary>バックアップ対象テーブル取得用SELECT文</summary>
        private const string SELECT_TASKLOGBACKUPTARGET =
            "SELECT "
                + COLNM_APPUNIQUEID                                                 //AppUniqueID
            + " FROM DamTaskLog_BackupTarget"
            + " WHERE " + "(" + COL_BKTARGET_TASKLOGBACKUPID + " = @" + COL_BKTARGET_TASKLOGBACKUPID + ") ";

        /// <summary>配布対象テーブル取得用SELECT文</summary>
        private const string SELECT_TASKLOGDISTRIBUTETARGET =
            "SELECT "
            + COLNM_APPID + "," + COL_DISTRIBUTETARGET_DISTTYPE
            + " FROM DamTaskLog_DistributeTarget"
            + " WHERE " + "(" + COL_DISTRIBUTETARGET_TASKLOGBACKUPID + " = @" + COL_DISTRIBUTETARGET_TASKLOGBACKUPID + ") ";

        /// <summary>リカバリ情報取得用SELECT文(インストール・アップデートタスク用)</summary>
        private const string SELECT_RECOVER_INSTALL_UPDATE =
            "SELECT "
                + TBL_DEV + ".DeviceID, " 
                + TBL_APP + ".AppUniqueID, " 
                + TBL_APP + ".ApplicationType, " 
                + TBL_APP + ".ApplicationName, "
                + TBL_APP + ".LicUniqueID, " 
                + TBL_APP + ".PackageUniqueID, " 
                + TBL_APP + ".Result "
            + "FROM " + TBL_APP + " "
            + "INNER JOIN " + TBL_DEV + " ON " + TBL_APP + "." + COLNM_TASKLOGDEVID + " = " + TBL_DEV + "." + COLNM_TASKLOGDEVID + " " 
            + "WHERE (" + TBL_DEV + "." + LOGNM_LOGID + " = @" + LOGNM_LOGID + ") "
            + "AND (" + TBL_DEV + "." + DEVNM_ISRECOVER + " = 1) " 
            + "AND (" + TBL_APP + "." + COLNM_RESULT + " >= 2) "
            + "ORDER BY " + TBL_DEV + "." + DEVNM_DEVICEID;

        /// <summary>リカバリ情報取得用SELECT文(起動/起動しない/アンインストールタスク用)</summary>
        private const string SELECT_RECOVER_START_STOP_UNINSTALL =
            "SELECT "
                + TBL_DEV + ".DeviceID, " 
                + TBL_APP + ".AppUniqueID, " 
                + TBL_APP + ".Result "
            + "FROM " + TBL_APP + " "
            + "INNER JOIN " + TBL_DEV + " ON " + TBL_APP + "." + COLNM_TASKLOGDEVID + " = " + TBL_DEV + "." + COLNM_TASKLOGDEVID + " " 
            + "WHERE (" + TBL_DEV + "." + LOGNM_LOGID + " = @" + LOGNM_LOGID + ") "
            + "AND (" + TBL_DEV + "." + DEVNM_ISRECOVER + " = 1) " 
            + "AND (" + TBL_APP + "." + COLNM_RESULT + " >= 2) "
            + "ORDER BY " + TBL_DEV + "." + DEVNM_DEVICEID;

        /// <summary>リカバリ情報取得用SELECT文(配布タスク用)</summary>
        private const string SELECT_RECOVER_DISTRIBUTE =
            "SELECT "
                + TBL_LOG + "." + LOGNM_TARGETALLAPP + ", "                                                             //全アプリ
                + TBL_LOG + "." + LOGNM_TARGETTYPE + ", "                                                               //対象データ種別
                + TBL_LOG + "." + LOGNM_DISTRIBUTETYPE + ", "                                                           //配布タイプ
                + TBL_LOG + "." + LOGNM_CHECKVERSION + ", "                                                             //バージョンチェック
                + TBL_DEV + "." + COLNM_DEVICEID + ", "                                                                 //機器テーブルのDevicsID
                + TBL_BACKUP + "." + COL_BK_BACKUPID + ", "                                                             //バックアップID
                + TBL_BACKUP + "." + COL_BK_TASKLOGBACKUPID                                                             //実行ログバックアップID
            + " FROM " + TBL_LOG
                + " INNER JOIN " + TBL_DEV
                + " ON " + TBL_LOG + "." + LOGNM_LOGID + " = " + TBL_DEV + "." + LOGNM_LOGID
                + " INNER JOIN " + TBL_BACKUP + " ON " + TBL_DEV + "." + COLNM_TASKLOGDEVID + " = " + TBL_BACKUP + "." + COLNM_TASKLOGDEVID
            + " WHERE (" + TBL_LOG + "." + LOGNM_LOGID + " = @" + LOGNM_LOGID + ") "
            + "AND (" + TBL_DEV + "." + DEVNM_ISRECOVER + " = 1) " 
            + "ORDER BY " + TBL_DEV + "." + DEVNM_DEVICEID + " ";

        /// <summary>設定データの数を取得する用SELECT文</summary>
        private const string SELECT_COUNT_SETTINGDATA =
            "SELECT COUNT(*) "
            + "FROM " + TBL_LOG + " "
            + "INNER JOIN " + TBL_DEV + " ON " + TBL_DEV + "." + LOGNM_LOGID + " = " + TBL_LOG + "." + LOGNM_LOGID + " "
            + "INNER JOIN " + TBL_SETTINGDATA + " ON " + TBL_DEV + "." + COLNM_TASKLOGDEVID + " = " + TBL_SETTINGDATA + "." + COLNM_TASKLOGDEVID + " " 
            + "WHERE (" + TBL_LOG + "." + LOGNM_LOGID + " = @" + LOGNM_LOGID + ") ";

        /// <summary>リカバリ情報取得用SELECT文(設定データ削除タスク用)</summary>
        private const string SELECT_RECOVER_DELETE =
            "SELECT "
                + TBL_LOG + "." + LOGNM_TARGETALLAPP + ", "         //全アプリ
                + TBL_LOG + "." + LOGNM_TARGETTYPE + ", "           //対象データ種別
                + TBL_DEV + ".DeviceID, "
                + TBL_SETTINGDATA + ".AppUniqueID "
            + "FROM " + TBL_LOG + " "
            + "INNER JOIN " + TBL_DEV + " ON " + TBL_DEV + "." + LOGNM_LOGID + " = " + TBL_LOG + "." + LOGNM_LOGID + " "
            + "LEFT JOIN " + TBL_SETTINGDATA + " ON " + TBL_DEV + "." + COLNM_TASKLOGDEVID + " = " + TBL_SETTINGDATA + "." + COLNM_TASKLOGDEVID + " "  //対象データ数が0個の場合を検索条件に含める必要があるのでLeftJoinを実施
            + "WHERE (" + TBL_LOG + "." + LOGNM_LOGID + " = @" + LOGNM_LOGID + ") "
            + "AND (" + TBL_DEV + "." + DEVNM_ISRECOVER + " = 1) " 
            + "AND ( "
                + "(" + SELECT_COUNT_SETTINGDATA + ") = 0 " //対象データが0個
                + "OR " + TBL_SETTINGDATA + "." + SETNM_RESULT + " IN ({0}) "
            + ") "
            + "ORDER BY " + TBL_DEV + "." + DEVNM_DEVICEID + " ";

        /// <summary>リカバリ情報取得用SELECT文(再バックアップタスク用)</summary>
        private const string SELECT_RECOVER_BACKUP =
            "SELECT "
                + TBL_LOG + "." + LOGNM_TARGETALLAPP + ", "         //全アプリ
                + TBL_LOG + "." + LOGNM_TARGETTYPE + ", "           //対象データ種別
                + TBL_LOG + "." + LOGNM_CHECKVERSION + ", "         //バージョンチェック
                + TBL_DEV + ".DeviceID, "
                + TBL_BACKUP + ".TaskLogBackupID "
            + "FROM " + TBL_LOG + " "
            + "INNER JOIN " + TBL_DEV + " ON " + TBL_LOG + "." + LOGNM_LOGID + " = " + TBL_DEV + "." + LOGNM_LOGID + " "
            + "INNER JOIN " + TBL_BACKUP + " ON " + TBL_DEV + "." + COLNM_TASKLOGDEVID + " = " + TBL_BACKUP + "." + COLNM_TASKLOGDEVID + " "
            + "WHERE (" + TBL_LOG + "." + LOGNM_LOGID + " = @" + LOGNM_LOGID + ") "
            + "AND (" + TBL_DEV + "." + DEVNM_ISRECOVER + " = 1) " 
            + "ORDER BY " + TBL_DEV + "." + DEVNM_DEVICEID;

        /// <summary>GET IDENTITY 句</summary>
        private const string GET_IDENT =
            "SELECT CAST(SCOPE_IDENTITY() AS BIGINT) AS " + IDENT;

        /// <summary>実行ログテーブルSET文</summary>
        private const string INSERT_TASKLOG =
            "INSERT INTO " + TBL_LOG
                + " ( "
                    + LOGNM_LOGID
                    + "," + LOGNM_TASKTYPE
                    + "," + LOGNM_NOTIFICATIONFLAG
                    + "," + LOGNM_LANGUAGE
                    + "," + LOGNM_STARTONINSTALL
                    + "," + LOGNM_TARGETTYPE
                    + "," + LOGNM_TARGETALLAPP
                    + "," + LOGNM_DISTRIBUTETYPE
                    + "," + LOGNM_CHECKVERSION
                + ") VALUES ( "
                    + PFX + LOGNM_LOGID
                    + "," + PFX + LOGNM_TASKTYPE
                    + "," + PFX + LOGNM_NOTIFICATIONFLAG
                    + "," + PFX + LOGNM_LANGUAGE
                    + "," + PFX + LOGNM_STARTONINSTALL
                    + "," + PFX + LOGNM_TARGETTYPE
                    + "," + PFX + LOGNM_TARGETALLAPP
                    + "," + PFX + LOGNM_DISTRIBUTETYPE
                    + "," + PFX + LOGNM_CHECKVERSION
                + ")";

        /// <summary>実行ログ通知先アドレスSET文</summary>
        private const string INSERT_LOGADR =
            "INSERT INTO " + TBL_ADR
                + " ( "
                    + ADRNM_LOGID + ","
                    + ADRNM_MAILADDRESS
                + ") VALUES ( "
                    + PFX + ADRNM_LOGID + ","
                    + PFX + ADRNM_MAILADDRESS
                + ")";

        /// <summary>実行ログネイティブオプション情報SET文</summary>
        private const string INSERT_LOGNATIVE =
            "INSERT INTO " + TBL_NAT
                + " ( "
                + NATNM_LOGID + ","
                + NATNM_NATIVEOPTIONUNIQUEID + ","
                + NATNM_NATIVEOPTIONNAME + ","
                + NATNM_ISPACKAGE
                + ") VALUES ( "
                + PFX + NATNM_LOGID + ","
                + PFX + NATNM_NATIVEOPTIONUNIQUEID + ","
                + PFX + NATNM_NATIVEOPTIONNAME + ","
                + PFX + NATNM_ISPACKAGE
                + ")";

        /// <summary>機器ログ一覧SET文</summary>
        private const string INSERT_LOGDEV =
            "INSERT INTO " + TBL_DEV
                + " ( "
                    + DEVNM_LOGID + ","
                    + DEVNM_DEVICEID + ","
                    + DEVNM_DEVICENAME + ","
                    + DEVNM_PRODUCTNAME + ","
                    + DEVNM_IPADDRESS + ","
                    + DEVNM_IPV6ADDRESS + ","
                    + DEVNM_LOCATION + ","
                    + DEVNM_MACADDRESS + ","
                    + DEVNM_RESULT + ","
                    + DEVNM_ISRECOVER + ","
                    + DEVNM_EXECUTEDATE
                + ") VALUES ( "
                    + PFX + DEVNM_LOGID + ","
                    + PFX + DEVNM_DEVICEID + ","
                    + PFX + DEVNM_DEVICENAME + ","
                    + PFX + DEVNM_PRODUCTNAME + ","
                    + PFX + DEVNM_IPADDRESS + ","
                    + PFX + DEVNM_IPV6ADDRESS + ","
                    + PFX + DEVNM_LOCATION + ","
                    + PFX + DEVNM_MACADDRESS + ","
                    + PFX + DEVNM_RESULT + ","
                    + PFX + DEVNM_ISRECOVER + ","
                    + PFX + DEVNM_EXECUTEDATE
                + "); "
            + "SELECT @" + DEVNM_LOGDEVID + " = " + "CAST(SCOPE_IDENTITY() AS BIGINT)";

        /// <summary>アプリ情報SET文</summary>
        private const string INSERT_APP =
            "INSERT INTO " + TBL_APP
                + " ( "
                    + COLNM_TASKLOGDEVID + ", "
                    + COLNM_APPUNIQUEID + ", "
                    + COLNM_APPNAME + ", "
                    + COLNM_APPVER + ", "
                    + COLNM_APPID + ", "
                    + COLNM_APPTYPE + ", "
                    + COLNM_LICUNIQUEID + ", "
                    + COLNM_PACKUNIQUEID + ", "
                    + COLNM_RESULT
                + " ) VALUES ( "
                    + PFX + COLNM_TASKLOGDEVID + ", "
                    + PFX + COLNM_APPUNIQUEID + ", "
                    + PFX + COLNM_APPNAME + ", "
                    + PFX + COLNM_APPVER + ", "
                    + PFX + COLNM_APPID + ", "
                    + PFX + COLNM_APPTYPE + ", "
                    + PFX + COLNM_LICUNIQUEID + ", "
                    + PFX + COLNM_PACKUNIQUEID + ", "
                    + PFX + COLNM_RESULT
                + " );";

        /// <summary>設定データSET文</summary>
        private const string INSERT_SETTINGDATA =
            "INSERT INTO " + TBL_SETTINGDATA
                + " ( "
                    + COLNM_TASKLOGDEVID + ", "
                    + SETNM_SETTINGDATAID + ", "
                    + SETNM_SETTINGDATANAME + ", "
                    + SETNM_APPNAME + ", "
                    + SETNM_APPID + ", "
                    + SETNM_APPTYPE + ", "
                    + SETNM_APPUNIQUEID + ", "
                    + SETNM_RESULT
                + " ) VALUES ( "
                    + PFX + COLNM_TASKLOGDEVID + ", "
                    + PFX + SETNM_SETTINGDATAID + ", "
                    + PFX + SETNM_SETTINGDATANAME + ", "
                    + PFX + SETNM_APPNAME + ", "
                    + PFX + SETNM_APPID + ", "
                    + PFX + SETNM_APPTYPE + ", "
                    + PFX + SETNM_APPUNIQUEID + ", "
                    + PFX + SETNM_RESULT
                + " )";

        /// <summary>バックアップSET文</summary>
        private const string INSERT_BACKUP =
            "INSERT INTO " + TBL_BACKUP
                + " ( "
                    + COLNM_TASKLOGDEVID + ", "
                    + COL_BK_BACKUPID + ", "
                    + COL_BK_BACKUPNAME
                + " ) VALUES ( "
                    + PFX + COLNM_TASKLOGDEVID + ", "
                    + PFX + COL_BK_BACKUPID + ", "
                    + PFX + COL_BK_BACKUPNAME
                + " ) "
                + "SELECT @" + COL_BK_TASKLOGBACKUPID + " = " + "CAST(SCOPE_IDENTITY() AS BIGINT) ";

        /// <summary>バックアップ対象SET文</summary>
        private const string INSERT_BACKUPTARGET =
            "INSERT INTO DamTaskLog_BackupTarget"
                + " ( "
                    + COL_BK_TASKLOGBACKUPID + ", "
                    + COLNM_APPUNIQUEID
                + " ) VALUES ( "
                    + "@" + COL_BK_TASKLOGBACKUPID + ", "
                    + "@" + COLNM_APPUNIQUEID
                + " )";

        /// <summary>配布対象設定データSET文</summary>
        private const string INSERT_DISTRIBUTETARGET =
            "INSERT INTO DamTaskLog_DistributeTarget"
                + " ( "
                    + COL_BK_TASKLOGBACKUPID + ", "
                    + COLNM_APPID + ", "
                    + COL_DISTRIBUTETARGET_DISTTYPE
                + " ) VALUES ( "
                    + "@" + COL_BK_TASKLOGBACKUPID + ", "
                    + "@" + COLNM_APPID + ", "
                    + "@" + COL_DISTRIBUTETARGET_DISTTYPE
                + " )";

        /// <summary>機器ログ結果を更新SQL文</summary>
        private const string UPDATE_LOGDEV =
            "SELECT @" + DEVNM_LOGDEVID + " = MIN(" + DEVNM_LOGDEVID + ") FROM " + TBL_DEV + " WHERE (" + LOGNM_LOGID + " = @" + LOGNM_LOGID + ") AND (" + DEVNM_DEVICEID + " = @" + DEVNM_DEVICEID + ") " 
            + "UPDATE " + TBL_DEV + " SET " + DEVNM_RESULT + " = @" + DEVNM_RESULT + ", " + DEVNM_ISRECOVER + " = @" + DEVNM_ISRECOVER + ", " + DEVNM_EXECUTEDATE + " = @" + DEVNM_EXECUTEDATE + " WHERE " + DEVNM_LOGDEVID + " = @" + DEVNM_LOGDEVID;

        /// <summary>"1" : BIT 型のTRUE値 </summary>
        private const string SQL_TRUE = "1";

        /// <summary>","REPLACE文字列</summary>
        private const string COMMA = ",";

        /// <summary>ログメッセージ：SqlHelper.ExecuteNonQuery() for Dump</summary>
        private const string MSG_DUMP_QUE = "=>iWEMC.SqlHelper.ExecuteNonQuery()";
        /// <summary>ログメッセージ：SqlHelper.ExecuteReader() for Dump</summary>
        private const string MSG_DUMP_READ = "=>iWEMC.SqlHelper.ExecuteReader()";

        /// <summary>
        /// Message passed to SrvcGeneralException when a public method wraps an exception that is
        /// neither a SrvcException nor a SqlException.
        /// </summary>
        private const string ERR_GENERAL = "general error.";
        /// <summary>
        /// Message passed to SrvcDataBaseException when a public method catches a SqlException; the
        /// SqlException is kept as the inner exception.
        /// </summary>
        private const string ERR_MSG_DATABASE = "dataBase error.";
        /// <summary>
        /// Message thrown when a task type matches none of the cases in SetResult, setTarget,
        /// getTaskLogTarget or GetRecoveryTask.
        /// </summary>
        private const string ERR_TASKTYPE = "tasktype error.";
        /// <summary>
        /// Message thrown by SetResult when the device-log UPDATE changes no row, that is, no
        /// device row exists for the given TaskLogID and DeviceID.
        /// </summary>
        private const string ERR_UPDATE_RESULT = "update result error.";

        /// <summary>
        /// Puts m_tableNamePreFix into the {0} slot of a name format. For example, with the prefix
        /// "X" the format TABLE_NAME_TASKLOG gives "XDamTaskLog". CleanUp uses it to build the
        /// table name it passes on.
        /// </summary>
        private string fixTableName( string i_format )
        {
            return string.Format( i_format, m_tableNamePreFix );
        }
        #endregion

        #region メンバ変数
        /// <summary>
        /// Format for the execution log table name; fixTableName fills its {0} slot with the
        /// instance prefix.
        /// </summary>
        private static readonly string TABLE_NAME_TASKLOG = "{0}DamTaskLog";
        private static readonly string TABLE_NAME_PRE_FIX = string.Empty;
        /// <summary>
        /// Per-instance prefix read by fixTableName; each new instance starts from
        /// TABLE_NAME_PRE_FIX.
        /// </summary>
        private string m_tableNamePreFix = TABLE_NAME_PRE_FIX;
        #endregion

        #region Publicメソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TaskLog()
        {
            // Sets up SrvcTrace with the information XML file name when an instance is created,
            // before any method of the instance writes trace lines.
            SrvcTrace.TraceStart(typeof(Task), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }


        /// <summary>
        /// 実行ログ登録メソッド
        /// <param name="i_taskLogInfo">実行ログ情報</param>
        /// </summary>
        public void Set(DataAccess.Model.TaskLog i_taskLogInfo)
        {
            // Entry trace; the finally block at the end writes the matching exit trace on both the
            // success and the failure paths.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            // The outer try classifies exceptions after the inner catch has rolled back. Srvc
            // exceptions pass through unchanged, SqlException becomes SrvcDataBaseException, and
            // anything else becomes SrvcGeneralException, all tagged with ApiCode.TaskLog.Set.
            try
            {
                //データベース操作するためのコネクションオブジェクトをオープンさせる
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    // トランザクション開始
                    using (SqlTransaction trans = conn.BeginTransaction())
                    {
                        // Every insert below uses trans, so the log row, its addresses, its
                        // devices and their targets are committed together or not at all. The
                        // DamTaskLog row goes first because INSERT_TASKLOG writes the
                        // caller-supplied TaskLogID, and every child row refers to that ID.
                        try
                        {
                            // 実行ログ登録処理
                            setToTaskLog(trans, i_taskLogInfo);

                            // 通知先アドレス登録処理
                            if (i_taskLogInfo.MailAddressList != null && i_taskLogInfo.MailAddressList.Count > 0)
                            {
                                // Runs only for a non-null, non-empty list. A log without
                                // addresses writes no address rows, and getLogAddressInfo later
                                // returns an empty list for it, not null.
                                setToMailAddress(trans, i_taskLogInfo);
                            }

                            // 機器ログ登録処理
                            if (i_taskLogInfo.TaskLogDeviceList != null && i_taskLogInfo.TaskLogDeviceList.Count > 0)
                            {
                                // setToDevice inserts each device row, copies the generated
                                // TaskLogDeviceID back into the model, then inserts that device's
                                // targets. With a null or empty device list, only the log row and
                                // any addresses are committed.
                                setToDevice(trans, i_taskLogInfo);
                            }

                            // コミット
                            trans.Commit();
                        }
                        catch (Exception)
                        {
                            // エラー発生したのでロールバック
                            trans.Rollback();

                            // Rethrowing after Rollback keeps the original exception type so the
                            // outer catches can classify it. The using blocks then dispose the
                            // transaction and the connection.
                            throw;
                        }
                    }
                }
            }
            catch (SrvcException ex)
            {
                // SrvcException is logged and rethrown unchanged. It is caught before the general
                // Exception clause so that Srvc errors raised inside this method are not wrapped a
                // second time.
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw;
            }
            catch (SqlException ex)	// SQL例外
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                // Any SqlException raised by the inserts, such as a constraint violation, is
                // wrapped with ERR_MSG_DATABASE and kept as the inner exception.
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal,
                    ApiCode.TaskLog.Set, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)	// その他の例外
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                // Other failures are wrapped with ERR_GENERAL, for example an InvalidCastException
                // when setTarget casts a target to a model type that does not match the task type.
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal,
                    ApiCode.TaskLog.Set, ERR_GENERAL, ex);
            }
            finally 
            {
                // Exit trace; it is written whether the method returns normally or throws.
                SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 機器処理結果登録メソッド
        /// </summary>
        /// <param name="i_TaskLogID">実行ログID</param>
        /// <param name="i_Device">実行ログ機器情報</param>
        /// <param name="i_TaskType">タスクタイプ</param>
        public void SetResult(int i_TaskLogID, TaskLogDevice i_Device, TaskType i_TaskType)
        {
            // Entry trace; the finally block writes the exit trace. Exceptions are mapped the same
            // way as in Set, but with ApiCode.TaskLog.SetResult.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            try
            {
                //データベース操作するためのコネクションオブジェクトをオープンさせる
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    // トランザクション開始
                    using (SqlTransaction trans = conn.BeginTransaction())
                    {
                        // The device-row update and the target inserts share one transaction. If
                        // any target insert fails, the new Result, IsRecover and ExecuteDate
                        // values are undone as well.
                        try
                        {
                            //機器ログ結果更新処理
                            SqlParameter[] parms = new SqlParameter[6]{
                                new SqlParameter("@" + DEVNM_RESULT, SqlDbType.Int),
                                new SqlParameter("@" + DEVNM_ISRECOVER, SqlDbType.Bit),
                                new SqlParameter("@" + DEVNM_EXECUTEDATE, SqlDbType.DateTime),
                                new SqlParameter("@" + LOGNM_LOGID, SqlDbType.Int),
                                new SqlParameter("@" + DEVNM_DEVICEID, SqlDbType.BigInt),
                                new SqlParameter("@" + DEVNM_LOGDEVID, SqlDbType.BigInt)
                            };

                            // The index order here must match the array above: Result, IsRecover,
                            // ExecuteDate, TaskLogID, DeviceID, then the output TaskLogDeviceID in
                            // the last slot.
                            parms[0].Value = i_Device.Result;
                            parms[1].Value = i_Device.IsRecover;
                            // DateTime.MinValue is stored as NULL, as in setToDevice.
                            // convToTaskLogDevice skips NULL when reading, so the model keeps its
                            // default date.
                            parms[2].Value = (i_Device.ExecuteDate == DateTime.MinValue ? DBNull.Value : (object)i_Device.ExecuteDate);
                            parms[3].Value = i_TaskLogID;
                            parms[4].Value = i_Device.DeviceId;
                            // UPDATE_LOGDEV first selects MIN(TaskLogDeviceID) for this TaskLogID
                            // and DeviceID into this output parameter, then updates only the row
                            // with that ID. If several device rows share the pair, only the lowest
                            // one is changed.
                            parms[5].Direction = ParameterDirection.Output;

                            // ExecuteNonQuery returns the number of rows changed by the UPDATE.
                            // When no device row matches, MIN yields NULL, the UPDATE changes
                            // nothing, and the else branch throws ERR_UPDATE_RESULT, so the output
                            // value is cast only after a match.
                            if (SqlHelper.ExecuteNonQuery(trans, CommandType.Text, UPDATE_LOGDEV, parms) > 0)
                            {
                                // The ID found by the SELECT part of UPDATE_LOGDEV; every new
                                // target row below is linked to the device row through it.
                                long lDeviceLogID = (long)parms[5].Value;

                                // The task type passed by the caller, not the type stored in
                                // DamTaskLog, picks the target table. Each element of
                                // TaskLogTargetList is cast to the model that table needs, and a
                                // mismatch throws InvalidCastException, which rolls everything
                                // back.
                                switch (i_TaskType)
                                {
                                    // Installタスクの場合
                                    case TaskType.InstallApp:
                                    // Uninstallタスクの場合
                                    case TaskType.UninstallApp:
                                    // UpDateLicenseタスクの場合
                                    case TaskType.UpdateLicense:
                                    // Startタスクの場合
                                    case TaskType.StartApp:
                                    // Stopタスクの場合
                                    case TaskType.StopApp:
                                        // Target rows are appended, never replaced. Calling
                                        // SetResult twice for the same device leaves both sets of
                                        // application rows under the same TaskLogDeviceID.
                                        foreach (TaskLogTarget Target in i_Device.TaskLogTargetList)
                                        {
                                            //アプリタテーブル登録
                                            setTargetApp(trans, lDeviceLogID, (TaskLogApplication)Target);
                                        }
                                        break;
                                    //Backupタスクの場合
                                    case TaskType.RetrieveBackup:
                                    // Distributeの場合
                                    case TaskType.DistributeSetting:
                                        // setTargetBackup writes one backup row per target and
                                        // then, depending on each target's own Type, its
                                        // backup-target or distribute-target rows.
                                        foreach (TaskLogTarget Target in i_Device.TaskLogTargetList)
                                        {
                                            //バックアップテーブル登録
                                            setTargetBackup(trans, lDeviceLogID, (TaskLogBackup)Target);
                                        }
                                        break;
                                    // DeleteSettingDataタスクの場合
                                    case TaskType.DeleteSetting:
                                        // Each setting-data target becomes one
                                        // DamTaskLog_SettingData row under the updated device row.
                                        foreach (TaskLogTarget Target in i_Device.TaskLogTargetList)
                                        {
                                            //設定データテーブル登録
                                            setTargetSettingData(trans, lDeviceLogID, (TaskLogSettingData)Target);
                                        }
                                        break;
                                    //タスクタイプがそれ意外の場合
                                    default:
                                        // An unsupported task type throws before Commit, so the
                                        // device update already made in this transaction is rolled
                                        // back as well.
                                        throw new SrvcGeneralException(
                                            ModuleErrId.SqlServerDal,
                                            ApiCode.TaskLog.SetResult,
                                            ERR_TASKTYPE);
                                }
                            }
                            else
                            {
                                //機器ログ結果更新エラー
                                throw new SrvcGeneralException(
                                    ModuleErrId.SqlServerDal,
                                    ApiCode.TaskLog.SetResult,
                                    ERR_UPDATE_RESULT);
                            }

                            // コミット
                            trans.Commit();
                        }
                        catch (Exception)
                        {
                            // エラー発生したのでロールバック
                            trans.Rollback();

                            // Rethrown after rollback so the outer catches below can log and
                            // classify it.
                            throw;
                        }
                    }
                }
            }
            catch (SrvcException ex)
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw;
            }
            catch (SqlException ex)	// SQL例外
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                // Database failures from the update or the target inserts are wrapped with
                // ERR_MSG_DATABASE under ApiCode.TaskLog.SetResult.
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal,
                    ApiCode.TaskLog.SetResult, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)	// その他の例外
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                // Other failures, including the InvalidCastException from a mismatched target
                // model, are wrapped with ERR_GENERAL.
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal,
                    ApiCode.TaskLog.SetResult, ERR_GENERAL, ex);
            }
            finally 
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 実行ログ取得メソッド
        /// <param name="i_taskLogID">実行ログID</param>
        /// </summary>
        /// <returns>実行ログ情報</returns>
        public DataAccess.Model.TaskLog Get(int i_taskLogID)
        {
            // Entry trace; the finally block writes the exit trace, and exceptions are mapped
            // under ApiCode.TaskLog.Get.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            // Stays null when no DamTaskLog row has this ID. In that case the address and device
            // tables are not queried and null is returned.
            DataAccess.Model.TaskLog Ret = null;

            // Each read below calls SqlHelper.ExecuteReader with the connection name and no
            // transaction, so the three queries are separate and are not wrapped in a transaction
            // here.
            try
            {
                // 実行ログ
                Ret = getTaskLogInfo(i_taskLogID);

                // 実行ログ情報が存在した時処理実施
                if (Ret != null)
                {
                    // 通知先
                    Ret.MailAddressList = getLogAddressInfo(i_taskLogID);

                    // 機器ログ
                    Ret.TaskLogDeviceList = getDeviceInfo(i_taskLogID);
                }
            }
            catch (SrvcException ex)
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw;
            }
            catch (SqlException ex)	// SQL例外
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                // A SqlException from any of the three reads is wrapped with ERR_MSG_DATABASE
                // under ApiCode.TaskLog.Get.
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal,
                    ApiCode.TaskLog.Get, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)	// その他の例外
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal,
                    ApiCode.TaskLog.Get, ERR_GENERAL, ex);
            }
            finally 
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());
            }

            // The returned devices hold only their own columns. getDeviceInfo does not fill
            // TaskLogTargetList; GetTaskLogDevice loads the targets for one device.
            return Ret;
        }

        /// <summary>
        /// 実行ログ、機器ログ取得メソッド
        /// <param name="i_TaskLogID">実行ログID</param>
        /// <param name="i_DeviceID">機器ID</param>
        /// </summary>
        /// <returns>実行ログ情報</returns>
        public DataAccess.Model.TaskLog Get(int i_TaskLogID, long i_DeviceID)
        {
            // Entry trace; the exit trace is in the finally block.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            DataAccess.Model.TaskLog Ret = null;

            // Unlike Get(int), this overload does not load addresses. It adds only the device row
            // that matches i_DeviceID, read with SELECT_TASKLOGDEVICE_TASKID_DEVID.
            try
            {
                // 実行ログ
                Ret = getTaskLogInfo(i_TaskLogID);

                //機器ログを取得
                SqlParameter[] parms = new SqlParameter[2]{
                    new SqlParameter("@" + LOGNM_LOGID, SqlDbType.Int),
                    new SqlParameter("@" + DEVNM_DEVICEID, SqlDbType.BigInt)
                };
                // The parameter names must match @TaskLogID and @DeviceID in
                // SELECT_TASKLOGDEVICE_TASKID_DEVID; the ID is bound as Int and the device as
                // BigInt.
                parms[0].Value = i_TaskLogID;
                parms[1].Value = i_DeviceID;

                // Stays null when no device row matches the pair, and that null is what gets added
                // to the list below.
                TaskLogDevice Dev = null;
                using (SqlDataReader Reader = SqlHelper.ExecuteReader(
                    SqlHelper.SQL_CONNECTION_NAME,
                    CommandType.Text,
                    SELECT_TASKLOGDEVICE_TASKID_DEVID,
                    parms))
                {
                    // Only the first row is used. The query has no ORDER BY, so if the device was
                    // logged more than once for this log, the server decides which row comes
                    // first.
                    if (Reader.Read())
                    {
                        // convToTaskLogDevice reads columns by name, so the extra TaskType column
                        // in this query is ignored.
                        Dev = convToTaskLogDevice(Reader);
                    }
                }

                //リストに追加
                Ret.TaskLogDeviceList.Add(Dev);
            }
            catch (SrvcException ex)
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw;
            }
            catch (SqlException ex)	// SQL例外
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                // Errors from this overload are tagged ApiCode.TaskLog.GetTaskLogDevice rather
                // than ApiCode.TaskLog.Get.
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal,
                    ApiCode.TaskLog.GetTaskLogDevice, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)	// その他の例外
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal,
                    ApiCode.TaskLog.GetTaskLogDevice, ERR_GENERAL, ex);
            }
            finally 
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());
            }

            // The result carries the base log fields and a device list with the one added entry;
            // its address list is not filled here.
            return Ret;
        }

        /// <summary>
        /// 実行ログ機器情報取得メソッド
        /// <param name="i_taskLogId">実行ログID</param>
        /// <param name="i_deviceId">機器ID</param>
        /// </summary>
        /// <returns>実行ログ機器情報</returns>
        public TaskLogDevice GetTaskLogDevice(int i_taskLogId, long i_deviceId)
        {
            // Entry trace; the exit trace is in the finally block, and errors are tagged
            // ApiCode.TaskLog.GetTaskLogDevice.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            // Stays null when no row matches. In that case no target query runs and null is
            // returned.
            TaskLogDevice taskLogDev = null;
            // Decides which target table getTaskLogTarget reads. It keeps default(TaskType) when
            // the column is NULL or holds an undefined code, and getTaskLogTarget throws
            // ERR_TASKTYPE for any type outside its cases.
            TaskType taskType = default(TaskType);

            try
            {
                // Bound to @TaskLogID and @DeviceID in SELECT_TASKLOGDEVICE_TASKID_DEVID, which
                // joins the device row with its log to get TaskType in the same row.
                SqlParameter[] parms = new SqlParameter[2]{
                    new SqlParameter("@" + LOGNM_LOGID, SqlDbType.Int),
                    new SqlParameter("@" + DEVNM_DEVICEID, SqlDbType.BigInt)
                };
                parms[0].Value = i_taskLogId;
                parms[1].Value = i_deviceId;

                // 機器ログ取得
                using (SqlDataReader Reader = SqlHelper.ExecuteReader(
                    SqlHelper.SQL_CONNECTION_NAME,
                    CommandType.Text,
                    SELECT_TASKLOGDEVICE_TASKID_DEVID,
                    parms))
                {
                    // Only the first matching row is read. Its TaskType column and its device
                    // columns both come from that single row.
                    if (Reader.Read())
                    {
                        //機器ログ情報格納
                        taskLogDev = new TaskLogDevice();

                        //タスクタイプ取得
                        if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_TASKTYPE)))
                        {
                            // TaskType is read before convToTaskLogDevice because both need the
                            // same current row, and the reader is closed when the using block
                            // ends.
                            int type = Reader.GetInt32(Reader.GetOrdinal(LOGNM_TASKTYPE));
                            // Enum.IsDefined guards the cast, so a stored code with no TaskType
                            // member leaves taskType at its default instead of becoming an
                            // out-of-range value.
                            if (Enum.IsDefined(typeof(TaskType), type))
                            {
                                taskType = (TaskType)type;
                            }
                        }

                        //機器ログ情報取得
                        taskLogDev = convToTaskLogDevice(Reader);
                    }
                }

                //機器ログ情報取得成功時
                if (taskLogDev != null)
                {
                    //機器ログ対象リストを取得
                    taskLogDev.TaskLogTargetList = getTaskLogTarget(taskLogDev.TaskLogDeviceID, taskType);
                }
            }
            catch (SrvcException ex)
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw;
            }
            catch (SqlException ex)	// SQL例外
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal,
                    ApiCode.TaskLog.GetTaskLogDevice, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)	// その他の例外
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal,
                    ApiCode.TaskLog.GetTaskLogDevice, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());
            }

            // Returns the device with its targets, or null when the log has no row for this
            // device.
            return taskLogDev;
        }

        /// <summary>
        /// リカバリタスク情報取得メソッド
        /// </summary>
        /// <param name="i_taskLogID">実行ログID</param>
        /// <returns>タスク情報</returns>
        public DataAccess.Model.Task GetRecoveryTask(int i_taskLogID)
        {
            // Entry trace; the exit trace is in the finally block, and errors are tagged
            // ApiCode.TaskLog.GetRecoveryTask.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            // Stays null when no log row exists; the method then returns null without running any
            // recovery query.
            DataAccess.Model.Task Ret = null;

            try
            {
                // 実行ログ
                DataAccess.Model.TaskLog LogInfo = null;
                // Reads the base log row. Its Type selects the task class below, and its fields
                // supply values such as StartOnInstall and TargetAllApplication.
                LogInfo = getTaskLogInfo(i_taskLogID);

                if (LogInfo != null)
                {
                    // Each case builds the concrete task with only the devices and targets picked
                    // by the recovery queries, all of which require IsRecover = 1 on the device
                    // row.
                    TaskType targetTask = LogInfo.Type;
                    switch (targetTask)
                    {
                        // インストールタスク
                        case TaskType.InstallApp:
                            // Install and license update both use getRecoverTargetInfo, which
                            // groups applications, native options and packages per device.
                            // StartOnInstall is copied from the stored log.
                            Ret = new InstallTask()
                            {
                                StartOnInstall = LogInfo.StartOnInstall,
                                TargetList = getRecoverTargetInfo(i_taskLogID)
                            };
                            break;

                        // アンインストールタスク
                        case TaskType.UninstallApp:
                            // Uninstall, start and stop share getRecoverTarget. It returns a
                            // device list plus one flat, deduplicated AppUniqueID list that is not
                            // tied to any single device.
                            UninstallTask uninstallTask = new UninstallTask();
                            taskTarget target = getRecoverTarget(i_taskLogID);
                            uninstallTask.DeviceList = target.deviceList;
                            uninstallTask.ApplicationIdList = target.appUniqueIdList;

                            Ret = uninstallTask;

                            break;

                        // ライセンスアップデートタスク
                        case TaskType.UpdateLicense:
                            // Same per-device grouping as install, but without a StartOnInstall
                            // flag.
                            Ret = new UpdateLicenseTask()
                            {
                                TargetList = getRecoverTargetInfo(i_taskLogID)
                            };
                            break;

                        // 起動タスク
                        case TaskType.StartApp:
                            StartTask startTask = new StartTask();

                            // Same device and application lists as uninstall, copied onto a
                            // StartTask.
                            taskTarget start = getRecoverTarget(i_taskLogID);
                            startTask.DeviceList = start.deviceList;
                            startTask.ApplicationIdList = start.appUniqueIdList;

                            Ret = startTask;
                            break;

                        // 起動しないタスク
                        case TaskType.StopApp:
                            StopTask stopTask = new StopTask();

                            // Same device and application lists as uninstall, copied onto a
                            // StopTask.
                            taskTarget stop = getRecoverTarget(i_taskLogID);
                            stopTask.DeviceList = stop.deviceList;
                            stopTask.ApplicationIdList = stop.appUniqueIdList;

                            Ret = stopTask;
                            break;

                        //Backup
                        case TaskType.RetrieveBackup:
                            BackupTask bTask = new BackupTask();

                            // The target type, all-application flag and version check come from
                            // the log columns joined in SELECT_RECOVER_BACKUP. The application IDs
                            // come from the backup-target table.
                            backupTaskTarget bTarget = getRecoverTarget_BackupTask(i_taskLogID);
                            bTask.TargetType = bTarget.backupTarget;
                            bTask.TargetAllApplication = bTarget.targetAllApp;
                            bTask.CheckVersion = bTarget.checkVersion;
                            bTask.DeviceList = bTarget.deviceList;
                            bTask.AppUniqueIDList = bTarget.appUniqueIdList;

                            Ret = bTask;
                            break;
                        //Distribute
                        case TaskType.DistributeSetting:
                            DistributeSettingDataTask dTask = new DistributeSettingDataTask();

                            // Log-level values come from the rows of SELECT_RECOVER_DISTRIBUTE; if
                            // no recoverable device has a backup row, they keep their defaults.
                            distributeTaskTarget dBTarget = getRecoverTarget_DistributeTask(i_taskLogID);
                            dTask.TargetType = dBTarget.targetType;
                            dTask.BackupID = dBTarget.backupID;
                            dTask.DistributeType = dBTarget.distributeType;
                            dTask.CheckVersion = dBTarget.checkVersion;
                            dTask.DeviceList = dBTarget.deviceList;
                            dTask.ConfAppIDList = dBTarget.confAppIDList;
                            dTask.PrefAppIDList = dBTarget.prefAppIDList;
                            // TargetAllApplication comes from LogInfo rather than dBTarget, so it
                            // is set even when the recovery query returns no rows.
                            dTask.TargetAllApplication = LogInfo.TargetAllApplication;

                            Ret = dTask;
                            break;
                        //設定データ削除
                        case TaskType.DeleteSetting:
                            DeleteSettingDataTask dsTask = new DeleteSettingDataTask();

                            // The device and AppUniqueID lists come from SELECT_RECOVER_DELETE,
                            // filled with the recoverable result codes by
                            // getRecoverTarget_DeleteTask.
                            deleteTaskTarget dsTarget = getRecoverTarget_DeleteTask(i_taskLogID);
                            dsTask.TargetType = dsTarget.targetType;
                            dsTask.TargetAllApplication = dsTarget.targetAllApp;
                            dsTask.DeviceList = dsTarget.deviceList;
                            dsTask.AppUniqueIDList = dsTarget.appUniqueIdList;

                            Ret = dsTask;
                            break;
                        default:
                            // A log with a task type outside the cases above cannot be turned into
                            // a recovery task, and ERR_TASKTYPE is thrown.
                            throw new SrvcGeneralException(
                                ModuleErrId.SqlServerDal,
                                ApiCode.TaskLog.GetRecoveryTask,
                                ERR_TASKTYPE);
                    }

                    // Fields every task type shares (type, notification flag, addresses, language)
                    // are copied once after the switch, not in each branch.
                    if (Ret != null)
                    {
                        // タスク種別に依存しない共通部分設定
                        convToRecoverInfo(LogInfo, ref Ret);
                    }
                }
            }
            catch (SrvcException ex)
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw;
            }
            catch (SqlException ex)	// SQL例外
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal,
                    ApiCode.TaskLog.GetRecoveryTask, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)	// その他の例外
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal,
                    ApiCode.TaskLog.GetRecoveryTask, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());
            }

            // Returns the rebuilt task, or null when no log row exists.
            return Ret;
        }


        /// <summary>
        /// 実行ログテーブルクリーンアップメソッド
        /// </summary>
        public void CleanUp()
        {
            // Entry trace; the exit trace is in the finally block, and errors are tagged
            // ApiCode.TaskLog.CleanUp.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            try
            {
                // Passes the prefixed DamTaskLog table name and its TaskLogID key column to
                // ExecutedTask.DeleteResultNotExistInExecutedTask. No transaction is opened around
                // the call here.
                ExecutedTask.DeleteResultNotExistInExecutedTask( 
                    fixTableName( TABLE_NAME_TASKLOG ), LOGNM_LOGID );
            }
            catch (SrvcException ex)
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw;
            }
            catch (SqlException ex)	// SQL例外
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal,
                    ApiCode.TaskLog.CleanUp, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)	// その他の例外
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal,
                    ApiCode.TaskLog.CleanUp, ERR_GENERAL, ex);
            }
            finally 
            {
                SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region プライベートメソッド

        /// <summary>
        /// 実行ログ登録メソッド
        /// <param name="i_tran">トランザクションオブジェクト</param>
        /// <param name="i_taskLog">実行ログ情報</param>
        /// </summary>
        private void setToTaskLog(SqlTransaction i_tran, DataAccess.Model.TaskLog i_taskLog)
        {
            // Called only from Set, inside its transaction; an exception here rolls back the whole
            // log.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            string cmdText = INSERT_TASKLOG;

            // iCnt steps through the array in the same order as the INSERT_TASKLOG column list.
            // Adding a column means adding its parameter at the same position in both.
            int iCnt = 0;
            // Language is bound as NVarChar with size LOGLN_LANGUAGE (10), and the flags are bound
            // as Bit.
            SqlParameter[] paramArray = new SqlParameter[9]{
                new SqlParameter("@" + LOGNM_LOGID, SqlDbType.Int),                     //実行ログID
                new SqlParameter("@" + LOGNM_TASKTYPE, SqlDbType.Int),                  //タスクタイプ
                new SqlParameter("@" + LOGNM_NOTIFICATIONFLAG, SqlDbType.Bit),          //通知フラフ
                new SqlParameter("@" + LOGNM_LANGUAGE, SqlDbType.NVarChar, LOGLN_LANGUAGE),  //言語
                new SqlParameter("@" + LOGNM_STARTONINSTALL, SqlDbType.Bit),            //インストール時に起動
                new SqlParameter("@" + LOGNM_TARGETTYPE, SqlDbType.Int),                //対象データ種別
                new SqlParameter("@" + LOGNM_TARGETALLAPP, SqlDbType.Bit),              //全アプリ
                new SqlParameter("@" + LOGNM_DISTRIBUTETYPE, SqlDbType.Int),            //配布タイプ
                new SqlParameter("@" + LOGNM_CHECKVERSION, SqlDbType.Bit)               //バージョンチェック
            };
            // TaskLogID is written explicitly, not generated, so the caller must supply an ID that
            // is not already in DamTaskLog.
            paramArray[iCnt++].Value = i_taskLog.TaskLogID;
            // The task type is stored as its integer code; getTaskLogInfo restores it only when
            // the code is defined in TaskType.
            paramArray[iCnt++].Value = (int)i_taskLog.Type;
            paramArray[iCnt++].Value = i_taskLog.NotificationFlag;
            // A null language becomes DBNull; getTaskLogInfo then leaves Language unset.
            paramArray[iCnt++].Value = convToDBNull(i_taskLog.Language);
            paramArray[iCnt++].Value = i_taskLog.StartOnInstall;
            // TargetType is passed without a cast; getTaskLogInfo reads it back as BackupType.
            paramArray[iCnt++].Value = i_taskLog.TargetType;
            paramArray[iCnt++].Value = i_taskLog.TargetAllApplication;
            // DistributeType is stored as its integer code and is restored only when the code is a
            // defined DistributeType.
            paramArray[iCnt++].Value = (int)i_taskLog.DistributeType;
            paramArray[iCnt++].Value = i_taskLog.CheckVersion;

            // Debug trace before the write, as before every ExecuteNonQuery in the insert helpers.
            SrvcTrace.WriteLine(SrvcTraceLevel.DEBUG, MSG_DUMP_QUE);

            // Runs on the caller's transaction. Any SqlException propagates to Set, which rolls
            // back and wraps it.
            SqlHelper.ExecuteNonQuery(i_tran,
                CommandType.Text, cmdText, paramArray);

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 通知先アドレス登録メソッド
        /// <param name="i_tran">トランザクションオブジェクト</param>
        /// <param name="i_taskLog">実行ログ情報</param>
        /// </summary>
        private void setToMailAddress(SqlTransaction i_tran, DataAccess.Model.TaskLog i_taskLog)
        {
            // Called from Set only when the address list is non-empty.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            string cmdText = INSERT_LOGADR;

            // The same two parameters are reused for every address; only the address value changes
            // between executions.
            SqlParameter[] paramArray = new SqlParameter[2]{
                    new SqlParameter(PFX + ADRNM_LOGID, SqlDbType.Int),
                    new SqlParameter(PFX + ADRNM_MAILADDRESS, SqlDbType.NVarChar, ADRLN_MAILADDRESS),
                };
            // TaskLogID is the same for every address, so it is set once before the loop.
            paramArray[0].Value = i_taskLog.TaskLogID;

            // Each address becomes one INSERT in list order. The loop does not remove duplicate
            // addresses.
            foreach (string val in i_taskLog.MailAddressList)
            {
                // A null entry is stored as NULL, and getLogAddressInfo skips NULL addresses when
                // reading back. The parameter size is ADRLN_MAILADDRESS (256).
                paramArray[1].Value = convToDBNull(val);

                SrvcTrace.WriteLine(SrvcTraceLevel.DEBUG, MSG_DUMP_QUE);

                SqlHelper.ExecuteNonQuery(i_tran,
                    System.Data.CommandType.Text, cmdText, paramArray);

            }

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 機器ログ登録メソッド
        /// <param name="i_tran">トランザクションオブジェクト</param>
        /// <param name="i_taskLog">実行ログ情報</param>
        /// </summary>
        /// <remarks>アプリケーション情報もここで登録する。</remarks>
        private void setToDevice(SqlTransaction i_tran, DataAccess.Model.TaskLog i_taskLog)
        {
            // Called from Set only when the device list is non-empty; targets are written here as
            // well as device rows.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            string cmdText;

            cmdText = INSERT_LOGDEV;

            // The array order follows INSERT_LOGDEV. The last slot, IDX_DEVNM_LOGDEVID (11), is an
            // output that receives SCOPE_IDENTITY of the inserted row. IPAddress is bound as
            // BigInt, matching the long that convToTaskLogDevice reads back.
            SqlParameter[] paramArray = new SqlParameter[12]{
                    new SqlParameter(PFX + DEVNM_LOGID, SqlDbType.Int),
                    new SqlParameter(PFX + DEVNM_DEVICEID, SqlDbType.BigInt),
                    new SqlParameter(PFX + DEVNM_DEVICENAME, SqlDbType.NVarChar, DEVLN_DEVICENAME),
                    new SqlParameter(PFX + DEVNM_PRODUCTNAME, SqlDbType.NVarChar, DEVLN_PRODUCTNAME),
                    new SqlParameter(PFX + DEVNM_IPADDRESS, SqlDbType.BigInt),
                    new SqlParameter(PFX + DEVNM_IPV6ADDRESS, SqlDbType.NVarChar),
                    new SqlParameter(PFX + DEVNM_LOCATION, SqlDbType.NVarChar, DEVLN_LOCATION),
                    new SqlParameter(PFX + DEVNM_MACADDRESS, SqlDbType.NVarChar, DEVLN_MACADDRESS),
                    new SqlParameter(PFX + DEVNM_RESULT, SqlDbType.Int),
                    new SqlParameter(PFX + DEVNM_ISRECOVER, SqlDbType.Bit),
                    new SqlParameter(PFX + DEVNM_EXECUTEDATE, SqlDbType.DateTime),
                    new SqlParameter(PFX + DEVNM_LOGDEVID, SqlDbType.BigInt)
                };
            // TaskLogID is the same for every device, so it is set once outside the loop.
            paramArray[0].Value = i_taskLog.TaskLogID;

            foreach (TaskLogDevice taskLogDev in i_taskLog.TaskLogDeviceList)
            {
                // Slots 1 to 10 are all overwritten for each device, so no value from the previous
                // device carries over into the next row.
                paramArray[1].Value = taskLogDev.DeviceId;
                // Nullable strings go through convToDBNull; the NVarChar sizes cap the name,
                // product and location at 64 characters and the MAC address at 17.
                paramArray[2].Value = convToDBNull(taskLogDev.DeviceName);
                paramArray[3].Value = convToDBNull(taskLogDev.ProductName);
                paramArray[4].Value = taskLogDev.IpAddress;
                paramArray[5].Value = convToDBNull(taskLogDev.Ipv6Address);
                paramArray[6].Value = convToDBNull(taskLogDev.Location);
                paramArray[7].Value = convToDBNull(taskLogDev.MacAddress);
                paramArray[8].Value = (int)taskLogDev.Result;
                paramArray[9].Value = taskLogDev.IsRecover;
                // DateTime.MinValue is stored as NULL; SetResult later fills ExecuteDate through
                // UPDATE_LOGDEV.
                if (taskLogDev.ExecuteDate == DateTime.MinValue)
                {
                    paramArray[10].Value = DBNull.Value;
                }
                else
                {
                    paramArray[10].Value = taskLogDev.ExecuteDate;
                }
                // Marks the last slot as output so no input value is sent for it. The SELECT at
                // the end of INSERT_LOGDEV assigns the new identity to it.
                paramArray[IDX_DEVNM_LOGDEVID].Direction = ParameterDirection.Output;

                SrvcTrace.WriteLine(SrvcTraceLevel.DEBUG, MSG_DUMP_QUE);

                // The INSERT and the identity SELECT run as one batch on the same transaction, so
                // SCOPE_IDENTITY refers to the row just inserted.
                SqlHelper.ExecuteNonQuery(i_tran,
                    System.Data.CommandType.Text, cmdText, paramArray);

                // The generated key is written back into the caller's model, so after Set each
                // TaskLogDevice holds its database ID. The targets below use it as their foreign
                // key.
                taskLogDev.TaskLogDeviceID = (long)paramArray[IDX_DEVNM_LOGDEVID].Value;

                // TaskLogTargetList is iterated without a null check, so each device must carry a
                // list, which may be empty.
                foreach (TaskLogTarget target in taskLogDev.TaskLogTargetList)
                {
                    // The log's task type, not each target's own Type, decides which table
                    // setTarget writes to.
                    setTarget(i_tran, i_taskLog.Type, taskLogDev.TaskLogDeviceID, target);
                }
            }

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 対象情報追加メソッド
        /// <param name="i_tran">トランザクションオブジェクト</param>
        /// <param name="i_type">タスク種別</param>
        /// <param name="i_taskLogDevId">実行ログ機器ID</param>
        /// <param name="i_target">タスク対象情報</param>
        /// </summary>
        private void setTarget(SqlTransaction i_tran, TaskType i_type, long i_taskLogDevId, TaskLogTarget i_target)
        {
            // Sorts the task types onto three target tables: application rows for install,
            // uninstall, license update, start and stop; backup rows for retrieve-backup and
            // distribute; setting-data rows for delete. getTaskLogTarget reads with the same
            // grouping.
            switch (i_type)
            {
                // Installタスクの場合
                case TaskType.InstallApp:
                // Uninstallタスクの場合
                case TaskType.UninstallApp:
                // UpDateLicenseタスクの場合
                case TaskType.UpdateLicense:
                // Startタスクの場合
                case TaskType.StartApp:
                // Stopタスクの場合
                case TaskType.StopApp:
                    //アプリタテーブル登録
                    setTargetApp(i_tran, i_taskLogDevId, (TaskLogApplication)i_target);
                    break;

                //Backupタスクの場合
                case TaskType.RetrieveBackup:
                // Distributeの場合
                case TaskType.DistributeSetting:
                    //バックアップテーブル登録
                    setTargetBackup(i_tran, i_taskLogDevId, (TaskLogBackup)i_target);
                    break;

                // DeleteSettingDataタスクの場合
                case TaskType.DeleteSetting:
                    //設定データテーブル登録
                    setTargetSettingData(i_tran, i_taskLogDevId, (TaskLogSettingData)i_target);
                    break;

                //タスクタイプがそれ意外の場合
                default:
                    // Any other task type aborts the insert, and the surrounding transaction in
                    // Set rolls back.
                    throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.TaskLog.setTarget,
                        ERR_TASKTYPE);
            }
        }

        /// <summary>
        /// 対象情報(App)追加メソッド
        /// <param name="i_tran">トランザクションオブジェクト</param>
        /// <param name="i_taskLogDevID">実行ログ機器ID</param>
        /// <param name="i_taskLogApp">Appログ情報</param>
        /// </summary>
        private void setTargetApp(SqlTransaction i_tran, long i_taskLogDevID, TaskLogApplication i_taskLogApp)
        {
            // Called from setTarget during Set and directly from SetResult; both pass the
            // TaskLogDeviceID of the device row the application belongs to.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            string cmdText;

            cmdText = INSERT_APP;

            // The order follows INSERT_APP. AppUniqueId, LicUniqueId and PackageUniqueId are bound
            // as BigInt, and the strings are NVarChar without an explicit size.
            SqlParameter[] paramArray = new SqlParameter[9]{
                    new SqlParameter(PFX + COLNM_TASKLOGDEVID, SqlDbType.BigInt),
                    new SqlParameter(PFX + COLNM_APPUNIQUEID, SqlDbType.BigInt),
                    new SqlParameter(PFX + COLNM_APPNAME, SqlDbType.NVarChar),
                    new SqlParameter(PFX + COLNM_APPVER, SqlDbType.NVarChar),
                    new SqlParameter(PFX + COLNM_APPID, SqlDbType.NVarChar),
                    new SqlParameter(PFX + COLNM_APPTYPE, SqlDbType.Int),
                    new SqlParameter(PFX + COLNM_LICUNIQUEID, SqlDbType.BigInt),
                    new SqlParameter(PFX + COLNM_PACKUNIQUEID, SqlDbType.BigInt),
                    new SqlParameter(PFX + COLNM_RESULT, SqlDbType.Int)
                };
            // The foreign key to DamTaskLog_Device; it comes from the identity read in setToDevice
            // or from the MIN lookup in SetResult.
            paramArray[0].Value = i_taskLogDevID;
            paramArray[1].Value = i_taskLogApp.AppUniqueId;
            // ApplicationName goes through convToDBNull, so a null name is stored as NULL.
            paramArray[2].Value = convToDBNull(i_taskLogApp.ApplicationName);
            paramArray[3].Value = i_taskLogApp.ApplicationVersion;
            paramArray[4].Value = i_taskLogApp.ApplicationId;
            // The category is stored as its integer code; getTargetApp restores it only when the
            // code is defined in ApplicationCategory.
            paramArray[5].Value = (int)i_taskLogApp.ApplicationType;
            paramArray[6].Value = i_taskLogApp.LicUniqueId;
            paramArray[7].Value = i_taskLogApp.PackageUniqueId;
            // The result is stored as an integer. The recovery queries later compare this column
            // with ">= 2" or with the IN list from createRecoverStatusString_AppResult.
            paramArray[8].Value = (int)i_taskLogApp.Result;
            SqlHelper.ExecuteNonQuery(i_tran,
                CommandType.Text, cmdText, paramArray);

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 対象情報(SettingData)追加メソッド
        /// <param name="i_tran">トランザクションオブジェクト</param>
        /// <param name="i_taskLogDevID">実行ログ機器ID</param>
        /// <param name="i_settingData">SettingDataログ情報</param>
        /// </summary>
        private void setTargetSettingData(SqlTransaction i_tran, long i_taskLogDevID, TaskLogSettingData i_settingData)
        {
            // Writes one DamTaskLog_SettingData row for a delete-setting target, keyed by the
            // device row's TaskLogDeviceID.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            string cmdText;

            cmdText = INSERT_SETTINGDATA;

            // The order follows INSERT_SETTINGDATA; SettingDataID and AppUniqueID are BigInt.
            SqlParameter[] paramArray = new SqlParameter[8]{
                    new SqlParameter(PFX + COLNM_TASKLOGDEVID, SqlDbType.BigInt),
                    new SqlParameter(PFX + SETNM_SETTINGDATAID, SqlDbType.BigInt),
                    new SqlParameter(PFX + SETNM_SETTINGDATANAME, SqlDbType.NVarChar),
                    new SqlParameter(PFX + SETNM_APPNAME, SqlDbType.NVarChar),
                    new SqlParameter(PFX + SETNM_APPID, SqlDbType.NVarChar),
                    new SqlParameter(PFX + SETNM_APPTYPE, SqlDbType.Int),
                    new SqlParameter(PFX + SETNM_APPUNIQUEID, SqlDbType.BigInt),
                    new SqlParameter(PFX + SETNM_RESULT, SqlDbType.Int)
                };
            paramArray[0].Value = i_taskLogDevID;
            paramArray[1].Value = i_settingData.SettingDataID;
            // All three strings go through convToDBNull, so null names and IDs are stored as NULL
            // and skipped when read back.
            paramArray[2].Value = convToDBNull(i_settingData.SettingDataName);
            paramArray[3].Value = convToDBNull(i_settingData.ApplicationName);
            paramArray[4].Value = convToDBNull(i_settingData.ApplicationID);
            // ApplicationType is passed without a cast; getTargetSettingData reads it back as
            // MEAPApplicationCategoryType.
            paramArray[5].Value = i_settingData.ApplicationType;
            paramArray[6].Value = i_settingData.AppUniqueID;
            // This Result is what SELECT_RECOVER_DELETE matches against the recoverable result
            // codes.
            paramArray[7].Value = (int)i_settingData.Result;

            SqlHelper.ExecuteNonQuery(i_tran,
                CommandType.Text, cmdText, paramArray);

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());
        }


        /// <summary>
        /// 対象情報(Backup)追加メソッド
        /// <param name="i_tran">トランザクションオブジェクト</param>
        /// <param name="i_taskLogDevID">実行ログ機器ID</param>
        /// <param name="i_backup">Backupログ情報</param>
        /// </summary>
        private void setTargetBackup(SqlTransaction i_tran, long i_taskLogDevID, TaskLogBackup i_backup)
        {
            // Inserts one DamTaskLog_Backup row, reads its new TaskLogBackupID, then writes the
            // child rows that match the target's Type.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            // Same object as i_backup, so setting Key below also changes the caller's model.
            TaskLogBackup distribute = i_backup;

            // 実行ログバックアップ登録
            SqlParameter[] paramArray1 = new SqlParameter[4]{
                new SqlParameter(PFX + COL_BK_TASKLOGBACKUPID, SqlDbType.BigInt),
                new SqlParameter(PFX + COLNM_TASKLOGDEVID, SqlDbType.BigInt),
                new SqlParameter(PFX + COL_BK_BACKUPID, SqlDbType.BigInt),
                new SqlParameter(PFX + COL_BK_BACKUPNAME, SqlDbType.NVarChar)
                };
            // Output parameter: INSERT_BACKUP ends with a SELECT that assigns
            // CAST(SCOPE_IDENTITY() AS BIGINT) to @TaskLogBackupID.
            paramArray1[0].Direction = ParameterDirection.Output;
            paramArray1[1].Value = i_taskLogDevID;
            paramArray1[2].Value = distribute.BackupID;
            // A null backup file name is stored as NULL.
            paramArray1[3].Value = convToDBNull(distribute.BackupName);

            SqlHelper.ExecuteNonQuery(i_tran,
                CommandType.Text, INSERT_BACKUP, paramArray1);

            // The generated TaskLogBackupID is stored in Key. setBackupTarget and
            // setDistributeTarget use it as the parent key of their rows.
            distribute.Key = (long)paramArray1[0].Value;

            // Branches on the target's own Type rather than on the task type passed to setTarget.
            // If the Type is neither RetrieveBackup nor DistributeSetting, only the backup row is
            // written.
            if (i_backup.Type.Equals(TaskType.RetrieveBackup))
            {
                //実行ログバックアップ対象登録
                setBackupTarget(i_tran, distribute);
            }
            else if(i_backup.Type.Equals(TaskType.DistributeSetting))
            {
                // For distribute targets, the Conf and Pref application IDs are written as
                // DistributeTarget rows under the same TaskLogBackupID.
                setDistributeTarget(i_tran, distribute);
            }

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 対象情報(Backup)追加メソッド
        /// <param name="i_tran">トランザクションオブジェクト</param>
        /// <param name="i_backup">Backupログ情報</param>
        /// </summary>
        private void setBackupTarget(SqlTransaction i_tran, TaskLogBackup i_backup)
        {
            // Precondition: i_backup.Key already holds the TaskLogBackupID from setTargetBackup.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            // 実行ログバックアップ対象登録
            SqlParameter[] paramArray2 = new SqlParameter[2]{
                    new SqlParameter(PFX + COL_BK_TASKLOGBACKUPID, SqlDbType.BigInt),
                    new SqlParameter(PFX + COLNM_APPUNIQUEID, SqlDbType.BigInt)
                };
            // Every backup-target row for this backup shares the same TaskLogBackupID, so it is
            // set once.
            paramArray2[0].Value = i_backup.Key;
            // A null list writes no rows; getTargetBackup_Application then returns an empty list
            // for this backup.
            if (i_backup.AppUniqueIDList != null)
            {
                // One row per ID, reusing the parameter array. Duplicate IDs in the list produce
                // duplicate rows.
                foreach (long id in i_backup.AppUniqueIDList)
                {
                    paramArray2[1].Value = id;

                    SqlHelper.ExecuteNonQuery(i_tran,
                        CommandType.Text, INSERT_BACKUPTARGET, paramArray2);
                }
            }

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 対象情報(Distribute)追加メソッド
        /// <param name="i_tran">トランザクションオブジェクト</param>
        /// <param name="i_distribute">Distributeログ情報</param>
        /// </summary>
        private void setDistributeTarget(SqlTransaction i_tran, TaskLogBackup i_distribute)
        {
            // Precondition: i_distribute.Key holds the TaskLogBackupID, and both ConfAppIDList and
            // PrefAppIDList are non-null, because they are iterated without checks.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            //実行ログ配布対象登録
            SqlParameter[] paramArray = new SqlParameter[3]{
                    new SqlParameter(PFX + COL_BK_TASKLOGBACKUPID, SqlDbType.BigInt),
                    new SqlParameter(PFX + COLNM_APPID, SqlDbType.NVarChar),
                    new SqlParameter(PFX + COL_DISTRIBUTETARGET_DISTTYPE, SqlDbType.Int)
                };
            // All distribute rows for this backup share one TaskLogBackupID.
            paramArray[0].Value = i_distribute.Key;

            //Confデータ，Prefデータ登録処理
            //パラメータ整形
            List<string> insertBoth = new List<string>();
            // Each application ID gets one DistributeTarget row whose DistType says which data
            // kinds apply. The three lists split the IDs into those in Conf only, Pref only, or
            // both.
            List<string> insertConf = new List<string>();
            List<string> insertPref = new List<string>();

            //Confデータ：Prefデータにも含まれていれば両方、含まれていなければConfのみ
            foreach (string confAppId in i_distribute.ConfAppIDList)
            {
                // Example: Conf [A, B] and Pref [B, C] give insertBoth [B] and insertConf [A]
                // here, then insertPref [C] in the next loop, so three rows in all.
                if (i_distribute.PrefAppIDList.Contains(confAppId) == true)
                {
                    insertBoth.Add(confAppId);
                }
                else
                {
                    insertConf.Add(confAppId);
                }
            }

            //Prefデータ：Confデータに含まれていなければPrefのみ
            foreach (string prefAppId in i_distribute.PrefAppIDList)
            {
                // List<string>.Contains compares with the default string equality, which is
                // case-sensitive, so "app" and "App" end up in separate rows.
                if (i_distribute.ConfAppIDList.Contains(prefAppId) != true)
                {
                    insertPref.Add(prefAppId);
                }
            }

            //Confデータ登録
            foreach (string ConfAppId in insertConf)
            {
                 // Conf-only IDs are stored with DistType set to the integer of
                 // BackupType.Configuration.
                 paramArray[1].Value = ConfAppId;
                 paramArray[2].Value = (int)BackupType.Configuration;

                 SqlHelper.ExecuteNonQuery(i_tran,
                     CommandType.Text, INSERT_DISTRIBUTETARGET, paramArray);
            }

            //Prefデータ登録
            foreach (string prefAppId in insertPref)
            {
                paramArray[1].Value = prefAppId;
                // Pref-only IDs are stored with DistType set to the integer of
                // BackupType.Preference.
                paramArray[2].Value = (int)BackupType.Preference;

                SqlHelper.ExecuteNonQuery(i_tran,
                                    CommandType.Text, INSERT_DISTRIBUTETARGET, paramArray);
            }

            //Confデータ・Prefデータ両方登録
            foreach (string bothAppId in insertBoth)
            {
                paramArray[1].Value = bothAppId;
                // IDs in both lists get the bitwise OR of the two flags in a single row.
                // getTargetDistribute_Application tests each bit, so such an ID is put back into
                // both lists.
                paramArray[2].Value = (int)(BackupType.Configuration | BackupType.Preference);

                SqlHelper.ExecuteNonQuery(i_tran,
                                    CommandType.Text, INSERT_DISTRIBUTETARGET, paramArray);
            }

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// DBパラメータNULL変換メソッド
        /// <param name="val">パラメータ値</param>
        /// </summary>
        /// <returns>パラメータ値かDBNull</returns>
        private object convToDBNull(object val)
        {
            // Only null becomes DBNull.Value; every other value, including value types, is
            // returned unchanged for SqlParameter.Value.
            return val == null ? (object)DBNull.Value : (object)val;
        }
        #endregion

        #region 取得

        /// <summary>
        /// 実行ログ情報取得メソッド
        /// <param name="i_taskLogID">実行ログID</param>
        /// </summary>
        /// <returns>実行ログ情報</returns>
        private DataAccess.Model.TaskLog getTaskLogInfo(int i_taskLogID)
        {
            // Shared by Get, both Get overloads' callers and GetRecoveryTask; it reads only the
            // DamTaskLog row and no child tables.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            // Stays null when no row has this ID, which callers use to tell that the log does not
            // exist.
            DataAccess.Model.TaskLog Ret = null;

            //実行ログを取得
            SqlParameter[] parameters = new SqlParameter[1]{
                    new SqlParameter("@" + LOGNM_LOGID, SqlDbType.Int)
                };
            // Bound to @TaskLogID in SELECT_TASKLOG, which lists the nine columns by name.
            parameters[0].Value = i_taskLogID;

            SrvcTrace.WriteLine(SrvcTraceLevel.DEBUG, MSG_DUMP_READ);

            using (SqlDataReader Reader = SqlHelper.ExecuteReader(
                SqlHelper.SQL_CONNECTION_NAME,
                CommandType.Text,
                SELECT_TASKLOG,
                parameters))
            {
                // TaskLogID is the key the log was inserted with, so only the first row is read.
                if (Reader.Read())
                {
                    Ret = new DataAccess.Model.TaskLog();

                    // 実行ログID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_LOGID)))
                    {
                        // Every column is checked with IsDBNull first; a NULL leaves the model's
                        // default value for that property.
                        Ret.TaskLogID = Reader.GetInt32(Reader.GetOrdinal(LOGNM_LOGID));
                    }
                    // タスクタイプ
                    if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_TASKTYPE)))
                    {
                        int iTaskType = Reader.GetInt32(Reader.GetOrdinal(LOGNM_TASKTYPE));

                        // A code with no TaskType member is ignored, so Type keeps its default.
                        // GetRecoveryTask then reaches ERR_TASKTYPE unless that default is one of
                        // its cases.
                        if (Enum.IsDefined(typeof(TaskType), iTaskType)) 
                        {
                            Ret.Type = (TaskType)iTaskType;
                        }
                    }
                    // 通知フラフ
                    if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_NOTIFICATIONFLAG)))
                    {
                        Ret.NotificationFlag = Reader.GetBoolean(Reader.GetOrdinal(LOGNM_NOTIFICATIONFLAG));
                    }
                    // 言語
                    if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_LANGUAGE)))
                    {
                        Ret.Language = Reader.GetString(Reader.GetOrdinal(LOGNM_LANGUAGE));
                    }
                    // インストール時に起動
                    if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_STARTONINSTALL)))
                    {
                        Ret.StartOnInstall = Reader.GetBoolean(Reader.GetOrdinal(LOGNM_STARTONINSTALL));
                    }
                    // 対象データ種別
                    if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_TARGETTYPE)))
                    {
                        // Cast without Enum.IsDefined, so flag combinations such as Configuration
                        // with Preference are kept as stored.
                        Ret.TargetType = (BackupType)Reader.GetInt32(Reader.GetOrdinal(LOGNM_TARGETTYPE));
                    }
                    // 全アプリ
                    if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_TARGETALLAPP)))
                    {
                        Ret.TargetAllApplication = Reader.GetBoolean(Reader.GetOrdinal(LOGNM_TARGETALLAPP));
                    }
                    // 配布タイプ
                    if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_DISTRIBUTETYPE)))
                    {
                        int iDistributeType = Reader.GetInt32(Reader.GetOrdinal(LOGNM_DISTRIBUTETYPE));

                        // An undefined distribute code leaves DistributeType at its default rather
                        // than producing an unnamed value.
                        if (Enum.IsDefined(typeof(DistributeType), iDistributeType)) 
                        {
                            Ret.DistributeType = (DistributeType)iDistributeType;
                        }
                    }
                    // バージョンチェック
                    if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_CHECKVERSION)))
                    {
                        Ret.CheckVersion = Reader.GetBoolean(Reader.GetOrdinal(LOGNM_CHECKVERSION));
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());

            // Returns null when no row was found; otherwise a model whose address and device lists
            // are not filled here.
            return Ret;
        }

        /// <summary>
        /// 通知アドレス一覧取得メソッド
        /// <param name="i_taskLogID">実行ログID</param>
        /// </summary>
        /// <returns>アドレス一覧</returns>
        private List<string> getLogAddressInfo(int i_taskLogID)
        {
            // Called by Get and by convToRecoverInfo, so recovery tasks get the same address list
            // as the stored log.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            // Never null: an empty list is returned when the log has no addresses.
            List<string> lstAddress = new List<string>();
            // Fills SELECT_ID_TASKLOG to give "SELECT * FROM DamTaskLog_NotificationAddress WHERE
            // TaskLogID = @TaskLogID".
            string sqlSelect = string.Format(SELECT_ID_TASKLOG, TBL_ADR, LOGNM_LOGID);

            SqlParameter[] parameters = new SqlParameter[1]{
                    new SqlParameter("@" + LOGNM_LOGID, SqlDbType.Int)
                };
            parameters[0].Value = i_taskLogID;

            SrvcTrace.WriteLine(SrvcTraceLevel.DEBUG, MSG_DUMP_READ);

            using (SqlDataReader Reader = SqlHelper.ExecuteReader(
                SqlHelper.SQL_CONNECTION_NAME,
                CommandType.Text,
                sqlSelect,
                parameters))
            {
                // The query has no ORDER BY, so the list order is the order the server returns;
                // NULL addresses are skipped.
                while (Reader.Read())
                {
                    if (!Reader.IsDBNull(Reader.GetOrdinal(ADRNM_MAILADDRESS)))
                    {
                        lstAddress.Add(Reader.GetString(Reader.GetOrdinal(ADRNM_MAILADDRESS)));
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());

            // Returns the addresses as stored, with no deduplication.
            return lstAddress;
        }

        /// <summary>
        /// 機器ログ一覧取得メソッド
        /// <param name="i_taskLogID">実行ログID</param>
        /// </summary>
        /// <returns>機器ログリスト</returns>
        private List<TaskLogDevice> getDeviceInfo(int i_taskLogID)
        {
            // Reads every device row of the log through SELECT_TASKLOGDEVICE, which joins
            // DamTaskLog so that only devices of an existing log are returned.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            // Never null; empty when the log has no device rows.
            List<TaskLogDevice> lstDevice = new List<TaskLogDevice>();

            //機器ログ一覧を取得

            SqlParameter[] parameters = new SqlParameter[1]{
                    new SqlParameter("@" + LOGNM_LOGID, SqlDbType.Int)
                };
            parameters[0].Value = i_taskLogID;

            SrvcTrace.WriteLine(SrvcTraceLevel.DEBUG, MSG_DUMP_READ);

            using (SqlDataReader Reader = SqlHelper.ExecuteReader(
                SqlHelper.SQL_CONNECTION_NAME,
                CommandType.Text,
                SELECT_TASKLOGDEVICE,
                parameters))
            {
                // One model per row, mapped by convToTaskLogDevice. Targets are not loaded, so
                // TaskLogTargetList keeps whatever the model constructor sets.
                while (Reader.Read())
                {
                    lstDevice.Add(convToTaskLogDevice(Reader));
                }
            }

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());

            // Returns the list in server order, since SELECT_TASKLOGDEVICE has no ORDER BY.
            return lstDevice;

        }

        /// <summary>
        /// 実行ログ対象情報取得メソッド
        /// <param name="taskLogDevId">実行ログ機器ID</param>
        /// <param name="type">タスクタイプ</param>
        /// </summary>
        /// <returns>対象情報リスト</returns>
        private List<TaskLogTarget> getTaskLogTarget(long taskLogDevId, TaskType type)
        {
            // Each case branch replaces this list with the one its helper builds; the default
            // branch throws instead.
            List<TaskLogTarget> lstTarget = new List<TaskLogTarget>();
            // One @TaskLogDeviceID parameter serves all three target queries, because each of them
            // filters on that name, including SELECT_TASKLOGBACKUPDATA.
            SqlParameter[] parameters = new SqlParameter[1]
                {
                    new SqlParameter("@" + COLNM_TASKLOGDEVID, SqlDbType.BigInt)
                };
            parameters[0].Value = taskLogDevId;


            // Uses the same grouping of task types as setTarget, so each type is read from the
            // table it was written to.
            switch (type)
            {
                // Installタスクの場合
                case TaskType.InstallApp:
                // Uninstallタスクの場合
                case TaskType.UninstallApp:
                // UpDateLicenseタスクの場合
                case TaskType.UpdateLicense:
                // Startタスクの場合
                case TaskType.StartApp:
                // Stopタスクの場合
                case TaskType.StopApp:
                    // Application targets are read for all five application task types from
                    // DamTaskLog_Application.
                    lstTarget = getTargetApp(type, parameters);
                    break;

                //Backupタスクの場合
                case TaskType.RetrieveBackup:
                //Distributeタスクの場合
                case TaskType.DistributeSetting:

                    // Backup and distribute both read DamTaskLog_Backup; getTargetBackup then
                    // loads backup or distribute child rows depending on the type.
                    lstTarget = getTargetBackup(type, parameters);
                    break;

                // DeleteSettingDataタスクの場合
                case TaskType.DeleteSetting:
                    // Setting-data targets are read from DamTaskLog_SettingData.
                    lstTarget = getTargetSettingData(type, parameters);
                    break;

                //タスクタイプがそれ以外の場合
                default:
                    // A type outside the cases, including the default TaskType that
                    // GetTaskLogDevice keeps for an unreadable code, throws ERR_TASKTYPE.
                    throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.TaskLog.getTaskLogTarget,
                        ERR_TASKTYPE);
            }

            // Exit trace; this method writes no entry trace.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());

            return lstTarget;

        }

        /// <summary>
        /// アプリケーション情報取得メソッド
        /// <param name="type">タスクタイプ</param>
        /// <param name="parms">パラメータ</param>
        /// </summary>
        /// <returns>アプリケーションリスト</returns>
        private List<TaskLogTarget> getTargetApp(TaskType type, SqlParameter[] parms)
        {
            // Maps DamTaskLog_Application rows of one device to TaskLogApplication models.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            List<TaskLogTarget> lstTarget = new List<TaskLogTarget>();

            //アプリケーション情報ログを取得
            using (SqlDataReader Reader = SqlHelper.ExecuteReader(
                SqlHelper.SQL_CONNECTION_NAME,
                CommandType.Text,
                SELECT_TASKLOGAPP,
                parms))
            {
                // One model per row, in server order; the TaskLogDeviceID column is selected but
                // not copied into the model.
                while (Reader.Read())
                {
                    //登録対象のモデルクラスの取得
                    TaskLogApplication Model = new TaskLogApplication();

                    // Type is not stored in the table; it is copied from the task type of the log
                    // so that each model records which task produced it.
                    Model.Type = type;
                    // アプリケーション名
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COLNM_APPNAME)))
                    {
                        Model.ApplicationName = Reader.GetString(Reader.GetOrdinal(COLNM_APPNAME));
                    }
                    // バージョン情報
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COLNM_APPVER)))
                    {
                        Model.ApplicationVersion = Reader.GetString(Reader.GetOrdinal(COLNM_APPVER));
                    }
                    // アプリケーションID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COLNM_APPID)))
                    {
                        Model.ApplicationId = Reader.GetString(Reader.GetOrdinal(COLNM_APPID));
                    }
                    // アプリケーションタイプ
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COLNM_APPTYPE)))
                    {
                        int iNum = Reader.GetInt32(Reader.GetOrdinal(COLNM_APPTYPE));

                        // A code with no ApplicationCategory member leaves ApplicationType at its
                        // default.
                        if (Enum.IsDefined(typeof(ApplicationCategory), iNum))
                        {
                            Model.ApplicationType = (ApplicationCategory)iNum;
                        }
                    }
                    // アプリ固有ID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COLNM_APPUNIQUEID)))
                    {
                        // The three unique IDs are read as Int64, matching the BigInt parameters
                        // used by setTargetApp.
                        Model.AppUniqueId = Reader.GetInt64(Reader.GetOrdinal(COLNM_APPUNIQUEID));
                    }
                    // ライセンス固有ID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COLNM_LICUNIQUEID)))
                    {
                        Model.LicUniqueId = Reader.GetInt64(Reader.GetOrdinal(COLNM_LICUNIQUEID));
                    }
                    // パッケージ固有ID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COLNM_PACKUNIQUEID)))
                    {
                        Model.PackageUniqueId = Reader.GetInt64(Reader.GetOrdinal(COLNM_PACKUNIQUEID));
                    }
                    // 結果
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COLNM_RESULT)))
                    {
                        int iNum = Reader.GetInt32(Reader.GetOrdinal(COLNM_RESULT));

                        // An undefined result code leaves Result at its default rather than
                        // producing an unnamed value.
                        if (Enum.IsDefined(typeof(ApplicationResultType), iNum))
                        {
                            Model.Result = (ApplicationResultType)iNum;
                        }
                    }
                    //リストに追加
                    lstTarget.Add(Model);
                }

                // Exit trace and return happen inside the using block; the reader is disposed as
                // the method returns.
                SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());

                //戻り値用リストを返します
                return lstTarget;
            }
        }

        /// <summary>
        /// 設定データ情報取得メソッド
        /// <param name="type">タスクタイプ</param>
        /// <param name="parms">パラメータ</param>
        /// </summary>
        /// <returns>設定データリスト</returns>
        private List<TaskLogTarget> getTargetSettingData(TaskType type, SqlParameter[] parms)
        {
            // Maps DamTaskLog_SettingData rows of one device to TaskLogSettingData models.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            List<TaskLogTarget> lstTarget = new List<TaskLogTarget>();

            //設定データ情報ログを取得
            using (SqlDataReader Reader = SqlHelper.ExecuteReader(
                SqlHelper.SQL_CONNECTION_NAME,
                CommandType.Text,
                SELECT_TASKLOGSETTINGDATA,
                parms))
            {
                while (Reader.Read())
                {
                    //登録対象のモデルクラスの取得
                    TaskLogSettingData Model = new TaskLogSettingData();

                    // As for applications, the task type is copied from the caller because the
                    // table does not store it.
                    Model.Type = type;
                    // 実行ログ機器ID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(SETNM_TASKLOGDEVID)))
                    {
                        // For setting data, Key holds the TaskLogDeviceID; for backup targets,
                        // setTargetBackup uses Key for the TaskLogBackupID instead.
                        Model.Key = Reader.GetInt64(Reader.GetOrdinal(SETNM_TASKLOGDEVID));
                    }
                    // 設定データID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(SETNM_SETTINGDATAID)))
                    {
                        Model.SettingDataID = Reader.GetInt64(Reader.GetOrdinal(SETNM_SETTINGDATAID));
                    }
                    // 設定データ名
                    if (!Reader.IsDBNull(Reader.GetOrdinal(SETNM_SETTINGDATANAME)))
                    {
                        Model.SettingDataName = Reader.GetString(Reader.GetOrdinal(SETNM_SETTINGDATANAME));
                    }
                    // アプリケーション名
                    if (!Reader.IsDBNull(Reader.GetOrdinal(SETNM_APPNAME)))
                    {
                        Model.ApplicationName = Reader.GetString(Reader.GetOrdinal(SETNM_APPNAME));
                    }
                    // アプリケーションID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(SETNM_APPID)))
                    {
                        Model.ApplicationID = Reader.GetString(Reader.GetOrdinal(SETNM_APPID));
                    }
                    // アプリケーションタイプ
                    if (!Reader.IsDBNull(Reader.GetOrdinal(SETNM_APPTYPE)))
                    {
                        int iNum = Reader.GetInt32(Reader.GetOrdinal(SETNM_APPTYPE));

                        // Setting-data rows use MEAPApplicationCategoryType, not the
                        // ApplicationCategory used for application rows.
                        if (Enum.IsDefined(typeof(MEAPApplicationCategoryType), iNum))
                        {
                            Model.ApplicationType = (MEAPApplicationCategoryType)iNum;
                        }
                    }
                    // アプリ固有ID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(SETNM_APPUNIQUEID)))
                    {
                        Model.AppUniqueID = Reader.GetInt64(Reader.GetOrdinal(SETNM_APPUNIQUEID));
                    }
                    // 結果
                    if (!Reader.IsDBNull(Reader.GetOrdinal(SETNM_RESULT)))
                    {
                        int iNum = Reader.GetInt32(Reader.GetOrdinal(SETNM_RESULT));

                        // An undefined result code leaves Result at its default.
                        if (Enum.IsDefined(typeof(ApplicationResultType), iNum))
                        {
                            Model.Result = (ApplicationResultType)iNum;
                        }
                    }
                    //リストに追加
                    lstTarget.Add(Model);
                }
            }

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());

            //戻り値用リストを返します
            return lstTarget;
        }

        /// <summary>
        /// バックアップ情報取得メソッド
        /// <param name="i_type">タスクタイプ</param>
        /// <param name="i_parms">パラメータ</param>
        /// </summary>
        /// <returns>バックアップ情報リスト</returns>
        private List<TaskLogTarget> getTargetBackup(TaskType i_type, SqlParameter[] i_parms)
        {
            // Always returns exactly one TaskLogBackup, even when the device has no backup row.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            List<TaskLogTarget> Ret = new List<TaskLogTarget>();
            
            //バックアップ情報ログを取得
            using (SqlDataReader Reader = SqlHelper.ExecuteReader(
                SqlHelper.SQL_CONNECTION_NAME,
                CommandType.Text,
                SELECT_TASKLOGBACKUPDATA,
                i_parms))
            {
                // Stays 0 when no row is read or the column is NULL; the child-table lookup below
                // then runs with 0.
                long taskLogBackupID = 0;

                //バックアップ情報登録
                TaskLogBackup taskLogBackup = new TaskLogBackup();

                // Only the first backup row for the device is read, even if setTargetBackup wrote
                // more than one.
                if (Reader.Read())
                {
                    // バックアッブ対象データID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COL_BK_TASKLOGBACKUPID)))
                    {
                        taskLogBackupID = Reader.GetInt64(Reader.GetOrdinal(COL_BK_TASKLOGBACKUPID));
                    }
                    // バックアップ対象ID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COL_BK_BACKUPID)))
                    {
                        taskLogBackup.BackupID = Reader.GetInt64(Reader.GetOrdinal(COL_BK_BACKUPID));
                        // Type and BackupName are set only when BackupID is not NULL, so an empty
                        // result leaves Type at its default.
                        taskLogBackup.Type = i_type;

                        // バックアップファイル名
                        if (!Reader.IsDBNull(Reader.GetOrdinal(COL_BK_BACKUPNAME)))
                        {
                            taskLogBackup.BackupName = Reader.GetString(Reader.GetOrdinal(COL_BK_BACKUPNAME));
                        }
                    }
                }

                // The branch uses i_type, the task type, not taskLogBackup.Type, and it runs even
                // when no backup row was read.
                if (i_type == TaskType.RetrieveBackup)
                {
                    // For retrieve-backup, the AppUniqueIDs stored by setBackupTarget are loaded
                    // under the TaskLogBackupID.
                    taskLogBackup.AppUniqueIDList = getTargetBackup_Application(taskLogBackupID);
                }
                else if(i_type == TaskType.DistributeSetting)
                {
                    List<string> confAppIDList = null;
                    List<string> prefAppIDList = null;
                    // For distribute, the DistType flags are read back into Conf and Pref lists,
                    // reversing the split done in setDistributeTarget.
                    getTargetDistribute_Application(taskLogBackupID,out confAppIDList, out prefAppIDList);
                    taskLogBackup.ConfAppIDList = confAppIDList;
                    taskLogBackup.PrefAppIDList = prefAppIDList;

                }

                // A model is added even when no backup row existed, with BackupID and Type at
                // their defaults.
                Ret.Add(taskLogBackup);
            }

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());

            return Ret;
        }

        /// <summary>
        /// バックアップ対象情報取得メソッド
        /// <param name="i_taskLogBackupID">実行ログバックアップID</param>
        /// </summary>
        /// <returns>App固有IDリスト</returns>
        private List<long> getTargetBackup_Application(long i_taskLogBackupID)
        {
            // Used by getTargetBackup and getRecoverTarget_BackupTask to read the AppUniqueIDs
            // saved under one TaskLogBackupID.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            List<long> Ret = new List<long>();

            SqlParameter[] parms = new SqlParameter[1]
                {
                    new SqlParameter("@" + COL_BKTARGET_TASKLOGBACKUPID, SqlDbType.BigInt)
                };

            // Bound to @TaskLogBackupID in SELECT_TASKLOGBACKUPTARGET; an ID of 0 simply matches
            // no rows under the usual identity numbering.
            parms[0].Value = i_taskLogBackupID;


            // バックアップ対象テーブルから対象アプリ情報を取得
            using (SqlDataReader Reader = SqlHelper.ExecuteReader(
                SqlHelper.SQL_CONNECTION_NAME,
                CommandType.Text,
                SELECT_TASKLOGBACKUPTARGET,
                parms))
            {
                // One entry per non-NULL row, in server order, with no deduplication.
                while (Reader.Read())
                {

                    // アプリ固有ID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COLNM_APPUNIQUEID)))
                    {
                        Ret.Add(Reader.GetInt64(Reader.GetOrdinal(COLNM_APPUNIQUEID)));
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());

            // Never null; empty when no target rows exist.
            return Ret;
        }

        /// <summary>
        /// 配布対象情報取得メソッド
        /// <param name="i_taskLogBackupID">実行ログバックアップID</param>
        /// <param name="o_confAppIDList">Confデータ対象アプリIDリスト</param>
        /// <param name="o_prefAppIDList">Prefデータ対象アプリIDリスト</param>
        /// </summary>
        private void getTargetDistribute_Application(long i_taskLogBackupID,out List<string> o_confAppIDList,out List<string> o_prefAppIDList)
        {
            // Rebuilds the Conf and Pref lists of a distribute backup from its DistributeTarget
            // rows.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            // Both out lists are created before the query, so callers always receive non-null
            // lists, empty when no rows match.
            o_confAppIDList = new List<string>();
            o_prefAppIDList = new List<string>();

            SqlParameter[] parms = new SqlParameter[1]
                {
                    new SqlParameter("@" + COL_DISTRIBUTETARGET_TASKLOGBACKUPID, SqlDbType.BigInt)
                };

            // Bound to @TaskLogBackupID in SELECT_TASKLOGDISTRIBUTETARGET.
            parms[0].Value = i_taskLogBackupID;


            // 配布対象テーブルから対象アプリ情報を取得
            using (SqlDataReader Reader = SqlHelper.ExecuteReader(
                SqlHelper.SQL_CONNECTION_NAME,
                CommandType.Text,
                SELECT_TASKLOGDISTRIBUTETARGET,
                parms))
            {
                while (Reader.Read())
                {
                    // DistributeType
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COL_DISTRIBUTETARGET_DISTTYPE)))
                    {
                        // Cast without Enum.IsDefined, so a combined value is kept and each bit is
                        // tested separately below.
                        BackupType distType = (BackupType)Reader.GetInt32(Reader.GetOrdinal(COL_DISTRIBUTETARGET_DISTTYPE));

                        // アプリケーションID
                        if (!Reader.IsDBNull(Reader.GetOrdinal(COLNM_APPID)))
                        {
                            //共通設定の場合
                            if ((int)(distType & BackupType.Configuration) == (int)BackupType.Configuration)
                            {
                                // A row whose DistType has the Configuration bit adds its
                                // ApplicationID to the Conf list.
                                o_confAppIDList.Add(Reader.GetString(Reader.GetOrdinal(COLNM_APPID)));
                            }
                            //優先の場合
                            if ((int)(distType & BackupType.Preference) == (int)BackupType.Preference)
                            {
                                // This is a separate if, so a row with both bits set adds the same
                                // ID to both lists; a DistType with neither bit adds nothing.
                                o_prefAppIDList.Add(Reader.GetString(Reader.GetOrdinal(COLNM_APPID)));
                            }
                        }
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());
        }
        #endregion

        #region 変換

        /// <summary>
        /// 実行ログ機器モデル作成メソッド
        /// <param name="i_rdr">データリーダー</param>
        /// </summary>
        /// <returns>実行ログ機器情報</returns>
        private TaskLogDevice convToTaskLogDevice(SqlDataReader i_rdr)
        {
            // Maps one device row. The reader must come from a query that selects every column
            // named here, as SELECT_TASKLOGDEVICE and SELECT_TASKLOGDEVICE_TASKID_DEVID do;
            // otherwise GetOrdinal throws IndexOutOfRangeException.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            TaskLogDevice taskLogDev = new TaskLogDevice();

            // 実行ログ機器ID
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEVNM_LOGDEVID)))
            {
                // Reads the key generated by INSERT_LOGDEV; GetTaskLogDevice uses it to load this
                // device's targets.
                taskLogDev.TaskLogDeviceID = i_rdr.GetInt64(i_rdr.GetOrdinal(DEVNM_LOGDEVID));
            }

            // 機器ID
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEVNM_DEVICEID)))
            {
                taskLogDev.DeviceId = i_rdr.GetInt64(i_rdr.GetOrdinal(DEVNM_DEVICEID));
            }
            // 機器名
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEVNM_DEVICENAME)))
            {
                taskLogDev.DeviceName = i_rdr.GetString(i_rdr.GetOrdinal(DEVNM_DEVICENAME));
            }
            // 製品名
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEVNM_PRODUCTNAME)))
            {
                taskLogDev.ProductName = i_rdr.GetString(i_rdr.GetOrdinal(DEVNM_PRODUCTNAME));
            }
            // IPアドレス
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEVNM_IPADDRESS)))
            {
                // The IPv4 address is stored as BigInt and read back as a long, the same type
                // setToDevice binds.
                taskLogDev.IpAddress = i_rdr.GetInt64(i_rdr.GetOrdinal(DEVNM_IPADDRESS));
            }
            // IPv6アドレス
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEVNM_IPV6ADDRESS)))
            {
                taskLogDev.Ipv6Address = i_rdr.GetString(i_rdr.GetOrdinal(DEVNM_IPV6ADDRESS));
            }
            // 設置場所
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEVNM_LOCATION)))
            {
                taskLogDev.Location = i_rdr.GetString(i_rdr.GetOrdinal(DEVNM_LOCATION));
            }
            // MACアドレス
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEVNM_MACADDRESS)))
            {
                taskLogDev.MacAddress = i_rdr.GetString(i_rdr.GetOrdinal(DEVNM_MACADDRESS));
            }
            // 結果
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEVNM_RESULT)))
            {
                int iNum = i_rdr.GetInt32(i_rdr.GetOrdinal(DEVNM_RESULT));

                // An undefined device result code leaves Result at its default.
                if (Enum.IsDefined(typeof(DeviceResultType), iNum))
                {
                    taskLogDev.Result = (DeviceResultType)iNum;
                }
            }
            // 再適用
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEVNM_ISRECOVER)))
            {
                // IsRecover is the flag every recovery query requires to be 1 before a device is
                // re-applied.
                taskLogDev.IsRecover = i_rdr.GetBoolean(i_rdr.GetOrdinal(DEVNM_ISRECOVER));
            }
            // 実行日時
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEVNM_EXECUTEDATE)))
            {
                // A NULL date, written for DateTime.MinValue, leaves ExecuteDate at the model
                // default.
                taskLogDev.ExecuteDate = i_rdr.GetDateTime(i_rdr.GetOrdinal(DEVNM_EXECUTEDATE));
            }

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());

            return taskLogDev;
        }
        #endregion

        #region リカバリ用
        /// <summary>
        /// リカバリタスク生成メソッド(共通情報)
        /// <param name="logInfo">実行ログ情報</param>
        /// <param name="task">タスク情報</param>
        /// </summary>
        private void convToRecoverInfo(DataAccess.Model.TaskLog logInfo, ref DataAccess.Model.Task task)
        {
            // Copies the fields every recovery task shares. Addresses are queried again because
            // getTaskLogInfo does not load them; task is passed by ref, but only its properties
            // are set.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            // タスク種別
            task.Type = logInfo.Type;
            // 通知フラフ
            task.NotificationFlg = logInfo.NotificationFlag;
            // 通知先
            task.MailAddressList = getLogAddressInfo(logInfo.TaskLogID);
            // 言語
            task.Language = logInfo.Language;

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// リカバリタスクの対象一覧を取得するメソッド(Install,UpData用)
        /// </summary>
        /// <param name="i_taskLogId">実行ログID</param>
        /// <returns>当該タスクのInstall履歴取得情報リスト</returns>
        private List<TargetDistributeInfo> getRecoverTargetInfo(int i_taskLogId)
        {
            // Builds one TargetDistributeInfo per device for install and license-update recovery,
            // splitting each device's recoverable rows into applications, native options and
            // packages.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            // The result list; devices are added when the device ID changes and once more after
            // the loop.
            List<TargetDistributeInfo> lstDevice = new List<TargetDistributeInfo>();
            // Placeholder for the current device, replaced as soon as a recoverable row has a
            // device ID different from its DeviceId.
            TargetDistributeInfo device = new TargetDistributeInfo();

            //機器ログ一覧を取得
            SqlParameter[] parms = new SqlParameter[1]
             {
                 new SqlParameter("@" + LOGNM_LOGID, i_taskLogId)
             };

            // Device ID of the latest recoverable row. A row with a NULL DeviceID keeps the
            // previous value and joins that device.
            long beforeDevID = 0;
            // True until the first recoverable row is handled, so the placeholder is not added to
            // the list on the first device change.
            bool createFlag = true;
            // SELECT_RECOVER_INSTALL_UPDATE keeps only rows with IsRecover = 1 and an application
            // Result of at least 2, ordered by DeviceID. The grouping below relies on each
            // device's rows arriving together.
            using (SqlDataReader Reader = SqlHelper.ExecuteReader(
                SqlHelper.SQL_CONNECTION_NAME,
                CommandType.Text,
                SELECT_RECOVER_INSTALL_UPDATE,
                parms))
            {
                // 再適用するデータの取得
                while (Reader.Read())
                {
                    // Starts as NoExecuted for every row, so a NULL result is treated as not run.
                    ApplicationResultType result = ApplicationResultType.NoExecuted;
                    ApplicationCategory type;

                    //結果取得
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COLNM_RESULT)))
                    {
                        // The stored integer result; the IsDefined check that follows decides
                        // whether it is used.
                        int resultInt = Reader.GetInt32(Reader.GetOrdinal(COLNM_RESULT));

                        // NoExecuted stays the default when the result is NULL, so such rows are
                        // skipped below.
                        if (Enum.IsDefined(typeof(ApplicationResultType), result))
                        {
                            // Converts the stored code into the enum before the recovery check.
                            result = (ApplicationResultType)resultInt;
                        }
                    }

                    //再適用が必要か判定
                    if (result == ApplicationResultType.NoExecuted)
                    {
                        // nothingの場合は、実行しなかったのでスルー
                        continue;
                    }

                    // 再適用対象だったらデータ取得
                    if (Tool.RecoverCheck_AppResult(result))
                    {
                        // When the application type is NULL or not defined, the row falls back to
                        // Normal and is handled as an ordinary application.
                        type = ApplicationCategory.Normal;

                        //機器ID取得
                        if ((!Reader.IsDBNull(Reader.GetOrdinal(DEVNM_DEVICEID))))
                        {
                            // The device ID is read before the application type so a device change
                            // is detected before the row is added.
                            beforeDevID = Reader.GetInt64(Reader.GetOrdinal(DEVNM_DEVICEID));
                        }
                        //アプリケーションタイプがあったら取得して、アプリケーション種類別に処理実施
                        if ((!Reader.IsDBNull(Reader.GetOrdinal(COLNM_APPTYPE))))
                        {
                            int typeInt = Reader.GetInt32(Reader.GetOrdinal(COLNM_APPTYPE));
                            // An undefined category code keeps the Normal fallback set above.
                            if (Enum.IsDefined(typeof(ApplicationCategory), typeInt))
                            {
                                type = (ApplicationCategory)typeInt;
                            }
                        }

                        //リストに追加
                        //デバイスIDが前回のものと違うときは別レコードとして処理実施
                        if (device.DeviceId != beforeDevID)
                        {
                            //最初のレコード以外は取得した機器IDをデータリストに格納（分割は機器ID単位）
                            if (!createFlag)
                            {
                                // Example: rows (5, A), (5, B), (7, C) give device 5 with A and B.
                                // At the row for 7, device 5 is added here and a new device 7 is
                                // started; the add after the loop then appends device 7.
                                lstDevice.Add(device);
                            }

                            //モデルクラスを初期化して新規作成
                            device = new TargetDistributeInfo();
                            // The new device takes the ID of the row that started it; later rows
                            // with the same ID fill its lists.
                            device.DeviceId = beforeDevID;
                        }

                        // 対象Appが、どのアプリケーション種類別に処理実施
                        switch (type)
                        {
                            //ネイティブオプション
                            case ApplicationCategory.NativeOption:
                                // 取得した情報をモデルクラスに格納
                                // ネイティブオプション情報格納
                                TargetNativeOptionLicense Lic = convToTargetNativeOption(Reader);
                                // ネイティブオプションをリストに格納
                                device.DistributeNativeOptionLicList.Add(Lic);
                                // Native option rows become license entries built from AppUniqueID
                                // and LicUniqueID.
                                break;

                            //パッケージ
                            case ApplicationCategory.NativeOptionPackage:
                                // 取得した情報をモデルクラスに格納
                                // パッケージライセンス情報格納
                                TargetNativeOptionLicPackage Pack = convToTargetNativePack(Reader);
                                // パッケージをリストに格納
                                device.DistributeNativeOptionLicPackageList.Add(Pack);
                                // Package rows become package entries built from ApplicationName
                                // and PackageUniqueID.
                                break;

                            // EULA rows pass the query filters but add nothing to the device.
                            case ApplicationCategory.EULA:
                                break;

                            //MEAPアプリ
                            case ApplicationCategory.Normal:
                            //System
                            case ApplicationCategory.System:
                            //SystemUpgrade
                            case ApplicationCategory.SystemUpgrade:
                            //LoginService
                            case ApplicationCategory.LoginService:
                            //CpLogin
                            case ApplicationCategory.CpLogin:
                            //Installer
                            case ApplicationCategory.Installer:
                            //Unknown
                            case ApplicationCategory.Unknown:
                            //なし
                            case ApplicationCategory.AllApplication:

                                // 取得した情報をモデルクラスに格納
                                TargetApplication metArray = convToTargetApp(Reader);

                                // 共通情報格納
                                // アプリをリストに格納
                                device.DistributeApplicationList.Add(metArray);
                                // All other listed categories become TargetApplication entries. A
                                // category missing from every case falls through the switch and
                                // adds nothing.
                                break;
                        }

                        // Set only for rows that passed the recovery check, so rows skipped
                        // earlier never end the placeholder phase.
                        createFlag = false;
                    }
                }

                // ここで対象機器数分格納
                // （回しただけだと最後の機器ID分格納されないから）
                lstDevice.Add(device);
            }

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());

            // If no row qualified, the list still holds one entry: the placeholder device added
            // after the loop.
            return lstDevice;
        }


        /// <summary>
        /// リカバリタスクの対象一覧を取得するメソッド(Uninstall,Start,Stop)
        /// </summary>
        /// <param name="i_taskLogId">実行ログID</param>
        /// <returns>当該タスクの対象情報</returns>
        private taskTarget getRecoverTarget(int i_taskLogId)
        {
            // Collects recoverable devices and AppUniqueIDs for uninstall, start and stop
            // recovery.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            taskTarget Ret = new taskTarget();

            // The device that is currently open; a new one is created each time the device ID
            // changes between recoverable rows.
            DataAccess.Model.TargetDevice device = null;

            //機器ログ一覧を取得
            SqlParameter[] parms = new SqlParameter[1]
             {
                 new SqlParameter("@" + LOGNM_LOGID, i_taskLogId)
             };

            // Same filters and DeviceID order as the install query, but only DeviceID, AppUniqueID
            // and Result are selected.
            using (SqlDataReader Reader = SqlHelper.ExecuteReader(
                SqlHelper.SQL_CONNECTION_NAME,
                CommandType.Text,
                SELECT_RECOVER_START_STOP_UNINSTALL,
                parms))
            {
                long tmpDevId = 0;
                // tmpDevIdPrev holds the device ID of the last recoverable row with a non-NULL
                // DeviceID; a new device is created whenever the current ID differs from it.
                long tmpDevIdPrev = 0;

                // 再適用するデータの取得
                while (Reader.Read())
                {
                    // Starts as NoExecuted for every row, so rows with a NULL result are skipped
                    // by the check below.
                    ApplicationResultType result = ApplicationResultType.NoExecuted;

                    //結果取得
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COLNM_RESULT)))
                    {
                        // The stored integer result; it is used only when the IsDefined check that
                        // follows passes.
                        int resultInt = Reader.GetInt32(Reader.GetOrdinal(COLNM_RESULT));

                        if (Enum.IsDefined(typeof(ApplicationResultType), result))
                        {
                            // Converts the stored code into the enum before the recovery check.
                            result = (ApplicationResultType)resultInt;
                        }
                    }

                    //再適用が必要か判定
                    if (result == ApplicationResultType.NoExecuted)
                    {
                        // nothingの場合は、実行しなかったのでスルー
                        continue;
                    }

                    // 再適用対象だったらデータ取得
                    if (Tool.RecoverCheck_AppResult(result))
                    {
                        //機器ID取得
                        if ((!Reader.IsDBNull(Reader.GetOrdinal(DEVNM_DEVICEID))))
                        {
                            tmpDevId = Reader.GetInt64(Reader.GetOrdinal(DEVNM_DEVICEID));
                            //前レコードと値が違っていたら
                            if(tmpDevId != tmpDevIdPrev)
                            {
                                //新しいモデルクラスを作成し、機器一覧に追加する。
                                device = new DataAccess.Model.TargetDevice();
                                device.DeviceId = tmpDevId;
                                // Because rows are ordered by DeviceID, each device is added once.
                                // For example, (1, A), (1, B), (2, A) give devices [1, 2].
                                Ret.deviceList.Add(device);
                            }

                            //次レコードように保持
                            tmpDevIdPrev = tmpDevId;
                        }

                        //アプリケーション固有IDがあったら取得
                        if ((!Reader.IsDBNull(Reader.GetOrdinal(COLNM_APPUNIQUEID))))
                        {
                            long appUniqueId = Reader.GetInt64(Reader.GetOrdinal(COLNM_APPUNIQUEID));
                            //前レコードにないAppUniqueIDだったら追加する
                            if (Ret.appUniqueIdList.IndexOf(appUniqueId) == -1)
                            {
                                Ret.appUniqueIdList.Add(appUniqueId);
                            }
                        }
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());

            // Both lists are empty when no row qualifies.
            return Ret;
        }

        /// <summary>
        /// リカバリタスクの対象一覧を取得するメソッド(Distribute)
        /// </summary>
        /// <param name="i_taskLogID">実行ログID</param>
        /// <returns>当該タスクの対象情報</returns>
        private distributeTaskTarget getRecoverTarget_DistributeTask(int i_taskLogID)
        {
            // Collects recovery data for distribute tasks from the log row, the recoverable
            // devices and their backup rows.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            distributeTaskTarget Ret = new distributeTaskTarget();

            // Holds a TaskLogBackupID, which is used to load the Conf and Pref lists. Ret.backupID
            // instead holds the BackupID column.
            long backupID = 0;

            SqlParameter[] parms = new SqlParameter[1]
                 {
                     new SqlParameter("@" + LOGNM_LOGID, i_taskLogID)
                 };
            // SELECT_RECOVER_DISTRIBUTE has no result filter. It requires IsRecover = 1 and an
            // inner join to DamTaskLog_Backup, so devices without a backup row are left out.
            using (SqlDataReader Reader = SqlHelper.ExecuteReader(
                SqlHelper.SQL_CONNECTION_NAME,
                CommandType.Text,
                SELECT_RECOVER_DISTRIBUTE,
                parms))
            {
                // The log-level columns repeat on every row, so each row overwrites them with the
                // same values.
                while (Reader.Read())
                {
                    // 全アプリ
                    if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_TARGETALLAPP)))
                    {
                        Ret.targetAllApp = Reader.GetBoolean(Reader.GetOrdinal(LOGNM_TARGETALLAPP));
                    }

                    // 対象データ種別
                    if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_TARGETTYPE)))
                    {
                        Ret.targetType = (BackupType)Reader.GetInt32(Reader.GetOrdinal(LOGNM_TARGETTYPE));
                    }

                    // 配布タイプ
                    if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_DISTRIBUTETYPE)))
                    {
                        // An undefined distribute code leaves distributeType at its default.
                        int iDistributeType = Reader.GetInt32(Reader.GetOrdinal(LOGNM_DISTRIBUTETYPE));

                        if (Enum.IsDefined(typeof(DistributeType), iDistributeType)) 
                        {
                            Ret.distributeType = (DistributeType)iDistributeType;
                        }
                    }

                    // バージョンチェック
                    Ret.checkVersion = Reader.GetBoolean(Reader.GetOrdinal(LOGNM_CHECKVERSION));

                    //バックアップID情報
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COL_BK_BACKUPID)))
                    {
                        // Each row overwrites backupID, so the value from the last row is kept.
                        Ret.backupID = Reader.GetInt64(Reader.GetOrdinal(COL_BK_BACKUPID));
                    }

                    // 機器ID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COLNM_DEVICEID)))
                    {
                        DataAccess.Model.TargetDevice device = new DataAccess.Model.TargetDevice();
                        device.DeviceId = Reader.GetInt64(Reader.GetOrdinal(COLNM_DEVICEID));
                        // One device per row with no deduplication, so a device with two backup
                        // rows appears twice.
                        Ret.deviceList.Add(device);
                    }
                    // TaskLogBackupID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COL_BK_TASKLOGBACKUPID)))
                    {
                        // The last row's TaskLogBackupID is kept, and the Conf and Pref lists are
                        // loaded for that backup only.
                        backupID = Reader.GetInt64(Reader.GetOrdinal(COL_BK_TASKLOGBACKUPID));
                    }
                }
            }

            List<string> confAppIDList = null;
            List<string> prefAppIDList = null;

            // With no rows, backupID stays 0 and both lists come back empty, not null.
            getTargetDistribute_Application(backupID, out confAppIDList, out prefAppIDList);  

            Ret.confAppIDList = confAppIDList;
            Ret.prefAppIDList = prefAppIDList;
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());

            return Ret;
        }

        /// <summary>
        /// リカバリタスクの対象一覧を取得するメソッド(DeleteSettingData)
        /// </summary>
        /// <param name="i_taskLogID">実行ログID</param>
        /// <returns>当該タスクの対象情報</returns>
        private deleteTaskTarget getRecoverTarget_DeleteTask(int i_taskLogID)
        {
            // Collects recovery data for delete-setting tasks: log flags, recoverable devices and
            // the AppUniqueIDs of their setting data.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            deleteTaskTarget Ret = new deleteTaskTarget();
            DataAccess.Model.TargetDevice device = null;

            SqlParameter[] parms = new SqlParameter[1]
                 {
                     new SqlParameter("@" + LOGNM_LOGID, i_taskLogID)
                 };
            // Fills the {0} slot of SELECT_RECOVER_DELETE with the comma-separated integer codes
            // from createRecoverStatusString_AppResult, which come from enum values.
            string sql = string.Format(SELECT_RECOVER_DELETE, createRecoverStatusString_AppResult());

            // A row qualifies when the whole log has no setting-data rows, or when its joined
            // setting-data Result is in that list. The COUNT subquery spans the whole log, not a
            // single device.
            using (SqlDataReader Reader = SqlHelper.ExecuteReader(
                SqlHelper.SQL_CONNECTION_NAME,
                CommandType.Text,
                sql,
                parms))
            {
                long tmpDevId = 0;
                long tmpDevIdPrev = 0;
                // Rows arrive ordered by DeviceID, so consecutive rows with the same ID belong to
                // one device.
                while (Reader.Read())
                {
                    // 全アプリ
                    if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_TARGETALLAPP)))
                    {
                        // Log-level flags repeat on every row, so the last row's values are kept.
                        Ret.targetAllApp = Reader.GetBoolean(Reader.GetOrdinal(LOGNM_TARGETALLAPP));
                    }

                    // 対象データ種別
                    if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_TARGETTYPE)))
                    {
                        Ret.targetType = (BackupType)Reader.GetInt32(Reader.GetOrdinal(LOGNM_TARGETTYPE));
                    }

                    // 機器ID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COLNM_DEVICEID)))
                    {
                         // Same consecutive grouping as getRecoverTarget: a device is added only
                         // when its ID differs from the previous row's.
                         tmpDevId = Reader.GetInt64(Reader.GetOrdinal(COLNM_DEVICEID));
                         //前レコードと値が違っていたら
                         if(tmpDevId != tmpDevIdPrev)
                         {
                             //新しいモデルクラスを作成し、機器一覧に追加する。
                             device = new DataAccess.Model.TargetDevice();
                             device.DeviceId = tmpDevId;
                             // For example, rows (3, X), (3, Y), (4, NULL) give devices [3, 4].
                             Ret.deviceList.Add(device);
                         }

                         //次レコードように保持
                         tmpDevIdPrev = tmpDevId;
                    }

                    // アプリ固有ID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COLNM_APPUNIQUEID)))
                    {
                        // A device with no setting data comes through the LEFT JOIN with a NULL
                        // AppUniqueID, so it adds a device but no application.
                        long appUniqueId = Reader.GetInt64(Reader.GetOrdinal(COLNM_APPUNIQUEID));
                        //ローカルに持っていないAppUniqueIDだったら追加する
                        if (!Ret.appUniqueIdList.Contains(appUniqueId))
                        {
                            // Contains deduplicates across all devices, so each AppUniqueID
                            // appears once however many devices share it.
                            Ret.appUniqueIdList.Add(appUniqueId);
                        }
                    }
                }
            }


            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());

            return Ret;
        }

        /// <summary>
        /// リカバリタスクの対象一覧を取得するメソッド(Backup)
        /// </summary>
        /// <param name="i_taskLogID">実行ログID</param>
        /// <returns>当該タスクの対象情報</returns>
        private backupTaskTarget getRecoverTarget_BackupTask(int i_taskLogID)
        {
            // Collects recovery data for backup tasks from the log row, the recoverable devices
            // and the backup-target table.
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            backupTaskTarget Ret = new backupTaskTarget();

            SqlParameter[] parms = new SqlParameter[1]
                 {
                     new SqlParameter("@" + LOGNM_LOGID, i_taskLogID)
                 };

            // SELECT_RECOVER_BACKUP requires IsRecover = 1 and a backup row, ordered by DeviceID,
            // with no result filter.
            using (SqlDataReader Reader = SqlHelper.ExecuteReader(
                SqlHelper.SQL_CONNECTION_NAME,
                CommandType.Text,
                SELECT_RECOVER_BACKUP,
                parms))
            {
                DataAccess.Model.TargetDevice Device = null;
                long DevId = 0;

                // Each row overwrites this, so the last row's TaskLogBackupID decides which
                // application list is loaded.
                long tasklogBackupID = 0;

                while (Reader.Read())
                {

                    // TaskLogBackupID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COL_BK_TASKLOGBACKUPID)))
                    {
                        tasklogBackupID = Reader.GetInt64(Reader.GetOrdinal(COL_BK_TASKLOGBACKUPID));
                    }

                    // バックアップ対象データ種別
                    if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_TARGETTYPE)))
                    {
                        // Cast without IsDefined, so combined flag values are kept as stored.
                        Ret.backupTarget = (BackupType)Reader.GetInt32(Reader.GetOrdinal(LOGNM_TARGETTYPE));
                    }

                    // バージョンチェック
                    if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_CHECKVERSION)))
                    {
                        Ret.checkVersion = Reader.GetBoolean(Reader.GetOrdinal(LOGNM_CHECKVERSION));
                    }
                    //全アプリケーション
                    if (!Reader.IsDBNull(Reader.GetOrdinal(LOGNM_TARGETALLAPP)))
                    {
                        Ret.targetAllApp = Reader.GetBoolean(Reader.GetOrdinal(LOGNM_TARGETALLAPP));
                    }

                    // 機器ID
                    if (!Reader.IsDBNull(Reader.GetOrdinal(COLNM_DEVICEID)))
                    {
                        DevId = Reader.GetInt64(Reader.GetOrdinal(COLNM_DEVICEID));
                        Device = new DataAccess.Model.TargetDevice();
                        Device.DeviceId = DevId;
                        // One device per row with no deduplication, so a device with several
                        // backup rows is listed several times.
                        Ret.deviceList.Add(Device);
                    }

                }
                // Runs inside the using block after the loop. With no rows, tasklogBackupID is
                // still 0 and the lookup returns an empty list.
                Ret.appUniqueIdList = getTargetBackup_Application(tasklogBackupID);
            }

            return Ret;
        }

        /// <summary>
        /// モデル作成メソッド(App情報)
        /// <param name="i_rdr">データリーダー</param>
        /// </summary>
        /// <returns>アプリ情報</returns>
        private DataAccess.Model.TargetApplication convToTargetApp(SqlDataReader i_rdr)
        {
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            // Builds an application target from AppUniqueID and LicUniqueID. LicenseSelectFlag is
            // set to true for every entry, whatever the row holds.
            DataAccess.Model.TargetApplication tApp = new DataAccess.Model.TargetApplication();

            //App固有ID
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNM_APPUNIQUEID)))
            {
                tApp.AppUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal(COLNM_APPUNIQUEID));
            }

            //ライセンス固有ID
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNM_LICUNIQUEID)))
            {
                // LicUniqueID is read into LicenseUniqueID; a NULL leaves the model default.
                tApp.LicenseUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal(COLNM_LICUNIQUEID));
            }

            // ライセンス選択フラグ
            tApp.LicenseSelectFlag = true;

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());

            return tApp;
        }
        /// <summary>
        /// モデル作成メソッド(NativeOptionLic情報)
        /// <param name="i_rdr">データリーダー</param>
        /// </summary>
        /// <returns>ネイティブオプション情報</returns>
        private DataAccess.Model.TargetNativeOptionLicense convToTargetNativeOption(SqlDataReader i_rdr)
        {
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            // Builds a native option license target from the same two ID columns as
            // convToTargetApp; LicenseSelectFlag is set to true for every entry.
            DataAccess.Model.TargetNativeOptionLicense tNOpt = new DataAccess.Model.TargetNativeOptionLicense();

            //App固有ID
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNM_APPUNIQUEID)))
            {
                tNOpt.NativeAppUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal(COLNM_APPUNIQUEID));
            }

            //ライセンス固有ID
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNM_LICUNIQUEID)))
            {
                // The license unique ID; a NULL leaves the model default.
                tNOpt.NativeOptionLicUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal(COLNM_LICUNIQUEID));
            }

            // ライセンス選択フラグ
            tNOpt.LicenseSelectFlag = true;

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());

            return tNOpt;
        }

        /// <summary>
        /// モデル作成メソッド(NativeOption-Pack情報)
        /// <param name="i_rdr">データリーダー</param>
        /// </summary>
        /// <returns>ネイティブオプションパッケージ情報</returns>
        private DataAccess.Model.TargetNativeOptionLicPackage convToTargetNativePack(SqlDataReader i_rdr)
        {
            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceInString());

            // Builds a package target, with LicenseSelectFlag set to true for every entry.
            DataAccess.Model.TargetNativeOptionLicPackage tNOptPack = new TargetNativeOptionLicPackage();

            // パッケージ名
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNM_APPNAME)))
            {
                // PackageName is read from the ApplicationName column of DamTaskLog_Application.
                tNOptPack.PackageName = i_rdr.GetString(i_rdr.GetOrdinal(COLNM_APPNAME));
            }

            //ライセンス固有ID
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNM_PACKUNIQUEID)))
            {
                // The package license ID comes from PackageUniqueID, not LicUniqueID.
                tNOptPack.LicensePackageUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal(COLNM_PACKUNIQUEID));
            }

            //ライセンス選択フラグ
            tNOptPack.LicenseSelectFlag = true;

            SrvcTrace.WriteLine(SrvcTraceLevel.INFORMATIONAL, SrvcTrace.TraceOutString());

            return tNOptPack;
        }

        /// <summary>
        /// 再適用対象となる結果値のカンマ区切り文字列を作成するメソッド
        /// </summary>
        /// <returns>再適用対象の結果値一覧</returns>
        private string createRecoverStatusString_AppResult()
        {
            // Builds the IN list for SELECT_RECOVER_DELETE. The codes of every
            // ApplicationResultType value that passes Tool.RecoverCheck_AppResult are appended,
            // each preceded by a comma.
            StringBuilder statusString = new StringBuilder();

            // Enum.GetValues returns the values sorted by their numeric value, so the list is in
            // ascending code order.
            foreach (ApplicationResultType result in Enum.GetValues(typeof(ApplicationResultType)))
            {
                if (Tool.RecoverCheck_AppResult(result))
                {
                    // For example, if the check passed for codes 2 and 3, the builder would hold
                    // ",2,3".
                    statusString.Append(COMMA).Append(((int)result).ToString());
                }
            }

            // Removes the leading comma, turning ",2,3" into "2,3". This needs at least one
            // passing value, because Remove throws ArgumentOutOfRangeException on an empty
            // builder.
            statusString.Remove(0, COMMA.Length);

            return statusString.ToString();
        }
        #endregion
    }
}
