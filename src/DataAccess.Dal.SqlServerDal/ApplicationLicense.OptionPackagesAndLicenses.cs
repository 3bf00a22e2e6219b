/*
 * Reads option license packages and application licenses from SQL Server through SqlHelper
 * readers, whose rows are turned into model objects by the convert helpers. The two per-device
 * listings walk each filter's package names or application IDs, run one parameterized query per
 * key, and group the rows under one set record per key. Within a single call, filters whose device
 * serial is the empty string share a local cache, so a repeated key is queried only once. The
 * ID-list lookup and the registration check split their input into chunks of at most
 * SQLPARAM_LIMIT items, so no single statement exceeds that many parameters. Every public method
 * traces entry and exit and wraps a SqlException in SrvcDataBaseException and any other exception
 * in SrvcGeneralException, each tagged with its own ApiCode.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.DbUtility;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /*
     * クラス:ApplicationLicense
     * 
     *
     * 説明:アプリケーションライセンス  アクセス基底クラス
     *          
     *
     * 機能一覧:
     *      
     *      ・EnumNativeOptionLicPackage()
     *          本体オプションライセンスパッケージ一覧取得                
     *      
     *      ・CheckNativeOptionPackage()
     *          本体オプションパッケージ登録チェック                
     *      
     *      ・GetLicense()
     *          アプリケーションライセンス情報取得               
     *      
     *      ・EnumLicense()
     *          アプリケーションライセンス情報一覧取得               
     */
    public partial class ApplicationLicense
        : IApplicationLicense
    {
        #region メソッド

        //***********************************
        #region 本体オプションライセンスパッケージ一覧取得

        /// <summary>
        /// 本体オプションライセンスパッケージ一覧取得
        /// </summary>
        /// <param name="i_FilterList">[i] 本体オプションフィルター情報リスト</param>
        /// <returns>本体オプションライセンスパッケージ一覧</returns>
        public List<NativeOptionLicPackageSet> EnumNativeOptionLicPackage(List<TargetNativeOptionLicPackageFilter> i_FilterList)
        {
            #region TRACE:input

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV2_MTH_PARA_IN, SrvcTrace.TraceInString());

            #endregion TRACE:input

            // Gets one entry per (filter, package name) pair, in input order. This includes names
            // served from the cache and names that match no rows.
            List<NativeOptionLicPackageSet> ResultList_ = new List<NativeOptionLicPackageSet>();
            //20120508 キャッシュ取得用オブジェクト作成
            NativeOptionLicPackageSet Record_ = new NativeOptionLicPackageSet();
            Record_.NativeOptionLicPackageList = new List<LicensePackage>();
            //取得した情報をForeach内に引き渡す用のオブジェクト作成
            LicensePackage Record2_ = new LicensePackage();
            // Maps a package name to the rows read for it. It lives only for this call and is read
            // or filled only while isCashUse is true.
            Dictionary<string, List<LicensePackage>> _licpackagelist = new Dictionary<string, List<LicensePackage>>(); //キャッシュ取得用オブジェクト作成

            try
            {
                // A filter with a null DeviceSerialNo, or with a null or empty PackageNameList,
                // adds nothing to the result. A null i_FilterList fails here and surfaces as
                // SrvcGeneralException.
                foreach (TargetNativeOptionLicPackageFilter Filter_ in i_FilterList)
                {
                    //20120508 パラメータチェック②
                    if (Filter_.DeviceSerialNo != null)
                    {
                        //20120508 フラグ
                        bool isCashUse = false;    //デフォルトでキャッシュ不使用。

                        List<string> _targetPakageIds = Filter_.PackageNameList;


                        //20120508 DBからデータを取ってくるように修正
                        if (Filter_.DeviceSerialNo.Length == 0)
                        {
                            // Caching is on only for an empty serial. Every such filter then binds
                            // the same serial value, so a package name yields identical query
                            // parameters across those filters, which is why the cache key can be
                            // the name alone.
                            isCashUse = true;
                        }

                        if (_targetPakageIds != null)
                        {
                            #region SQL:本体オプションライセンスパッケージ一覧取得
                            if (_targetPakageIds.Count != 0)
                            {
                                foreach (string Condition_ in _targetPakageIds)
                                {
                                    ////パフォーマンス対策
                                    Record_ = new NativeOptionLicPackageSet();
                                    // Each package name gets a fresh set object and list, so rows
                                    // read for one name never land in another name's entry.
                                    Record_.NativeOptionLicPackageList = new List<LicensePackage>();
                                    Record_.PackageName = Condition_;
                                    Record_.DeviceID = Filter_.DeviceID;
                                    Record_.DeviceSerialNo = Filter_.DeviceSerialNo;

                                    //20120508 キャシュ処理
                                    if (isCashUse)
                                    {
                                        List<LicensePackage> _tmp = new List<LicensePackage>();
                                        
                                        // On a hit, the cached list object itself is assigned.
                                        // Entries for the same name therefore share one list
                                        // instance, and a change made through one entry shows in
                                        // the others. The continue skips the query.
                                        if (_licpackagelist.TryGetValue(Condition_, out _tmp))
                                        {
                                            Record_.NativeOptionLicPackageList = _tmp;
                                            ResultList_.Add(Record_);
                                            continue;
                                        }
                                    }
                                    
                                    string Sql_ = SELECT_NATIVEPACK_FOR_LICSELECT;

                                    // The package name and serial are bound as parameters, not
                                    // concatenated into the SQL text.
                                    SqlParameter[] Params_ = new SqlParameter[]{
                                    new SqlParameter("@AppPackageName", SqlDbType.NVarChar),
                                    new SqlParameter(PRM_DEVSERIALNO, SqlDbType.NVarChar)};

                                    Params_[0].Value = Condition_;
                                    Params_[1].Value = Filter_.DeviceSerialNo;

                                    
                                    // One query runs per key that is not served from the cache.
                                    // The reader is disposed when the using block ends.
                                    using (SqlDataReader Reader_ = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, Sql_, Params_))
                                    {
                                        while (Reader_.Read())
                                        {
                                            // Each row is mapped by convertToLicPackage. Record2_
                                            // only carries the current row's object to the Add
                                            // call.
                                            Record2_ = convertToLicPackage(Reader_);
                                            Record_.NativeOptionLicPackageList.Add(Record2_);                                            
                                        }
                                        // The entry is added even when the reader returns no rows,
                                        // so an unmatched name still appears with an empty list.
                                        ResultList_.Add(Record_);
                                        
                                        if (isCashUse)
                                        {
                                            // This is reached only on a cache miss, so each name
                                            // is stored once. The indexer form would replace an
                                            // existing key rather than throw.
                                            _licpackagelist[Condition_] = Record_.NativeOptionLicPackageList;
                                        }
                                    }
                                }
                            }
                            #endregion SQL:本体オプションライセンスパッケージ一覧取得
                        }
                    }
                }
                // The return sits inside the try, so the finally block still writes the exit trace
                // before the caller receives the list.
                return ResultList_;
            }
            catch (SqlException exSql)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV4_SYSERR, SrvcTrace.ErrorString(exSql));
                // The wrapper carries the original SqlException. Because it is thrown from a catch
                // block, the general catch below does not intercept it.
                throw new SrvcDataBaseException(
                    ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.EnumNativeOptionLicPackage,
                    ERR_MSG_DATABASE, exSql);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV2_MTH_PARA_IN, SrvcTrace.ErrorString(ex));
                // Any other failure, such as a null filter list, is wrapped here.
                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.EnumNativeOptionLicPackage,
                        ERR_GENERAL, ex);
            }
            finally
            {
                //デバッグトレースを出力します。（終了パラメータ）
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV2_MTH_PARA_IN, SrvcTrace.TraceOutString());
            }
        }

        #endregion 本体オプションライセンスパッケージ一覧取得

        #region 本体オプションライセンスパッケージ一覧取得(プログラムIDで検索版)

        /// <summary>
        /// 本体オプションライセンスパッケージ一覧取得
        /// </summary>
        /// <param name="i_PackageIdList">[i] 本体オプションフィルター情報リスト</param>
        /// <returns>本体オプションライセンスパッケージ一覧</returns>
        public List<LicensePackage> EnumNativeOptionLicPackage(List<string> i_PackageIdList)
        {

            #region TRACE:input

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV2_MTH_PARA_IN, SrvcTrace.TraceInString());

            #endregion TRACE:input

            // Gets the rows from all chunks as one flat list, in chunk order. Rows are not merged
            // across chunks.
            List<LicensePackage> ResultList_ = new List<LicensePackage>();

            try
            {
                #region IN句の制限回避処理


                List<String> ReturnList_ = new List<string>();
                int intLoopCount = 0;
                bool Complete = true;

                // Works out how many chunks are needed. For example, if SQLPARAM_LIMIT were 100,
                // then 250 IDs give 250 % 100 = 50, so 3 chunks with Complete false, and 200 IDs
                // give 2 chunks with Complete true. An empty list gives 0 chunks, so no query runs
                // and the result is empty.
                if (i_PackageIdList.Count % SQLPARAM_LIMIT == 0)
                {
                    intLoopCount = i_PackageIdList.Count / SQLPARAM_LIMIT;
                }
                else
                {
                    intLoopCount = i_PackageIdList.Count / SQLPARAM_LIMIT + 1;
                    Complete = false;
                }

                int intTakeLength = SQLPARAM_LIMIT;


                for (int i = 0; i < intLoopCount; i++)
                {
                    // Only the last chunk is shortened, and only when there is a remainder. With
                    // the 250-ID example, chunk index 2 takes 50 items starting at offset 200.
                    if ((i == intLoopCount - 1) && !Complete)
                    {
                        intTakeLength = i_PackageIdList.Count % SQLPARAM_LIMIT;
                    }

                    // The start offset is i * SQLPARAM_LIMIT, so the chunks cover the list in
                    // order without overlap.
                    List<string> list = i_PackageIdList.GetRange(i * SQLPARAM_LIMIT, intTakeLength);

                    // The counter restarts at 1 for each chunk. Parameter names are unique within
                    // a statement, and each statement has at most SQLPARAM_LIMIT of them.
                    int intCounter = 0;

                    StringBuilder sbSqlParam = new StringBuilder();
                    List<SqlParameter> sqlParamList = new List<SqlParameter>();

                    foreach (string strId in list)
                    {
                        intCounter++;
                        // Every name is written with a leading comma, giving ",name1,name2,…". The
                        // first comma is removed when the SQL is built below.
                        sbSqlParam.Append("," + PRM_LICPACK_PACKFILEID + intCounter);
                        sqlParamList.Add(new SqlParameter(PRM_LICPACK_PACKFILEID + intCounter, strId));
                    }

                    #endregion

                    #region SQL:本体オプションライセンスパッケージ一覧取得（プログラムIDで検索）

                    SqlParameter[] Params_ = sqlParamList.ToArray();

                    // Substring(",".Length) drops that leading comma. The remaining
                    // comma-separated parameter names are placed into the {0} slot of
                    // SELECT_LICPACKAGE_PACKID as the IN list.
                    string Sql_ = string.Format(SELECT_LICPACKAGE_PACKID, sbSqlParam.ToString().Substring(",".Length));
                    
                    using (SqlDataReader Reader_ = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, Sql_, Params_))
                    {
                        while (Reader_.Read())
                        {
                            // Each row is mapped by convertToLicPackage and appended to the shared
                            // result, across all chunks.
                            ResultList_.Add(convertToLicPackage(Reader_));
                        }

                    }

                    #endregion SQL:本体オプションライセンスパッケージ一覧取得（プログラムIDで検索）
                }
            }

            catch (SqlException exSql)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV4_SYSERR, SrvcTrace.ErrorString(exSql));
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.EnumNativeOptionLicPackage,
                        ERR_MSG_DATABASE, exSql);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV2_MTH_PARA_IN, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.EnumNativeOptionLicPackage,
                        ERR_GENERAL, ex);
            }
            finally
            {
                //デバッグトレースを出力します。（終了パラメータ）
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV2_MTH_PARA_IN, SrvcTrace.TraceOutString());
            }
            // This is reached only when no exception was thrown. By then the finally block has
            // already traced the exit.
            return ResultList_;
        }

        #endregion 本体オプションライセンスパッケージ一覧取得(プログラムIDで検索版)


        //************************************
        #region 本体オプションパッケージ登録チェック

        /// <summary>
        /// 本体オプションパッケージ登録チェック
        /// </summary>
        /// <param name="i_Keys">[i] 本体オプションライセンスパッケージ</param>
        /// <returns>本体オプションライセンスパッケージの件数　</returns>
        public List<long> CheckNativeOptionPackage(List<long> i_Keys)
        {
            #region TRACE:input

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV2_MTH_PARA_IN, SrvcTrace.TraceInString());

            #endregion TRACE:input

            List<long> Result_ = new List<long>();
            try
            {
                // An empty key list skips all queries and returns an empty list. A null list fails
                // on Count and is wrapped as SrvcGeneralException.
                if (i_Keys.Count != 0)
                {
                    List<long> ReturnList_ = new List<long>();
                    int intLoopCount = 0;
                    bool Complete = true;

                    // Uses the same chunk arithmetic as the ID-list lookup. With SQLPARAM_LIMIT at
                    // 100, 250 keys become chunks of 100, 100 and 50.
                    if (i_Keys.Count % SQLPARAM_LIMIT == 0)
                    {
                        intLoopCount = i_Keys.Count / SQLPARAM_LIMIT;

                    }
                    else
                    {
                        intLoopCount = i_Keys.Count / SQLPARAM_LIMIT + 1;
                        Complete = false;
                    }
                    int intTakeLength = SQLPARAM_LIMIT;
                    for (int i = 0; i < intLoopCount; i++)
                    {
                        if ((i == intLoopCount - 1) && !Complete)
                        {
                            intTakeLength = i_Keys.Count % SQLPARAM_LIMIT;
                        }

                        // ReturnList_ is replaced with the current chunk on each pass.
                        ReturnList_ = i_Keys.GetRange(i * SQLPARAM_LIMIT, intTakeLength);

                        if (ReturnList_.Count != 0)
                        {
                            // Calls checkNativeOptionPackage once per chunk and concatenates what
                            // each call returns, in chunk order.
                            Result_.AddRange(checkNativeOptionPackage(ReturnList_));
                        }

                    }

                }
                return Result_;
            }
            catch (SqlException exSql)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV4_SYSERR, SrvcTrace.ErrorString(exSql));
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.CheckNativeOptionPackage,
                        ERR_MSG_DATABASE, exSql);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV4_SYSERR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.CheckNativeOptionPackage,
                        ERR_GENERAL, ex);
            }
            finally
            {
                //デバッグトレースを出力します。（終了パラメータ）
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV2_MTH_PARA_IN, SrvcTrace.TraceOutString());
            }

        }

        #endregion 本体オプションパッケージ登録チェック

        //***********************************
        #region アプリケーションライセンス情報取得

        /// <summary>
        /// アプリケーションライセンス情報取得
        /// </summary>
        /// <param name="i_Filter">[i] アプリケーションライセンスフィルター情報</param>
        /// <returns>アプリケーションライセンス情報</returns>	
        public License GetLicense(LicenseFilter i_Filter)
        {
            #region TRACE:input

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV2_MTH_PARA_IN, SrvcTrace.TraceInString());

            #endregion TRACE:input

            License Result_ = null;

            try
            {
                // Uses the shared select routine with a null second argument and keeps only its
                // first record.
                List<License> Results_ = select(i_Filter, null);

                // If there is no match, Result_ stays null and null is returned.
                if( Results_.Count > 0 )
                {
                    Result_ = Results_[0];
                }
                if (Results_ != null)
                {
                    // Clearing removes only the list's references. The record already taken into
                    // Result_ is unaffected.
                    Results_.Clear();
                }
                
                return Result_;
            }
            catch (SqlException exSql)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV4_SYSERR, SrvcTrace.ErrorString(exSql));
                throw new SrvcDataBaseException(
                    ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.GetLicense,
                    ERR_MSG_DATABASE, exSql);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV4_SYSERR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                    ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.GetLicense,
                    ERR_GENERAL, ex);
            }
            finally
            {
                //デバッグトレースを出力します。（終了パラメータ）
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV2_MTH_PARA_IN, SrvcTrace.TraceOutString());
            }
        }

        #endregion アプリケーションライセンス情報取得

        //***********************************
        #region アプリケーションライセンス情報一覧取得

        /// <summary>
        /// アプリケーションライセンス、アプリケーションライセンス情報
        /// </summary>
        /// <param name="i_FilterList">[i] アプリケーションフィルター情報リスト</param>
        /// <returns>アプリケーションライセンス情報一覧 IF.DAL.ApplicationLicense 　GET</returns>

        public List<ApplicationLicenseSet> EnumLicense(List<TargetAppLicenseFilter> i_FilterList)
        {
            #region TRACE:input

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV2_MTH_PARA_IN, SrvcTrace.TraceInString());
            #endregion TRACE:input

            // Gets one entry per (filter, application unique ID) pair, in input order. Entries
            // with no matching rows are included.
            List<ApplicationLicenseSet> ResultList_ = new List<ApplicationLicenseSet>();
            ApplicationLicenseSet Record1_ = new ApplicationLicenseSet();
            Record1_.LicenseList = new List<Model.ApplicationLicense>();  //20120508 キャッシュ取得用オブジェクト作成

            Model.ApplicationLicense Record2_ = new Model.ApplicationLicense();	//取得した情報をForeach内に引き渡す用のオブジェクト作成

            // Maps an application unique ID to its rows. It is used only while the filter's serial
            // is empty and is discarded when the call ends.
            Dictionary<long, List<Model.ApplicationLicense>> _licpackagelist = new Dictionary<long, List<Model.ApplicationLicense>>(); //キャッシュ取得用オブジェクト作成

            try
            {
                foreach (TargetAppLicenseFilter Filter_ in i_FilterList)
                {
					//20120508 パラメータチェック②
                    if (Filter_.DeviceSerialNo != null)
                    {
                        //20120508 キャシュフラグ
                        bool isCashUse = false;    //デフォルトでキャッシュ不使用。

                        // Filters with a null serial, or with a null or empty AppUniqueIDList,
                        // contribute no entries.
                        List<long> _targetPakageIds = Filter_.AppUniqueIDList;


						//20120508 DBからデータを取ってくるように修正
                        if (Filter_.DeviceSerialNo.Length == 0) 
                        {
                            // An empty serial binds the same value for every such filter, so the
                            // cache key is the ID alone.
                            isCashUse = true;
                        }

                        if (_targetPakageIds != null)
                        {
                            #region SQL:アプリケーションライセンス情報一覧取得
                            if (_targetPakageIds.Count != 0)
                            {
                                foreach (long Condition_ in _targetPakageIds)
                                {
                                    ////パフォーマンス対策
                                    Record1_ = new ApplicationLicenseSet();
                                    Record1_.LicenseList = new List<Model.ApplicationLicense>();
                                    Record1_.AppUniqueID = Condition_;
                                    Record1_.DeviceID = Filter_.DeviceID;
                                    Record1_.DeviceSerialNo = Filter_.DeviceSerialNo;
									

									//20120508 キャシュ処理
                                    if(isCashUse){
									    List<Model.ApplicationLicense> _tmp = new List<Model.ApplicationLicense>();
										
                                        // On a hit, the cached list instance is shared with the
                                        // earlier entry, and the database query and encryption
                                        // filter are skipped.
                                        if( _licpackagelist.TryGetValue(Condition_, out _tmp)){
                                            Record1_.LicenseList = _tmp;
                                            ResultList_.Add(Record1_);
                                            continue;
                                        }
                                    }

                                    // This is the base query. An encryption-type condition may be
                                    // appended to it below.
                                    string Sql_ = SELECT_LICENSE_FOR_LICSELECT;

                                    string CriteriaLic_ = string.Empty;
                                    bool appendOrForLic = false;
                                    //20120510_ダウンロードライセンスフィルター
                                    if( Filter_.LicEncryptType > 0){
                                        if((Filter_.LicEncryptType & 0x01) == 0x01){
                                            appendOrForLic = true;
                                            CriteriaLic_ += string.Format(SELECT_LCENSE_BY_ENCRYPTTYPE, 1.ToString());
                                        }
                                        if((Filter_.LicEncryptType & 0x02) == 0x02){
                                            // appendOrForLic records whether a condition already
                                            // exists, so OR goes only between conditions and never
                                            // before the first one.
                                            if( appendOrForLic ){
                                                CriteriaLic_ += OR + string.Format(SELECT_LCENSE_BY_ENCRYPTTYPE, 2.ToString());
                                            }
                                            else{
                                                appendOrForLic = true;
                                                CriteriaLic_ += string.Format(SELECT_LCENSE_BY_ENCRYPTTYPE, 2.ToString());
                                            }
                                        }
                                        if((Filter_.LicEncryptType & 0x04) == 0x04){
                                            if( appendOrForLic ){
                                                CriteriaLic_ += OR + string.Format(SELECT_LCENSE_BY_ENCRYPTTYPE, 4.ToString());
                                            }
                                            else{
                                                appendOrForLic = true;
                                                CriteriaLic_ += string.Format(SELECT_LCENSE_BY_ENCRYPTTYPE, 4.ToString());
                                            }
                                        }

                                        if(appendOrForLic){
                                            // The parentheses keep the OR group together under the
                                            // preceding AND, since SQL binds AND tighter than OR.
                                            Sql_ += AND + "(" + CriteriaLic_ + ")";
                                        }
                                    }
                                        // The ID is bound as BigInt and the serial as NVarChar.
                                        SqlParameter[] Params_ = new SqlParameter[]{
                                                                 new SqlParameter(PRM_APP_UNIQUEID, SqlDbType.BigInt),
                                                                 new SqlParameter(PRM_DEVSERIALNO, SqlDbType.NVarChar)};

                                        Params_[0].Value = Condition_;
                                        Params_[1].Value = Filter_.DeviceSerialNo;
                                        
                                        using (SqlDataReader Reader_ = SqlHelper.ExecuteReader(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, Sql_, Params_))
                                        {
                                            while (Reader_.Read())
                                            {
                                                // Each row is mapped by convertToAppLicense with
                                                // false as its second argument and added to this
                                                // ID's list.
                                                Record2_ = convertToAppLicense(Reader_,false);
                                                Record1_.LicenseList.Add(Record2_);	
											} 
											// The entry is added even when the reader returns no
											// rows.
											ResultList_.Add(Record1_);
											//20120508 キャッシュ用
                                            if(isCashUse){
                                                // The list is stored only after a database read, so
                                                // a cache hit never re-stores it.
                                                _licpackagelist[Condition_] = Record1_.LicenseList;
                                            }
                                        }
                                }
                            }
                            #endregion SQL:アプリケーションライセンス情報一覧取得
                        }
                    }
                }
                // Returns from inside the try, so the exit trace in finally still runs.
                return ResultList_;
            }
            catch (SqlException exSql)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV4_SYSERR, SrvcTrace.ErrorString(exSql));
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.EnumLicense,
                        ERR_MSG_DATABASE, exSql);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV2_MTH_PARA_IN, SrvcTrace.ErrorString(ex));
                // Any non-SQL failure, including a null filter list, is rethrown as
                // SrvcGeneralException with the original as inner exception.
                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal, ApiCode.ApplicationLicense.EnumLicense,
                        ERR_GENERAL, ex);
            }
            finally
            {
                //デバッグトレースを出力します。（終了パラメータ）
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV2_MTH_PARA_IN, SrvcTrace.TraceOutString());
            }
        }

        #endregion アプリケーションライセンス情報一覧取得

        #endregion
    }
}
