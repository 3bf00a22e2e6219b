/*
 * Provides SQL Server helpers for the data access layer, plus small holder classes for task target
 * data. ChangeToResultType turns a raw uint into a TaskLogResult and rejects undefined values and
 * Unknown. ExecuteNonQuery, ExecuteReader and ExecuteScalar share one routing rule: with a
 * transaction the command runs on it through SqlHelper, and without one it runs on the connection
 * named SqlHelper.SQL_CONNECTION_NAME. GetSqlAndParamList splits a long key list into chunks of at
 * most SQLPARAM_LIMIT parameters. Each chunk is formatted into the caller's SQL template and
 * returned as a SqlStrAndParamList, which callers can extend with further parameters before
 * running the SQL through the execute helpers.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Data;
using System.Data.SqlClient;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode;

using Selnevel.ManagementConsole.DbUtility;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    #region TaskTarget

    /// <summary>
    /// タスクのターゲット情報格納用クラスです。
    /// </summary>
    internal class taskTarget
    {
        /// <summary>
        /// ターゲットデバイスリスト
        /// </summary>
        internal List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TargetDevice> deviceList = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TargetDevice>();

        /// <summary>
        /// ターゲットアプリケーション
        /// </summary>
        internal List<long> appUniqueIdList = new List<long>();
    }

    #endregion

    #region DistributeTaskType 

    /// <summary>
    /// 展开用(TaskType: distribute)のタスクのターゲット情報格納用クラスです。
    /// </summary>
    internal class distributeTaskTarget
    {
        /// <summary>
        /// configバックアップID
        /// </summary>
        internal long backupID;

        /// <summary>
        /// configバックアップタイプ
        /// </summary>
        internal BackupType targetType;

        /// <summary>
        /// 展開対象タイプ
        /// </summary>
        internal DistributeType distributeType;

        /// <summary>
        /// all Applications/Licensesか
        /// </summary>
        internal bool targetAllApp;

        /// <summary>
        /// ターゲットデバイスリスト
        /// </summary>
        internal List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TargetDevice> deviceList = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TargetDevice>();

        /// <summary>
        /// バージョンチェック
        /// </summary>
        internal bool checkVersion = true;

        /// <summary>
        /// ターゲットアプリケーション
        /// </summary>
        internal List<string> confAppIDList = new List<string>();

        /// <summary>
        /// ターゲット優先パッケージ
        /// </summary>
        internal List<string> prefAppIDList = new List<string>();
    }

    #endregion

    #region DeleteTaskType

    /// <summary>
    /// 削除用(TaskType: delete)のタスクのターゲット情報格納用クラスです。
    /// </summary>
    internal class deleteTaskTarget
    {
        /// <summary>
        /// all Applications/Licensesか
        /// </summary>
        internal bool targetAllApp;

        /// <summary>
        /// config情報かLEA情報か
        /// </summary>
        internal BackupType targetType;

        /// <summary>
        /// ターゲットデバイスリスト
        /// </summary>
        internal List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TargetDevice> deviceList = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TargetDevice>();

        /// <summary>
        /// ターゲットアプリケーション
        /// </summary>
        internal List<long> appUniqueIdList = new List<long>();
    }

    #endregion

    #region BackupTaskType

    /// <summary>
    /// バックアップ用(TaskType: backup)のタスクのターゲット情報格納用クラスです。
    /// </summary>
    internal class backupTaskTarget
    {
        /// <summary>
        /// ターゲットバックアップ情報タイプ
        /// </summary>
        internal BackupType backupTarget;

        /// <summary>
        /// バージョンチェック
        /// </summary>
        internal bool checkVersion;

        /// <summary>
        /// all Applications/Licensesか
        /// </summary>
        internal bool targetAllApp;

        /// <summary>
        /// ターゲットデバイスリスト
        /// </summary>
        internal List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TargetDevice> deviceList = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TargetDevice>();

        /// <summary>
        /// ターゲットアプリケーション
        /// </summary>
        internal List<long> appUniqueIdList = new List<long>();
    }

    #endregion

    /// <summary>
    /// SQLServer用の便利クラスです。
    /// </summary>
    internal class Utility
    {

        #region 定数

        /// <summary>
        /// 問題が発生したときのエラーメッセージの一部を表している文字列であり、ほとんど使われない。
        /// </summary>
        private const string ERR_GENERAL = "general error.";
        /// <summary>
        /// 問題が発生したときのエラーメッセージの一部を表している文字列である。
        /// </summary>
        private const string ERR_MSG_DATABASE = "dataBase error.";

        /// <summary>
        /// SQLパラメータの制限値を表す定数です。
        /// </summary>
        private const int SQLPARAM_LIMIT = 1500;
        /// <summary>
        /// パラメータのプレフィックスです。
        /// </summary>
        private const string PFX = "@";
        /// <summary>
        /// パラメータのセパレータです。
        /// </summary>
        private const string COMMA = ",";
        /// <summary>
        /// アプリケーションユニークID
        /// </summary>
        private const string P_UID = "UID";

        #endregion

        #region 便利メソッド

		/// <summary>
		/// コンストラクタです。
		/// </summary>
        public Utility()
        {
            // Only the instance constructor calls TraceStart. The static helpers below write trace
            // lines without ever creating a Utility instance.
            SrvcTrace.TraceStart(typeof(Utility), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

		#region ChangeToResultType
        /// <summary>
        /// uintをTaskLogResultに変換します。
        /// </summary>
        /// <param name="i_result">値</param>
        /// <returns>TaskLogResult型の値</returns>
        public static TaskLogResult ChangeToResultType(uint i_result)
        {
            // The entry trace pairs with the exit trace in the finally block, so the exit line is
            // written whether the method returns or throws.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            // Unknown is only a starting value. It can never be returned, because the only path
            // that reaches the return assigns a different value first.
            TaskLogResult retResult = TaskLogResult.Unknown;

            try
            {
                // A value is accepted only if TaskLogResult defines it when read as an int and it
                // is not the Unknown value. For example, the numeric value of Unknown itself fails
                // the second test and throws.
                if (((System.Enum.IsDefined(typeof(TaskLogResult), (int)i_result))) &&
                                (Convert.ToUInt32(TaskLogResult.Unknown) != i_result))
                {
                    // The cast keeps the numeric value unchanged, so the result's value equals
                    // i_result.
                    retResult = (TaskLogResult)i_result;
                }
                else
                {
                    // それ以外はサポートしない。
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "It is a type not supported. i_result={0}", i_result);
                    // This is the single failure the method raises on purpose; it carries the
                    // SqlServerDal module ID and the ChangeToResultType API code.
                    throw new SrvcInvalidParametertException(ModuleErrId.SqlServerDal, ApiCode.Utility.ChangeToResultType, "It is a type not supported.");
                }

            }
            catch (SrvcException)
            {
                // Srvc exceptions are rethrown as they are, so they are not wrapped a second time
                // by the general handler below.
                throw;
            }
            catch (SqlException exSql)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exSql));
                // A SqlException is wrapped in SrvcDataBaseException with the same module ID and
                // API code, and the original is kept as the inner exception.
                throw new SrvcDataBaseException(ModuleErrId.SqlServerDal, ApiCode.Utility.ChangeToResultType, ERR_MSG_DATABASE, exSql);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "genneral error. Error={0}",ex.Message);
                // Any other exception is converted through ChangeException.GenerateError, and its
                // message was logged just above.
                throw ChangeException.GenerateError(ModuleErrId.SqlServerDal, ApiCode.Utility.ChangeToResultType, "genneral error.", ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }

            // This line is reached only after the successful branch, because every other path
            // throws.
            return retResult;
        }
        #endregion

        #region ExecuteNonQuery
        /// <summary>
        /// パラメータを設定して SqlCommand オブジェクトを作成し、SQL ステートメントを実行して、影響を受ける行数を返します。
        /// </summary>
        /// <param name="i_Transaction">SqlTransactoin</param>
        /// <param name="i_CommandType">コマンドタイプ</param>
        /// <param name="i_Command">クエリストリング</param>
        /// <param name="i_Parameters">SQL パラメータ</param>
        /// <returns>影響を受けた行数</returns>
        internal static int ExecuteNonQuery(SqlTransaction i_Transaction, CommandType i_CommandType, String i_Command, params SqlParameter[] i_Parameters)
        {
            // The result keeps 0 only if neither call assigns it; otherwise it is the affected-row
            // count reported by SqlHelper.
            int result = 0;
            if (null != i_Transaction)
            {
                // With a transaction, the command joins that transaction's connection, so it
                // commits or rolls back together with the caller's other commands.
                result = SqlHelper.ExecuteNonQuery(i_Transaction, i_CommandType, i_Command, i_Parameters);
            }
            else
            {
                // Without a transaction, the command runs on the connection named
                // SqlHelper.SQL_CONNECTION_NAME, independent of any caller transaction.
                result = SqlHelper.ExecuteNonQuery(SqlHelper.SQL_CONNECTION_NAME, i_CommandType, i_Command, i_Parameters);
            }
            return result;
        }
        #endregion

        #region ExecuteReader
        /// <summary>
        /// 指定したトランザクションを使用して、SqlCommand を実行し、SqlDataReader を返します。
        /// </summary>
        /// <param name="i_Transaction">SqlTransaction</param>
        /// <param name="i_CommandType">コマンドタイプ</param>
        /// <param name="i_Command">クエリストリング</param>
        /// <param name="i_Parameters">SQL パラメータ</param>
        /// <returns>SqlDataReaderオブジェクト</returns>
        internal static SqlDataReader ExecuteReader(SqlTransaction i_Transaction, CommandType i_CommandType, String i_Command, params SqlParameter[] i_Parameters)
        {
            // The caller owns the returned reader and must dispose it; this method neither reads
            // from it nor closes it.
            SqlDataReader res = null;
            if (null != i_Transaction)
            {
                res = SqlHelper.ExecuteReader(i_Transaction, i_CommandType, i_Command, i_Parameters);
            }
            else
            {
                res = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, i_CommandType, i_Command, i_Parameters);
            }
            return res;
        }
        #endregion

        #region 先頭列の先頭レコードの返却
        /// <summary>
        /// 先頭列の先頭レコードを返す。
        /// 列が存在しない場合には、nullを返却する。
        /// </summary>
        /// <param name="i_Transaction">トランザクション</param>
        /// <param name="i_CommandType">コマンドタイプ</param>
        /// <param name="i_Command">クエリストリング</param>
        /// <param name="i_Parameters">パラメータ</param>
        /// <returns>先頭列の先頭レコードの値</returns>
        internal static object ExecuteScalar(SqlTransaction i_Transaction, CommandType i_CommandType, string i_Command, params SqlParameter[] i_Parameters)
        {
            object result = null;

            // The two branches report missing data differently: the transaction branch maps no row
            // and DBNull to null itself, while the other branch returns whatever
            // SqlHelper.ExecuteScalar gives back.
            if (null != i_Transaction)
            {
                // The reader is disposed by using as soon as the first value has been copied out,
                // so the transaction's connection is not left with an open reader.
                using (SqlDataReader reader = SqlHelper.ExecuteReader(i_Transaction, i_CommandType, i_Command, i_Parameters))
                {
                    // Only the first column of the first row is checked. An empty result or a
                    // DBNull there leaves result as null, and any remaining rows are ignored.
                    if ((null != reader) && reader.Read() && (!reader.IsDBNull(0)))
                    {
                        result = reader.GetValue(0);
                    }
                }
            }
            else
            {
                // Without a transaction, the scalar call goes to the connection named
                // SqlHelper.SQL_CONNECTION_NAME.
                result = SqlHelper.ExecuteScalar(SqlHelper.SQL_CONNECTION_NAME, i_CommandType, i_Command, i_Parameters);
            }

            return result;
        }
        #endregion

        #region SQLを制限数ずつパラメータに分割する
        /// <summary>
        /// 引数i_keysの個数により、1から固定回数分割し、SQLを引数i_strに代入し、
        /// SQLとパラメータのペアのList<>で返却する。
        /// 
        /// ex.
        /// i_str = select * from A where uid in ({0})
        /// i_keys = 1,2,3,4,...,n(n個)
        /// n <= 1500 : ret(sql = select * from A where uid in (@UID1, @UID2, ,, ,@UIDn + param.add(uid, n個)
        ///             のList<>
        /// n > 1500 : ret(sql = select * from A where uid in (@UID1, @UID2, ,, ,@UID1500) + param.add(uid, 1500個)
        ///            ret(sql = select * from A where uid in (@UID1, @UID2, ,, ,@UIDr) + param.add(uid, r個) ※ただし、r≠1500
        /// で分割する。
        /// 
        /// </summary>
        /// <param name="i_str">SQL文</param>
        /// <param name="i_keys">ユニークIDのリスト</param>
        /// <returns>SQLとパラメータの組み合わせのList</returns>
        internal static List<SqlStrAndParamList> GetSqlAndParamList(string i_str, List<long> i_keys)
        {
            // An empty key list returns an empty list, not one SQL with an empty IN clause. A null
            // i_keys throws NullReferenceException at the Count check.
            List<SqlStrAndParamList> retValue = new List<SqlStrAndParamList>();

            if (i_keys.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                List<SqlParameter> paramList = new List<SqlParameter>();

                int paramCount = 0;

                // Duplicate keys are not removed; each one gets its own parameter.
                foreach (long key in i_keys)
                {
                    paramCount++;

                    // Parameter names restart at @UID1 in every chunk, so names are unique only
                    // within one chunk. Each fragment starts with a comma, which is trimmed off
                    // when the chunk is closed.
                    sb.Append(COMMA + PFX + P_UID + paramCount.ToString());
                    paramList.Add(new SqlParameter(PFX + P_UID + paramCount.ToString(), key));

                    // 1500個に達していたら、SQLを分割する。
                    if (paramCount >= SQLPARAM_LIMIT)
                    {
                        // Substring drops the leading comma, giving a list such as "@UID1,@UID2".
                        string tmpStr = sb.ToString().Substring(COMMA.Length);

                        // i_str is a string.Format template whose {0} receives the parameter list,
                        // so any literal braces in it must be doubled. If i_str is null or empty,
                        // SqlStr holds only the bare parameter list.
                        if (!string.IsNullOrEmpty(i_str))
                        {
                            tmpStr = string.Format(i_str, tmpStr);
                        }

                        // 分割したSQLを作成して、Listに追加する
                        SqlStrAndParamList SqlAndParams = new SqlStrAndParamList(tmpStr, paramList.ToArray());
                        // Worked example: 3001 keys produce three entries of 1500, 1500 and 1
                        // parameters. An exact multiple of 1500, such as 3000 keys, produces two
                        // entries and no leftover entry.
                        retValue.Add(SqlAndParams);

                        // 初期化(in句生成)
                        sb.Remove(0, sb.Length);
                        // Clear is safe here because the chunk already holds its own array copy
                        // from ToArray.
                        paramList.Clear();
                        paramCount = 0;
                    }
                }

                // 残りのキーのSQLを作成して、Listに追加する
                if (paramCount > 0)
                {
                    // This handles the leftover keys after the last full chunk of 1500, using the
                    // same comma trimming and formatting.
                    string tmpStr = sb.ToString().Substring(COMMA.Length);

                    if (!string.IsNullOrEmpty(i_str))
                    {
                        tmpStr = string.Format(i_str, tmpStr);
                    }

                    // 分割したSQLを作成して、Listに追加する
                    SqlStrAndParamList SqlAndParams = new SqlStrAndParamList(tmpStr, paramList.ToArray());
                    retValue.Add(SqlAndParams);

                    // 初期化(in句生成)
                    sb.Remove(0, sb.Length);
                    paramList.Clear();
                    paramCount = 0;
                }
            }

            // Entries are in key order, and each one can be executed on its own with its own
            // parameter array.
            return retValue;
        }
        #endregion

        #region SQL文とパラメータを格納するクラス
        /// <summary>
        /// Holds one SQL string and its parameters; GetSqlAndParamList creates these, and callers
        /// can append shared parameters through AddParameter.
        /// </summary>
        internal class SqlStrAndParamList
        {
            // SQL文
            private string m_sql = string.Empty;
            // SQLパラメータ
            private List<SqlParameter> m_paramList = new List<SqlParameter>();

            /// <summary>
            /// The array is copied into a new list, so later changes to the caller's array do not
            /// affect the stored list. A null array makes the List constructor throw
            /// ArgumentNullException.
            /// </summary>
            public SqlStrAndParamList(string i_str, SqlParameter[] i_paramArray)
            {
                m_sql = i_str;
                m_paramList = new List<SqlParameter>(i_paramArray);
            }

            /// <summary>
            /// SQL文
            /// </summary>
            public string SqlStr
            {
                get { return m_sql; }
                set { m_sql = value; }
            }

            /// <summary>
            /// パラメータリスト
            /// </summary>
            public SqlParameter[] ParamList
            {
                // Each get returns a new array, so replacing elements in it leaves the stored list
                // unchanged; the SqlParameter objects themselves are shared.
                get { return m_paramList.ToArray(); }
                // The setter copies the incoming array rather than keeping it.
                set { m_paramList = new List<SqlParameter>(value); }
            }

            /// <summary>
            /// パラメータを追加します
            /// </summary>
            /// <param name="i_paramArray">追加するパラメータの配列</param>
            public void AddParameter(SqlParameter[] i_paramArray)
            {
                // Null or empty input is ignored silently, so callers need no check before
                // calling.
                if ((i_paramArray == null) || (i_paramArray.Length == 0))
                {
                    return;
                }

                // Both public overloads funnel into the private addParameter after their own null
                // and empty checks.
                addParameter(new List<SqlParameter>(i_paramArray));
            }

            /// <summary>
            /// パラメータを追加します
            /// </summary>
            /// <param name="i_paramList">追加するパラメータのリスト</param>
            public void AddParameter(List<SqlParameter> i_paramList)
            {
                if ((i_paramList == null) || (i_paramList.Count == 0))
                {
                    return;
                }

                addParameter(i_paramList);
            }

            /// <summary>
            /// パラメータを追加します
            /// </summary>
            /// <param name="i_paramList">追加するパラメータのリスト</param>
            private void addParameter(List<SqlParameter> i_paramList)
            {
                // AddRange appends without checking names, so adding a name that is already
                // present, such as @UID1, leaves two parameters with the same name.
                m_paramList.AddRange(i_paramList);
            }
        }

        #endregion
        #endregion

    }
}
