/*
 * Reads and writes application license data in SQL Server: it maps license rows to License
 * objects, saves licenses with their device serial lists, finds a stored license whose serial set
 * matches, and records which devices use which licenses. setLicense saves each license through a
 * stored procedure, writes the returned unique ID back into the License, then clears and re-adds
 * that license's device serials. updateIsUsed takes per-license used-device counts from
 * licUsedSerialNoCnt and each license's serial list, and from them picks a usage state that
 * setUsedLicense writes. Most calls take the caller's SqlTransaction, so their writes commit or
 * roll back with the rest of that transaction.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using Selnevel.ManagementConsole.DbUtility;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    public partial class ApplicationLicense : IApplicationLicense
    {
        #region メソッド

        /// <summary>
        /// Builds a License from the reader's current row, so the caller must already have called
        /// Read. Each column is read only when it is not DBNull, and a null column leaves that
        /// property at the value a new License holds. GetOrdinal throws IndexOutOfRangeException if
        /// the result set lacks a named column, so every query feeding this method must return all
        /// nine columns.
        /// </summary>
        private License ConvertToLicenseInfo(SqlDataReader i_rdr)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceInString());

            // クラス＆フィールド定義
            License lisInfo = new License();

            // データテーブル → クラス 変換
            // ライセンスユニークID
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("LicenseUniqueID")))
            {
                lisInfo.LicenseUniqueID = (long)i_rdr.GetInt64(i_rdr.GetOrdinal("LicenseUniqueID"));
            }
            // ライセンスID
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LIC_LICENSEID)))
            {
                lisInfo.LicenseID = (string)i_rdr.GetString(i_rdr.GetOrdinal(LIC_LICENSEID));
            }
            // ライセンスファイルバージョン
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LIC_LICENSEFILEVERSION)))
            {
                lisInfo.LicenseFileVersion = (string)i_rdr.GetString(i_rdr.GetOrdinal(LIC_LICENSEFILEVERSION));
            }
            // ライセンス名称
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LIC_LICENSENAME)))
            {
                lisInfo.LicenseName = (string)i_rdr.GetString(i_rdr.GetOrdinal(LIC_LICENSENAME));
            }
            // 種別
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal(LIC_TYPE)))
            {
                int iLicType = i_rdr.GetInt32(i_rdr.GetOrdinal(LIC_TYPE));
                // The stored integer is accepted only if it names a LicenseType member. An unknown
                // value, such as 99, leaves Type at its default rather than holding an
                // out-of-range enum.
                if (Enum.IsDefined(typeof(LicenseType), iLicType))
                {
                    lisInfo.Type = (LicenseType)iLicType;
                }
            }
            // アプリケーションID
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ApplicationID")))
            {
                lisInfo.ApplicationID = (string)i_rdr.GetString(i_rdr.GetOrdinal("ApplicationID"));
            }
            // アーカイブファイル名
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ArchiveName")))
            {
                lisInfo.ArchiveName = (string)i_rdr.GetString(i_rdr.GetOrdinal("ArchiveName"));
            }
            // アーカイブファイル作成日
            if (!i_rdr.IsDBNull(i_rdr.GetOrdinal("ArchiveDate")))
            {
                lisInfo.ArchiveDate = (DateTime)i_rdr.GetDateTime(i_rdr.GetOrdinal("ArchiveDate"));
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceOutString());

            return lisInfo;
        }

        /// <summary>
        /// Writes one usage state for one license with UPDATE_APPLIC. With a null transaction the
        /// update runs on its own connection under SqlHelper.SQL_CONNECTION_NAME, outside any
        /// caller transaction. A SqlException is only traced, so the caller never learns of the
        /// failure; any other exception type still propagates.
        /// </summary>
        private void setUsedLicense(SqlTransaction i_Tran, long i_LicenseUniqID, LicenseUsed i_IsUsed)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceInString());

            SqlParameter[] dbParam = new SqlParameter[] {
				new SqlParameter(PRM_APPLIC_ISUSED, SqlDbType.Int),
				new SqlParameter("@LicenseUniqueID", SqlDbType.BigInt)};

            dbParam[0].Value = i_IsUsed;
            dbParam[1].Value = i_LicenseUniqID;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO2, MSG_EXECUTENONQUERY);
				if (i_Tran == null) {
	                SqlHelper.ExecuteNonQuery( SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, UPDATE_APPLIC, dbParam);
				} else {
	                SqlHelper.ExecuteNonQuery(i_Tran, CommandType.Text, UPDATE_APPLIC, dbParam);
				}
            }
            catch (SqlException Exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR_INNER, SrvcTrace.ErrorString(Exp));
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Runs the given query on its own connection, not in a transaction, and returns the string
        /// in the first column of each row in the order the query returns them. Null values are
        /// skipped, duplicates are kept, and no rows gives an empty list. Column 0 must be a string
        /// column, or GetString throws.
        /// </summary>
        private List<string> enumLicUsedInfo(string sql, SqlParameter[] sqlprms)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceInString());

            List<string> lstSeriNo = new List<string>();

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO2, MSG_EXECUTEREADER);

            using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text,
                                                                sql, sqlprms))
            {
                while (rdr.Read())
                {
                    if (!rdr.IsDBNull(0))
                    {
                        string sSerial = rdr.GetString(0);
                        lstSeriNo.Add(sSerial);
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceOutString());

            return lstSeriNo;
        }

        /// <summary>
        /// Inserts one INS_LIC_USED row for each license ID, linking it to the given device serial
        /// inside the caller's transaction. The same parameter array is reused and only the ID
        /// value changes per pass, so an empty list runs nothing and a duplicate ID runs the insert
        /// twice.
        /// </summary>
        private void setLicUsedInfo(SqlTransaction i_Transaction, string i_DeivceSerialNo, List<long> i_LicenseUniqIDs)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceInString());

            SqlParameter[] dbParam = null;
            dbParam = new SqlParameter[] {
				new SqlParameter(PRM_DEVSERIALNO , SqlDbType.NVarChar, 36),
				new SqlParameter("@LicenseUniqueID", SqlDbType.BigInt, 8)
			};

            dbParam[0].Value = i_DeivceSerialNo;

            foreach (long llicUnqId in i_LicenseUniqIDs)
            {
                dbParam[1].Value = llicUnqId;

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO2, MSG_EXECUTESCALAR);
                Utility.ExecuteScalar(i_Transaction, CommandType.Text, INS_LIC_USED, dbParam);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// strpram is inserted into the DELETE_LICENSE command text by string.Format, so it becomes
        /// part of the SQL itself. Only sqlprms are sent as bound values, and they must match the
        /// placeholders the formatted text contains.
        /// </summary>
        private void removeLicense(SqlTransaction tran, string strpram, SqlParameter[] sqlprms)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceInString());
            //ライセンスの消去
            string sql = string.Format(DELETE_LICENSE, (object)strpram);
            Utility.ExecuteNonQuery(tran, CommandType.Text, sql, sqlprms);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Returns the unique ID of a stored license that has the same LicenseID and encryption
        /// type and exactly the same device serials, ignoring order and case. It returns 0 when
        /// i_licInfo is null or nothing matches. Serial counts must be equal, so duplicate serials
        /// count.
        /// </summary>
        private Int64 getExistsLicenseUniqueId(SqlTransaction i_tran, Model.ApplicationLicense i_licInfo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceInString());

            Int64 liExists = 0;

            if (i_licInfo != null)
            {
                #region 整形チェック

                SqlParameter[] dbParam = new SqlParameter[] {
				    new SqlParameter(PRM_LIC_LICENSEID, SqlDbType.NVarChar, 64),
				    new SqlParameter(PRM_APPLIC_ENCRYPTTYPE, SqlDbType.Int, 1)
			    };

                dbParam[0].Value = i_licInfo.LicenseID;

                dbParam[1].Value = (int)i_licInfo.EncryptType;

                #endregion

                #region ライセンスデバイス取得
                // Rows are grouped by watching the license unique ID change from one row to the
                // next. If the rows for one ID are not next to each other, that ID forms more than
                // one group.
                List<LicSerialTemp> llstLicSerial = new List<LicSerialTemp>();
                List<string> lstSerialList = new List<string>();
                //ライセンス管理暗号方式追加対応
                using (SqlDataReader rdr = SqlHelper.ExecuteReader(i_tran, CommandType.Text,
                                                                    SQL_CHECK_LICID_SERIALNO_ENCRYPTTYPE, dbParam))
                {
                    long llicuniqid = 0;
                    // lPrvLicUniqId starts at 0, so the first row with a non-zero ID always opens
                    // a group. A row whose ID is 0 never opens a group, and any serial on it joins
                    // whichever group is current.
                    long lPrvLicUniqId = 0;

                    LicSerialTemp LicSrlTmp = new LicSerialTemp();

                    while (rdr.Read())
                    {
                        if (!rdr.IsDBNull(rdr.GetOrdinal(LICDEV_LICENSEUNIQUEID)))
                        {
                            llicuniqid = rdr.GetInt64(rdr.GetOrdinal(LICDEV_LICENSEUNIQUEID));
                            if (llicuniqid != lPrvLicUniqId)
                            {
                                LicSrlTmp = new LicSerialTemp();
                                lstSerialList = new List<string>();
                                LicSrlTmp.LicUniqueID = llicuniqid;
                                LicSrlTmp.SerialList = lstSerialList;
                                llstLicSerial.Add(LicSrlTmp);
                                lPrvLicUniqId = llicuniqid;
                            }
                        }

                        // A row whose ID is null still adds its serial to the current group.
                        // Before any group exists, the serial goes into the unattached LicSrlTmp
                        // and is dropped.
                        if (!rdr.IsDBNull(rdr.GetOrdinal("DeviceSerialNo")))
                        {
                            LicSrlTmp.SerialList.Add(rdr.GetString(rdr.GetOrdinal("DeviceSerialNo")));
                        }
                    }
                }
                #endregion

                #region ライセンス存在チェック

                bool bExists = false;

                foreach (LicSerialTemp LicTmp in llstLicSerial)
                {
                    // リストソート
                    i_licInfo.DeviceSerialNoList.Sort();
                    // Both lists are sorted so that equal sets line up by index. The Sort call
                    // above also reorders the caller's DeviceSerialNoList in place. For example,
                    // input {"B","a"} against stored {"A","b"} sorts to {"a","B"} and {"A","b"},
                    // and the case-insensitive compare then matches every pair.
                    LicTmp.SerialList.Sort();

                    // Two empty lists pass this check, but the loop below never runs, so bExists
                    // stays false. An empty input list therefore never matches.
                    if (i_licInfo.DeviceSerialNoList.Count == LicTmp.SerialList.Count)
                    {
                        for (int iIdx = 0; iIdx < LicTmp.SerialList.Count; iIdx++)
                        {
                            if (string.Compare(LicTmp.SerialList[iIdx], i_licInfo.DeviceSerialNoList[iIdx], true) != 0)
                            {
                                // Resetting bExists matters because the flag carries over between
                                // groups. Without the reset, a later group with a different count
                                // could still pass the check below on an earlier value.
                                bExists = false;
                                break;
                            }
                            bExists = true;
                        }
                    }

                    if (bExists)
                    {
                        liExists = LicTmp.LicUniqueID;
                        break;
                    }
                }

                #endregion
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceOutString());

            return liExists;
        }
        /// <summary>
        /// Saves each License through the SET_SP_LI_NAME stored procedure, which returns the
        /// license's unique ID. The ref list is never replaced, but each element's LicenseUniqueID
        /// is overwritten with that returned ID.
        /// </summary>
        private void setLicense(SqlTransaction i_tran, long i_packUniqueId, ref List<License> io_licList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceInString());

            // The parameter array is cached under the procedure name and reused for every license
            // in the loop. Each pass must therefore set all nine values by index, in the order
            // declared below.
            SqlParameter[] dbParam = SqlHelper.GetCachedParameters(SET_SP_LI_NAME);
            if (dbParam == null)
            {
                dbParam = new SqlParameter[] {
                    new SqlParameter("@LicensePackageUniqueID", SqlDbType.BigInt, 8),
                    new SqlParameter(PRM_LIC_TYPE, SqlDbType.NVarChar, 1),
                    new SqlParameter(PRM_LIC_LICENSEID, SqlDbType.NVarChar, 64),
                    new SqlParameter(PRM_LIC_LICENSENAME, SqlDbType.NVarChar, 256),
                    new SqlParameter(PRM_LIC_APPLICATIONID, SqlDbType.NVarChar, 40),
                    new SqlParameter(PRM_LIC_LICENSEFILEVERSION, SqlDbType.NVarChar, 40),
                    new SqlParameter("@ArchiveName", SqlDbType.VarChar, 128),
                    new SqlParameter("@ArchiveDate", SqlDbType.DateTime, 8),
                    new SqlParameter("@LicenseUniqueID", SqlDbType.BigInt),
                };

                SqlHelper.CacheParameters(SET_SP_LI_NAME, dbParam);
            }

            // パッケージのユニークIDを設定
            dbParam[0].Value = i_packUniqueId;

            foreach (License licInfo in io_licList)
            {
                // ライセンスタイプ
                dbParam[1].Value = (int)licInfo.Type;

                // ライセンスID
                if (licInfo.LicenseID == null)
                {
                    dbParam[2].Value = DBNull.Value;
                }
                else
                {
                    dbParam[2].Value = licInfo.LicenseID;
                }
                // ライセンス名称
                if (licInfo.LicenseName == null)
                {
                    dbParam[3].Value = DBNull.Value;
                }
                else
                {
                    dbParam[3].Value = licInfo.LicenseName;
                }

                // アプリケーションID
                if (licInfo.ApplicationID == null)
                {
                    dbParam[4].Value = DBNull.Value;
                }
                else
                {
                    dbParam[4].Value = licInfo.ApplicationID;
                }

                // ライセンスファイルバージョン
                if (licInfo.LicenseFileVersion == null)
                {
                    dbParam[5].Value = DBNull.Value;
                }
                else
                {
                    dbParam[5].Value = licInfo.LicenseFileVersion;
                }
                // アーカイブファイル名
                if (licInfo.ArchiveName == null)
                {
                    dbParam[6].Value = DBNull.Value;
                }
                else
                {
                    dbParam[6].Value = licInfo.ArchiveName;
                }
                // アーカイブファイル作成日
                if (licInfo.ArchiveDate == DateTime.MinValue)
                {
                    // DateTime.MinValue stands for no archive date and is sent as NULL rather than
                    // as a real date.
                    dbParam[7].Value = DBNull.Value;
                }
                else
                {
                    dbParam[7].Value = licInfo.ArchiveDate;
                }
                // ライセンスユニークID
                dbParam[8].Value = licInfo.LicenseUniqueID;

                SqlParameter[] dbParams = null;

                // bExists is true when there is no usable existing ID. In that case the procedure
                // receives 0 and treats the license as new.
                bool bExists = false;
                Int64 liLicUniqueId = 0;
                // Native looks up an existing row by LicenseID only when the package ID is
                // -1. In every other case liLicUniqueId stays 0 and the procedure gets 0, so the
                // row is treated as new.
                if (licInfo.Type == LicenseType.Native)
                {
                    if (i_packUniqueId == (long)-1)
                    {
                        dbParams = new SqlParameter[] {
                        new SqlParameter(PRM_LIC_LICENSEID, SqlDbType.NVarChar, 64),
                        new SqlParameter("@LicensePackageUniqueID", SqlDbType.BigInt, 64)
                        };

                        dbParams[0].Value = licInfo.LicenseID;
                        dbParams[1].Value = i_packUniqueId;

                        // If this query returns several rows, the last non-null LicenseUniqueID
                        // wins.
                        using (SqlDataReader rdr = SqlHelper.ExecuteReader(i_tran, CommandType.Text, CHECK_UPDATE_NATIVELIC, dbParams))
                        {
                            while (rdr.Read())
                            {
                                if (!rdr.IsDBNull(rdr.GetOrdinal("LicenseUniqueID")))
                                {
                                    liLicUniqueId = rdr.GetInt64(rdr.GetOrdinal("LicenseUniqueID"));
                                }
                            }
                        }
                    }
                }
                else
                {
                    // 基本ライセンスは、ライセンスユニークIDでの判定
                    liLicUniqueId = licInfo.LicenseUniqueID;
                }

                bExists = (liLicUniqueId > 0) ? false : true;

                // For a non-Native license with LicenseUniqueID 42, the procedure receives 42.
                // With 0 or -5 it receives 0.
                dbParam[8].Value = (bExists) ? (Int64)0 : liLicUniqueId;

                // ライセンスの追加はstored procedureで
                Int64 liUniqId = Convert.ToInt64(
                                    Utility.ExecuteScalar(i_tran, CommandType.StoredProcedure,
                                    SET_SP_LI_NAME, dbParam));

                // The returned ID is stored before the device serial calls because those calls
                // depend on it: removeDeviceSerialNo gets it directly, and setDeviceSerialNo reads
                // it from licInfo. The old serial rows are deleted first, so the saved serial set
                // is replaced rather than added to.
                licInfo.LicenseUniqueID = liUniqId;

                // ライセンスデバイスの消去
                removeDeviceSerialNo(i_tran, liUniqId);

                // ライセンスデバイスの追加
                setDeviceSerialNo(i_tran, licInfo);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceOutString());
        }
        
        /// <summary>
        /// Works out each listed license's usage state from how many devices use it compared with
        /// how many serials it lists, then writes that state through setUsedLicense in the caller's
        /// transaction.
        /// </summary>
        private void updateIsUsed(SqlTransaction i_Tran, List<long> i_LicenseUniqIDs, string i_DeviceSerialNo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceInString());

            Hashtable htLicUsed = licUsedSerialNoCnt(i_Tran, i_LicenseUniqIDs);

            List<string> lstDevSerNo = null;
            bool bContainsAster = false;
            int iUsedCnt = 0;
            LicenseUsed liUsed = 0;
            foreach (long lLicUniqId in i_LicenseUniqIDs)
            {
                lstDevSerNo = getDeviceSerialNo(lLicUniqId);

                bContainsAster = false;
                foreach (string sLic in lstDevSerNo)
                {
                    if (sLic.Equals("*"))
                    {
                        bContainsAster = true;
                        break;
                    }
                }

                iUsedCnt = 0;
                if (htLicUsed.ContainsKey(lLicUniqId))
                {
                    // The Hashtable keys are boxed Int64 values, so looking them up with this long
                    // finds them. Looking them up with an int would not match. The values were
                    // stored with GetInt32, which makes the (int) unboxing valid.
                    iUsedCnt = (int)htLicUsed[lLicUniqId];
                }

                liUsed = LicenseUsed.PartUsed;
                // A "*" serial means any device. Such a license is Used once at least one device
                // uses it, and it never becomes All.
                if (bContainsAster)
                {
                    if (iUsedCnt > 0)
                    {
                        liUsed = LicenseUsed.Used;
                    }
                }
                else
                {
                    // For example, with serials {"S1","S2","S3"}, a count of 0 stays PartUsed, 2
                    // gives Used, and 3 gives All. A count above the list size, such as 4, matches
                    // no branch and also stays PartUsed.
                    if (iUsedCnt == 0)
                    {
                        //無
                    }
                    else if (iUsedCnt < lstDevSerNo.Count)
                    {
                        liUsed = LicenseUsed.Used;
                    }
                    else if (iUsedCnt == lstDevSerNo.Count)
                    {
                        liUsed = LicenseUsed.All;
                    }
                }

                // PartUsed is never written, so this method can only raise a license's usage
                // state. It never resets the state to unused.
                if (liUsed != LicenseUsed.PartUsed)
                {
                    setUsedLicense(i_Tran, lLicUniqId, liUsed);
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceOutString());
        }
        /// <summary>
        /// Returns a Hashtable that maps each license unique ID (long) to its count of devices in
        /// use (int). IDs with no row in the result are left out, and callers read a missing ID as
        /// a count of 0.
        /// </summary>
        private Hashtable licUsedSerialNoCnt(SqlTransaction i_Tran, List<long> i_LicenseUniqIDs)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceInString());

            Hashtable htLedSerCnt = new Hashtable();

            StringBuilder sbUniqIds = new StringBuilder();
            List<SqlParameter> cmnPrm = new List<SqlParameter>();
            int idx = 0;
            foreach (long luid in i_LicenseUniqIDs)
            {
                idx++;
                // One placeholder is added per ID. IDs {10,20} give ",@UID1,@UID2", each bound as
                // its own parameter, so no value is placed in the SQL text.
                sbUniqIds.Append(",@UID" + idx);
                cmnPrm.Add(new SqlParameter("@UID" + idx, luid));
            }

            // Substring drops the leading comma. The list must not be empty: with no IDs the
            // builder holds an empty string, and Substring(1) throws ArgumentOutOfRangeException.
            string strSql = string.Format(SELECT_LIC_USED_CNT, sbUniqIds.ToString().Substring(",".Length));

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO2, MSG_EXECUTEREADER);

            using (SqlDataReader rdr = SqlHelper.ExecuteReader(i_Tran, CommandType.Text,
                                                                strSql, cmnPrm.ToArray()))
            {
                while (rdr.Read())
                {
                    if (!rdr.IsDBNull(rdr.GetOrdinal("LicenseUniqueID"))
                        && !rdr.IsDBNull(rdr.GetOrdinal(LIC_USED_DEVICESERIALNO_CNT)))
                    {
                        // Assigning through the indexer means that if the query returns the same
                        // ID twice, the later count replaces the earlier one without an error.
                        htLedSerCnt[rdr.GetInt64(rdr.GetOrdinal("LicenseUniqueID"))]
                                                    = rdr.GetInt32(rdr.GetOrdinal(LIC_USED_DEVICESERIALNO_CNT));
                    }
                }
            }

            if (cmnPrm != null)
            {
                cmnPrm.Clear();
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INOUT, SrvcTrace.TraceOutString());
            return htLedSerCnt;
        }

        #endregion メソッド
    }
}
