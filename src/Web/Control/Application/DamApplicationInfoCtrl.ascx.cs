/*
 * Shows one application's details and, when they can be found, the details of its setting data
 * file, in a web user control. Page_Load fills the header labels with localized text on the first
 * request only. A caller then passes an Application record to SetApplicationInfo. That method
 * passes the record by ref to ChangeAppInfoByXml, writes the record's HTML-encoded fields into the
 * value labels, and may then load the setting data file and fill its panel. Errors during load go
 * to the host page through IPageChange, while errors in SetApplicationInfo are traced and rethrown
 * to the caller.
 */
using System;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.L10nAssist;

using Selnevel.ManagementConsole.WebPage.Resource;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application
{
    /// <summary>
    /// User control that only displays data: every label's text is set in code-behind, and nothing
    /// is read back from the user.
    /// </summary>
    public class DamApplicationInfoCtrl : System.Web.UI.UserControl
    {
        /// <summary>
        /// These protected fields are bound by name to server controls in the control's markup.
        /// initSetting fills the header labels, and the two setDisplay methods fill the value
        /// labels.
        /// </summary>
        protected System.Web.UI.WebControls.Label asp_lblSubTitle;
        protected System.Web.UI.WebControls.Label asp_lblApplicationNameHeader;
        protected System.Web.UI.WebControls.Label asp_lblApplicationName;
        protected System.Web.UI.WebControls.Label asp_lblVersionHeader;
        protected System.Web.UI.WebControls.Label asp_lblVersion;
        protected System.Web.UI.WebControls.Label asp_lblApplicationIDHeader;
        protected System.Web.UI.WebControls.Label asp_lblApplicationID;
        protected System.Web.UI.WebControls.Label asp_lblApplicationTypeHeader;
        protected System.Web.UI.WebControls.Label asp_lblApplicationType;
        protected System.Web.UI.WebControls.Label asp_lblManufacturerHeader;
        protected System.Web.UI.WebControls.Label asp_lblManufacturer;
        protected System.Web.UI.WebControls.Label asp_lblDescriptionHeader;
        protected System.Web.UI.WebControls.Label asp_lblDescription;
        protected System.Web.UI.WebControls.Label asp_lblConnectionHeader;
        protected System.Web.UI.WebControls.Label asp_lblConnection;
        protected System.Web.UI.WebControls.Label asp_lblUrlHeader;
        protected System.Web.UI.WebControls.Label asp_lblUrl;
        protected System.Web.UI.WebControls.Label asp_lblServletUrlHeader;
        protected System.Web.UI.WebControls.Label asp_lblServletUrl;
        protected System.Web.UI.HtmlControls.HtmlTable asp_tblApplicationInfoTable;
        protected System.Web.UI.WebControls.Label asp_lblSettingDataFileTitle;
        protected System.Web.UI.WebControls.Label asp_lblSettingDataFileNameHeader;
        protected System.Web.UI.WebControls.Label asp_lblSettingDataFileName;
        protected System.Web.UI.WebControls.Label asp_lblFormatVersionHeader;
        protected System.Web.UI.WebControls.Label asp_lblFormatVersion;
        protected System.Web.UI.WebControls.Label asp_lblAppVersionHeader;
        /// <summary>
        /// Table cell that receives one pair of dynamically created labels for each non-empty
        /// version of the matching application in the setting data file.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableCell td_appVersionList;
        protected System.Web.UI.WebControls.Label asp_lblRegisterDateHeader;
        protected System.Web.UI.WebControls.Label asp_lblRegisterDate;
        protected System.Web.UI.HtmlControls.HtmlTable asp_tblSettingDataFileInfoTable;
        /// <summary>
        /// setDisplaySettingDataFileInfo sets this panel to Visible only when it receives a record;
        /// nothing in this class hides it again.
        /// </summary>
        protected System.Web.UI.WebControls.Panel asp_pnlSettingDataFileInfo;

        /// <summary>
        /// Static, so a single adapter is created for the type and shared by every instance of the
        /// control and every request.
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager
            = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");


        /// <summary>
        /// Exposes the shared static adapter through the IL10nResourceManager interface, so every
        /// string lookup in this class goes through that interface.
        /// </summary>
        private IL10nResourceManager resourceManager
        {
            get { return m_resourceManager; }
        }



        /// <summary>
        /// DefaultProfile
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            // The cast throws InvalidCastException if the current profile object is not a
            // DefaultProfile.
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected new System.Web.HttpApplication ApplicationInstance
        {
            // Reads the HttpApplication that serves the current request from the HTTP context.
            get
            {
                return this.Context.ApplicationInstance;
            }
        }



        /// <summary>
        /// Sets only title and header text; the value labels are filled separately by the
        /// setDisplay methods once data arrives.
        /// </summary>
        private void initSetting()
        {
            // There is no finally block here, so if a lookup throws, the trace-out line is skipped
            // and the exception reaches the catch block in Page_Load.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            //Convert text to localizable string
            //App Info
            asp_lblSubTitle.Text                                 = resourceManager.GetL10nString( "ApplicationInformation_asp_lblAppInformation" );
            asp_lblApplicationNameHeader.Text                    = resourceManager.GetL10nString("ApplicationInformation_asp_lblApplicationNameHeader");
            asp_lblVersionHeader.Text                            = resourceManager.GetL10nString("ApplicationInformation_asp_lblVersionHeader");
            asp_lblApplicationIDHeader.Text                      = resourceManager.GetL10nString("ApplicationInformation_asp_lblApplicationIDHeader");
            asp_lblApplicationTypeHeader.Text                    = resourceManager.GetL10nString("ApplicationInformation_asp_lblApplicationTypeHeader");
            asp_lblManufacturerHeader.Text                       = resourceManager.GetL10nString("ApplicationInformation_asp_lblManufacturerHeader");
            asp_lblDescriptionHeader.Text                        = resourceManager.GetL10nString("ApplicationInformation_asp_lblDescriptionHeader");
            asp_lblConnectionHeader.Text                         = resourceManager.GetL10nString("ApplicationInformation_Asp_lblConnectionHeader");
            asp_lblServletUrlHeader.Text                         = resourceManager.GetL10nString("ApplicationInformation_Asp_lblServletUrlHeader");
            //Setting Data File Info
            asp_lblSettingDataFileTitle.Text                     = resourceManager.GetL10nString("ApplicationInformation_asp_lblSettingFileInfoTilte");
            asp_lblSettingDataFileNameHeader.Text                = resourceManager.GetL10nString("ApplicationInformation_asp_lblSettingFileNameHeader");
            asp_lblFormatVersionHeader.Text                      = resourceManager.GetL10nString("ApplicationInformation_asp_lblSettingFileFormatVersionHeader");
            asp_lblAppVersionHeader.Text                         = resourceManager.GetL10nString("ApplicationInformation_asp_lblSettingFileAppVersionHeader");
            asp_lblRegisterDateHeader.Text                       = resourceManager.GetL10nString("ApplicationInformation_asp_lblSettingFileAddDateTimeHeader");

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }


        /// <summary>
        /// Starts tracing for this control type, using the information XML file name, during the
        /// init stage, which runs before Page_Load writes any trace lines.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            SrvcTrace.TraceStart(typeof(DamApplicationInfoCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Page loading event.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            try
            {
                // Headers are assigned only on the first request; on a postback their text has to
                // survive through the label state the framework keeps between requests, which
                // depends on view state.
                if (!this.Page.IsPostBack)
                {
                    initSetting();
                }
            }
            catch (Exception ex)
            {
                // The error is logged and then handed to the page rather than rethrown, so the
                // page lifecycle carries on after this catch block.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));

                // Passes the predefined system-error message, true to ask for a system log entry,
                // and the caught exception.
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Set application info to control
        /// </summary>
        /// <param name="i_appinfo">appinfo</param>
        public void SetApplicationInfo(DataAccess.Model.Application i_appinfo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            try
            {
                // A null record changes nothing, so the labels keep whatever text they already
                // had.
                if (i_appinfo != null)
                {
                    ApplicationLogic appLogic = new ApplicationLogic();

                    // Passed by ref so the logic can update or replace the record; the boolean
                    // result decides below whether the setting data file section is loaded.
                    bool ret = appLogic.ChangeAppInfoByXml(ref i_appinfo);

                    // The display runs before the result is checked, so the fields appear either
                    // way and show whatever ChangeAppInfoByXml left in the record.
                    setDisplayApplicationInfo(i_appinfo);


                    // The setting data file is shown only when ret is false, LEAExistStatus
                    // returns true, and the ID is positive. For example, ret false with an ID of 0
                    // leaves the panel untouched.
                    if (!ret)
                    {
                        if (BackupLogic.LEAExistStatus())
                        {
                            long id = i_appinfo.SettingDataFileUniqueID;

                            // An ID of zero or below is treated as having no setting data file, so
                            // no lookup is made.
                            if (id > 0)
                            {
                                ApplicationLogic applogic = new ApplicationLogic();

                                SettingDataFile settingDataFileInfo = applogic.GetSettingDataFile(id);

                                // The application ID is passed so that only the versions recorded
                                // for this application are listed.
                                setDisplaySettingDataFileInfo(settingDataFileInfo, i_appinfo.ApplicationID);
                            }
                        }
                    }
                }
            }
            catch (SrvcDataBaseException exDb)
            {
                // Database exceptions are traced with SrvcErrorString and all others with
                // ErrorString. Both are rethrown with a bare throw, which keeps the stack trace,
                // and the finally block still writes the trace-out line.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDb));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Set application info to control
        /// </summary>
        /// <param name="i_appinfo">appinfo</param>
        private void setDisplayApplicationInfo(DataAccess.Model.Application i_appinfo)
        {
            // Each field starts as an empty string and is HTML-encoded only when it is non-null. A
            // null AppName therefore produces an empty label instead of an exception.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            if (i_appinfo != null)
            {
                string applicationName = string.Empty;
                string version = string.Empty;
                string identifier = string.Empty;
                string manufacture = string.Empty;
                string description = string.Empty;
                string connection = string.Empty;
                string url = string.Empty;
                string servletUrl = string.Empty;

                if (i_appinfo.AppName != null)
                {
                    // Label.Text is rendered without encoding, so values from the record are
                    // encoded before they are assigned.
                    applicationName = DamUIUtility.HtmlEncode(i_appinfo.AppName);
                }

                asp_lblApplicationName.Text = applicationName;

                if (i_appinfo.AppVersion != null)
                {
                    version = DamUIUtility.HtmlEncode(i_appinfo.AppVersion);
                }

                asp_lblVersion.Text = version;

                if (i_appinfo.ApplicationID != null)
                {
                    identifier = DamUIUtility.HtmlEncode(i_appinfo.ApplicationID);
                }

                asp_lblApplicationID.Text = identifier;

                // The type is converted to display text by ApplicationTypeToString and assigned
                // without HTML encoding, unlike the string fields.
                asp_lblApplicationType.Text = ApplicationLogic.ApplicationTypeToString(i_appinfo.AppType);

                if (i_appinfo.Manufacturer != null)
                {
                    manufacture = DamUIUtility.HtmlEncode(i_appinfo.Manufacturer);
                }

                asp_lblManufacturer.Text = manufacture;

                if (i_appinfo.AppDesc != null)
                {
                    description = DamUIUtility.HtmlEncode(i_appinfo.AppDesc);
                }

                asp_lblDescription.Text = description;

                if (i_appinfo.ContactAddr != null)
                {
                    connection = DamUIUtility.HtmlEncode(i_appinfo.ContactAddr);
                }

                asp_lblConnection.Text = connection;

                if (i_appinfo.AppDocURL != null)
                {
                    url = DamUIUtility.HtmlEncode(i_appinfo.AppDocURL);
                }

                asp_lblUrl.Text = url;

                if (i_appinfo.ServletURL != null)
                {
                    servletUrl = DamUIUtility.HtmlEncode(i_appinfo.ServletURL);
                }

                asp_lblServletUrl.Text = servletUrl;
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());

        }

        /// <summary>
        /// Set Setting Data File Info to control
        /// </summary>
        /// <param name="i_settingDataFileInfo">setting data file info</param>
        private void setDisplaySettingDataFileInfo(SettingDataFile i_settingDataFileInfo, string i_appId)
        {
            // Does nothing when the record is null; otherwise it shows the panel and fills the
            // file name, format version, version list and archive date.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            if (i_settingDataFileInfo != null)
            {
                asp_pnlSettingDataFileInfo.Visible = true;

                string settingFileName = string.Empty;
                string formatVersion = string.Empty;
                string appVersion = string.Empty;
                string registerDate = string.Empty;

                if (i_settingDataFileInfo.FileName != null)
                {
                    settingFileName = DamUIUtility.HtmlEncode(i_settingDataFileInfo.FileName);
                }

                asp_lblSettingDataFileName.Text = settingFileName;

                if (i_settingDataFileInfo.FormatVersion != null)
                {
                    formatVersion = DamUIUtility.HtmlEncode(i_settingDataFileInfo.FormatVersion);
                }

                asp_lblFormatVersion.Text = formatVersion;

                // Precondition: AppInfoList must not be null, because its Count is read directly.
                if (i_settingDataFileInfo.AppInfoList.Count > 0)
                {
                    foreach (SettingDataFileAppInfo settingdatafileappinfo in i_settingDataFileInfo.AppInfoList)
                    {
                        // The comparison ignores case, so "AbC" matches "abc". Only the first
                        // matching entry is used, because the break below ends the search.
                        if (string.Compare(settingdatafileappinfo.ApplicationID, i_appId, true) == 0)
                        {
                            if (settingdatafileappinfo.AppVersionList.Count > 0)
                            {
                                foreach (string appver in settingdatafileappinfo.AppVersionList)
                                {
                                    // Empty version strings are skipped. Each entry must be
                                    // non-null, since Equals is called on the entry itself.
                                    if (!appver.Equals(string.Empty))
                                    {
                                        // Each version becomes an encoded label with the common
                                        // item CSS class, followed by an empty label, and the
                                        // pairs are appended in list order.
                                        System.Web.UI.WebControls.Label lblAppVersion = new System.Web.UI.WebControls.Label();
                                        lblAppVersion.Text = DamUIUtility.HtmlEncode(appver);
                                        lblAppVersion.CssClass = Constants_Common.css_One_item;

                                        System.Web.UI.WebControls.Label lbl = new System.Web.UI.WebControls.Label();

                                        // Labels are appended to whatever the cell already
                                        // contains, so calling this method twice for the same
                                        // request lists the versions twice.
                                        this.td_appVersionList.Controls.Add(lblAppVersion);
                                        this.td_appVersionList.Controls.Add(lbl);
                                    }
                                }
                            }

                            break;
                        }
                    }

                }

                // DateTime.MinValue is treated as no archive date, and the register date label is
                // left blank.
                if (i_settingDataFileInfo.ArchiveDate != DateTime.MinValue)
                {
                    registerDate = DamUIUtility.GetAddDateTimeString(i_settingDataFileInfo.ArchiveDate);
                }

                asp_lblRegisterDate.Text = registerDate;
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Hands the error to the host page only when that page implements IPageChange; otherwise
        /// nothing happens, and the exception that Page_Load caught goes no further.
        /// </summary>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            if (this.Page is IPageChange)
            {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }

    }
}
