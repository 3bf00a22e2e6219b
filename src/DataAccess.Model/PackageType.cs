namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// パッケージ種別
    /// </summary>
    public enum PackageType
    {
        /// <summary>
        /// 不明
        /// </summary>
        UnKnown = 0,

        /// <summary>
        /// ライセンスパッケージ
        /// </summary>
        LicensePackage = 1,
    }
}
