/*
 * Maps each page of the setting-data distribution wizard to a strategy object behind the
 * IDistSettingWizardStrategy interface. Each strategy holds no state. Its three methods forward to
 * the matching page-specific method on the DamDistributeSettingDataWizard passed in, and its
 * properties return fixed view index, step, title, guidance and help values for that page. Every
 * forwarded call is wrapped in entry and exit trace lines, and any exception is logged and then
 * rethrown unchanged. The wizard owns all page state and behaviour, so the same ten static
 * instances serve every wizard.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuSettingDistributeAndDelete
{
    /// <summary>
    /// Wizard page strategy classes.
    /// </summary>
    internal class DistSettingStrategies
    {
        /// <summary>
        /// Each field holds one shared instance, created when this class is first initialized. No
        /// strategy class declares a field, so one instance can serve every request and every
        /// wizard. Any per-request field added to a strategy would be shared by all of them.
        /// </summary>
        internal static readonly DeviceSelectPageStrategy DeviceSelectPage = new DeviceSelectPageStrategy();
        /// <summary>
        /// The field name AuthDevicePage does not follow the pattern of its class,
        /// DeviceAuthPageStrategy, or of the wizard methods it calls. Code reaches this strategy
        /// only through the field name.
        /// </summary>
        internal static readonly DeviceAuthPageStrategy AuthDevicePage = new DeviceAuthPageStrategy();
        internal static readonly BackupSelectPageStrategy BackupSelectPage = new BackupSelectPageStrategy();
        internal static readonly BackupDistTypeSelPageStrategy BackupDistTypeSelPage = new BackupDistTypeSelPageStrategy();
        internal static readonly TaskSettingPageStrategy TaskSettingPage = new TaskSettingPageStrategy();
        internal static readonly TaskConfirmPageStrategy TaskConfirmPage = new TaskConfirmPageStrategy();
        internal static readonly TaskResultPageStrategy TaskResultPage = new TaskResultPageStrategy();
        /// <summary>
        /// The three filter strategies from here on are not part of the numbered step sequence.
        /// Each of their Step properties returns the literal 0.
        /// </summary>
        internal static readonly PageFilterListStrategy PageFilterList = new PageFilterListStrategy();
        /// <summary>
        /// PageAddFilter and PageEditFilter return the same view index and help id. Only their
        /// title, guidance and forwarded wizard methods differ.
        /// </summary>
        internal static readonly PageAddFilterStrategy PageAddFilter = new PageAddFilterStrategy();
        internal static readonly PageEditFilterStrategy PageEditFilter = new PageEditFilterStrategy();

        /// <summary>
        /// Device-selection page. Every member either forwards to a DeviceSelectPage method on the
        /// wizard or returns a constant, so the page's behaviour lives entirely in the wizard.
        /// </summary>
        internal class DeviceSelectPageStrategy : IDistSettingWizardStrategy
        {
            /// <summary>
            /// Adds only tracing around the wizard's device-select operation-bar setup. Whatever
            /// bar state that method builds belongs to the i_wizard instance passed in.
            /// </summary>
            public void InitializeOperationBar(
                DamDistributeSettingDataWizard i_wizard)
            {
                // The entry trace is written before the try block. The finally block below pairs
                // it with an exit line whether or not the forwarded call succeeds.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    // A null i_wizard fails here with a NullReferenceException. The catch block
                    // logs and rethrows it like any other failure.
                    i_wizard.DeviceSelectPageInitializeOperationBar();
                }
                catch (Exception e)
                {
                    // Writes the exception at Error level before rethrowing. Because the finally
                    // block still runs, a failed call leaves three trace lines in order: entry,
                    // error, exit.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    // A bare throw rethrows the original exception with its stack trace intact, so
                    // the caller sees where the wizard method failed, not this line.
                    throw;
                }
                finally
                {
                    // Runs on both success and failure, which keeps entry and exit lines balanced
                    // in the function-level trace.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// The strategy never interprets i_active. It hands the flag unchanged to the wizard's
            /// DeviceSelectPageOnLoad, which decides what it means.
            /// </summary>
            public void OnLoad(
                DamDistributeSettingDataWizard i_wizard,
                bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    // Any exception from the wizard's load handler leaves this method through the
                    // catch block below, after logging.
                    i_wizard.DeviceSelectPageOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// Casts the wizard's ViewIndex enum member to int. Renumbering or reordering that enum
            /// changes the index returned here without any edit to this file.
            /// </summary>
            public int ViewIndex
            {
                get { return (int)DamDistributeSettingDataWizard.ViewIndex.DeviceSelectPage; }
            }

            /// <summary>
            /// Returns the integer value of the wizard's Step member, so the number follows
            /// whatever value that enum declares for DeviceSelect.
            /// </summary>
            public int Step
            {
                get { return (int)DamDistributeSettingDataWizard.Step.DeviceSelect; }
            }

            /// <summary>
            /// Returns a fixed string literal, not computed text. Changing it changes what every
            /// wizard receives as this page's title.
            /// </summary>
            public string Title
            {
                get { return "DeviceSelect_asp_lblTitle"; }
            }

            public string Guidance
            {
                get { return "DeviceSelect_DistSettingDataGuidance"; }
            }

            /// <summary>
            /// All five numbered step pages return this same distribution help constant. Only the
            /// result page and the three filter pages return something else.
            /// </summary>
            public string HelpId
            {
                get { return Constants_Common.HELPID_DISTRIBUTE_SETTINGDATA; }
            }

            /// <summary>
            /// Wrapped the same way as OnLoad. It forwards i_active unchanged to the device-select
            /// pre-render handler.
            /// </summary>
            public void OnPreRender(                
                DamDistributeSettingDataWizard i_wizard,
            	bool i_active )
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    // Failures here are logged at Error level and rethrown, exactly as in the load
                    // path.
                    i_wizard.DeviceSelectPageOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }
        }

        /// <summary>
        /// Device-authentication page. It is built the same way as the device-select strategy and
        /// differs only in the wizard methods it calls and the constants it returns.
        /// </summary>
        internal class DeviceAuthPageStrategy : IDistSettingWizardStrategy
        {
            public void InitializeOperationBar(
                DamDistributeSettingDataWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    // Forwards to the authentication page's own operation-bar setup, not the
                    // device-select one. Each strategy must call the method matching its own page.
                    i_wizard.DeviceAuthPageInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public void OnLoad(
                DamDistributeSettingDataWizard i_wizard,
                bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    // Passes i_active straight through. The authentication page's load logic is
                    // entirely in the wizard.
                    i_wizard.DeviceAuthPageOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public int ViewIndex
            {
                // Must agree with the wizard's ViewIndex.DeviceAuthPage member. A wrong member
                // here would show another page's view while running this page's handlers.
                get { return (int)DamDistributeSettingDataWizard.ViewIndex.DeviceAuthPage; }
            }

            public int Step
            {
                get { return (int)DamDistributeSettingDataWizard.Step.DeviceAuth; }
            }

            public string Title
            {
                get { return "DeviceAuth_asp_lblTitle"; }
            }

            public string Guidance
            {
                get { return "DeviceAuth_DistSettingDataGuidance"; }
            }

            public string HelpId
            {
                get { return Constants_Common.HELPID_DISTRIBUTE_SETTINGDATA; }
            }

            public void OnPreRender(
                DamDistributeSettingDataWizard i_wizard,
            	bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    // As with the load path, an exception from the wizard is traced at Error level
                    // and then rethrown.
                    i_wizard.DeviceAuthPageOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }
        }

        /// <summary>
        /// Backup-selection page. Its title and guidance strings use a BackupFileSelect prefix,
        /// while its enum members and wizard methods use BackupSelect.
        /// </summary>
        internal class BackupSelectPageStrategy : IDistSettingWizardStrategy
        {
            public void InitializeOperationBar(
                DamDistributeSettingDataWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    // Forwards to the backup-select operation-bar setup. The strategy adds only
                    // tracing.
                    i_wizard.BackupSelectPageInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public void OnLoad(
                DamDistributeSettingDataWizard i_wizard,
                bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.BackupSelectPageOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public int ViewIndex
            {
                // Returns the value of the wizard's ViewIndex.BackupSelectPage member as an int.
                get { return (int)DamDistributeSettingDataWizard.ViewIndex.BackupSelectPage; }
            }

            public int Step
            {
                get { return (int)DamDistributeSettingDataWizard.Step.BackupSelect; }
            }

            public string Title
            {
                // Unlike the device pages, both title and guidance here carry a DistSettingData
                // suffix.
                get { return "BackupFileSelect_DistSettingDataTitle"; }
            }

            public string Guidance
            {
                get { return "BackupFileSelect_DistSettingDataGuidance"; }
            }

            public string HelpId
            {
                get { return Constants_Common.HELPID_DISTRIBUTE_SETTINGDATA; }
            }

            public void OnPreRender(
                DamDistributeSettingDataWizard i_wizard,
            	bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.BackupSelectPageOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }
        }

        /// <summary>
        /// Distribution-type selection page for the chosen backup. Its wizard methods, ViewIndex
        /// and Step members all use the abbreviation BackupDistTypeSel, while its title and
        /// guidance strings use DistTypeSetting.
        /// </summary>
        internal class BackupDistTypeSelPageStrategy : IDistSettingWizardStrategy
        {
            public void InitializeOperationBar(
                DamDistributeSettingDataWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.BackupDistTypeSelPageInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public void OnLoad(
                DamDistributeSettingDataWizard i_wizard,
                bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    // i_active goes to the wizard unchanged. Errors follow the same
                    // log-and-rethrow path as every other method here.
                    i_wizard.BackupDistTypeSelPageOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public int ViewIndex
            {
                get { return (int)DamDistributeSettingDataWizard.ViewIndex.BackupDistTypeSelPage; }
            }

            public int Step
            {
                // The step value is the integer of Step.BackupDistTypeSel, taken from the wizard's
                // enum.
                get { return (int)DamDistributeSettingDataWizard.Step.BackupDistTypeSel; }
            }

            public string Title
            {
                get { return "DistTypeSetting_DistSettingDataTitle"; }
            }

            public string Guidance
            {
                get { return "DistTypeSetting_DistSettingDataGuidance"; }
            }

            public string HelpId
            {
                get { return Constants_Common.HELPID_DISTRIBUTE_SETTINGDATA; }
            }

            public void OnPreRender(
                DamDistributeSettingDataWizard i_wizard,
            	bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.BackupDistTypeSelPageOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }
        }

        /// <summary>
        /// Task-setting page, the fourth of the numbered steps counted from device selection if the
        /// Step enum keeps this order.
        /// </summary>
        internal class TaskSettingPageStrategy : IDistSettingWizardStrategy
        {
            public void InitializeOperationBar(
                DamDistributeSettingDataWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    // Forwards to the task-setting operation-bar setup on the wizard.
                    i_wizard.TaskSettingPageInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public void OnLoad(
                DamDistributeSettingDataWizard i_wizard,
                bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.TaskSettingPageOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public int ViewIndex
            {
                get { return (int)DamDistributeSettingDataWizard.ViewIndex.TaskSettingPage; }
            }

            public int Step
            {
                get { return (int)DamDistributeSettingDataWizard.Step.TaskSetting; }
            }

            public string Title
            {
                get { return "TaskSetting_asp_lblTitle"; }
            }

            public string Guidance
            {
                // The guidance string here follows the asp_lbl naming used for titles, not the
                // DistSettingDataGuidance naming of the earlier pages.
                get { return "TaskSetting_asp_lblGuidance"; }
            }

            public string HelpId
            {
                get { return Constants_Common.HELPID_DISTRIBUTE_SETTINGDATA; }
            }

            public void OnPreRender(
                DamDistributeSettingDataWizard i_wizard,
            	bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    // Forwards i_active unchanged to the task-setting pre-render handler.
                    i_wizard.TaskSettingPageOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }
        }

        /// <summary>
        /// Task-confirmation page, the last page that returns a real Step member and the shared
        /// distribution help id.
        /// </summary>
        internal class TaskConfirmPageStrategy : IDistSettingWizardStrategy
        {
            public void InitializeOperationBar(
                DamDistributeSettingDataWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.TaskConfirmPageInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public void OnLoad(
                DamDistributeSettingDataWizard i_wizard,
                bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    // Load is forwarded with i_active unchanged. Failures are logged and rethrown.
                    i_wizard.TaskConfirmPageOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public int ViewIndex
            {
                get { return (int)DamDistributeSettingDataWizard.ViewIndex.TaskConfirmPage; }
            }

            public int Step
            {
                // Returns the integer of Step.TaskConfirm. Pages after this one return the literal
                // 0 instead.
                get { return (int)DamDistributeSettingDataWizard.Step.TaskConfirm; }
            }

            public string Title
            {
                get { return "TaskConfirm_asp_lblTitle"; }
            }

            public string Guidance
            {
                get { return "TaskConfirm_asp_lblGuidance"; }
            }

            public string HelpId
            {
                get { return Constants_Common.HELPID_DISTRIBUTE_SETTINGDATA; }
            }

            public void OnPreRender(
                DamDistributeSettingDataWizard i_wizard,
            	bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.TaskConfirmPageOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }
        }

        /// <summary>
        /// Result page. It returns no step member, empty guidance and a null help id, unlike every
        /// numbered page before it.
        /// </summary>
        internal class TaskResultPageStrategy : IDistSettingWizardStrategy
        {
            public void InitializeOperationBar(
                DamDistributeSettingDataWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    // Forwards to the result page's operation-bar setup, with the same trace
                    // wrapping as the other pages.
                    i_wizard.TaskResultPageInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public void OnLoad(
                DamDistributeSettingDataWizard i_wizard,
                bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.TaskResultPageOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public int ViewIndex
            {
                get { return (int)DamDistributeSettingDataWizard.ViewIndex.TaskResultPage; }
            }

            public int Step
            {
                // Returns the literal 0 instead of a Step member. This property alone cannot tell
                // this page apart from any Step member whose value is 0.
                get { return 0; }
            }

            public string Title
            {
                // The title prefix RegistTask does not match the TaskResult names used by this
                // class and the wizard methods it calls.
                get { return "RegistTask_asp_lblTitle"; }
            }

            public string Guidance
            {
                // Returns string.Empty rather than null, so code reading Guidance gets a non-null
                // string for this page.
                get { return string.Empty; }
            }

            public string HelpId
            {
                // This is the only strategy whose HelpId is null. Any code that reads HelpId must
                // handle a null value.
                get { return null; }
            }

            public void OnPreRender(
                DamDistributeSettingDataWizard i_wizard,
            	bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    // Forwards i_active unchanged to the result page's pre-render handler.
                    i_wizard.TaskResultPageOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }
        }

        /// <summary>
        /// Filter list page, outside the numbered steps. Step is 0, and HelpId points at the filter
        /// help constant instead of the distribution one.
        /// </summary>
        internal class PageFilterListStrategy : IDistSettingWizardStrategy
        {
            public void InitializeOperationBar(
                DamDistributeSettingDataWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    // Forwards to the filter list's operation-bar setup. Method names on this page
                    // use a Page prefix rather than a PageStrategy suffix.
                    i_wizard.PageFilterListInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public void OnLoad(
                DamDistributeSettingDataWizard i_wizard,
                bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.PageFilterListOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public int ViewIndex
            {
                // FilterListPage is its own view. The add and edit strategies below share
                // FilterDetailPage instead.
                get { return (int)DamDistributeSettingDataWizard.ViewIndex.FilterListPage; }
            }

            public int Step
            {
                get { return 0; }
            }

            public string Title
            {
                get { return "FilterList_Title"; }
            }

            public string Guidance
            {
                get { return "FilterList_Guidance"; }
            }

            public string HelpId
            {
                // Returns the filter help constant, not the distribution one used by the numbered
                // steps.
                get { return Constants_Common.HELPID_SET_MYFILTER; }
            }

            public void OnPreRender(
                DamDistributeSettingDataWizard i_wizard,
            	bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.PageFilterListOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }
        }

        /// <summary>
        /// Add-filter page. It shares its view and help id with the edit strategy, so the wizard
        /// can tell the two apart only by which strategy instance it holds.
        /// </summary>
        internal class PageAddFilterStrategy : IDistSettingWizardStrategy
        {
            public void InitializeOperationBar(
                DamDistributeSettingDataWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.PageAddFilterInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public void OnLoad(
                DamDistributeSettingDataWizard i_wizard,
                bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    // Forwards to the add-filter load handler. The edit strategy calls a separate
                    // handler even though both show the same view.
                    i_wizard.PageAddFilterOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public int ViewIndex
            {
                // Same view index as PageEditFilterStrategy. A change to either ViewIndex should
                // be checked against the other.
                get { return (int)DamDistributeSettingDataWizard.ViewIndex.FilterDetailPage; }
            }

            public int Step
            {
                get { return 0; }
            }

            public string Title
            {
                // Together with its guidance string, this title is what separates the add page
                // from the edit page.
                get { return "FilterDetail_Title"; }
            }

            public string Guidance
            {
                get { return "FilterDetail_Guidance"; }
            }

            public string HelpId
            {
                get { return Constants_Common.HELPID_ADD_EDIT_MYFILTER; }
            }

            public void OnPreRender(
                DamDistributeSettingDataWizard i_wizard,
            	bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.PageAddFilterOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }
        }

        /// <summary>
        /// Edit-filter page. It mirrors the add-filter strategy but forwards to the PageEditFilter
        /// methods and returns edit text.
        /// </summary>
        internal class PageEditFilterStrategy : IDistSettingWizardStrategy
        {
            public void InitializeOperationBar(
                DamDistributeSettingDataWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.PageEditFilterInitializeOperationBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public void OnLoad(
                DamDistributeSettingDataWizard i_wizard,
                bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    // i_active is passed unchanged to the edit handler. Failures are logged at
                    // Error level and rethrown.
                    i_wizard.PageEditFilterOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }

            public int ViewIndex
            {
                // Deliberately the same FilterDetailPage view as PageAddFilterStrategy. Only the
                // handlers and text differ.
                get { return (int)DamDistributeSettingDataWizard.ViewIndex.FilterDetailPage; }
            }

            public int Step
            {
                get { return 0; }
            }

            public string Title
            {
                // The edit title and guidance are the only returned values that differ from the
                // add page.
                get { return "FilterEdit_Title"; }
            }

            public string Guidance
            {
                get { return "FilterEdit_Guidance"; }
            }

            public string HelpId
            {
                get { return Constants_Common.HELPID_ADD_EDIT_MYFILTER; }
            }

            public void OnPreRender(
                DamDistributeSettingDataWizard i_wizard,
            	bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
                try
                {
                    // Forwards to PageEditFilterOnPreRender, not the add handler, even though the
                    // view is shared.
                    i_wizard.PageEditFilterOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
                }
            }
        }
    }
}
