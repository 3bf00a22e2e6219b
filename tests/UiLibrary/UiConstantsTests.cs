using System;
using System.Linq;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Xunit;

namespace Valrotro.Dam.Tests.UiLibrary
{
    /// <summary>Rules of 070's Constants_Common that the pages rest on.</summary>
    public class UiConstantsTests
    {
        [Fact]
        public void NamesThatControlsSendAndPagesHandleAreTheSameValue()
        {
            // A list control asks its page for a change under one name; the page switches on another.
            Assert.Equal(Constants_Common.ChangePageID.ImportFilePage, Constants_Common.ChangePageID.IMPORTOTHER);
            Assert.Equal(Constants_Common.ChangePageID.SettingDataFileAddPage, Constants_Common.ChangePageID.UPDATECSRFILE);
            Assert.Equal(Constants_Common.ChangePageID.ServletUrlPage, Constants_Common.ChangePageID.SetServletUrl);
            Assert.Equal(Constants_Common.ChangePageID.BackupFileImportPage, Constants_Common.ChangePageID.ID_ImportWizard);
            Assert.Equal(Constants_Common.ChangePageID.BackupFileExportPage, Constants_Common.ChangePageID.ID_ExportWizard);
            Assert.Equal(Constants_Common.ChangePageID.PageUpdateResult, Constants_Common.ChangePageID.COMPLETE_BATCHPROCESSING);
            Assert.Equal(Constants_Common.ChangePageID.FileImport, Constants_Common.ChangePageID.LICENSE_INFO);
            Assert.Equal(Constants_Common.ChangePageID.WLSAuthSetPage, Constants_Common.ChangePageID.WLS_WLSSETTING);
            Assert.NotEqual(Constants_Common.ChangePageID.ImportFilePage, Constants_Common.ChangePageID.SettingDataFileAddPage);

            // The two halves of the WLS control keep one error list under both spellings.
            Assert.Equal(Constants_Common.WlsErrorType.DomainError, Constants_Common.WlsErrorType.DemainNetBiosName);
            Assert.Equal(Constants_Common.WlsErrorType.DAPasswordError, Constants_Common.WlsErrorType.DAPassword);
            Assert.NotEqual(Constants_Common.WlsErrorType.DAAccount, Constants_Common.WlsErrorType.DAPassword);

            // A wizard with nothing in view state runs as a new task.
            Assert.Equal(Constants_Common.TaskMode.NewTask, default(Constants_Common.TaskMode));
            Assert.Equal(Constants_Common.TaskMode.EDIT_TASK, Constants_Common.TaskMode.EditMode);
            Assert.NotEqual(Constants_Common.TaskMode.EditTask, Constants_Common.TaskMode.RecoverTask);
        }

        [Fact]
        public void TypeNamesUsedAsListKeysAndQueryValuesStayDistinct()
        {
            // The pages key their lists and query strings with ToString() of these enums, which
            // only gives the member's own name when no two members share a value.
            foreach (Type type in new[] { typeof(Constants_Common.AppType), typeof(Constants_Common.LicType) })
            {
                foreach (string name in Enum.GetNames(type))
                {
                    Assert.Equal(name, Enum.Parse(type, name).ToString());
                }
                Assert.Equal(Enum.GetNames(type).Length, Enum.GetValues(type).Cast<int>().Distinct().Count());
            }
        }
    }
}
