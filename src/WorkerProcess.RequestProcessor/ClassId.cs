/*
 * Holds the 32-bit class identifiers of the request layer as static readonly fields in a class
 * that cannot be instantiated. Every value shown is a serial number multiplied by 0x4000, that is,
 * shifted left 14 bits. So RequestBase at 0x14000 carries serial 5, and TaskStopApp at 0x4C000
 * carries serial 19. The fields are listed mostly in serial order; NonTaskReqBase is placed out of
 * that order.
 */
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// クラス識別子
    /// クラス識別子＝モジュール内グループ番号(6bit)＋モジュール内クラスグループ連番(10bit)
    /// </summary>
    internal class ClassId
    {
        /// <summary>
        /// The private constructor leaves the type usable only through its static fields.
        /// </summary>
        private ClassId()
        {
        }

        #region グループ０
        /// <summary>
        /// Serial 1 (0x4000 = 1 × 0x4000); each following field adds another 0x4000 unless a serial
        /// is skipped.
        /// </summary>
        public static readonly uint Disposer = 0x00004000;
        public static readonly uint ItemBase = 0x00008000;
        public static readonly uint NonTaskDeviceAuth = 0x0000C000;
        public static readonly uint NonTaskManager = 0x00010000;
        /// <summary>
        /// NonTaskReqBase takes serial 0x2C (0xB0000), the next one after the largest in use, so it
        /// stays apart from RequestBase at 0x14000.
        /// </summary>
        public static readonly uint NonTaskReqBase = 0x000B0000;
        public static readonly uint RequestBase = 0x00014000;
        public static readonly uint RequestProcessor = 0x00018000;
        public static readonly uint SubRequestBase = 0x0001C000;
        public static readonly uint SubRequestDeviceAuth = 0x00020000;
        public static readonly uint SubRequestGetInfo = 0x00024000;
        public static readonly uint SubRequestOperateApplication = 0x00028000;
        public static readonly uint SubRequestSendLicense = 0x0002C000;
        public static readonly uint Target = 0x00030000;
        /// <summary>
        /// Serials need not be consecutive: Target holds 12 (0x30000) and this field holds 14
        /// (0x38000), so 13 is not used in this class.
        /// </summary>
        public static readonly uint TaskInstallApp = 0x00038000;
        public static readonly uint TaskManager = 0x0003C000;
        public static readonly uint TaskRequestBase = 0x00044000;
        public static readonly uint TaskStartApp = 0x00048000;
        public static readonly uint TaskStopApp = 0x0004C000;
        public static readonly uint TaskUninstallApp = 0x00050000;
        public static readonly uint TaskUpdateLicense = 0x00054000;
        public static readonly uint NonTaskGetAppInfo = 0x00058000;
        public static readonly uint NonTaskExportFileData = 0x0005C000;
        public static readonly uint SubRequestExportFileData = 0x00060000;
        public static readonly uint FileTarget = 0x00064000;
        public static readonly uint FileSubRequestBase = 0x00068000;
        public static readonly uint NonTaskImportFileData = 0x0006C000;
        public static readonly uint SubRequestImportFileData = 0x00070000;
        /// <summary>
        /// Serial 31; the values for serials 29 and 30 (0x74000 and 0x78000) are not assigned to
        /// any field here.
        /// </summary>
        public static readonly uint NonTaskBackupDetail = 0x0007C000;
        public static readonly uint SubRequestBackupDetail = 0x00080000;
        public static readonly uint NonTaskMigration = 0x00084000;
        public static readonly uint SubRequestMigration = 0x00088000;
        public static readonly uint MigrateTarget = 0x0008C000;
        public static readonly uint TaskDistributeSetting = 0x00090000;
        public static readonly uint SubRequestDistributeSetting = 0x00094000;
        public static readonly uint TaskDeleteSetting = 0x00098000;
        public static readonly uint SubRequestDeleteSetting = 0x0009C000;
        /// <summary>
        /// The largest serial used here is 0x2C (44), well under the 1023 that ten bits allow.
        /// </summary>
        public static readonly uint TaskBackup = 0x000A8000;
        /// <summary>
        /// Serial 0x2B (43), one below NonTaskReqBase. Because these are readonly fields rather
        /// than const, they cannot be used as case labels in a switch.
        /// </summary>
        public static readonly uint SubRequestBackup = 0x000AC000;
        #endregion
    }
}
