/*
 * Keeps device backups in SQL Server and a separate archive store. A DamBackupInfo row holds the
 * metadata, and the configuration and preference payloads become archive documents named by new
 * GUIDs. Each LEA entry adds a DamLEAInfo row, RDL chunks of up to 6000 bytes in DamLEA,
 * application links in DamLEARDLAppLink and an archive document for its export data. AddBackup and
 * SetRetrievedBackup run addBackupInfo, then addBackupData and addLEAData, inside one
 * SqlTransaction that the archive writes are not part of. GetBackup rebuilds the model from these
 * sources, and EnumBackupInfo builds a parameterized WHERE clause from a filter.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using Selnevel.ManagementConsole.DbUtility;
using Selnevel.ManagementConsole.Archive;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// バックアップに対する検索、登録の処理。
    /// </summary>
    public class Backup : IBackup
    {
        ///**************************************************
        ///定数
        ///**************************************************
        
        /// <summary>パラメータがNULLか0のエラーメッセージ</summary>
        private const string MSG_PARAM_ERR = "Parameter is null or zero";

        /// <summary>エラーメッセージ</summary>
        private const string ERR_GENERAL = "general error.";
        /// <summary>エラーメッセージ</summary>
        private const string ERR_NODATA = "no data in db";

        /// <summary>パラメータの接頭辞</summary>
        private const string PRM_PFX = "@";
        /// <summary>LIKE句での使用時の接頭辞</summary>
        private const string LIKE_PFX = "%";

        /// <summary>SQL WHERE句</summary>
        private const string SQL_WHERE = " WHERE ";
        /// <summary>SQL AND句</summary>
        private const string SQL_AND = " AND ";
        /// <summary>SQL OR句</summary>
        private const string SQL_OR = " OR ";
        
        /// <summary>バックアップ情報テーブル名</summary>
        private const string TBL_BACKUPINFO = "DamBackupInfo";

        /// <summary>バックアップ情報テーブルカラム 設定ID</summary>
        private const string COL_BACKUPID = "BackupID";
        /// <summary>バックアップ情報テーブルカラム バックアップ名</summary>
        private const string COL_BACKUPNAME = "BackupName";
        /// <summary>バックアップ情報テーブルカラム バックアップタイプ</summary>
        private const string COL_BACKUPTYPE = "BackupType";
        /// <summary>バックアップ情報テーブルカラム 登録者情報</summary>
        private const string COL_REGISTERED = "Registered";
        /// <summary>バックアップ情報テーブルカラム デバイス名</summary>
        private const string COL_DEVICENAME = "DeviceName";
        /// <summary>バックアップ情報テーブルカラム Ipv4アドレス</summary>
        private const string COL_IPV4ADDRESS = "Ipv4Address";
        /// <summary>バックアップ情報テーブルカラム Ipv6アドレス</summary>
        private const string COL_IPV6ADDRESS = "Ipv6Address";
        /// <summary>バックアップ情報テーブルカラム インポートフラグ</summary>
        private const string COL_IMPORTFLAG = "ImportFlag";
        /// <summary>バックアップ情報テーブルカラム 登録日時</summary>
        private const string COL_REGISTEREDDATE = "RegisteredDate";
        /// <summary>バックアップ情報テーブルカラム 機器ID</summary>
        private const string COL_DEVICEID = "DeviceID";


        /// <summary>バックアップ情報テーブルカラム アーカイブーファイル名(環境設定)</summary>
        private const string COL_CONFARCHIVENAME = "ConfigArchiveName";
        /// <summary>バックアップ情報テーブルカラム アーカイブーファイル名(環境データ)</summary>
        private const string COL_PREFARCHIVENAME = "PrefArchiveName";

        /// <summary>バックアップ情報テーブルカラム 展開データインデックス</summary>
        private const string COL_DATAINDEX = "DataIndex";
        /// <summary>バックアップ情報テーブルカラム データ種別</summary>
        private const string COL_FILETYPE = "FileType";
        /// <summary>バックアップ情報テーブルカラム 展開データ</summary>
        private const string COL_BACKUPDATA = "BackupData";
        /// <summary>バックアップ情報テーブルカラム 掲載情報ID)</summary>
        private const string COL_LEAID = "LEAID";
        /// <summary>バックアップ情報テーブルカラム アプリケーション定義ファイルサイズ</summary>
        private const string COL_RDLSIZE = "RDLSize";
        /// <summary>バックアップ情報テーブルカラム エクスポートデータサイズ</summary>
        private const string COL_EXPORTDATASIZE = "ExportDataSize";
        /// <summary>バックアップ情報テーブルカラム アプリケーションID</summary>
        private const string COL_SOURCEAPPLICATIONID = "SourceApplicationId";
        /// <summary>バックアップ情報テーブルカラム アーカイブID</summary>
        private const string COL_ARCHIVENAME = "ArchiveName";

        /// <summary>バックアップ情報テーブルカラム 数値データ</summary>
        private const string COL_DATATYPE = "DataType";
        /// <summary>バックアップ情報テーブルカラム 展開データ</summary>
        private const string COL_LEADATA = "LEAData";
        /// <summary>バックアップ情報テーブルカラム アプリケーションID</summary>
        private const string COL_APPLICATIONID = "ApplicationID";
        /// <summary>バックアップ情報テーブルカラム アプリケーションバージョン</summary>
        private const string COL_APPVERSION = "AppVersion";
        /// <summary>バックアップ情報テーブルカラム 件数</summary>
        private const string COL_TMP_COUNT = "SelItemCount";


        /// <summary>バックアップレコード情報取得SQL</summary>
        private const string SQL_SELECT_BACKUPINFO_ALL =
            "SELECT BackupID, BackupName, BackupType, Registered, DeviceName, " + 
                                                      "Ipv4Address, Ipv6Address, ImportFlag, RegisteredDate, DeviceID" + 
            " FROM DamBackupInfo ";

        /// <summary>バックアップレコード情報取得SQL(バックアップID指定)</summary>
        private const string SQL_WHERE_BACKUPID = "WHERE (BackupID = " + PRM_PFX + COL_BACKUPID + ")";

        /// <summary>バックアップレコード情報取得SQL(バックアップID指定)</summary>
        private const string SQL_BACKUPID   = "(BackupID = " + PRM_PFX + COL_BACKUPID + ")";
        /// <summary>バックアップレコード情報取得SQL(バックアップ名指定)</summary>
        private const string SQL_BACKUPNAME = "(BackupName LIKE " + PRM_PFX + COL_BACKUPNAME + ")";
        /// <summary>バックアップレコード情報取得SQL(登録者情報)</summary>
        private const string SQL_REGISTERED = "(Registered LIKE " + PRM_PFX + COL_REGISTERED + ")";
        /// <summary>バックアップレコード情報取得SQL(デバイス名指定)</summary>
        private const string SQL_DEVICENAME = "(DeviceName LIKE " + PRM_PFX + COL_DEVICENAME + ")";
        /// <summary>バックアップレコード情報取得SQL(インポートフラグ)</summary>
        private const string SQL_IMPORTFLAG = "(ImportFlag = " + PRM_PFX + COL_IMPORTFLAG + ")";
// Ipv4は32bitの2進数 0x1000000 = 2の24乗　、 0x10000 = 2の16乗、 0x100 = 2の8乗
        /// <summary>バックアップレコード情報取得SQL(Ipv4指定)</summary>
        private const string SQL_IPV4ADDRESS =
            "( " + COL_IPV4ADDRESS + " != 0 AND " +
               " cast(" + COL_IPV4ADDRESS + " / 0x1000000" +     
                                    " as varchar)" + 
               " + '.' + " +                                              
               " cast(" + COL_IPV4ADDRESS + " / 0x10000 - " +          
                                    COL_IPV4ADDRESS + " / 0x1000000 * 0x100" +  
                                    " as varchar)" + 
               " + '.' + " +                                              
               " cast(" + COL_IPV4ADDRESS + " / 0x100 - " +            
                                    COL_IPV4ADDRESS + " / 0x10000 * 0x100" +  
                                    " as varchar)" + 
               " + '.' +" +                                              
               " cast(" + COL_IPV4ADDRESS + " - " +                    
                                    COL_IPV4ADDRESS + " / 0x100 * 0x100" + 
                                    " as varchar)" + 
                " LIKE " + PRM_PFX + COL_IPV4ADDRESS + " )";       // LIKE % 文字列 %

        /// <summary>バックアップレコード情報取得SQL(Ipv6指定)</summary>
        private const string SQL_IPV6ADDRESS = COL_IPV6ADDRESS + " LIKE " + PRM_PFX + COL_IPV6ADDRESS + "{0}";
        /// <summary>バックアップレコード情報取得SQL(バックアップタイプ指定)</summary>
        private const string SQL_BACKUPTYPE = "(BackupType & (" + PRM_PFX + PARA_BACKUPTYPE + ") = " + PRM_PFX + PARA_BACKUPTYPE + ")";
        /// <summary>バックアップレコード情報取得SQL(バックアップタイプ指定)パラメータ文字列</summary>
        private const string PARA_BACKUPTYPE = "BackupType" + "{0}";

        /// <summary>バックアップ情報アーカイブ名取得SQL</summary>
        private const string SQL_SELECT_BACKUPARCHIVENAME = 
            "SELECT " + COL_CONFARCHIVENAME + "," + COL_PREFARCHIVENAME + " FROM " + TBL_BACKUPINFO +
            " WHERE (" + COL_BACKUPID + "= " + PRM_PFX + COL_BACKUPID + ")";

        /// <summary>バックアップ情報LEAID全取得SQL</summary>
        private const string SQL_SELECT_LEAID_ALL = 
            "SELECT " + COL_LEAID + " FROM DamLEAInfo" +
            " WHERE (" + COL_BACKUPID + "= " + PRM_PFX + COL_BACKUPID + ")";

        /// <summary>バックアップ情報LEA情報取得SQL</summary>
        private const string SQL_SELECT_BACKUPLEAINFO = 
            "SELECT " + COL_LEAID + ", " + COL_RDLSIZE + ", " + COL_EXPORTDATASIZE + ", " + COL_SOURCEAPPLICATIONID + ", " + COL_ARCHIVENAME + 
            " FROM DamLEAInfo" +  " WHERE (" + COL_LEAID + "= " + PRM_PFX + COL_LEAID + ")";

        /// <summary>バックアップ情報LEAデータ取得SQL</summary>
        private const string SQL_SELECT_BACKUPLEADATA = 
            "SELECT " + COL_LEAID + "," + COL_DATAINDEX + "," + COL_DATATYPE + "," + COL_LEADATA + 
            " FROM DamLEA" +  " WHERE (" + COL_LEAID + "= " + PRM_PFX + COL_LEAID + ") " + 
            "ORDER BY " + COL_DATATYPE + "," + COL_DATAINDEX;

        /// <summary>バックアップ情報LEA-アプリケーションID取得SQL</summary>
        private const string SQL_SELECT_BACKUPLEAAPPID =
            "SELECT DISTINCT " + COL_APPLICATIONID + 
            " FROM DamLEARDLAppLink" +  " WHERE (" + COL_LEAID + "= " + PRM_PFX + COL_LEAID + ")";

        /// <summary>バックアップ情報LEA-アプリケーションバージョン取得SQL</summary>
        private const string SQL_SELECT_BACKUPLEAAPPVERSION =
            "SELECT " + COL_APPVERSION + 
            " FROM DamLEARDLAppLink" + 
            " WHERE (" + COL_LEAID + "= " + PRM_PFX + COL_LEAID + ")" + 
                  " AND (" + COL_APPLICATIONID + "= " + PRM_PFX + COL_APPLICATIONID + ")";

        /// <summary>バックアップ情報LEA-アーカイブ名取得SQL</summary>
        private const string SQL_SELECT_BACKUPLEAARCHIVENAME =
            "SELECT " + COL_ARCHIVENAME + 
            " FROM DamLEAInfo" + 
            " WHERE (" + COL_BACKUPID + "= " + PRM_PFX + COL_BACKUPID + ")";

        /// <summary>バックアップレコード情報削除SQL(バックアップID指定)</summary>
        private const string SQL_DELETE_BACKUP = "DELETE FROM DamBackupInfo WHERE (BackupID = " + PRM_PFX + COL_BACKUPID + ")";


        /// <summary>バックアップレコード数取得SQL</summary>
        private const string SQL_SELECT_COUNT_BACKUPINFO_ALL =
            "SELECT COUNT(*) FROM DamBackupInfo ";

        /// <summary>バックアップレコード数取得SQL(バックアップ名指定)</summary>
        private const string SQL_WHERE_BACKUPNAME = "WHERE (BackupName = " + PRM_PFX + COL_BACKUPNAME + ") ";

        /// <summary>バックアップレコード情報登録SQL</summary>
        private const string SQL_INSERT_BACKUPINFO =
            "INSERT INTO DamBackupInfo (" +
            " BackupName, " +
            " Registered, " +
            " BackupType, " +
            " DeviceName, " +
            " Ipv4Address, " +
            " Ipv6Address, " + 
            " ImportFlag, " +
            " RegisteredDate," + 
            " DeviceID," +
            " ConfigArchiveName, PrefArchiveName) " + 
            "VALUES (" +
            " " + PRM_PFX + COL_BACKUPNAME + "," +
            " " + PRM_PFX + COL_REGISTERED + "," +
            " " + PRM_PFX + COL_BACKUPTYPE + "," +
            " " + PRM_PFX + COL_DEVICENAME + "," +
            " " + PRM_PFX + COL_IPV4ADDRESS + "," +
            " " + PRM_PFX + COL_IPV6ADDRESS + "," +
            " " + PRM_PFX + COL_IMPORTFLAG + "," +
            " " + PRM_PFX + COL_REGISTEREDDATE + "," +
            " " + PRM_PFX + COL_DEVICEID + "," +
            " " + PRM_PFX + COL_CONFARCHIVENAME + "," +
            " " + PRM_PFX + COL_PREFARCHIVENAME + " " +
            ")" +
            " SELECT " + PRM_PFX + COL_BACKUPID + " = SCOPE_IDENTITY() ";

        /// <summary>LEA情報登録SQL</summary>
        private const string SQL_INSERT_DAMLEAINFO =
          "INSERT INTO DamLEAInfo (" +
            " BackupID," +
            " RDLSize," +
            " ExportDataSize," +
            " SourceApplicationId," +
            " ArchiveName)" +
          "VALUES (" +
            " " + PRM_PFX + COL_BACKUPID    + "," +
            " " + PRM_PFX + COL_RDLSIZE + "," +
            " " + PRM_PFX + COL_EXPORTDATASIZE + "," +
            " " + PRM_PFX + COL_SOURCEAPPLICATIONID + "," +
            " " + PRM_PFX + COL_ARCHIVENAME + ")" +
          " SELECT " + PRM_PFX + COL_LEAID + " = SCOPE_IDENTITY() ";

        /// <summary>LEAデータ情報登録SQL</summary>
        private const string SQL_INSERT_DAMLEA =
            "INSERT INTO DamLEA (" +
            " LEAID," +
            " DataIndex," +
            " DataType," +
            " LEAData)" +
          "VALUES (" +
            " " + PRM_PFX + COL_LEAID + "," +
            " " + PRM_PFX + COL_DATAINDEX + "," +
            " " + PRM_PFX + COL_DATATYPE    + "," +
            " " + PRM_PFX + COL_LEADATA + ")";

        /// <summary>LEA-アプリケーションプラグイン情報登録SQL</summary>
        private const string SQL_INSERT_DAMLEARDLAPPLINK =
            "INSERT INTO DamLEARDLAppLink (" +
            " LEAID," +
            " ApplicationID, " +
            " AppVersion)" +
          "VALUES (" +
            " " + PRM_PFX + COL_LEAID + "," +
            " " + PRM_PFX + COL_APPLICATIONID + "," +
            " " + PRM_PFX + COL_APPVERSION + ")";
              

        /// <summary>バックアップ情報　自動削除対象取得SQL(同機器・登録日時が最古)</summary>
        private const string SQL_SELECT_FOR_AUTODELETE =
        "IF " +
        "(SELECT COUNT(BackupID) FROM DamBackupInfo WHERE DeviceID = " + PRM_PFX + COL_DEVICEID + ") > 0 " +    // 接続元に一致するレコードがある場合
              " SELECT BackupID,BackupName FROM DamBackupInfo WHERE " + 
              " BackupID =" +
              "(SELECT MIN(BackupID) FROM DamBackupInfo WHERE " +
              "    RegisteredDate =" + 
              "        (SELECT MIN(RegisteredDate) FROM DamBackupInfo WHERE DeviceID = " + PRM_PFX + COL_DEVICEID + 
              "        ) AND DeviceID = " + PRM_PFX + COL_DEVICEID +                            // 同一機器番号
              "    ) "  +
        "ELSE" +                                                     // 無い場合
          " SELECT BackupID,BackupName FROM DamBackupInfo WHERE " +  // 全体の登録日が旧い削除対象を返す
          " BackupID =" +
               "(SELECT MIN(BackupID) FROM DamBackupInfo WHERE " +
               "    RegisteredDate =" +
               "        (SELECT MIN(RegisteredDate) FROM DamBackupInfo" +
               "        )"  +
               "  )";


        /// <summary>バックアップ件数取得SQL</summary>
        private const string SQL_SELECT_BACKUPCOUNT_BYTYPE =
          " SELECT COUNT(" + COL_BACKUPID + ") AS " + COL_TMP_COUNT + 
            " FROM " + TBL_BACKUPINFO + " WHERE " +
            "(" + COL_BACKUPTYPE + "&" + PRM_PFX + COL_BACKUPTYPE + " = " + PRM_PFX + COL_BACKUPTYPE + ")";



        ///バックアップ情報テーブルカラム バックアップデータ
        private const int COLSIZE_DATA = 6000;

        /// <summary>
        /// ToString with the N format gives 32 hex digits with no hyphens; every archive document
        /// created by this class gets a name in this form, reserved in its table row before the
        /// document is written.
        /// </summary>
        private static readonly string GUID_CREATE_FORME = "N";

        /// <summary>
        /// アーカイブ情報登録処理の「登録者」に渡す「ダム」版のユーザーIDは1固定
        /// </summary>
        private static readonly long ARCHIVE_SAVE_USERID = 1;

        /// <summary>接続エラーのメッセージ</summary>
        private const string ERR_MSG_DATABASE = "dataBase error.";

        /// <summary>エラーメッセージ</summary>
        private const string ERR_PARAM = "Parameter is null or zero";

        /// <summary>バックアップ名の最大文字数</summary>
        private const int MAX_BACKUPNAME = 50;
        /// <summary>バックアップ登録時の自動名付の日時文字列</summary>
        private const string FORMAT_BACKUPNAME_DATETIME = "yyyyMMddHHmmssfff";
        /// <summary>バックアップ名の日時部に付加する文字列</summary>
        private const string HYPHEN = "-";
        /// <summary>バックアップ登録時の自動名付の最大ループ回数</summary>
        private const int MAX_LOOPCOUNT_CREATEBACKUPNAME = 5;
        /// <summary>バックアップ登録時の自動名付の再試行間隔(ms)</summary>
        private const int SLEEPTIME_CREATEBACKUPNAME = 30;
        ///**************************************************
        ///コンストラクタ
        ///**************************************************

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public Backup()
        {
            // Starts trace output for this class using the information XML file name from
            // Definition; most methods below write their enter and leave lines through the same
            // SrvcTrace calls.
            SrvcTrace.TraceStart(typeof(Backup), Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        ///**************************************************
        ///IBackup実装
        ///**************************************************

        #region IBackup メンバー

        /// <summary>
        /// バックアップ情報と紐付きするすべての情報を登録
        /// </summary>
        /// <param name="i_backupInfo"></param>
        /// <returns></returns>
        public long AddBackup(Model.Backup i_Backup)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());
            // Starts as SettingDataRegisterResult.Others. preCheck overwrites it with
            // ExistSameName or OverLimit when it refuses, and a finished insert replaces it with
            // the new BackupID, so one long carries either the ID or the refusal reason.
            long l_resultId = Definition.SettingDataRegisterResult.Others;

            try
            {
                // One connection serves the whole add; preCheck's own queries do not use it, since
                // checkBackupName and checkRegisteredLimit go through SqlHelper by connection
                // name.
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    // トランザクション外で呼出可能な、追加する前のチェックはここで実施
                    if (preCheck(i_Backup, ref l_resultId))
                    {
                        // The DamBackupInfo row and the DamLEAInfo, DamLEA and DamLEARDLAppLink
                        // rows written below commit or roll back together. The archive documents
                        // written along the way are outside this transaction, which is why the
                        // catch block removes them by name.
                        using (SqlTransaction tran = conn.BeginTransaction())
                        {
                            /// save archive data
                            string confArchiveName = null;
                            // Both names stay null until addBackupInfo returns. If it throws, no
                            // document has been written yet, and the cleanup in the catch block
                            // receives nulls and skips those two groups.
                            string prefArchiveName = null;
                            try
                            {
                                // backup refers to the caller's object, so the BackupID set below
                                // stays visible to the caller even when a later step fails and
                                // everything is rolled back.
                                Model.Backup backup = i_Backup;
                                
                                // DB登録
                                backupArchiveData backupArchiveData = addBackupInfo(tran, backup);
 
                                // A non-positive ID from the output parameter skips the payload
                                // step; the transaction is still committed and that ID becomes the
                                // result.
                                if (0 < backupArchiveData.backupId)
                                {
                                	// DB登録時のロールバック用に、追加したアーカイブデータのアーカイブ名を取得。
                                    confArchiveName = backupArchiveData.confArchiveName;
                                    prefArchiveName = backupArchiveData.prefArchiveName;

                                    // The new BackupID must be set on the model before
                                    // addBackupData, because addLEAData copies it into every
                                    // DamLEAInfo row it inserts.
                                    backup.BackupID = backupArchiveData.backupId;
                                    addBackupData(tran, backup, backupArchiveData);
                                }

								// 正常終了したらbackupID番号を返却
                                l_resultId = backupArchiveData.backupId;

                                tran.Commit();
                            }
                            catch (Exception ex)
                            {
                                // Database rows are rolled back first; archive documents were
                                // written straight to the archive store, so the rollback leaves
                                // them in place and they are removed separately below.
                                tran.Rollback();
                                List<string> archiveNameList = new List<string>();

                                // アーカイブ登録でエラーの場合、登録済みのアーカイブを削除
                                SrvcRegisterdArchiveException arcEx = null;
                                // Only a SrvcRegisterdArchiveException carries the names of LEA
                                // export documents already written, attached by addLEAData. For
                                // any other exception the list stays empty and only the
                                // configuration and preference documents are removed.
                                if (null != (arcEx = ex as SrvcRegisterdArchiveException))
                                {
                                    archiveNameList = arcEx.RegisterdArchiveList;
                                }

                                // Remove failures inside removeArchiveData are caught there, so
                                // they do not replace the exception rethrown on the next line.
                                removeArchiveData(confArchiveName, prefArchiveName, archiveNameList);

                                // Rethrown as is; the outer handlers then pass SrvcException
                                // through and wrap SqlException or any other exception with the
                                // AddBackup API code.
                                throw;
                            }
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                // 本クラス内で生成したSrvcExceptionの場合は、再スローする。
                throw;
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                // The original SqlException travels as the inner exception, tagged with
                // ERR_MSG_DATABASE and the AddBackup API code; the same handler pattern repeats in
                // the methods below.
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.AddBackup, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.AddBackup, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }

            // Reached only without an exception: either the new BackupID or the refusal code left
            // in l_resultId by preCheck.
            return l_resultId;
        }

        /// <summary>
        /// 機器から取得したデータをバックアップ登録する。
        /// 件数上限に達していた場合は自動削除実施可否に従って動作する。
        /// </summary>
        /// <param name="i_backup">バックアップ情報</param>
        /// <param name="i_enableAutoDel">自動削除の有無</param>
        /// <returns>成功時：BackupID、失敗時：それ以外の値（エラーの要因による分類に使用する）</returns>
        public long SetRetrievedBackup(Model.Backup i_Backup, Definition.AUTO_DELETE_STATUS i_EnableAutoDel, ref string io_DelName)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());
            // Starts as ResultBackupSet.Error. The check after the three branches turns a result
            // still equal to Error into a SrvcGeneralException, so this starting value is not
            // returned to the caller.
            long l_resultId = Definition.ResultBackupSet.Error;

            try
            {
                // Counts all DamBackupInfo rows by a separate query before any transaction opens;
                // true means the count is below MaxCount.Backup_MaxCount and selects the plain
                // insert path.
                if (checkRegisteredLimit())     // 上限件数に満たない
                {
                    using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                    using (SqlTransaction tran = conn.BeginTransaction())
                    {
                        try
                        {
                            // Same object as the caller's, so the generated BackupName and the
                            // BackupID set by addBackupForBackupTask remain on it after the call,
                            // including after a rollback.
                            Model.Backup backup = i_Backup;
                            // The caller's name is replaced by createBackupName, which builds a
                            // device-name-plus-timestamp name not yet in DamBackupInfo, or throws
                            // SrvcCreateNameException after five taken candidates.
                            backup.BackupName = createBackupName(backup.DeviceName);
                            l_resultId = addBackupForBackupTask(tran, backup);    // バックアップを追加
                            // addBackupForBackupTask returns the new BackupID, or
                            // ResultBackupSet.Error when the insert produced no positive ID; only
                            // a positive value is committed.
                            if (0 < l_resultId)
                            {
                                tran.Commit();
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, "under limit >>> set");
                            }
                            else
                            {
                                // After this rollback l_resultId holds a non-positive value; when
                                // that is ResultBackupSet.Error, the check after the branches
                                // throws.
                                tran.Rollback();
                            }
                        }
                        catch (Exception)
                        {
                            tran.Rollback();
                            throw;
                        }
                    }
                }
                else if (i_EnableAutoDel == Definition.AUTO_DELETE_STATUS.AutoDeleteOn)
                {
                    // At the limit with auto-delete on, the new backup is added and then the
                    // oldest one is deleted in the same transaction, so a failed add deletes
                    // nothing.
                    using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                    using (SqlTransaction tran = conn.BeginTransaction())
                    {
                        try
                        {
                            Model.Backup backup = i_Backup;
                            backup.BackupName = createBackupName(backup.DeviceName);

                            // 管理数が上限なので削除対象を取得
                            SqlParameter[] paramTable = new SqlParameter[] {
                                new SqlParameter(PRM_PFX + COL_DEVICEID,      SqlDbType.BigInt)
                            };
                            // DeviceID of the incoming backup picks the row to delete.
                            // SQL_SELECT_FOR_AUTODELETE takes the earliest RegisteredDate among
                            // that device's backups, breaking ties by the smallest BackupID. When
                            // the device has no backups, it falls back to the earliest row in the
                            // whole table.
                            paramTable[0].Value = backup.DeviceID;

                            // Stays 0 when the query returns no row, which happens only for an
                            // empty table; io_DelName then keeps whatever the caller passed in.
                            long l_delKey = 0;
                            // The victim is chosen before the new row is inserted, so the backup
                            // being added cannot be picked even if its RegisteredDate is the
                            // earliest.
                            using (SqlDataReader rdr = SqlHelper.ExecuteReader(tran,
                                                                               CommandType.Text,
                                                                               SQL_SELECT_FOR_AUTODELETE,
                                                                               paramTable))
                            {
                                if (rdr.Read())
                                {
                                    if (!rdr.IsDBNull(rdr.GetOrdinal(COL_BACKUPID)))
                                        l_delKey = rdr.GetInt64(rdr.GetOrdinal(COL_BACKUPID));

                                    if (!rdr.IsDBNull(rdr.GetOrdinal(COL_BACKUPNAME)))
                                        io_DelName = rdr.GetString(rdr.GetOrdinal(COL_BACKUPNAME));
                                }
                            }



                            l_resultId = addBackupForBackupTask(tran, backup);    // バックアップを追加
                            // Only a positive new ID goes on to delete the chosen row and commit,
                            // so a stored backup is removed only when the new one was actually
                            // inserted.
                            if (0 < l_resultId)
                            {
                                // 対象の削除
                                removeBackupData(tran, l_delKey);
                                tran.Commit();
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, "auto delete on and over limit >>> selete and set");
                            }
                            else
                            {
                                tran.Rollback();
                            }
                        }
                        catch (Exception)
                        {
                            tran.Rollback();
                            throw;
                        }
                    }
                }
                else
                {
                    // At the limit with auto-delete off nothing is written, and the refusal code
                    // NoSet_AutoOff_OverLimit becomes the result.
                    l_resultId = Definition.ResultBackupSet.NoSet_AutoOff_OverLimit;
                }

                // ここまでの処理で登録できない場合（アーカイブ登録等での異常）
                if (Definition.ResultBackupSet.Error == l_resultId)
                {
                    // Reached when an insert path rolled back without an exception; the Error
                    // result is reported as a SrvcGeneralException with the SetRetrievedBackup API
                    // code.
                    throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.Backup.SetRetrievedBackup, ERR_GENERAL);
                }
            }
            catch (SrvcException)
            {
                // 本クラス内で生成したSrvcExceptionの場合は、再スローする。
                throw;
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal,
                    ApiCode.Backup.SetRetrievedBackup, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal,
                    ApiCode.Backup.SetRetrievedBackup, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }

            return l_resultId;
        }

        /// <summary>
        /// 機器から取得したデータをバックアップ登録を実際に行う
        /// （件数上限は既にチェック済の前提）
        /// </summary>
        /// <param name="i_backup">バックアップ情報</param>
        /// <returns>BackupID</returns>
        private long addBackupForBackupTask(SqlTransaction i_tran, Model.Backup i_backup)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());
            // Stays ResultBackupSet.Error when addBackupInfo yields no positive BackupID; in that
            // case no payload, LEA row or archive document is written.
            long l_resultId = Definition.ResultBackupSet.Error;

            try
            {
                Model.Backup backup = i_backup;
                backupArchiveData backupArchiveData = addBackupInfo(i_tran, backup);

                if (0 < backupArchiveData.backupId)
                {
                    // Same order as in AddBackup: the ID goes onto the model before addLEAData
                    // uses it as the BackupID of every DamLEAInfo row.
                    backup.BackupID = backupArchiveData.backupId;
                    addBackupData(i_tran, backup, backupArchiveData);
                    l_resultId = backupArchiveData.backupId;
                }
            }
            catch (SrvcException)
            {
                // 本クラス内で生成したSrvcExceptionの場合は、再スローする。
                throw;
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal,
                    ApiCode.Backup.addBackupForBackupTask, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }

            return l_resultId;
        }

        /// <summary>
        /// i_BackupFilterの条件に当てはまるBackupInfo一覧を取得します。
        /// </summary>
        /// <param name="i_BackupFilter">抽出条件</param>
        /// <returns></returns>
        public List<BackupInfo> EnumBackupInfo(BackupFilter i_BackupFilter)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());
            // Empty when no row matches. The method returns this list object or throws, so callers
            // never receive null.
            List<BackupInfo> l_backupInfoList = new List<BackupInfo>();

            try
            {
                BackupFilter filter = i_BackupFilter;

                // SQL文の生成
                StringBuilder builder = new StringBuilder();
                // The base SELECT has no WHERE clause. createSql adds WHERE before the first
                // condition and AND before each later one. Example: a BackupName filter ab and a
                // DeviceName filter x give WHERE (BackupName LIKE @BackupName) AND (DeviceName
                // LIKE @DeviceName) with values %ab% and %x%.
                builder.Append(SQL_SELECT_BACKUPINFO_ALL);

                // パラメータの生成
                SqlParameter[] paramTable = new SqlParameter[0];

                // cnt is both the next free slot in paramTable and the switch between WHERE and
                // AND, so each block followed by further conditions must grow the array and
                // advance cnt.
                int cnt = 0;      // sqlパラメータの件数カウント

                // バックアップ取得タイプ
                //   INFO
                if (filter.BackupListType.Equals(Definition.BackupListType.GetFromDevice))
                {
                    // Array.Resize grows the parameter array by one for each single-parameter
                    // filter, keeping it the same length as the number of conditions added so far.
                    Array.Resize(ref paramTable, cnt + 1);
                    paramTable[cnt] = new SqlParameter(PRM_PFX + COL_IMPORTFLAG, SqlDbType.Bit);
                    paramTable[cnt].Value = false;
                    builder.Append(createSql(SQL_IMPORTFLAG, cnt));
                    cnt++;
                }
                //   PULL
                else if (filter.BackupListType.Equals(Definition.BackupListType.ImportFile))
                {
                    Array.Resize(ref paramTable, cnt + 1);
                    paramTable[cnt] = new SqlParameter(PRM_PFX + COL_IMPORTFLAG, SqlDbType.Bit);
                    paramTable[cnt].Value = true;
                    builder.Append(createSql(SQL_IMPORTFLAG, cnt));
                    cnt++;
                }

                // バックアップID
                if(!filter.BackupID.Equals(0))
                {
                    Array.Resize(ref paramTable, cnt + 1);
                    paramTable[cnt] = new SqlParameter(PRM_PFX + COL_BACKUPID, SqlDbType.BigInt);
                    paramTable[cnt].Value = filter.BackupID;
                    builder.Append(createSql(SQL_BACKUPID, cnt));
                    cnt++;
                }
                // バックアップ名
                if (!string.IsNullOrEmpty(filter.BackupName))
                {
                    Array.Resize(ref paramTable, cnt + 1);
                    paramTable[cnt] = new SqlParameter(PRM_PFX + COL_BACKUPNAME, SqlDbType.NVarChar);
                    // The text is escaped by escConvert before it is wrapped in %, so wildcard
                    // characters typed by the user match literally and the search becomes a
                    // contains match. Example: a_b becomes %a[_]b%.
                    paramTable[cnt].Value = LIKE_PFX + escConvert(filter.BackupName) + LIKE_PFX;
                    builder.Append(createSql(SQL_BACKUPNAME, cnt));
                    cnt++;
                }
                // デバイス名
                if (!string.IsNullOrEmpty(filter.DeviceName))
                {
                    Array.Resize(ref paramTable, cnt + 1);
                    paramTable[cnt] = new SqlParameter(PRM_PFX + COL_DEVICENAME, SqlDbType.NVarChar);
                    paramTable[cnt].Value = LIKE_PFX + escConvert(filter.DeviceName) + LIKE_PFX;
                    builder.Append(createSql(SQL_DEVICENAME, cnt));
                    cnt++;
                }
                // 登録者情報
                if (!string.IsNullOrEmpty(filter.Registered))
                {
                    Array.Resize(ref paramTable, cnt + 1);
                    paramTable[cnt] = new SqlParameter(PRM_PFX + COL_REGISTERED, SqlDbType.NVarChar);
                    paramTable[cnt].Value = LIKE_PFX + escConvert(filter.Registered) + LIKE_PFX;
                    builder.Append(createSql(SQL_REGISTERED, cnt));
                    cnt++;
                }
                // Ipv4 アドレス
                if (!string.IsNullOrEmpty(filter.Ipv4Address))
                {
                    Array.Resize(ref paramTable, cnt + 1);
                    paramTable[cnt] = new SqlParameter(PRM_PFX + COL_IPV4ADDRESS, SqlDbType.NVarChar);
                    paramTable[cnt].Value = LIKE_PFX + escConvert(filter.Ipv4Address) + LIKE_PFX;
                    builder.Append(createSql(SQL_IPV4ADDRESS, cnt));
                    cnt++;
                }
                // Ipv6 アドレス
                if (!string.IsNullOrEmpty(filter.Ipv6Address))
                {
                    // expandIPv6Address turns the typed text into full and partial spellings a
                    // stored address may use, and each spelling becomes one LIKE alternative
                    // joined by OR. Example: ::1 gives 28 candidates, from 0000:01 and 0000:0001
                    // up to the eight-group 0000:0000:0000:0000:0000:0000:0000:0001.
                    List<string> ipv6adresses = expandIPv6Address(filter.Ipv6Address);

                    // One slot per candidate is reserved in advance, and cnt advances by the whole
                    // candidate count afterwards, so later filters start after these slots.
                    Array.Resize(ref paramTable, cnt + ipv6adresses.Count);

                    // param numbers the names @Ipv6Address1, @Ipv6Address2 and so on in list
                    // order; createFilterIPv6Address also numbers its LIKE terms from 1 in list
                    // order.
                    int param=1, tmpCnt=cnt;
                    foreach (string ipv6adress in ipv6adresses)
                    {
                        if (!string.IsNullOrEmpty(ipv6adress))
                        {
                            paramTable[tmpCnt]  = new SqlParameter(PRM_PFX + COL_IPV6ADDRESS + param++, SqlDbType.NVarChar);
                            // A fully written address is 39 characters, eight four-digit groups
                            // and seven colons, so 39 or more is compared exactly. A 38-character
                            // candidate whose first colon is at index 4 gets a trailing %, any
                            // other 38-character candidate a leading %. Shorter candidates get %
                            // on both sides.
                            if (38 == ipv6adress.Length)
                            {
                                if (4 == ipv6adress.IndexOf(":"))
                                    paramTable[tmpCnt].Value = escConvert(ipv6adress) + LIKE_PFX;
                                else
                                    paramTable[tmpCnt].Value = LIKE_PFX + escConvert(ipv6adress);
                            }
                            else if (39 > ipv6adress.Length)
                            {
                                paramTable[tmpCnt].Value = LIKE_PFX + escConvert(ipv6adress) + LIKE_PFX;
                            }
                            else
                            {
                                paramTable[tmpCnt].Value = escConvert(ipv6adress);
                            }
                            tmpCnt++;
                        }
                    }

                    // Built from the same list, so the term count equals ipv6adresses.Count, the
                    // amount cnt advances by below.
                    string sql = createFilterIPv6Address(ipv6adresses);
                    builder.Append(createSql(sql, cnt));
                    cnt += ipv6adresses.Count;
                }

                //--バックアップタイプ
                if (!filter.GetDataType.Equals(BackupType.None))
                {
                    // tmpCnt walks the parameter slots while cnt stays at the block's start, so
                    // cnt == tmpCnt means no term has been written yet and no OR is needed;
                    // Preference, checked first, never needs one.
                    int param = 1, tmpCnt = cnt;
                    StringBuilder buildType = new StringBuilder();
                    buildType.Append("(");
                    if ((filter.GetDataType & BackupType.Preference) == BackupType.Preference)
                    {
                        Array.Resize(ref paramTable, tmpCnt + 1);
                        paramTable[tmpCnt] = new SqlParameter(PRM_PFX + string.Format(PARA_BACKUPTYPE, param),
                                                                                      SqlDbType.Int);
                        paramTable[tmpCnt].Value = (int)BackupType.Preference;
                        buildType.Append(string.Format(SQL_BACKUPTYPE, param));
                        tmpCnt++;
                        param++;
                    }
                    if ((filter.GetDataType & BackupType.Configuration) == BackupType.Configuration)
                    {
                        Array.Resize(ref paramTable, tmpCnt + 1);
                        paramTable[tmpCnt] = new SqlParameter(PRM_PFX + string.Format(PARA_BACKUPTYPE, param),
                                                                                      SqlDbType.Int);
                        paramTable[tmpCnt].Value = (int)BackupType.Configuration;
                        if (cnt == tmpCnt)
                        {
                            buildType.Append(string.Format(SQL_BACKUPTYPE, param));
                        }
                        else
                        {
                            buildType.Append(SQL_OR + string.Format(SQL_BACKUPTYPE, param));
                        }
                        tmpCnt++;
                        param++;
                    }
                    if ((filter.GetDataType & BackupType.LEA) == BackupType.LEA)
                    {
                        Array.Resize(ref paramTable, tmpCnt + 1);
                        paramTable[tmpCnt] = new SqlParameter(PRM_PFX + string.Format(PARA_BACKUPTYPE, param),
                                                                                      SqlDbType.Int);
                        paramTable[tmpCnt].Value = (int)BackupType.LEA;
                        if (cnt == tmpCnt)
                        {
                            buildType.Append(string.Format(SQL_BACKUPTYPE, param));
                        }
                        else
                        {
                            buildType.Append(SQL_OR + string.Format(SQL_BACKUPTYPE, param));
                        }
                        tmpCnt++;
                    }
                    buildType.Append(")");
                    // cnt is passed unchanged, so this group gets WHERE when no earlier filter was
                    // added and AND otherwise; it is not advanced because no condition follows.
                    builder.Append(createSql(buildType.ToString(), cnt));
                }

                // データ取得
                using(SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME,
                                                          CommandType.Text,
                                                          builder.ToString(),
                                                          paramTable))
                {
                    // The query has no ORDER BY, so rows arrive in whatever order the server
                    // returns; each row is mapped by convertToBackupInfo.
                    while (rdr.Read())
                    {
                        l_backupInfoList.Add(convertToBackupInfo(rdr));
                    }
                }

            }
            catch (SrvcException)
            {
                // 本クラス内で生成したSrvcExceptionの場合は、再スローする。
                throw;
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal,
                    ApiCode.Backup.EnumBackupInfo, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.EnumBackupInfo, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }

            return l_backupInfoList;            
        }

        /// <summary>
        /// 指定されたBackupIDと一致するBackupInfoを取得します。
        /// </summary>
        /// <param name="i_BackupID">抽出条件（バックアップID）</param>
        /// <returns>取得したバックアップ情報(取得できなかった場合はnull)</returns>
        public BackupInfo GetBackupInfo(long i_BackupID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());
            BackupInfo l_BackupInfo = null;

            try
            {
                // パラメータの生成
                SqlParameter[] paramTable = new SqlParameter[] { new SqlParameter(PRM_PFX + COL_BACKUPID,      SqlDbType.BigInt) };

                // The command is SQL_SELECT_BACKUPINFO_ALL plus the BackupID WHERE clause, so the
                // reader carries every column convertToBackupInfo looks up by name.
                paramTable[0].Value = i_BackupID;

                // データ取得
                using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME,
                                                          CommandType.Text,
                                                          SQL_SELECT_BACKUPINFO_ALL + SQL_WHERE_BACKUPID,
                                                          paramTable))
                {
                    // Only the first row is read; when no row matches, l_BackupInfo stays null and
                    // null is returned.
                    if (rdr.Read())
                    {
                        l_BackupInfo = convertToBackupInfo(rdr);
                    }
                }
            }
            catch (SrvcException)
            {
                // 本クラス内で生成したSrvcExceptionの場合は、再スローする。
                throw;
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal,
                    ApiCode.Backup.GetBackupInfo, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.GetBackupInfo, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }

            return l_BackupInfo;            
        }

        /// <summary>
        /// 指定されたBackupIDと一致するBackupを取得します。
        /// </summary>
        /// <param name="i_BackupID">抽出条件（バックアップID）</param>
        /// <returns>取得したバックアップ(取得できなかった場合はnull)</returns>
        public Model.Backup GetBackup(long i_BackupID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());
            Model.Backup l_Backup = null;

            try
            {
                // Metadata comes from GetBackupInfo first, so an unknown ID returns null without
                // any archive store access.
                BackupInfo l_BackupInfo = GetBackupInfo(i_BackupID);
                if (null != l_BackupInfo)
                {
                    l_Backup = new Model.Backup();
                    l_Backup.BackupID = l_BackupInfo.BackupID;
                    l_Backup.BackupName = l_BackupInfo.BackupName;
                    l_Backup.Type = l_BackupInfo.Type;
                    l_Backup.DeviceName = l_BackupInfo.DeviceName;
                    l_Backup.Registered = l_BackupInfo.Registered;
                    l_Backup.Ipv4Address = l_BackupInfo.Ipv4Address;
                    l_Backup.Ipv6Address = l_BackupInfo.Ipv6Address;
                    l_Backup.ImportFlg = l_BackupInfo.ImportFlg;
                    l_Backup.RegisteredDate = l_BackupInfo.RegisteredDate;
                    l_Backup.DeviceID = l_BackupInfo.DeviceID;

                    // getBackupData runs its own queries on the same ID and fetches the payloads
                    // from the archive store. Each payload can be null when no archive name is
                    // stored or the store returns no document.
                    backupData l_backupData = getBackupData(i_BackupID);
                    l_Backup.PreferenceData = l_backupData.preferenceData;
                    l_Backup.ConfigurationData = l_backupData.configurationData;
                    l_Backup.LEAData = l_backupData.LEAData;
                }
            }
            catch (SrvcException)
            {
                // 本クラス内で生成したSrvcExceptionの場合は、再スローする。
                throw;
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.GetBackup, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.GetBackup, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }

            return l_Backup;            
        }

        /// <summary>
        /// 指定されたBackupIDと一致する値を削除します。
        /// </summary>
        /// <param name="i_backupID">バックアップID</param>
        public void RemoveBackup(long i_BackupID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());

            try
            {
                using(SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    using (SqlTransaction tran = conn.BeginTransaction())
                    {
                        try
                        {
                            // removeBackupData deletes the DamBackupInfo row inside this
                            // transaction, then removes the archive documents named by that row
                            // and its DamLEAInfo rows. An unknown ID deletes nothing and still
                            // commits.
                            removeBackupData(tran, i_BackupID);
                            tran.Commit();
                        }
                        catch (Exception)
                        {
                            tran.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                // 本クラス内で生成したSrvcExceptionの場合は、再スローする。
                throw;
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.RemoveBackup, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.RemoveBackup, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }
        }
  
        /// <summary>
        /// バックアップ名重複チェック（trueならバックアップ名未使用）
        /// </summary>
        public bool CheckBackupName(string i_BackupName)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());
            bool ret = false;
            try
            {
                // True only when no DamBackupInfo row has this name, compared with = under the
                // column's collation rather than LIKE; preCheck uses the same private check before
                // an insert.
                ret = checkBackupName(i_BackupName);
            }
            catch (SrvcException)
            {
                // 本クラス内で生成したSrvcExceptionの場合は、再スローする。
                throw;
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.Backup.CheckBackupName, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.Backup.CheckBackupName, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }

            return ret;
        }

        /// <summary>
        /// 保存件数上限チェック（trueならば上限未満）
        /// </summary>
        public bool CheckRegisteredLimit()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());
            bool ret = false;

            try
            {
                // Delegates to checkRegisteredLimit; true means the total row count is below
                // MaxCount.Backup_MaxCount, whatever the backup type, import flag or device.
                ret = checkRegisteredLimit();
            }
            catch (SrvcException)
            {
                // 本クラス内で生成したSrvcExceptionの場合は、再スローする。
                throw;
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.Backup.CheckRegisteredLimit, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }

            return ret;
        }

        /// <summary>
        /// バックアップタイプがLEAのバックアップファイルがあるかどうか
        /// </summary>
        public bool CheckLEABackupFile()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());

            bool ret = false;
            try
            {
                // Counts rows that have the LEA flag set.
                SqlParameter[] paramTable = new SqlParameter[] 
                {
                    new SqlParameter(PRM_PFX + COL_BACKUPTYPE, SqlDbType.Int)
                };
                // The parameter carries only the LEA bit, so BackupType & @BackupType =
                // @BackupType keeps rows whose type includes LEA, with or without other bits set.
                paramTable[0].Value = (int)BackupType.LEA;

                using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME,
                                                                   CommandType.Text,
                                                                   SQL_SELECT_BACKUPCOUNT_BYTYPE,
                                                                   paramTable))
                {
                    // A COUNT query without GROUP BY returns one row; the result is true when that
                    // count is above zero. GetInt32 matches the int type of COUNT.
                    if (rdr.Read() && !rdr.IsDBNull(rdr.GetOrdinal(COL_TMP_COUNT)) && 
                        0 < rdr.GetInt32(rdr.GetOrdinal(COL_TMP_COUNT)))
                    {
                                    ret = true;
                    }
                }
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.Backup.CheckLEABackupFile, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.Backup.CheckLEABackupFile, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }

            return ret;
        }
        #endregion
        
        ///**************************************************
        ///プライベート メソッド
        ///**************************************************

        /// <summary>
        /// バックアップ登録前処理チェック
        /// </summary>
        /// <param name="i_backup"></param>
        /// <param name="io_errorID"></param>
        /// <returns></returns>
        private bool preCheck(Model.Backup i_backup, ref long io_errorID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());

            // チェックv1.1では名称重複･上限のみ実施
            bool ret = true;

            try
            {
                // The name is checked first: a duplicate returns false with ExistSameName without
                // counting rows, and only a free name goes on to the limit check.
                ret = checkBackupName(i_backup.BackupName);
                if (!ret)
                {
                        // デザインセンタープラグインや取込側で全角名・半角名・カナ名を切り替えられる可能性があるのでインサート直前は同名チェック残す。
                    io_errorID = Definition.SettingDataRegisterResult.ExistSameName;
                }
                else 
                {
                    ret = checkRegisteredLimit();
                    if (!ret)
                    {
                           // デザインセンタープラグインや取込側でアーカイブデータの受領をトランザクション前にやる可能性があるのでインサート直前は上限件数チェック残す。
                        io_errorID = Definition.SettingDataRegisterResult.OverLimit;
                    }
                }
            }
            catch (SrvcException)
            {
                // 本クラス内で生成したSrvcExceptionの場合は、再スローする。
                throw;
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.preCheck, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }

            return ret;
        }

        /// <summary>
        /// バックアップ名重複チェック
        /// </summary>
        /// <param name="i_backupName"></param>
        /// <returns></returns>
        private bool checkBackupName(string i_backupName)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());
            bool ret = false;

            try
            {
                // パラメータの生成
                SqlParameter[] paramTable = new SqlParameter[] 
                {
                new SqlParameter(PRM_PFX + COL_BACKUPNAME, SqlDbType.NVarChar)
                };

                // パラメータセット
                paramTable[0].Value = i_backupName;
                // Stays 0 if the reader yields no row, which would report the name as free.
                int sameNameCount = 0;
                using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME,
                                                                   CommandType.Text,
                                                                   SQL_SELECT_COUNT_BACKUPINFO_ALL + SQL_WHERE_BACKUPNAME,
                                                                   paramTable))
                {
                    if (rdr.Read())
                    {
                        // Ordinal 0 is the COUNT(*) value, which SQL Server returns as int; any
                        // count above 0 means the name is taken.
                        sameNameCount = rdr.GetInt32(0);
                    }
                }

                if (sameNameCount == 0)
                {
                    ret = true;
                }
            }
            catch (SrvcException)
            {
                // 本クラス内で生成したSrvcExceptionの場合は、再スローする。
                throw;
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.checkBackupName_prv, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.checkBackupName_prv, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }

            return ret;
        }

        /// <summary>
        /// 保存件数上限チェック
        /// </summary>
        /// <returns></returns>
        private bool checkRegisteredLimit()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());
            bool ret = false;

            try
            {

                int backupCount = 0;
                // Counts every DamBackupInfo row with no WHERE clause, so imported and
                // device-retrieved backups share one limit.
                using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME,
                                                                   CommandType.Text,
                                                                   SQL_SELECT_COUNT_BACKUPINFO_ALL, new SqlParameter[0]))
                {
                    if (rdr.Read())
                    {
                        backupCount = rdr.GetInt32(0);
                    }
                }

                // Strictly below the maximum: with a maximum of 100, 99 stored rows pass and 100
                // do not.
                if (backupCount < Definition.MaxCount.Backup_MaxCount)
                {
                    ret = true;
                }
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.checkRegisteredLimit_prv, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                // Failures other than SqlException are also reported as SrvcDataBaseException
                // here, with ERR_GENERAL as the message.
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.checkRegisteredLimit_prv, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }

            return ret;
        }

        /// <summary>
        /// バックアップ情報を追加
        /// </summary>
        /// <param name="i_backupInfo"></param>
        /// <returns></returns>
        private backupArchiveData addBackupInfo(SqlTransaction i_tran, Model.Backup i_backupInfo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());
            backupArchiveData backupArchiveDataInfo = new backupArchiveData();
            try
            {
                // パラメータの生成
                SqlParameter[] paramTable = new SqlParameter[] {
                new SqlParameter(PRM_PFX + COL_BACKUPID,          SqlDbType.BigInt),
                new SqlParameter(PRM_PFX + COL_BACKUPNAME,        SqlDbType.NVarChar),
                new SqlParameter(PRM_PFX + COL_REGISTERED,        SqlDbType.NVarChar),
                new SqlParameter(PRM_PFX + COL_DEVICENAME,        SqlDbType.NVarChar),
                new SqlParameter(PRM_PFX + COL_IPV4ADDRESS,       SqlDbType.BigInt),
                new SqlParameter(PRM_PFX + COL_IPV6ADDRESS,       SqlDbType.NVarChar),
                new SqlParameter(PRM_PFX + COL_IMPORTFLAG,        SqlDbType.Bit),
                new SqlParameter(PRM_PFX + COL_REGISTEREDDATE,    SqlDbType.DateTime), 
                new SqlParameter(PRM_PFX + COL_DEVICEID,          SqlDbType.BigInt),
                new SqlParameter(PRM_PFX + COL_BACKUPTYPE,        SqlDbType.Int),
                new SqlParameter(PRM_PFX + COL_CONFARCHIVENAME,   SqlDbType.NVarChar),
                new SqlParameter(PRM_PFX + COL_PREFARCHIVENAME,   SqlDbType.NVarChar)
                };
                // Parameters bind by name to the placeholders in SQL_INSERT_BACKUPINFO, so the
                // array order only matters for the index-based assignments below; index 9 is
                // @BackupType although it is listed after @DeviceID.
                paramTable[0].Direction = ParameterDirection.Output;

                // パラメータセット
                paramTable[1].Value = i_backupInfo.BackupName;
                // Stored as its int value, which the bitwise filters in EnumBackupInfo and
                // CheckLEABackupFile test bit by bit.
                paramTable[9].Value = (int)i_backupInfo.Type;
                // Null strings are sent as DBNull, because a SqlParameter whose Value is null is
                // not sent as SQL NULL.
                if (null != i_backupInfo.Registered)
                {
                    paramTable[2].Value = i_backupInfo.Registered;
                }
                else
                {
                    paramTable[2].Value = System.DBNull.Value;
                }
                if (null != i_backupInfo.DeviceName)
                {
                    paramTable[3].Value = i_backupInfo.DeviceName;
                }
                else
                {
                    paramTable[3].Value = System.DBNull.Value;
                }
                // The long is written as is; 0 is the value the IPv4 search in EnumBackupInfo
                // excludes.
                paramTable[4].Value = i_backupInfo.Ipv4Address;
                
                if (null != i_backupInfo.Ipv6Address)
                {
                    paramTable[5].Value = i_backupInfo.Ipv6Address;
                }
                else
                {
                    paramTable[5].Value = System.DBNull.Value;
                }
                paramTable[6].Value = i_backupInfo.ImportFlg;
                // DateTime.MinValue stands for no date and is stored as NULL; it also lies below
                // the range of the SQL Server datetime type.
                if (DateTime.MinValue != i_backupInfo.RegisteredDate)
                {
                    paramTable[7].Value = i_backupInfo.RegisteredDate;
                }
                else
                {
                    paramTable[7].Value = System.DBNull.Value;
                }
                
                paramTable[8].Value = i_backupInfo.DeviceID;

                // 追加時に保存してアーカイブ情報を設定する
                string confArchiveName = null;
                if (i_backupInfo.ConfigurationData != null)
                {
                    // The name is reserved in the row only when the payload exists; the document
                    // itself is written later by addBackupData under this name.
                    confArchiveName = System.Guid.NewGuid().ToString(GUID_CREATE_FORME);
                    paramTable[10].Value = confArchiveName;
                }
                else
                {
                    paramTable[10].Value = System.DBNull.Value;
                }

                string prefArchiveName = null;
                if (i_backupInfo.PreferenceData!= null)
                {
                    prefArchiveName = System.Guid.NewGuid().ToString(GUID_CREATE_FORME);
                    paramTable[11].Value= prefArchiveName;
                }
                else
                {
                    paramTable[11].Value = System.DBNull.Value;
                }

                Utility.ExecuteNonQuery(i_tran,
                                        CommandType.Text,
                                        SQL_INSERT_BACKUPINFO,
                                        paramTable);

                // BackupID is read from the output parameter, which the insert batch fills with
                // SCOPE_IDENTITY() of this insert.
                backupArchiveDataInfo.backupId = (long)paramTable[0].Value;
                // Names are null for absent payloads. addBackupData writes only the non-null ones,
                // and AddBackup uses the same names to remove written documents after a failure.
                backupArchiveDataInfo.confArchiveName = confArchiveName;
                backupArchiveDataInfo.prefArchiveName = prefArchiveName;

            }
            catch (SrvcException)
            {
                // 本クラス内で生成したSrvcExceptionの場合は、再スローする。
                throw;
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.addBackupInfo, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.addBackupInfo, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }

            return backupArchiveDataInfo;
        }

        /// <summary>
        /// バックアップ設定情報をアーカイブに保存する。
        /// </summary>
        /// <param name="i_backupInfo"></param>
        /// <returns></returns>
        private void addBackupData(SqlTransaction i_tran, Model.Backup i_backup, backupArchiveData i_archiveData)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());

            try
            {
                // Writes the configuration document, then the preference document, then the LEA
                // rows and documents; an exception at any step skips the later ones.
                if(i_archiveData.confArchiveName!=null)
                     addArchiveData(i_archiveData.confArchiveName, Definition.Archive.ARCHIVE_GROUPTYPE_CONFIGFILE, i_backup.ConfigurationData);

                if (i_archiveData.prefArchiveName != null)
                    addArchiveData(i_archiveData.prefArchiveName, Definition.Archive.ARCHIVE_GROUPTYPE_PREFFILE, i_backup.PreferenceData);

                // addLEAData receives the transaction because its rows commit together with the
                // DamBackupInfo row; archive writes take no transaction.
                addLEAData(i_backup, i_tran);
            }
            catch (SrvcException)
            {
                // 本クラス内で生成したSrvcExceptionの場合は、再スローする。
                throw;
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.addBackupData, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.addBackupData, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// アーカイブに登録する。
        /// </summary>
        /// <param name="i_archiveName"></param>
        /// <param name="i_archiveGroup"></param>
        /// <param name="i_fileData"></param>
        private void addArchiveData(string i_archiveName, string i_archiveGroup, byte[] i_fileData)
        {
            // プラグインのIDを取得，未取得の場合は例外が発生
            int pluginId = Common.Tool.getPluginId();

            // Every document this class writes is created under the fixed ARCHIVE_SAVE_USERID.
            long userId = ARCHIVE_SAVE_USERID;

            //アーカイブへの保存
            IArchivedDocument archiveDoc = Archive.Archive.Instance.CreateNewDocument(i_archiveName, i_archiveGroup, userId, pluginId);
            // When the archive store returns no document, the failure is logged and reported as
            // SrvcRegisterdArchiveException, as a write failure is, so AddBackup rolls back.
            if (null != archiveDoc)
            {
                try
                {
                    // ドキュメント作成
                    archiveDoc.Open();
                    // The whole array is written in one call from offset 0; callers only reach
                    // here with a non-null payload.
                    archiveDoc.Write(i_fileData, 0, i_fileData.Length);   
                    // ドキュメント作成終了
                    archiveDoc.Close();
                    // Clearing the reference after Close marks the document as closed, and the
                    // catch block checks for that before closing again.
                    archiveDoc = null;
                }
                catch(Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                    // Closes the document only while its Stream is open. The exception thrown next
                    // is built without arguments, so the original error survives only in the trace
                    // line above.
                    if ((null != archiveDoc) && (null != archiveDoc.Stream))
                    {
                        archiveDoc.Close();
                    }
                    throw new SrvcRegisterdArchiveException();
                }
            }
            else
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Archive Document is null : {0}", i_archiveGroup);
                throw new SrvcRegisterdArchiveException();
            }
        }
                
        /// <summary>
        /// バックアップ情報LEA追加処理
        /// </summary>
        /// <param name="i_backupInfo"></param>
        /// <returns></returns>
        private void addLEAData(Model.Backup i_backup, SqlTransaction i_tran)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());
            // Names of LEA export documents written so far; the SrvcRegisterdArchiveException
            // handler attaches this list so AddBackup can remove them.
            List<string> l_archiveList = new List<string>();

            // A null backup writes nothing and returns before the try block, so no leave trace
            // line is written.
            if (null == i_backup)
            {
                return;
            }

            try
            {
                long backupLEAId = Definition.SettingDataRegisterResult.Others;
                // パラメータの生成
                SqlParameter[] LEAInfoParamTable = new SqlParameter[] {
                new SqlParameter(PRM_PFX + COL_LEAID,                 SqlDbType.BigInt),
                new SqlParameter(PRM_PFX + COL_BACKUPID,              SqlDbType.BigInt),
                new SqlParameter(PRM_PFX + COL_RDLSIZE,               SqlDbType.BigInt), 
                new SqlParameter(PRM_PFX + COL_EXPORTDATASIZE,        SqlDbType.BigInt),
                new SqlParameter(PRM_PFX + COL_SOURCEAPPLICATIONID,   SqlDbType.NVarChar),
                new SqlParameter(PRM_PFX + COL_ARCHIVENAME,           SqlDbType.NVarChar),
                };

                SqlParameter[] LEADataParamTable = new SqlParameter[] {
                new SqlParameter(PRM_PFX + COL_LEAID,                 SqlDbType.BigInt),
                new SqlParameter(PRM_PFX + COL_DATAINDEX,             SqlDbType.Int),
                new SqlParameter(PRM_PFX + COL_DATATYPE,              SqlDbType.Int),
                new SqlParameter(PRM_PFX + COL_LEADATA,               SqlDbType.VarBinary),
                };

                SqlParameter[] appInfoParamTable = new SqlParameter[] {
                new SqlParameter(PRM_PFX + COL_LEAID,                 SqlDbType.BigInt),
                new SqlParameter(PRM_PFX + COL_APPLICATIONID,         SqlDbType.NVarChar),
                new SqlParameter(PRM_PFX + COL_APPVERSION,            SqlDbType.NVarChar)
                };

                // @LEAID is output only. The same three parameter arrays are reused for every LEA
                // entry and chunk, with their values overwritten before each insert.
                LEAInfoParamTable[0].Direction = ParameterDirection.Output;
                // Every DamLEAInfo row points to the BackupID that the caller set on the model
                // after addBackupInfo.
                LEAInfoParamTable[1].Value = i_backup.BackupID;

                if (null != i_backup.LEAData && 0 < i_backup.LEAData.Count)
                {
                    foreach (LEAInfo leaInfo in i_backup.LEAData)
                    {
                        string archiveName = null;
                        // An export archive name is created only when export data exists; it is
                        // stored in the DamLEAInfo row before the document is written.
                        if (null != leaInfo.ExportData)
                        {
                            archiveName = System.Guid.NewGuid().ToString(GUID_CREATE_FORME);
                        }
                        LEAInfoParamTable[2].Value = leaInfo.RDLDataSize;
                        LEAInfoParamTable[3].Value = leaInfo.ExportDataSize;
                        LEAInfoParamTable[4].Value = leaInfo.SourceApplicationId;
                        LEAInfoParamTable[5].Value = archiveName;

                        Utility.ExecuteNonQuery(i_tran,
                                                        CommandType.Text,
                                                        SQL_INSERT_DAMLEAINFO,
                                                        LEAInfoParamTable);
                        // The new LEAID comes back through the output parameter set by
                        // SCOPE_IDENTITY() in the insert batch.
                        backupLEAId = (long)LEAInfoParamTable[0].Value;

                        // idx numbers the chunks from 1 as DataIndex, and index is the byte offset
                        // into RDLData; both are declared inside the loop, so they restart for
                        // each LEA entry.
                        int idx = 0;
                        int index = 0;
                        // RDLデータ登録
                        if (null != leaInfo.RDLData)
                        {
                            // Splits RDLData into rows of at most COLSIZE_DATA bytes. Example:
                            // 13000 bytes give chunks of 6000, 6000 and 1000 with DataIndex 1, 2
                            // and 3, and getBackupData reads them back in that order and joins
                            // them. An empty array writes no chunk.
                            for (int lengthRest = leaInfo.RDLData.Length; 0 < lengthRest; lengthRest -= COLSIZE_DATA)
                            {
                                int length = Math.Min(lengthRest, COLSIZE_DATA);

                                byte[] add = new byte[length];
                                System.Array.Copy(leaInfo.RDLData, index, add, 0, length);
                                index += length;

                                LEADataParamTable[0].Value = backupLEAId;
                                LEADataParamTable[1].Value = ++idx;
                                // convertToLEA sorts chunks into the RDL or ExportData buffer by
                                // this DataType value.
                                LEADataParamTable[2].Value = (int)Definition.LEADataType.RDL;
                                LEADataParamTable[3].Value = add;
                                Utility.ExecuteNonQuery(i_tran,
                                                        CommandType.Text,
                                                        SQL_INSERT_DAMLEA,
                                                        LEADataParamTable);
                            }

                            idx = 0;
                            index = 0;
                        }


                        // One DamLEARDLAppLink row is written per application and version pair; an
                        // application whose version list is null or empty writes no row, so it
                        // does not appear in AppInfoList when read back.
                        if (null != leaInfo.AppInfoList && 0 < leaInfo.AppInfoList.Count)
                        {
                            foreach (LEARDLAppInfo leaAppInfo in leaInfo.AppInfoList)
                            {
                                appInfoParamTable[0].Value = backupLEAId;
                                appInfoParamTable[1].Value = leaAppInfo.ApplicationID;
                                if(null != leaAppInfo.AppVersionList && 0 < leaAppInfo.AppVersionList.Count )
                                {
                                    foreach (string appversion in leaAppInfo.AppVersionList)
                                    {
                                        appInfoParamTable[2].Value = appversion;
                                        Utility.ExecuteNonQuery(i_tran,
                                                                CommandType.Text,
                                                                SQL_INSERT_DAMLEARDLAPPLINK,
                                                                appInfoParamTable);
                                    }
                                }
                            }
                        }
                        // The export document is written after this entry's rows, and its name
                        // joins l_archiveList only after addArchiveData returns; a failed write
                        // leaves its name out of the list.
                        if (null != leaInfo.ExportData)
                        {
                            addArchiveData(archiveName, Definition.Archive.ARCHIVE_GROUPTYPE_LEAFILE, leaInfo.ExportData);
                            l_archiveList.Add(archiveName);
                        }
                    }
                }
            }
            catch (SrvcRegisterdArchiveException rda)
            {
                // Attaches the export documents written before the failure, so AddBackup can
                // remove them after rolling back; configuration and preference documents are
                // removed through the names AddBackup already holds.
                rda.RegisterdArchiveList = l_archiveList;
                throw rda;
            }
            catch (SrvcException)
            {
                // 本クラス内で生成したSrvcExceptionの場合は、再スローする。
                throw;
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.addLEAData, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.addLEAData, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 指定されたバックアップIDのバックアップデータを取得
        /// </summary>
        /// <param name="i_backupID">バックアップID</param>
        /// <returns></returns>
        private backupData getBackupData(long i_backupID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());

            backupData l_backupData = new backupData();
            List<LEAInfo> l_leaInfoList = new List<LEAInfo>();
            try
            {
                // パラメータの生成
                SqlParameter[] archiveNameParamTable = new SqlParameter[] {
                new SqlParameter(PRM_PFX + COL_BACKUPID, SqlDbType.BigInt),
                };
                // The same @BackupID parameter array serves the archive-name query here and the
                // LEAID query below.
                archiveNameParamTable[0].Value = i_backupID;

                string confArchiveName = null;
                string prefArchiveName = null;
                // 保存先のファイル名を取得
                using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME,
                                                           CommandType.Text,
                                                           SQL_SELECT_BACKUPARCHIVENAME,
                                                           archiveNameParamTable))
                {
                    // Reads one row; for an unknown backup both names stay null and no
                    // configuration or preference document is fetched.
                    if (rdr.Read())
                    {
                        if (!rdr.IsDBNull(rdr.GetOrdinal(COL_CONFARCHIVENAME)))
                        {
                            confArchiveName = rdr.GetString(rdr.GetOrdinal(COL_CONFARCHIVENAME));
                        }

                        if (!rdr.IsDBNull(rdr.GetOrdinal(COL_PREFARCHIVENAME)))
                        {
                            prefArchiveName = rdr.GetString(rdr.GetOrdinal(COL_PREFARCHIVENAME));
                        }
                    }
                }

                // The plugin ID is fetched once and reused for every archive read of this backup.
                int pluginId = Common.Tool.getPluginId();

                // アーカイブからデータ取得
                if (!string.IsNullOrEmpty(confArchiveName))
                {
                    // Null and empty names are both skipped; a name whose document the store does
                    // not return gives null data rather than an exception.
                    l_backupData.configurationData = getArchiveData(confArchiveName, Definition.Archive.ARCHIVE_GROUPTYPE_CONFIGFILE, pluginId);
                }

                if (!string.IsNullOrEmpty(prefArchiveName))
                {
                    l_backupData.preferenceData = getArchiveData(prefArchiveName, Definition.Archive.ARCHIVE_GROUPTYPE_PREFFILE, pluginId);
                }

                // LEA情報の展開
                SqlParameter[] leaSearchParamTable = new SqlParameter[] {
                new SqlParameter(PRM_PFX + COL_LEAID,  SqlDbType.BigInt),
                };

                SqlParameter[] appInfoSearchParamTable = new SqlParameter[] {
                new SqlParameter(PRM_PFX + COL_LEAID,          SqlDbType.BigInt),
                new SqlParameter(PRM_PFX + COL_APPLICATIONID,  SqlDbType.NVarChar)
                };

                // For each LEAID of this backup, four more reads follow while this reader stays
                // open: DamLEAInfo metadata, DamLEA chunks, the export archive and the application
                // links, each issued through ExecuteReader by connection name.
                using (SqlDataReader rdrLeaId = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME,
                                                           CommandType.Text,
                                                           SQL_SELECT_LEAID_ALL,
                                                           archiveNameParamTable))
                {
                    while (rdrLeaId.Read())
                    {
                        if (!rdrLeaId.IsDBNull(rdrLeaId.GetOrdinal(COL_LEAID)))
                        {
                            LEAInfo l_leaInfo = new LEAInfo();

                            long leaId = rdrLeaId.GetInt64(rdrLeaId.GetOrdinal(COL_LEAID));

                            // The LEAID goes into both parameter arrays; convertToAppInfoList
                            // fills slot 1 of appInfoSearchParamTable with each application ID.
                            leaSearchParamTable[0].Value = leaId;
                            appInfoSearchParamTable[0].Value = leaId;

                            l_leaInfo.LEAID = leaId;

                            string exportArchiveName = null;
                            using (SqlDataReader rdrLEAInfo = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME,
                                                                                      CommandType.Text,
                                                                                      SQL_SELECT_BACKUPLEAINFO,
                                                                                      leaSearchParamTable))
                            {
                                // Fills the sizes and SourceApplicationId and returns the export
                                // archive name, which is null when the column is NULL or no row
                                // exists.
                                exportArchiveName = convertToLEAInfo(rdrLEAInfo, ref l_leaInfo);
                            }

                            using (SqlDataReader rdrLEAData = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME,
                                                                                      CommandType.Text,
                                                                                      SQL_SELECT_BACKUPLEADATA,
                                                                                      leaSearchParamTable))
                            {
                                // Rebuilds RDLData from its chunks; ExportData rebuilt from chunks
                                // of the ExportData type is replaced below when an export archive
                                // name exists.
                                convertToLEA(rdrLEAData, ref l_leaInfo);
                            }

                            if (!string.IsNullOrEmpty(exportArchiveName))
                            {
                                l_leaInfo.ExportData = getArchiveData(exportArchiveName, Definition.Archive.ARCHIVE_GROUPTYPE_LEAFILE, pluginId);
                            }

                            using (SqlDataReader rdrAppId = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME,
                                                                                    CommandType.Text,
                                                                                    SQL_SELECT_BACKUPLEAAPPID,
                                                                                    leaSearchParamTable))
                            {
                                // Distinct application IDs of this LEA, each given its versions by
                                // a further query inside convertToAppInfoList.
                                l_leaInfo.AppInfoList = convertToAppInfoList(rdrAppId, appInfoSearchParamTable);
                            }


                            l_leaInfoList.Add(l_leaInfo);
                        }
                    }

                }

                // An empty list, not null, when the backup has no DamLEAInfo rows.
                l_backupData.LEAData = l_leaInfoList;

            }
            catch (SrvcException)
            {
                // 本クラス内で生成したSrvcExceptionの場合は、再スローする。
                throw;
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal,
                    ApiCode.Backup.getBackupData, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal,
                    ApiCode.Backup.getBackupData, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }

            return l_backupData;
        }

        /// <summary>
        /// 指定アーカイブ名を持つアーカイブデータを取得する。
        /// </summary>
        /// <param name="i_archiveName"></param>
        /// <param name="i_archiveGroup"></param>
        /// <param name="i_pluginId"></param>
        /// <returns></returns>
        private byte[] getArchiveData(string i_archiveName, string i_archiveGroup, int i_pluginId)
        {
            byte[] ret = null;
            // A null document from the store is logged and gives a null result, while failures
            // during Open, Read or Close are rethrown after closing.
            IArchivedDocument archiveDoc  = Archive.Archive.Instance.Get(i_archiveName, i_archiveGroup, i_pluginId);
            if (null != archiveDoc)
            {
                try
                {
                    // The buffer is sized from the document's Size and filled by one Read call
                    // from offset 0.
                    ret = new byte[archiveDoc.Size];
                    // ドキュメント読込
                    archiveDoc.Open();
                    archiveDoc.Read(ref ret, 0, ret.Length);
                    // ドキュメント読込終了
                    archiveDoc.Close();
                    archiveDoc = null;
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                    // エラーの場合はアーカイブファイルを閉じ、取得不可として、
                    // 呼出元の通信データ取得処理にて例外スローさせる
                    if ((null != archiveDoc) && (null != archiveDoc.Stream))
                    {
                        archiveDoc.Close();
                    }
                    ret = null;
                    throw;
                }
            }
            else
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Archive Document is null : {0}", i_archiveGroup);
            }

            return ret;
        }

        /// <summary>
        /// 指定SqlDataReaderからBackupInfoに変換
        /// </summary>
        /// <param name="i_rdr"></param>
        /// <returns></returns>
        private BackupInfo convertToBackupInfo(SqlDataReader i_rdr)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());
            // NULL columns leave the BackupInfo defaults in place. The reader must already sit on
            // a row and carry the columns of SQL_SELECT_BACKUPINFO_ALL, since every column is
            // looked up by name.
            BackupInfo ret = new BackupInfo();

            try
            {
                // backupID
                if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_BACKUPID)))
                {
                    ret.BackupID = i_rdr.GetInt64(i_rdr.GetOrdinal(COL_BACKUPID));
                }
                
                // BackupName
                if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_BACKUPNAME)))
                {
                    ret.BackupName = i_rdr.GetString(i_rdr.GetOrdinal(COL_BACKUPNAME));
                }
               
                // BackupType
                if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_BACKUPTYPE)))
                {
                    // The stored int is cast straight to BackupType, so a combined flag value
                    // comes back with all its bits.
                    ret.Type = (BackupType)i_rdr.GetInt32(i_rdr.GetOrdinal(COL_BACKUPTYPE));
                }
               
                // Registered
                if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_REGISTERED)))
                {
                    ret.Registered = i_rdr.GetString(i_rdr.GetOrdinal(COL_REGISTERED));
                }
               
                // DeviceName
                if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_DEVICENAME)))
                {
                    ret.DeviceName = i_rdr.GetString(i_rdr.GetOrdinal(COL_DEVICENAME));
                }

                // Ipv4Address
                if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_IPV4ADDRESS)))
                {
                    // IPv4 comes back as the stored long, not as dotted text; only the search in
                    // EnumBackupInfo builds text from it.
                    ret.Ipv4Address = i_rdr.GetInt64(i_rdr.GetOrdinal(COL_IPV4ADDRESS));
                }

                // Ipv6Address
                if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_IPV6ADDRESS)))
                {
                    ret.Ipv6Address = i_rdr.GetString(i_rdr.GetOrdinal(COL_IPV6ADDRESS));
                }
               
                // ImportFlag
                if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_IMPORTFLAG)))
                {
                    ret.ImportFlg = i_rdr.GetBoolean(i_rdr.GetOrdinal(COL_IMPORTFLAG));
                }

                // RegisteredDate
                if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_REGISTEREDDATE)))
                {
                    ret.RegisteredDate = i_rdr.GetDateTime(i_rdr.GetOrdinal(COL_REGISTEREDDATE));
                }
               
                // DeviceID
                if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_DEVICEID)))
                {
                    ret.DeviceID = i_rdr.GetInt64(i_rdr.GetOrdinal(COL_DEVICEID));
                }
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.convertToBackupInfo, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.convertToBackupInfo, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }
            
            return ret;
        }

        /// <summary>
        /// 指定SqlDataReaderからLEAInfoに変換
        /// </summary>
        /// <param name="i_rdr"></param>
        /// <returns></returns>
        private string convertToLEAInfo(SqlDataReader i_rdr, ref LEAInfo io_LEAInfo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());
            string l_archiveName = null;

            try
            {
                // Reads at most one row; with no row io_LEAInfo is left unchanged and null is
                // returned.
                if (i_rdr.Read())
                {
                    // RDLSize
                    if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_RDLSIZE)))
                    {
                        io_LEAInfo.RDLDataSize = i_rdr.GetInt64(i_rdr.GetOrdinal(COL_RDLSIZE));
                    }
                    // ExportDataSize
                    if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_EXPORTDATASIZE)))
                    {
                        io_LEAInfo.ExportDataSize = i_rdr.GetInt64(i_rdr.GetOrdinal(COL_EXPORTDATASIZE));
                    }
                   // SrouceApplicationId
                    io_LEAInfo.SourceApplicationId = i_rdr.GetString(i_rdr.GetOrdinal(COL_SOURCEAPPLICATIONID));
                    // Archive Name
                    if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_ARCHIVENAME)))
                    {
                        // The archive name is returned rather than stored on io_LEAInfo;
                        // getBackupData uses it to fetch ExportData from the archive store.
                        l_archiveName = i_rdr.GetString(i_rdr.GetOrdinal(COL_ARCHIVENAME));
                    }
                }
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.convertToLEAInfo, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.convertToLEAInfo, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }

            return l_archiveName;
        }

        /// <summary>
        /// 指定SqlDataReaderからLEAに変換
        /// </summary>
        /// <param name="i_rdr"></param>
        /// <returns></returns>
        private void convertToLEA(SqlDataReader i_rdr, ref LEAInfo io_LEAInfo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());
            try
            {
                // Two buffers collect chunks by DataType. The query orders by DataType then
                // DataIndex, so each type's chunks arrive in DataIndex order and joining them
                // restores the original bytes. Example: RDL chunks 1, 2 and 3 of 6000, 6000 and
                // 1000 bytes become one 13000-byte array.
                using (MemoryStream mem = new MemoryStream())
                using (MemoryStream exportmem = new MemoryStream())
                {
                    while (i_rdr.Read())
                    {
                        // DataType
                        Definition.LEADataType dataType = (Definition.LEADataType)i_rdr.GetInt32(i_rdr.GetOrdinal(COL_DATATYPE));
                        // Only ExportData and RDL chunks are collected; rows with any other
                        // DataType value are skipped.
                        if (dataType == Definition.LEADataType.ExportData)
                        {
                            byte[] add = (byte[])i_rdr.GetValue(i_rdr.GetOrdinal(COL_LEADATA));
                            exportmem.Write(add, 0, add.Length);
                        }
                        else if (dataType == Definition.LEADataType.RDL)
                        {
                            byte[] add = (byte[])i_rdr.GetValue(i_rdr.GetOrdinal(COL_LEADATA));
                            mem.Write(add, 0, add.Length);
                        }
                    }

                    // Properties are set only when bytes arrived, so an LEA without chunks keeps
                    // whatever RDLData and ExportData it already had.
                    if (mem.Length > 0)
                    {
                        io_LEAInfo.RDLData = mem.ToArray();
                    }

                    if (exportmem.Length > 0)
                    {
                        io_LEAInfo.ExportData = exportmem.ToArray();
                    }
                }
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.convertToLEA, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.convertToLEA, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 指定SqlDataReaderからアプリケーションプラウグインVesrionの一覧に変換
        /// </summary>
        /// <param name="i_rdr"></param>
        /// <returns></returns>
        private List<LEARDLAppInfo> convertToAppInfoList(SqlDataReader i_rdr, SqlParameter[] i_prms)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());

            List<LEARDLAppInfo> l_appInfoList = new List<LEARDLAppInfo>();
            try
            {
                // Each ApplicationID row triggers one version query using i_prms; the caller set
                // slot 0 to the LEAID, and slot 1 is overwritten for each application.
                while (i_rdr.Read())
                {
                    if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_APPLICATIONID)))
                    {
                        string appId =  i_rdr.GetString(i_rdr.GetOrdinal(COL_APPLICATIONID));
                        i_prms[1].Value = appId;

                        LEARDLAppInfo l_leardlAppInfo = new LEARDLAppInfo();
                        l_leardlAppInfo.ApplicationID = appId;

                        using (SqlDataReader rdrAppId = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME,
                                                                                CommandType.Text,
                                                                                SQL_SELECT_BACKUPLEAAPPVERSION,
                                                                                i_prms))
                        {
                            while (rdrAppId.Read())
                            {
                                if (!rdrAppId.IsDBNull(rdrAppId.GetOrdinal(COL_APPVERSION)))
                                {
                                    // NULL versions are skipped, and the list keeps the server's
                                    // row order, since the version query has no ORDER BY.
                                    l_leardlAppInfo.AppVersionList.Add(rdrAppId.GetString(rdrAppId.GetOrdinal(COL_APPVERSION)));
                                }

                               
                            }
                        }
                        // The application is added even when no version row was found, keeping its
                        // version list as LEARDLAppInfo created it.
                        l_appInfoList.Add(l_leardlAppInfo);
                    }
                }
            }
            catch (SqlException ex)
            {
                // SQLサーバーのエラー、DBのエラーの場合はSrvcDataBaseExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.convertToAppInfo, ERR_MSG_DATABASE, ex);
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.convertToAppInfo, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }

            return l_appInfoList;
        }

        /// <summary>
        /// Sql文の取得
        /// </summary>
        /// <param name="i_sql"></param>
        /// <param name="i_cnt"></param>
        /// <returns></returns>
        private string createSql(string i_sql, int i_cnt)
        {
            // i_cnt is the number of parameters added before this condition, so 0 marks the first
            // one. Example: createSql(SQL_BACKUPID, 0) gives WHERE (BackupID = @BackupID), and
            // createSql(SQL_BACKUPID, 2) gives AND (BackupID = @BackupID).
            if (0 < i_cnt)
            {
                return SQL_AND + i_sql;
            }
            else
            {
                return SQL_WHERE + i_sql;
            }
        }

        /// <summary>
        /// 文字列のエスケープ変換
        /// </summary>
        /// <param name="i_str"></param>
        /// <returns></returns>
        private string escConvert(string i_str)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());
            try
            {
                // Null passes through unchanged.
                if (null == i_str)
                {
                    return i_str;
                }
                // A character inside brackets matches literally in LIKE. [ is replaced first,
                // because doing it last would turn the [%] and [_] just added into [[]%] and
                // [[]_]. Example: 50%_a[ becomes 50[%][_]a[[].
                return i_str.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
            }
            catch (SrvcException)
            {
                // 本クラス内で生成したSrvcExceptionの場合は、再スローする。
                throw;
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, 
                    ApiCode.Backup.escConvert, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// IPv6アドレス検索条件のSql文の取得
        /// </summary>
        /// <param name="ipv6adresses"></param>
        /// <returns></returns>
        private string createFilterIPv6Address(List<string> ipv6adresses)
        {
            StringBuilder sb = new StringBuilder();
            // Terms are numbered i + 1 to pair with @Ipv6Address1, @Ipv6Address2 and so on.
            // Example: three candidates give ( Ipv6Address LIKE @Ipv6Address1 OR Ipv6Address LIKE
            // @Ipv6Address2 OR Ipv6Address LIKE @Ipv6Address3 ).
            for(int i=0;i<ipv6adresses.Count;i++)
            {
                if (0 == i)
                {
                    sb.Append("( ");
                    sb.Append(string.Format(SQL_IPV6ADDRESS, i + 1));
                }
                else
                {
                    sb.Append(SQL_OR);
                    sb.Append(string.Format(SQL_IPV6ADDRESS, i + 1));
                }
            }
            // An empty list yields an empty string without parentheses.
            if (0 != sb.Length)
            {
                sb.Append(" )");
            }
            
            return sb.ToString();
        }

        /// <summary>
        /// Builds a name not yet in DamBackupInfo from the device name and the current time. The
        /// device name is cut to 32 characters (50 minus the hyphen minus the 17-character
        /// timestamp), then up to five candidates are tried 30 ms apart. Example: a 40-character
        /// device name keeps its first 32 characters and gives a 50-character name.
        /// </summary>
        private string createBackupName(string i_devName)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEnter, SrvcTrace.TraceInString());
            string l_name = null;

            try
            {
                // 最大文字数より
                int l_length = MAX_BACKUPNAME - HYPHEN.Length - FORMAT_BACKUPNAME_DATETIME.Length;

                // A null device name throws here and is reported as SrvcGeneralException by the
                // handler below.
                string l_subname = (i_devName.Length > l_length) ?  i_devName.Substring(0, l_length) : i_devName;
                
                for (int i = 0; i < MAX_LOOPCOUNT_CREATEBACKUPNAME; i++)
                {
                    // The timestamp includes milliseconds, so the 30 ms pause between attempts
                    // makes each retry produce a different candidate.
                    string l_tmpName = l_subname + HYPHEN + System.DateTime.Now.ToString(FORMAT_BACKUPNAME_DATETIME);

                    // Uniqueness is checked by a separate query through SqlHelper by connection
                    // name, not through the caller's transaction.
                    if (checkBackupName(l_tmpName))
                    {
                        l_name = l_tmpName;
                        break;
                    }

                    System.Threading.Thread.Sleep(SLEEPTIME_CREATEBACKUPNAME);
                }
                     
                if (null == l_name)
                {
                    throw new SrvcCreateNameException(ModuleErrId.SqlServerDal, ApiCode.Backup.createBackupName,
                        ERR_GENERAL);
                }
            }
            catch (SrvcException)
            {
                // 本クラス内で生成したSrvcExceptionの場合は、再スローする。
                throw;
            }
            catch (Exception ex)
            {
                // その他一般のエラーの場合はSrvcGeneralExceptionをスロー
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Emergency, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal,
                    ApiCode.Backup.createBackupName, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodLeave, SrvcTrace.TraceOutString());
            }

            return l_name;
        }

        /// <summary>
        /// $省略表記をネスト解除
        /// </summary>
        /// <param name="i_str"></param>
        /// <returns></returns>
        private List<string> expandIPv6Address(string i_strIPv6)
        {
            List<string> l_leaveIPv6AddList = new List<string>();

            // Text without a colon has no groups to split and becomes the only candidate.
            if (!i_strIPv6.Contains(":"))
            {
                l_leaveIPv6AddList.Add(i_strIPv6);
                return l_leaveIPv6AddList;
            }

            // Text with more than one :: run is not expanded and becomes the only candidate, since
            // a well-formed address has at most one ::.
            if (-1 != i_strIPv6.IndexOf("::") && i_strIPv6.IndexOf("::") != i_strIPv6.LastIndexOf("::"))
            {
                l_leaveIPv6AddList.Add(i_strIPv6);
                return l_leaveIPv6AddList;
            }

            string[] str = { ":" };
            // Splitting on single colons keeps empty parts, so :: shows up as an empty group.
            // Example: ::1 splits into an empty string, another empty string and 1.
            string[] seperatedParameterList = i_strIPv6.Split(str, StringSplitOptions.None);
            string leaveIPv6String = string.Empty;
            int lineNo = seperatedParameterList.GetLength(0);

            // The first group is copied without padding, middle groups are padded to four digits
            // by getIpv6Param, and the last group yields several variants from getIpv6ParamEnd.
            // Example: ab:1:2 gives ab:0001:0002, ab:0001:002, ab:0001:02 and ab:0001:2.
            for (int idx = 0; idx < lineNo; idx++)
            {
                if (idx == lineNo-1)
                {
                    List<string> listIpv6P1 = getIpv6ParamEnd(seperatedParameterList[idx]);

                    for (int idx2 = 0; idx2 < listIpv6P1.Count; idx2++)
                    {
                        l_leaveIPv6AddList.Add(leaveIPv6String + listIpv6P1[idx2]);
                    }
                }
                else if (0 == idx)
                {
                    leaveIPv6String = seperatedParameterList[idx] + ":";
                }
                else
                {
                    leaveIPv6String = getIpv6Param(leaveIPv6String, seperatedParameterList[idx]);
                }
            }

            // With a :: gap, every candidate is expanded further by filling the gap with 0000
            // groups, keeping one variant for each gap width up to eight groups.
            if (i_strIPv6.Contains("::"))
            {
                l_leaveIPv6AddList = getIpv6Param(l_leaveIPv6AddList);
            }

            return l_leaveIPv6AddList;
        }
        
        /// <summary>
        /// IPｖ6アドレスのネスト部含む4つ毎のハイフンを展開
        /// </summary>
        /// <param name="i_strIpv6"></param>
        /// <returns></returns>
        private List<string> getIpv6Param(List<string> i_strList)
        {
            List<string> l_ipv6ParmList = new List<string>();

            for (int idx = 0; idx < i_strList.Count; idx++)
            {
                // Handles three placements of ::. At the start, :: becomes 0000: and more 0000:
                // groups are prepended; at the end, it becomes :0000 and :0000 groups are
                // appended; in the middle, it becomes :0000: and :0000 is inserted at the gap.
                // Every intermediate string is kept.
                if (0 == i_strList[idx].IndexOf("::"))
                {
                    string expandIPv6Parm = i_strList[idx].Replace("::", "0000:");
                    l_ipv6ParmList.Add(expandIPv6Parm);
                    // getSeparatorCount counts groups, not colons, so the loop stops once eight
                    // groups exist. Example: 0000:0001 has 2 groups, so six more variants follow,
                    // the last with eight groups.
                    for (int separatorCount = getSeparatorCount(expandIPv6Parm); separatorCount < 8; separatorCount++)
                    {
                        expandIPv6Parm = "0000:" + expandIPv6Parm;
                        l_ipv6ParmList.Add(expandIPv6Parm);
                    }
                }
                else if ((i_strList[idx].Length - i_strList[idx].LastIndexOf("::")) == 2)
                {
                    string expandIPv6Parm = i_strList[idx].Replace("::", ":0000");
                    l_ipv6ParmList.Add(expandIPv6Parm);
                    for (int separatorCount = getSeparatorCount(expandIPv6Parm); separatorCount < 8; separatorCount++)
                    {
                        expandIPv6Parm += ":0000";
                        l_ipv6ParmList.Add(expandIPv6Parm);
                    }
                }
                else
                {
                    // The position where :: began is kept so that each pass inserts :0000 at the
                    // same spot. Example: a::b becomes a:0000:b, then a:0000:0000:b, and so on up
                    // to eight groups.
                    int intFrontColonColonCount = i_strList[idx].IndexOf("::");
                    string expandIPv6Parm = i_strList[idx].Replace("::", ":0000:");
                    l_ipv6ParmList.Add(expandIPv6Parm);
                    for (int separatorCount = getSeparatorCount(expandIPv6Parm); separatorCount < 8; separatorCount++)
                    {
                        expandIPv6Parm = expandIPv6Parm.Insert(intFrontColonColonCount, ":0000");
                        l_ipv6ParmList.Add(expandIPv6Parm);
                    }
                }

            }
            return l_ipv6ParmList;
        }

        /// <summary>
        /// IPｖ6アドレスのネスト部
        /// </summary>
        /// <param name="i_strIpv6"></param>
        /// <returns></returns>
        private string getIpv6Param(string i_param1,string i_param2)
        {
            // Appends the group padded to four digits plus a colon; an empty group adds only the
            // colon, which is how :: survives. Example: ab: with 1 gives ab:0001:, and : with an
            // empty group gives ::.
            string param = i_param1;

            if (!string.IsNullOrEmpty(i_param2))
            {
                param += i_param2.PadLeft(4, '0');
            }

            param += ":";

            return param;
        }

        /// <summary>
        /// IPｖ6アドレスのネスト部
        /// </summary>
        /// <param name="i_strIpv6"></param>
        /// <returns></returns>
        private List<string> getIpv6ParamEnd(string i_param1)
        {
            List<string> listParam = new List<string>();

            // Returns the group padded to four digits followed by each shorter padding down to its
            // typed length. Example: 1 gives 0001, 001, 01 and 1, while 1234 or a longer group
            // gives only itself. An empty group gives one empty string.
            if (!string.IsNullOrEmpty(i_param1))
            {
                string param = i_param1.PadLeft(4, '0');
                listParam.Add(param);

                int cnt = 1;
                for (int groupLength = i_param1.Length; groupLength < 4; groupLength++)
                {
                    param = i_param1.PadLeft(4 - cnt, '0');

                    listParam.Add(param);
                    cnt++;
                }
            }
            else
            {
                listParam.Add(string.Empty);
            }

            return listParam;
        }
        
        /// <summary>
        /// IPｖ6アドレスのネスト部含むハイフンの数取得
        /// </summary>
        /// <param name="i_str"></param>
        /// <returns></returns>
        private int getSeparatorCount(string i_str)
        {
            string[] nestsearch = { ":" };
            // Counts the parts from splitting on colons, one more than the number of colons.
            // Example: 0000:0001 gives 2.
            return i_str.Split(nestsearch, StringSplitOptions.None).GetLength(0);
        }

        /// <summary>
        /// エラー時のアーカイブ登録削除処理
        /// </summary>
        /// <param name="i_configArchiveName"></param>
        /// <param name="i_prefArchiveName"></param>
        /// <param name="i_leaArchiveList"></param>
        private void removeArchiveData(string i_configArchiveName, string i_prefArchiveName, List<string> i_leaArchiveList)
        {
            // getPluginId runs before the guarded blocks, so an exception from it reaches the
            // caller.
            int pluginId = Common.Tool.getPluginId();
            Archive.Archive l_archive = Archive.Archive.Instance;
            // Each archive group has its own try with an empty catch, so a failed configuration
            // removal still lets the preference and LEA removals run; within the LEA group, one
            // failure stops the remaining names.
            try
            {
                if (!string.IsNullOrEmpty(i_configArchiveName))
                {
                    l_archive.Remove(i_configArchiveName, DeviceApplicationManagement.Common.Definition.Archive.ARCHIVE_GROUPTYPE_CONFIGFILE, pluginId);
                }
            }
            catch
            {
            }

            try
            {
                if (!string.IsNullOrEmpty(i_prefArchiveName))
                {
                    l_archive.Remove(i_prefArchiveName, DeviceApplicationManagement.Common.Definition.Archive.ARCHIVE_GROUPTYPE_PREFFILE, pluginId);
                }
            }
            catch
            {
            }

            try
            {
                // A null list throws inside this try and is swallowed like a failed removal.
                foreach (string leaArchiveName in i_leaArchiveList)
                {
                    l_archive.Remove(leaArchiveName, DeviceApplicationManagement.Common.Definition.Archive.ARCHIVE_GROUPTYPE_LEAFILE, pluginId);
                }
            }
            catch
            { 
            }
        }

        /// <summary>
        /// バックアップ情報削除
        /// </summary>
        /// <param name="i_backupId"></param>
        private void removeBackupData(SqlTransaction i_tran, long i_backupId)
        {
            // Archive names are read before the DELETE, because the configuration and preference
            // names live in the row being deleted; both reads use the caller's transaction.
            List<string> listArchiveName = new List<string>();   
            SqlParameter[] paramTable = new SqlParameter[] { 
                new SqlParameter(PRM_PFX + COL_BACKUPID, SqlDbType.BigInt)
            };
                // One @BackupID parameter array serves both SELECT statements and the DELETE.
                paramTable[0].Value = i_backupId;

            // アーカイブファイル名取得
            using (SqlDataReader rdrLEAArc = SqlHelper.ExecuteReader(i_tran,
                                                       CommandType.Text,
                                                       SQL_SELECT_BACKUPLEAARCHIVENAME,
                                                       paramTable))
            {
                // Collects the export archive name of each DamLEAInfo row of this backup, skipping
                // NULL names.
                while (rdrLEAArc.Read())
                {
                    if (!rdrLEAArc.IsDBNull(rdrLEAArc.GetOrdinal(COL_ARCHIVENAME)))
                    {
                        listArchiveName.Add(rdrLEAArc.GetString(rdrLEAArc.GetOrdinal(COL_ARCHIVENAME)));
                    }
                }
            }

            string configArchiveName = null;
            string prefArchiveName = null;

            using (SqlDataReader rdr = SqlHelper.ExecuteReader(i_tran,
                                                                       CommandType.Text,
                                                                       SQL_SELECT_BACKUPARCHIVENAME,
                                                                       paramTable))
            {
                if (rdr.Read())
                {
                    if (!rdr.IsDBNull(rdr.GetOrdinal(COL_CONFARCHIVENAME)))
                    {
                        configArchiveName = rdr.GetString(rdr.GetOrdinal(COL_CONFARCHIVENAME));
                    }

                    if (!rdr.IsDBNull(rdr.GetOrdinal(COL_PREFARCHIVENAME)))
                    {
                        prefArchiveName = rdr.GetString(rdr.GetOrdinal(COL_PREFARCHIVENAME));
                    }
                }
            }

            // Deletes the DamBackupInfo row by ID; no statement here targets DamLEAInfo, DamLEA or
            // DamLEARDLAppLink directly.
            Utility.ExecuteNonQuery(i_tran,
                                CommandType.Text,
                                SQL_DELETE_BACKUP,
                                paramTable);

            // Archive documents are removed after the DELETE statement has run; removeArchiveData
            // swallows any Remove failure.
            removeArchiveData(configArchiveName, prefArchiveName, listArchiveName);
        }

        /// <summary>Backup情報格納用</summary>
        internal class backupData
        {
            /// <summary>
            /// Null when the backup has no configuration archive name or the store returned no
            /// document.
            /// </summary>
            internal byte[] configurationData = null;
            internal byte[] preferenceData = null;

            /// <summary>
            /// Starts as an empty list; getBackupData replaces it with the list it built, which may
            /// also be empty.
            /// </summary>
            internal List<LEAInfo> LEAData = new List<LEAInfo>();
        }

        /// <summary>Backup情報+ファイル名格納用</summary>
        internal class backupArchiveData
        {
            /// <summary>
            /// Null when the configuration payload was absent, so no document was written and
            /// AddBackup has nothing to remove for it.
            /// </summary>
            internal string confArchiveName = null;
            internal string prefArchiveName = null;
            /// <summary>
            /// Stays 0 until addBackupInfo reads the new identity; callers write payloads only when
            /// it is above 0.
            /// </summary>
            internal long backupId = 0;
        }
    }
}
