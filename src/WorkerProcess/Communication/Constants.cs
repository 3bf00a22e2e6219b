namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication
{
    /// <summary>
    /// 定数定義クラス。
    /// </summary>
    internal class Constants
    {
        /// <summary>
        /// The private constructor blocks instantiation, since the class only holds static values.
        /// </summary>
        private Constants()
        {
        }

        /// <summary>
        /// WP情報XMLファイル名
        /// </summary>
        public static readonly string INFORMATION_XML_FILE_NAME = "bin\\Valrotro.Dam.WorkerProcess.CommInformation.xml";

        /// <summary>
        /// WP設定ファイル名
        /// </summary>
        public static readonly string INFORMATION_WP_CONFIG_FILE_NAME = "bin\\ValrotroDam.exe.config";

        /// <summary>
        /// Add要素名
        /// </summary>
        public static readonly string ELEMENT_NAME_ADD = "add";

        /// <summary>
        /// 属性キー名
        /// </summary>
        public static readonly string ATTR_NAME_KEY = "key";

        /// <summary>
        /// 属性値名
        /// </summary>
        public static readonly string ATTR_NAME_VALUE = "value";
    }

    /// <summary>
    /// 対象クラスID。
    /// </summary>
    internal class ClassId
    {
        /// <summary>
        /// The private constructor blocks instantiation, since the class only holds static
        /// identifiers.
        /// </summary>
        private ClassId() { }

        /// <summary>
        /// 対象クラスIDのプロパティ 非タスク生成処理。
        /// </summary>
        public static readonly uint CommunicationNonTaskProcedure = 0x00004000;

        /// <summary>
        /// 対象クラスIDのプロパティ システムタスク行処理。
        /// </summary>
        public static readonly uint CommunicationSystemTaskProcedure = 0x00008000;

        /// <summary>
        /// 対象クラスIDのプロパティ タスク行処理。
        /// </summary>
        public static readonly uint CommunicationTaskProcedure = 0x0000C000;

        /// <summary>
        /// 対象クラスIDのプロパティ 接続。
        /// </summary>
        public static readonly uint Connector = 0x00010000;

        /// <summary>
        /// 対象クラスIDのプロパティ 汎用 クラス。
        /// </summary>
        public static readonly uint Utility = 0x00014000;

       /// <summary>
        /// 対象クラスIDのプロパティ リクエストキュー クラス。
        /// </summary>
        public static readonly uint RequestQueue = 0x00018000;
    }
}
