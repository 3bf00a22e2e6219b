namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// カウンタ名クラス
    /// </summary>
    public sealed class CounterName
    {
        /// <summary>
        /// Holds only static members. The strings are counter names and are compared as exact text,
        /// so the spelling and the underscores must stay unchanged.
        /// </summary>
        private CounterName() { }

        /// <summary>
        /// FreeRegister1    フリーレジスタ1
        /// </summary>
        public static readonly string FREEREGISTER1 = "FreeRegister1";

        /// <summary>
        /// FreeRegister2    "フリーレジスタ2"
        /// </summary>
        public static readonly string FREEREGISTER2 = "FreeRegister2";

        /// <summary>
        /// FreeRegister3    "フリーレジスタ3"
        /// </summary>
        public static readonly string FREEREGISTER3 = "FreeRegister3";

        /// <summary>
        /// FreeRegister4    "フリーレジスタ4"
        /// </summary>
        public static readonly string FREEREGISTER4 = "FreeRegister4";

        /// <summary>
        /// FreeRegister5    "フリーレジスタ5"
        /// </summary>
        public static readonly string FREEREGISTER5 = "FreeRegister5";

        /// <summary>
        /// FreeRegister6    "フリーレジスタ6"
        /// </summary>
        public static readonly string FREEREGISTER6 = "FreeRegister6";

        /// <summary>
        /// FreeRegister7    "フリーレジスタ7"
        /// </summary>
        public static readonly string FREEREGISTER7 = "FreeRegister7";

        /// <summary>
        /// FreeRegister8    "フリーレジスタ8"
        /// </summary>
        public static readonly string FREEREGISTER8 = "FreeRegister8";

        /// <summary>
        /// FreeRegister9    "フリーレジスタ9"
        /// </summary>
        public static readonly string FREEREGISTER9 = "FreeRegister9";

        /// <summary>
        /// FreeRegister10    "フリーレジスタ10"
        /// </summary>
        public static readonly string FREEREGISTER10 = "FreeRegister10";

        /// <summary>
        /// FreeRegister11    "フリーレジスタ11"
        /// </summary>
        public static readonly string FREEREGISTER11 = "FreeRegister11";

        /// <summary>
        /// FreeRegister12    "フリーレジスタ12"
        /// </summary>
        public static readonly string FREEREGISTER12 = "FreeRegister12";

        /// <summary>
        /// MaximumPrintedImpressions    通常用紙印刷の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMPRINTEDIMPRESSIONS = "MaximumPrintedImpressions";

        /// <summary>
        /// MaximumPrintedImpressionsBW    モノクロ通常用紙印刷の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMPRINTEDIMPRESSIONS_BW = "MaximumPrintedImpressions_BW";

        /// <summary>
        /// MaximumPrintedImpressionsBWSmall    モノクロ小サイズ通常用紙印刷の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMPRINTEDIMPRESSIONS_BW_SMALL = "MaximumPrintedImpressions_BW_Small";

        /// <summary>
        /// MaximumPrintedImpressionsBWLarge    モノクロ大サイズ通常用紙印刷の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMPRINTEDIMPRESSIONS_BW_LARGE = "MaximumPrintedImpressions_BW_Large";

        /// <summary>
        /// MaximumPrintedImpressionsColor    マルチカラー通常用紙印刷の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMPRINTEDIMPRESSIONS_COLOR = "MaximumPrintedImpressions_Color";

        /// <summary>
        /// MaximumPrintedImpressionsColorSmall    マルチカラー小サイズ通常用紙印刷の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMPRINTEDIMPRESSIONS_COLOR_SMALL = "MaximumPrintedImpressions_Color_Small";

        /// <summary>
        /// MaximumPrintedImpressionsColorLarge    マルチカラー大サイズ通常用紙印刷の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMPRINTEDIMPRESSIONS_COLOR_LARGE = "MaximumPrintedImpressions_Color_Large";

        /// <summary>
        /// MaximumPrintedImpressionsUniColor    ユニモノクロ通常用紙印刷の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR = "MaximumPrintedImpressions_UniColor";

        /// <summary>
        /// MaximumPrintedImpressionsUniColorSmall    ユニモノクロ小サイズ通常用紙印刷の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_SMALL = "MaximumPrintedImpressions_UniColor_Small";

        /// <summary>
        /// MaximumPrintedImpressionsUniColorLarge    ユニモノクロ大サイズ通常用紙印刷の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_LARGE = "MaximumPrintedImpressions_UniColor_Large";

        /// <summary>
        /// MaximumScannedImpressions    通常用紙スキャンの印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMSCANNEDIMPRESSIONS = "MaximumScannedImpressions";

        /// <summary>
        /// MaximumScannedImpressionsBW    モノクロ通常用紙スキャンの印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMSCANNEDIMPRESSIONS_BW = "MaximumScannedImpressions_BW";

        /// <summary>
        /// MaximumScannedImpressionsColor    マルチカラー通常用紙スキャンの印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMSCANNEDIMPRESSIONS_COLOR = "MaximumScannedImpressions_Color";

        /// <summary>
        /// MaximumColorScan1    カラー用紙スキャン１の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMCOLORSCAN1 = "MaximumColorScan1";

        /// <summary>
        /// MaximumColorScan2    カラー用紙スキャン２の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMCOLORSCAN2 = "MaximumColorScan2";

        /// <summary>
        /// MaximumColorScan3    カラー用紙スキャン３の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMCOLORSCAN3 = "MaximumColorScan3";

        /// <summary>
        /// MaximumColorScan4    カラー用紙スキャン４の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMCOLORSCAN4 = "MaximumColorScan4";

        /// <summary>
        /// MaximumBWScan1    モノクロ用紙スキャン１の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMBWSCAN1 = "MaximumBWScan1";

        /// <summary>
        /// MaximumBWScan2    モノクロ用紙スキャン２の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMBWSCAN2 = "MaximumBWScan2";

        /// <summary>
        /// MaximumBWScan3    モノクロ用紙スキャン３の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMBWSCAN3 = "MaximumBWScan3";

        /// <summary>
        /// MaximumBWScan4    モノクロ用紙スキャン４の印刷可能枚数
        /// </summary>
        public static readonly string MAXIMUMBWSCAN4 = "MaximumBWScan4";

    }
}
