/*
 * Combines device rows from the device database with this plug-in's own device records and returns
 * them as Model.Device objects, and writes device attributes back through both stores. The central
 * query is Enum(DeviceFilter). It picks one source of DeviceInfo rows: a device group, a CmcID, an
 * ID list, a search condition, or all devices. It then narrows them by serial, keeps only rows
 * whose communication status is OK, and pairs each row with the IDevice record in m_dal by DevType
 * feature bits. It can finally filter the result by per-user authentication records. Enum(string),
 * Get and getExecutionDevices reuse that path or its helpers, while the setters forward to m_dal
 * or rewrite the device row. Public methods rethrow SrvcException unchanged and wrap any other
 * exception in SrvcGeneralException after tracing it.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.Srvc.Constraint;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.DALFactory;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;

using Selnevel.ManagementConsole.Plugin.Common.SrvcData;
using Selnevel.ManagementConsole.Plugin.Common.DeviceDBAccessor.Bll;
using Selnevel.ManagementConsole.Plugin.Common.DeviceDBAccessor.Model;

using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.Utility;
using Selnevel.ManagementConsole.Plugin.Common.SrvcUtil;
using Selnevel.ManagementConsole.Plugin.Common.AuthTypeDevDBAccessor.Bll;
using Selnevel.ManagementConsole.Framework.UserManagement.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc.Constraint.CodeDataDefinition;

using Selnevel.ManagementConsole.Framework.GroupManagement.Model;
using Selnevel.ManagementConsole.Framework.DeviceGroupManagement.Bll;
using Selnevel.ManagementConsole.Framework.SystemConfig.Bll;

using DeviceFilter = Selnevel.ManagementConsole.Plugin.Common.DeviceDBAccessor.Model.DeviceFilter;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL
{
    /// <summary>
    /// Business-layer entry point for device queries and updates. Each instance owns its own
    /// IDevice from the factory, and most calls also create a fresh DeviceDBAccessor, so no query
    /// state is kept between calls apart from m_dal.
    /// </summary>
    public class Device
    {

        /// <summary>
        /// 文字：指定した文字
        /// （デバイス登録で使用されるSerialNumberの区切り文字）
        /// </summary>
        private const char CHR_CONNMA = ',';

        /// <summary>
        /// 機器（シリアル番号）
        /// </summary>
        private const String ASTERISK = "*";

        /// <summary>
        /// エラーメッセージ文字列定数（その他エラー）
        /// </summary>
        private const string ERR_GENERAL = "general error.";

        /// <summary>
        /// メッセージ文字列定数（入力引数が正しくない）
        /// </summary>
        private const string MSG_PARAM_NULL = "Parameter is null or zero";

        /// <summary>
        /// メッセージ文字列定数（DB上に該当するデバイスが無い）
        /// </summary>
        private const string MSG_NOTING_DEVICE = "There is no device.(DeviceID=[0])";

        /// <summary>
        /// メッセージ文字列定数（XMLのDeviceTypeにシリアル番号が無い）
        /// </summary>
        private const string MSG_DEVICETYPE_ERR = "no SerialNumber in XML.DeviceType";

        /// <summary>
        /// Deviceテーブルの参照，および編集を行うクラスにアクセスするためのインタフェースのインスタンス
        /// </summary>
        private IDevice m_dal = DataAccess.DALFactory.DataAccess.CreateDevice();

        /// <summary>
        /// コンストラクタ
        /// 
        /// </summary>
        public Device()
        {

            // Field initializers run before this body, so m_dal has already been requested from
            // DALFactory by the time the null check below runs.
            SrvcTrace.TraceStart(typeof(Device), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

            //DALレイヤの参照設定不備対策（FxCop対応）
            if (m_dal == null)
            {
                // Failing here rather than on first use means every method can call m_dal without
                // its own null check; an instance never exists with a null data layer.
                throw new SrvcNullReferenceException(ModuleErrId.BLL, BLL.ApiCode.Device.Constructer,
                    "m_dal is null.");
            }

        }

        /// <summary>
        /// Runs in five stages: choose a row source, narrow by serial, keep rows with OK
        /// communication status, pair with m_dal records by DevType, then apply optional
        /// authentication filters. The returned Device objects are either the records that m_dal
        /// returned, or new ones holding only DeviceID, each with DeviceSelectInfo set to the
        /// database row. A null filter is replaced by a default one, and a Serial of only "*"
        /// returns an empty list without touching any store.
        /// </summary>
        public List<Model.Device> Enum(Model.Filter.DeviceFilter i_Filter)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());

            // Stays true until one row source has filled deviceType. Each later source branch
            // tests it, and the last two branches are complementary, so exactly one source runs
            // per call.
            bool chkFlg = true;

            List<Model.Device> res = new List<Model.Device>();
            try
            {
                List<string> sSerialList = new List<string>();
                if (i_Filter == null)
                {
                    // Lets the property reads below run on a default filter; which source is then
                    // chosen depends on the defaults of Model.Filter.DeviceFilter.
                    i_Filter = new Model.Filter.DeviceFilter();
                }

                // Serial narrowing is enabled only by REG_Serial; Serial by itself is ignored. The
                // "*" test trims and ignores case, so " * " also returns the empty list, but "*,A"
                // does not and is split into the entries "*" and "A".
                if (i_Filter.REG_Serial == true)
                {
                    //指定されたSerialNoが全て"*"の場合は戻り値無し
                    if (String.Compare(ASTERISK, i_Filter.Serial.Trim(), true) == 0)
                    {
                        // Returns before any store is read and before the authentication stage,
                        // with res still empty.
                        return res;
                    }
                    //SerialNoをCHR_CONNMA区切で分解
                    sSerialList.AddRange(i_Filter.Serial.Split(CHR_CONNMA));
                }

                // Replaced by the out list of whichever GetDeviceInfo overload runs; it stays
                // empty only when the all-devices branch finds no rows.
                List<DeviceInfo> deviceType = new List<DeviceInfo>();
                //DeviceGroupIDが指定されている場合
                //FragDeluxeWAおよびサーバ側バッチで参照モードで呼ばれる場合
                if (i_Filter.iQUserID != 0)
                {
                    // The private overloads read ChkDeviceStatus, DeviceStatus and the Chk*
                    // condition flags from this object, so a missing FilterInfo becomes an empty
                    // selectFilter rather than null.
                    selectFilter filter = i_Filter.FilterInfo;
                    if (filter == null)
                    {
                        filter = new selectFilter();
                    }

                    // Accepts -2, -1 and any positive group ID, which matches the range that the
                    // group overload itself checks. For example, DevGrpID -3 or 0 falls through to
                    // CmcID, and if CmcID is also 0 the ID-list or filter sources are tried next.
                    if (i_Filter.DevGrpID >= -2 && i_Filter.DevGrpID != 0)
                    {
                        // Passing false uses plain group membership rather than the per-user
                        // limited lists, so the user ID matters here only for the argument check.
                        GetDeviceInfo(i_Filter.DevGrpID, i_Filter.iQUserID, filter, out deviceType, false);
                        chkFlg = false;
                    }
                    else if (i_Filter.CmcID != 0)
                    {
                        // CmcID path: devices of that CmcID, minus those on the user's denied
                        // list, then filtered by device status.
                        GetDeviceInfo(i_Filter.CmcID, i_Filter.iQUserID, filter, out deviceType);
                        chkFlg = false;
                    }
                }

                //VBのコンストラクタの処理に近づける
                if (chkFlg && i_Filter.DeviceIDs != null)
                {
                    //アプリのEnum()中の各アプリケーションからのエントリではFilterプロパティがnullのため,非FilterプロパティのみのEnum()を呼出す
                    if (i_Filter.FilterInfo != null)
                    {
                        // With a condition, only rows that have these IDs and also meet the
                        // converted condition are returned. Device status is not applied in this
                        // overload.
                        GetDeviceInfo(i_Filter.DeviceIDs, i_Filter.FilterInfo, out deviceType);
                    }
                    else
                    {
                        // Without a condition every listed ID is loaded. An empty DeviceIDs list
                        // yields no rows, and since chkFlg is still cleared below, no other source
                        // runs and the result is empty.
                        GetDeviceInfo(i_Filter.DeviceIDs, out deviceType);
                    }
                    // Clearing the flag here, even when the list was empty, is what stops the
                    // all-devices and search branches below from running.
                    chkFlg = false;
                }

                // 模写コン取得処理 *DAT-03-8011-015
                if (chkFlg && i_Filter.FilterInfo == null)
                {
                    IList<DeviceData> devList = new List<DeviceData>();
                    DeviceDBAccessor deviceDBAccessor = new DeviceDBAccessor();
                    // Loads every device row with no condition. Rows are converted one by one,
                    // keeping their order.
                    devList = deviceDBAccessor.GetAllDevices();
                    if (devList.Count > 0)
                    {
                        foreach (DeviceData devData in devList)
                        {
                            DeviceInfo di = new DeviceInfo();
                            ConvertDeviceInfo(devData, ref di);
                            deviceType.Add(di);
                        }
                    }

                }

                //全てのFilterプロパティはnullの場合に利用される
                if (chkFlg && i_Filter.FilterInfo != null)
                {
                    // Search source: all rows meeting the converted condition, then filtered by
                    // device status when ChkDeviceStatus is set.
                    GetDeviceInfo(i_Filter.FilterInfo, out deviceType);
                }



                //入力引数が与えられた場合
                if (0 < sSerialList.Count)
                {
                    //指定されたデバイスに絞り込み
                    List<DeviceInfo> deviceTypeFilter = new List<DeviceInfo>();
                    // Each row is compared against every requested serial after trimming both
                    // sides and ignoring case, and the inner break adds a row at most once.
                    // Example: Serial "AB1, cd2" keeps rows with serials "ab1" and "CD2 ". A row
                    // with a null serial is always dropped.
                    foreach (DeviceInfo di in deviceType)
                    {
                        if (di.DeviceSerialNumber != null)
                        {
                            foreach (string i_Serial in sSerialList)
                            {
                                if (String.Compare(di.DeviceSerialNumber.Trim(), i_Serial.Trim(), true) == 0)
                                {
                                    deviceTypeFilter.Add(di);
                                    break;
                                }
                            }
                        }
                    }
                    // The narrowed list replaces the source list, so only matching rows reach the
                    // status and DevType stages.
                    deviceType = deviceTypeFilter;
                }


                //スレッドアンセーフ対策
                sSerialList.Clear();


                //Device.enum実行
                List<Model.Device> retObj = null;
                // Loads the data-layer records, which carry IsWLS, IsEagle and IsLEA. It is given
                // the whole filter, so the rows from the device database and these records may
                // cover different IDs; pairing below is by DeviceID.
                retObj = m_dal.Enum(i_Filter);


                foreach (DeviceInfo deviceData in deviceType)
                {

                    // A row passes only when the communication-status attribute exists and equals
                    // COMMUNICATION_STATUS_OK; a missing attribute drops the row. The check comes
                    // before any DevType matching.
                    AttrData attr = deviceData.GetAttrData(AttributeId.DB_CommunicationStatus);
                    if (attr != null && (int)attr.ValData == (int)Selnevel.ManagementConsole.Plugin.Common.Srvc.Constraint.CodeDataDefinition.CmnDeviceAttribute.COMMUNICATION_STATUS_OK)
                    {

                        // Placeholder that is kept only in the All case with no application IDs; a
                        // matching record below replaces it.
                        Model.Device dev = new Model.Device();
                        dev.DeviceID = deviceData.DeviceID;



                        bool addFlg = false;
                        if (i_Filter.DevType.Equals(DeviceTargetType.All))
                        {//i_Filter.DevType == All
                            // With DevType All and no application IDs, a device is included even
                            // without a data-layer record. In that case it keeps a new Device that
                            // carries only its ID.
                            if (i_Filter.AppUniqIDs == null || i_Filter.AppUniqIDs.Count == 0)
                            {
                                addFlg = true;
                            }
                        }


                        // Linear search over retObj for each row, so the cost grows with rows
                        // times records. The break after the first ID match means only the first
                        // record with that ID is considered.
                        if (retObj != null && retObj.Count > 0)
                        {
                            foreach (Model.Device _dev in retObj)
                            {
                                if (deviceData.DeviceID == _dev.DeviceID)
                                {
                                    // From here on the result holds the very object from retObj,
                                    // so setting DeviceSelectInfo below changes that record
                                    // object.
                                    dev = _dev;         //アプリ管理指定時に追加

                                    // All accepts a matched record unconditionally. Otherwise
                                    // DevType is treated as a bit set, and a device is added if
                                    // any requested feature bit matches its flag.
                                    if (i_Filter.DevType.Equals(DeviceTargetType.All))
                                    {//i_Filter.DevType == All
                                        addFlg = true;      //デバイスタイプ指定無し機種に追加
                                        break;
                                    }
                                    else if (((int)(i_Filter.DevType & DeviceTargetType.WLS) == (int)DeviceTargetType.WLS) && _dev.IsWLS)
                                    {
                                        addFlg = true;      //WLS対象に追加
                                    }
                                    if (((int)(i_Filter.DevType & DeviceTargetType.Eagle) == (int)DeviceTargetType.Eagle) && _dev.IsEagle)
                                    {
                                        addFlg = true;      //eAGLE対象に追加
                                    }
                                    if (((int)(i_Filter.DevType & DeviceTargetType.LEA) == (int)DeviceTargetType.LEA) && _dev.IsLEA)
                                    {
                                        addFlg = true;      //LEA対象に追加
                                    }
                                    break;
                                }
                            }//foreach
                        }

                        // Devices reach res only through this check, so res keeps the order of the
                        // source rows, not the order of retObj.
                        if (addFlg)
                        {
                            // Attaches the database row, so every returned Device has both its
                            // data-layer fields and the DeviceInfo built from the device database.
                            dev.DeviceSelectInfo = deviceData;
                            res.Add(dev);

                        }
                    }
                }//foreach


                // The authentication stage runs only when there is at least one result and
                // iQUserID is positive. Any one of IsAuthenticate, GetAuthenticate or a
                // ChkWlsAuthType condition turns it on.
                bool doAuthenticate = false;
                if (0 < res.Count && 0 < i_Filter.iQUserID)
                {
                    if (i_Filter.IsAuthenticate)
                    {
                        doAuthenticate = true;
                    }
                    else if (i_Filter.GetAuthenticate)
                    {
                        doAuthenticate = true;
                    }
                    else if (i_Filter.FilterInfo != null && i_Filter.FilterInfo.ChkWlsAuthType)
                    {
                        doAuthenticate = true;
                    }
                }

                //認証有無判定が指定された場合
                if (doAuthenticate)
                {
                    // Collects the IDs of all devices that survived so far, so the authentication
                    // records are read in one call.
                    List<long> keysAuth = new List<long>();
                    foreach (Model.Device _dev in res)
                    {
                        keysAuth.Add(_dev.DeviceID);
                    }

                    DeviceAuthentication dalAuth = new DeviceAuthentication();
                    // Returns the authentication records for these devices and this user; devices
                    // without one simply have no entry in resAuth.
                    List<Model.DeviceAuthentication> resAuth = dalAuth.Enum(keysAuth, i_Filter.iQUserID, true);
                    List<Model.Device> tmpRes = new List<Model.Device>();

                    //認証結果が存在する場合
                    foreach (Model.Device _dev in res)
                    {
                        // tmpRes collects, in res order, each device that has an authentication
                        // record; the break stops at the first record with a matching ID.
                        foreach (Model.DeviceAuthentication _auth in resAuth)
                        {
                            if (_dev.DeviceID == _auth.DeviceID)
                            {
                                // The record is attached only when a caller asked for
                                // authentication results or WLS auth-type filtering; with only
                                // IsAuthenticate, the membership in tmpRes is the sole effect.
                                if (i_Filter.GetAuthenticate || (i_Filter.FilterInfo != null && i_Filter.FilterInfo.ChkWlsAuthType))    //ユーザ認証有無結果取得あり
                                {
                                    _dev.Authentication = _auth;
                                }
                                tmpRes.Add(_dev);   //認証に一致したものを追加
                                break;
                            }
                        }//foreach
                    }

                    // Only IsAuthenticate drops devices without an authentication record. With
                    // only GetAuthenticate, every device stays, and the ones with a record carry
                    // it in Authentication.
                    if (i_Filter.IsAuthenticate)          //ユーザ認証有無指定あり
                    {
                        res = tmpRes;
                    }

                    // When filtering by WLS auth type, a device without an auth record passes only
                    // if the requested type is Unknown.
                    if (i_Filter.FilterInfo != null && i_Filter.FilterInfo.ChkWlsAuthType)
                    {
                        // Runs after the IsAuthenticate narrowing, so both filters can apply
                        // together. Example: requested WlsAuthType Unknown keeps devices whose
                        // UseNowAuthType is Unknown and also devices with no record attached.
                        tmpRes = new List<Model.Device>();
                        foreach (Model.Device _dev in res)
                        {
                            if (_dev.Authentication != null)
                            {

                                if (_dev.Authentication.UseNowAuthType.Equals(i_Filter.FilterInfo.WlsAuthType))
                                {//_dev.Authentication.UseNowAuthType == i_Filter.FilterInfo.WlsAuthType
                                    tmpRes.Add(_dev);
                                }

                            }
                            else if (i_Filter.FilterInfo.WlsAuthType.Equals(WlsAuthType.Unknown))
                            {//i_Filter.FilterInfo.WlsAuthType == (int)WlsAuthType.Unknown
                                tmpRes.Add(_dev);
                            }
                        }
                        res = tmpRes;
                    }


                }//認証有無判定




            }
            catch (SrvcException e)
            {
                // 下位レイヤからスローされたマルチ例外。
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));	// エラーメッセージのTRACE出力
                // Any non-Srvc failure in the stages above, including one from the private
                // overloads that have no catch of their own, is reported under the Enum API code.
                throw new SrvcGeneralException(ModuleErrId.BLL, BLL.ApiCode.Device.Enum, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());

            }

            // Reached after the finally block has traced the exit; an early return for "*" also
            // passes through that finally block.
            return res;
        }

        /// <summary>
        /// Looks up devices by a comma-separated serial string. It first calls Enum with the string
        /// in Serial, then searches the database again for each requested serial that Enum did not
        /// return. The second search rewrites serials into the requested format before matching,
        /// and any device found that way is appended with only DeviceID and DeviceSelectInfo set.
        /// </summary>
        public List<Model.Device> Enum(string i_SerialNumbers)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            List<Model.Device> enumRes = new List<Model.Device>();
            try
            {
                DeviceDBAccessor ddbAccessor = new DeviceDBAccessor();
                List<string> notFind = new List<string>();

                //機器の管理、検索Enum
                Model.Filter.DeviceFilter Filter = new Model.Filter.DeviceFilter();
                // Only Serial is set. REG_Serial and every other field keep their defaults, so
                // whether Enum narrows by serial depends on those defaults.
                Filter.Serial = i_SerialNumbers;
                enumRes = this.Enum(Filter);

                //機器の管理に存在しない指定シリアルを検索
                List<string> i_SerialList = new List<string>();
                // Splits on ',' without trimming, so "A, B" yields "A" and " B". An empty entry
                // from ",," or a trailing comma is also kept and ends up in notFind.
                i_SerialList.AddRange(i_SerialNumbers.Split(','));
                foreach (string i_Serial in i_SerialList)
                {
                    bool isSerial = false;
                    foreach (Model.Device _dev in enumRes)
                    {
                        // The comparison ignores case but does not trim, so " B" does not match a
                        // device whose serial is "B" and goes to notFind.
                        if (0 == string.Compare(i_Serial, _dev.DeviceSelectInfo.DeviceSerialNumber, true))
                        {
                            isSerial = true;
                            break;
                        }
                    }
                    // Example: input "A,B" where Enum returned only A gives notFind ["B"]; the
                    // block below is skipped only when every entry was found.
                    if (!isSerial)
                    {
                        notFind.Add(i_Serial);
                    }
                }

                //機器の管理に存在しないシリアル検索
                if (0 < notFind.Count)
                {

                    //検索対象限定
                    DeviceFilter condition = new DeviceFilter();
                    // The second search is limited to the product types 3 and 11 listed here, so
                    // devices of any other type are not found by this fallback.
                    IList<int> ptype = new List<int>();
                    ptype.Add(3);       //MF Sliver
                    ptype.Add(11);      //LBP Sliver
                    condition.ProductType = ptype;

                    //DB検索結果
                    IList<DeviceData> sResult = new List<DeviceData>();
                    sResult = ddbAccessor.GetDevices(condition);
                    Dictionary<string, Model.Device> sDict = new Dictionary<string, Model.Device>();

                    //DB検索結果整形処理
                    foreach (DeviceData res in sResult)
                    {
                        DeviceInfo dinfo = new DeviceInfo();
                        ConvertDeviceInfo(res, ref dinfo);

                        // Rows whose communication status is missing or not OK are skipped, the
                        // same rule Enum applies.
                        AttrData attr = dinfo.GetAttrData(AttributeId.DB_CommunicationStatus);
                        if (attr != null && (int)attr.ValData == (int)Selnevel.ManagementConsole.Plugin.Common.Srvc.Constraint.CodeDataDefinition.CmnDeviceAttribute.COMMUNICATION_STATUS_OK)
                        {
                            //LowNet形式の指定シリアルに適合するように、検索結果を再設定
                            string _serial = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Tool.ConvertSerialNumber(dinfo.MACAddr, dinfo.ProductType, dinfo.DeviceSerialNumber);
                            // The serial is rebuilt by Tool.ConvertSerialNumber from the MAC
                            // address string, the product type and the stored serial, and the
                            // returned DeviceInfo carries the rebuilt value rather than the stored
                            // one.
                            dinfo.DeviceSerialNumber = _serial;

                            Model.Device dev = new Model.Device();
                            dev.DeviceSelectInfo = dinfo;
                            dev.DeviceID = dinfo.DeviceID;
                            // Keyed by the rebuilt serial; when two rows rebuild to the same
                            // serial, the later row replaces the earlier one.
                            sDict[_serial] = dev;
                        }
                    }


                    //LowNet形式の指定シリアルに該当する物を抽出し、戻りに追加
                    foreach (string i_Serial in notFind)
                    {

                        // The lookup uses the dictionary's default string comparison, which is
                        // exact and case-sensitive, unlike the case-insensitive check above. A
                        // serial listed twice in notFind appends the same Device object twice.
                        if (sDict.ContainsKey(i_Serial))
                        {
                            // The Device appended here holds no data-layer fields, because m_dal
                            // is not consulted on this path.
                            enumRes.Add(sDict[i_Serial]);
                        }
                    }
                }

            }
            catch (SrvcException e)
            {
                // 下位レイヤからスローされたマルチ例外。
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));	// エラーメッセージのTRACE出力
                throw new SrvcGeneralException(ModuleErrId.BLL, BLL.ApiCode.Device.Enum_string, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());
            }

            return enumRes;
        }

        /// <summary>
        ///  アプリ設定済みのデバイスを取得する
        ///  ※グループ機能対応により拡張されたAPIです。
        /// </summary>
        /// <param name="i_UserID">ログイン中のユーザーID</param>
        /// <param name="i_DeviceList">アプリ設定処理で実行対象になるデバイス</param>
        /// <param name="i_GroupIDs">選択されたグループID</param>
        /// <param name="i_DeviceType">フィルタリングを行うデバイスタイプ</param>
        /// <returns>アプリ設定済みのデバイス</returns>
        public List<Model.Device> GetExecutionDevices(long i_UserID, List<DeviceGroupAccessUtility.TargetDevice> i_DeviceList, List<int> i_GroupIDs, DeviceTargetType i_DeviceType)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());

            List<Model.Device> res = new List<Model.Device>();

            // The user check happens before the try block, so this exception reaches the caller
            // directly and is not wrapped; zero and negative IDs are both rejected.
            if (i_UserID <= 0)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString());	// エラーメッセージのTRACE出力
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, MSG_PARAM_NULL);	// エラーメッセージのTRACE出力
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, BLL.ApiCode.Device.GetExecutionDevices, MSG_PARAM_NULL);
            }

            try
            {
                // All the work is in getExecutionDevices; this wrapper only adds the user check,
                // tracing and exception wrapping.
                res = getExecutionDevices(i_UserID, i_DeviceList, i_GroupIDs, i_DeviceType);
            }
            catch (SrvcException)
            {
                // 下位レイヤからスローされたマルチ例外。
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));	// エラーメッセージのTRACE出力
                throw new SrvcGeneralException(ModuleErrId.BLL, BLL.ApiCode.Device.GetExecutionDevices, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());

            }

            return res;
        }

        /// <summary>
        /// デバイス情報取得
        /// </summary>
        /// <param name="i_key">デバイス情報のキー</param>
        /// <returns>取得したデバイス情報</returns>
        /// <exception cref="SrvcInvalidParametertException">入力不正の場合の例外</exception>
        /// <exception cref="SrvcGeneralException">Else</exception>
        public Model.Device Get(long i_key)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            Model.Device _device = null;
            try
            {
                List<long> keys = null;
                Model.Filter.DeviceFilter df = null;
                // A key of 0 skips every query and returns null, the same result as an ID that is
                // not found.
                if (i_key != 0)
                {
                    keys = new List<long>();
                    df = new Model.Filter.DeviceFilter();
                    keys.Add(i_key);
                    df.DeviceIDs = keys;
                    // Goes through Enum, so the device must also pass Enum's communication-status
                    // and DevType rules under the filter's default settings, or null is returned.
                    List<Model.Device> dev = Enum(df);

                    if (dev.Count > 0)
                    {
                        // With more than one result only the first is returned; the rest are
                        // discarded.
                        _device = dev[0];
                    }

                    if (dev != null)
                    {
                        // Clearing the list removes only its references, so _device still points
                        // at the Device taken above.
                        dev.Clear();
                    }

                }

                if (keys != null)
                {
                    keys.Clear();
                }



            }
            catch (SrvcException)
            {
                // 下位レイヤからスローされたマルチ例外。
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));	// エラーメッセージのTRACE出力
                throw new SrvcGeneralException(ModuleErrId.BLL, BLL.ApiCode.Device.Get, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());
            }

            return _device;
        }

        /// <summary>
        /// デバイス情報取得
        /// </summary>
        /// <param name="i_keys">デバイス情報のキー</param>
        /// <returns>取得したデバイス情報</returns>
        /// <exception cref="SrvcInvalidParametertException">入力不正の場合の例外</exception>
        /// <exception cref="SrvcGeneralException">Else</exception>
        public List<Model.Device> GetDamDevices(List<long> i_keys)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());

            List<Model.Device> ret = new List<Model.Device>();
            try
            {
                Model.Filter.DeviceFilter filter = null;

                // A null key list becomes an empty one, so m_dal.Enum always receives a non-null
                // DeviceIDs list.
                if (i_keys == null)
                {
                    i_keys = new List<long>();
                }

                filter = new Model.Filter.DeviceFilter();
                filter.DeviceIDs = i_keys;

                // Returns the data-layer records unchanged, with no status, DevType or
                // authentication checks and without DeviceSelectInfo being filled.
                ret = m_dal.Enum(filter);

            }
            catch (SrvcException)
            {
                // 下位レイヤからスローされたマルチ例外。
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));	// エラーメッセージのTRACE出力
                throw new SrvcGeneralException(ModuleErrId.BLL, BLL.ApiCode.Device.GetDamDevices, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());
            }

            return ret;
        }




        /// <summary>
        /// デバイス情報設定
        /// </summary>
        /// <param name="i_deviceInfo">デバイス情報</param>
        /// <exception cref="SrvcInvalidParametertException">入力不正の場合の例外</exception>
        /// <exception cref="SrvcGeneralException">Else</exception>
        private void set(Model.Device i_deviceInfo, DeviceFunctionInfoTypeEcommSchemaVersion i_schemaVersion)
        {
            // Writes a data-layer record and its schema version. Its only caller is SetDevice,
            // after the device row's serial has been updated.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());

            // 引数がnullの場合はExceptionを発生させる
            if (i_deviceInfo == null)
            {
                // Thrown before the try block, so it reaches SetDevice unwrapped, where the catch
                // for SrvcException rethrows it as is.
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, BLL.ApiCode.Device.Set, MSG_PARAM_NULL);
            }


            try
            {

                m_dal.Set(i_deviceInfo, i_schemaVersion);

            }
            catch (SrvcException)
            {
                // 下位レイヤからスローされたマルチ例外。
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));	// エラーメッセージのTRACE出力
                throw new SrvcGeneralException(ModuleErrId.BLL, BLL.ApiCode.Device.Set, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="i_key">削除対象プライマリキー</param>
        /// <exception cref="SrvcInvalidParametertException">入力不正の場合の例外</exception>
        /// <exception cref="SrvcGeneralException">Else</exception>
        public void Remove(long i_key)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());

            try
            {
                // A key of 0 is a silent no-op; no exception is raised and nothing is traced.
                if (i_key != 0)
                {
                    List<long> keys = new List<long>();
                    keys.Add(i_key);
                    m_dal.Remove(keys);

                    if (keys != null)
                    {
                        keys.Clear();
                    }


                }
            }
            catch (SrvcException)
            {
                // 下位レイヤからスローされたマルチ例外。
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));	// エラーメッセージのTRACE出力
                throw new SrvcGeneralException(ModuleErrId.BLL, BLL.ApiCode.Device.Remove_ikey, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="i_DeviceIDs">削除対象プライマリキー配列</param>
        /// <exception cref="SrvcInvalidParametertException">入力不正の場合の例外</exception>
        /// <exception cref="SrvcGeneralException">Else</exception>
        public void Remove(List<long> i_DeviceIDs)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());

            try
            {

                // A null or empty list is a silent no-op; otherwise all IDs are passed to the data
                // layer in one call.
                if (i_DeviceIDs != null && i_DeviceIDs.Count > 0)
                {
                    //レコード削除
                    m_dal.Remove(i_DeviceIDs);
                }
            }
            catch (SrvcException)
            {
                // 下位レイヤからスローされたマルチ例外。
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));	// エラーメッセージのTRACE出力
                throw new SrvcGeneralException(ModuleErrId.BLL, BLL.ApiCode.Device.Remove_iDeviceIdList, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// Stores device information in two steps, in this order. First the device row's serial
        /// number is replaced in the device database. Only if that row exists is a data-layer
        /// record written with the current time, the specification ID, the service bits and the
        /// schema version. Returns true only when both steps ran. A missing identity or serial is
        /// traced and returns false with nothing written.
        /// </summary>
        public bool SetDevice(long i_DeviceID, DeviceType i_DeviceType)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());

            // Both argument checks run before the try block, so their exceptions reach the caller
            // unwrapped.
            if (i_DeviceID <= 0)
            {
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, BLL.ApiCode.Device.SetDevice, MSG_NOTING_DEVICE);
            }

            // nullの場合はExceptionを発生させる
            if (i_DeviceType == null)
            {
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, BLL.ApiCode.Device.SetDevice, MSG_PARAM_NULL);
            }

            // 返却値初期化
            bool retval = false;

            try
            {

                // A missing deviceIdentity and an empty serial are handled alike: an error trace
                // and a false return, with no exception.
                if (i_DeviceType.deviceIdentity != null)
                {
                    if (!string.IsNullOrEmpty(i_DeviceType.deviceIdentity.serialNumber))
                    {

                        // If no row with this ID exists, setDeviceInfo returns false, no
                        // data-layer record is written, and SetDevice returns false.
                        if (setDeviceInfo(i_DeviceID, i_DeviceType.deviceIdentity.serialNumber))
                        {

                            // Used as is when deviceFunctionInfo or its ecommSchemaVersion is
                            // missing, so set always receives a non-null schema object.
                            DeviceFunctionInfoTypeEcommSchemaVersion tmpSchema = new DeviceFunctionInfoTypeEcommSchemaVersion();

                            Model.Device i_deviceInfo = new Model.Device();

                            i_deviceInfo.DeviceID = i_DeviceID;
                            // Local time of the server at the moment of the call.
                            i_deviceInfo.AppInfoDate = System.DateTime.Now;              //処理時間取得
                            i_deviceInfo.DeviceSpecificationID = i_DeviceType.deviceSpecificationId;

                            if (i_DeviceType.deviceFunctionInfo != null)
                            {
                                if (i_DeviceType.deviceFunctionInfo.ecommSupportServices != null &&
                                     i_DeviceType.deviceFunctionInfo.ecommSupportServices.Length != 0)
                                {
                                    applicationSettingServiceType[] appSett = i_DeviceType.deviceFunctionInfo.ecommSupportServices;
                                    // If the service array is null or empty, this block is skipped
                                    // and EagleSupportServices keeps the default of the new
                                    // Device. Values other than the four below add nothing.
                                    // Example: Configuration and Log give 2 + 4 = 6.
                                    EagleServiceType iAppSett = EagleServiceType.None;
                                    // Each service adds its own bit: UserPreferences 1, Configuration 2, Log 4,
                                    // AccountRepository 8. Example: UserPreferences and AccountRepository give 9. A service listed
                                    // twice is added twice, so the input is expected to have no
                                    // duplicates.
                                    for (int _index = 0; _index < appSett.Length; _index++)
                                    {
                                        if (appSett[_index].Equals(applicationSettingServiceType.UserPreferences))
                                        {
                                            iAppSett = iAppSett + 1;
                                        }
                                        else if (appSett[_index].Equals(applicationSettingServiceType.Configuration))
                                        {
                                            iAppSett = iAppSett + 2;
                                        }
                                        else if (appSett[_index].Equals(applicationSettingServiceType.Log))
                                        {
                                            iAppSett = iAppSett + 4;
                                        }
                                        else if (appSett[_index].Equals(applicationSettingServiceType.AccountRepository))
                                        {
                                            iAppSett = iAppSett + 8;
                                        }
                                    }
                                    // The sum is stored as an EagleServiceType, which holds the
                                    // combined service bits.
                                    i_deviceInfo.EagleSupportServices = iAppSett;
                                }

                                if (i_DeviceType.deviceFunctionInfo.ecommSchemaVersion != null)
                                {
                                    tmpSchema = i_DeviceType.deviceFunctionInfo.ecommSchemaVersion;
                                }
                            }

                            set(i_deviceInfo, tmpSchema);
                            // Set only after set returns; any exception from set leaves retval
                            // false and propagates.
                            retval = true;
                        }
                    }
                    else
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString());	// エラーメッセージのTRACE出力

                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, MSG_DEVICETYPE_ERR);	// エラーメッセージのTRACE出力
                    }
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString());	// エラーメッセージのTRACE出力

                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, MSG_DEVICETYPE_ERR);	// エラーメッセージのTRACE出力
                }
            }
            catch (SrvcException)
            {
                // 下位レイヤからスローされたマルチ例外。
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));	// エラーメッセージのTRACE出力
                throw new SrvcGeneralException(ModuleErrId.BLL, BLL.ApiCode.Device.SetDevice, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());

            }

            return retval;
        }


        /// <summary>
        /// 設定
        /// </summary>
        /// <param name="i_DeviceID">デバイスID</param>
        /// <param name="i_DISVersion">DIS Version</param>
        /// <exception cref="SrvcInvalidParametertException">入力不正の場合の例外</exception>
        /// <exception cref="SrvcGeneralException">Else</exception>
        public void SetDisVersion(long i_DeviceID, string i_DISVersion)
        {
            // Both the ID and the version are validated before the try block, and a null or empty
            // version is rejected.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            if (i_DeviceID <= 0)
            {
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, BLL.ApiCode.Device.SetDISVersion, MSG_NOTING_DEVICE);
            }
            if (string.IsNullOrEmpty(i_DISVersion))
            {
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, BLL.ApiCode.Device.SetDISVersion, MSG_PARAM_NULL);
            }

            try
            {
                m_dal.SetDISVersion(i_DeviceID, i_DISVersion);
            }
            catch (SrvcException)
            {
                // 下位レイヤからスローされたマルチ例外。
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));	// エラーメッセージのTRACE出力
                throw new SrvcGeneralException(ModuleErrId.BLL, BLL.ApiCode.Device.SetDISVersion, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());

            }
        }

        /// <summary>
        /// 取得
        /// </summary>
        /// <param name="i_DeviceID">デバイスID</param>
        /// <returns>DisVersion</returns>
        /// <exception cref="SrvcInvalidParametertException">入力不正の場合の例外</exception>
        /// <exception cref="SrvcGeneralException">Else</exception>
        public string GetDISVersion(long i_DeviceID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            if (i_DeviceID <= 0)
            {
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, BLL.ApiCode.Device.GetDISVersion, MSG_NOTING_DEVICE);
            }

            string retval = string.Empty;
            try
            {
                // Returns what the data layer gives for the ID; the empty-string default is
                // returned only if that call itself returns it.
                retval = m_dal.GetDISVersion(i_DeviceID);
            }
            catch (SrvcException)
            {
                // 下位レイヤからスローされたマルチ例外。
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));	// エラーメッセージのTRACE出力
                throw new SrvcGeneralException(ModuleErrId.BLL, BLL.ApiCode.Device.GetDISVersion, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());

            }

            return retval;
        }

        /// <summary>
        /// Forwards the flag to the data layer; the only check here is that the ID is positive.
        /// </summary>
        public void SetIsWLS(long i_DeviceID, bool i_IsWLS)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            if (i_DeviceID <= 0)
            {
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, BLL.ApiCode.Device.SetIsWLS, MSG_NOTING_DEVICE);
            }

            try
            {
                m_dal.SetIsWLS(i_DeviceID, i_IsWLS);
            }
            catch (SrvcException)
            {
                // 下位レイヤからスローされたマルチ例外。
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));	// エラーメッセージのTRACE出力
                throw new SrvcGeneralException(ModuleErrId.BLL, BLL.ApiCode.Device.SetIsWLS, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());

            }
        }

        /// <summary>
        /// Same shape as SetIsWLS, for the IsEagle flag.
        /// </summary>
        public void SetIsEagle(long i_DeviceID, bool i_IsEagle)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            if (i_DeviceID <= 0)
            {
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, BLL.ApiCode.Device.SetIsEagle, MSG_NOTING_DEVICE);
            }

            try
            {
                m_dal.SetIsEagle(i_DeviceID, i_IsEagle);
            }
            catch (SrvcException)
            {
                // 下位レイヤからスローされたマルチ例外。
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));	// エラーメッセージのTRACE出力
                throw new SrvcGeneralException(ModuleErrId.BLL, BLL.ApiCode.Device.SetIsEagle, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());

            }
        }

        /// <summary>
        /// アップデートまたはインサート時にIsLEAをセットする
        /// </summary>
        /// <param name="i_DeviceID">対象デバイスID</param>
        /// <param name="i_IsLEA">セット値(boolでくる)</param>
        public void SetIsLEA(long i_DeviceID, bool i_IsLEA)
        {
            // Same shape as SetIsWLS, for the IsLEA flag.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            if (i_DeviceID <= 0)
            {
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, BLL.ApiCode.Device.SetIsLEA, MSG_NOTING_DEVICE);
            }

            try
            {
                m_dal.SetIsLEA(i_DeviceID, i_IsLEA);
            }
            catch (SrvcException)
            {
                // 下位レイヤからスローされたマルチ例外。
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));	// エラーメッセージのTRACE出力
                throw new SrvcGeneralException(ModuleErrId.BLL, BLL.ApiCode.Device.SetIsLEA, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());

            }
        }

        /// <summary>
        /// デバイス情報を取得する（グループ単位、グループなし表示対応)
        /// </summary>
        /// <param name="i_GroupID">グループID or CmcID </param>
        /// <param name="i_UserID">ユーザID</param>
        /// <param name="i_FilterInfoData">条件情報</param>
        /// <param name="o_DeviceInfoList">デバイス情報リスト</param>
        /// <param name="i_LimitedFlg">グループアクセス制限フラグ</param>
        /// <returns>存否</returns>
        public bool GetDeviceInfo(int i_GroupID, long i_UserID, FilterInfo i_FilterInfoData, out List<DeviceInfo> o_DeviceInfoList, bool i_LimitedFlg)
        {
            // Public version of the group lookup, taking a FilterInfo and wrapping exceptions. A
            // positive ID loads that group's members. The value GROUP_ALL_GROUP loads all devices
            // minus the user's denied ones, or minus none when not limited. The other accepted
            // negative value keeps only devices that are in no group. The result is then filtered
            // by device status.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            bool val = true;

            try
            {
                o_DeviceInfoList = new List<DeviceInfo>();
                IList<DeviceData> devList = new List<DeviceData>();

                DeviceDBAccessor deviceDBAccessor = new DeviceDBAccessor();
                // The condition is built before the argument check, so on an invalid argument the
                // out list is already empty when false is returned.
                DeviceFilter condition = ConvertFilter(i_FilterInfoData);

                //引数チェック
                if (i_GroupID == 0 || i_GroupID < -2 || i_UserID == 0)
                {
                    return false;
                }

                // A positive group with no members skips the database query entirely, leaving
                // devList empty and the result empty.
                if (i_GroupID > 0)
                //指定グループ
                {
                    List<long> devIDList;
                    // Limited mode takes the group members that this user may access; otherwise
                    // all members of the group are used regardless of user.
                    if (i_LimitedFlg)
                    {//時(DevSelect.LoadDeviceList).
                        devIDList = new DeviceGroupMemberAccessLimited().GetMemberList(i_GroupID, i_UserID);
                    }
                    else
                    {//探索(searchDevice.Search).
                        devIDList = new DeviceGroupMember().GetMemberList(i_GroupID);
                    }

                    if (devIDList.Count > 0)
                    {
                        devList = deviceDBAccessor.GetDevices(devIDList, condition);
                    }
                }
                else
                //全グループ、グループ指定なし
                {
                    // Negative IDs start from every row meeting the condition and then remove the
                    // IDs listed in extractDevIDList.
                    devList = deviceDBAccessor.GetDevices(condition);

                    List<long> extractDevIDList;
                    // All-group case: in limited mode the user's denied devices are removed; in
                    // unlimited mode the list is empty, so nothing is removed.
                    if (i_GroupID == (int)DefineValue.GROUP_ALL_GROUP)
                    {//全グループ指定時
                        if (i_LimitedFlg)
                        {//時(DevSelect.LoadDeviceList).
                            extractDevIDList = new DeviceGroupMemberAccessLimited().GetAllDeniedList(i_UserID);
                        }
                        else
                        {//探索(searchDevice.Search).
                            extractDevIDList = new List<long>();
                        }
                    }
                    else
                    {//グループ指定なし
                        // Any other accepted negative ID removes every device that belongs to some
                        // group, leaving only ungrouped devices.
                        extractDevIDList = new DeviceGroupMember().GetMemberListInAnyGroup();
                    }


                    //指定されていないデバイスの削除
                    for (int i = 0; i < devList.Count; i++)
                    {
                        // Stops as soon as every listed ID has been removed. Example: rows with
                        // IDs [5, 7, 9] and list [7]. At i = 1, 7 is removed and i drops back to
                        // 0. At i = 1 row 9 is reached, but the list is now empty, so the loop
                        // stops with [5, 9].
                        if (extractDevIDList.Count == 0)
                        {
                            break;
                        }

                        //削除対象判定
                        if (extractDevIDList.Contains(devList[i].DeviceID))
                        {
                            // Each listed ID is consumed on its first match, so a row ID that
                            // appears twice in devList is removed only once.
                            extractDevIDList.Remove(devList[i].DeviceID);
                            devList.RemoveAt(i);
                            i--;
                        }
                    }
                }

                // The return value comes from the status filter, which returns false only when a
                // status check was requested without a status value.
                val = GetDeviceStatusFilter(i_FilterInfoData.ChkDeviceStatus, i_FilterInfoData.DeviceStatus, devList, ref o_DeviceInfoList);
            }
            catch (SrvcException)
            {
                // 下位レイヤからスローされたマルチ例外。
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));	// エラーメッセージのTRACE出力
                throw new SrvcGeneralException(ModuleErrId.BLL, BLL.ApiCode.DeviceSelect.GetDeviceInfo_iGroupId, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());

            }
            return val;
        }

        /// <summary>
        /// デバイス情報を取得する（複合機単位)
        /// </summary>
        /// <param name="i_CmcID">複合機ID</param>
        /// <param name="i_UserID">ユーザID</param>
        /// <param name="i_FilterInfoData">条件情報</param>
        /// <param name="o_DeviceInfoList">デバイス情報リスト</param>
        /// <returns>存否</returns>
        public bool GetDeviceInfo(long i_CmcID, long i_UserID, FilterInfo i_FilterInfoData, out List<DeviceInfo> o_DeviceInfoList)
        {
            // Public CmcID lookup: rows of that CmcID meeting the condition, minus the user's
            // denied devices, then filtered by status. A CmcID or user of 0 returns false with an
            // empty list and no query.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            bool val = true;

            try
            {
                //引数チェック
                o_DeviceInfoList = new List<DeviceInfo>();
                IList<DeviceData> devList = new List<DeviceData>();
                DeviceDBAccessor deviceDBAccessor = new DeviceDBAccessor();
                DeviceFilter condition = ConvertFilter(i_FilterInfoData);

                if (i_CmcID == 0 || i_UserID == 0)
                {
                    val = false;   //指定された複合機IDが正常に取得できなかった
                }
                else
                {

                    //アクセス禁可デバイスの取得
                    List<long> extractDevIDList = new DeviceGroupMemberAccessLimited().GetAllDeniedList(i_UserID);


                    //複合機単位での取得
                    devList = deviceDBAccessor.GetDevices(i_CmcID, condition);

                    //アクセス禁デバイスの削除
                    for (int i = 0; i < devList.Count; i++)
                    {
                        // Same consume-once removal as in the group lookup; it ends early once
                        // every denied ID has been matched.
                        if (extractDevIDList.Count == 0)
                        {
                            break;
                        }

                        //削除対象判定
                        if (extractDevIDList.Contains(devList[i].DeviceID))
                        {
                            extractDevIDList.Remove(devList[i].DeviceID);
                            devList.RemoveAt(i);
                            i--;
                        }
                    }


                    // The result follows the order of the remaining rows; the status filter does
                    // not reorder them.
                    val = GetDeviceStatusFilter(i_FilterInfoData.ChkDeviceStatus, i_FilterInfoData.DeviceStatus, devList, ref o_DeviceInfoList);
                }
            }
            catch (SrvcException)
            {
                // 下位レイヤからスローされたマルチ例外。
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));	// エラーメッセージのTRACE出力
                throw new SrvcGeneralException(ModuleErrId.BLL, BLL.ApiCode.DeviceSelect.GetDeviceInfo_iCmcId, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());

            }
            return val;

        }


        /// <summary>
        /// WebPage.Component.DeviceSelect.Facadeの代替機能
        /// LEA対象デバイス有無確認（過去に登録分を含める）
        /// </summary>
        /// <returns></returns>
        public bool CheckLEADevice()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            bool retFlg = false;

            try
            {
                // Passes the data layer's answer straight through.
                retFlg = m_dal.CheckLEADevice();

            }
            catch (SrvcException)
            {
                // 下位レイヤからスローされたマルチ例外。
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));	// エラーメッセージのTRACE出力
                throw new SrvcGeneralException(ModuleErrId.BLL, BLL.ApiCode.Device.CheckLEADevice, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());
            }
            return retFlg;
        }

        #region Service
        /// <summary>
        /// デバイスのシリアル番号を更新する
        /// </summary>
        /// <param name="i_DeviceID">デバイスID</param>
        /// <param name="i_devSerial">シリアル番号</param>
        /// <returns>更新有無</returns>
        private bool setDeviceInfo(long i_DeviceID, string i_devSerial)
        {
            // Loads the full device row, overwrites only its serial number and writes the whole
            // row back. Returns false for ID 0 or a missing row. It has no catch, so failures
            // propagate to SetDevice's handlers.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            bool retval = false;
            if (i_DeviceID != 0)
            {
                DeviceData device = new DeviceData();
                DeviceDBAccessor ddbAccessor = new DeviceDBAccessor();

                // Replaces the placeholder created above; a null result means no row has this ID.
                device = ddbAccessor.GetDevice(i_DeviceID);

                if (device != null)
                {

                    device.DeviceSerialNumber = i_devSerial;

                    // Writes back the row as read, so every other column is rewritten with the
                    // values just loaded.
                    ddbAccessor.UpdateDevice(device);
                    retval = true;
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString());	// エラーメッセージのTRACE出力

                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, MSG_NOTING_DEVICE, i_DeviceID);	// エラーメッセージのTRACE出力
                }

            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());
            return retval;
        }

        /// <summary>
        ///  アプリ設定済みのデバイスを取得する
        /// </summary>
        /// <param name="i_userID">ユーザーID</param>
        /// <param name="i_deviceList">TargetDeviceのリスト</param>
        /// <param name="i_groupIDs">グループIDのリスト</param>
        /// <param name="i_DeviceType">デバイスタイプ</param>
        /// <returns>アプリ設定済みのデバイスのリスト</returns>
        private List<Model.Device> getExecutionDevices(long i_userID, List<DeviceGroupAccessUtility.TargetDevice> i_deviceList,
                                                                List<int> i_groupIDs, DeviceTargetType i_DeviceType)
        {
            // Resolves the selected devices and groups into device IDs for the user, loads those
            // rows, and keeps the ones with OK communication status. When a type is requested, it
            // also keeps only devices whose data-layer record has a requested feature bit. The
            // returned Device objects are new, holding only DeviceID and DeviceSelectInfo.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());

            List<Model.Device> res = new List<Model.Device>();
            DeviceGroupAccessUtility utility = new DeviceGroupAccessUtility();
            //取得処理
            List<long> deviceIDs = new List<long>();

            // Produces the list of device IDs that the user may act on from the chosen devices and
            // groups; every later step uses only these IDs.
            deviceIDs = utility.GetExecutionDevices_IPv6(i_userID, i_deviceList, i_groupIDs);


            DeviceDBAccessor ddbAccessor = new DeviceDBAccessor();
            IList<DeviceData> deviceType = new List<DeviceData>();


            if (deviceIDs.Count != 0)
            {
                // An empty ID list skips the query, so the loop below sees no rows and the result
                // is empty.
                deviceType = ddbAccessor.GetDevices(deviceIDs);
            }

            //デバイスタイプのフィルタリングを行う。
            List<Model.Device> allDevInfo = null; //IF変更によるレガシー対応

            // The feature flags are needed only when filtering by type. For All this list stays
            // null and is never read.
            if (!i_DeviceType.Equals(DeviceTargetType.All))
            {


                //選択されている全てのデバイスを取得 Path:RS 事前事後ﾃﾞｰﾀ取込A-5-9-3
                Model.Filter.DeviceFilter filter = new Model.Filter.DeviceFilter();     //IF変更によるレガシー対応
                // The same ID list drives this second read, so records and rows cover the same
                // devices.
                filter.DeviceIDs = deviceIDs;                                       //IF変更によるレガシー対応
                allDevInfo = m_dal.Enum(filter); //Path:RS 事前事後ﾃﾞｰﾀ取込A-5-9-3     //IF変更によるレガシー対応
            }



            foreach (DeviceData device in deviceType)
            {
                // A row without the communication-status attribute is skipped, as is one whose
                // value is not OK.
                AttrData attr = device.GetAttrData(AttributeId.DB_CommunicationStatus);
                if (attr != null)
                {
                    if (attr.ValData.Equals(Convert.ToInt32(CmnDeviceAttribute.COMMUNICATION_STATUS_OK)))
                    {

                        Model.DeviceInfo deviceInfo = new DeviceInfo();
                        ConvertDeviceInfo(device, ref deviceInfo);

                        // A new Device is built even when a record exists, so its IsWLS, IsEagle
                        // and IsLEA flags are not carried into the result.
                        Model.Device retData = new Model.Device();
                        retData.DeviceID = deviceInfo.DeviceID;
                        retData.DeviceSelectInfo = deviceInfo;

                        // 機器のタイプでデバイス情報を設定する
                        bool flg = false;
                        // With All, every row with OK status is kept, whether or not a data-layer
                        // record exists.
                        if (i_DeviceType.Equals(DeviceTargetType.All))
                        {//i_DeviceType == All
                            flg = true;
                        }
                        else // LEA 160708 MODIFY STA
                        {
                            // Unlike Enum, a device with no data-layer record can never pass here
                            // when a type is requested. Example: type Eagle keeps a device only if
                            // its record has IsEagle set.
                            foreach (Model.Device dev in allDevInfo)
                            {
                                if (retData.DeviceID == dev.DeviceID)
                                {

                                    // DevType is a bit set. The device is kept if any requested
                                    // bit, WLS, Eagle or LEA, matches its flag.
                                    if (((int)(i_DeviceType & DeviceTargetType.WLS) == (int)DeviceTargetType.WLS) && dev.IsWLS)
                                    {//濃い考察…DeviceTargetType.WLSがisWLSに等しいor i_DeviceTypeの上位ビットにDeviceTargetType.WLSが直交して建てられているかどうか　and デバイスのisWLS
                                        flg = true;
                                        break;
                                    }

                                    if (((int)(i_DeviceType & DeviceTargetType.Eagle) == (int)DeviceTargetType.Eagle) && dev.IsEagle)
                                    {
                                        flg = true;
                                        break;
                                    }

                                    if (((int)(i_DeviceType & DeviceTargetType.LEA) == (int)DeviceTargetType.LEA) && dev.IsLEA)
                                    {
                                        flg = true;
                                        break;
                                    }
                                }
                            }
                        } // LEA 160708 MODIFY END

                        // Results keep the order of the rows returned by the database.
                        if (flg)
                        {
                            res.Add(retData);
                        }

                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());

            return res;
        }


        /// <summary>
        /// デバイス情報を取得する（複合機単位)
        /// </summary>
        /// <param name="i_CmcID">複合機ID</param>
        /// <param name="i_UserID">ユーザID</param>
        /// <param name="i_FilterInfoData">条件情報</param>
        /// <param name="o_DeviceInfoList">デバイス情報リスト</param>
        /// <returns>存否</returns>
        private bool GetDeviceInfo(long i_CmcID, long i_UserID, selectFilter i_FilterInfoData, out List<DeviceInfo> o_DeviceInfoList)
        {
            // Same CmcID lookup as the public overload but with a selectFilter and no exception
            // handling, so failures reach Enum's catch. It also empties its working lists once the
            // output has been built.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            bool val = true;

            //引数チェック
            o_DeviceInfoList = new List<DeviceInfo>();
            IList<DeviceData> devList = new List<DeviceData>();
            DeviceDBAccessor deviceDBAccessor = new DeviceDBAccessor();
            DeviceFilter condition = ConvertFilter(i_FilterInfoData);

            // A CmcID or user of 0 gives false and an empty out list without reading any store.
            if (i_CmcID == 0 || i_UserID == 0)
            {
                val = false;   //指定された複合機IDが正常に取得できなかった
            }
            else
            {

                //アクセス禁可デバイスの取得
                List<long> extractDevIDList = new DeviceGroupMemberAccessLimited().GetAllDeniedList(i_UserID);


                //複合機単位での取得
                devList = deviceDBAccessor.GetDevices(i_CmcID, condition);

                //アクセス禁デバイスの削除
                for (int i = 0; i < devList.Count; i++)
                {
                    // Denied IDs are consumed once each, and the loop ends early when none remain.
                    if (extractDevIDList.Count == 0)
                    {
                        break;
                    }

                    //削除対象判定
                    if (extractDevIDList.Contains(devList[i].DeviceID))
                    {
                        extractDevIDList.Remove(devList[i].DeviceID);
                        devList.RemoveAt(i);
                        i--;
                    }
                }


                // The out list holds new DeviceInfo objects, so clearing devList and
                // extractDevIDList afterwards leaves the result intact.
                val = GetDeviceStatusFilter(i_FilterInfoData.ChkDeviceStatus, i_FilterInfoData.DeviceStatus, devList, ref o_DeviceInfoList);

                //スレッドアンセーフ対策
                if (extractDevIDList != null) extractDevIDList.Clear();


            }
            //スレッドアンセーフ対策
            if (devList != null) devList.Clear();

            // The lists are cleared on both branches, including the invalid-argument branch where
            // devList is still the empty placeholder.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());
            return val;

        }

        /// <summary>
        /// デバイス情報を取得する（グループ単位)
        /// </summary>
        /// <param name="i_GroupID">グループID or CmcID</param>
        /// <param name="i_UserID">ユーザID</param>
        /// <param name="i_FilterInfoData">条件情報</param>
        /// <param name="o_DeviceInfoList">デバイス情報リスト</param>
        /// <returns>存否</returns>
        private bool GetDeviceInfo(int i_GroupID, long i_UserID, selectFilter i_FilterInfoData, out List<DeviceInfo> o_DeviceInfoList, bool i_LimitedFlg)
        {
            // Same group logic as the public group overload, using a selectFilter and letting
            // exceptions propagate to Enum.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            bool val = true;

            o_DeviceInfoList = new List<DeviceInfo>();
            IList<DeviceData> devList = new List<DeviceData>();

            DeviceDBAccessor deviceDBAccessor = new DeviceDBAccessor();
            // Stays null for a positive group ID, because only the negative branch fills it; the
            // final clear checks for that.
            List<long> extractDevIDList = null;
            DeviceFilter condition = ConvertFilter(i_FilterInfoData);

            //引数チェック
            if (i_GroupID == 0 || i_GroupID < -2 || i_UserID == 0)
            {
                return false;
            }

            // Group members come from the limited, per-user list or the plain list depending on
            // i_LimitedFlg; an empty member list skips the query.
            if (i_GroupID > 0)
            //指定グループ
            {
                List<long> devIDList;
                if (i_LimitedFlg)
                {//時(DevSelect.LoadDeviceList).
                    devIDList = new DeviceGroupMemberAccessLimited().GetMemberList(i_GroupID, i_UserID);
                }
                else
                {//探索(searchDevice.Search).
                    devIDList = new DeviceGroupMember().GetMemberList(i_GroupID);
                }

                if (devIDList.Count > 0)
                {
                    devList = deviceDBAccessor.GetDevices(devIDList, condition);
                }
            }
            else
            //全グループ、グループ指定なし
            {
                // All rows meeting the condition are read first, then filtered by the exclusion
                // list chosen below.
                devList = deviceDBAccessor.GetDevices(condition);

                // All-group value: the user's denied devices are removed in limited mode, and
                // nothing is removed otherwise.
                if (i_GroupID == (int)DefineValue.GROUP_ALL_GROUP)
                {//全グループ指定時
                    if (i_LimitedFlg)
                    {//時(DevSelect.LoadDeviceList).
                        extractDevIDList = new DeviceGroupMemberAccessLimited().GetAllDeniedList(i_UserID);
                    }
                    else
                    {//探索(searchDevice.Search).
                        extractDevIDList = new List<long>();
                    }
                }
                else
                {//グループ指定なし
                    // Leaves only devices that belong to no group.
                    extractDevIDList = new DeviceGroupMember().GetMemberListInAnyGroup();
                }


                //指定されていないデバイスの削除
                for (int i = 0; i < devList.Count; i++)
                {
                    // Early exit once every ID to exclude has been removed from devList.
                    if (extractDevIDList.Count == 0)
                    {
                        break;
                    }

                    //削除対象判定
                    if (extractDevIDList.Contains(devList[i].DeviceID))
                    {
                        extractDevIDList.Remove(devList[i].DeviceID);
                        devList.RemoveAt(i);
                        i--;
                    }
                }
            }

            // The status filter sees only the rows left after exclusion.
            val = GetDeviceStatusFilter(i_FilterInfoData.ChkDeviceStatus, i_FilterInfoData.DeviceStatus, devList, ref o_DeviceInfoList);
            //スレッドアンセーフ対策
            if (devList != null) devList.Clear();
            // Safe on the positive-group path, where the list was never created.
            if (extractDevIDList != null) extractDevIDList.Clear();

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());
            return val;
        }



        /// <summary>
        /// デバイス情報を取得する（検索単位)
        /// </summary>
        /// <param name="i_FilterInfoData">条件情報</param>
        /// <param name="o_DeviceInfoList">デバイス情報リスト</param>
        /// <returns>存否</returns>
        private bool GetDeviceInfo(selectFilter i_FilterInfoData, out List<DeviceInfo> o_DeviceInfoList)
        {
            // Search over the whole device database with the converted condition, then filtered by
            // device status. Unlike the group and CmcID lookups, it has no argument check.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            bool val = true;

            o_DeviceInfoList = new List<DeviceInfo>();
            IList<DeviceData> devList = new List<DeviceData>();

            DeviceDBAccessor deviceDBAccessor = new DeviceDBAccessor();
            DeviceFilter condition = ConvertFilter(i_FilterInfoData);

            // Every row meeting the condition is read; no group or user restriction applies on
            // this path.
            devList = deviceDBAccessor.GetDevices(condition);

            // Returns false only when a status check is requested without a status value, in which
            // case the out list stays empty.
            val = GetDeviceStatusFilter(i_FilterInfoData.ChkDeviceStatus, i_FilterInfoData.DeviceStatus, devList, ref o_DeviceInfoList);

            //スレッドアンセーフ対策
            if (devList != null) devList.Clear();
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());
            return val;
        }

        /// <summary>
        /// 選択採取DeviceLoad用デバイスステータスフィルタリング
        /// </summary>
        /// <param name="i_ChkDeviceStatus">フィルタフラグ</param>
        /// <param name="i_DeviceStatus">デバイスステータス</param>
        /// <param name="i_DevDataList">デバイスデータリスト</param>
        /// <param name="o_DeviceInfoList">切り出し後のデバイス情報(入力時はNULL)</param>
        /// <returns></returns>
        private bool GetDeviceStatusFilter(bool i_ChkDeviceStatus, uint? i_DeviceStatus, IList<DeviceData> i_DevDataList, ref List<DeviceInfo> o_DeviceInfoList)
        {
            // Converts rows to DeviceInfo and appends them to the caller's list. With the flag
            // off, every row is converted. With it on, only rows whose StatusCode equals the given
            // status are kept, and a null status returns false without adding anything. Output
            // keeps the input order.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            bool val = true;
            List<DeviceData> devDataList = null;

            if (i_ChkDeviceStatus)
            {
                if (i_DeviceStatus == null)
                {
                    // Returns before any row is appended, so the caller's list stays as it was,
                    // normally empty.
                    return false;
                }

                // The devices whose status code is the given status; only these are matched below.
                devDataList = new List<DeviceData>(i_DevDataList).FindAll(d => d.StatusCode == i_DeviceStatus);

                //通信エラー以外
                for (int i = 0; i < i_DevDataList.Count; i++)
                {
                    // A fresh DeviceInfo is made for each input row but appended only when its ID
                    // is found among the matching rows.
                    DeviceInfo devInfo = new DeviceInfo();

                    for (int j = 0; j < devDataList.Count; j++)
                    {
                        if (i_DevDataList[i].DeviceID == devDataList[j].DeviceID)
                        {
                            ConvertDeviceInfo(devDataList[j], ref devInfo);
                            // Removing the matched row shrinks the inner search for later rows,
                            // and it means a second row with the same ID matches only if another
                            // matching row with that ID is left.
                            devDataList.Remove(devDataList[j]);

                            ConvertDeviceInfo(i_DevDataList[i], ref devInfo);
                            // Appended in the order of i_DevDataList, so the outer list decides
                            // the result order.
                            o_DeviceInfoList.Add(devInfo);
                            break;
                        }
                    }
                }
            }
            else
            {
                //通信エラーを含む
                for (int i = 0; i < i_DevDataList.Count; i++)
                {
                    // Without the status flag every row is converted, including rows whose
                    // communication failed.
                    DeviceInfo devInfo = new DeviceInfo();
                    ConvertDeviceInfo(i_DevDataList[i], ref devInfo);
                    o_DeviceInfoList.Add(devInfo);
                }

            }

            //スレッドアンセーフ対策
            if (devDataList != null) devDataList.Clear();
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());
            return val;

        }

        /// <summary>
        /// DeviceInfo へのデータ詰込み
        /// </summary>
        /// <param name="i_DeviceData">デバイスデータ</param>
        /// <param name="o_DeviceInfo">デバイス情報</param>
        private void ConvertDeviceInfo(DeviceData i_DeviceData, ref DeviceInfo o_DeviceInfo)
        {
            // Copies the listed fields from a database row into an existing DeviceInfo. Fields not
            // set here keep whatever value the object already had, so filling the same object
            // twice leaves the second row's values for these fields.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            // The attribute list is what later GetAttrData calls read, including the
            // communication-status check in Enum and Enum(string).
            o_DeviceInfo.AttrList = i_DeviceData.AttrList;

            o_DeviceInfo.DeviceID = i_DeviceData.DeviceID;
            o_DeviceInfo.MachineName = i_DeviceData.MachineName;
            o_DeviceInfo.ProductName = i_DeviceData.ProductName;
            o_DeviceInfo.Location = i_DeviceData.Location;
            // The row's byte form of the IPv4 address is turned into the numeric form by
            // IP.ParseLong.
            o_DeviceInfo.IPAddress = IP.ParseLong(i_DeviceData.byteIPAddress);
            o_DeviceInfo.IPv6Address = i_DeviceData.IPv6Address;
            // MACAddr gets the string form from MAC.toString, while MACAddress keeps the original
            // value; Enum(string) builds its rebuilt serials from MACAddr.
            o_DeviceInfo.MACAddr = MAC.toString(i_DeviceData.MACAddress);
            o_DeviceInfo.MACAddress = i_DeviceData.MACAddress;
            o_DeviceInfo.NICProductName = i_DeviceData.NICProductName;
            o_DeviceInfo.MonoMaxEngineSpeed = i_DeviceData.MonoMaxEngineSpeed;
            o_DeviceInfo.TotalPrintPage = i_DeviceData.TotalPrintPage;
            o_DeviceInfo.Comment = i_DeviceData.Comment;
            o_DeviceInfo.IsEFIDevice = i_DeviceData.IsEFIDevice;
            o_DeviceInfo.ProductType = i_DeviceData.ProductType;
            o_DeviceInfo.StatusCode = i_DeviceData.StatusCode;

            //WLS_BUG_20694 * DAT-03-8810-024 機器登録や検索でDIR通信が失敗してしまう対応
            o_DeviceInfo.CommunityName = i_DeviceData.CommunityName;
            o_DeviceInfo.DeviceAccessTimeStamp = i_DeviceData.DeviceAccessTimeStamp;
            o_DeviceInfo.DiscoveryMethod = i_DeviceData.DiscoveryMethod;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());
        }


        /// <summary>
        /// デバイス情報取得
        /// </summary>
        /// <param name="i_DeviceIDList">取得デバイスIDリスト</param>
        /// <param name="o_DeviceInfoList">デバイス情報リスト</param>
        /// <returns>存否</returns>
        private bool GetDeviceInfo(List<long> i_DeviceIDList, out List<DeviceInfo> o_DeviceInfoList)
        {
            // Loads rows by ID alone, with no condition and no status filter. An empty list
            // returns false with an empty out list.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());

            o_DeviceInfoList = new List<DeviceInfo>();
            IList<DeviceData> devList = new List<DeviceData>();
            DeviceDBAccessor deviceDBAccessor = new DeviceDBAccessor();

            // An empty ID list returns early without clearing devList or tracing the exit.
            if (i_DeviceIDList.Count > 0)
            {
                devList = deviceDBAccessor.GetDevices(i_DeviceIDList);
            }
            else
            {
                return false;
            }

            // Every row returned is converted, in the order the database returns them.
            for (int i = 0; i < devList.Count; i++)
            {
                DeviceInfo devInfo = new DeviceInfo();
                ConvertDeviceInfo(devList[i], ref devInfo);

                o_DeviceInfoList.Add(devInfo);
            }

            if (devList != null) devList.Clear();
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());
            return true;
        }

        /// <summary>
        /// デバイス情報取得
        /// </summary>
        /// <param name="i_DeviceIDList">取得デバイスIDリスト</param>
        /// <param name="sFilter">検索条件</param>
        /// <param name="o_DeviceInfoList">デバイス情報リスト</param>
        /// <returns>存否</returns>
        private bool GetDeviceInfo(List<long> i_DeviceIDList, selectFilter sFilter, out List<DeviceInfo> o_DeviceInfoList)
        {
            // Loads rows with these IDs that also meet the converted condition. ChkDeviceStatus
            // and DeviceStatus of sFilter are not applied here. A null or empty ID list returns
            // false with an empty out list.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            o_DeviceInfoList = new List<DeviceInfo>();
            bool val = false;

            if (i_DeviceIDList != null && i_DeviceIDList.Count > 0)
            {
                DeviceDBAccessor deviceDBAccessor = new DeviceDBAccessor();
                DeviceFilter condition = new DeviceFilter();
                // Replaces the DeviceFilter created on the line above with the converted one.
                condition = ConvertFilter(sFilter);

                IList<DeviceData> deviceList = new List<DeviceData>();
                // The IDs and the condition are passed together, so a listed device that fails the
                // condition is simply absent from the result.
                deviceList = deviceDBAccessor.GetDevices(i_DeviceIDList, condition);

                foreach (DeviceData d in deviceList)
                {
                    DeviceInfo di = new DeviceInfo();
                    ConvertDeviceInfo(d, ref di);

                    o_DeviceInfoList.Add(di);

                }
                // True means the query ran, even if it returned no rows.
                val = true;
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());
            return val;
        }

        /// <summary>
        /// 画面からの検索条件をDALの Deviceデータクラスの検索条件に変換する
        /// </summary>
        /// <param name="i_FilterInfoData">検索条件</param>
        /// <returns>変換データ</returns>
        private DeviceFilter ConvertFilter(selectFilter i_FilterInfoData)
        {
            // Maps a screen selectFilter to a DeviceFilter: each condition is copied only when its
            // Chk flag is set, and unchecked conditions leave the DeviceFilter field at its
            // default. This version also handles IPv6, which the FilterInfo version does not.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString());
            DeviceFilter filter = new DeviceFilter();
            // Text conditions are copied as given; how they are matched is left to
            // DeviceDBAccessor.
            if (i_FilterInfoData.ChkDeviceName)
            {
                filter.MachineName = i_FilterInfoData.DeviceName;
            }
            if (i_FilterInfoData.ChkProductName)
            {
                filter.ProductName = i_FilterInfoData.ProductName;
            }
            if (i_FilterInfoData.ChkLocation)
            {
                filter.Location = i_FilterInfoData.Location;
            }
            if (i_FilterInfoData.ChkIpAddress)
            {
                filter.IPAddress = i_FilterInfoData.IPAddress;
            }

            // LEA FILTER CHANGE START
            if (i_FilterInfoData.ChkIpv6Address)
            {
                // Only this overload copies an IPv6 condition.
                filter.IPv6Address = i_FilterInfoData.IPv6Address;
            }
            // LEA FILTER CHANGE END

            if (i_FilterInfoData.ChkMacAddress)
            {
                filter.MACAddress = i_FilterInfoData.MACAddress;
            }

            if (i_FilterInfoData.ChkDomainName)
            {
                filter.DomainName = i_FilterInfoData.DomainName;
            }

            if (i_FilterInfoData.ChkHostName)
            {
                filter.HostName = i_FilterInfoData.HostName;
            }

            // MF/LBP/PRT
            if (i_FilterInfoData.ChkDeviceType)
            {
                // Each known type selects its pair of product types into ProductType, so a device
                // of either type in the pair matches.
                if (i_FilterInfoData.DeviceType == (int)DefineValue.DEVICE_TYPE_MF)
                {
                    List<int> ptype = new List<int>();
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_MFP);           //MF
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_MFP_SLEEP);     //MF(Sliver)
                    filter.ProductType = ptype;
                }
                else if (i_FilterInfoData.DeviceType == (int)DefineValue.DEVICE_TYPE_LIPS)
                {
                    List<int> ptype = new List<int>();
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_LBP);           //LBP
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_LBP_SLEEP);     //LBP(Sliver)
                    filter.ProductType = ptype;
                }
                else if (i_FilterInfoData.DeviceType == (int)DefineValue.DEVICE_TYPE_CAPS)
                {
                    List<int> ptype = new List<int>();
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_CAPS);          //PRT
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_CAPS_SLEEP);    //PRT(Sliver)
                    filter.ProductType = ptype;
                }
                else
                {
                    List<int> ptype = new List<int>();
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_MFP);               //MF
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_MFP_SLEEP);         //MF(Sliver)
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_LBP);               //LIPS
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_LBP_SLEEP);         //LIPS(Sliver)
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_CAPS);              //PRT
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_CAPS_SLEEP);        //PRT(Sliver)

                    // Any other DeviceType value puts all six of these product types into
                    // ProductTypeExclusive rather than ProductType.
                    filter.ProductTypeExclusive = ptype;
                }
            }

            // カラー/モノクロ
            if (i_FilterInfoData.ChkColor)
            {
                // Any Color value other than COLOR_COLOR becomes DISABLE, so a checked color
                // condition always selects either color or not color.
                if (i_FilterInfoData.Color == (int)DefineValue.COLOR_COLOR)
                {
                    filter.EnableColor = (int)DefineValue.ENABLE;
                }
                else
                {
                    filter.EnableColor = (int)DefineValue.DISABLE;
                }
            }

            // 最大用紙サイズ
            if (i_FilterInfoData.ChkMaxPaperSize)
            {
                // Likewise, any MaxPaperSize other than MAX_PAPER_TABLOID becomes DISABLE.
                if (i_FilterInfoData.MaxPaperSize == (int)DefineValue.MAX_PAPER_TABLOID)
                {
                    filter.EnableA3LedgerPaper = (int)DefineValue.ENABLE;
                }
                else
                {
                    filter.EnableA3LedgerPaper = (int)DefineValue.DISABLE;
                }
            }

            // NIC製品名
            if (i_FilterInfoData.ChkNicName)
            {
                filter.NICProductName = i_FilterInfoData.NicName;
            }

            // コメント
            if (i_FilterInfoData.ChkComment)
            {
                filter.Comment = i_FilterInfoData.Comment;
            }

            // FAX
            if (i_FilterInfoData.ChkFax)
            {
                // The feature flags from here on can only be set to ENABLE; an unchecked box
                // leaves the field at its default rather than asking for devices without the
                // feature.
                filter.EnableFax = (int)DefineValue.ENABLE;
            }

            // Send
            if (i_FilterInfoData.ChkSend)
            {
                filter.EnableSend = (int)DefineValue.ENABLE;
            }

            // 給紙ドロア
            if (i_FilterInfoData.ChkPaperDeck)
            {
                filter.EnablebulkFeed = (int)DefineValue.ENABLE;
            }


            // 封筒給紙
            if (i_FilterInfoData.ChkEnvelope)
            {
                filter.EnableEnvelope = (int)DefineValue.ENABLE;
            }


            // DUP
            if (i_FilterInfoData.Chk2side)
            {
                filter.EnableDuplex = (int)DefineValue.ENABLE;
            }

            // フィーダー
            if (i_FilterInfoData.ChkFeeder)
            {
                filter.EnableFeed = (int)DefineValue.ENABLE;
            }

            // スキャン
            if (i_FilterInfoData.ChkScan)
            {
                filter.EnableScan = (int)DefineValue.ENABLE;
            }

            // ステープル
            if (i_FilterInfoData.ChkStaple)
            {
                filter.EnableStaple = (int)DefineValue.ENABLE;
            }

            // ソート
            if (i_FilterInfoData.ChkSort)
            {
                filter.EnableSort = (int)DefineValue.ENABLE;
            }

            // 中綴じ
            if (i_FilterInfoData.ChkSaddle)
            {
                filter.EnableSaddleStitch = (int)DefineValue.ENABLE;
            }

            // Zつ折り
            if (i_FilterInfoData.ChkZFolder)
            {
                filter.EnableZFold = (int)DefineValue.ENABLE;
            }

            // パンチ
            if (i_FilterInfoData.ChkHolePunch)
            {
                filter.EnablePanchHole = (int)DefineValue.ENABLE;
            }

            // インサータ
            if (i_FilterInfoData.ChkInserter)
            {
                filter.EnableInsertFeed = (int)DefineValue.ENABLE;
            }


            //トリマ
            if (i_FilterInfoData.ChkTrimmer)
            {
                filter.EnableTrim = (int)DefineValue.ENABLE;
            }


            // SNMP V3対応  AD-01-8530-035 START
            if (i_FilterInfoData.ChkSNMPv3)
            {
                filter.EnableSNMPv3 = (int)DefineValue.ENABLE;
            }
            // SNMP V3対応  AD-01-8530-035 END


            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString());
            return filter;
        }


        /// <summary>
        /// 画面からの検索条件をDALの Deviceデータクラスの検索条件に変換する
        /// </summary>
        /// <param name="i_FilterInfoData">検索条件</param>
        /// <returns>変換データ</returns>
        private DeviceFilter ConvertFilter(FilterInfo i_FilterInfoData)
        {
            // Same mapping as the selectFilter version, used by the public lookups, but with no
            // IPv6 condition and no trace calls.
            DeviceFilter filter = new DeviceFilter();
            if (i_FilterInfoData.ChkDeviceName)
            {
                filter.MachineName = i_FilterInfoData.DeviceName;
            }
            if (i_FilterInfoData.ChkProductName)
            {
                filter.ProductName = i_FilterInfoData.ProductName;
            }
            if (i_FilterInfoData.ChkLocation)
            {
                filter.Location = i_FilterInfoData.Location;
            }
            if (i_FilterInfoData.ChkIpAddress)
            {
                filter.IPAddress = i_FilterInfoData.IPAddress;
            }
            if (i_FilterInfoData.ChkMacAddress)
            {
                filter.MACAddress = i_FilterInfoData.MACAddress;
            }

            if (i_FilterInfoData.ChkDomainName)
            {
                filter.DomainName = i_FilterInfoData.DomainName;
            }

            if (i_FilterInfoData.ChkHostName)
            {
                filter.HostName = i_FilterInfoData.HostName;
            }

            // MF/LBP/PRT
            if (i_FilterInfoData.ChkDeviceType)
            {
                // Product-type pairs match the selectFilter version exactly, so both overloads
                // give the same ProductType for the same DeviceType.
                if (i_FilterInfoData.DeviceType == (int)DefineValue.DEVICE_TYPE_MF)
                {
                    List<int> ptype = new List<int>();
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_MFP);           //MF
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_MFP_SLEEP);     //MF(Sliver)
                    filter.ProductType = ptype;
                }
                else if (i_FilterInfoData.DeviceType == (int)DefineValue.DEVICE_TYPE_LIPS)
                {
                    List<int> ptype = new List<int>();
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_LBP);           //LBP
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_LBP_SLEEP);     //LBP(Sliver)
                    filter.ProductType = ptype;
                }
                else if (i_FilterInfoData.DeviceType == (int)DefineValue.DEVICE_TYPE_CAPS)
                {
                    List<int> ptype = new List<int>();
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_CAPS);          //PRT
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_CAPS_SLEEP);    //PRT(Sliver)
                    filter.ProductType = ptype;
                }
                else
                {
                    List<int> ptype = new List<int>();
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_MFP);               //MF
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_MFP_SLEEP);         //MF(Sliver)
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_LBP);               //LIPS
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_LBP_SLEEP);         //LIPS(Sliver)
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_CAPS);              //PRT
                    ptype.Add((int)DefineValue.PRODUCT_TYPE_CAPS_SLEEP);        //PRT(Sliver)

                    // As in the other overload, an unrecognised DeviceType fills
                    // ProductTypeExclusive with all six types.
                    filter.ProductTypeExclusive = ptype;
                }
            }

            // カラー/モノクロ
            if (i_FilterInfoData.ChkColor)
            {
                // A checked color condition other than COLOR_COLOR becomes DISABLE here too.
                if (i_FilterInfoData.Color == (int)DefineValue.COLOR_COLOR)
                {
                    filter.EnableColor = (int)DefineValue.ENABLE;
                }
                else
                {
                    filter.EnableColor = (int)DefineValue.DISABLE;
                }
            }

            // 最大用紙サイズ
            if (i_FilterInfoData.ChkMaxPaperSize)
            {
                if (i_FilterInfoData.MaxPaperSize == (int)DefineValue.MAX_PAPER_TABLOID)
                {
                    filter.EnableA3LedgerPaper = (int)DefineValue.ENABLE;
                }
                else
                {
                    filter.EnableA3LedgerPaper = (int)DefineValue.DISABLE;
                }
            }

            // NIC製品名
            if (i_FilterInfoData.ChkNicName)
            {
                filter.NICProductName = i_FilterInfoData.NicName;
            }

            // コメント
            if (i_FilterInfoData.ChkComment)
            {
                filter.Comment = i_FilterInfoData.Comment;
            }

            // FAX
            if (i_FilterInfoData.ChkFax)
            {
                // From here to the end, each checked feature only sets its field to ENABLE, in the
                // same order as the selectFilter version.
                filter.EnableFax = (int)DefineValue.ENABLE;
            }

            // Send
            if (i_FilterInfoData.ChkSend)
            {
                filter.EnableSend = (int)DefineValue.ENABLE;
            }

            // 給紙ドロア
            if (i_FilterInfoData.ChkPaperDeck)
            {
                filter.EnablebulkFeed = (int)DefineValue.ENABLE;
            }


            // 封筒給紙
            if (i_FilterInfoData.ChkEnvelope)
            {
                filter.EnableEnvelope = (int)DefineValue.ENABLE;
            }


            // DUP
            if (i_FilterInfoData.Chk2side)
            {
                filter.EnableDuplex = (int)DefineValue.ENABLE;
            }

            // フィーダー
            if (i_FilterInfoData.ChkFeeder)
            {
                filter.EnableFeed = (int)DefineValue.ENABLE;
            }

            // スキャン
            if (i_FilterInfoData.ChkScan)
            {
                filter.EnableScan = (int)DefineValue.ENABLE;
            }

            // ステープル
            if (i_FilterInfoData.ChkStaple)
            {
                filter.EnableStaple = (int)DefineValue.ENABLE;
            }

            // ソート
            if (i_FilterInfoData.ChkSort)
            {
                filter.EnableSort = (int)DefineValue.ENABLE;
            }

            // 中綴じ
            if (i_FilterInfoData.ChkSaddle)
            {
                filter.EnableSaddleStitch = (int)DefineValue.ENABLE;
            }

            // Zつ折り
            if (i_FilterInfoData.ChkZFolder)
            {
                filter.EnableZFold = (int)DefineValue.ENABLE;
            }

            // パンチ
            if (i_FilterInfoData.ChkHolePunch)
            {
                filter.EnablePanchHole = (int)DefineValue.ENABLE;
            }

            // インサータ
            if (i_FilterInfoData.ChkInserter)
            {
                filter.EnableInsertFeed = (int)DefineValue.ENABLE;
            }


            //トリマ
            if (i_FilterInfoData.ChkTrimmer)
            {
                filter.EnableTrim = (int)DefineValue.ENABLE;
            }



            // SNMP V3対応  AD-01-8530-035 START
            if (i_FilterInfoData.ChkSNMPv3)
            {
                filter.EnableSNMPv3 = (int)DefineValue.ENABLE;
            }
            // SNMP V3対応  AD-01-8530-035 END


            return filter;
        }
        #endregion
    }
}
