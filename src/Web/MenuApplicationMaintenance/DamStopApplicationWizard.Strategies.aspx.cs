/*
 * Maps each page of the stop-application wizard to a strategy object that passes the page's
 * operation-bar setup, load and pre-render work to matching methods on DamStopApplicationWizard.
 * Callers use one of the nine shared instances held in StopAppStrategies through
 * IStopAppWizardStrategy, passing the wizard and an active flag. The strategy adds nothing to each
 * call except trace logging around it. Every forwarding method writes an entry trace, logs any
 * exception at error level and rethrows it, and writes an exit trace in a finally block. The
 * constant properties give each page its view index, step number, title and guidance identifiers,
 * and help identifier.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationMaintenance {
    /// <summary>
    /// Callers reach the wizard pages through the static fields below. None of the nested strategy
    /// classes declares a field, so a single instance of each can serve every wizard request. All
    /// per-request data lives on the DamStopApplicationWizard passed into each call, never on the
    /// strategy.
    /// </summary>
    internal class StopAppStrategies {
        #region //●Strategies
        /// <summary>
        /// Each static readonly field is created once, when the type is first used, and shared from
        /// then on. The declaration order here does not follow the view indexes. DeviceSelectPage
        /// is 0, PageDeviceAuthPage 1, AppSelectPage 2, TaskSettingPage 3, TaskConfirmPage 4,
        /// PageFive 5, PageFilterList 6, and both filter detail pages 7. No field depends on
        /// another, so their order of initialisation has no effect.
        /// </summary>
        internal static readonly AppSelectPageStrategy AppSelectPage = new AppSelectPageStrategy();
        internal static readonly DeviceSelectPageStrategy DeviceSelectPage = new DeviceSelectPageStrategy();
        internal static readonly TaskSettingPageStrategy TaskSettingPage = new TaskSettingPageStrategy();
        internal static readonly TaskConfirmPageStrategy TaskConfirmPage = new TaskConfirmPageStrategy();
        /// <summary>
        /// PageFive sits outside the numbered steps (Step 0). Its guidance is empty and its help
        /// identifier is null.
        /// </summary>
        internal static readonly PageFiveStrategy PageFive = new PageFiveStrategy();
        internal static readonly PageFilterListStrategy PageFilterList = new PageFilterListStrategy();
        internal static readonly PageAddFilterStrategy PageAddFilter = new PageAddFilterStrategy();
        /// <summary>
        /// PageEditFilter returns the same view index, 7, as PageAddFilter. ViewIndex alone cannot
        /// tell these two apart, so code that must separate them has to compare the instances or
        /// another property.
        /// </summary>
        internal static readonly PageEditFilterStrategy PageEditFilter = new PageEditFilterStrategy();
        internal static readonly PageDeviceAuthStrategy PageDeviceAuthPage = new PageDeviceAuthStrategy();
        #endregion
        #region //●DeviceSelectPageStrategy
        /// <summary>
        /// First numbered step (Step 1, view index 0). Each member either forwards to a
        /// DeviceSelectPage method on the wizard or returns a constant, so changing this page's
        /// behaviour means changing the wizard, not this class.
        /// </summary>
        internal class DeviceSelectPageStrategy : IStopAppWizardStrategy {
            /// <summary>
            /// The entry trace is written before the try block, so it is logged even when the
            /// wizard call throws. The exit trace sits in finally, so every entry line is paired
            /// with an exit line whether the call returns normally or fails.
            /// </summary>
            public void InitializeOperationBar(DamStopApplicationWizard i_wizard) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    i_wizard.DeviceSelectPageInitializeOperationBar();
                } catch( Exception ex ) {
                    // The failure is logged at error level and then rethrown with a bare throw,
                    // which keeps the original stack trace. The strategy never swallows or wraps
                    // an exception, so the caller sees exactly what the wizard method raised.
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            /// <summary>
            /// i_active is passed through unchanged. The strategy never reads it, so its meaning is
            /// decided entirely by DeviceSelectPageOnLoad.
            /// </summary>
            public void OnLoad(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    i_wizard.DeviceSelectPageOnLoad(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            /// <summary>
            /// ViewIndex and Step are separate numbers: here the view index is 0 and the step is 1.
            /// For each of the five numbered pages the step is the view index plus one, for example
            /// TaskConfirm with index 4 and step 5. Pages outside that sequence return Step 0.
            /// </summary>
            public int ViewIndex { get { return 0; } }
            public int Step { get { return 1; } }
            /// <summary>
            /// Title and Guidance return fixed identifier strings, not text built from page data,
            /// and every call returns the same value.
            /// </summary>
            public string Title { get { return "DeviceSelect_asp_lblTitle"; } }
            public string Guidance { get { return "DeviceSelect_StopAppGuidance"; } }
            /// <summary>
            /// Each of the five numbered pages returns this same stop-application help identifier.
            /// PageFive and the three filter pages return something else.
            /// </summary>
            public string HelpId { get { return Constants_Common.HELPID_STOP_APPLICATION; } }
            /// <summary>
            /// Pre-render forwarding uses the same pattern as the other two methods: trace in, call
            /// the wizard, log and rethrow on failure, trace out.
            /// </summary>
            public void OnPreRender(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    i_wizard.DeviceSelectPageOnPreRender(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
        } 
        #endregion
        #region //●PageDeviceAuthStrategy
        /// <summary>
        /// Second numbered step (Step 2, view index 1), between device selection at index 0 and
        /// application selection at index 2.
        /// </summary>
        internal class PageDeviceAuthStrategy : IStopAppWizardStrategy {
            public void InitializeOperationBar(DamStopApplicationWizard i_wizard) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // Operation-bar setup for this page is done entirely by
                    // PageDeviceAuthInitializeOperationBar; the strategy only adds the trace lines
                    // around it.
                    i_wizard.PageDeviceAuthInitializeOperationBar();
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            public void OnLoad(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // An exception from PageDeviceAuthOnLoad is logged here and still reaches the
                    // caller, because the catch block always rethrows.
                    i_wizard.PageDeviceAuthOnLoad(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            /// <summary>
            /// View index 1 and step 2, keeping the rule that a numbered page's step is its index
            /// plus one.
            /// </summary>
            public int ViewIndex { get { return 1; } }
            public int Step { get { return 2; } }
            public string Title { get { return "DeviceAuth_asp_lblTitle"; } }
            public string Guidance { get { return "ApplicationStopTask_DeviceAuth_asp_lblGuidance"; } }
            /// <summary>
            /// Same help identifier as the other numbered pages.
            /// </summary>
            public string HelpId { get { return Constants_Common.HELPID_STOP_APPLICATION; } }
            public void OnPreRender(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // The active flag reaches PageDeviceAuthOnPreRender unchanged, as in OnLoad.
                    i_wizard.PageDeviceAuthOnPreRender(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
        }
        #endregion
        #region //●AppSelectPageStrategy
        /// <summary>
        /// Third numbered step (Step 3, view index 2). Its field and class come first in the text,
        /// but only the values returned below place the page in the sequence.
        /// </summary>
        internal class AppSelectPageStrategy : IStopAppWizardStrategy {
            public void InitializeOperationBar(DamStopApplicationWizard i_wizard) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // Forwards to AppSelectPageInitializeOperationBar inside the same logging
                    // wrapper as every other strategy method.
                    i_wizard.AppSelectPageInitializeOperationBar();
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            public void OnLoad(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // Application-selection load work happens only inside AppSelectPageOnLoad; a
                    // failure there is logged and rethrown unchanged.
                    i_wizard.AppSelectPageOnLoad(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            /// <summary>
            /// View index 2 and step 3, so application selection comes after device authentication
            /// (index 1) and before task setting (index 3).
            /// </summary>
            public int ViewIndex { get { return 2; } }
            public int Step { get { return 3; } }
            public string Title { get { return "ApplicationSelect_asp_lblTitle"; } }
            /// <summary>
            /// Fixed guidance identifier for application selection in the stop task.
            /// </summary>
            public string Guidance { get { return "ApplicationSelect_StopAppGuidance"; } }
            public string HelpId { get { return Constants_Common.HELPID_STOP_APPLICATION; } }
            public void OnPreRender(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // Pre-render for application selection, again passing the active flag through
                    // unread.
                    i_wizard.AppSelectPageOnPreRender(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
        } 
        #endregion
        #region //●TaskSettingPageStrategy
        /// <summary>
        /// Fourth numbered step (Step 4, view index 3). Like the others, it keeps no state and only
        /// forwards to TaskSettingPage methods on the wizard.
        /// </summary>
        internal class TaskSettingPageStrategy : IStopAppWizardStrategy {
            public void InitializeOperationBar(DamStopApplicationWizard i_wizard) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // The exit trace in finally runs even if operation-bar setup throws.
                    i_wizard.TaskSettingPageInitializeOperationBar();
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            public void OnLoad(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // TaskSettingPageOnLoad receives the flag exactly as the caller supplied it.
                    i_wizard.TaskSettingPageOnLoad(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            /// <summary>
            /// View index 3 and step 4.
            /// </summary>
            public int ViewIndex { get { return 3; } }
            public int Step { get { return 4; } }
            public string Title { get { return "TaskSetting_asp_lblTitle"; } }
            public string Guidance { get { return "TaskSetting_asp_lblGuidance"; } }
            /// <summary>
            /// The task-setting page shares the stop-application help identifier with the other
            /// numbered steps.
            /// </summary>
            public string HelpId { get { return Constants_Common.HELPID_STOP_APPLICATION; } }
            public void OnPreRender(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // Any exception from TaskSettingPageOnPreRender is logged at error level and
                    // rethrown with its stack trace kept.
                    i_wizard.TaskSettingPageOnPreRender(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
        }
        #endregion
        #region //●TaskConfirmPageStrategy
        /// <summary>
        /// Last numbered step (Step 5, view index 4). The strategies after it in the index order
        /// all return Step 0.
        /// </summary>
        internal class TaskConfirmPageStrategy : IStopAppWizardStrategy {
            public void InitializeOperationBar(DamStopApplicationWizard i_wizard) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // Forwards to TaskConfirmPageInitializeOperationBar, wrapped in the shared
                    // trace pattern.
                    i_wizard.TaskConfirmPageInitializeOperationBar();
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            public void OnLoad(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // Confirmation-page load logic lives in TaskConfirmPageOnLoad; the strategy
                    // adds only logging.
                    i_wizard.TaskConfirmPageOnLoad(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            /// <summary>
            /// View index 4 and step 5, the highest step number any strategy here returns.
            /// </summary>
            public int ViewIndex { get { return 4; } }
            public int Step { get { return 5; } }
            public string Title { get { return "TaskConfirm_asp_lblTitle"; } }
            public string Guidance { get { return "TaskConfirm_asp_lblGuidance"; } }
            public string HelpId { get { return Constants_Common.HELPID_STOP_APPLICATION; } }
            public void OnPreRender(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // Pre-render for the confirmation page, with the same log-and-rethrow
                    // handling.
                    i_wizard.TaskConfirmPageOnPreRender(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
        }
        #endregion
        #region //●PageFiveStrategy
        /// <summary>
        /// Page at view index 5, after the five numbered steps, with Step 0, no guidance text and
        /// no help identifier.
        /// </summary>
        internal class PageFiveStrategy : IStopAppWizardStrategy {
            public void InitializeOperationBar(DamStopApplicationWizard i_wizard) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // Forwards to PageFiveInitializeOperationBar inside the usual trace wrapper.
                    i_wizard.PageFiveInitializeOperationBar();
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            public void OnLoad(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // PageFiveOnLoad gets the active flag unchanged; failures are logged and
                    // rethrown.
                    i_wizard.PageFiveOnLoad(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            public int ViewIndex { get { return 5; } }
            /// <summary>
            /// Step 0 marks a page with no step number; PageFilterList, PageAddFilter and
            /// PageEditFilter return the same value.
            /// </summary>
            public int Step { get { return 0; } }
            public string Title { get { return "RegistTask_asp_lblTitle"; } }
            /// <summary>
            /// Guidance is the empty string, not null, while HelpId just below is null. A caller
            /// that reads HelpId from this strategy has to handle a null value; one that reads
            /// Guidance gets a non-null string.
            /// </summary>
            public string Guidance { get { return string.Empty; } }
            public string HelpId { get { return null; } }
            public void OnPreRender(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // Pre-render forwarding to PageFiveOnPreRender, with the same logging pattern.
                    i_wizard.PageFiveOnPreRender(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
        }
        #endregion
        #region //●PageFilterListStrategy
        /// <summary>
        /// Filter list page at view index 6, outside the numbered steps, with a help identifier
        /// different from the numbered pages.
        /// </summary>
        internal class PageFilterListStrategy : IStopAppWizardStrategy {
            public void InitializeOperationBar(DamStopApplicationWizard i_wizard) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // Forwards to PageFilterListInitializeOperationBar; the strategy adds only
                    // trace lines.
                    i_wizard.PageFilterListInitializeOperationBar();
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            public void OnLoad(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // Filter-list load work is done by PageFilterListOnLoad; exceptions pass
                    // through after being logged.
                    i_wizard.PageFilterListOnLoad(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            /// <summary>
            /// View index 6 with Step 0, so this page carries no step number even though it has a
            /// guidance identifier.
            /// </summary>
            public int ViewIndex { get { return 6; } }
            public int Step { get { return 0; } }
            public string Title { get { return "FilterList_Title"; } }
            public string Guidance { get { return "FilterList_Guidance"; } }
            /// <summary>
            /// The filter list uses its own help identifier, distinct from both the
            /// stop-application one and the add and edit filter one.
            /// </summary>
            public string HelpId { get { return Constants_Common.HELPID_SET_MYFILTER; } }
            public void OnPreRender(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // Pre-render for the filter list, forwarding the active flag unchanged.
                    i_wizard.PageFilterListOnPreRender(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
        }
        #endregion
        #region //●PageAddFilterStrategy
        /// <summary>
        /// Page for adding a filter at view index 7, shared with PageEditFilterStrategy. The two
        /// differ in title, guidance and the wizard methods they call.
        /// </summary>
        internal class PageAddFilterStrategy : IStopAppWizardStrategy {
            public void InitializeOperationBar(DamStopApplicationWizard i_wizard) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // Forwards to PageAddFilterInitializeOperationBar with the standard trace and
                    // rethrow handling.
                    i_wizard.PageAddFilterInitializeOperationBar();
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            public void OnLoad(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // PageAddFilterOnLoad receives the active flag unchanged.
                    i_wizard.PageAddFilterOnLoad(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            /// <summary>
            /// View index 7, the same value PageEditFilterStrategy returns, so both pages resolve
            /// to the same index.
            /// </summary>
            public int ViewIndex { get { return 7; } }
            public int Step { get { return 0; } }
            public string Title { get { return "FilterDetail_Title"; } }
            public string Guidance { get { return "FilterDetail_Guidance"; } }
            /// <summary>
            /// Same help identifier as the edit-filter page.
            /// </summary>
            public string HelpId { get { return Constants_Common.HELPID_ADD_EDIT_MYFILTER; } }
            public void OnPreRender(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // Pre-render for adding a filter; a failure is logged and rethrown unchanged.
                    i_wizard.PageAddFilterOnPreRender(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
        }
        #endregion
        #region //●PageEditFilterStrategy
        /// <summary>
        /// Page for editing a filter. It has the same view index (7), step (0) and help identifier
        /// as PageAddFilterStrategy. Only its title and guidance identifiers and the PageEditFilter
        /// wizard methods it calls separate it from adding.
        /// </summary>
        internal class PageEditFilterStrategy : IStopAppWizardStrategy {
            public void InitializeOperationBar(DamStopApplicationWizard i_wizard) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // Forwards to PageEditFilterInitializeOperationBar inside the usual logging
                    // wrapper.
                    i_wizard.PageEditFilterInitializeOperationBar();
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            public void OnLoad(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // PageEditFilterOnLoad gets the flag unchanged; the catch block logs any
                    // failure and rethrows it.
                    i_wizard.PageEditFilterOnLoad(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
            /// <summary>
            /// View index 7 again. ViewIndex alone cannot tell this page from the add-filter page.
            /// </summary>
            public int ViewIndex { get { return 7; } }
            public int Step { get { return 0; } }
            public string Title { get { return "FilterEdit_Title"; } }
            public string Guidance { get { return "FilterEdit_Guidance"; } }
            public string HelpId { get { return Constants_Common.HELPID_ADD_EDIT_MYFILTER; } }
            public void OnPreRender(DamStopApplicationWizard i_wizard, bool i_active) {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceInString() );
                try {
                    // Pre-render for editing a filter. The exit trace is written in finally
                    // whether this call returns or throws.
                    i_wizard.PageEditFilterOnPreRender(i_active);
                } catch( Exception ex ) {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
                    throw;
                } finally {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.SIGN, SrvcTrace.TraceOutString() );
                }
            }
        }
        #endregion
    }
}
