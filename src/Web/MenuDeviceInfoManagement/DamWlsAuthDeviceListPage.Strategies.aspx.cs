/*
 * Supplies per-view behaviour for the device list page as two interchangeable strategy objects,
 * one for view index 0 and one for view index 1. Each strategy forwards the three lifecycle calls
 * (operation bar setup, load, pre-render) to the page method for its own view. It passes the page
 * and the active flag through unchanged. Every forwarded call is wrapped in a low-level entry and
 * exit trace. Any exception is traced at the high level and rethrown, so the caller still sees it.
 * The strategies hold no fields, so one shared static instance of each can serve every page
 * object.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDeviceInfoManagement {
    /// <summary>
    /// Contract that lets the page treat its views alike. The lifecycle methods take the page as an
    /// argument because the strategies keep no reference to it, and the properties describe the
    /// view.
    /// </summary>
    internal interface IWlsAuthDeviceListStrategy {
        void InitializeOperationBar(DamWlsAuthDeviceListPage i_wizard);
        /// <summary>
        /// The strategies only pass i_active along; what it means is left to the page method that
        /// receives it.
        /// </summary>
        void OnLoad(DamWlsAuthDeviceListPage i_wizard, bool i_active);
        void OnPreRender(DamWlsAuthDeviceListPage i_wizard, bool i_active);

        /// <summary>
        /// ViewIndex is 0 for the list strategy and 1 for the data set strategy, while both
        /// strategies report Step 0.
        /// </summary>
        int ViewIndex { get; }
        string Title { get; }
        string Guidance { get; }
        int Step { get; }
        string HelpId { get; }
    }
    internal class WLSAuthSetStrategies {

        #region Page WlsAuthDeviceList
        internal class PageWlsAuthDeviceListStrategy : IWlsAuthDeviceListStrategy {
            public void InitializeOperationBar(DamWlsAuthDeviceListPage i_wizard) {
                // The entry trace comes before the try, so it is written even when the page call
                // throws; the finally writes the matching exit trace on both the normal and the
                // failing path.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL0_LOW, SrvcTrace.TraceInString());
                try {
                    i_wizard.PageWlsAuthDeviceListInitializeOperationBar();
                } catch (Exception e) {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL1_HIGH, SrvcTrace.ErrorString(e));
                    // The bare throw rethrows the same exception after it is logged, keeping its
                    // stack trace; catching without it would hide the failure from the page.
                    throw;
                } finally {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL0_LOW, SrvcTrace.TraceOutString());
                }
            }
            public void OnLoad(DamWlsAuthDeviceListPage i_wizard, bool i_active) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL0_LOW, SrvcTrace.TraceInString());
                try {
                    i_wizard.PageWlsAuthDeviceListOnLoad(i_active);
                } catch (Exception e) {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL1_HIGH, SrvcTrace.ErrorString(e));
                    throw;
                } finally {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL0_LOW, SrvcTrace.TraceOutString());
                }
            }
            public int ViewIndex {
                get { return 0; }
            }
            
            public int Step {
                get { return 0; }
            }
            public string Title {
                // Title and Guidance return fixed strings; nothing in this class looks them up or
                // formats them.
                get { return "WLSAuthDeviceList_Title"; }
            }
            public string Guidance {
                get { return "WLSAuthDeviceList_Guidance"; }
            }
            public string HelpId {
                get { return Constants_Common.HELPID_WLSAUTH_DEVICELIST; }
            }

            /// <summary>
            /// Follows the same trace, log and rethrow pattern as OnLoad, but forwards to the
            /// page's pre-render handler for the list view.
            /// </summary>
            public void OnPreRender(DamWlsAuthDeviceListPage i_wizard, bool i_active) {
                
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL0_LOW, SrvcTrace.TraceInString());
                try {
                    i_wizard.PageWlsAuthDeviceListOnPreRender(i_active);
                } catch (Exception e) {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL1_HIGH, SrvcTrace.ErrorString(e));
                    throw;
                } finally {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL0_LOW, SrvcTrace.TraceOutString());
                }
            }
        }
        /// <summary>
        /// Single shared instance used by every caller; it carries no per-request data because the
        /// class declares no fields.
        /// </summary>
        internal static readonly PageWlsAuthDeviceListStrategy PageWlsAuthDeviceList = new PageWlsAuthDeviceListStrategy();
        #endregion
        #region Page WlsAuthDataSet
        /// <summary>
        /// Mirrors the list strategy, but every lifecycle call goes to the page's data set methods
        /// and ViewIndex is 1, so the two strategies map to different views.
        /// </summary>
        internal class PageWlsAuthDataSetStrategy : IWlsAuthDeviceListStrategy {

            public void InitializeOperationBar(DamWlsAuthDeviceListPage i_wizard) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL0_LOW, SrvcTrace.TraceInString());
                try {
                    i_wizard.PageWlsAuthDataSetInitializeOperationBar();
                } catch (Exception e) {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL1_HIGH, SrvcTrace.ErrorString(e));
                    throw;
                } finally {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL0_LOW, SrvcTrace.TraceOutString());
                }
            }
            public void OnLoad(DamWlsAuthDeviceListPage i_wizard, bool i_active) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL0_LOW, SrvcTrace.TraceInString());
                try {
                    i_wizard.PageWlsAuthDataSetOnLoad(i_active);
                } catch (Exception e) {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL1_HIGH, SrvcTrace.ErrorString(e));
                    throw;
                } finally {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL0_LOW, SrvcTrace.TraceOutString());
                }
            }

            public int ViewIndex {
                get { return 1; }
            }
            public int Step {
                get { return 0; }
            }
            public string Title {
                get { return "WLSAuthDataSet_Title"; }
            }
            public string Guidance {
                get { return "WLSAuthDataSet_Guidance"; }
            }
            public string HelpId {
                get { return Constants_Common.HELPID_WLSAUTH_DATASET; }
            }

            public void OnPreRender(DamWlsAuthDeviceListPage i_wizard, bool i_active) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL0_LOW, SrvcTrace.TraceInString());
                try {
                    i_wizard.PageWlsAuthDataSetOnPreRender(i_active);
                } catch (Exception e) {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL1_HIGH, SrvcTrace.ErrorString(e));
                    throw;
                } finally {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACELEVEL0_LOW, SrvcTrace.TraceOutString());
                }
            }
        }
        /// <summary>
        /// Shared instance of the data set strategy, reused for the same reason as the list
        /// instance above.
        /// </summary>
        internal static readonly PageWlsAuthDataSetStrategy PageWlsAuthDataSet = new PageWlsAuthDataSetStrategy();
        #endregion
    }
}
