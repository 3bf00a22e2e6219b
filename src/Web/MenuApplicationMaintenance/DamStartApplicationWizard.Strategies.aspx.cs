/*
 * Supplies nine stateless strategy objects, one for each view of the start-application wizard, all
 * implementing IStartAppWizardStrategy. Each strategy forwards InitializeOperationBar, OnLoad and
 * OnPreRender to a matching page-specific method on the DamStartApplicationWizard passed in. Every
 * forwarded call is wrapped in entry, exit and error tracing, and any exception is rethrown. The
 * read-only properties give fixed per-view data: the view index, the step number, the title and
 * guidance strings, and the help id. The strategies have no fields, so all page state lives in the
 * wizard instance and the single shared instance of each strategy is reused.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationMaintenance
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Security.Principal;
	using Selnevel.ManagementConsole.Plugin.Common.Srvc;
	using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;


	/// <summary>
	///		StartAppStategies の概要の説明です
	/// </summary>
	
	internal class StartAppStrategies {
		
		#region AppSelectPageStrategy 
		/// <summary>
		/// Created once when StartAppStrategies is first initialized and never replaced. The class
		/// has no fields, so this one instance can serve every wizard instance.
		/// </summary>
		internal static readonly AppSelectPageStrategy AppSelectPage = new AppSelectPageStrategy();
		
		/// <summary>
		/// Describes the application selection view. It is declared first in this class but reports
		/// Step3, so declaration order here does not give step order.
		/// </summary>
		internal class AppSelectPageStrategy : IStartAppWizardStrategy {
			#region IStartAppWizardStrategy メンバ
		
			#region InitializeOperationBar
			/// <summary>
			/// Tracing pattern used by every forwarding method in this class. An entry line is
			/// written first, then the wizard's page-specific method is called. An error line is
			/// written if that call throws, and the exit line is written in finally, so each entry
			/// line gets a matching exit line on both success and failure.
			/// </summary>
			public void InitializeOperationBar(DamStartApplicationWizard i_wizard) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// The strategy only forwards the call. The operation bar itself is set up
					// inside the wizard method.
					i_wizard.AppSelectPageInitializeOperationBar();
				}
				catch (Exception exp) {
					// The exception is only logged here. Handling is left to whoever called the
					// strategy.
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					// A bare throw rethrows the same exception object with its original stack
					// trace. Throwing exp instead would reset the trace to this line.
					throw;
				}
				finally {
					// Runs after the catch block rethrows, so the exit trace is still written when
					// the wizard method fails.
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}
			}
			#endregion

			#region OnLoad
			/// <summary>
			/// i_active is passed through unchanged and not read here. The wizard method alone
			/// decides what an active or inactive application selection page does on load.
			/// </summary>
			public void OnLoad(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Any page-specific load logic for application selection belongs in
					// AppSelectPageOnLoad on the wizard, not in this strategy.
					i_wizard.AppSelectPageOnLoad(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion

			#region ViewIndex
			/// <summary>
			/// Casts the wizard's PageIndex enum to int. The value therefore depends on the order
			/// and values of that enum, not on anything in this class.
			/// </summary>
			public int ViewIndex { 
				get {
					return (int)DamStartApplicationWizard.PageIndex.PageApplicationSelect;
				}
			}
			#endregion
			
			#region Step
			/// <summary>
			/// Application selection is the third numbered step. Device selection (Step1) and
			/// device authentication (Step2) come before it.
			/// </summary>
			public int Step {
				get {
					return (int)DamStartApplicationWizard.StepIndex.Step3;
				}
			}
			#endregion
			
			#region Title
			/// <summary>
			/// A fixed string, identical for every request. This strategy does not turn it into
			/// display text.
			/// </summary>
			public string Title {
				get {
					return "ApplicationSelect_asp_lblTitle";
				}
			}
			#endregion
			
			#region Guidance
			/// <summary>
			/// Uses a StartApp-specific guidance string, not the plain ApplicationSelect guidance
			/// name.
			/// </summary>
			public string Guidance {
				get {
					return "ApplicationSelect_StartAppGuidance";
				}
			}
			#endregion
			
			#region HelpId
			/// <summary>
			/// All five numbered-step strategies return this same help id.
			/// </summary>
			public string HelpId {
				get {
					return Constants_Common.HELPID_START_APPLICATION;
				}
			}
			#endregion

			#region OnPreRender
			/// <summary>
			/// Same trace, forward and rethrow shape as OnLoad, but it calls the wizard's
			/// pre-render method for this view.
			/// </summary>
			public void OnPreRender(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					i_wizard.AppSelectPageOnPreRender(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion
			#endregion
		}
		#endregion

		#region DeviceSelectPageStrategy 
		/// <summary>
		/// Shared, field-free instance for the device selection view.
		/// </summary>
		internal static readonly DeviceSelectPageStrategy DeviceSelectPage = new DeviceSelectPageStrategy();
		
		/// <summary>
		/// Describes the device selection view, which is Step1, the first numbered step of the
		/// wizard.
		/// </summary>
		internal class DeviceSelectPageStrategy : IStartAppWizardStrategy {
			#region IStartAppWizardStrategy メンバ
		
			#region InitializeOperationBar
			public void InitializeOperationBar(DamStartApplicationWizard i_wizard) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Operation bar setup for device selection is done in
					// DeviceSelectPageInitializeOperationBar on the wizard.
					i_wizard.DeviceSelectPageInitializeOperationBar();
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}
			}
			#endregion

			#region OnLoad
			public void OnLoad(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// i_active is forwarded as given. Both the active and the inactive case are
					// handled by the wizard method.
					i_wizard.DeviceSelectPageOnLoad(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion

			#region ViewIndex
			public int ViewIndex { 
				get {
					// The view index and the step number are independent values. PageDeviceSelect
					// selects the view, and Step1 is reported separately through Step.
					return (int)DamStartApplicationWizard.PageIndex.PageDeviceSelect;
				}
			}
			#endregion
			
			#region Step
			public int Step {
				get {
					// Step1 marks this as the first numbered step, even though this strategy is
					// declared second in the class.
					return (int)DamStartApplicationWizard.StepIndex.Step1;
				}
			}
			#endregion
			
			#region Title
			public string Title {
				get {
					return "DeviceSelect_asp_lblTitle";
				}
			}
			#endregion
			
			#region Guidance
			public string Guidance {
				get {
					// Like the application selection view, this view uses a StartApp-specific
					// guidance string.
					return "DeviceSelect_StartAppGuidance";
				}
			}
			#endregion
			
			#region HelpId
			public string HelpId {
				get {
					// The same help id as every other numbered step.
					return Constants_Common.HELPID_START_APPLICATION;
				}
			}
			#endregion

			#region OnPreRender
			public void OnPreRender(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// A failure in the wizard's pre-render method is traced and then propagates to
					// the caller unchanged.
					i_wizard.DeviceSelectPageOnPreRender(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion
			#endregion
		}
		#endregion

		#region PageDeviceAuthStrategy 
		/// <summary>
		/// Shared, field-free instance for the device authentication view.
		/// </summary>
		internal static readonly PageDeviceAuthStrategy PageDeviceAuthPage = new PageDeviceAuthStrategy();
		
		/// <summary>
		/// Describes the device authentication view, which reports Step2 and sits between device
		/// selection and application selection.
		/// </summary>
		internal class PageDeviceAuthStrategy : IStartAppWizardStrategy {
			#region IStartAppWizardStrategy メンバ
		
			#region InitializeOperationBar
			public void InitializeOperationBar(DamStartApplicationWizard i_wizard) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Operation bar setup for device authentication lives in the wizard method
					// this calls.
					i_wizard.PageDeviceAuthInitializeOperationBar();
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}
			}
			#endregion

			#region OnLoad
			public void OnLoad(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Authentication-specific loading, if any, happens inside PageDeviceAuthOnLoad
					// on the wizard. This wrapper adds only tracing.
					i_wizard.PageDeviceAuthOnLoad(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion

			#region ViewIndex
			public int ViewIndex { 
				get {
					// Maps to the PageDeviceAuth entry of the wizard's PageIndex enum.
					return (int)DamStartApplicationWizard.PageIndex.PageDeviceAuth;
				}
			}
			#endregion
			
			#region Step
			public int Step {
				get {
					// Step2, the second numbered step.
					return (int)DamStartApplicationWizard.StepIndex.Step2;
				}
			}
			#endregion
			
			#region Title
			public string Title {
				get {
					return "DeviceAuth_asp_lblTitle";
				}
			}
			#endregion
			
			#region Guidance
			public string Guidance {
				get {
					// The guidance string is task-specific and does not follow the Title's
					// DeviceAuth_ prefix.
					return "ApplicationStartTask_DeviceAuth_asp_lblGuidance";
				}
			}
			#endregion
			
			#region HelpId
			public string HelpId {
				get {
					return Constants_Common.HELPID_START_APPLICATION;
				}
			}
			#endregion

			#region OnPreRender
			public void OnPreRender(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// As elsewhere in this class, the catch block below logs the exception and
					// rethrows it without wrapping.
					i_wizard.PageDeviceAuthOnPreRender(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion
			#endregion
		}
		#endregion

		#region TaskSettingPageStrategy 
		/// <summary>
		/// Shared, field-free instance for the task setting view.
		/// </summary>
		internal static readonly TaskSettingPageStrategy TaskSettingPage = new TaskSettingPageStrategy();
		
		/// <summary>
		/// Describes the task setting view, Step4, which follows application selection.
		/// </summary>
		internal class TaskSettingPageStrategy : IStartAppWizardStrategy {
			#region IStartAppWizardStrategy メンバ
		
			#region InitializeOperationBar
			public void InitializeOperationBar(DamStartApplicationWizard i_wizard) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// The strategy adds tracing only. Button setup for task settings is done by
					// the wizard.
					i_wizard.TaskSettingPageInitializeOperationBar();
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}
			}
			#endregion

			#region OnLoad
			public void OnLoad(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// The flag is passed straight through, so this strategy behaves the same
					// whatever i_active is.
					i_wizard.TaskSettingPageOnLoad(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion

			#region ViewIndex
			public int ViewIndex { 
				get {
					// Maps to the PageTaskSetting entry of PageIndex.
					return (int)DamStartApplicationWizard.PageIndex.PageTaskSetting;
				}
			}
			#endregion
			
			#region Step
			public int Step {
				get {
					// Step4 in the numbered sequence: device selection, device authentication,
					// application selection, task setting, task confirmation.
					return (int)DamStartApplicationWizard.StepIndex.Step4;
				}
			}
			#endregion
			
			#region Title
			public string Title {
				get {
					return "TaskSetting_asp_lblTitle";
				}
			}
			#endregion
			
			#region Guidance
			public string Guidance {
				get {
					// Unlike the first three steps, task setting uses its own plain guidance
					// string rather than a StartApp-specific one.
					return "TaskSetting_asp_lblGuidance";
				}
			}
			#endregion
			
			#region HelpId
			public string HelpId {
				get {
					return Constants_Common.HELPID_START_APPLICATION;
				}
			}
			#endregion

			#region OnPreRender
			public void OnPreRender(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Pre-render logic for task settings is owned by the wizard method.
					i_wizard.TaskSettingPageOnPreRender(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion
			#endregion
		}
		#endregion

		#region TaskConfirmPageStrategy 
		/// <summary>
		/// Shared, field-free instance for the task confirmation view.
		/// </summary>
		internal static readonly TaskConfirmPageStrategy TaskConfirmPage = new TaskConfirmPageStrategy();
		
		/// <summary>
		/// Describes the task confirmation view. It reports Step5, the highest numbered step any
		/// strategy in this class returns.
		/// </summary>
		internal class TaskConfirmPageStrategy : IStartAppWizardStrategy {
			#region IStartAppWizardStrategy メンバ
		
			#region InitializeOperationBar
			public void InitializeOperationBar(DamStartApplicationWizard i_wizard) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Only forwards to the wizard's confirmation-page operation bar setup, with
					// tracing around it.
					i_wizard.TaskConfirmPageInitializeOperationBar();
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}
			}
			#endregion

			#region OnLoad
			public void OnLoad(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Confirmation-page loading is done entirely by the wizard method this calls.
					i_wizard.TaskConfirmPageOnLoad(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion

			#region ViewIndex
			public int ViewIndex { 
				get {
					// Maps to the PageTaskConfirm entry of PageIndex.
					return (int)DamStartApplicationWizard.PageIndex.PageTaskConfirm;
				}
			}
			#endregion
			
			#region Step
			public int Step {
				get {
					// Step5, the last numbered step. Every strategy declared after this one
					// reports Invalid.
					return (int)DamStartApplicationWizard.StepIndex.Step5;
				}
			}
			#endregion
			
			#region Title
			public string Title {
				get {
					return "TaskConfirm_asp_lblTitle";
				}
			}
			#endregion
			
			#region Guidance
			public string Guidance {
				get {
					return "TaskConfirm_asp_lblGuidance";
				}
			}
			#endregion
			
			#region HelpId
			public string HelpId {
				get {
					// The last of the five strategies that share the start-application help id.
					return Constants_Common.HELPID_START_APPLICATION;
				}
			}
			#endregion

			#region OnPreRender
			public void OnPreRender(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// If the wizard's pre-render throws, the finally block below still writes the
					// exit trace before the exception leaves this method.
					i_wizard.TaskConfirmPageOnPreRender(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion
			#endregion
		}
		#endregion
					
		#region PageFiveStrategy 
		/// <summary>
		/// Shared, field-free instance for the view selected by PageIndex.PageFive.
		/// </summary>
		internal static readonly PageFiveStrategy PageFive = new PageFiveStrategy();
		
		/// <summary>
		/// Describes a view outside the numbered steps. It is the only strategy that returns an
		/// empty Guidance and a null HelpId.
		/// </summary>
		internal class PageFiveStrategy : IStartAppWizardStrategy {
			#region IStartAppWizardStrategy メンバ
		
			#region InitializeOperationBar
			public void InitializeOperationBar(DamStartApplicationWizard i_wizard) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Forwards to the wizard's PageFive operation bar setup, with the usual
					// tracing.
					i_wizard.PageFiveInitializeOperationBar();
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}
			}
			#endregion

			#region OnLoad
			public void OnLoad(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// PageFive load handling is done by the wizard method. The i_active flag is
					// not read here.
					i_wizard.PageFiveOnLoad(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion

			#region ViewIndex
			public int ViewIndex { 
				get {
					// Maps to the PageFive entry of PageIndex.
					return (int)DamStartApplicationWizard.PageIndex.PageFive;
				}
			}
			#endregion
			
			#region Step
			public int Step {
				get {
					// Invalid instead of a numbered step, so this view has no position in the
					// Step1 to Step5 sequence.
					return (int)DamStartApplicationWizard.StepIndex.Invalid;
				}
			}
			#endregion
			
			#region Title
			public string Title {
				get {
					return "RegistTask_asp_lblTitle";
				}
			}
			#endregion
			
			#region Guidance
			public string Guidance {
				get {
					// An empty string rather than null. This view has no guidance string.
					return string.Empty;
				}
			}
			#endregion
			
			#region HelpId
			public string HelpId {
				get {
					// Null, whereas every other strategy here returns a Constants_Common help id.
					// Code that reads HelpId has to allow for null when this strategy is current.
					return null;
				}
			}
			#endregion

			#region OnPreRender
			public void OnPreRender(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Pre-render for this view is entirely in the wizard method.
					i_wizard.PageFiveOnPreRender(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion
			#endregion
		}
		#endregion

		#region PageFilterListStrategy 
		/// <summary>
		/// Shared, field-free instance for the filter list view.
		/// </summary>
		internal static readonly PageFilterListStrategy PageFilterList = new PageFilterListStrategy();
		
		/// <summary>
		/// Describes the filter list view. It reports an Invalid step and uses its own filter
		/// titles and help id instead of the start-application ones.
		/// </summary>
		internal class PageFilterListStrategy : IStartAppWizardStrategy {
			#region IStartAppWizardStrategy メンバ
		
			#region InitializeOperationBar
			public void InitializeOperationBar(DamStartApplicationWizard i_wizard) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Operation bar setup for the filter list is done by the wizard.
					i_wizard.PageFilterListInitializeOperationBar();
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}
			}
			#endregion

			#region OnLoad
			public void OnLoad(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Filter list loading is handled by PageFilterListOnLoad on the wizard.
					i_wizard.PageFilterListOnLoad(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion

			#region ViewIndex
			public int ViewIndex { 
				get {
					// Maps to the PageFilterList entry of PageIndex.
					return (int)DamStartApplicationWizard.PageIndex.PageFilterList;
				}
			}
			#endregion
			
			#region Step
			public int Step {
				get {
					// Invalid: the filter list is not one of the numbered steps.
					return (int)DamStartApplicationWizard.StepIndex.Invalid;
				}
			}
			#endregion
			
			#region Title
			public string Title {
				get {
					return "FilterList_Title";
				}
			}
			#endregion
			
			#region Guidance
			public string Guidance {
				get {
					return "FilterList_Guidance";
				}
			}
			#endregion
			
			#region HelpId
			public string HelpId {
				get {
					// Uses the filter-setting help id, not the start-application one used by the
					// numbered steps.
					return Constants_Common.HELPID_SET_MYFILTER;
				}
			}
			#endregion

			#region OnPreRender
			public void OnPreRender(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Exceptions from the filter list pre-render are traced, then rethrown
					// unchanged.
					i_wizard.PageFilterListOnPreRender(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion
			#endregion
		}
		#endregion

		#region PageAddFilterStrategy
		/// <summary>
		/// Shared, field-free instance for adding a filter.
		/// </summary>
		internal static readonly PageAddFilterStrategy PageAddFilter = new PageAddFilterStrategy();
		
		/// <summary>
		/// Describes the add-filter page. It shares its view index with the edit-filter strategy
		/// and differs from it only in the wizard methods it calls and the Title and Guidance
		/// strings it returns.
		/// </summary>
		internal class PageAddFilterStrategy : IStartAppWizardStrategy {
			#region IStartAppWizardStrategy メンバ
		
			#region InitializeOperationBar
			public void InitializeOperationBar(DamStartApplicationWizard i_wizard) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Calls the add-specific operation bar setup. The edit strategy calls a
					// different wizard method for the same view.
					i_wizard.PageAddFilterInitializeOperationBar();
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}
			}
			#endregion

			#region OnLoad
			public void OnLoad(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Add-specific load handling. It runs on the same view that editing uses.
					i_wizard.PageAddFilterOnLoad(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion

			#region ViewIndex
			public int ViewIndex { 
				get {
					// PageFilterDetail is also returned by PageEditFilterStrategy, so ViewIndex
					// alone cannot tell adding from editing.
					return (int)DamStartApplicationWizard.PageIndex.PageFilterDetail;
				}
			}
			#endregion
			
			#region Step
			public int Step {
				get {
					// Invalid: filter detail pages have no numbered step.
					return (int)DamStartApplicationWizard.StepIndex.Invalid;
				}
			}
			#endregion
			
			#region Title
			public string Title {
				get {
					// Differs from the edit strategy's FilterEdit_Title, so the two pages can be
					// told apart by title.
					return "FilterDetail_Title";
				}
			}
			#endregion
			
			#region Guidance
			public string Guidance {
				get {
					return "FilterDetail_Guidance";
				}
			}
			#endregion
			
			#region HelpId
			public string HelpId {
				get {
					// The same help id as the edit-filter strategy, since both use the filter
					// detail view.
					return Constants_Common.HELPID_ADD_EDIT_MYFILTER;
				}
			}
			#endregion

			#region OnPreRender
			public void OnPreRender(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Add-specific pre-render in the wizard.
					i_wizard.PageAddFilterOnPreRender(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion
			#endregion
		}
		#endregion

		#region PageEditFilterStrategy
		/// <summary>
		/// Shared, field-free instance for editing a filter.
		/// </summary>
		internal static readonly PageEditFilterStrategy PageEditFilter = new PageEditFilterStrategy();
		
		/// <summary>
		/// Describes the edit-filter page. It returns the same ViewIndex, Step and HelpId as the
		/// add-filter strategy but calls the wizard's edit-specific methods.
		/// </summary>
		internal class PageEditFilterStrategy : IStartAppWizardStrategy {
			#region IStartAppWizardStrategy メンバ
		
			#region InitializeOperationBar
			public void InitializeOperationBar(DamStartApplicationWizard i_wizard) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Edit-specific operation bar setup. It is the counterpart of
					// PageAddFilterInitializeOperationBar for the same view.
					i_wizard.PageEditFilterInitializeOperationBar();
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}
			}
			#endregion

			#region OnLoad
			public void OnLoad(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Edit-specific load handling on the shared filter detail view. i_active is
					// forwarded as received.
					i_wizard.PageEditFilterOnLoad(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion

			#region ViewIndex
			public int ViewIndex { 
				get {
					// Same view index as the add-filter strategy.
					return (int)DamStartApplicationWizard.PageIndex.PageFilterDetail;
				}
			}
			#endregion
			
			#region Step
			public int Step {
				get {
					// Invalid, like every non-step view in this class.
					return (int)DamStartApplicationWizard.StepIndex.Invalid;
				}
			}
			#endregion
			
			#region Title
			public string Title {
				get {
					// The title and guidance strings are what set editing apart from adding in the
					// data this strategy returns.
					return "FilterEdit_Title";
				}
			}
			#endregion
			
			#region Guidance
			public string Guidance {
				get {
					return "FilterEdit_Guidance";
				}
			}
			#endregion
			
			#region HelpId
			public string HelpId {
				get {
					return Constants_Common.HELPID_ADD_EDIT_MYFILTER;
				}
			}
			#endregion

			#region OnPreRender
			public void OnPreRender(DamStartApplicationWizard i_wizard, bool i_active) {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
					,SrvcTrace.TraceInString()
					);
				try{
					// Edit-specific pre-render. Like every forwarding method here, it traces
					// entry, error and exit, and rethrows any exception with its original stack
					// trace.
					i_wizard.PageEditFilterOnPreRender(i_active);
				}
				catch (Exception exp) {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error
						,SrvcTrace.ErrorString(exp)
						);
					throw;
				}
				finally {
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function
						,SrvcTrace.TraceOutString()
						);
				}	
			}
			#endregion
			#endregion
		}
		#endregion
	}
}
