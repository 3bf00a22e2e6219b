using System;
using Selnevel.ManagementConsole.Framework.Access.Model;
using Selnevel.ManagementConsole.Framework.UI;
using Selnevel.ManagementConsole.Plugin.Common;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDeviceInfoManagement 
{
    /// <summary>
    /// Strategies class. It's MyWizard Class Strategy Pattern
    /// </summary>
    internal class Strategies
    {
        /// <summary>
        /// Static initialize for Wizard Page1 - DeviceList instance.
        /// </summary>
        internal static readonly PageDeviceListStrategy PageDeviceList = new PageDeviceListStrategy();
        
        /// <summary>
        /// Static initialize for Wizard Page2 - UpdateResult instance.
        /// </summary>
        internal static readonly PageUpdateResultStrategy PageUpdateResult = new PageUpdateResultStrategy();

        /// <summary>
        /// PageDeviceList class.
        /// Each class override IMyWizardStrategy's all method and property.
        /// See comments in IMyWizardStrategy
        /// </summary>
        internal class PageDeviceListStrategy : IMyWizardStrategy
        {
            #region IMyWizardStrategy メンバ

            public void InitializeOperationBar(DamDeviceListPage i_wizard)
            {
                // Entry trace. It sits outside the try, so an exception here has no error trace
                // and no exit trace.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method,
                             SrvcTrace.TraceInString());

                // Errors are traced and then rethrown with throw, not throw e, so the original
                // stack trace reaches the page unchanged.
                try
                {
                    // Call Wizard's method.
                    i_wizard.PageDeviceListInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    // Rethrowing leaves error handling to the page. This strategy only records the
                    // failure and never swallows it.
                    throw;
                }
                finally
                {
                    // Runs on both success and failure, so every traced entry gets a matching exit
                    // line.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method,
                                    SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// i_active is passed through unchanged. The page decides from it whether this step is
            /// the one currently shown.
            /// </summary>
            public void OnLoad(DamDeviceListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method,
                             SrvcTrace.TraceInString());

                try
                {
                    // Call Wizard's method
                    i_wizard.PageDeviceListOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method,
                                    SrvcTrace.TraceOutString());
                }
            }
            
            /// <summary>
            /// Each Strategy's ViewIndex value.
            /// </summary>
            public int ViewIndex
            {
                // Device list is the first view in the multiview. The index must match the order
                // of the views declared on the page.
                get { return 0; }
            }

            /// <summary>
            ///  Each Strategy's Step value.
            /// </summary>
            public int Step 
            {
                // Guidance display step for the header. It is kept apart from ViewIndex, so two
                // views can report the same step.
                get { return 0; }
            }

            /// <summary>
            /// Page title resource Id for page header.
            /// </summary>
            public string Title
            {
                // Resource key, not display text. The page resolves it for the header, so it must
                // match an entry in the page's resource file.
                get { return "DeviceList_asp_lblTitle"; }
            }

            /// <summary>
            /// Page guidance resource Id for page header.
            /// </summary>
            public string Guidance
            {
                // Resource key for the header guidance. Renaming it without renaming the resource
                // entry leaves the header guidance unresolved.
                get { return "DeviceList_Guidance"; }
            }

            /// <summary>
            /// Help ID for ThroughHelpDialog.
            /// </summary>
            public string HelpId
            {
                // Help topic shown through ThroughHelpDialog for the device list step. This is the
                // only strategy here that supplies one.
                get { return DamUiLibrary.Constants.Constants_Common.HELPID_CORRESPONDENCE_DEVICE_LIST; }
            }

            /// <summary>
            /// Forwards the pre-render event for the device list step. It follows the same trace
            /// and rethrow pattern as OnLoad.
            /// </summary>
            public void OnPreRender(DamDeviceListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method,
                             SrvcTrace.TraceInString());

                try
                {
                    // Call Wizard's method
                    i_wizard.PageDeviceListOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method,
                                    SrvcTrace.TraceOutString());
                }
            }

            #endregion
        }

        /// <summary>
        /// PageUpdateResult class.
        /// Each class override IMyWizardStrategy's all method and property.
        /// See comments to IMyWizardStrategy
        /// </summary>
        internal class PageUpdateResultStrategy : IMyWizardStrategy
        {
            #region IMyWizardStrategy メンバ

            /// <summary>
            /// Sets up the toolbar for the result step. It calls the result specific page method,
            /// not the device list one.
            /// </summary>
            public void InitializeOperationBar(DamDeviceListPage i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method,
                             SrvcTrace.TraceInString());

                try
                {
                    // Call Wizard's method.
                    i_wizard.PageUpdateResultInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method,
                                    SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// Forwards load to the result step. It keeps the trace and rethrow order so failures
            /// are logged before they propagate.
            /// </summary>
            public void OnLoad(DamDeviceListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method,
                             SrvcTrace.TraceInString());

                try
                {
                    // Call Wizard's method
                    i_wizard.PageUpdateResultOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method,
                                    SrvcTrace.TraceOutString());
                }
            }
            
            /// <summary>
            /// Each Strategy's ViewIndex value.
            /// </summary>
            public int ViewIndex
            {
                // Position of the result view in the wizard multiview. It must differ from the
                // device list view at index 0, or both strategies would show the same view.
                get { return 1; }
            }

            /// <summary>
            /// Each Strategy's Step value.
            /// </summary>
            public int Step
            {
                // Shares guidance step 0 with the device list strategy, so both pages report the
                // same step in the header.
                get { return 0; }
            }

            /// <summary>
            /// Page title resource Id for page header.
            /// </summary>
            public string Title
            {
                // Resource key for the update result header. It is separate from the device list
                // title so each view can be labelled on its own.
                get { return "DeviceList_asp_lblUpdateResultTitle"; }
            }

            /// <summary>
            /// Page guidance resource Id for page header.
            /// </summary>
            public string Guidance
            {
                // No guidance resource for the result step. The empty string is the agreed
                // "nothing to show" value, and it differs from the null used by HelpId.
                get { return string.Empty; }
            }

            /// <summary>
            /// Help ID for ThroughHelpDialog.
            /// </summary>
            public string HelpId
            {
                // This step has no help topic and returns null rather than an empty string. Code
                // reading HelpId must handle null as "no help" for this step.
                get { return null; }
            }

            /// <summary>
            /// Forwards pre-render for the result step, passing i_active unchanged to the page.
            /// </summary>
            public void OnPreRender(DamDeviceListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method,
                             SrvcTrace.TraceInString());

                try
                {
                    // Call Wizard's method
                    i_wizard.PageUpdateResultOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method,
                                    SrvcTrace.TraceOutString());
                }
            }

            #endregion
        }
    }

    /// <summary>
    /// Interface of Strategy class. Call each method or property from Wizard's class, has to declare and implement
    /// those method and properties.
    /// </summary>
    internal interface IMyWizardStrategy
    {
        /// <summary>
        /// Initialize OperationBar from Wizard's class.
        /// </summary>
        /// <param name="i_wizard">DamDeviceListPage object</param>
        void InitializeOperationBar(DamDeviceListPage i_wizard);

        /// <summary>
        /// Onload from Wizard's class. Pass AP's OnLoad event to Wizard's class.
        /// </summary>
        /// <param name="i_wizard">DamDeviceListPage object</param>
        void OnLoad(DamDeviceListPage i_wizard, bool i_active);

        /// <summary>
        /// OnPreRender from Wizard's class. Pass AP's OnPreRender event to Wizard's class.
        /// </summary>
        void OnPreRender(DamDeviceListPage i_wizard, bool i_active);

        /// <summary>
        /// View index value used by MyWizard multiview property.
        /// </summary>
        int ViewIndex { get; }

        /// <summary>
        /// Title Resource Id used from Wizard's class.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Guidance Resource Id used from Wizard's class.
        /// </summary>
        string Guidance { get; }

        /// <summary>
        /// Page Guidance display step.
        /// </summary>
        int Step { get; }

        /// <summary>
        /// Page help id used from Wizard's class.
        /// </summary>
        string HelpId { get;}
    }
}
