/*
 * Writes, deletes and reads license counter data and license rows in SQL Server for the partial
 * ApplicationLicense data-access class. setLicenseCounter inserts one counter row per license
 * inside the caller's transaction, filling a fixed, ordered block of 34 parameters by position.
 * removeLicenseCounter deletes in a single statement: each license adds a numbered @UID
 * placeholder to a comma-separated list formatted into the statement template. checkLicenses and
 * enumLicenseMakingSQL build the same kind of list to find which license IDs exist, and to build a
 * license query that can include counter columns before handing it to enumLicense. Each method
 * writes a trace-in line and a trace-out line around its work, and adds a separate trace at level
 * 256 just before it runs SQL.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Selnevel.ManagementConsole.DbUtility;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// アプリケーションライセンスファイル以下DB操作クラス
    /// </summary>
    public partial class ApplicationLicense
        : IDAL.IApplicationLicense
    {
        /// <summary>
        /// SQL実行トレース用のトレースレベル
        /// </summary>
        private const int SQL_TRACE_INFOID = 256;

        #region "LicenseCounter系メソッド群"

        /// <summary>
        /// LicenseCounterの設定を行うメソッド
        /// </summary>
        /// <param name="i_tran">トランザクション</param>
        /// <param name="i_appLicList">ApplicationLicenseオブジェクトのリスト</param>
        private void setLicenseCounter(SqlTransaction i_tran, List<Model.ApplicationLicense> i_appLicList)
        {
            // Entry trace, paired with the exit trace at the end of the method; both use
            // IDX_APP_SETTINGDATAFILEUNIQUEID as the trace level.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // パラメータ配列を作成
            SqlParameter[] parameters = SqlHelper.GetCachedParameters(SET_SP_LI_CNT_NAME);

            // The parameter set is built only when nothing is cached under SET_SP_LI_CNT_NAME;
            // otherwise the cached set is used as returned.
            if (parameters == null)
            {
                // The array order is the contract with the value loop below, which fills slots by
                // position with a running index. Slot 0 is the license ID (BigInt), then 12 free
                // registers, 10 printed-impression limits, 3 scanned-impression limits, 4
                // colour-scan and 4 black-and-white-scan limits: 34 slots, each text slot
                // NVarChar(20). Adding, removing or reordering an entry here needs the same change
                // in the loop and in what the insert statement expects.
                parameters = new SqlParameter[]{
					new SqlParameter("@LicenseUniqueID",
                            SqlDbType.BigInt,sizeof(long)),
					new SqlParameter("@" + Definition.CounterName.FREEREGISTER1,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.FREEREGISTER2,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.FREEREGISTER3,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.FREEREGISTER4,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.FREEREGISTER5,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.FREEREGISTER6,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.FREEREGISTER7,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.FREEREGISTER8,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.FREEREGISTER9,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.FREEREGISTER10,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.FREEREGISTER11,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.FREEREGISTER12,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMPRINTEDIMPRESSIONS,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW_SMALL,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW_LARGE,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR_SMALL,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR_LARGE,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_SMALL,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_LARGE,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMSCANNEDIMPRESSIONS,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMSCANNEDIMPRESSIONS_BW,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMSCANNEDIMPRESSIONS_COLOR,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMCOLORSCAN1,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMCOLORSCAN2,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMCOLORSCAN3,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMCOLORSCAN4,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMBWSCAN1,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMBWSCAN2,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMBWSCAN3,
                            SqlDbType.NVarChar,20),
					new SqlParameter("@" + Definition.CounterName.MAXIMUMBWSCAN4,
                            SqlDbType.NVarChar,20)
				};

                // Store the freshly built set under the same name, so later calls find it and skip
                // construction.
                SqlHelper.CacheParameters(SET_SP_LI_CNT_NAME, parameters);
            }

            // Running slot index into parameters; it is reset for each license, so each row starts
            // at slot 0.
            int i = 0;

            // パラメータ値をセット
            foreach (Model.ApplicationLicense appLic in i_appLicList)
            {
                // カウンター情報を持っていない場合、次の処理へ
                if (appLic.CounterInfo == null)
                {
                    // A license without counter information produces no row at all; it is skipped
                    // rather than inserted with all fields set to NULL.
                    continue;
                }

                // Restart at slot 0 so the values written below line up with the array order for
                // this license.
                i = 0;
                // ライセンスユニークIDをセット
                parameters[i++].Value = appLic.LicenseUniqueID;
                // フリーレジスタ１をセット
                if (appLic.CounterInfo.FreeRegister1 == null)
                {
                    // ADO.NET treats a parameter whose Value is null as not supplied, so SQL NULL
                    // has to be passed as DBNull.Value; the same null check repeats for every
                    // counter field below.
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    // Both branches advance i exactly once, so each field keeps its fixed slot
                    // whether or not it is null; FreeRegister1 always lands in slot 1 and
                    // FreeRegister12 in slot 12.
                    parameters[i++].Value = appLic.CounterInfo.FreeRegister1;
                }
                // フリーレジスタ２をセット
                if (appLic.CounterInfo.FreeRegister2 == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.FreeRegister2;
                }
                // フリーレジスタ３をセット
                if (appLic.CounterInfo.FreeRegister3 == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.FreeRegister3;
                }
                // フリーレジスタ４をセット
                if (appLic.CounterInfo.FreeRegister4 == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.FreeRegister4;
                }
                // フリーレジスタ５をセット
                if (appLic.CounterInfo.FreeRegister5 == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.FreeRegister5;
                }
                // フリーレジスタ６をセット
                if (appLic.CounterInfo.FreeRegister6 == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.FreeRegister6;
                }
                // フリーレジスタ７をセット
                if (appLic.CounterInfo.FreeRegister7 == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.FreeRegister7;
                }
                // フリーレジスタ８をセット
                if (appLic.CounterInfo.FreeRegister8 == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.FreeRegister8;
                }
                // フリーレジスタ９をセット
                if (appLic.CounterInfo.FreeRegister9 == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.FreeRegister9;
                }
                // フリーレジスタ１０をセット
                if (appLic.CounterInfo.FreeRegister10 == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.FreeRegister10;
                }
                // フリーレジスタ１１をセット
                if (appLic.CounterInfo.FreeRegister11 == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.FreeRegister11;
                }
                // フリーレジスタ１２をセット
                if (appLic.CounterInfo.FreeRegister12 == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.FreeRegister12;
                }
                // 最大印刷枚数をセット
                if (appLic.CounterInfo.MaximumPrintedImpressions == null)
                {
                    // Slot 13, the first of the ten printed-impression limits that fill slots 13
                    // to 22 in the same order as the array.
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumPrintedImpressions;
                }
                // 最大印刷枚数片面白黒をセット
                if (appLic.CounterInfo.MaximumPrintedImpressions_BW == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumPrintedImpressions_BW;
                }
                // 最大印刷枚数片面白黒＿小剰をセット
                if (appLic.CounterInfo.MaximumPrintedImpressions_BW_Small == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumPrintedImpressions_BW_Small;
                }
                // 最大印刷枚数片面白黒＿大剰をセット
                if (appLic.CounterInfo.MaximumPrintedImpressions_BW_Large == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumPrintedImpressions_BW_Large;
                }
                // 最大印刷枚数片面カラーをセット
                if (appLic.CounterInfo.MaximumPrintedImpressions_Color == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumPrintedImpressions_Color;
                }
                // 最大印刷枚数片面カラー＿小剰をセット
                if (appLic.CounterInfo.MaximumPrintedImpressions_Color_Small == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumPrintedImpressions_Color_Small;
                }
                // 最大印刷枚数片面カラー＿大剰をセット
                if (appLic.CounterInfo.MaximumPrintedImpressions_Color_Large == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumPrintedImpressions_Color_Large;
                }
                // 最大印刷枚数片面2色をセット
                if (appLic.CounterInfo.MaximumPrintedImpressions_UniColor == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumPrintedImpressions_UniColor;
                }
                // 最大印刷枚数片面2色＿小枚数をセット
                if (appLic.CounterInfo.MaximumPrintedImpressions_UniColor_Small == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumPrintedImpressions_UniColor_Small;
                }
                // 最大印刷枚数片面2色＿大剰をセット
                if (appLic.CounterInfo.MaximumPrintedImpressions_UniColor_Large == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumPrintedImpressions_UniColor_Large;
                }
                // 最大スキャン枚数をセット
                if (appLic.CounterInfo.MaximumScannedImpressions == null)
                {
                    // Slot 23, the first of the three scanned-impression limits in slots 23 to 25.
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumScannedImpressions;
                }
                // 最大スキャン枚数白黒をセット
                if (appLic.CounterInfo.MaximumScannedImpressions_BW == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumScannedImpressions_BW;
                }
                // 最大スキャン枚数カラーをセット
                if (appLic.CounterInfo.MaximumScannedImpressions_Color == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumScannedImpressions_Color;
                }
                // 最大スキャン枚数1カラーをセット
                if (appLic.CounterInfo.MaximumColorScan1 == null)
                {
                    // Slots 26 to 29 hold the four colour-scan limits, starting with this one.
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumColorScan1;
                }
                // 最大スキャン枚数２カラーをセット
                if (appLic.CounterInfo.MaximumColorScan2 == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumColorScan2;
                }
                // 最大スキャン枚数３カラーをセット
                if (appLic.CounterInfo.MaximumColorScan3 == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumColorScan3;
                }
                // 最大スキャン枚数４カラーをセット
                if (appLic.CounterInfo.MaximumColorScan4 == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumColorScan4;
                }
                // 最大スキャン枚数１白黒をセット
                if (appLic.CounterInfo.MaximumBWScan1 == null)
                {
                    // Slots 30 to 33 hold the four black-and-white scan limits; the last
                    // assignment leaves i at 34, equal to the array length.
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumBWScan1;
                }
                // 最大スキャン枚数２白黒をセット
                if (appLic.CounterInfo.MaximumBWScan2 == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumBWScan2;
                }
                // 最大スキャン枚数３白黒をセット
                if (appLic.CounterInfo.MaximumBWScan3 == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumBWScan3;
                }
                // 最大スキャン枚数４白黒をセット
                if (appLic.CounterInfo.MaximumBWScan4 == null)
                {
                    parameters[i++].Value = DBNull.Value;
                }
                else
                {
                    parameters[i++].Value = appLic.CounterInfo.MaximumBWScan4;
                }

                // LicenseCounterに登録
                string insLicCnt = string.Format(INS_LICCNT, INS_TABLE_NAME, INS_PARA_NAME);
                // Trace at level 256 just before the SQL runs.
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)SQL_TRACE_INFOID, MSG_EXECUTESCALAR);
                // The insert runs on the caller's transaction, so these rows commit or roll back
                // with the caller's other work. The ExecuteScalar result is discarded, and the
                // array is refilled for the next license only after this call returns.
                Utility.ExecuteScalar(i_tran, CommandType.Text, insLicCnt, parameters);
            }

            // Exit trace; it is reached only if every insert succeeded.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// LicenseCounterの削除を行うメソッド
        /// </summary>
        /// <param name="i_tran">トランザクション</param>
        /// <param name="i_appLicList">ApplicationLicenseオブジェクトのリスト</param>
        private void removeLicenseCounter(SqlTransaction i_tran, List<Model.ApplicationLicense> i_appLicList)
        {
            // Entry trace, paired with the exit trace after the delete.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // Collects the placeholder text, one ",@UIDn" per license.
            StringBuilder builder = new StringBuilder();
            // One parameter per placeholder, in the same order.
            List<SqlParameter> parameters = new List<SqlParameter>();
            // Numbering starts at 1, so the first placeholder is @UID1.
            int counter = 0;

            // Unlike the insert, every license in the list adds an ID here, whether or not it
            // carries counter information.
            foreach (Model.ApplicationLicense appLic in i_appLicList)
            {
                counter++;
                // The placeholder and its parameter get their names from the same counter value,
                // which keeps them matched. For license IDs 10 and 20 the text becomes
                // ",@UID1,@UID2" with @UID1=10 and @UID2=20.
                builder.Append(",@UID" + counter.ToString());
                parameters.Add(new SqlParameter("@UID" + counter.ToString(), appLic.LicenseUniqueID));
            }

            // Dropping the first character removes the leading comma, giving "@UID1,@UID2" for the
            // template. With an empty list the builder is empty and Substring(1) throws
            // ArgumentOutOfRangeException, so callers must pass at least one license.
            string delLicCnt = string.Format(DEL_LICCNT, builder.ToString().Substring(",".Length));

            // The delete runs on the caller's transaction, in one statement for all listed IDs.
            Utility.ExecuteNonQuery(i_tran, CommandType.Text, delLicCnt, parameters.ToArray());

            // Exit trace, reached only if the delete did not throw.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
        }

        #endregion

        #region "Enum系メソッド群"

        /// <summary>
        /// ライセンスが存在するかチェックする
        /// </summary>
        /// <param name="i_keys">ライセンスユニークIDのリスト</param>
        /// <returns>存在するライセンスユニークIDのリスト</returns>
        private List<long> checkLicenses(List<long> i_keys)
        {
            // Entry trace, paired with the exit trace before the return.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // Only IDs returned by the query end up here; a requested ID with no matching row is
            // simply absent from the result.
            List<long> result = new List<long>();

            // リスト取得のためのSELECT文保持
            StringBuilder sqlbuilder = new StringBuilder();
            // Holds the placeholder text, built the same way as in removeLicenseCounter.
            StringBuilder buililder = new StringBuilder();
            List<SqlParameter> parameters = new List<SqlParameter>();
            int Counter = 0;
            long uniqueId = 0;

            foreach (long key in i_keys)
            {
                // Counter starts at 0 and is incremented first, so numbering starts at @UID1.
                Counter++;
                buililder.Append(",@UID" + Counter.ToString());
                parameters.Add(new SqlParameter("@UID" + Counter.ToString(), key));
            }

            // The base select is followed by the WHERE template filled with the placeholder list.
            // As in the delete, an empty key list leaves nothing to strip and Substring throws.
            sqlbuilder.Append(SELECT_LICENSEUNIQUEID + string.Format(WHERE_LIC_UNIQIDS, buililder.ToString().Substring(",".Length)));

            // Trace at level 256 just before the query runs.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)SQL_TRACE_INFOID, MSG_EXECUTEREADER);
            // The query runs on a connection obtained by the configured connection name, not on
            // any caller's transaction. The using block disposes the reader when reading ends or
            // throws.
            using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME,
                                                                CommandType.Text,
                                                                sqlbuilder.ToString(),
                                                                parameters.ToArray()))
            {
                // クエリ結果から値を取得しリストに詰める
                while (rdr.Read())
                {
                    // The column is looked up by name on each row and read with GetInt64, which
                    // does no conversion. The select must therefore return LicenseUniqueID as a
                    // non-null bigint.
                    uniqueId = rdr.GetInt64(rdr.GetOrdinal("LicenseUniqueID"));
                    result.Add(uniqueId);
                }
            }

            // Exit trace, written only after the reader has been disposed.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            return result;
        }

        /// <summary>
        /// ライセンス情報の取得（検索条件をつくる）第一引数にトランザクションはいらない
        /// </summary>
        /// <param name="i_Filter">ライセンスフィルタ（ライセンスユニークIDのリスト・アプリケーションIDリスト）</param>
        /// <returns>ライセンス情報のリスト</returns>
        private List<Model.ApplicationLicense> enumLicenseMakingSQL(LicenseFilter i_Filter)
        {
            // Entry trace, paired with the exit trace before the return.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            List<Model.ApplicationLicense> result = null;

            // The filter's ID list must not be null, because its Count is read below without a
            // check.
            List<long> i_keys = i_Filter.LicenseUniqIDs;
            List<string> i_appNames = i_Filter.ApplicationIDs;
            bool i_isGetCounter = i_Filter.IsGetCounter;

            // リスト取得のためのSELECT文保持
            string sql = null;

            StringBuilder sqlbuilder = new StringBuilder();

            SqlParameter[] parameters = null;
            List<SqlParameter> tmpParameters = new List<SqlParameter>();

            // The counter flag chooses between the two base selects and is also passed to
            // enumLicense, so that the query and the row mapping agree on whether counter columns
            // are present.
            if (i_isGetCounter)
            {
                sqlbuilder.Append(SELECT_APPLICENSE_COUNTER);
            }
            else
            {
                sqlbuilder.Append(SELECT_APPLICENSE);
            }

            // With an empty ID list no WHERE clause is added, so the query covers every row of the
            // chosen base select and the parameter array is empty. This check also keeps this
            // builder clear of the empty-Substring exception.
            if (i_keys.Count > 0)
            {
                StringBuilder builder = new StringBuilder();
                int counter = 0;
                foreach (long key in i_keys)
                {
                    // Placeholders are numbered from 1 and paired by name with their parameters,
                    // as in the other builders.
                    counter++;
                    builder.Append(",@UID" + counter.ToString());
                    tmpParameters.Add(new SqlParameter("@UID" + counter.ToString(), key));
                }
                // For keys 5 and 7 the template receives "@UID1,@UID2", with @UID1=5 and @UID2=7.
                sqlbuilder.Append(string.Format(WHERE_LIC_UNIQIDS, builder.ToString().Substring(",".Length)));
            }

            sql = sqlbuilder.ToString();
            // The parameter array is built from the list after the SQL text is final, so the two
            // stay in step.
            parameters = tmpParameters.ToArray();


            // enumLicense runs the finished text with these parameters and maps the rows into the
            // result.
            result = enumLicense(sql, parameters, i_isGetCounter);

            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            return result;
        }

        /// <summary>
        /// IDataReaderのデータをNativeApplicationオブジェクトに詰めるメソッド
        /// </summary>
        /// <param name="i_rdr">IDataReader</param>
        /// <returns>NativeApplicationオブジェクト</returns>
        private NativeApplication convertToNativeApp(SqlDataReader i_rdr)
        {
            // Entry trace, paired with the exit trace before the return.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // A field whose column holds NULL keeps whatever value the NativeApplication
            // constructor gave it.
            NativeApplication info = new NativeApplication();
            // The reader must expose all four columns, because GetOrdinal throws
            // IndexOutOfRangeException for an unknown name even when the value would be NULL.
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(NATIVEAPP_UNIQUEID)))
                info.NativeAppUniqueID = i_rdr.GetInt64(i_rdr.GetOrdinal(NATIVEAPP_UNIQUEID));
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ApplicationID")))
                info.ApplicationID = i_rdr.GetString(i_rdr.GetOrdinal("ApplicationID"));
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(NATIVEAPP_APPNAME)))
                info.ApplicationName = i_rdr.GetString(i_rdr.GetOrdinal(NATIVEAPP_APPNAME));
            // DeviceFunctionID is read with GetInt32, which does no conversion, so the column must
            // be a 32-bit int.
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(NATIVEAPP_DEVICEFUNCID)))
                info.DeviceFunctionID = i_rdr.GetInt32(i_rdr.GetOrdinal(NATIVEAPP_DEVICEFUNCID));

            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            return info;
        }

        /// <summary>
        /// ライセンスパッケージ情報を取得するメソッド
        /// </summary>
        /// <param name="i_keys">ライセンスユニークIDのリスト</param>
        /// <returns>ライセンスパッケージ情報のリスト</returns>
        private List<LicensePackage> enumLicensePackage(List<long> i_keys)
        {
            // Entry trace; the matching exit trace is in the finally block, so it is written even
            // when the loop throws.
            SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceInString());

            // リストを作成
            List<LicensePackage> list = new List<LicensePackage>();

            // リスト取得のためのSELECT文保持
            StringBuilder sqlbuilder = new StringBuilder();
            // Per-key text, emptied at the top of each iteration before it is appended to the
            // batch.
            StringBuilder builder = new StringBuilder();
            List<SqlParameter> parameters = null;

            try
            {
                // Parameters for the current batch; the list is cleared whenever a batch closes.
                parameters = new List<SqlParameter>();

                // Counter is the zero-based index of the current key and is incremented at the end
                // of each iteration.
                int Counter = 0;
                foreach (long key in i_keys)
                {
                    // Empty the per-key builder so no text carries over from the previous key.
                    builder.Length = 0;
                    // Each key adds SQL_SEPARATE followed by its per-key text to the current
                    // batch.
                    sqlbuilder.Append(SQL_SEPARATE).Append(builder.ToString());

                    // && binds tighter than ||, so a batch closes when Counter is a non-zero
                    // multiple of SQLPARAM_LIMIT, or when Counter is the last index. With a limit
                    // of 100 and 250 keys, batches close at indexes 100, 200 and 249, holding 101,
                    // 100 and 49 keys. A single key closes at index 0 through the second test.
                    if (!Counter.Equals(0) && Counter % SQLPARAM_LIMIT == 0 || Counter.Equals(i_keys.Count - 1))
                    {
                        // The search is limited to the first SQL_SEPARATE.Length characters, so
                        // only a separator at the very start of the batch is removed and the
                        // separators between entries stay.
                        sqlbuilder.Replace(SQL_SEPARATE, string.Empty, 0, SQL_SEPARATE.Length);
                        // Clear the parameters and the batch text so the next batch starts empty.
                        parameters.Clear();
                        sqlbuilder.Length = 0;
                    }
                    Counter++;
                }
            }
            catch
            {
                // Rethrows the same exception with its original stack trace; the finally block
                // still runs.
                throw;
            }
            finally
            {
                // Release the parameter list and write the exit trace whether the loop finished or
                // threw.
                if (parameters != null)
                {
                    parameters.Clear();
                    parameters = null;
                }
                SrvcTrace.WriteLine((SrvcTrace.TraceLevel)IDX_APP_SETTINGDATAFILEUNIQUEID, SrvcTrace.TraceOutString());
            }

            return list;
        }

        #endregion
    }
}
