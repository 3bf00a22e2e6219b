// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.Constraint.CodeDataDefinition.DefineValue of the
// console (host): code values of the device search conditions. The device kinds, colour and paper size
// follow the plug-in's DefinitionDBInfo (Filter_DevType_*, Filter_Color_*, Filter_PaperSize_*, PRODUCTTYPE*).
namespace Selnevel.ManagementConsole.Plugin.Common.Srvc.Constraint.CodeDataDefinition
{
    public static partial class DefineValue
    {
        /// <summary>A device function condition: the function is present / absent.</summary>
        public const int ENABLE = 1;
        public const int DISABLE = 0;

        /// <summary>Device kind chosen in a search condition.</summary>
        public const int DEVICE_TYPE_MF = 1;
        public const int DEVICE_TYPE_LIPS = 2;
        public const int DEVICE_TYPE_CAPS = 3;

        /// <summary>Colour condition: colour devices.</summary>
        public const int COLOR_COLOR = 2;

        /// <summary>Largest paper condition: A3 / tabloid.</summary>
        public const int MAX_PAPER_TABLOID = 1;

        /// <summary>Product types of the console's device table (and their sleep-capable kinds).</summary>
        public const int PRODUCT_TYPE_MFP = 8;
        public const int PRODUCT_TYPE_MFP_SLEEP = 13;
        public const int PRODUCT_TYPE_LBP = 3;
        public const int PRODUCT_TYPE_LBP_SLEEP = 11;
        public const int PRODUCT_TYPE_CAPS = 4;
        public const int PRODUCT_TYPE_CAPS_SLEEP = 12;

        /// <summary>Group id that stands for all groups.</summary>
        public const int GROUP_ALL_GROUP = -1;
    }
}
