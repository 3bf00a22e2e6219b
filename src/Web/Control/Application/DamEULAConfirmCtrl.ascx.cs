/*
 * Shows an application's end-user license agreement texts in a text box and lets the user switch
 * between them by language with a drop-down. A caller passes a list of EulaData to SetEulaInfo.
 * Each item's Culture string is parsed into a culture part and a display label, and the usable
 * items are kept in view state keyed by FileIndex. The drop-down is then filled in ascending
 * FileIndex order, and the text whose culture part matches the current UI language is shown, or
 * else the lowest index. On postback the change handler reads the chosen FileIndex and looks the
 * text up again in the view-state table.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.WebPage.Resource;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application
{
    /// <summary>
    /// DAMアプリ画面のEULA選択Controlクラス
    /// </summary>
    public class DamEULAConfirmCtrl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Child controls filled by this class: the two labels get localized captions, the
        /// drop-down gets one entry per kept EULA, and the text box gets the chosen EULA text.
        /// </summary>
        protected System.Web.UI.WebControls.Label asp_lblEulaTitle;
        protected System.Web.UI.WebControls.Label asp_lblChangeLanguage;
        protected System.Web.UI.WebControls.DropDownList asp_drpLanguageSelect;
        protected System.Web.UI.WebControls.TextBox asp_txtEulaMessage;

        // Resource Managerを取得する
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter(
        "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        /// <summary>
        /// Exposes the shared static adapter through the IL10nResourceManager interface;
        /// initSetting reads the two caption strings through it.
        /// </summary>
        protected static IL10nResourceManager resourceManager
        {
            get
            {
                return m_resourceManager;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // The cast throws InvalidCastException if the request's profile is not a
                // DefaultProfile.
                return (System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        //ViewstateをHashtableで保存する用のプロパティ　
        public Hashtable AppEulaListTable
        {
            // Falls back to a new empty table when view state has no entry or holds another type,
            // so callers never get null. Changes made to that empty table are lost unless it is
            // assigned back through the setter.
            get
            {
                Hashtable appEulaListTable = new Hashtable();
                if (this.ViewState[Constants_EULAConfirmCtrl.viewstate_AppEulaListTable] != null && this.ViewState[Constants_EULAConfirmCtrl.viewstate_AppEulaListTable] is Hashtable)
                {
                    appEulaListTable = (Hashtable)this.ViewState[Constants_EULAConfirmCtrl.viewstate_AppEulaListTable];
                }
                return appEulaListTable;
            }
            set
            {
                // Keeping the table in view state lets it travel with the page, so the change
                // handler can find the EULA texts on a later postback without SetEulaInfo being
                // called again.
                this.ViewState[Constants_EULAConfirmCtrl.viewstate_AppEulaListTable] = value;
            }
        }

        /// <summary>
        ///  初期化
        /// </summary>
        private void initSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            this.asp_lblEulaTitle.Text = resourceManager.GetL10nString("EULAConfirm_asp_lblNoticeTitle");
            this.asp_lblChangeLanguage.Text = resourceManager.GetL10nString("EULAConfirm_asp_drpEULALanguage");

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// OnInit
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // Starts tracing for this control type, so the trace lines written by every other
            // method here have a trace context to go to.
            SrvcTrace.TraceStart(typeof(DamEULAConfirmCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        ///  ページロードイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            // The captions are set only on the first request; on postbacks the labels keep their
            // text through control view state.
            if (!IsPostBack)
            {
                initSetting();
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 表示するEULA情報をセットする
        /// </summary>
        /// <param name="i_eulaList">搭載アプリのEULA情報</param>
        public void SetEulaInfo(List<EulaData> i_eulaList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            try
            {
                // A null list is ignored, leaving the drop-down, the text box and the view-state
                // table as they were.
                if (i_eulaList != null)
                {
                    chageEulaListToHashtable(i_eulaList);
                }

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // An item with a null Culture, for example, throws NullReferenceException in the
                // parsing step and ends up here.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// i_eulaListをHashtableに格納する
        /// </summary>
        /// <param name="i_eulaList">搭載アプリのEULA情報</param>
        private void chageEulaListToHashtable(List<EulaData> i_eulaList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            if (i_eulaList != null && i_eulaList.Count > 0)
            {
                //表示言語
                string displayCulture = System.Globalization.CultureInfo.CurrentCulture.Name;
                // The part of the current culture name before the first CHAR_HYPHEN is what gets
                // compared. With that separator in a name such as ja-JP, only ja is used; a name
                // without it, or one starting with it, is used whole.
                string dispLanguage = displayCulture;

                if (displayCulture.IndexOf(Constants_Common.CHAR_HYPHEN) > 0)
                {
                    string[] cultureNames = displayCulture.Split(Constants_Common.CHAR_HYPHEN);
                    if (cultureNames != null)
                    {
                        dispLanguage = cultureNames[0];
                    }
                }

                List<int> sortFileIndex = new List<int>();
                Hashtable fileIndexToEula = new Hashtable();
                Hashtable fileIndexToLanguage = new Hashtable();

                //初期表示
                int visibleIndex = 1;

                // Because visibleIndex starts at 1, index 1 is the first choice when no item
                // matches the current language. checkdefualtIndex later replaces it with the
                // lowest kept index if 1 is not among them.
                foreach (EulaData item in i_eulaList)
                {
                    if (item != null)
                    {
                        string displayCultureString = item.Culture;
                        int fileIndex = item.FileIndex;

                        // Culture must hold exactly one CHAR_EQUALS after its first character,
                        // with the culture part before it and the label part after it. Items that
                        // do not fit this are dropped without notice.
                        if (displayCultureString.IndexOf(Constants_Common.CHAR_EQUALS) > 0)
                        {
                            string[] cultures = displayCultureString.Split(Constants_Common.CHAR_EQUALS);
                            if (cultures != null && cultures.Length == 2)
                            {
                                string csvCulture = cultures[0];
                                string csvlanguage = cultures[1];

                                // The comparison ignores case. If several items match, the last
                                // one in list order wins. A match is recorded even when the item
                                // is dropped below for lacking a label, in which case the fallback
                                // in checkdefualtIndex applies.
                                if (string.Compare(dispLanguage, csvCulture, true) == 0)
                                {
                                    visibleIndex = fileIndex;
                                }

                                // Only the text before the first CHAR_KORONN in the label part
                                // becomes the drop-down caption, and the separator must appear
                                // after the first character.
                                if (csvlanguage.IndexOf(Constants_Common.CHAR_KORONN) > 0)
                                {
                                    string[] languageStrings = csvlanguage.Split(Constants_Common.CHAR_KORONN);

                                    if (languageStrings != null && !string.IsNullOrEmpty(languageStrings[0]))
                                    {
                                        sortFileIndex.Add(fileIndex);
                                        // A repeated FileIndex overwrites the earlier item and
                                        // caption here but is added to sortFileIndex again. The
                                        // drop-down then shows two entries with the same value and
                                        // the later caption.
                                        fileIndexToEula[fileIndex] = item;
                                        fileIndexToLanguage[fileIndex] = languageStrings[0];
                                    }
                                }
                            }
                        }
                    }
                }

                // When no item is kept, the earlier view-state table, drop-down entries and text
                // are left unchanged.
                if (sortFileIndex.Count > 0)
                {
                    // This must be stored before visibleEULAString runs, because that method reads
                    // the items back through AppEulaListTable.
                    AppEulaListTable = fileIndexToEula;

                    // Ascending order sets the drop-down order and makes sortFileIndex[0] the
                    // lowest index used as the fallback.
                    sortFileIndex.Sort();

                    //i_visibleIndexがコンボボックスに存在するか確認
                    visibleIndex = checkdefualtIndex(sortFileIndex, visibleIndex);

                    iniDropDown(sortFileIndex, fileIndexToLanguage, visibleIndex);
                    visibleEULAString(visibleIndex);
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// i_defaultIndexがコンボボックスに存在するか確認
        /// </summary>
        /// <param name="i_sortFileIndex"></param>
        /// <param name="i_defaultIndex"></param>
        /// <returns></returns>
        private int checkdefualtIndex(List<int> i_sortFileIndex, int i_defaultIndex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            int defaultIndex = i_defaultIndex;

            // For kept indexes [2, 5, 7], a default of 1 returns 2 and a default of 5 returns 5;
            // an empty or null list returns the default unchanged.
            if (i_sortFileIndex != null && i_sortFileIndex.Count > 0 && !i_sortFileIndex.Contains(i_defaultIndex))
            {
                defaultIndex = i_sortFileIndex[0];
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            return defaultIndex;
        }

        /// <summary>
        /// 表示するEULAを選択する
        /// </summary>
        /// <param name="i_visibleIndex"></param>
        private void visibleEULAString(int i_visibleIndex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            Hashtable eulaListTable = AppEulaListTable;

            // Keys are boxed ints, so an int argument finds them. An index missing from the table
            // leaves the text box showing its previous text.
            if (eulaListTable.ContainsKey(i_visibleIndex))
            {
                EulaData eulaData = (EulaData)eulaListTable[i_visibleIndex];

                if (eulaData != null)
                {
                    this.asp_txtEulaMessage.Text = eulaData.Eula;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// コンボボックスを初期化する
        /// </summary>
        /// <param name="i_sortFileIndex"></param>
        /// <param name="i_languageTable"></param>
        /// <param name="i_defaultIndex"></param>
        private void iniDropDown(List<int> i_sortFileIndex, Hashtable i_languageTable, int i_defaultIndex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            // Clearing first keeps repeated SetEulaInfo calls from piling up entries.
            this.asp_drpLanguageSelect.Items.Clear();

            if (i_sortFileIndex != null && i_sortFileIndex.Count > 0)
            {
                string itemValue;
                string itemLanguage;

                foreach (int item in i_sortFileIndex)
                {
                    itemValue = item.ToString();
                    // Every index in i_sortFileIndex has a caption, because
                    // chageEulaListToHashtable adds both together.
                    itemLanguage = i_languageTable[item].ToString();
                    this.asp_drpLanguageSelect.Items.Add(new System.Web.UI.WebControls.ListItem(itemLanguage, itemValue));
                }
                // FindByValue returns the first entry with that value, so with duplicate indexes
                // only the first is selected.
                if (this.asp_drpLanguageSelect.Items.FindByValue(i_defaultIndex.ToString()) != null)
                {
                    this.asp_drpLanguageSelect.Items.FindByValue(i_defaultIndex.ToString()).Selected = true;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 言語セレクトのインデックス変更時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void asp_drpLanguageSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            try
            {
                System.Web.UI.WebControls.DropDownList sourceSelect = sender as System.Web.UI.WebControls.DropDownList;

                if (sourceSelect != null)
                {
                    // The selected value is the FileIndex string written by iniDropDown. int.Parse
                    // throws FormatException if it is not an integer, and the catch below turns
                    // that into the error page.
                    string selectedindex = sourceSelect.SelectedValue;
                    visibleEULAString(int.Parse(selectedindex));
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// エラーメッセージ表示ページにリダイレクト
        /// </summary>
        /// <param name="i_message">エラーメッセージ</param>
        /// <param name="i_isWriteSystemLog">システムログへの書込み有無</param>
        /// <param name="i_ex">例外</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            // If the hosting page does not implement IPageChange, the error is only traced and the
            // request goes on after the catch.
            if (this.Page is IPageChange)
            {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }

    }
}
