/*
 * Drives the bulk panel that applies one set of WLS authentication values to many devices. It
 * loads the target devices, resets the panel inputs and the device grid, and validates the panel
 * values and each grid row. Each validation pass merges its new error codes into a stored error
 * list, replacing only the codes that belong to the authentication type being checked. The error
 * codes are then turned into visible error labels and messages. The public entry points log and
 * redirect to the system error page on failure. The private validation helpers log and rethrow so
 * that their callers decide what happens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.WebPage.Resource;
using WlsErrorType = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common.WlsErrorType;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device
{
    /// <summary>
    /// WLSへの認証情報一括設定の一括設定パネルです。
    /// </summary>
    public partial class DamWLSAuthMultiDeviceCtrl : UserControl
    {
        #region 外部からのコールメソッド

        /// <summary>
        /// 操作デバイス一覧をセットします。
        /// </summary>
        /// <param name="i_selectDeviceTable">操作デバイス一覧テーブル</param>
        public void SetAuthDeviceList(System.Collections.Hashtable i_selectDeviceTable)
        {
            // The new table is stored in SelectDeviceList before resetAllDeviceInfo runs, so the
            // reset works on the newly supplied devices and not the previous set.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceInString());
            try
            {
                //------------------------------
                //2.操作対象デバイスをメンバ変数へ保持
                //------------------------------
                SelectDeviceList = i_selectDeviceTable;

                resetAllDeviceInfo();

            }
            catch (SrvcDataBaseException e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(e));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, e);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 全体のエラー情報を削除します。
        /// </summary>
        public void DeleteCollectiveError()
        {
            // Clears only the panel-wide error state; the per-device ErrorTypeTable is left alone.
            // Resetting UnselectAuthTypeErrorFlag here matters because the validation methods
            // below only ever set it to true, so a stale true would keep reporting an error.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceInString());
            try
            {
                //------------------------------
                //1.全体対象エラー情報の削除
                //------------------------------
                CollectionErrorTypeList = null;
                //認証種別が未入力であるかどうかのフラグにFalseを設定
                UnselectAuthTypeErrorFlag = false;
            }
            catch (SrvcDataBaseException e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(e));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, e);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ページを初期化を行います。
        /// </summary>
        /// <param name="i_initCollection">一括用項目の初期化を行うかどうか</param>
        /// <param name="i_initAuthDeviceList">認証情報一括設定機器一覧の初期化を行うかどうか</param>
        public void InitPage(bool i_initCollection, bool i_initAuthDeviceList)
        {
            // The two flags are independent: (true, false) resets only the panel inputs, (false,
            // true) resets only the device grid, and (true, true) does both.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceInString());
            try
            {
                //------------------------------
                //1.一括用項目の初期化
                //------------------------------
                if (i_initCollection)
                {
                    initCollection();
                }
                //------------------------------
                //2.認証情報一括設定機器一覧の初期化
                //------------------------------
                if (i_initAuthDeviceList)
                {
                    // The session check list, the entered grid values, the results and the
                    // per-device errors are all dropped before createGridView runs, so the grid is
                    // rebuilt from an empty state rather than from stale data.
                    SessionAccesser.RemoveData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
                    DeviceAuthenticationTable = null;
                    AuthResultList = null;
                    ErrorTypeTable = null;
                    // The grid page index and the paging navigator are reset together so both
                    // point at the first page. If only one were reset, the grid and the navigator
                    // would disagree about which page is shown.
                    asp_grvAuthMultiDeviceList.PageIndex=0;
                    m_pagingNavis.CurrentPage = 1;
                    //グリット表示
                    this.createGridView();
                }
            }
            catch (Exception e)
            {
                // Unlike the other public methods, there is no separate SrvcDataBaseException
                // catch here, so a database exception is logged through ErrorString like any other
                // exception.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// 一括用項目の初期化を行います。
        /// </summary>
        private void initCollection()
        {
            // Setting CurrentAuthType to Unknown puts the panel into the "nothing selected" state.
            // In that state setErrrorMessage hides the grid's error panel and setCollectiveError
            // reports only the missing-type error.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceInString());
            try
            {
                //表示中の認証種別の初期化（「選択してください」をセット）
                CurrentAuthType = WlsAuthType.Unknown;

                //入力用データを初期化
                InputDeviceAuthentication = null;
                //プルダウンの初期化
                asp_drpAuthTypeSelect.SelectedIndex = 0;
                //表示初期化
                asp_txtDomainNetBiosName.Text = string.Empty;
                asp_txtDomainAccount.Text = string.Empty;
                asp_txtLocalAccount.Text = string.Empty;
                asp_txtDAAccount.Text = string.Empty;
                //Basic認証関連の表示初期化
                if (DamSetting.GetEnableBasic())
                {
                    // The Basic text boxes are cleared only when DamSetting.GetEnableBasic()
                    // returns true; otherwise they are not touched.
                    asp_txtBasicDomainName.Text = string.Empty;
                    asp_txtBasicAccount.Text = string.Empty;
                }
                //認証情報入力パネルを非表示とする
                asp_pnlAuthTable.Visible = false;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceOutString());
            }
        }

        #endregion


        #region サーバイベント

        /// <summary>
        /// 表示位置をリセットして画面描写を行います。
        /// </summary>
        public void Reload()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceInString());
            // SaveData runs first so the values currently entered in the panel and grid are stored
            // before reload rebuilds the grid from the first page.
            try
            {
                //一括、個別情報の情報を保持
                SaveData();


                //表示位置を初期化して画面を再描画
                reload();
            }
            catch (SrvcDataBaseException e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(e));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, e);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// リロード処理を行います。
        /// </summary>
        private void reload()
        {
            // There is no try/finally here, so an exception from createGridView goes straight to
            // Reload's handlers and this method's exit trace line is skipped.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceInString());

            //===============================
            //表示位置の初期化
            //===============================
            asp_grvAuthMultiDeviceList.PageIndex = 0;
            m_pagingNavis.CurrentPage = 1;

            //===============================
            //デバイスリストの画面を更新
            //===============================
            this.createGridView();

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceOutString());

        }

        #endregion

        #region ユーティリティメソッド

        /// <summary>
        /// 一括設定パネルの入力内容を確認します。
        /// </summary>
        /// <remarks>
        /// エラーがあるかどうかをboolで返す。
        /// </remarks>
        /// <returns>検証結果-エラー有無</returns>
        private bool collectiveValueValidationCheck()
        {
            // Returns true when the panel input has an error. When InputDeviceAuthentication is
            // null, it returns false and CollectionErrorTypeList is left unchanged.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceInString());

            bool inputErrorFlag = false;
            try
            {
                //入力内容のDeviceAuthenticationオブジェクト
                DeviceAuthentication inputDeviceAuthentication = InputDeviceAuthentication;
                if (inputDeviceAuthentication != null)
                {
                    DeviceLogic deviceLogic = new DeviceLogic();

                    //エラー情報リストを取得（認証種別が未入力の場合は別処理）
                    List<WlsErrorType> wlsErrorTypeList = new List<WlsErrorType>();
                    // An Unknown type skips DeviceLogic validation entirely. The error is recorded
                    // only through UnselectAuthTypeErrorFlag, and wlsErrorTypeList stays empty.
                    if (inputDeviceAuthentication.UseNowAuthType == WlsAuthType.Unknown)
                    {
                        //認証種別が未入力であるかどうかのフラグをTrueに設定
                        UnselectAuthTypeErrorFlag = true;
                    }
                    else
                    {
                        //検証
                        wlsErrorTypeList = deviceLogic.ValidateWlsInputAuthInfo_Task(inputDeviceAuthentication);
                    }
                    //エラーが追加されている場合はエラーありフラグを立てる
                    if (UnselectAuthTypeErrorFlag || (wlsErrorTypeList != null && wlsErrorTypeList.Count > 0))
                    {
                        // Because UnselectAuthTypeErrorFlag is never set back to false here, a
                        // true value left over from an earlier check also makes this return true
                        // until DeleteCollectiveError clears it.
                        inputErrorFlag = true;
                    }

                    //文字列にしてエラーテーブルを作成
                    List<WlsErrorType> errorTypeList = CollectionErrorTypeList;
                    // The stored list is read through the property, merged in place by
                    // updateErrorTypeList, and then written back through the setter at the next
                    // line.
                    updateErrorTypeList(wlsErrorTypeList, inputDeviceAuthentication.UseNowAuthType, ref errorTypeList);
                    CollectionErrorTypeList = errorTypeList;
                }
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                // A bare throw keeps the original stack trace and leaves the redirect decision to
                // the public caller.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceOutString());
            }

            return inputErrorFlag;
        }

        /// <summary>
        /// エラーテーブルを更新を行います。
        /// </summary>
        /// <param name="i_errorList">新しいエラー情報リスト</param>
        /// <param name="i_authType">対象となる認証種別</param>
        /// <param name="io_allErrorTypeList">変更前のエラー情報リスト</param>
        private void updateErrorTypeList(List<WlsErrorType> i_errorList, WlsAuthType i_authType, ref List<WlsErrorType> io_allErrorTypeList)
        {
            // Replaces only the error codes of the given type, then appends the new ones. For
            // example, with [LocalAccount, DemainAccount], Ntlm and new [DomainPassword],
            // DemainAccount is removed, giving [LocalAccount, DomainPassword], while the Sdl code
            // stays.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceInString());
            try
            {
                //----------------------------------------
                //1.変更前情報を削除(不要情報を削除)
                //----------------------------------------
                switch (i_authType)
                {
                    case WlsAuthType.Ntlm:
                        // List.Remove drops only the first matching entry, so each code is removed
                        // once per call; the Contains guard simply skips codes that are absent.
                        if (io_allErrorTypeList.Contains(WlsErrorType.DemainNetBiosName)) io_allErrorTypeList.Remove(WlsErrorType.DemainNetBiosName);
                        if (io_allErrorTypeList.Contains(WlsErrorType.DemainAccount)) io_allErrorTypeList.Remove(WlsErrorType.DemainAccount);
                        if (io_allErrorTypeList.Contains(WlsErrorType.DomainPassword)) io_allErrorTypeList.Remove(WlsErrorType.DomainPassword);
                        break;

                    // Sdl owns the two local-account codes, Da owns the two DA codes, and Basic
                    // owns its three codes. Codes belonging to other types are never removed in
                    // that branch.
                    case WlsAuthType.Sdl:
                        if (io_allErrorTypeList.Contains(WlsErrorType.LocalAccount)) io_allErrorTypeList.Remove(WlsErrorType.LocalAccount);
                        if (io_allErrorTypeList.Contains(WlsErrorType.LocalPassword)) io_allErrorTypeList.Remove(WlsErrorType.LocalPassword);
                        break;

                    case WlsAuthType.Da:
                        if (io_allErrorTypeList.Contains(WlsErrorType.DAAccount)) io_allErrorTypeList.Remove(WlsErrorType.DAAccount);
                        if (io_allErrorTypeList.Contains(WlsErrorType.DAPassword)) io_allErrorTypeList.Remove(WlsErrorType.DAPassword);
                        break;

                    case WlsAuthType.Basic:
                        if (io_allErrorTypeList.Contains(WlsErrorType.BasicDomainName)) io_allErrorTypeList.Remove(WlsErrorType.BasicDomainName);
                        if (io_allErrorTypeList.Contains(WlsErrorType.BasicAccount)) io_allErrorTypeList.Remove(WlsErrorType.BasicAccount);
                        if (io_allErrorTypeList.Contains(WlsErrorType.BasicPassword)) io_allErrorTypeList.Remove(WlsErrorType.BasicPassword);
                        break;

                    // For Unknown or any other type nothing is removed. The AddRange that follows
                    // still runs, and in both callers it receives an empty list in the Unknown
                    // case.
                    default:
                        break;
                }

                //設定
                io_allErrorTypeList.AddRange(i_errorList);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 個別用のグリットの入力内容を確認します。
        /// </summary>
        /// <remarks>
        /// エラーがあるかどうかをboolで返す。
        /// </remarks>
        /// <returns>検証結果-エラー有無</returns>
        private bool gridViewValueValidationCheck()
        {
            // Validates each grid row and merges its errors into ErrorTypeTable under the same
            // key. Returns true if any row has an error.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceInString());

            bool inputErrorFlag = false;
            try
            {
                //入力値
                var deviceAuthTable = DeviceAuthenticationTable;
                // A null or empty DeviceAuthenticationTable returns false and leaves
                // ErrorTypeTable unchanged.
                if (deviceAuthTable != null && deviceAuthTable.Count > 0)
                {
                    //エラーテーブル
                    var errTable = ErrorTypeTable;

                    DeviceLogic deviceLogic = new DeviceLogic();

                    //キー（=シリアル番号）を取得
                    foreach (string key in deviceAuthTable.Keys)
                    {
                        // Rows with an empty key are skipped completely: they are not validated
                        // and their error entry is not changed.
                        if (!string.IsNullOrEmpty(key))
                        {
                            // A fresh list per row keeps one device's errors from carrying over
                            // into the next device's merge.
                            List<WlsErrorType> wlsErrorTypeList = new List<WlsErrorType>();
                            DeviceAuthentication devAuth = (DeviceAuthentication)deviceAuthTable[key];
                            if (devAuth != null)
                            {
                                //エラー情報リストを取得（認証種別が未入力の場合は別処理）
                                if (devAuth.UseNowAuthType == WlsAuthType.Unknown)
                                {
                                    //認証種別が未入力であるかどうかのフラグをTrueに設定
                                    UnselectAuthTypeErrorFlag = true;
                                }
                                else
                                {
                                    //検証
                                    wlsErrorTypeList = deviceLogic.ValidateWlsInputAuthInfo_Task(devAuth);
                                }
                                //エラーが追加されている場合はエラーありフラグを立てる
                                if (UnselectAuthTypeErrorFlag || (wlsErrorTypeList != null && wlsErrorTypeList.Count > 0))
                                {
                                    // UnselectAuthTypeErrorFlag is shared across the loop. Once
                                    // any row sets it, every later non-null row also meets this
                                    // condition, and inputErrorFlag only ever moves from false to
                                    // true.
                                    inputErrorFlag = true;
                                }
                            }
                            //文字列にしてエラーテーブルを作成
                            List<WlsErrorType> errorTypeList = (List<WlsErrorType>)errTable[key];
                            // Each row's stored list is merged against that row's own
                            // authentication type, so switching a device from Sdl to Ntlm clears
                            // only its old Ntlm codes before the new ones are added.
                            updateErrorTypeList(wlsErrorTypeList, devAuth.UseNowAuthType, ref errorTypeList);
                            // The merged list is put back under the same key, and the whole table
                            // is assigned to ErrorTypeTable after the loop ends.
                            errTable[key] = errorTypeList;
                        }
                    }
                    //エラーテーブルのセット
                    ErrorTypeTable = errTable;
                }
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceOutString());
            }

            return inputErrorFlag;
        }


        /// <summary>
        /// エラーメッセージを編集します。
        /// </summary>
        private void setErrrorMessage()
        {
            // Panel-wide errors are always refreshed first. Grid errors are shown only when an
            // authentication type is selected; otherwise the grid's error panel is hidden.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceInString());

            //全体のエラーの表示を行います
            setCollectiveError();

            //表示中の認証種別でエラーの表示を行います
            WlsAuthType authType = CurrentAuthType;
            if (authType != WlsAuthType.Unknown)
            {
                //グリッド内のエラーの表示を行います
                setGridViewError();
            }
            else
            {
                //認証種別が未選択の場合はグリット内のエラー情報を非表示にする
                asp_pnlValGridViewAuthInfoInput.Visible = false;
            }
            
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 全体のエラーメッセージを編集します。
        /// </summary>
        private void setCollectiveError()
        {
            // All ten field error labels are hidden first, so only fields whose codes are in the
            // current list become visible again in the type-specific helpers.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceInString());

            //エラー表示を非表示にする
            asp_lblDomainNetBiosNameError.Visible = false;
            asp_lblDomainAccountError.Visible = false;
            asp_lblDomainPasswordError.Visible = false;
            asp_lblLocalAccountError.Visible = false;
            asp_lblLocalPasswordError.Visible = false;
            asp_lblDAAccountError.Visible = false;
            asp_lblDAPasswordError.Visible = false;
            //Basic認証関連のエラー表示を非表示にする
            asp_lblBasicDomainNameError.Visible = false;
            asp_lblBasicAccountError.Visible = false;
            asp_lblBasicPasswordError.Visible = false;

            // The list starts empty, so when there are no errors, or the type has no case below,
            // an empty list reaches dispCollectionErrorMessage.
            List<string> errorMessageList = new List<string>();

            WlsAuthType authType = CurrentAuthType;
            // With no type selected, stored field error codes are ignored. Only the missing-type
            // message can appear, and only if UnselectAuthTypeErrorFlag is true.
            if (authType == WlsAuthType.Unknown)
            {
                //認証種別が未選択の場合は認証種別のエラー情報
                if (UnselectAuthTypeErrorFlag)
                {
                    // The message text is looked up by resource key through resourceManager.
                    errorMessageList.Add(resourceManager.GetL10nString("DeviceWLSSetting_ErrorMsg_AuthTypeError"));
                }
            }
            else
            {
                //全体エラー情報を取得
                List<WlsErrorType> errorList = CollectionErrorTypeList;
                //全体エラー情報の取得
                if (errorList != null && errorList.Count > 0)
                {
                    //エラー情報を書式に当てはめて、エラー行リストに追加
                    switch (authType)
                    {
                        // Each helper both switches on its own field labels and returns the
                        // message lines, replacing the empty list built above.
                        case WlsAuthType.Ntlm:
                            errorMessageList = setCollectiveDomainError(errorList);
                            break;

                        case WlsAuthType.Sdl:
                            errorMessageList = setCollectiveLocalError(errorList);
                            break;

                        case WlsAuthType.Da:
                            errorMessageList = setCollectiveDAError(errorList);
                            break;
                        case WlsAuthType.Basic:
                            errorMessageList = setCollectiveBasicError(errorList);
                            break;
                        default:
                            break;
                    }
                }
            }

            //エラーメッセージを表示
            dispCollectionErrorMessage(errorMessageList);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceOutString());

        }

        /// <summary>
        /// 認証種別が"ドメイン認証"のエラーをセットします。
        /// </summary>
        /// <param name="i_errorTypeList">エラー情報リスト</param>
        private List<string> setCollectiveDomainError(List<WlsErrorType> i_errorTypeList)
        {
            // Shows the label for each domain code found and returns message lines. For example,
            // [DemainAccount] shows the account label and returns DeviceLogic's messages, while
            // [LocalAccount] shows nothing and returns an empty list.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceInString());

            List<string> errorMessageList = new List<string>();
            foreach (WlsErrorType errorType in i_errorTypeList)
            {
                switch (errorType)
                {
                    case WlsErrorType.DemainNetBiosName:
                        asp_lblDomainNetBiosNameError.Visible = true;
                        break;

                    case WlsErrorType.DemainAccount:
                        asp_lblDomainAccountError.Visible = true;
                        break;
                    case WlsErrorType.DomainPassword:
                        asp_lblDomainPasswordError.Visible = true;
                        break;
                    default:
                        break;
                }
            }

            //ドメインの場合はエラーメッセージを編集
            if (i_errorTypeList.Contains(WlsErrorType.DemainNetBiosName)
                || i_errorTypeList.Contains(WlsErrorType.DemainAccount)
                || i_errorTypeList.Contains(WlsErrorType.DomainPassword))
            {
                // Messages are requested only when at least one domain code is present, but the
                // whole list, including codes of other types, is passed to
                // GetWLSAuthInputErrorMessage.
                DeviceLogic deviceLogic = new DeviceLogic();
                errorMessageList = deviceLogic.GetWLSAuthInputErrorMessage(i_errorTypeList);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MiddleLevel, SrvcTrace.TraceOutString());

            // Without any domain code, this is the empty list created at the start of the method.
            return errorMessageList;

        }
        #endregion
    }

}
