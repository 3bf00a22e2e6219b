/*
 * Builds the toolbars of the application list control from the item types in ToolbarItemList, in
 * two variants for each of asp_toolBar and asp_toolBarNoLEA. The setting* methods add plain
 * buttons to whatever the toolbar already holds, while the reSetting* methods clear the toolbar
 * first and rebuild it with icons, a CSS class and a client-side delete confirmation script. Each
 * button is labeled through resourceManager and wired to a click handler of this partial class.
 * The NoLEA toolbar never gets the setting data file buttons. checkAnyPages compares the checked
 * rows on the visible grid page with the checked keys kept in session, and its answer picks which
 * confirmation script the delete buttons receive.
 */
using System;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application
{
    public partial class DamApplicationListCtrl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Fills asp_toolBar with one entry per item of ToolbarItemList, in list order, with text
        /// and click handler only. It does not call Clear, so calling it on a toolbar that already
        /// has buttons appends a second set; reSettingToolbar is the variant that clears first.
        /// </summary>
        private void settingToolbar()
        {
            // Paired with the TraceOutString call at the end, so trace output shows entry and exit
            // of this method.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // Visibility is set on every call, so a control built with VisibleToolbar false still
            // gets the toolbar explicitly hidden and no buttons are created.
            asp_toolBar.Visible = VisibleToolbar;

            if (VisibleToolbar)
            {
                // The list order is the left-to-right button order, and a type listed twice
                // produces two buttons.
                foreach (Constants_ApplicationListCtrl.ToolbarItemType toolbarItemType in ToolbarItemList)
                {
                    switch (toolbarItemType)
                    {
                        case Constants_ApplicationListCtrl.ToolbarItemType.SEPARATOR:
                            // Every SEPARATOR entry adds the same shared Separator.Instance object
                            // rather than a new separator.
                            Framework.UI.PluginUiControl.ToolBar.Separator separator = 
                                Framework.UI.PluginUiControl.ToolBar.Separator.Instance;
                            asp_toolBar.AddButton(separator);
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.SELECTALL:
                            // Each button gets a constant id from Constants_Common, a localized
                            // caption looked up by resource key, and the handler that runs on
                            // postback when it is clicked.
                            asp_toolBar.AddButton(
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_SELECTALL,
                                    resourceManager.GetL10nString("ToolBar_SelectAll"),
                                    new EventHandler(selectAllButton_ClickEvent)));
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.CLEARALL:
                            // Clear all is the counterpart of select all and uses its own handler,
                            // clearAllButton_ClickEvent.
                            asp_toolBar.AddButton(
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_CLEARALL,
                                    resourceManager.GetL10nString("ToolBar_ClearAll"),
                                    new EventHandler(clearAllButton_ClickEvent)));
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.ADD:
                            // Built into a local first only to be added on the next statement; no
                            // image or script is set here, unlike the reSettingToolbar version of
                            // the same case.
                            Framework.UI.PluginUiControl.ToolBar.ToolBarButton addButton = 
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_ADD,
                                    resourceManager.GetL10nString("ToolBar_Application_Add"),
                                    new EventHandler(addButton_ClickEvent));

                            asp_toolBar.AddButton(addButton);
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.DELETE:
                            // In this variant the delete button has no confirmation script, so its
                            // handler runs without a client-side prompt set by this code.
                            Framework.UI.PluginUiControl.ToolBar.ToolBarButton deleteButton = 
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_DELETE,
                                    resourceManager.GetL10nString("ToolBar_Application_Delete"),
                                    new EventHandler(deleteButton_ClickEvent));

                            asp_toolBar.AddButton(deleteButton);
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.SETTING_DATAFILE_ADD:
                            // The setting data file buttons exist only on asp_toolBar;
                            // settingNoLEAToolbar has no case for them.
                            Framework.UI.PluginUiControl.ToolBar.ToolBarButton settingDataFileAddButton = 
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_SETTINGDATAFILEADD,
                                    resourceManager.GetL10nString("ToolBar_Application_AddSettingData"),
                                    new EventHandler(settingDataFileAddButton_ClickEvent));

                            asp_toolBar.AddButton(settingDataFileAddButton);
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.SETTING_DATAFILE_DELETE:
                            Framework.UI.PluginUiControl.ToolBar.ToolBarButton settingDataFileDeleteButton = 
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_SETTINGDATAFILEDELETE,
                                    resourceManager.GetL10nString("ToolBar_Application_DeleteSettingData"),
                                    new EventHandler(settingDataFileDeleteButton_ClickEvent));

                            asp_toolBar.AddButton(settingDataFileDeleteButton);
                            break;
                        // Any item type without a case here, including types added later to the
                        // enum, is skipped without adding anything.
                        default:
                            break;
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Same as settingToolbar but for asp_toolBarNoLEA, and only SEPARATOR, SELECTALL,
        /// CLEARALL, ADD and DELETE produce buttons. Both toolbars read the same ToolbarItemList
        /// and VisibleToolbar, so their common items appear in the same order.
        /// </summary>
        private void settingNoLEAToolbar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // asp_toolBarNoLEA shares the VisibleToolbar flag with asp_toolBar; they cannot be
            // shown or hidden separately through this method.
            asp_toolBarNoLEA.Visible = VisibleToolbar;

            if (VisibleToolbar)
            {
                foreach (Constants_ApplicationListCtrl.ToolbarItemType toolbarItemType in ToolbarItemList)
                {
                    switch (toolbarItemType)
                    {
                        case Constants_ApplicationListCtrl.ToolbarItemType.SEPARATOR:
                            // Separators come from the same shared instance used by asp_toolBar.
                            Framework.UI.PluginUiControl.ToolBar.Separator separator =
                                Framework.UI.PluginUiControl.ToolBar.Separator.Instance;
                            asp_toolBarNoLEA.AddButton(separator);
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.SELECTALL:
                            asp_toolBarNoLEA.AddButton(
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_SELECTALL,
                                    resourceManager.GetL10nString("ToolBar_SelectAll"),
                                    new EventHandler(selectAllButton_ClickEvent)));
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.CLEARALL:
                            asp_toolBarNoLEA.AddButton(
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_CLEARALL,
                                    resourceManager.GetL10nString("ToolBar_ClearAll"),
                                    new EventHandler(clearAllButton_ClickEvent)));
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.ADD:
                            Framework.UI.PluginUiControl.ToolBar.ToolBarButton addButton =
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_ADD,
                                    resourceManager.GetL10nString("ToolBar_Application_Add"),
                                    new EventHandler(addButton_ClickEvent));

                            asp_toolBarNoLEA.AddButton(addButton);
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.DELETE:
                            Framework.UI.PluginUiControl.ToolBar.ToolBarButton deleteButton =
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_DELETE,
                                    resourceManager.GetL10nString("ToolBar_Application_Delete"),
                                    new EventHandler(deleteButton_ClickEvent));

                            asp_toolBarNoLEA.AddButton(deleteButton);
                            break;
                        // SETTING_DATAFILE_ADD and SETTING_DATAFILE_DELETE reach this branch, so
                        // this toolbar silently leaves them out even when ToolbarItemList contains
                        // them.
                        default:
                            break;
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Rebuilds asp_toolBar from scratch with the same item types as settingToolbar, and adds
        /// icons, a spacer CSS class on the add-type buttons, and a confirmation script on each
        /// delete-type button. The script depends on checkAnyPages, which reads the grid and
        /// session, so the result reflects the checked state at the time of the call.
        /// </summary>
        private void reSettingToolbar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            // Removes every current button first; without it, each rebuild would append another
            // full set after the old one.
            asp_toolBar.Clear();
            asp_toolBar.Visible = VisibleToolbar;

            if (VisibleToolbar)
            {
                foreach (Constants_ApplicationListCtrl.ToolbarItemType toolbarItemType in ToolbarItemList)
                {
                    switch (toolbarItemType)
                    {
                        case Constants_ApplicationListCtrl.ToolbarItemType.SEPARATOR:
                            Framework.UI.PluginUiControl.ToolBar.Separator separator =
                                Framework.UI.PluginUiControl.ToolBar.Separator.Instance;
                            asp_toolBar.AddButton(separator);
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.SELECTALL:
                            asp_toolBar.AddButton(
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_SELECTALL,
                                    resourceManager.GetL10nString("ToolBar_SelectAll"),
                                    new EventHandler(selectAllButton_ClickEvent)));
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.CLEARALL:
                            asp_toolBar.AddButton(
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_CLEARALL,
                                    resourceManager.GetL10nString("ToolBar_ClearAll"),
                                    new EventHandler(clearAllButton_ClickEvent)));
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.ADD:
                            Framework.UI.PluginUiControl.ToolBar.ToolBarButton addButton = 
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_ADD,
                                    resourceManager.GetL10nString("ToolBar_Application_Add"),
                                    new EventHandler(addButton_ClickEvent));

                            // The transition icon is placed to the right of the caption, and the
                            // spacer_transbtn class gives the button matching spacing. The same
                            // pair is used for the setting data file add button below.
                            addButton.SetImageUrl(
                                DamUIUtility.ImagePath(Page, Constants_Common.IMAGE_TOOLBAR_TRANSITION),
                                Framework.UI.PluginUiControl.ToolBar.ToolBarButton.ImagePosition.RIGHT);
                            addButton.CssClass = Constants_Common.spacer_transbtn;
                            asp_toolBar.AddButton(addButton);
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.DELETE:
                            Framework.UI.PluginUiControl.ToolBar.ToolBarButton deleteButton = 
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_DELETE,
                                    resourceManager.GetL10nString("ToolBar_Application_Delete"),
                                    new EventHandler(deleteButton_ClickEvent));

                            // Delete-type buttons carry the delete icon on the left of the caption
                            // instead.
                            deleteButton.SetImageUrl(
                                DamUIUtility.ImagePath(Page, Constants_Common.IMAGE_TOOLBAR_DELETE),
                                Framework.UI.PluginUiControl.ToolBar.ToolBarButton.ImagePosition.LEFT);

                            // checkAnyPages runs once for each delete-type entry, which reloads
                            // the application list each time in the non-LEA case.
                            if (checkAnyPages())
                            {
                                // When the session selection does not match the checked rows on
                                // this page, the multi-item confirmation text is used and no grid
                                // client id is passed.
                                deleteButton.Script = DamUIUtility.GetDeleteScript_NonScript(resourceManager.GetL10nString("ToolBar_ApplicationDelete_ConfirmText_Multi"));
                            }
                            else
                            {
                                // When the counts match, the single-item confirmation text is used
                                // together with the grid's ClientID, so the generated script is
                                // tied to asp_grvApplicationList on the client.
                                deleteButton.Script = DamUIUtility.GetDeleteScript(resourceManager.GetL10nString("ToolBar_ApplicationDelete_ConfirmText_Single"), asp_grvApplicationList.ClientID);
                            }
                            asp_toolBar.AddButton(deleteButton);
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.SETTING_DATAFILE_ADD:
                            Framework.UI.PluginUiControl.ToolBar.ToolBarButton settingDataFileAddButton = 
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_SETTINGDATAFILEADD,
                                    resourceManager.GetL10nString("ToolBar_Application_AddSettingData"),
                                    new EventHandler(settingDataFileAddButton_ClickEvent));

                            settingDataFileAddButton.SetImageUrl(
                                DamUIUtility.ImagePath(Page, Constants_Common.IMAGE_TOOLBAR_TRANSITION),
                                Framework.UI.PluginUiControl.ToolBar.ToolBarButton.ImagePosition.RIGHT);
                            settingDataFileAddButton.CssClass = Constants_Common.spacer_transbtn;
                            asp_toolBar.AddButton(settingDataFileAddButton);
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.SETTING_DATAFILE_DELETE:
                            Framework.UI.PluginUiControl.ToolBar.ToolBarButton settingDataFileDeleteButton = 
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_SETTINGDATAFILEDELETE,
                                    resourceManager.GetL10nString("ToolBar_Application_DeleteSettingData"),
                                    new EventHandler(settingDataFileDeleteButton_ClickEvent));

                            // Built the same way as the application delete button, but with the
                            // setting data file confirmation texts.
                            settingDataFileDeleteButton.SetImageUrl(
                                DamUIUtility.ImagePath(Page, Constants_Common.IMAGE_TOOLBAR_DELETE),
                                Framework.UI.PluginUiControl.ToolBar.ToolBarButton.ImagePosition.LEFT);

                            // Evaluated again here rather than reusing the earlier result, so both
                            // delete buttons see the same inputs only if nothing changes between
                            // the two calls.
                            if (checkAnyPages())
                            {
                                settingDataFileDeleteButton.Script = DamUIUtility.GetDeleteScript_NonScript(resourceManager.GetL10nString("ToolBar_SettingDataFileDelete_ConfirmText_Multi"));
                            }
                            else
                            {
                                settingDataFileDeleteButton.Script = DamUIUtility.GetDeleteScript(resourceManager.GetL10nString("ToolBar_SettingDataFileDelete_ConfirmText_Single"), asp_grvApplicationList.ClientID);
                            }
                            asp_toolBar.AddButton(settingDataFileDeleteButton);
                            break;
                        default:
                            break;
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Rebuilds asp_toolBarNoLEA the same way reSettingToolbar rebuilds asp_toolBar, including
        /// icons and the delete confirmation choice, but without the setting data file buttons.
        /// </summary>
        private void reSettingNoLEAToolbar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            // Clearing before rebuilding keeps this toolbar from collecting duplicate buttons
            // across rebuilds.
            asp_toolBarNoLEA.Clear();
            asp_toolBarNoLEA.Visible = VisibleToolbar;

            if (VisibleToolbar)
            {
                foreach (Constants_ApplicationListCtrl.ToolbarItemType toolbarItemType in ToolbarItemList)
                {
                    switch (toolbarItemType)
                    {
                        case Constants_ApplicationListCtrl.ToolbarItemType.SEPARATOR:
                            Framework.UI.PluginUiControl.ToolBar.Separator separator =
                                Framework.UI.PluginUiControl.ToolBar.Separator.Instance;
                            asp_toolBarNoLEA.AddButton(separator);
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.SELECTALL:
                            asp_toolBarNoLEA.AddButton(
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_SELECTALL,
                                    resourceManager.GetL10nString("ToolBar_SelectAll"),
                                    new EventHandler(selectAllButton_ClickEvent)));
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.CLEARALL:
                            asp_toolBarNoLEA.AddButton(
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_CLEARALL,
                                    resourceManager.GetL10nString("ToolBar_ClearAll"),
                                    new EventHandler(clearAllButton_ClickEvent)));
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.ADD:
                            Framework.UI.PluginUiControl.ToolBar.ToolBarButton addButton =
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_ADD,
                                    resourceManager.GetL10nString("ToolBar_Application_Add"),
                                    new EventHandler(addButton_ClickEvent));

                            addButton.SetImageUrl(
                                DamUIUtility.ImagePath(Page, Constants_Common.IMAGE_TOOLBAR_TRANSITION),
                                Framework.UI.PluginUiControl.ToolBar.ToolBarButton.ImagePosition.RIGHT);
                            addButton.CssClass = Constants_Common.spacer_transbtn;
                            asp_toolBarNoLEA.AddButton(addButton);
                            break;
                        case Constants_ApplicationListCtrl.ToolbarItemType.DELETE:
                            Framework.UI.PluginUiControl.ToolBar.ToolBarButton deleteButton =
                                new Framework.UI.PluginUiControl.ToolBar.ToolBarButton(
                                    Constants_Common.TOOLBAR_DELETE,
                                    resourceManager.GetL10nString("ToolBar_Application_Delete"),
                                    new EventHandler(deleteButton_ClickEvent));

                            deleteButton.SetImageUrl(
                                DamUIUtility.ImagePath(Page, Constants_Common.IMAGE_TOOLBAR_DELETE),
                                Framework.UI.PluginUiControl.ToolBar.ToolBarButton.ImagePosition.LEFT);

                            // Uses the same checkAnyPages test and the same application delete
                            // texts as the main toolbar, so both toolbars prompt alike for the
                            // same selection.
                            if (checkAnyPages())
                            {
                                deleteButton.Script = DamUIUtility.GetDeleteScript_NonScript(resourceManager.GetL10nString("ToolBar_ApplicationDelete_ConfirmText_Multi"));
                            }
                            else
                            {
                                deleteButton.Script = DamUIUtility.GetDeleteScript(resourceManager.GetL10nString("ToolBar_ApplicationDelete_ConfirmText_Single"), asp_grvApplicationList.ClientID);
                            }
                            asp_toolBarNoLEA.AddButton(deleteButton);
                            break;
                        // As in settingNoLEAToolbar, the setting data file item types end up here
                        // and are not added.
                        default:
                            break;
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Returns true when the number of checked rows on the grid's current page differs from the
        /// number of selected entries counted from session. Example: 2 rows checked on screen and 5
        /// matching entries in session gives 5 != 2, so true; 3 checked and 3 counted gives false.
        /// </summary>
        private bool checkAnyPages()
        {
            bool isAnyPages = false;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // Counts only rows the grid currently holds, which are the rows of the page being
            // shown.
            int rowCount = 0;
            foreach (GridViewRow dr in asp_grvApplicationList.Rows)
            {
                // Every non-null row must contain a CheckBox with the id asp_chbButton; the cast
                // and the Checked read assume it is there.
                if (dr != null)
                {
                    bool isCheck = ((CheckBox)dr.FindControl(Constants_ApplicationListCtrl.asp_chbButton)).Checked;
                    if (isCheck)
                    {
                        rowCount += 1;
                    }
                }
            }

            // The checked list is stored per control instance under m_sessionkey plus the check
            // list suffix; a missing value, or one that is not a List<string>, comes back as null
            // here.
            List<string> currentList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, Page) as List<string>;

            // Stays 0 when the session list is null, so in that case the result is true exactly
            // when at least one row is checked.
            int cnt = 0;
            // For non-LEA types, only session entries that still match an application in the
            // filtered list are counted.
            if ((null != currentList) && (!SelectApplicationType.Equals(AppType.LEA)))
            {
                ApplicationLogic uiLogic = new ApplicationLogic();
                // Fetches the full application list for the current filter, not only the visible
                // page, so entries checked on other pages can still be matched.
                List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> appList = uiLogic.GetApplicationList(getAppListFilter());
                DamUIUtility damuiUtility = new DamUIUtility();
                // keyList holds the ids of the fetched applications and is what session entries
                // are matched against.
                List<string> keyList = damuiUtility.CreateKeyList(appList);
                string type = string.Empty;
                string id = string.Empty;
                string archive = string.Empty;

                // Each session entry is a composite string split into type, id and archive.
                foreach (string check in currentList)
                {
                    // Reset before each split because the values are passed by ref, so anything
                    // GetTypeAndIdAndArchive leaves unassigned would otherwise keep the previous
                    // entry's value.
                    type = string.Empty;
                    id = string.Empty;
                    archive = string.Empty;

                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility.DamUIUtility.GetTypeAndIdAndArchive(check, ref type, ref id, ref archive);
                    // Only Normal-type entries whose id is in the current list count; an entry of
                    // another type, or an id no longer returned by the filter, is ignored.
                    if (type.Equals(Constants_Common.AppType.Normal.ToString()) && keyList.Contains(id))
                    {
                        cnt += 1;
                    }
                }
            }
            else if ((null != currentList) && (SelectApplicationType.Equals(AppType.LEA)))
            {
                // For LEA no matching against the application list is done: every session entry
                // counts, whatever its type.
                cnt = currentList.Count;
            }
            // Any difference counts, in either direction; fewer counted entries than checked rows
            // also yields true.
            if (!cnt.Equals(rowCount))
            {
                isAnyPages = true;
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            return isAnyPages;
        }
    }
}
