/*
 * Stores and loads device-management tasks in SQL Server. Each task is a DamTask row plus
 * notification addresses, with child rows whose tables depend on the task's TaskType. Add, Set and
 * Remove each open one connection and one transaction, run setTask and/or removeTask inside it,
 * commit, and roll back on any exception. Set deletes the task and then inserts it again, so its
 * stored rows are replaced as a whole. Enum turns the ID list into numbered @TaskIDn placeholders
 * and reads DamTask first to learn which task types are present. It then runs only the child
 * queries those types need and attaches the results to each task by TaskID.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.Text;
using Selnevel.ManagementConsole.DbUtility;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>タスク情報メソッドの実装を提供するクラスです。</summary>
    public class Task : DataAccess.IDAL.ITask
    {
        #region 定数

        // DBアクセス用
        private static readonly int LENGTH_LANGUAGE = 10;
        private static readonly int LENGTH_MAILADDRESS = 256;

        // テーブル名
        private const string TBL_TASK = "DamTask";                                          //タスク情報テーブル
        /// <summary>
        /// Child table names. The SQL constants below write these names out literally and do not
        /// use these fields, so renaming a table means editing the SQL text itself.
        /// </summary>
        private const string TBL_ADR = "DamTask_NotificationAddress";                       //通知先メールアドレス情報テーブル
        private const string TBL_INST = "DamTask_Install";                                  //インストール情報テーブル
        private const string TBL_NATIVE = "DamTask_NativeOption";                           //ネイティブ連携情報テーブル
        private const string TBL_START = "DamTask_Start";                                   //起動情報テーブル
        private const string TBL_TSKAPP = "DamTask_TargetApplication";                      //適用対象端末上アプリケーション情報テーブル
        private const string TBL_TGDEV = "DamTask_TargetDevice";                            //適用対象端末情報テーブル
        private const string TBL_TGGRP = "DamTask_TargetGroup";                             //適用対象グループ情報テーブル
        private const string TBL_TSKAPPID = "DamTask_TargetApplicationID";                  //適用対象機器アプリケーションID情報テーブル

        // SQL SELECT文
        private const string SELECT_TASK
            = "SELECT DamTask.TaskID, DamTask.Type, DamTask.UserID, DamTask.NotificationFlg, DamTask.Language, DamTask_NotificationAddress.MailAddress " +
              "FROM DamTask LEFT OUTER JOIN DamTask_NotificationAddress ON DamTask.TaskID = DamTask_NotificationAddress.TaskID " +
              "WHERE DamTask.TaskID IN ( {0} ) " +
              "ORDER BY DamTask.TaskID";
        private const string SELECT_INSTALL = "SELECT TaskID, StartOnInstall FROM DamTask_Install WHERE TaskID IN ( {0} )";
        /// <summary>
        /// TaskTargetDeviceID is the identity key of a device row. The three licence queries that
        /// follow look up their rows by this key, not by TaskID.
        /// </summary>
        private const string SELECT_DEVICE = "SELECT TaskTargetDeviceID, TaskID, DeviceID, ParentGroupID, CmcID " +
                                             "FROM DamTask_TargetDevice WHERE TaskID IN ( {0} )";
        private const string SELECT_GROUP = "SELECT TaskID, GroupID, ParentGroupID " +
                                            "FROM DamTask_TargetGroup WHERE TaskID IN ( {0} )";
        private const string SELECT_APPWITHLIC = "SELECT TaskTargetDeviceID, AppUniqueID, LicenseUniqueID, LicenseSelectFlag " +
                                                 "FROM DamTask_TargetApplicationWithLicense WHERE TaskTargetDeviceID = @TaskTargetDeviceID";
        private const string SELECT_NATIVE = "SELECT TaskTargetDeviceID, NativeAppUniqueID, LicenseUniqueID, LicenseSelectFlag " +
                                             "FROM DamTask_TargetNativeOptionLicense WHERE TaskTargetDeviceID = @TaskTargetDeviceID";
        private const string SELECT_NATIVEPACKAGE = "SELECT TaskTargetDeviceID, PackageName, PackageUniqueID, LicenseSelectFlag " +
                                                    "FROM DamTask_TargetNativeOptionLicensePackage WHERE TaskTargetDeviceID = @TaskTargetDeviceID";
        private const string SELECT_APP = "SELECT TaskID, AppUniqueID FROM DamTask_TargetApplication WHERE TaskID IN ( {0} )";
        /// <summary>
        /// Read only for RetrieveBackup and DeleteSetting tasks. convToTargetSelectVal uses the
        /// first row whose TaskID matches, so later rows for the same task are not seen.
        /// </summary>
        private const string SELECT_APPSELECTTYPE
            = "SELECT TaskID, TargetType, TargetAllApplication, CheckVersion FROM DamTask_TargetAppSelectType " +
              " WHERE (TaskID IN ({0})) ";
        /// <summary>
        /// Read only for DistributeSetting tasks. convToDisSettingVal also takes the first row per
        /// task.
        /// </summary>
        private const string SELECT_TARGETBACKUPDATA
            = "SELECT TaskID, TargetType, DistributeType, BackupID, CheckVersion, TargetAllApplication " +
              "FROM DamTask_TargetBackupData WHERE (TaskID IN ({0})) ";
        /// <summary>
        /// DistType holds BackupType bits. getTargetAppIDList tests each bit separately to place
        /// the ApplicationID in the configuration list, the preference list, or both.
        /// </summary>
        private const string SELECT_APPID = "SELECT TaskID, ApplicationID, DistType FROM DamTask_TargetApplicationID WHERE TaskID IN ( {0} )";

        // SQL DELETE文
        private const string DELETE_TASK = "DELETE FROM DamTask WHERE TaskID IN ({0}) ";

        // SQL IDENT文
        private const string GET_IDENT = "SELECT CAST(SCOPE_IDENTITY() AS BIGINT) AS IDENT";

        // SQL INSERT文
        private const string INSERT_TASK
            = "INSERT INTO DamTask ( TaskID,Type,UserID,NotificationFlg,Language) VALUES ( @TaskID,@Type,@UserID,@NotificationFlg,@Language)";
        /// <summary>
        /// Executed once per address with a reused parameter array, so a task with three addresses
        /// gets three rows.
        /// </summary>
        private const string INSERT_ADR = "INSERT INTO DamTask_NotificationAddress ( TaskID,MailAddress) VALUES ( @TaskID,@MailAddress)";
        private const string INSERT_INSTALL = "INSERT INTO DamTask_Install ( TaskID,StartOnInstall) VALUES ( @TaskID,@StartOnInstall)";
        private const string INSERT_STRAT = "INSERT INTO DamTask_Start ( TaskID,RebootFlag) VALUES ( @TaskID,@RebootFlag)";
        private const string INSERT_APP = "INSERT INTO DamTask_TargetApplication ( TaskID,AppUniqueID) VALUES ( @TaskID,@AppUniqueID)";
        private const string INSERT_DEVICE = "INSERT INTO DamTask_TargetDevice ( TaskID,DeviceID,ParentGroupID,CmcID) VALUES ( @TaskID,@DeviceID,@ParentGroupID,@CmcID); SELECT @id = CAST(SCOPE_IDENTITY() AS BIGINT)";
        private const string INSERT_GROUP = "INSERT INTO DamTask_TargetGroup ( TaskID,GroupID,ParentGroupID) VALUES ( @TaskID,@GroupID,@ParentGroupID)";
        private const string INSERT_APPID = "INSERT INTO DamTask_TargetApplicationID ( TaskID,ApplicationID,DistType) VALUES ( @TaskID,@ApplicationID,@DistType)";
        /// <summary>
        /// The three licence inserts are keyed by TaskTargetDeviceID, not TaskID. They must run
        /// after setDevice has produced that identity value for the device.
        /// </summary>
        private const string INSERT_APPWITHLIC
            = "INSERT INTO DamTask_TargetApplicationWithLicense ( TaskTargetDeviceID, " +
              " AppUniqueID, LicenseUniqueID, LicenseSelectFlag ) " +
              "VALUES ( @TaskTargetDeviceID, @AppUniqueID, @LicenseUniqueID, @LicenseSelectFlag )";
        private const string INSERT_NATIVE = "INSERT INTO DamTask_TargetNativeOptionLicense ( TaskTargetDeviceID, NativeAppUniqueID, " +
                                             "LicenseUniqueID, LicenseSelectFlag ) " +
                                             "VALUES ( @TaskTargetDeviceID, @NativeAppUniqueID, @LicenseUniqueID, @LicenseSelectFlag )";
        private const string INSERT_NATIVEPACKAGE = "INSERT INTO DamTask_TargetNativeOptionLicensePackage ( TaskTargetDeviceID, " +
                                                    "PackageName, PackageUniqueID, LicenseSelectFlag ) " +
                                                    "VALUES ( @TaskTargetDeviceID, @PackageName, @PackageUniqueID, @LicenseSelectFlag )";
        private const string INSERT_TASK_APPSELECTTYPE 
            = "INSERT INTO DamTask_TargetAppSelectType (TaskID, TargetType, TargetAllApplication, CheckVersion) " +
            "VALUES (@TaskID, @TargetType, @TargetAllApplication, @CheckVersion) ";
        /// <summary>
        /// Written once per DistributeSetting task by setToTargetBackupData and read back by
        /// getTargetBackupData.
        /// </summary>
        private const string INSERT_TASK_TARGETBACKUPDATA
            = "INSERT INTO DamTask_TargetBackupData (TaskID, TargetType, DistributeType, BackupID, CheckVersion, TargetAllApplication) " +
            "VALUES (@TaskID, @TargetType, @DistributeType, @BackupID, @CheckVersion, @TargetAllApplication) ";

        // カラム名(テーブル列名)
        private const string COLNAME_TASKID = "TaskID";
        /// <summary>
        /// Each of these names must appear as a column in the SELECT that reads it.
        /// SqlDataReader.GetOrdinal throws IndexOutOfRangeException when the name is absent from
        /// the result.
        /// </summary>
        private const string COLNAME_TYPE = "Type";
        private const string COLNAME_USERID = "UserID";
        private const string COLNAME_NOTIFICATIONFLG = "NotificationFlg";
        private const string COLNAME_LANGUAGE = "Language";
        private const string COLNAME_MAILADDRESS = "MailAddress";
        private const string COLNAME_REBOOTFLAG = "RebootFlag";
        private const string COLNAME_STARTONINSTALL = "StartOnInstall";
        private const string COLNAME_NATIVEID = "NativeOptionID";
        private const string COLNAME_NATIVENAME = "NativeOptionName";
        private const string COLNAME_ISPACKAGE = "IsPackage";
        private const string COLNAME_APPUNIQUEID = "AppUniqueID";
        private const string COLNAME_LICENSEUNIQID = "LicenseUniqueID";

        //カラム名(DataTable用 メソッド内でのみ使用する)
        private const string COLNMTD_TASKID = "TaskID";
        private const string COLNMTD_DEVICEID = "DeviceID";
        private const string COLNMTD_PARENTGROUPID = "ParentGroupID";
        private const string COLNMTD_CMCID = "CmcID";
        private const string COLNAME_ID = "id";
        private const string COLNMTG_GROUPID = "GroupID";
        private const string COLNMTG_PARENTGROUPID = "ParentGroupID";
        /// <summary>
        /// Read in getTargetDevice to find the identity of each device row before its licence rows
        /// are queried.
        /// </summary>
        private const string COLNAME_TARGETDEVID = "TaskTargetDeviceID";
        private const string COLNAME_LICSELECTFLAG = "LicenseSelectFlag";
        private const string COLNAME_NATIVEAPPUNIQUEID = "NativeAppUniqueID";
        private const string COLNAME_PACKNAME = "PackageName";
        private const string COLNAME_PACKUNIQUEID = "PackageUniqueID";

        /// <summary>
        /// Column names that convToTargetSelect reads from DamTask_TargetAppSelectType.
        /// </summary>
        private const string COL_APPSELECTTYPE_TASKID = "TaskID";
        private const string COL_APPSELECTTYPE_TARGETTYPE = "TargetType";
        private const string COL_APPSELECTTYPE_TARGETALLAPPLICATION = "TargetAllApplication";
        private const string COL_APPSELECTTYPE_CHECKVERSION = "CheckVersion";

        /// <summary>
        /// Column names that convToDisSetting reads from DamTask_TargetBackupData.
        /// </summary>
        private const string COL_TARGETBACKUPDATA_TASKID = "TaskID";
        private const string COL_TARGETBACKUPDATA_TARGETTYPE = "TargetType";
        private const string COL_TARGETBACKUPDATA_DISTRIBUTETYPE = "DistributeType";
        private const string COL_TARGETBACKUPDATA_BACKUPID = "BackupID";
        private const string COL_TARGETBACKUPDATA_CHECKVERSION = "CheckVersion";
        private const string COL_TARGETBACKUPDATA_TARGETALLAPPLICATION = "TargetAllApplication";

        /// <summary>
        /// Column names that getTargetAppIDList reads from DamTask_TargetApplicationID.
        /// </summary>
        private const string COLNMTD_TARGETAPPLICATION_APPLICATIONID = "ApplicationID";
        private const string COLNMTD_TARGETAPPLICATION_DISTTYPE = "DistType";

        // SQL用特殊文字
        private const string IDENT = "IDENT"; //result名
        private const string UPDATE = "UPDATE";
        private const string WHERE = "WHERE";
        private const string SPACE = " ";
        /// <summary>
        /// Separator for placeholder lists. Both Enum and removeTask start every entry with a
        /// comma, then cut the first one off with Substring(COMMA.Length) before formatting the
        /// SQL.
        /// </summary>
        private const string COMMA = ",";
        private const string SET = "set";
        private const string PFX = "@";
        /// <summary>
        /// Largest number of IDs per DELETE in removeTask. SQL Server accepts at most 2100
        /// parameters per request, and 1500 stays below that. For example, 3200 IDs run as chunks
        /// of 1500, 1500 and 200.
        /// </summary>
        private const int SQLPARAM_LIMIT = 1500;

        // エラーメッセージ
        private const string ERR_GENERAL = "general error.";
        /// <summary>
        /// Message for SqlException cases wrapped in SrvcDataBaseException by the public methods.
        /// </summary>
        private const string ERR_MSG_DATABASE = "dataBase error.";
        /// <summary>
        /// Message used wherever a TaskType value has no matching branch, both on write (setTask)
        /// and on read (getTaskInfo, convToTaskInfo, Enum).
        /// </summary>
        private const string ERR_TASKTYPE = "tasktype error.";

        #endregion

        #region コンストラクタ
        /// <summary>
        /// Only writes a start trace. No connection is held by the instance; every public method
        /// opens and disposes its own.
        /// </summary>
        public Task()
        {
            // 開始ログ出力
            SrvcTrace.TraceStart(typeof(Task), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }
        #endregion

        #region インターフェース実装

        /// <summary>タスク情報・対象サーバ情報・対象機器情報を登録する。</summary>
        /// <param name="i_taskInfo">登録情報</param>
        /// <exception cref="SrvcDataBaseException">DBアクセスで発生した例外</exception>
        public void Add(DataAccess.Model.Task i_taskInfo)
        {
            // The matching exit trace is in the finally block, so it is written whether the call
            // succeeds or throws.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            try
            {
                // The using blocks dispose the transaction and then the connection, even when an
                // exception is rethrown from inside.
                using (var conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    using (var tran = conn.BeginTransaction())
                    {
                        try
                        {
                            // Every insert in setTask goes through tran, so the DamTask row and
                            // all its child rows commit together or not at all.
                            setTask(tran, i_taskInfo);

                            // Reached only if every insert succeeded. Nothing is visible to other
                            // connections before this point.
                            tran.Commit();
                        }
                        catch (Exception)
                        {
                            // Undoes every row setTask wrote before the failure, then rethrows the
                            // original exception so the outer handlers can classify it.
                            tran.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (SrvcException e)
            {
                // An exception that is already a SrvcException is logged and rethrown unchanged.
                // This clause comes before the general one so such exceptions are not wrapped a
                // second time.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw;
            }
            catch (SqlException e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                // Driver errors become SrvcDataBaseException tagged with ApiCode.Task.Add, with
                // the SqlException kept as the inner exception.
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.Task.Add, ERR_MSG_DATABASE, e);
            }
            catch (System.Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                // Anything else, for example the NullReferenceException thrown by setToAddress
                // when MailAddressList is null, becomes SrvcGeneralException.
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.Task.Add, ERR_GENERAL, e);
            }
            finally
            {
                // Runs after the catch clauses, so the exit trace follows the error trace when a
                // call fails.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>タスク情報・対象サーバ情報・対象機器情報を更新する。</summary>
        /// <param name="i_taskInfo">更新情報</param>
        /// <exception cref="SrvcDataBaseException">DBアクセスで発生した例外</exception>
        public void Set(DataAccess.Model.Task i_taskInfo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            try
            {
                using (var conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    using (var tran = conn.BeginTransaction())
                    {
                        try
                        {
                            List<int> taskIDs = new List<int>();
                            // removeTask expects a list, so the single TaskID is wrapped in a
                            // one-element list.
                            taskIDs.Add(i_taskInfo.TaskID);

                            // The delete and the insert share tran. If setTask fails after the
                            // delete, the rollback restores the old task, so the caller never sees
                            // it half-replaced.
                            removeTask(tran, taskIDs);

                            // Inserts the task from i_taskInfo exactly as Add would, using the
                            // same TaskID that was just deleted.
                            setTask(tran, i_taskInfo);

                            // The delete and the insert become visible together at commit.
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
            catch (SrvcException e)
            {
                // Same classification as in Add; errors are tagged with ApiCode.Task.Set instead.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw;
            }
            catch (SqlException e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                // Errors from either the delete or the insert step end up here as
                // SrvcDataBaseException.
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.Task.Set, ERR_MSG_DATABASE, e);
            }
            catch (System.Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.Task.Set, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>タスク情報・対象サーバ情報・対象機器情報を一覧で取得する。</summary>
        /// <param name="i_taskIDs">タスクID</param>
        /// <returns>取得情報</returns>
        /// <exception cref="SrvcDataBaseException">DBアクセスで発生した例外</exception>
        public List<DataAccess.Model.Task> Enum(List<int> i_taskIDs)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // Returned after the try block. On any exception the method throws instead, so a
            // caller never receives a partial list.
            var ret = new List<DataAccess.Model.Task>();

            try
            {
                // Each child list stays null unless getTaskInfo flagged a task type that needs it.
                // The switch below only calls converters whose lists those same flags loaded.
                List<wkInstall> lstInstall = null;
                List<wkAppli> lstTgApp = null;
                List<wkDevice> lstTgDev = null;
                List<wkGroup> lstGroup = null;
                List<wkTargetSelect> lstSelect = null;
                List<wkDisSetting> lstBackupData = null;
                List<wkAppID> lstTaskAppID = null;

                string sParmLine = null;
                SqlParameter[] sqlParms = null;
                StringBuilder strPrm = new StringBuilder();
                var colSqlParam = new List<SqlParameter>();
                int i = 0;
                // Builds the IN list. For IDs [5, 9] it yields ",@TaskID1,@TaskID2" with
                // parameters @TaskID1=5 and @TaskID2=9. Each int is widened to long first, so
                // ADO.NET infers BigInt for every parameter.
                foreach (var x in i_taskIDs)
                {
                    long lTaskID = x;
                    i++;
                    strPrm.Append(COMMA + "@TaskID" + i.ToString());
                    colSqlParam.Add(new SqlParameter("@TaskID" + i.ToString(), lTaskID));
                }
                sqlParms = colSqlParam.ToArray();
                // Drops the leading comma. With an empty ID list the string is empty, Substring(1)
                // throws ArgumentOutOfRangeException, and the caller receives
                // SrvcGeneralException.
                sParmLine = strPrm.ToString().Substring(COMMA.Length);
                // ToArray already copied the parameters into sqlParms. Clearing the list leaves
                // that array intact, and the same array is passed to every query below.
                colSqlParam.Clear();

                GetData getInfo = new GetData();
                // getTaskInfo fills the flags in getInfo as it meets each task type, so it must
                // run before any of the child queries that read those flags.
                List<DataAccess.Model.Task> lstTask = this.getTaskInfo(sParmLine, sqlParms, getInfo);
                if (getInfo.install)
                {
                    lstInstall = this.getInstall(sParmLine, sqlParms);
                }
                // This branch and the next both assign lstTgDev. If one batch holds both a
                // StartApp task and an InstallApp task, the second call wins, and every device
                // entry becomes a TargetDistributeInfo. convToDistributeInfoList needs that type
                // for its cast, so the targetInfo call has to stay after this one.
                if (getInfo.targetDevice)
                {
                    lstTgDev = this.getTargetDevice(sParmLine, sqlParms, false);
                }
                if (getInfo.targetInfo)
                {
                    // Loads device rows together with their application, native-option and package
                    // licence lists. This adds three extra queries for every device row.
                    lstTgDev = this.getTargetDevice(sParmLine, sqlParms, true);
                }
                if (getInfo.targetGroup)
                {
                    lstGroup = this.getTargetGroup(sParmLine, sqlParms);
                }
                if (getInfo.appli)
                {
                    lstTgApp = this.getApplications(sParmLine, sqlParms);
                }
                if (getInfo.targetBackupData)
                {
                    lstBackupData = this.getTargetBackupData(sParmLine, sqlParms);
                }
                if (getInfo.TargetType)
                {
                    lstSelect = this.getTargetAppSelectType(sParmLine, sqlParms);
                }
                if (getInfo.distAppID)
                {
                    lstTaskAppID = this.getTargetAppIDList(sParmLine, sqlParms);
                }

                // lstTask keeps the ORDER BY TaskID order of the DamTask query. Results therefore
                // come back sorted by TaskID rather than in i_taskIDs order, and IDs with no
                // DamTask row are simply absent.
                foreach (var rec in lstTask)
                {
                    int taskid = rec.TaskID;
                    TaskType tasktype = rec.Type;

                    // convToTaskInfo already created rec as the subclass that matches its Type.
                    // Each cast below therefore matches the object's runtime type.
                    switch (tasktype)
                    {
                        case TaskType.GetAppInfo:
                            ret.Add(rec);
                            break;
                        case TaskType.InstallApp:
                            DataAccess.Model.InstallTask installTask = (DataAccess.Model.InstallTask)rec;
                            // StartOnInstall comes from the first DamTask_Install row with this
                            // TaskID. With no such row the task keeps the value it had after
                            // construction.
                            this.convToInstallVal(ref installTask, lstInstall);
                            // Builds a new list that holds this task's device entries cast to
                            // TargetDistributeInfo, including their licence lists.
                            installTask.TargetList = this.convToDistributeInfoList(taskid, lstTgDev);
                            ret.Add(installTask);
                            break;
                        case TaskType.UninstallApp:
                            DataAccess.Model.UninstallTask uninsta = (DataAccess.Model.UninstallTask)rec;
                            // These lookups return the list stored in the grouped work entry for
                            // this task, or a new empty list when the task has no rows of that
                            // kind.
                            uninsta.ApplicationIdList = this.convToAppList(taskid, lstTgApp);
                            uninsta.DeviceList = this.convToDeviceList(taskid, lstTgDev);
                            uninsta.GroupList = this.convToGroupList(taskid, lstGroup);
                            ret.Add(uninsta);
                            break;
                        case TaskType.UpdateLicense:
                            DataAccess.Model.UpdateLicenseTask upd = (DataAccess.Model.UpdateLicenseTask)rec;
                            // UpdateLicense tasks read only the application licence rows per
                            // device. The native-option lists come back empty because none are
                            // stored for this type.
                            upd.TargetList = convToDistributeInfoList(taskid, lstTgDev);
                            ret.Add(upd);
                            break;
                        case TaskType.StartApp:
                            DataAccess.Model.StartTask st = (DataAccess.Model.StartTask)rec;
                            st.ApplicationIdList = convToAppList(taskid, lstTgApp);
                            st.DeviceList = convToDeviceList(taskid, lstTgDev);
                            st.GroupList = convToGroupList(taskid, lstGroup);
                            ret.Add(st);
                            break;
                        case TaskType.StopApp:
                            DataAccess.Model.StopTask sp = (DataAccess.Model.StopTask)rec;
                            sp.ApplicationIdList = this.convToAppList(taskid, lstTgApp);
                            sp.DeviceList = this.convToDeviceList(taskid, lstTgDev);
                            sp.GroupList = this.convToGroupList(taskid, lstGroup);
                            ret.Add(sp);
                            break;
                        case TaskType.RetrieveBackup:
                            DataAccess.Model.BackupTask backup = (DataAccess.Model.BackupTask)rec;
                            // Copies TargetType, TargetAllApplication and CheckVersion from the
                            // DamTask_TargetAppSelectType row for this task.
                            this.convToTargetSelectVal(lstSelect, ref backup);
                            backup.DeviceList = convToDeviceList(taskid, lstTgDev);
                            backup.GroupList = convToGroupList(taskid, lstGroup);
                            backup.AppUniqueIDList = convToAppList(taskid, lstTgApp);
                            ret.Add(backup);
                            break;
                        case TaskType.DistributeSetting:
                            DataAccess.Model.DistributeSettingDataTask distsetting = (DataAccess.Model.DistributeSettingDataTask)rec;
                            // Copies TargetType, DistributeType, BackupID, CheckVersion and
                            // TargetAllApplication from the DamTask_TargetBackupData row for this
                            // task.
                            this.convToDisSettingVal(lstBackupData, ref distsetting);
                            distsetting.DeviceList = convToDeviceList(taskid, lstTgDev);
                            distsetting.GroupList = convToGroupList(taskid, lstGroup);
                            List<string> confAppIDList = null;
                            List<string> prefAppIDList = null;
                            // Both lists come back through out parameters. An application whose
                            // stored DistType has both bits set appears in both lists.
                            this.convToAppIDList(taskid, lstTaskAppID, out confAppIDList, out prefAppIDList);
                            distsetting.ConfAppIDList = confAppIDList;
                            distsetting.PrefAppIDList = prefAppIDList;
                            ret.Add(distsetting);
                            break;
                        case TaskType.DeleteSetting:
                            DataAccess.Model.DeleteSettingDataTask deletesetting = (DataAccess.Model.DeleteSettingDataTask)rec;
                            // This overload copies TargetType and TargetAllApplication only.
                            // CheckVersion is not read back for DeleteSetting tasks.
                            this.convToTargetSelectVal(lstSelect, ref deletesetting);
                            deletesetting.DeviceList = convToDeviceList(taskid, lstTgDev);
                            deletesetting.GroupList = convToGroupList(taskid, lstGroup);
                            deletesetting.AppUniqueIDList = convToAppList(taskid, lstTgApp);
                            ret.Add(deletesetting);
                            break;
                        default:
                            // Any other Type ends the whole call with ERR_TASKTYPE. Tasks
                            // converted earlier in the loop are discarded along with it.
                            throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.Task.Enum, ERR_TASKTYPE);
                    }
                }
            }
            catch (SrvcException e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw;
            }
            catch (SqlException e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                // SqlExceptions from any of the child queries are tagged with ApiCode.Task.Enum,
                // whichever query raised them.
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.Task.Enum, ERR_MSG_DATABASE, e);
            }
            catch (System.Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.Task.Enum, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            }

            // Only reached when the try block completed without an exception.
            return ret;
        }

        /// <summary>タスク情報・対象サーバ情報・対象機器情報を削除する。</summary>
        /// <param name="i_taskIDs">削除タスクID</param>
        /// <exception cref="SrvcDataBaseException">DBアクセスで発生した例外</exception>
        public void Remove(List<int> i_taskIDs)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            try
            {
                using (var conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    using (var tran = conn.BeginTransaction())
                    {
                        try
                        {
                            // removeTask splits the IDs into DELETE statements of at most 1500 IDs
                            // each, all inside this one transaction, so either every chunk commits
                            // or none does.
                            removeTask(tran, i_taskIDs);

                            tran.Commit();
                        }
                        catch (Exception)
                        {
                            // A failure in a later chunk also undoes the chunks already deleted.
                            tran.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (SqlException e)
            {
                // This method has no SrvcException clause. Any SrvcException raised below
                // therefore falls through to the general clause and is wrapped in
                // SrvcGeneralException.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.Task.Remove, ERR_MSG_DATABASE, e);
            }
            catch (System.Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                // Also reached for an empty ID list only if something below throws. With no IDs,
                // removeTask executes nothing and the commit succeeds.
                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.Task.Remove, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region ローカル関数

        #region insert

        /// <summary>タスク情報と、タスク種別ごとの付随情報を登録する。</summary>
        /// <param name="i_tran">トランザクション情報</param>
        /// <param name="i_task">タスク情報</param>
        private void setTask(SqlTransaction i_tran, DataAccess.Model.Task i_task)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // The same TaskID is written into every child row that refers to the task. Device
            // licence rows use TaskTargetDeviceID instead.
            int taskID = i_task.TaskID;

            // タスク情報を登録
            this.setToTask(i_tran, i_task);
            // 通知先メールアドレス情報を登録
            this.setToAddress(i_tran, i_task.MailAddressList, taskID);

            // The DamTask row and addresses are written before this switch. Each type then writes
            // only its own child tables. For example, an InstallApp task adds a DamTask_Install
            // row, one device row per target and three licence tables per device. A StartApp task
            // adds device, group and application rows.
            switch (i_task.Type)
            {
                case TaskType.InstallApp:
                    DataAccess.Model.InstallTask install = (DataAccess.Model.InstallTask)i_task;
                    this.setToInstall(i_tran, install);
                    this.setToTargetInfo(i_tran, install.TargetList, taskID, TaskType.InstallApp);
                    break;
                case TaskType.UninstallApp:
                    DataAccess.Model.UninstallTask uninsta = (DataAccess.Model.UninstallTask)i_task;
                    this.setToTargetDevice(i_tran, uninsta.DeviceList, taskID);
                    this.setToTargetGroup(i_tran, uninsta.GroupList, taskID);
                    this.setToTaskApp(i_tran, uninsta.ApplicationIdList, taskID);
                    break;
                case TaskType.UpdateLicense:
                    DataAccess.Model.UpdateLicenseTask upd = (DataAccess.Model.UpdateLicenseTask)i_task;
                    this.setToTargetInfo(i_tran, upd.TargetList, taskID, TaskType.UpdateLicense);
                    break;
                case TaskType.StartApp:
                    DataAccess.Model.StartTask st = (DataAccess.Model.StartTask)i_task;
                    this.setToTargetDevice(i_tran, st.DeviceList, taskID);
                    this.setToTargetGroup(i_tran, st.GroupList, taskID);
                    this.setToTaskApp(i_tran, st.ApplicationIdList, taskID);
                    break;
                case TaskType.StopApp:
                    DataAccess.Model.StopTask sp = (DataAccess.Model.StopTask)i_task;
                    this.setToTargetDevice(i_tran, sp.DeviceList, taskID);
                    this.setToTargetGroup(i_tran, sp.GroupList, taskID);
                    this.setToTaskApp(i_tran, sp.ApplicationIdList, taskID);
                    break;
                case TaskType.RetrieveBackup:
                    DataAccess.Model.BackupTask backup = (DataAccess.Model.BackupTask)i_task;
                    this.setToTargetDevice(i_tran, backup.DeviceList, taskID);
                    this.setToTargetGroup(i_tran, backup.GroupList, taskID);
                    // RetrieveBackup and DeleteSetting write the same tables. They differ only in
                    // which setToTargetAppSelectType overload runs and whether CheckVersion is
                    // taken from the task.
                    this.setToTargetAppSelectType(i_tran, backup, taskID);
                    this.setToTaskApp(i_tran, backup.AppUniqueIDList, taskID);
                    break;
                case TaskType.DistributeSetting:
                    DataAccess.Model.DistributeSettingDataTask distsetting = (DataAccess.Model.DistributeSettingDataTask)i_task;
                    this.setToTargetDevice(i_tran, distsetting.DeviceList, taskID);
                    this.setToTargetGroup(i_tran, distsetting.GroupList, taskID);
                    this.setToTargetBackupData(i_tran, distsetting, taskID);
                    // DistributeSetting stores application IDs as strings with a DistType, instead
                    // of the numeric AppUniqueID list the other device-targeting types use.
                    this.setToTaskAppID(i_tran, distsetting.ConfAppIDList, distsetting.PrefAppIDList, taskID);
                    break;
                case TaskType.DeleteSetting:
                    DataAccess.Model.DeleteSettingDataTask deletesetting = (DataAccess.Model.DeleteSettingDataTask)i_task;
                    this.setToTargetDevice(i_tran, deletesetting.DeviceList, taskID);
                    this.setToTargetGroup(i_tran, deletesetting.GroupList, taskID);
                    this.setToTargetAppSelectType(i_tran, deletesetting, taskID);
                    this.setToTaskApp(i_tran, deletesetting.AppUniqueIDList, taskID);
                    break;
                default:
                    // An unknown type throws inside the caller's transaction. The DamTask and
                    // address rows already inserted are then rolled back by Add or Set.
                    throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.Task.setTask, ERR_TASKTYPE);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>Taskテーブルへの更新を行う。</summary>
        /// <param name="i_tran">トランザクション情報</param>
        /// <param name="i_task">タスク情報</param>
        private void setToTask(SqlTransaction i_tran, DataAccess.Model.Task i_task)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // 今回使用したパラメータ情報を作成
            SqlParameter[] sqlParms = { new SqlParameter("@TaskID", SqlDbType.Int),
                                        new SqlParameter("@Type", SqlDbType.Int),
                                        new SqlParameter("@UserID", SqlDbType.BigInt),
                                        new SqlParameter("@NotificationFlg", SqlDbType.Bit),
                                        new SqlParameter("@Language", SqlDbType.NVarChar, LENGTH_LANGUAGE)
                                      };

            sqlParms[0].Value = i_task.TaskID;
            // Stores the enum's numeric value. convToTaskInfo maps it back and checks it with
            // Enum.IsDefined.
            sqlParms[1].Value = (int)i_task.Type;
            sqlParms[2].Value = i_task.UserID;
            sqlParms[3].Value = i_task.NotificationFlg;
            // ADO.NET treats a null Value as a parameter that was not supplied. DBNull.Value is
            // needed to store SQL NULL.
            if (i_task.Language == null)
            {
                sqlParms[4].Value = System.DBNull.Value;
            }
            else
            {
                sqlParms[4].Value = i_task.Language;
            }

            // クエリ発行
            SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, INSERT_TASK, sqlParms);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>DamTask_NotificationAddressテーブルへの更新を行う。</summary>
        /// <param name="i_tran">トランザクション情報</param>
        /// <param name="i_addresses">通知先メールアドレスリスト</param>
        /// <param name="i_taskID">タスクID</param>
        private void setToAddress(SqlTransaction i_tran, List<string> i_addresses, int i_taskID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // 今回使用したパラメータ情報を作成
            SqlParameter[] sqlParms = { new SqlParameter("@TaskID", SqlDbType.Int),
                                        new SqlParameter("@MailAddress", SqlDbType.NVarChar, LENGTH_MAILADDRESS)
                                      };

            // The parameter array is built once and reused; only @MailAddress changes per row. An
            // empty list inserts nothing, while a null list throws NullReferenceException and
            // rolls the task back.
            sqlParms[0].Value = i_taskID;
            foreach (var item in i_addresses)
            {
                sqlParms[1].Value = item;
                // クエリ発行
                SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, INSERT_ADR, sqlParms);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>DamTask_Installテーブルへの更新を行う。</summary>
        /// <param name="i_tran">トランザクション情報</param>
        /// <param name="i_install">インストールタスク情報</param>
        private void setToInstall(SqlTransaction i_tran, DataAccess.Model.InstallTask i_install)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // 今回使用したパラメータ情報を作成
            SqlParameter[] sqlParms = { new SqlParameter("@TaskID", SqlDbType.Int),
                                        new SqlParameter("@StartOnInstall", SqlDbType.Bit)
                                      };

            // Takes TaskID from the task object itself rather than from a separate argument,
            // unlike the other child writers.
            sqlParms[0].Value = i_install.TaskID;
            sqlParms[1].Value = i_install.StartOnInstall;

            // クエリ発行
            SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, INSERT_INSTALL, sqlParms);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>DamTask_TargetApplicationテーブルへの更新を行う。</summary>
        /// <param name="i_tran">トランザクション情報</param>
        /// <param name="i_appUniqueIdList">適用対象端末上アプリケーションリスト</param>
        /// <param name="i_taskID">タスクID</param>
        private void setToTaskApp(SqlTransaction i_tran, List<long> i_appUniqueIdList, int i_taskID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // 今回使用したパラメータ情報を作成
            SqlParameter[] sqlParms = { new SqlParameter("@TaskID", SqlDbType.Int),
                                        new SqlParameter("@AppUniqueID", SqlDbType.BigInt)
                                      };

            // One row per AppUniqueID, in list order. Duplicate IDs in the list produce duplicate
            // inserts.
            sqlParms[0].Value = i_taskID;
            foreach (var item in i_appUniqueIdList)
            {
                sqlParms[1].Value = item;
                // クエリ発行
                SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, INSERT_APP, sqlParms);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Writes DamTask_TargetApplicationID rows for a DistributeSetting task from its
        /// configuration and preference ID lists. Each ID is stored once with a BackupType bit set
        /// as DistType.
        /// </summary>
        private void setToTaskAppID(SqlTransaction i_tran, List<string> i_confAppIDList, List<string> i_prefAppIDList, int i_taskID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // 今回使用したパラメータ情報を作成
            SqlParameter[] sqlParms = { new SqlParameter("@TaskID", SqlDbType.Int),
                                         new SqlParameter("@ApplicationID", SqlDbType.NVarChar),
                                         new SqlParameter("@DistType", SqlDbType.Int)
                                      };

            sqlParms[0].Value = i_taskID;

            List<string> confonlyIDList = new List<string>();
            List<string> prefonlyIDList = new List<string>();
            List<string> confANDprefIDList = new List<string>();
            // Application IDs are split three ways so that each ID is stored once with a DistType.
            // Example: conf [a, b] and pref [b, c] store a as Configuration, c as Preference and
            // b as Configuration|Preference. A duplicate inside one list is stored twice. A null list throws
            // NullReferenceException, and the transaction rolls back.
            foreach (var item in i_confAppIDList)
            {
                // List.Contains is a linear scan, so this split costs up to (conf count × pref
                // count) comparisons.
                if (i_prefAppIDList.Contains(item))
                {
                    confANDprefIDList.Add(item);
                }
                else
                {
                    confonlyIDList.Add(item);
                }
            }

            // The second pass adds IDs found only in the preference list. Shared IDs were already
            // placed in the first pass.
            foreach (var item in i_prefAppIDList)
            {
                if (!i_confAppIDList.Contains(item))
                {
                    prefonlyIDList.Add(item);
                }
            }

            // The three insert loops run in a fixed order: configuration-only, then
            // preference-only, then shared IDs.
            foreach (var item in confonlyIDList)
            {
                sqlParms[1].Value = item;
                sqlParms[2].Value = (int)BackupType.Configuration;
                // クエリ発行
                SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, INSERT_APPID, sqlParms);
            }
            foreach (var item in prefonlyIDList)
            {
                sqlParms[1].Value = item;
                sqlParms[2].Value = (int)BackupType.Preference;
                // クエリ発行
                SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, INSERT_APPID, sqlParms);
            }
            foreach (var item in confANDprefIDList)
            {
                sqlParms[1].Value = item;
                // The bitwise OR of the two flags. getTargetAppIDList tests each bit separately,
                // so this row is read back into both lists.
                sqlParms[2].Value = (int)(BackupType.Configuration | BackupType.Preference);
                // クエリ発行
                SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, INSERT_APPID, sqlParms);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>DamTask_TargetDeviceテーブルへの更新を行う。</summary>
        /// <param name="i_tran">トランザクション情報</param>
        /// <param name="i_targetList">サーバ情報リスト</param>
        /// <param name="i_taskId">タスクID</param>
        /// <param name="i_type">タスク種別</param>
        private void setToTargetInfo(SqlTransaction i_tran, List<DataAccess.Model.TargetDistributeInfo> i_targetList, int i_taskId, TaskType i_type)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // Writes one DamTask_TargetDevice row per target. That row's identity value links the
            // licence rows written right after it.
            foreach (var target in i_targetList)
            {
                // 対象機器の情報を登録し、対象機器情報IDを取得する
                long lTargetDevId = this.setDevice(i_tran, target, i_taskId);
                //DamTask_TargetApplicationWithLicenseテーブルへの更新は配布の時だけ
                switch (i_type)
                {
                    case TaskType.InstallApp:
                        // 配布アプリケーションの情報を登録
                        this.setToAppWithLicense(i_tran, target.DistributeApplicationList, lTargetDevId);
                        // ネイティブ連携ライセンスの情報を登録
                        this.setToNativeOption(i_tran, target.DistributeNativeOptionLicList, lTargetDevId);
                        // ネイティブ連携ライセンスのアプリケーションパッケージの情報を登録
                        this.setToNativePackage(i_tran, target.DistributeNativeOptionLicPackageList, lTargetDevId);
                        break;
                    // UpdateLicense stores only the application licence rows. The native-option
                    // lists on the target are not written for this type, and other types write no
                    // licence rows at all.
                    case TaskType.UpdateLicense:
                        // 配布アプリケーションの情報を登録
                        this.setToAppWithLicense(i_tran, target.DistributeApplicationList, lTargetDevId);
                        break;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>DamTask_TargetDeviceテーブルへの更新を行う。</summary>
        /// <param name="i_tran">トランザクション情報</param>
        /// <param name="i_deviceList">サーバ情報リスト</param>
        /// <param name="i_taskId">タスクID</param>
        private void setToTargetDevice(SqlTransaction i_tran, List<DataAccess.Model.TargetDevice> i_deviceList, int i_taskId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // The identity returned by setDevice is not kept here, because these task types have
            // no per-device child rows.
            foreach (var device in i_deviceList)
            {
                // 対象機器の情報を登録する
                this.setDevice(i_tran, device, i_taskId);
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>デバイス情報を登録する</summary>
        /// <param name="i_tran">トランザクション情報</param>
        /// <param name="i_device">対象機器情報</param>
        /// <param name="i_taskId">タスクID</param>
        private long setDevice(SqlTransaction i_tran, DataAccess.Model.TargetDevice i_device, int i_taskId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // 今回使用したパラメータ情報を作成
            SqlParameter[] sqlParms = { new SqlParameter("@TaskID", SqlDbType.Int),
                                        new SqlParameter("@DeviceID", SqlDbType.BigInt),
                                        new SqlParameter("@ParentGroupID", SqlDbType.Int),
                                        new SqlParameter("@CmcID", SqlDbType.BigInt),
                                        new SqlParameter("@" + COLNAME_ID, SqlDbType.BigInt)
                                      };

            sqlParms[0].Value = i_taskId;
            sqlParms[1].Value = i_device.DeviceId;
            sqlParms[2].Value = i_device.ParentGroupId;
            sqlParms[3].Value = i_device.CmcId;
            // @id is output-only. The SELECT in INSERT_DEVICE fills it after the insert.
            sqlParms[4].Direction = ParameterDirection.Output;

            // クエリ発行
            SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, INSERT_DEVICE, sqlParms);
            // The output value is a boxed long because the parameter is BigInt. A NULL result
            // would arrive as DBNull, and this cast would throw InvalidCastException.
            long lID = (long)sqlParms[4].Value;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return lID;
        }

        /// <summary>DamTask_TargetGroupテーブルへの更新を行う。</summary>
        /// <param name="i_tran">トランザクション情報</param>
        /// <param name="i_groupList">サーバ情報リスト</param>
        /// <param name="i_taskId">タスクID</param>
        private void setToTargetGroup(SqlTransaction i_tran, List<DataAccess.Model.TargetGroup> i_groupList, int i_taskId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // 今回使用したパラメータ情報を作成
            SqlParameter[] sqlParms = { new SqlParameter("@TaskID", SqlDbType.Int),
                                        new SqlParameter("@GroupID", SqlDbType.Int),
                                        new SqlParameter("@ParentGroupID", SqlDbType.Int)
                                      };

            sqlParms[0].Value = i_taskId;
            // One DamTask_TargetGroup row per group, with the parameter array reused for each row.
            foreach (var item in i_groupList)
            {
                sqlParms[1].Value = item.GroupId;
                sqlParms[2].Value = item.ParentGroupId;
                // クエリ発行
                SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, INSERT_GROUP, sqlParms);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>DamTask_TargetApplicationWithLicenseテーブルへの更新を行う。</summary>
        /// <param name="i_tran">トランザクション情報</param>
        /// <param name="i_targetAppList">配布アプリケーションリスト</param>
        /// <param name="i_targetDevId">対象機器別タスクID</param>
        private void setToAppWithLicense(SqlTransaction i_tran, List<DataAccess.Model.TargetApplication> i_targetAppList, long i_targetDevId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // 今回使用したパラメータ情報を作成
            SqlParameter[] sqlParms = { new SqlParameter("@TaskTargetDeviceID", SqlDbType.BigInt),
                                        new SqlParameter("@AppUniqueID", SqlDbType.BigInt),
                                        new SqlParameter("@LicenseUniqueID", SqlDbType.BigInt),
                                        new SqlParameter("@LicenseSelectFlag", SqlDbType.Bit)
                                      };

            // All licence rows for this device share the TaskTargetDeviceID that setDevice
            // returned.
            sqlParms[0].Value = i_targetDevId;
            foreach (var item in i_targetAppList)
            {
                sqlParms[1].Value = item.AppUniqueID;
                sqlParms[2].Value = item.LicenseUniqueID;
                sqlParms[3].Value = item.LicenseSelectFlag;
                // クエリ発行
                SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, INSERT_APPWITHLIC, sqlParms);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>DamTask_TargetNativeOptionLicenseテーブルへの更新を行う。</summary>
        /// <param name="i_tran">トランザクション情報</param>
        /// <param name="i_targetNativeList">ネイティブ連携ライセンスリスト</param>
        /// <param name="i_targetDevId">対象機器別タスクID</param>
        private void setToNativeOption(SqlTransaction i_tran, List<DataAccess.Model.TargetNativeOptionLicense> i_targetNativeList, long i_targetDevId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // 今回使用したパラメータ情報を作成
            SqlParameter[] sqlParms = { new SqlParameter("@TaskTargetDeviceID", SqlDbType.BigInt),
                                        new SqlParameter("@NativeAppUniqueID", SqlDbType.BigInt),
                                        new SqlParameter("@LicenseUniqueID", SqlDbType.BigInt),
                                        new SqlParameter("@LicenseSelectFlag", SqlDbType.Bit)
                                      };

            sqlParms[0].Value = i_targetDevId;
            foreach (var item in i_targetNativeList)
            {
                sqlParms[1].Value = item.NativeAppUniqueID;
                // The model's NativeOptionLicUniqueID is written to the LicenseUniqueID column.
                // convToTargetNative maps it back the same way.
                sqlParms[2].Value = item.NativeOptionLicUniqueID;
                sqlParms[3].Value = item.LicenseSelectFlag;
                // クエリ発行
                SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, INSERT_NATIVE, sqlParms);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>DamTask_TargetNativeOptionLicensePackageテーブルへの更新を行う。</summary>
        /// <param name="i_tran">トランザクション情報</param>
        /// <param name="i_targetPackList">ネイティブ連携ライセンスアプリケーションパッケージリスト</param>
        /// <param name="i_targetDevId">対象機器別タスクID</param>
        private void setToNativePackage(SqlTransaction i_tran, List<DataAccess.Model.TargetNativeOptionLicPackage> i_targetPackList, long i_targetDevId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // 今回使用したパラメータ情報を作成
            SqlParameter[] sqlParms = { new SqlParameter("@TaskTargetDeviceID", SqlDbType.BigInt),
                                        new SqlParameter("@PackageName", SqlDbType.NVarChar),
                                        new SqlParameter("@PackageUniqueID", SqlDbType.BigInt),
                                        new SqlParameter("@LicenseSelectFlag", SqlDbType.Bit)
                                      };

            sqlParms[0].Value = i_targetDevId;
            foreach (var item in i_targetPackList)
            {
                sqlParms[1].Value = item.PackageName;
                // The model's LicensePackageUniqueID is written to the PackageUniqueID column, and
                // convToTargetNativePack reverses that mapping.
                sqlParms[2].Value = item.LicensePackageUniqueID;
                sqlParms[3].Value = item.LicenseSelectFlag;
                // クエリ発行
                SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, INSERT_NATIVEPACKAGE, sqlParms);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>DamTask_TargetBackupDataテーブルへの更新を行う。</summary>
        /// <param name="i_tran">トランザクション情報</param>
        /// <param name="i_task">構成設定/構成設定情報削除タスク情報</param>
        /// <param name="i_taskID">タスクID</param>
        private void setToTargetBackupData(SqlTransaction i_tran, DataAccess.Model.DistributeSettingDataTask i_task, int i_taskID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // 今回使用したパラメータ情報を作成
            SqlParameter[] sqlParms = { new SqlParameter("@TaskID", SqlDbType.Int),
                                        new SqlParameter("@TargetType", SqlDbType.Int),
                                        new SqlParameter("@DistributeType", SqlDbType.Int),
                                        new SqlParameter("@BackupID", SqlDbType.BigInt),
                                        new SqlParameter("@CheckVersion", SqlDbType.Int),
                                        new SqlParameter("@TargetAllApplication", SqlDbType.Bit)
                                      };
 
            // Exactly one row per DistributeSetting task. convToDisSettingVal reads back only the
            // first row that matches.
            sqlParms[0].Value = i_taskID;
            sqlParms[1].Value = i_task.TargetType;
            sqlParms[2].Value = i_task.DistributeType;
            sqlParms[3].Value = i_task.BackupID;
            sqlParms[4].Value = i_task.CheckVersion;
            sqlParms[5].Value = i_task.TargetAllApplication;

            // クエリ発行
            SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, INSERT_TASK_TARGETBACKUPDATA, sqlParms);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>DamTask_TargetAppSelectTypeテーブルへの更新を行う。</summary>
        /// <param name="i_tran">トランザクション情報</param>
        /// <param name="i_backup">バックアップタスク情報</param>
        /// <param name="i_taskID">タスクID</param>
        private void setToTargetAppSelectType(SqlTransaction i_tran, DataAccess.Model.BackupTask i_backup, int i_taskID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // 今回使用したパラメータ情報を作成
            SqlParameter[] sqlParms = { new SqlParameter("@TaskID", SqlDbType.Int),
                                        new SqlParameter("@TargetType", SqlDbType.Int),
                                        new SqlParameter("@TargetAllApplication", SqlDbType.Bit),
                                        new SqlParameter("@CheckVersion", SqlDbType.Bit)
                                      };

            sqlParms[0].Value = i_backup.TaskID;
            // TargetType is stored as its numeric BackupType value. convToTargetSelect casts it
            // back when reading.
            sqlParms[1].Value = (int)i_backup.TargetType;
            sqlParms[2].Value = i_backup.TargetAllApplication;
            sqlParms[3].Value = i_backup.CheckVersion;

            // クエリ発行
            SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, INSERT_TASK_APPSELECTTYPE, sqlParms);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>DamTask_TargetAppSelectTypeテーブルへの更新を行う。</summary>
        /// <param name="i_tran">トランザクション情報</param>
        /// <param name="i_delete">バックアップタスク情報</param>
        /// <param name="i_taskID">タスクID</param>
        private void setToTargetAppSelectType(SqlTransaction i_tran, DataAccess.Model.DeleteSettingDataTask i_delete, int i_taskID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // 今回使用したパラメータ情報を作成
            SqlParameter[] sqlParms = { new SqlParameter("@TaskID", SqlDbType.Int),
                                        new SqlParameter("@TargetType", SqlDbType.Int),
                                        new SqlParameter("@TargetAllApplication", SqlDbType.Bit),
                                        new SqlParameter("@CheckVersion", SqlDbType.Bit)
                                      };

            sqlParms[0].Value = i_delete.TaskID;
            sqlParms[1].Value = (int)i_delete.TargetType;
            sqlParms[2].Value = i_delete.TargetAllApplication;
            // DeleteSetting always stores CheckVersion as false, and the matching
            // convToTargetSelectVal overload does not read it back.
            sqlParms[3].Value = false;

            // クエリ発行
            SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, INSERT_TASK_APPSELECTTYPE, sqlParms);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }
        #endregion

        #region convert

        /// <summary>DamTask,DamTask_NotificationAddressテーブルから情報を取得する。</summary>
        /// <param name="i_prm">検索対象のプレースホルダ羅列文字列</param>
        /// <param name="i_prms">0:TaskIDのリスト[ref] 1:Taskリストのリスト[ref]</param>
        private List<DataAccess.Model.Task> getTaskInfo(string i_prm, SqlParameter[] i_prms, GetData i_getInfo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            List<DataAccess.Model.Task> retCol = new List<DataAccess.Model.Task>();

            // Holds the task being built. Each new TaskID met in the result replaces it.
            var taskRec = new DataAccess.Model.Task();

            string strSql = string.Format(SELECT_TASK, i_prm);

            // クエリ発行
            using (var rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, strSql, i_prms))
            {
                // taskId keeps its last value when a row's TaskID is NULL, so such a row is
                // treated as part of the previous task.
                int taskId = 0;
                string addInfo = null;
                while (rdr.Read())
                {
                    if (!rdr.IsDBNull(rdr.GetOrdinal(COLNAME_TASKID)))
                    {
                        taskId = rdr.GetInt32(rdr.GetOrdinal(COLNAME_TASKID));
                    }

                    // Rows arrive ordered by TaskID, one row per address because of the LEFT OUTER
                    // JOIN, so a change of TaskID marks a new task. Example: task 7 with addresses
                    // a and b, and task 9 with none, give rows (7,a), (7,b), (9,NULL). Task 7 is
                    // created on the first row and receives a and b; task 9 is created with no
                    // address.
                    if (taskRec.TaskID != taskId)
                    {
                        taskRec = convToTaskInfo(rdr);
                        retCol.Add(taskRec);

                        //サブテーブル情報を取得するかのフラグを設定する
                        switch (taskRec.Type)
                        {
                            // The flags are only ever set and never cleared, so at the end they
                            // hold the union of what every task in the batch needs.
                            case TaskType.InstallApp:
                                i_getInfo.install = true;
                                i_getInfo.targetInfo = true;
                                break;
                            case TaskType.UpdateLicense:
                                i_getInfo.targetInfo = true;
                                break;
                            case TaskType.UninstallApp:
                            case TaskType.StartApp:
                            case TaskType.StopApp:
                                i_getInfo.targetDevice = true;
                                i_getInfo.targetGroup = true;
                                i_getInfo.appli = true;
                                break;
                            case TaskType.RetrieveBackup:
                                i_getInfo.TargetType = true;
                                i_getInfo.targetDevice = true;
                                i_getInfo.targetGroup = true;
                                i_getInfo.appli = true;
                                break;
                            case TaskType.DistributeSetting:
                                i_getInfo.targetDevice = true;
                                i_getInfo.targetGroup = true;
                                i_getInfo.targetBackupData = true;
                                i_getInfo.distAppID = true;
                                break;
                            case TaskType.DeleteSetting:
                                i_getInfo.TargetType = true;
                                i_getInfo.targetDevice = true;
                                i_getInfo.targetGroup = true;
                                i_getInfo.appli = true;
                                break;
                            default:
                                // convToTaskInfo has already rejected unknown types before this
                                // point, so this default branch is a second check on the same
                                // value.
                                throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.Task.GetTaskInfo, ERR_TASKTYPE);
                        }

                    }
                    // 通知先メールアドレス情報取得
                    addInfo = convToAdrInfo(rdr);
                    // The NULL MailAddress that the outer join produces for a task without
                    // addresses comes back as null and is skipped.
                    if (addInfo != null)
                    {
                        taskRec.MailAddressList.Add(addInfo);
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return retCol;
        }

        /// <summary>DamTaskテーブルから情報をTaskクラスで取得する。</summary>
        /// <param name="i_rdr">タスク情報リーダ</param>
        private DataAccess.Model.Task convToTaskInfo(SqlDataReader i_rdr)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            DataAccess.Model.Task taskInfo = null;

            // A NULL or undefined Type leaves the value (TaskType)0, which then goes through the
            // switch like any stored value.
            TaskType type = 0;
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNAME_TYPE)))
            {
                int typ = i_rdr.GetInt32(i_rdr.GetOrdinal(COLNAME_TYPE));
                if (System.Enum.IsDefined(typeof(TaskType), typ))
                {
                    type = (TaskType)typ;
                }
            }
            // Creates the subclass that matches Type, so the casts in Enum succeed. GetAppInfo has
            // no case here and lands in default.
            switch (type)
            {
                case TaskType.InstallApp:
                    taskInfo = new DataAccess.Model.InstallTask();
                    break;
                case TaskType.UninstallApp:
                    taskInfo = new DataAccess.Model.UninstallTask();
                    break;
                case TaskType.UpdateLicense:
                    taskInfo = new DataAccess.Model.UpdateLicenseTask();
                    break;
                case TaskType.StartApp:
                    taskInfo = new DataAccess.Model.StartTask();
                    break;
                case TaskType.StopApp:
                    taskInfo = new DataAccess.Model.StopTask();
                    break;
                case TaskType.RetrieveBackup:
                    taskInfo = new DataAccess.Model.BackupTask();
                    break;
                case TaskType.DistributeSetting:
                    taskInfo = new DataAccess.Model.DistributeSettingDataTask();
                    break;
                case TaskType.DeleteSetting:
                    taskInfo = new DataAccess.Model.DeleteSettingDataTask();
                    break;
                default:
                    throw new SrvcGeneralException(ModuleErrId.SqlServerDal, ApiCode.Task.convToTaskInfo, ERR_TASKTYPE);
            }

            // Fields whose column is NULL keep the values the new object starts with.
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNAME_TASKID)))
            {
                taskInfo.TaskID = i_rdr.GetInt32(i_rdr.GetOrdinal(COLNAME_TASKID));
            }
            taskInfo.Type = type;
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNAME_USERID)))
            {
                taskInfo.UserID = i_rdr.GetInt64(i_rdr.GetOrdinal(COLNAME_USERID));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNAME_NOTIFICATIONFLG)))
            {
                taskInfo.NotificationFlg = i_rdr.GetBoolean(i_rdr.GetOrdinal(COLNAME_NOTIFICATIONFLG));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNAME_LANGUAGE)))
            {
                taskInfo.Language = i_rdr.GetString(i_rdr.GetOrdinal(COLNAME_LANGUAGE));
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return taskInfo;
        }

        /// <summary>DamTask_NotificationAddressテーブルから情報をTaskクラスで取得する。</summary>
        /// <param name="i_rdr">タスク情報リーダ</param>
        private string convToAdrInfo(SqlDataReader i_rdr)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            string sAddress = null;
            // Returns null for a NULL column, which is how getTaskInfo tells "no address" apart
            // from a real one.
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNAME_MAILADDRESS)))
            {
                sAddress = i_rdr.GetString(i_rdr.GetOrdinal(COLNAME_MAILADDRESS));
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return sAddress;
        }

        /// <summary>DamTask_Installテーブルから情報をTaskクラスで取得する。</summary>
        /// <param name="i_prm">検索対象のプレースホルダ羅列文字列</param>
        /// <param name="i_prms">0:TaskIDのリスト[ref] 1:インストールタスク情報リーダリストのリスト[ref]</param>
        private List<wkInstall> getInstall(string strPrms, SqlParameter[] prms)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            var retCol = new List<wkInstall>();

            string strSql = string.Format(SELECT_INSTALL, strPrms);

            // クエリ発行
            using (var rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, strSql, prms))
            {
                while (rdr.Read())
                {
                    // One wkInstall per row, not grouped. convToInstallVal later takes the first
                    // row per task.
                    retCol.Add(convToInstall(rdr));
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return retCol;
        }

        /// <summary>DamTask_Installテーブルから情報をTaskクラスで取得する。</summary>
        /// <param name="rdr">タスク情報リーダ</param>
        private wkInstall convToInstall(SqlDataReader rdr)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            wkInstall install = new wkInstall();

            // A NULL TaskID or StartOnInstall leaves that field at the value the new wkInstall
            // starts with.
            if (!rdr.IsDBNull(rdr.GetOrdinal(COLNAME_TASKID)))
            {
                install.taskid = rdr.GetInt32(rdr.GetOrdinal(COLNAME_TASKID));
            }
            if (!rdr.IsDBNull(rdr.GetOrdinal(COLNAME_STARTONINSTALL)))
            {
                install.StartOnInstall = rdr.GetBoolean(rdr.GetOrdinal(COLNAME_STARTONINSTALL));
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return install;
        }

        /// <summary>DamTask_TargetBackupDataテーブルから情報をTaskクラスで取得する。</summary>
        /// <param name="i_rdr">TaskBackup情報リーダ</param>
        private wkDisSetting convToDisSetting(SqlDataReader i_rdr)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            wkDisSetting distsetting = new wkDisSetting();

            // TaskID, TargetType, DistributeType and CheckVersion are read without a NULL check. A
            // NULL in any of them makes the reader throw SqlNullValueException.
            distsetting.taskID = i_rdr.GetInt32(i_rdr.GetOrdinal(COLNAME_TASKID));
            distsetting.targetType = (BackupType)i_rdr.GetInt32(i_rdr.GetOrdinal(COL_TARGETBACKUPDATA_TARGETTYPE));
            int distType = i_rdr.GetInt32(i_rdr.GetOrdinal(COL_TARGETBACKUPDATA_DISTRIBUTETYPE));
            // A DistributeType that is not defined in the enum is skipped, and the field keeps its
            // default.
            if (System.Enum.IsDefined(typeof(DistributeType), distType))
            {
                distsetting.distributeType = (DistributeType)distType;
            }
            // BackupID and TargetAllApplication are the only nullable reads in this row.
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_TARGETBACKUPDATA_BACKUPID)))
            {
                distsetting.backupID = i_rdr.GetInt64(i_rdr.GetOrdinal(COL_TARGETBACKUPDATA_BACKUPID));
            }
            distsetting.checkVersion = i_rdr.GetBoolean(i_rdr.GetOrdinal(COL_TARGETBACKUPDATA_CHECKVERSION));
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COL_TARGETBACKUPDATA_TARGETALLAPPLICATION)))
            {
                distsetting.targetAllApp = i_rdr.GetBoolean(i_rdr.GetOrdinal(COL_TARGETBACKUPDATA_TARGETALLAPPLICATION));
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return distsetting;
        }

        /// <summary>DamTask_TargetAppSelectTypeテーブルから情報をTaskクラスで取得する。</summary>
        /// <param name="i_rdr">TaskBackup情報リーダ</param>
        private wkTargetSelect convToTargetSelect(SqlDataReader i_rdr)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            wkTargetSelect appSelect = new wkTargetSelect();

            // All four columns are read without NULL checks. A NULL in any of them throws
            // SqlNullValueException from the reader.
            appSelect.taskID = i_rdr.GetInt32(i_rdr.GetOrdinal(COL_APPSELECTTYPE_TASKID));
            appSelect.backupType = (BackupType)i_rdr.GetInt32(i_rdr.GetOrdinal(COL_APPSELECTTYPE_TARGETTYPE));
            appSelect.targetAllApp = i_rdr.GetBoolean(i_rdr.GetOrdinal(COL_APPSELECTTYPE_TARGETALLAPPLICATION));
            appSelect.checkVersion = i_rdr.GetBoolean(i_rdr.GetOrdinal(COL_APPSELECTTYPE_CHECKVERSION));

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return appSelect;
        }

        /// <summary>
        /// Copies StartOnInstall from the first wkInstall with this task's TaskID; with no match
        /// the task is left as it was. The list must not be null, which holds because Enum loads it
        /// whenever an InstallApp task is present.
        /// </summary>
        private void convToInstallVal(ref DataAccess.Model.InstallTask task, List<wkInstall> list)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            foreach (var x in list)
            {
                if (x.taskid == task.TaskID)
                {
                    task.StartOnInstall = x.StartOnInstall;
                    break;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Copies the backup-data fields from the first matching wkDisSetting. With no match, the
        /// task keeps its current values.
        /// </summary>
        private void convToDisSettingVal(List<wkDisSetting> i_list, ref DataAccess.Model.DistributeSettingDataTask io_task)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            foreach (var x in i_list)
            {
                if (io_task.TaskID == x.taskID)
                {
                    io_task.TargetType = x.targetType;
                    io_task.DistributeType = x.distributeType;
                    io_task.BackupID = x.backupID;
                    io_task.CheckVersion = x.checkVersion;
                    io_task.TargetAllApplication = x.targetAllApp;
                    break;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Copies TargetType, TargetAllApplication and CheckVersion from the first matching
        /// wkTargetSelect.
        /// </summary>
        private void convToTargetSelectVal(List<wkTargetSelect> i_list, ref DataAccess.Model.BackupTask io_backup)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            foreach (var x in i_list)
            {
                if (io_backup.TaskID == x.taskID)
                {
                    io_backup.TargetType = x.backupType;
                    io_backup.TargetAllApplication = x.targetAllApp;
                    io_backup.CheckVersion = x.checkVersion;
                    break;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Same lookup as the BackupTask overload, but CheckVersion is left untouched.
        /// </summary>
        private void convToTargetSelectVal(List<wkTargetSelect> i_list, ref DataAccess.Model.DeleteSettingDataTask io_delete)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            foreach (var x in i_list)
            {
                if (io_delete.TaskID == x.taskID)
                {
                    io_delete.TargetType = x.backupType;
                    io_delete.TargetAllApplication = x.targetAllApp;
                    break;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>DamTask_TargetApplicationテーブルから情報を取得する。</summary>
        /// <param name="i_prm">検索対象のプレースホルダ羅列文字列</param>
        /// <param name="i_prms">0:TaskIDのリスト[ref] 1:適用対象端末上アプリケーションリストのリスト[ref]</param>
        private List<wkAppli> getApplications(string strPrms, SqlParameter[] prms)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            var retCol = new List<wkAppli>();

            string strSql = string.Format(SELECT_APP, strPrms);

            // クエリ発行
            using (var rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, strSql, prms))
            {
                while (rdr.Read())
                {
                    // Rows are grouped per TaskID into one wkAppli each, found by a linear scan of
                    // retCol. For n rows and t tasks this costs up to n×t comparisons.
                    int taskid = 0;
                    wkAppli wk = null;
                    if (!rdr.IsDBNull(rdr.GetOrdinal(COLNAME_TASKID)))
                    {
                        taskid = rdr.GetInt32(rdr.GetOrdinal(COLNAME_TASKID));
                    }
                    foreach (var x in retCol)
                    {
                        if (x.taskid == taskid)
                        {
                            wk = x;
                            break;
                        }
                    }
                    if (wk == null)
                    {
                        wk = new wkAppli();
                        wk.taskid = taskid;
                        retCol.Add(wk);
                    }

                    // A NULL AppUniqueID still creates the task's entry but adds nothing to it.
                    if (!rdr.IsDBNull(rdr.GetOrdinal(COLNAME_APPUNIQUEID)))
                    {
                        wk.appUIdList.Add(rdr.GetInt64(rdr.GetOrdinal(COLNAME_APPUNIQUEID)));
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return retCol;
        }

        /// <summary>
        /// Groups DamTask_TargetApplicationID rows per TaskID. Each row's ApplicationID is placed
        /// in the configuration list, the preference list, or both, depending on the bits in its
        /// DistType.
        /// </summary>
        private List<wkAppID> getTargetAppIDList(string strPrms, SqlParameter[] prms)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            var retCol = new List<wkAppID>();

            string strSql = string.Format(SELECT_APPID, strPrms);

            // クエリ発行
            using (var rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, strSql, prms))
            {
                while (rdr.Read())
                {
                    int taskid = 0;
                    wkAppID wk = null;
                    if (!rdr.IsDBNull(rdr.GetOrdinal(COLNAME_TASKID)))
                    {
                        taskid = rdr.GetInt32(rdr.GetOrdinal(COLNAME_TASKID));
                    }
                    foreach (var x in retCol)
                    {
                        if (x.taskid == taskid)
                        {
                            wk = x;
                            break;
                        }
                    }
                    if (wk == null)
                    {
                        wk = new wkAppID();
                        wk.taskid = taskid;
                        retCol.Add(wk);
                    }

                    // The DistType value is cast without an Enum.IsDefined check. Only the two bit
                    // tests below decide where the ID goes, so a value with neither bit set adds
                    // the ID nowhere.
                    if (!rdr.IsDBNull(rdr.GetOrdinal(COLNMTD_TARGETAPPLICATION_DISTTYPE))) 
                    {
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.BackupType distType =
                            (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.BackupType)rdr.GetInt32(rdr.GetOrdinal(COLNMTD_TARGETAPPLICATION_DISTTYPE));
                        if (!rdr.IsDBNull(rdr.GetOrdinal(COLNMTD_TARGETAPPLICATION_APPLICATIONID)))
                        {
                            string sAppID
                                = rdr.GetString(rdr.GetOrdinal(COLNMTD_TARGETAPPLICATION_APPLICATIONID));
                            // The two bit tests are independent, so one row can add its ID to both
                            // lists. A Configuration|Preference row comes back in both lists only when that
                            // value carries both the Configuration and Preference bits. A row
                            // with a NULL DistType or NULL ApplicationID is skipped, but it still
                            // creates the task's wkAppID entry.
                            if ((distType & Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.BackupType.Configuration) == 
                                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.BackupType.Configuration)
                            {
                                wk.confAppIDList.Add(sAppID);
                            }

                            if ((distType & Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.BackupType.Preference) == 
                                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.BackupType.Preference)
                            {
                                wk.prefAppIDList.Add(sAppID);
                            }
                        }
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return retCol;
        }

        /// <summary>
        /// One wkDisSetting per row, not grouped. convToDisSettingVal later picks the first row for
        /// each task.
        /// </summary>
        private List<wkDisSetting> getTargetBackupData(string i_strPrm, SqlParameter[] i_prms)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            var retCol = new List<wkDisSetting>();

            string strSql = string.Format(SELECT_TARGETBACKUPDATA, i_strPrm);

            // クエリ発行
            using (var rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, strSql, i_prms))
            {
                while (rdr.Read())
                {
                    retCol.Add(convToDisSetting(rdr));
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return retCol;
        }

        /// <summary>
        /// One wkTargetSelect per row. convToTargetSelectVal later picks the first row for each
        /// task.
        /// </summary>
        private List<wkTargetSelect> getTargetAppSelectType(string i_strPrm, SqlParameter[] i_prms)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            var retCol = new List<wkTargetSelect>();

            string strSql = string.Format(SELECT_APPSELECTTYPE, i_strPrm);

            // クエリ発行
            using (var rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, strSql, i_prms))
            {
                while (rdr.Read())
                {
                    retCol.Add(convToTargetSelect(rdr));
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return retCol;
        }

        /// <summary>
        /// Returns the task's own appUIdList from its work entry rather than a copy, or a new empty
        /// list when the task has no application rows.
        /// </summary>
        private List<long> convToAppList(int i_taskId, List<wkAppli> i_appList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            var applist = new List<long>();

            foreach (var x in i_appList)
            {
                if (x.taskid == i_taskId)
                {
                    applist = x.appUIdList;
                    break;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return applist;
        }

        /// <summary>
        /// Both outputs start as empty lists. When a work entry matches, they are replaced by that
        /// entry's own lists, not copies.
        /// </summary>
        private void convToAppIDList(int i_taskId, List<wkAppID> i_appIDList, out List<string> o_confAppIDList, out List<string> o_prefAppIDList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            o_confAppIDList = new List<string>();
            o_prefAppIDList = new List<string>();
            foreach (var x in i_appIDList)
            {
                if (x.taskid == i_taskId)
                {
                    o_confAppIDList = x.confAppIDList;
                    o_prefAppIDList = x.prefAppIDList;
                    break;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>DamTask_TargetDeviceテーブルから情報を取得する。</summary>
        /// <param name="i_strParm">検索対象のプレースホルダ羅列文字列</param>
        /// <param name="i_prms">0:TaskIDのリスト[ref] 1:対象端末情報リストのリスト[ref] </param>
        /// <param name="i_targetInfo">対象機器情報・アプリケーション情報・ネイティブ連携情報を取得するかどうかフラグ true:取得する false:取得しない</param>
        private List<wkDevice> getTargetDevice(string i_strParm, SqlParameter[] i_prms, bool i_targetInfo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            var retCol = new List<wkDevice>();

            string strSql = string.Format(SELECT_DEVICE, i_strParm);

            // クエリ発行
            using (var rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, strSql, i_prms))
            {
                while (rdr.Read())
                {
                    wkDevice wk = null;
                    int taskid = 0;
                    // taskdevid stays 0 when TaskTargetDeviceID is NULL. It is only used when
                    // i_targetInfo is true.
                    long taskdevid = 0;

                    if (!rdr.IsDBNull(rdr.GetOrdinal(COLNAME_TASKID)))
                    {
                        taskid = rdr.GetInt32(rdr.GetOrdinal(COLNAME_TASKID));
                    }
                    if (!rdr.IsDBNull(rdr.GetOrdinal(COLNAME_TARGETDEVID)))
                    {
                        taskdevid = rdr.GetInt64(rdr.GetOrdinal(COLNAME_TARGETDEVID));
                    }

                    // Groups device rows per TaskID with the same linear scan used in
                    // getApplications.
                    foreach (var x in retCol)
                    {
                        if (x.taskid == taskid)
                        {
                            wk = x;
                            break;
                        }
                    }
                    if (wk == null)
                    {
                        wk = new wkDevice();
                        wk.taskid = taskid;
                        retCol.Add(wk);
                    }

                    // With i_targetInfo, each row costs three more queries (application licences,
                    // native-option licences, packages), run while this reader is still open.
                    // Without it, only the device columns are read.
                    if (i_targetInfo)
                    {
                        //タスク別対象機器情報ID情報から詳細情報を取得する
                        DataAccess.Model.TargetDistributeInfo tgDevice = this.getTargetDistributeInfo(taskdevid, rdr);
                        wk.devlist.Add(tgDevice);
                    }
                    else
                    {
                        wk.devlist.Add(convToTargetDevice(rdr));
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return retCol;
        }

        /// <summary>DamTask_TargetDeviceテーブルから情報を取得する。</summary>
        /// <param name="rdr">対象端末情報リーダ</param>
        private DataAccess.Model.TargetDevice convToTargetDevice(SqlDataReader rdr)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            var tgDev = new DataAccess.Model.TargetDevice();

            // A NULL column leaves that property at the value the new TargetDevice starts with.
            if (!rdr.IsDBNull(rdr.GetOrdinal(COLNMTD_DEVICEID)))
            {
                tgDev.DeviceId = rdr.GetInt64(rdr.GetOrdinal(COLNMTD_DEVICEID));
            }
            if (!rdr.IsDBNull(rdr.GetOrdinal(COLNMTD_PARENTGROUPID)))
            {
                tgDev.ParentGroupId = rdr.GetInt32(rdr.GetOrdinal(COLNMTD_PARENTGROUPID));
            }
            if (!rdr.IsDBNull(rdr.GetOrdinal(COLNMTD_CMCID)))
            {
                tgDev.CmcId = rdr.GetInt64(rdr.GetOrdinal(COLNMTD_CMCID));
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return tgDev;
        }

        /// <summary>DamTask_TargetDeviceテーブルから対象端末情報を取得する。</summary>
        /// <param name="i_rdr">対象端末情報リーダ</param>
        private DataAccess.Model.TargetDistributeInfo convToTargetInfo(SqlDataReader i_rdr)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            // Same column mapping as convToTargetDevice, but it builds a TargetDistributeInfo so
            // the licence lists can be attached.
            var tgtDevice = new DataAccess.Model.TargetDistributeInfo();

            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNMTD_DEVICEID)))
            {
                tgtDevice.DeviceId = i_rdr.GetInt64(i_rdr.GetOrdinal(COLNMTD_DEVICEID));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNMTD_PARENTGROUPID)))
            {
                tgtDevice.ParentGroupId = i_rdr.GetInt32(i_rdr.GetOrdinal(COLNMTD_PARENTGROUPID));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNMTD_CMCID)))
            {
                tgtDevice.CmcId = i_rdr.GetInt64(i_rdr.GetOrdinal(COLNMTD_CMCID));
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return tgtDevice;
        }

        /// <summary>対象端末情報IDリストから対象端末情報リストを作成する。</summary>
        /// <param name="taskid">タスクID</param>
        /// <param name="devlst">対象端末情報IDリスト</param>
        /// <returns>対象端末情報リスト</returns>
        private List<DataAccess.Model.TargetDevice> convToDeviceList(int taskid, List<wkDevice> devlst)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            List<DataAccess.Model.TargetDevice> list = new List<DataAccess.Model.TargetDevice>();

            // Returns the task's own device list, or a new empty list when the task has no device
            // rows.
            foreach (var x in devlst)
            {
                if (x.taskid == taskid)
                {
                    list = x.devlist;
                    break;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return list;
        }

        /// <summary>
        /// Copies the task's device entries into a new list, casting each one to
        /// TargetDistributeInfo. The cast relies on lstTgDev having been loaded with i_targetInfo
        /// true. With no match, the result is an empty list.
        /// </summary>
        private List<DataAccess.Model.TargetDistributeInfo> convToDistributeInfoList(int i_taskId, List<wkDevice> i_devList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            List<DataAccess.Model.TargetDistributeInfo> list = new List<DataAccess.Model.TargetDistributeInfo>();

            foreach (var x in i_devList)
            {
                if (x.taskid == i_taskId)
                {
                    foreach (var y in x.devlist)
                    {
                        list.Add((DataAccess.Model.TargetDistributeInfo)y);
                    }
                    break;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return list;
        }

        /// <summary>DamTask_TargetGroupテーブルから情報を取得する。</summary>
        /// <param name="i_strParm">検索対象のプレースホルダ羅列文字列</param>
        /// <param name="i_prms">0:TaskIDのリスト[ref] 1:対象端末情報リストのリスト[ref] </param>
        private List<wkGroup> getTargetGroup(string strPrms, SqlParameter[] prms)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            var retCol = new List<wkGroup>();

            string strSql = string.Format(SELECT_GROUP, strPrms);

            // クエリ発行
            using (var rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, strSql, prms))
            {
                while (rdr.Read())
                {
                    wkGroup wk = null;
                    int taskid = 0;

                    if (!rdr.IsDBNull(rdr.GetOrdinal(COLNAME_TASKID)))
                    {
                        taskid = rdr.GetInt32(rdr.GetOrdinal(COLNAME_TASKID));
                    }
                    // Groups group rows per TaskID with a linear scan of retCol, one wkGroup per
                    // task.
                    foreach (var x in retCol)
                    {
                        if (x.taskid == taskid)
                        {
                            wk = x;
                            break;
                        }
                    }
                    if (wk == null)
                    {
                        wk = new wkGroup();
                        wk.taskid = taskid;
                        retCol.Add(wk);
                    }

                    // Every row adds a group, even when GroupId or ParentGroupId is NULL and keeps
                    // its starting value.
                    wk.grplist.Add(this.convToTargetGroup(rdr));
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return retCol;
        }

        /// <summary>DamTask_TargetGroupテーブルから情報を取得する。</summary>
        /// <param name="rdr">対象グループ情報リーダ</param>
        private DataAccess.Model.TargetGroup convToTargetGroup(SqlDataReader rdr)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            var tgGroup = new DataAccess.Model.TargetGroup();

            // GroupID and ParentGroupID are each copied only when their column is not NULL.
            if (!rdr.IsDBNull(rdr.GetOrdinal(COLNMTG_GROUPID)))
            {
                tgGroup.GroupId = rdr.GetInt32(rdr.GetOrdinal(COLNMTG_GROUPID));
            }
            if (!rdr.IsDBNull(rdr.GetOrdinal(COLNMTG_PARENTGROUPID)))
            {
                tgGroup.ParentGroupId = rdr.GetInt32(rdr.GetOrdinal(COLNMTG_PARENTGROUPID));
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return tgGroup;
        }

        /// <summary>対象グループ情報IDリストから対象グループ情報リストを作成する。</summary>
        /// <param name="taskid">タスクID</param>
        /// <param name="grplist">対象グループ情報IDリスト</param>
        /// <returns>対象グループ情報リスト</returns>
        private List<DataAccess.Model.TargetGroup> convToGroupList(int taskid, List<wkGroup> grplist)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            List<DataAccess.Model.TargetGroup> list = new List<DataAccess.Model.TargetGroup>();

            // Returns the task's own group list, or a new empty list when the task has no group
            // rows.
            foreach (var x in grplist)
            {
                if (x.taskid == taskid)
                {
                    list = x.grplist;
                    break;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return list;
        }

        /// <summary>対象端末情報IDから対象端末情報を作成する。</summary>
        /// <param name="i_targetDevId">対象端末情報ID</param>
        /// <param name="i_rdr">対象端末情報リーダ</param>
        /// <returns>対象端末情報</returns>
        private DataAccess.Model.TargetDistributeInfo getTargetDistributeInfo(long i_targetDevId, SqlDataReader i_rdr)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            var tgDev = new DataAccess.Model.TargetDistributeInfo();

            // The object created just above is replaced by convToTargetInfo's result; only that
            // result is filled in and returned.
            tgDev = convToTargetInfo(i_rdr);

            // One parameter array, shared by the three reads below, all keyed by this device's
            // TaskTargetDeviceID.
            SqlParameter[] sqlParms = { new SqlParameter("@TaskTargetDeviceID", i_targetDevId)
                                      };

            tgDev.DistributeApplicationList = this.getAppWithLicense(sqlParms);
            tgDev.DistributeNativeOptionLicList = this.getNativeOption(sqlParms);
            tgDev.DistributeNativeOptionLicPackageList = this.getNativePackage(sqlParms);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return tgDev;
        }

        /// <summary>DamTask_TargetApplicationWithLicenseテーブルから情報を取得する。</summary>
        /// <param name="i_prms">対象端末情報ID</param>
        /// <returns>配布アプリケーションリスト</returns>
        private List<DataAccess.Model.TargetApplication> getAppWithLicense(SqlParameter[] i_prms)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            var colTgAppli = new List<DataAccess.Model.TargetApplication>();
            // クエリ発行
            using (var rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, SELECT_APPWITHLIC, i_prms))
            {
                // One TargetApplication per DamTask_TargetApplicationWithLicense row for this
                // device, in the order the server returns them.
                while (rdr.Read())
                {
                    colTgAppli.Add(this.convToTargetApp(rdr));
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return colTgAppli;
        }

        /// <summary>DamTask_TargetNativeOptionLicenseテーブルから情報を取得する。</summary>
        /// <param name="i_prms">対象端末情報ID</param>
        /// <returns>ネイティブ連携ライセンスリスト</returns>
        private List<DataAccess.Model.TargetNativeOptionLicense> getNativeOption(SqlParameter[] i_prms)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            var retCol = new List<DataAccess.Model.TargetNativeOptionLicense>();
            // クエリ発行
            using (var rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, SELECT_NATIVE, i_prms))
            {
                // One TargetNativeOptionLicense per row for this device.
                while (rdr.Read())
                {
                    retCol.Add(this.convToTargetNative(rdr));
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return retCol;
        }

        /// <summary>DamTask_TargetNativeOptionLicensePackageテーブルから情報を取得する。</summary>
        /// <param name="i_prms">対象端末情報ID</param>
        /// <returns>ネイティブ連携ライセンスアプリケーションパッケージリスト</returns>
        private List<DataAccess.Model.TargetNativeOptionLicPackage> getNativePackage(SqlParameter[] i_prms)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            var tgPack = new List<DataAccess.Model.TargetNativeOptionLicPackage>();
            // クエリ発行
            using (var rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, SELECT_NATIVEPACKAGE, i_prms))
            {
                // One TargetNativeOptionLicPackage per row for this device.
                while (rdr.Read())
                {
                    tgPack.Add(this.convToTargetNativePack(rdr));
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return tgPack;
        }

        /// <summary>DamTask_TargetApplicationWithLicenseテーブルから情報を取得する。</summary>
        /// <param name="i_rdr">配布アプリケーションリーダ</param>
        private DataAccess.Model.TargetApplication convToTargetApp(SqlDataReader i_rdr)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            var tgtApp = new DataAccess.Model.TargetApplication();

            // Each field is copied only when its column is not NULL.
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNAME_APPUNIQUEID)))
            {
                tgtApp.AppUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal(COLNAME_APPUNIQUEID));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNAME_LICENSEUNIQID)))
            {
                tgtApp.LicenseUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal(COLNAME_LICENSEUNIQID));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNAME_LICSELECTFLAG)))
            {
                tgtApp.LicenseSelectFlag = i_rdr.GetBoolean(i_rdr.GetOrdinal(COLNAME_LICSELECTFLAG));
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return tgtApp;
        }

        /// <summary>DamTask_TargetNativeOptionLicenseテーブルから情報を取得する。</summary>
        /// <param name="i_rdr">ネイティブ連携ライセンスリーダ</param>
        private DataAccess.Model.TargetNativeOptionLicense convToTargetNative(SqlDataReader i_rdr)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            var tgtNative = new DataAccess.Model.TargetNativeOptionLicense();

            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNAME_NATIVEAPPUNIQUEID)))
            {
                tgtNative.NativeAppUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal(COLNAME_NATIVEAPPUNIQUEID));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNAME_LICENSEUNIQID)))
            {
                // The LicenseUniqueID column maps back to NativeOptionLicUniqueID, mirroring
                // setToNativeOption.
                tgtNative.NativeOptionLicUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal(COLNAME_LICENSEUNIQID));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNAME_LICSELECTFLAG)))
            {
                tgtNative.LicenseSelectFlag = i_rdr.GetBoolean(i_rdr.GetOrdinal(COLNAME_LICSELECTFLAG));
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return tgtNative;
        }

        /// <summary>DamTask_TargetNativeOptionLicensePackageテーブルから情報を取得する。</summary>
        /// <param name="i_rdr">ネイティブ連携ライセンスアプリケーションパッケージリーダ</param>
        private DataAccess.Model.TargetNativeOptionLicPackage convToTargetNativePack(SqlDataReader i_rdr)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            var tgtPack = new DataAccess.Model.TargetNativeOptionLicPackage();

            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNAME_PACKNAME)))
            {
                tgtPack.PackageName = i_rdr.GetString(i_rdr.GetOrdinal(COLNAME_PACKNAME));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNAME_PACKUNIQUEID)))
            {
                // The PackageUniqueID column maps back to LicensePackageUniqueID, mirroring
                // setToNativePackage.
                tgtPack.LicensePackageUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal(COLNAME_PACKUNIQUEID));
            }
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(COLNAME_LICSELECTFLAG)))
            {
                tgtPack.LicenseSelectFlag = i_rdr.GetBoolean(i_rdr.GetOrdinal(COLNAME_LICSELECTFLAG));
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
            return tgtPack;
        }

        #endregion

        #region delete

        /// <summary>DamTask,DamTask_NotificationAddress,TBL_INST,TBL_NATIVE,TBL_START,TBL_TSKAPP,TBL_TGDEV,TBL_TGGRP、TBL_TSKAPPIDテーブルから情報を削除する。</summary>
        /// <param name="tran">トランザクション情報</param>
        /// <param name="i_taskIDs">paramプレスホルダ用タスクIDリスト</param>
        private void removeTask(SqlTransaction tran, List<int> i_taskIDs)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            StringBuilder strPrm = new StringBuilder();
            List<SqlParameter> colSqlParam = new List<SqlParameter>();

            // i counts IDs within the current chunk, not across the whole list. Parameter names
            // restart at @TaskID1 for each chunk, which is valid because every chunk is a separate
            // command.
            int i = 0;
            foreach (var taskID in i_taskIDs)
            {
                i++;
                strPrm.Append(COMMA + PFX + COLNMTD_TASKID + i.ToString());
                colSqlParam.Add(new SqlParameter(PFX + COLNMTD_TASKID + i.ToString(), taskID));

                // Sends a full chunk and resets the buffers. With 1501 IDs, the first 1500 are
                // deleted here and the last one after the loop.
                if (i >= SQLPARAM_LIMIT)
                {
                    removeTaskInfo(tran, strPrm.ToString(), colSqlParam.ToArray());
                    // Empties the builder in place so the next chunk starts with no placeholders.
                    strPrm.Remove(0, strPrm.Length);
                    colSqlParam.Clear();
                    i = 0;
                }
            }

            // Sends the partial last chunk. An empty input leaves i at 0, so no statement runs.
            if (i > 0)
            {
                removeTaskInfo(tran, strPrm.ToString(), colSqlParam.ToArray());
                colSqlParam.Clear();
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>DamTask,DamTask_NotificationAddress,TBL_INST,TBL_NATIVE,TBL_START,TBL_TSKAPP,TBL_TGDEV,TBL_TGGRP、TBL_TSKAPPIDテーブルから情報を削除する。</summary>
        /// <param name="tran">トランザクション情報</param>
        /// <param name="strpram">params用文字列</param>
        /// <param name="sqlprms">params用SqlParameter文字列</param>
        private void removeTaskInfo(SqlTransaction tran, string strpram, SqlParameter[] sqlprms)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            // DamTask情報削除
            string strSql = string.Format(DELETE_TASK, strpram.Substring(COMMA.Length));
            // Runs through Utility.ExecuteNonQuery, not SqlHelper, inside the caller's
            // transaction. The statement deletes matching rows from DamTask only.
            Utility.ExecuteNonQuery(tran, CommandType.Text, strSql, sqlprms);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exit, SrvcTrace.TraceOutString());
        }

        #endregion

        #endregion
    }
}
