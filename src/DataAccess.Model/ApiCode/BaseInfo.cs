namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.ApiCode
{
    /// <summary>
    /// BaseInfoクラスのROLogコンポーネントAPIコードの定義
    /// </summary>
    public sealed class BaseInfo
    {
        /// <summary>
        /// The private constructor prevents instantiation. Each API owns a code block and its field
        /// holds the first code in it. ValidateArrayList spans 512 codes (0x0400 to 0x05FF) and the
        /// others span 256 each. No region here covers 0x0900 to 0x09FF.
        /// </summary>
        private BaseInfo() { }

        #region ValidateType //768 - 1023 (0x0300 - 0x03FF)

        /// <summary>
        /// ValidateType API Code
        /// </summary>
        public static readonly uint ValidateType = 0x0300;

        #endregion

        #region ValidateArrayList //1024 - 1535 (0x0400 - 0x05FF)

        /// <summary>
        /// ValidateArrayList API Code
        /// </summary>
        public static readonly uint ValidateArrayList = 0x0400;

        #endregion

        #region TryParse //1536 - 1791 (0x0600 - 0x06FF)

        /// <summary>
        /// TryParse API Code
        /// </summary>
        public static readonly uint TryParse = 0x0600;

        #endregion

        #region ValidateString //1792 - 2047 (0x0700 - 0x07FF)

        /// <summary>
        /// ValidateString API Code
        /// </summary>
        public static readonly uint ValidateString = 0x0700;

        #endregion

        #region ValidateByteArray //2048 - 2303 (0x0800 - 0x08FF)

        /// <summary>
        /// ValidateByteArray API Code
        /// </summary>
        public static readonly uint ValidateByteArray = 0x0800;

        #endregion

        #region ValidateKeyZero //2560 - 2815 (0x0A00 - 0x0AFF)

        /// <summary>
        /// ValidateKeyZero API Code
        /// </summary>
        public static readonly uint ValidateKeyZero = 0x0A00;

        #endregion

    }
}
