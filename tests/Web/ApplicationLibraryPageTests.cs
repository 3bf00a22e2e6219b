/*
 * Exercises the library pages' logic directly: ApplicationLogic and ApplicationGridView are called
 * with applications that PageTestConsole imports. xUnit makes a new instance for each test, so the
 * constructor installs the console before every test and Dispose removes the imported applications
 * after it. The helper app finds an imported application's record by its id. The helper listed
 * rebuilds the library grid for one type and returns the application ids it shows. Each test
 * imports its own applications, and assertions look only for those ids, so other rows in the list
 * do not matter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Xunit;
using ApplicationFile = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.Application;

namespace Valrotro.Dam.Tests.Web
{
    /// <summary>
    /// The application library pages (008-015, 050), from right behind the plug-in's licence check: the calls
    /// each page makes to ApplicationLogic and its grid, on applications imported as the import page does.
    /// </summary>
    public class ApplicationLibraryPageTests : IDisposable
    {
        /// <summary>
        /// One ApplicationLogic serves every call of a test, as a page would use it.
        /// </summary>
        private readonly ApplicationLogic m_logic = new ApplicationLogic();

        public ApplicationLibraryPageTests()
        {
            PageTestConsole.Install();
        }

        public void Dispose()
        {
            PageTestConsole.RemoveImported();
        }

        /// <summary>
        /// This helper assumes that GetAppList finds at least one record for the id and takes the
        /// first one.
        /// </summary>
        private Application app(string i_appId)
        {
            return m_logic.GetAppList(i_appId)[0];
        }

        /// <summary>The application ids of the library list (011's grid) for a type of the view select.</summary>
        private static List<string> listed(AppType i_type)
        {
            // CreateGridView fills the table and both hashtables through ref, so they start as
            // null and empty, and only the returned view is read.
            DataTable table = null;
            Hashtable encryption = new Hashtable(), xml = new Hashtable();
            // The rows are sorted by the application-name column in ascending order, as the list
            // page shows them by default.
            DataView view = new ApplicationGridView().CreateGridView(AppListType.AppList, i_type, new List<long>(), ref table,
                Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_NAME, "ASC", ref encryption, ref xml);
            List<string> ids = new List<string>();
            // Each row's application-id column holds a string, and the test collects those ids to
            // compare by membership.
            foreach (DataRowView row in view) ids.Add((string)row[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_APPLICATIONID]);
            return ids;
        }

        [Fact]
        public void ApplicationList_ShowsTheApplicationsOfTheTypeChosen()
        {
            // The second argument picks the application category: null makes a normal application,
            // and "LoginService" makes a login application.
            string normal = PageTestConsole.ImportApplication("1.0", null);
            string login = PageTestConsole.ImportApplication("1.0", "LoginService");

            // General apps must exclude login applications, login apps must contain only those,
            // and all applications must contain both kinds.
            List<string> general = listed(AppType.GeneralApp), logins = listed(AppType.LoginApp), all = listed(AppType.AllApplication);
            Assert.Contains(normal, general);
            Assert.DoesNotContain(login, general);
            Assert.Contains(login, logins);
            Assert.DoesNotContain(normal, logins);
            Assert.Contains(normal, all);
            Assert.Contains(login, all);
        }

        [Fact]
        public void ApplicationInfo_IsReadForItsDetailPage()
        {
            string appId = PageTestConsole.ImportApplication("2.5", "LoginService");

            Application read = m_logic.GetAppData(app(appId).AppUniqueID);
            Assert.Equal(appId, read.ApplicationID);
            Assert.Equal("2.5", read.AppVersion);
            // The imported application's name is expected to be "App " plus the first eight
            // characters of its id; for example, id "ab12cd34-…" gives "App ab12cd34".
            Assert.Equal("App " + appId.Substring(0, 8), read.AppName);
            // The types are compared through ApplicationTypeToString, which is the form the detail
            // page displays.
            Assert.Equal(ApplicationLogic.ApplicationTypeToString(read.AppType), ApplicationLogic.ApplicationTypeToString(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.MEAPApplicationCategoryType.LoginService));
        }

        /// <summary>The address 014's check builds from what the user typed.</summary>
        private bool servletUrlAccepted(string i_typed)
        {
            // The check keeps WEB_URL_CHECK's scheme and host and puts the HTML-encoded text in as
            // the path; square brackets in the typed text must make the address fail the check.
            UriBuilder uri = new UriBuilder(Constants_ServletUrlDeviceListCtrl.WEB_URL_CHECK);
            uri.Path = DamUIUtility.HtmlEncode(i_typed);
            return m_logic.CheckWebUrlFormat(uri.ToString());
        }

        [Fact]
        public void ServletUrl_IsKeptAndAMalformedOneRefused()
        {
            Application application = app(PageTestConsole.ImportApplication("1.0", null));

            Assert.True(servletUrlAccepted("servlet/start"));
            Assert.Equal(ServletUpdateResult.Success, m_logic.UpdateServletUrlInfo(application.AppUniqueID, "servlet/start"));
            Assert.Equal("servlet/start", m_logic.GetAppData(application.AppUniqueID).ServletURL);

            Assert.False(servletUrlAccepted("servlet/[start]"));
            // A scheme other than the check's own, here ftp, is refused.
            Assert.False(m_logic.CheckWebUrlFormat("ftp://127.0.0.1/servlet"));
            // A key that belongs to no application gives AppNotExists rather than an exception.
            Assert.Equal(ServletUpdateResult.AppNotExists, m_logic.UpdateServletUrlInfo(PageTestConsole.NewId(), "servlet/start"));
        }

        private static Stream settingDataFile(string i_appIds)
        {
            // The header's @ApplicationId line lists comma-separated ids, and each id must match
            // an imported application; "not-an-id" therefore fails, and so does the ".txt" file
            // name used below.
            return new MemoryStream(Encoding.UTF8.GetBytes("@format: 1.0\r\n@author: admin\r\n@LastUpdated: 20260101\r\n@ApplicationId: " + i_appIds
                + "\r\n@ApplicationVersion: 1.0\r\n@ApplicationSignature: sig\r\nkey=value\r\n"));
        }

        [Fact]
        public void SettingDataFile_IsAnalysedSavedAndGivenToApplications()
        {
            string first = PageTestConsole.ImportApplication("1.0", null), second = PageTestConsole.ImportApplication("1.0", null);
            long firstKey = app(first).AppUniqueID, secondKey = app(second).AppUniqueID;

            // 015: the uploaded file is analysed; 050: saved for the ticked application.
            SettingDataFileAddData analysed = m_logic.AnalyzeSettingDataFile(settingDataFile(first + "," + second), "settings.def", "pass");
            Assert.Equal(SettingDataFileAddResult.Success, analysed.OperationResult);
            Assert.Equal(new[] { first, second }, analysed.SettingDataFileClass.AppInfoList.ConvertAll(a => a.ApplicationID).ToArray());
            // Only the first application is ticked, and the saved file's id is then read back from
            // that application's record.
            SettingDataFileAddData saved = m_logic.SaveSettingDataFile(analysed.SettingDataFileClass, analysed.TempFilePath, new List<long> { firstKey }, null, PageTestConsole.USER);
            Assert.Equal(SettingDataFileAddResult.Success, saved.OperationResult);
            // Saving the file removes the temporary copy that the analysis step made.
            Assert.False(File.Exists(analysed.TempFilePath));
            long fileId = m_logic.GetAppData(firstKey).SettingDataFileUniqueID;
            Assert.Equal("settings.def", m_logic.GetSettingDataFile(fileId).FileName);

            // 015 with a file of the list: 050 gives the other application the same file.
            Assert.Equal(Constants_ApplicationListPage.SettingDataSubmitType.Edit, Constants_ApplicationListPage.SettingDataSubmitType.LISTSELECT);
            // Choosing an existing file from the list links it by id without a new upload, so both
            // applications end up with the same SettingDataFileUniqueID.
            Assert.Equal(SettingDataFileAddResult.Success, m_logic.UpdateAppSettingDataFile(new List<long> { secondKey }, fileId).OperationResult);
            Assert.Equal(fileId, m_logic.GetAppData(secondKey).SettingDataFileUniqueID);

            Assert.Equal(SettingDataFileAddResult.InvalidFileError, m_logic.AnalyzeSettingDataFile(settingDataFile(first), "settings.txt", "pass").OperationResult);
            Assert.Equal(SettingDataFileAddResult.InvalidFileError, m_logic.AnalyzeSettingDataFile(settingDataFile("not-an-id"), "settings.def", "pass").OperationResult);
        }

        [Fact]
        public void DeletedApplications_LoseTheirRecordsAndFiles()
        {
            Application application = app(PageTestConsole.ImportApplication("1.0", null));
            // Before deletion the archive can be exported, which shows the file exists.
            Assert.NotNull(new ApplicationFile().Export(application));

            // 011: the ticked rows' keys and archive names.
            m_logic.RemoveFile(new List<long> { application.AppUniqueID }, new List<string> { application.ArchiveName }, new List<int>(), null);

            Assert.Empty(m_logic.GetAppList(application.ApplicationID));
            // After removal, exporting the same application's archive throws
            // SrvcFileNotFoundException, which shows its file is gone as well as its record.
            Assert.Throws<SrvcFileNotFoundException>(() => new ApplicationFile().Export(application));
        }
    }
}
