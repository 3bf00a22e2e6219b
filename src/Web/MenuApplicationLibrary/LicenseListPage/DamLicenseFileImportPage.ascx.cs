namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationLibrary.LicenseListPage
{
    using System.Web;

    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationLibrary.ApplicationListPage;

    ///<summary>
    ///ファイル インポートコントロール (licence files): the application list's file import control
    ///DamApplicationFileImportPage (which shows the licence title outside the application list),
    ///saving through LicenseLogic
    ///</summary>
    public class DamLicenseFileImportPage : DamApplicationFileImportPage
    {
        /// <summary>The resource key of the message for a blank file name.</summary>
        protected override string FileEmptyMessageKey {
            get { return "FileImport_Validation_LicenseFileEmpty"; }
        }

        /// <summary>Saves the imported licence file.</summary>
        protected override ImportResult SaveImportFileInfo(HttpPostedFile i_file, ref int io_count) {
            LicenseLogic license = new LicenseLogic();
            return license.SaveImportFileInfo(i_file, this.Page, Request, ref io_count);
        }

        /// <summary>
        /// 編集内容の保存 (as the licence list calls it, with ref arguments)
        /// </summary>
        /// <param name="io_importCount">import count</param>
        /// <param name="io_importResult">import result</param>
        /// <returns>入力エラーがあった場合 true</returns>
        public bool SaveImportData(ref int io_importCount, ref ImportResult io_importResult) {
            return SaveImportData(out io_importCount, out io_importResult);
        }
    }
}
