/*
 * Reads and writes device rows in the DamDevice table and their schema-version rows in
 * DamDevice_SchemaVersion through SqlHelper and Utility. Each public method wraps a SqlException
 * as SrvcDataBaseException and any other failure as SrvcGeneralException, tagged with its own
 * ApiCode; Set lets SrvcException pass through unwrapped. Enum copies the caller's filter and
 * splits long device-ID lists into chunks of 1500. For each chunk, enumSql builds a parameterised
 * SELECT that enumDevices runs: convertToInfo maps each row, then enumSchemaVersion loads that
 * device's Configuration and UserPreferences versions. Set runs the DamSP_SetDevice procedure
 * through setDeviceInfo, then replaces the device's schema-version rows through setSchemaVersion
 * and addSchemaVersion, all in one transaction. Remove deletes in batches within one transaction,
 * and the flag methods read or update DISVersion, IsWLS, IsEagle and IsLEA, where IsWLS and
 * IsEagle only change while the stored value is false or NULL.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using System.Data.SqlClient;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;

using System.Data;
using Selnevel.ManagementConsole.DbUtility;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// デバイスクラス
    /// </summary>
    public class Device : IDevice
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Device()
        {
            // Starts tracing for this class, passing the information XML file name from the shared
            // definitions. The class has no instance fields, so an instance holds no connection or
            // data between calls and each method opens its own connection or reader.
            SrvcTrace.TraceStart(
                typeof(Device),
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }
        #endregion

        #region テーブル名,カラム名,パラメータ名定義
        /// <summary>
        /// テーブル名(DamDevice)
        /// </summary>
        private const string  TBL_DEVICE = "DamDevice";

        /// <summary>
        /// テーブル名(DamInstalledApplication)
        /// </summary>
        private const string TBL_INSTAPP = "DamInstalledApplication";
        
        /// <summary>
        /// Table holding one row per device, schema type and schema version; setSchemaVersion and
        /// addSchemaVersion write it and enumSchemaVersion reads it.
        /// </summary>
        private const string TBL_DEVICESCHEMAVERSION = "DamDevice_SchemaVersion";

        /// <summary>
        /// カラム名(DeviceID)
        /// </summary>
        private const string DEV_DEVICEID = "DeviceID";

        /// <summary>
        /// カラム名(DeviceSerialNumber)
        /// </summary>
        private const string DEV_DEVICESERIALNUMBER = "DeviceSerialNumber";

        /// <summary>
        /// カラム名(JVMVersion)
        /// </summary>
        private const string DEV_JVMVERSION = "JVMVersion";

        /// <summary>
        /// カラム名(LogInfoURL)
        /// </summary>
        private const string DEV_LOGINFOURL = "LogInfoURL";

        /// <summary>
        /// カラム名(DevInfoURL)
        /// </summary>
        private const string DEV_DEVINFOURL = "DevInfoURL";

        /// <summary>
        /// カラム名(DeviceSpecificationID)
        /// </summary>
        private const string DEV_DEVICESPECIFICATIONID = "DeviceSpecificationID";

        /// <summary>
        /// カラム名(DISVersion)
        /// </summary>
        private const string DEV_DISVERSION = "DISVersion";

        /// <summary>
        /// カラム名(DIS2Version)
        /// </summary>
        private const string DEV_DIS2VERSION = "DIS2Version";

        /// <summary>
        /// アプリケーション情報更新日
        /// </summary>
        private const string DEV_APPINFODATE = "AppInfoDate";

        /// <summary>
        /// カラム名(IsWLS)
        /// </summary>
        private const string DEV_ISWLS = "IsWLS";

        /// <summary>
        /// カラム名(IsEagle)
        /// </summary>
        private const string DEV_ISEAGLE = "IsEagle";

        /// <summary>
        /// カラム名(IsLEA)
        /// </summary>
        private const string DEV_ISLEA = "IsLEA";

        /// <summary>
        /// Column holding an EagleServiceType value as an integer; setDeviceInfo sends it as an int
        /// and convertToInfo casts the stored int back to the enum.
        /// </summary>
        private const string DEV_EAGLESUPPORTSERVICES = "EagleSupportServices";

        /// <summary>
        /// カラム名(AppUniqueID)
        /// </summary>
        private const string INSTAPP_APPUNIQUEID = "AppUniqueID";

        /// <summary>
        /// カラム名(DeviceID)
        /// </summary>
        private const string INSTAPP_DEVICEID = "DeviceID";

        /// <summary>
        /// カラム名(DeviceID)
        /// </summary>
        private const string DEVSCHEMAVER_DEVICEID = "DeviceID";

        /// <summary>
        /// Column telling which EagleServiceType a schema version belongs to; addSchemaVersion
        /// writes it and enumSchemaVersion filters on it, both through an Int parameter.
        /// </summary>
        private const string DEVSCHEMAVER_SCHEMATYPE = "SchemaType";

        /// <summary>
        /// Column read by enumSchemaVersion, which skips rows where it is NULL, and written by
        /// addSchemaVersion, which never sends a null or empty string.
        /// </summary>
        private const string DEVSCHEMAVER_SCHEMAVERSION = "SchemaVersion";

        /// <summary>
        /// 件数取得時カラム名
        /// </summary>
        private const string COL_TMP_COUNT = "SelItemCount";

        /// <summary>
        /// DeviceID の長さ
        /// </summary>
        private const int LENGTH_DEVICEID = 8;

        /// <summary>
        /// DeviceSerialNumberの長さ
        /// </summary>
        private const int LENGTH_DEVICESERIALNUMBER = 36;

        /// <summary>
        /// JVMVersionの長さ
        /// </summary>
        private const int LENGTH_JVMVERSION = 64;

        /// <summary>
        /// LogInfoURLの長さ
        /// </summary>
        private const int LENGTH_LOGINFOURL = 256;

        /// <summary>
        /// DevInfoURLの長さ
        /// </summary>
        private const int LENGTH_DEVINFOURL = 256;

        /// <summary>
        /// DeviceSpecificationIDの長さ
        /// </summary>
        private const int LENGTH_DEVICESPECIFICATIONID = 64;

        /// <summary>
        /// DISVersionの長さ
        /// </summary>
        private const int LENGTH_DISVERSION = 64;

        /// <summary>
        /// DIS2Versionの長さ
        /// </summary>
        private const int LENGTH_DIS2VERSION = 64;

        /// <summary>
        /// Passwordの長さ
        /// </summary>
        private const int LENGTH_PASSWORD = 256;

        /// <summary>
        /// ApplicationIDの長さ
        /// </summary>
        private const int LENGTH_APPLICATIONID = 8;

        /// <summary>
        /// SchemaVersionの長さ
        /// </summary>
        private const int LENGTH_SCHEMAVERSION = 20;

        /// <summary>
        /// カンマ
        /// </summary>
        private const string COMMA = ",";

        /// <summary>
        /// AND+IN
        /// </summary>
        private const string AND_IN = " AND {0} IN ({1}) ";

        /// <summary>
        /// パラメータ接頭語
        /// </summary>
        private const string PFX = "@";

        /// <summary>
        /// UID付き
        /// </summary>
        private const string P_UID = "UID";
        #endregion

        #region SQL
        /// <summary>
        /// SELECT文(BASE)
        /// </summary>
        private const string SELECT_BASE = "SELECT * FROM DamDevice";

        /// <summary>
        /// SELECT文(ALL)
        /// </summary>
        private const string SELECT_ALL = "SELECT * FROM DamDevice WHERE 1=1 ";

        /// <summary>
        /// SQLテンプレート(デバイスID)
        /// </summary>
        private const string SQL_DEVIDS = " AND DeviceID IN ({0})";

        /// <summary>
        /// 削除SQL
        /// </summary>
		private const string DELETE_RECORD = "DELETE FROM DamDevice WHERE DeviceID IN ({0})";

        /// <summary>
        /// SQLテンプレート(インストールアプリケーション)
        /// </summary>
        private const string FLT_APP =
            " AND EXISTS " +
            " ( SELECT DeviceID,COUNT(*) FROM DamInstalledApplication WHERE AppUniqueID IN ({0}) " +
            " AND DamInstalledApplication.DeviceID = DamDevice.DeviceID GROUP BY DeviceID HAVING COUNT(*) = {1} )";

        /// <summary>
        /// 更新SQL文_DISVersion
        /// </summary>
        private const string SQL_SET_DISVERSION = "UPDATE DamDevice SET DISVersion = @DISVersion WHERE (DeviceID = @DeviceID)";

        /// <summary>
        /// 取得SQL文_DISVersion
        /// </summary>
        private const string SQL_GET_DISVERSION = "SELECT DISVersion FROM DamDevice WHERE (DeviceID = @DeviceID)";

        /// <summary>
        /// 更新SQL文_IsWLS
        /// </summary>
        private const string SQL_SET_ISWLS = "UPDATE DamDevice SET IsWLS = @IsWLS WHERE (DeviceID = @DeviceID)";

        /// <summary>
        /// 取得SQL文_IsWLS
        /// </summary>
        private const string SQL_GET_ISWLS = "SELECT IsWLS FROM DamDevice WHERE (DeviceID = @DeviceID)";

        /// <summary>
        /// 更新SQL文_IsEagle
        /// </summary>
        private const string SQL_UPDATE_ISEAGLE = "IF (SELECT COUNT(DeviceID) FROM DamDevice WHERE DeviceID=@DeviceID AND (IsEagle IS NULL OR IsEagle=0)) <> 0 UPDATE DamDevice SET IsEagle = @IsEagle WHERE (DeviceID = @DeviceID)";

        /// <summary>
        /// 更新SQL文_IsLEA
        /// </summary>
        private const string SQL_SET_ISLEA = "UPDATE DamDevice SET IsLEA = @IsLEA WHERE (DeviceID = @DeviceID)";

        /// <summary>
        /// ストアド名(DamSP_SetDevice)
        /// </summary>
        private const string SP_SETDEV = "DamSP_SetDevice";

        /// <summary>
        /// First half of the replace done by setSchemaVersion: every schema-version row of the
        /// device is removed, whatever its type, before any new row is inserted.
        /// </summary>
        private const string SQL_DEL_SCHEMAVERSION =
            " DELETE FROM DamDevice_SchemaVersion WHERE DeviceID = @DeviceID";

        private const string SQL_INSERT_SCHEMAVERSION =
            " INSERT INTO  DamDevice_SchemaVersion ( DeviceID , SchemaType , SchemaVersion ) " +
            " VALUES  ( @DeviceID , @SchemaType , @SchemaVersion ) ";

        /// <summary>
        /// Filters on both device and schema type, so enumDevices runs it twice per device; it has
        /// no ORDER BY, so the versions come back in whatever order the server returns them.
        /// </summary>
        private const string SQL_SELECT_SCHEMAVERSION =
            " SELECT DeviceID , SchemaType , SchemaVersion FROM DamDevice_SchemaVersion " +
            " WHERE DeviceID = @DeviceID AND SchemaType = @SchemaType";

        /// <summary>
        /// LEAデバイス件数取得SQL
        /// </summary>
        private const string SQL_SELECT_DEVICE_LEA =
            " SELECT COUNT(DeviceID) AS SelItemCount FROM DamDevice WHERE IsLEA = '1' ";

        /// <summary>SQL(DebugCommand使用)の引数最大数</summary>
        private const int SQLPARAM_LIMIT = 1500;
        #endregion

        #region エラーメッセージ
        /// <summary>
        /// i_Filterが NULL のエラーメッセージ
        /// </summary>
        private const string ERR_PARAM_NULL = "Parameter is null";

        /// <summary>
        /// DeviceIDが0　エラーメッセージ
        /// </summary>
        private const string ERR_DEVICEID = "DeviceID <= 0";

        /// <summary>
        /// SELECTダンプ出力用メッセージ
        /// </summary>
        private const string MSG_DUMP = "=>Selnevel.ManagementConsole.Plugin.SqlHelper.ExecuteReader()";

        /// <summary>
        /// 一般エラーメッセージ
        /// </summary>
        private const string ERR_GENERAL = "general error.";

        /// <summary>
        /// SQLエラーメッセージ
        /// </summary>
        private const string ERR_MSG_DATABASE = "dataBase error.";

        /// <summary>
        /// メッセージ(SELECT文実行)
        /// </summary>
        private const string MSG_EXECUTEREADER = "=>Selnevel.ManagementConsole.Plugin.SqlHelper.ExecuteReader()";

        /// <summary>
        /// メッセージ(SELECT文実行)
        /// </summary>
        private const string MSG_EXECUTESCALAR = "=>Selnevel.ManagementConsole.Plugin.SqlHelper.ExecuteScalar()";

        /// <summary>
        /// メッセージ(SELECT文実行)
        /// </summary>
        private const string MSG_EXECUTENONQUERY = "=>Selnevel.ManagementConsole.Plugin.SqlHelper.ExecuteNonQuery()";
        /// <summary>
        /// エラーメッセージ：Registration数オーバー
        /// </summary>
        private const string ERR_MSG_OVERLIMIT = "Application Registration Count is Over";
        #endregion

        #region デバイス列挙
        /// <summary>
        /// デバイス情報を列挙する
        /// </summary>
        /// <param name="i_Filter">フィルタ</param>
        /// <returns>デバイスリスト</returns>
        public List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device> Enum(DeviceFilter i_Filter)
        {
            // Each public method writes the entry trace first and the exit trace in its finally
            // block, so the exit line is written even when an exception leaves the method.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceInString());
            // Collects the devices of every chunk in chunk order; it stays empty when nothing
            // matches.
            List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device> devs = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device>();

            // Only SqlException gets the database error type; anything else, including a failure
            // while copying the filter below, becomes SrvcGeneralException with the Enum ApiCode.
            try
            {
                //--------------------------------
                // バイナリシリアライズ+デシリアライズ
                // -- インスタンスが別になっているのでトラックしない
                //--------------------------------
                DeviceFilter filter = null;
                // The filter is round-tripped through BinaryFormatter to get a deep copy, so the
                // DeviceIDs replacements made below change only the copy and never the caller's
                // filter or its list. A DeviceFilter that BinaryFormatter cannot serialize makes
                // this throw, which surfaces as SrvcGeneralException.
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    bf.Serialize(ms, i_Filter);
                    // Rewinds the stream so Deserialize reads from the start of what Serialize has
                    // just written.
                    ms.Position = 0;
                   filter = (DeviceFilter)bf.Deserialize(ms);
                }
                // A missing list is treated like an empty one, so the single-query branch below
                // runs instead of the chunked one.
                if (filter.DeviceIDs == null)
                {
                    filter.DeviceIDs = new List<long>();
                }
                //不揮発列挙(無条件 or デバイスIDのみ指定)
                if (filter.DeviceIDs.Count == 0)
                {
                    // With no device IDs there is only one query; an app filter in the copy still
                    // applies through enumSql.
                    devs.AddRange(enumSql(filter));

                }
				else
				{
					// Keeps the full list while filter.DeviceIDs is pointed at one slice after
					// another.
					List<long> devidList = filter.DeviceIDs;
					// Number of chunks, rounded up: for 3200 IDs, 3200 / 1500 gives 2 and the
					// remainder of 200 adds one, so count is 3.
					int count = devidList.Count / SQLPARAM_LIMIT;
					if (devidList.Count % SQLPARAM_LIMIT > 0) count++;

					// Length of each slice; it stays 1500 unless the last chunk is shorter.
					int idx = SQLPARAM_LIMIT;
					for (int i = 0; i < count; i++)
					{
						// Only the last chunk can be shorter. With 3200 IDs it is cut to 3200 %
						// 1500 = 200, so the slices start at 0, 1500 and 3000. With exactly 3000
						// IDs the remainder is 0, count is 2 and both slices keep 1500.
						if (i.Equals(count - 1) && devidList.Count % SQLPARAM_LIMIT > 0)
						{
							idx = devidList.Count % SQLPARAM_LIMIT;
						}

						// GetRange returns a new list holding the slice, so the Clear below
						// empties only that slice and devidList stays whole for the next
						// iteration. SQL Server accepts at most 2100 parameters per request, and
						// every chunk's query also carries one parameter per app ID.
						filter.DeviceIDs = devidList.GetRange(i * SQLPARAM_LIMIT, idx);
						// No transaction is passed to the chunk queries, so each chunk reads the
						// table as it is when its own query runs.
						devs.AddRange(enumSql(filter));
						filter.DeviceIDs.Clear();
					}
				}
            }
            catch (SqlException se)
            {
                // The trace gets the original SqlException before it is wrapped; the inner
                // exception is kept on the wrapper.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(se));
                throw new SrvcDataBaseException(
                    ModuleErrId.SqlServerDal,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.Enum,
                    ERR_MSG_DATABASE, se);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                    ModuleErrId.SqlServerDal,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.Enum,
                    ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString());
            }
            // Returned after the finally block has written the exit trace.
            return devs;
        }
        #endregion

        #region デバイス設定
        /// <summary>
        /// デバイス情報を設定/変更する
        /// </summary>
        /// <param name="i_deviceInfo">デバイス情報</param>
        public void Set(
            Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device i_deviceInfo,
            DeviceFunctionInfoTypeEcommSchemaVersion i_schemaVersion)
        {
            // Unlike the flag methods, Set validates inside the try, so the two parameter
            // exceptions below go through the catch clauses before they reach the caller.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceInString());
            try
            {
                // 引数チェック
                //   i_DeviceInfo
                if (i_deviceInfo == null)
                {
                    // i_schemaVersion is not checked here because setSchemaVersion accepts null
                    // and then just clears the device's schema versions.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "throw SrvcInvalidParametertException.");
                    throw new SrvcInvalidParametertException(
                        ModuleErrId.SqlServerDal,
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.Set,
                        ERR_PARAM_NULL);
                }
                //    DeviceID
                if (i_deviceInfo.DeviceID <= 0)
                {
                    // Zero and negative IDs are rejected before any connection is opened.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "throw SrvcInvalidParametertException.");
                    throw new SrvcInvalidParametertException(
                        ModuleErrId.SqlServerDal,
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.Set,
                        ERR_DEVICEID);
                }

                // setDeviceInfo takes a list, so the single device is wrapped in a one-item list.
                List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device> setList = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device>();
                setList.Add(i_deviceInfo);

                // One connection and one transaction cover the procedure call and every
                // schema-version delete and insert.
                using (SqlConnectionFacade con = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    using (SqlTransaction tran = con.BeginTransaction())
                    {
                        try
                        {
                            // The device row is written first, then the schema versions. Both use
                            // tran, so if any statement fails the Rollback below undoes both, and
                            // the device never keeps new values alongside old versions or the
                            // reverse.
                            setDeviceInfo(tran, setList);
                            setSchemaVersion(tran, i_deviceInfo.DeviceID, i_schemaVersion);
                            // Commits only after both steps have succeeded.
                            tran.Commit();
                        }
                        catch (Exception)
                        {
                            // Rolls back before rethrowing the original exception, which the outer
                            // handlers then sort by type.
                            tran.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                // An SrvcException is rethrown unchanged, so the general handler below does not
                // wrap it a second time.
                throw;
            }
            catch (SqlException se)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(se));
                throw new SrvcDataBaseException(
                    ModuleErrId.SqlServerDal,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.Set,
                    ERR_MSG_DATABASE, se);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                    ModuleErrId.SqlServerDal,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.Set,
                    ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region デバイス削除
        /// <summary>
        /// デバイス情報を削除する
        /// </summary>
        /// <param name="i_DeviceIDs">削除するデバイスID</param>
        public void Remove(List<long> i_DeviceIDs)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceInString());
            // devids collects the comma-led parameter-name list of the current batch and parms the
            // matching values; counter counts IDs in the batch and also numbers the names.
            System.Text.StringBuilder devids = new System.Text.StringBuilder();
            List<System.Data.SqlClient.SqlParameter> parms = new List<System.Data.SqlClient.SqlParameter>();
            int counter = 0;
            try
            {
                // All batches share one transaction, so either every listed device is deleted or,
                // on any failure, none is.
                using (SqlConnectionFacade sqlConect = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    using (SqlTransaction tran = sqlConect.BeginTransaction())
                    {
                        try
                        {
                            // A null list makes this foreach throw NullReferenceException, which
                            // is rolled back and surfaces as SrvcGeneralException. An empty list
                            // runs no DELETE and just commits.
                            foreach (long backupId in i_DeviceIDs)
                            {
                                counter++;

                                // DeviceIのSQLと引数を設定
                                devids.Append("," + PFX + P_UID + counter.ToString());
                                // Names run @UID1, @UID2 and so on; they restart at @UID1 in each
                                // batch because counter is reset after a flush.
                                parms.Add(new System.Data.SqlClient.SqlParameter(PFX + P_UID + counter.ToString(), backupId));

                                // クエリ最大実行数に達した場合はクエリが実行
                                if (counter >= SQLPARAM_LIMIT)
                                {
                                    // Substring drops the leading comma that every Append adds,
                                    // turning ",@UID1,@UID2" into "@UID1,@UID2" inside the IN
                                    // list.
                                    string sql = String.Format(DELETE_RECORD, devids.ToString().Substring(COMMA.Length));
                                    // With 3001 IDs this runs after the 1500th and the 3000th ID,
                                    // and the last ID is sent by the final block below.
                                    SqlHelper.ExecuteNonQuery(tran, CommandType.Text, sql, parms.ToArray());
                                    // Both buffers and the counter are reset so the next batch
                                    // starts a fresh IN list.
                                    devids.Remove(0, devids.Length);
                                    parms.Clear();
                                    counter = 0;
                                }
                            }

                            // クエリ実行
                            if (counter > 0)
                            {
                                // Sends the partial last batch; when the count was an exact
                                // multiple of 1500, counter is 0 here and nothing more runs.
                                string sql = String.Format(DELETE_RECORD, devids.ToString().Substring(COMMA.Length));
                                SqlHelper.ExecuteNonQuery(tran, CommandType.Text, sql, parms.ToArray());
                            }

                            // Reached only after every batch has run without error.
                            tran.Commit();
                            parms.Clear();
                        }
                        catch (Exception)
                        {
                            // Undoes every batch already deleted in this call before the exception
                            // moves on to the outer handlers.
                            tran.Rollback();
                            parms.Clear();
                            throw;
                        }
                    }
                }
            }
            catch (SqlException se)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(se));
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.Remove,
                        ERR_MSG_DATABASE, se);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.Remove,
                        ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region DIS Versionを更新する
        /// <summary>
        /// DIS Versionを更新する
        /// </summary>
        /// <param name="i_DeviceID">DeviceID</param>
        /// <param name="i_DISVersion">DIS Version</param>
        public void SetDISVersion(long i_DeviceID, string i_DISVersion)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceInString());

            //DeviceIDチェック
            if (i_DeviceID <= 0)
            {
                // The check sits outside the try, so this SrvcInvalidParametertException reaches
                // the caller as it is, without the database or general wrapper.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "throw SrvcInvalidParametertException.");
                throw new SrvcInvalidParametertException(
                    ModuleErrId.SqlServerDal,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.SetDISVersion,
                    ERR_DEVICEID);
            }

            try
            {
                // The single UPDATE still runs in its own transaction and is committed or rolled
                // back explicitly.
                using (SqlConnectionFacade con = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    using (SqlTransaction tran = con.BeginTransaction())
                    {
                        try
                        {
                            // 引数設定
                            SqlParameter[] prmRecord = new System.Data.SqlClient.SqlParameter[2];
                            // BigInt carries the long DeviceID and NVarChar carries the version
                            // string.
                            prmRecord[0] = new SqlParameter("@DeviceID", SqlDbType.BigInt);
                            prmRecord[1] = new SqlParameter("@DISVersion", SqlDbType.NVarChar);
                            prmRecord[0].Value = i_DeviceID;
                            prmRecord[1].Value = i_DISVersion;

                            // DBアップデート
                            int flg;
                            // The UPDATE never inserts; a device with no DamDevice row is left
                            // without a row.
                            flg = Utility.ExecuteNonQuery(
                                tran,
                                CommandType.Text,
                                SQL_SET_DISVERSION, prmRecord);
                            // A zero result is only traced as an unregistered device; the method
                            // still commits and returns normally, so callers get no signal.
                            if (flg == 0)
                            {
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, "The device is not registered.");
                            }

                            tran.Commit();
                        }
                        catch (Exception)
                        {
                            // Rolls back, then the exception is wrapped by the handlers below
                            // according to its type.
                            tran.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (SqlException se)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(se));
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.SetDISVersion,
                        ERR_MSG_DATABASE, se);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.SetDISVersion,
                        ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region DIS Versionを取得する
        /// <summary>
        /// DIS Versionを取得する
        /// </summary>
        /// <param name="i_DeviceID">DeviceID</param>
        /// <returns>DIS Version</returns>
        public string GetDISVersion(long i_DeviceID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceInString());

            //DeviceIDチェック
            if (i_DeviceID <= 0)
            {
                // Validation is outside the try, so this exception reaches the caller unwrapped.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "throw SrvcInvalidParametertException.");
                throw new SrvcInvalidParametertException(
                    ModuleErrId.SqlServerDal,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.GetDISVersion,
                    ERR_DEVICEID);
            }

            // Stays empty when the device has no row or its DISVersion is NULL, so callers cannot
            // tell those cases apart from a stored empty string.
            string ret = string.Empty;
            try
            {
                // 引数設定
                SqlParameter[] prmRecord = new System.Data.SqlClient.SqlParameter[1];
                prmRecord[0] = new SqlParameter("@DeviceID", SqlDbType.BigInt);
                // The query runs through the connection name without a transaction and reads at
                // most one row.
                prmRecord[0].Value = i_DeviceID;

                // 対象デバイスのDIS Versionを取得する
                using (SqlDataReader rdr = SqlHelper.ExecuteReader(
                    SqlHelper.SQL_CONNECTION_NAME, CommandType.Text,
                    SQL_GET_DISVERSION, prmRecord))
                {
                    if (rdr.Read())
                    {
                        // The column is found by name, so the text of SQL_GET_DISVERSION must keep
                        // selecting DISVersion under that name.
                        if (!rdr.IsDBNull(rdr.GetOrdinal(DEV_DISVERSION)))
                        {
                            ret = rdr.GetString(rdr.GetOrdinal(DEV_DISVERSION));
                        }
                    }
                }
            }
            catch (SqlException se)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(se));
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.GetDISVersion,
                        ERR_MSG_DATABASE, se);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.GetDISVersion,
                        ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString());
            }

            return ret;
        }
        #endregion

        #region IsWLSを更新する
        /// <summary>
        /// IsWLSを更新する
        /// </summary>
        /// <param name="i_DeviceID">DeviceID</param>
        /// <param name="i_IsWLS">IsWLS</param>
        public void SetIsWLS(long i_DeviceID, bool i_IsWLS)
        {
            // Reads the current flag and, if allowed, updates it within one transaction, so the
            // check and the write are committed together.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceInString());

            //DeviceIDチェック
            if (i_DeviceID <= 0)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "throw SrvcInvalidParametertException.");
                throw new SrvcInvalidParametertException(
                    ModuleErrId.SqlServerDal,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.SetIsWLS,
                    ERR_DEVICEID);
            }

            try
            {
                using (SqlConnectionFacade con = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    using (SqlTransaction tran = con.BeginTransaction())
                    {
                        try
                        {
                            // 引数設定
                            SqlParameter[] prmRecord = new System.Data.SqlClient.SqlParameter[2];
                            // The same two parameters serve the SELECT, which only uses @DeviceID,
                            // and the UPDATE.
                            prmRecord[0] = new SqlParameter("@DeviceID", SqlDbType.BigInt);
                            prmRecord[1] = new SqlParameter("@IsWLS", SqlDbType.Bit);
                            prmRecord[0].Value = i_DeviceID;
                            prmRecord[1].Value = i_IsWLS;

                            // Decides whether to write. A stored true stays true whatever i_IsWLS
                            // is; a stored false or NULL is overwritten with i_IsWLS, even with
                            // false again. A missing device leaves this false.
                            bool updateFlg = false;
                            // 対象デバイスのIsWLSを取得する
                            using (SqlDataReader rdr = SqlHelper.ExecuteReader(
                                tran, CommandType.Text,
                                SQL_GET_ISWLS, prmRecord))
                            {
                                // Only the first row is looked at; DeviceID is the lookup key for
                                // a single device.
                                if (rdr.Read())
                                {
                                    if (!rdr.IsDBNull(rdr.GetOrdinal(DEV_ISWLS)))
                                    {
                                        // 対象デバイスのIsWLSが false の場合のみ、IsWLSを更新する。
                                        if (!rdr.GetBoolean(rdr.GetOrdinal(DEV_ISWLS)))
                                        {
                                            updateFlg = true;
                                        }
                                    }
                                    else
                                    {
                                        // 対象デバイスのIsWLSが NULL の場合のみ、IsWLSを更新する。
                                        updateFlg = true;
                                    }
                                }
                                else
                                {
                                    // An unknown device is only traced; the transaction is still
                                    // committed with no change.
                                    SrvcTrace.WriteLine(
                                        SrvcTrace.TraceLevel.Leave, "The device is not registered.");
                                }
                            }

                            // The reader's using block has closed it before this runs; without
                            // MARS, a connection cannot run another command while a reader is open
                            // on it.
                            if (updateFlg)
                            {
                                Utility.ExecuteNonQuery(
                                    tran,
                                    CommandType.Text,
                                    SQL_SET_ISWLS, prmRecord);
                            }

                            // Commits even when no update was made, which just ends the read-only
                            // transaction.
                            tran.Commit();
                        }
                        catch (Exception)
                        {
                            // Rolls back the read and any update before the outer handlers wrap
                            // the exception.
                            tran.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (SqlException se)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(se));
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.SetIsWLS,
                        ERR_MSG_DATABASE, se);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.SetIsWLS,
                        ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region IsEagleを更新する
        /// <summary>
        /// IsEagleを更新する
        /// </summary>
        /// <param name="i_DeviceID">DeviceID</param>
        /// <param name="i_IsEagle">IsEagle</param>
        public void SetIsEagle(long i_DeviceID, bool i_IsEagle)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceInString());

            //DeviceIDチェック
            if (i_DeviceID <= 0)
            {
                // Validation is outside the try, so this exception reaches the caller unwrapped.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "throw SrvcInvalidParametertException.");
                throw new SrvcInvalidParametertException(
                    ModuleErrId.SqlServerDal,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.SetIsEagle,
                    ERR_DEVICEID);
            }

            try
            {
                using (SqlConnectionFacade con = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    using (SqlTransaction tran = con.BeginTransaction())
                    {
                        try
                        {
                            // 引数設定
                            SqlParameter[] prmRecord = new System.Data.SqlClient.SqlParameter[2];
                            prmRecord[0] = new SqlParameter("@DeviceID", SqlDbType.BigInt);
                            // Bit carries the boolean; @DeviceID is used twice by the SQL, in the
                            // IF check and in the UPDATE.
                            prmRecord[1] = new SqlParameter("@IsEagle", SqlDbType.Bit);
                            prmRecord[0].Value = i_DeviceID;
                            prmRecord[1].Value = i_IsEagle;

                            // The IF in the SQL puts the check and the update in one batch. The
                            // UPDATE runs only when the device exists with IsEagle NULL or 0, so a
                            // stored 1 is never cleared. For example, stored 1 and a call with
                            // false give a count of 0 and no change, while stored NULL and a call
                            // with true give a count of 1 and set 1. A missing device gives 0, so
                            // nothing happens and no error is raised.
                            Utility.ExecuteNonQuery(
                                tran,
                                CommandType.Text,
                                SQL_UPDATE_ISEAGLE, prmRecord);

                            // Commits whether or not the conditional UPDATE changed a row.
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
            catch (SqlException se)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(se));
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.SetIsEagle,
                        ERR_MSG_DATABASE, se);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.SetIsEagle,
                        ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        /// <summary>
        /// IsLEAを更新する
        /// </summary>
        /// <param name="i_DeviceID">DeviceID</param>
        /// <param name="i_IsLEA">IsLEA</param>
        public void SetIsLEA(long i_DeviceID, bool i_IsLEA)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceInString());

            //DeviceIDチェック
            if (i_DeviceID <= 0)
            {
                // Validation is outside the try, so this exception reaches the caller unwrapped.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "throw SrvcInvalidParametertException.");
                throw new SrvcInvalidParametertException(
                    ModuleErrId.SqlServerDal,
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.SetIsLEA,
                    ERR_DEVICEID);
            }

            try
            {
                // 引数設定
                SqlParameter[] prmRecord = new System.Data.SqlClient.SqlParameter[2];
                // Unlike SetIsWLS and SetIsEagle, the flag is written unconditionally, so it can
                // be set back to false.
                prmRecord[0] = new SqlParameter("@DeviceID", SqlDbType.BigInt);
                prmRecord[1] = new SqlParameter("@IsLEA", SqlDbType.Bit);
                prmRecord[0].Value = i_DeviceID;
                prmRecord[1].Value = i_IsLEA;

                // No connection or transaction is opened in this method; null is passed in the
                // transaction argument. The result is not checked, so an unknown DeviceID, which
                // matches no row, raises no error here.
                Utility.ExecuteNonQuery(
                         null,
                         CommandType.Text,
                         SQL_SET_ISLEA, prmRecord);
            }
            catch (SqlException se)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(se));
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.SetIsLEA,
                        ERR_MSG_DATABASE, se);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.SetIsLEA,
                        ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// LEAデバイス存在チェック
        /// </summary>
        /// <returns>true:LEAデバイスの件数>0 / false:それ以外</returns>
        public bool CheckLEADevice()
        {
            // Reads one count through the connection name without a transaction.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceInString());

            bool exist = false;

            try
            {
                // LEAデバイスの件数を取得する
                using (SqlDataReader rdr = SqlHelper.ExecuteReader(
                    SqlHelper.SQL_CONNECTION_NAME, CommandType.Text,
                    SQL_SELECT_DEVICE_LEA, (SqlParameter[])null))
                {
                    // COUNT always yields exactly one row, so Read succeeds even when the table is
                    // empty and gives 0. The query compares the IsLEA column with the text '1',
                    // which SQL Server converts for the comparison.
                    if (rdr.Read())
                    {
                        // COUNT returns an int, so GetInt32 matches its type; any value above 0
                        // means at least one device has IsLEA set.
                        if (!rdr.IsDBNull(rdr.GetOrdinal(COL_TMP_COUNT)) &&
                            rdr.GetInt32(rdr.GetOrdinal(COL_TMP_COUNT)) > 0)
                        {
                            // Stays false on a zero count, so an empty table and a table without
                            // LEA devices give the same answer.
                            exist = true;
                        }
                    }
                }
            }
            catch (SqlException se)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(se));
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.CheckLEADevice,
                        ERR_MSG_DATABASE, se);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode.Device.CheckLEADevice,
                        ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString());
            }

            return exist;
        }

        #region インターナルルーチン
        /// <summary>
        /// 指示された条件にマッチするレコードを列挙して返す
        /// </summary>
        /// <param name="i_Filter">列挙条件</param>
        /// <returns>デバイス情報リスト</returns>
        private List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device> enumSql(DeviceFilter i_Filter)
        {
            // Builds one SELECT from the filter and hands it to enumDevices. The DeviceIDs list
            // passed in holds at most 1500 IDs when called from the chunking loop in Enum.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceInString());
            // 返却用
            List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device> devlist = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device>();

            // SQL,パラを作成
            System.Text.StringBuilder sqlCmd = new System.Text.StringBuilder();
            // Scratch buffer for the IN list, reused for device IDs and then app IDs and cleared
            // before each.
            System.Text.StringBuilder strtmp = new System.Text.StringBuilder();
            // One parameter list collects the values for both optional clauses in the order their
            // names are written.
            System.Collections.Generic.List<System.Data.SqlClient.SqlParameter> prmlist
            = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>();

            //--------------------------------
            // SQLテンプレート作成
            //--------------------------------
            // 列挙
            sqlCmd.Append(SELECT_ALL);

            // パラ
            //   デバイスID
            if (i_Filter.DeviceIDs != null && i_Filter.DeviceIDs.Count > 0)
            {
                // SELECT_ALL ends in WHERE 1=1, so each optional clause can start with AND whether
                // or not another clause came before it.
                int n = 0;
                strtmp.Remove(0, strtmp.Length);
                foreach (long devid in i_Filter.DeviceIDs)
                {
                    n++;
                    // Names run @DeviceID1, @DeviceID2 and so on; app parameters use a different
                    // prefix, so the two groups never clash in one command.
                    strtmp.Append(COMMA + PFX + INSTAPP_DEVICEID + n.ToString());
                    prmlist.Add(new SqlParameter(PFX + INSTAPP_DEVICEID + n.ToString(), devid));
                }
                // For IDs {5, 9} this appends " AND DeviceID IN (@DeviceID1,@DeviceID2)", the
                // Substring dropping the leading comma.
                sqlCmd.Append(string.Format(SQL_DEVIDS, strtmp.ToString().Substring(COMMA.Length)));
            }

            //   アプリ
            if (i_Filter.AppUniqIDs != null && i_Filter.AppUniqIDs.Count > 0)
            {
                // Counts the app IDs; the final value is also the number the HAVING clause
                // compares against.
                int n = 0;
                strtmp.Remove(0, strtmp.Length);
                foreach (long appid in i_Filter.AppUniqIDs)
                {
                    n++;
                    strtmp.Append(COMMA + PFX + INSTAPP_APPUNIQUEID + n.ToString());
                    prmlist.Add(new SqlParameter(PFX + INSTAPP_APPUNIQUEID + n.ToString(), appid));
                }
                // n is written into the SQL text as a number, not as a parameter. The EXISTS
                // subquery counts the device's installed-app rows whose AppUniqueID is in the
                // list, so COUNT(*) = n keeps only devices having every listed app. For {10, 20},
                // a device with both gives 2 and is kept, and one with only 10 gives 1 and is
                // dropped. An ID listed twice adds 2 to n but matches its row once.
                sqlCmd.Append(string.Format(FLT_APP, strtmp.ToString().Substring(COMMA.Length), n));
            }

            // 列挙
            devlist = enumDevices(sqlCmd.ToString(), prmlist.ToArray());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString());

            return devlist;
        }

        /// <summary>
        /// データベースから取得したレコードをモデルクラスリストに変換する
        /// </summary>
        /// <param name="i_sql">SQL客</param>
        /// <param name="i_parms">SQL引数</param>
        /// <returns>デバイス情報リスト</returns>
        private List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device> enumDevices(string i_sql, System.Data.SqlClient.SqlParameter[] i_parms)
        {
            // Runs the query, maps every row, and then adds schema versions per device.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceInString());

            List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device> devlist = null;

            // 初期化
            devlist = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device>();

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, MSG_EXECUTEREADER);
            // No transaction is used; the reader is read to the end and disposed before the
            // follow-up queries start.
            using (SqlDataReader rdr = SqlHelper.ExecuteReader(
                SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, i_sql, i_parms))
            {
                // データが取れた限り取得する
                while (rdr.Read())
                {
                    // Each row is mapped by column name, so the SELECT * column order does not
                    // matter.
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device onelist = convertToInfo(rdr);
                    // 返却用のリストに格納する
                    devlist.Add(onelist);

                }
            }

            // Runs after the reader is disposed, so each enumSchemaVersion call can open its own
            // reader; N devices cost 1 + 2N queries. Only Configuration and UserPreferences
            // versions are loaded here, although setSchemaVersion also stores Log and
            // AccountRepository versions.
            foreach( Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device dev in devlist )
            {
                dev.ConfSchemaVersionList =
                    enumSchemaVersion(
                        dev.DeviceID, EagleServiceType.Configuration);
                dev.PrefSchemaVersionList =
                    enumSchemaVersion(
                        dev.DeviceID, EagleServiceType.UserPreferences);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString());

            return devlist;
        }

        /// <summary>
        /// SqlDataReaderを、モデルクラスに変換する
        /// </summary>
        /// <param name="i_rdr">SqlDataReader</param>
        /// <returns>デバイス情報</returns>
        private Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device convertToInfo(SqlDataReader i_rdr)
        {
            // Each column is copied only when not NULL; otherwise the property keeps whatever
            // value the model's constructor gave it.
            Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device devInfo = null;

            // 返却格納用
            devInfo = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device();

            // GetOrdinal throws IndexOutOfRangeException for a name that the result set lacks, so
            // every column named here must exist in DamDevice.
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEV_DEVICEID)))
            {
                devInfo.DeviceID = i_rdr.GetInt64(i_rdr.GetOrdinal(DEV_DEVICEID));
            }

			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEV_JVMVERSION)))
			{
				devInfo.JVMVersion = i_rdr.GetString(i_rdr.GetOrdinal(DEV_JVMVERSION));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEV_LOGINFOURL)))
			{
				devInfo.LogInfoURL = i_rdr.GetString(i_rdr.GetOrdinal(DEV_LOGINFOURL));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEV_DEVINFOURL)))
			{
				devInfo.DevInfoURL = i_rdr.GetString(i_rdr.GetOrdinal(DEV_DEVINFOURL));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEV_DEVICESPECIFICATIONID)))
			{
				devInfo.DeviceSpecificationID = i_rdr.GetString(i_rdr.GetOrdinal(DEV_DEVICESPECIFICATIONID));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEV_DISVERSION)))
			{
				devInfo.DISVersion = i_rdr.GetString(i_rdr.GetOrdinal(DEV_DISVERSION));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEV_DIS2VERSION)))
			{
				devInfo.DIS2Version = i_rdr.GetString(i_rdr.GetOrdinal(DEV_DIS2VERSION));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEV_APPINFODATE)))
			{
				// setDeviceInfo writes DateTime.MinValue as NULL, so a date that was never set
				// comes back as NULL and this assignment is skipped.
				devInfo.AppInfoDate = i_rdr.GetDateTime(i_rdr.GetOrdinal(DEV_APPINFODATE));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEV_ISWLS)))
			{
				devInfo.IsWLS = i_rdr.GetBoolean(i_rdr.GetOrdinal(DEV_ISWLS));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEV_ISEAGLE)))
			{
				devInfo.IsEagle = i_rdr.GetBoolean(i_rdr.GetOrdinal(DEV_ISEAGLE));
			}
			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEV_ISLEA)))
			{
				devInfo.IsLEA = i_rdr.GetBoolean(i_rdr.GetOrdinal(DEV_ISLEA));
			}

			if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(DEV_EAGLESUPPORTSERVICES)))
			{
				// The stored int is cast to the enum without a range check, so a number with no
				// matching member is kept as a raw enum value.
				devInfo.EagleSupportServices = (EagleServiceType)i_rdr.GetInt32(i_rdr.GetOrdinal(DEV_EAGLESUPPORTSERVICES));
			}

           //--------------------------------
            // リターン
            //--------------------------------
            return devInfo;
        }

        /// <summary>
        /// Returns the non-NULL schema versions stored for one device and one EagleServiceType, or
        /// an empty list when there are none.
        /// </summary>
        private List<string> enumSchemaVersion(long i_devID, EagleServiceType i_schemaVersionType)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceInString());

            List<string> schemaVersionList = new List<string>();

            // 引数
            SqlParameter[] parm = new SqlParameter[2];
            parm[0] = new SqlParameter("@DeviceID", SqlDbType.BigInt);
            parm[0].Value = i_devID;
            parm[1] = new SqlParameter("@SchemaType", SqlDbType.Int);
            // The enum goes into an Int parameter, matching how addSchemaVersion writes the
            // SchemaType column.
            parm[1].Value = i_schemaVersionType;

            // SELECT文
            string sql = SQL_SELECT_SCHEMAVERSION;

            // 発行
            using (SqlDataReader rdr = SqlHelper.ExecuteReader(
                SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, sql, parm))
            {
                // 取れた数だけ
                while (rdr.Read())
                {
                    // NULL versions are skipped, so the list can be shorter than the number of
                    // matching rows.
                    if (!rdr.IsDBNull(rdr.GetOrdinal(DEVSCHEMAVER_SCHEMAVERSION)))
                    {
                        string schemaVersion = rdr.GetString(rdr.GetOrdinal(DEVSCHEMAVER_SCHEMAVERSION));
                        schemaVersionList.Add(schemaVersion);
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString());

            return schemaVersionList;
        }

        /// <summary>
        /// 渡されたリストのデータを１レコードごとにSP実行
        /// </summary>
        /// <param name="i_devs">デバイスリスト</param>
        private void setDeviceInfo(SqlTransaction tran,
            List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device> i_devs)
        {
            // Runs inside the caller's transaction and never commits or rolls back itself.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceInString());
            // The eight parameters are created once and only their Values are overwritten per
            // device, so every call sends the same names and types.
            SqlParameter[] prmRecord = new System.Data.SqlClient.SqlParameter[8];
            prmRecord[0] = new SqlParameter("@DeviceID", SqlDbType.BigInt);
            prmRecord[1] = new SqlParameter("@AppInfoDate", SqlDbType.DateTime);
            prmRecord[2] = new SqlParameter("@DISVersion", SqlDbType.NVarChar);
            prmRecord[3] = new SqlParameter("@IsWLS", SqlDbType.Bit);
            prmRecord[4] = new SqlParameter("@IsEagle", SqlDbType.Bit);
            prmRecord[5] = new SqlParameter("@IsLEA", SqlDbType.Bit);
            prmRecord[6] = new SqlParameter("@EagleSupportServices", SqlDbType.Int);
            prmRecord[7] = new SqlParameter("@DeviceSpecificationID", SqlDbType.NVarChar);

            // Each device gets its own DamSP_SetDevice call inside tran. The scalar result is
            // converted with Convert.ToInt64 and discarded, so a result that cannot be converted
            // throws, and the caller's transaction rolls back.
            foreach (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Device dev in i_devs)
            {
                prmRecord[0].Value = dev.DeviceID;

                // DateTime.MinValue stands for no date and is sent as NULL.
                if (dev.AppInfoDate.Equals(DateTime.MinValue))
                {
                    prmRecord[1].Value = System.DBNull.Value;
                }
                else
                {
                    prmRecord[1].Value = dev.AppInfoDate;
                }

                // A null DISVersion is sent as NULL rather than an empty string.
                if (dev.DISVersion == null)
                {
                    prmRecord[2].Value = System.DBNull.Value;
                }
                else
                {
                    prmRecord[2].Value = dev.DISVersion;
                }

                // The three flags are always sent as bits and never as NULL.
                prmRecord[3].Value = dev.IsWLS;
                prmRecord[4].Value = dev.IsEagle;
                prmRecord[5].Value = dev.IsLEA;

                // The enum is sent as its int value, which convertToInfo casts back when reading.
                prmRecord[6].Value = (int)dev.EagleSupportServices;

                // A null DeviceSpecificationID is sent as NULL.
                if (dev.DeviceSpecificationID == null)
                {
                    prmRecord[7].Value = System.DBNull.Value;
                }
                else
                {
                    prmRecord[7].Value = dev.DeviceSpecificationID;
                }

                //--------------------------------
                // SP実行
                //--------------------------------
                Convert.ToInt64(Utility.ExecuteScalar(
                     tran,
                     System.Data.CommandType.StoredProcedure, SP_SETDEV, prmRecord));
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Replaces a device's schema versions within the caller's transaction: every existing row
        /// is deleted, then the four arrays are inserted. A null i_schemaVersion leaves the device
        /// with no schema-version rows at all.
        /// </summary>
        private void setSchemaVersion(SqlTransaction i_tran, long i_devId, DeviceFunctionInfoTypeEcommSchemaVersion i_schemaVersion)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceInString());

            // 現登録デバイスのものは全て削除する
            SqlParameter[] prmRecord1 = new SqlParameter[1];
            prmRecord1[0] = new SqlParameter("@DeviceID", SqlDbType.BigInt);
            prmRecord1[0].Value = i_devId;

            // 削除SQL
            string delsql = SQL_DEL_SCHEMAVERSION;

            // 削除SQL実行
            SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, delsql, prmRecord1);

            // 設定がある分だけ設定する
            if (i_schemaVersion != null)
            {
                // A null or empty array is skipped, so that type ends with no rows after the
                // delete.
                if (i_schemaVersion.Configuration != null &&
                    i_schemaVersion.Configuration.Length > 0)
                {
                    addSchemaVersion(i_tran, i_devId,
                        EagleServiceType.Configuration,
                        i_schemaVersion.Configuration);
                }

                // Same rule for UserPreferences versions.
                if (i_schemaVersion.UserPreferences != null &&
                    i_schemaVersion.UserPreferences.Length > 0)
                {
                    addSchemaVersion(i_tran, i_devId,
                        EagleServiceType.UserPreferences,
                        i_schemaVersion.UserPreferences);
                }

                // Same rule for Log versions.
                if (i_schemaVersion.Log != null &&
                    i_schemaVersion.Log.Length > 0)
                {
                    addSchemaVersion(i_tran, i_devId,
                        EagleServiceType.Log, i_schemaVersion.Log);
                }

                // The AccountRespository array is stored under EagleServiceType.AccountRepository.
                if (i_schemaVersion.AccountRespository != null &&
                    i_schemaVersion.AccountRespository.Length > 0)
                {
                    addSchemaVersion(i_tran, i_devId,
                        EagleServiceType.AccountRepository,
                        i_schemaVersion.AccountRespository);
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Inserts one row per non-empty string, in array order, within the caller's transaction.
        /// </summary>
        private void addSchemaVersion(SqlTransaction i_tran, long i_devID,
            EagleServiceType i_schemaVersionType,
            string[] i_schemaArray)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceInString());

            // INSERT文
            SqlParameter[] prmRecord1 = new SqlParameter[3];
            prmRecord1[0] = new SqlParameter("@DeviceID", SqlDbType.BigInt);
            prmRecord1[1] = new SqlParameter("@SchemaType", SqlDbType.Int);
            prmRecord1[2] = new SqlParameter("@SchemaVersion", SqlDbType.NVarChar);

            prmRecord1[0].Value = i_devID;
            // DeviceID and type stay fixed for the whole array; only @SchemaVersion changes
            // between executions.
            prmRecord1[1].Value = i_schemaVersionType;

            string sql = SQL_INSERT_SCHEMAVERSION;

            // Repeats the caller's null and length check, so a direct call with null or an empty
            // array inserts nothing.
            if (i_schemaArray != null &&
                i_schemaArray.Length > 0)
            {
                for (int i = 0; i < i_schemaArray.Length; i++)
                {
                    // Null and empty elements are skipped, and each remaining string is sent as
                    // its own INSERT: {"1.0", "", "1.1"} gives two INSERTs.
                    if (!string.IsNullOrEmpty(i_schemaArray[i]))
                    {
                        prmRecord1[2].Value = i_schemaArray[i];

                        // INSERT実行
                        SqlHelper.ExecuteNonQuery(i_tran, CommandType.Text, sql, prmRecord1);
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Leave, SrvcTrace.TraceOutString());
        }
        #endregion
    }

}
