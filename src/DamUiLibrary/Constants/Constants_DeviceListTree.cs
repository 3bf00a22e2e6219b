namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
	/// <summary>
	/// Constants_DeviceListTree の概要の説明です。
	/// </summary>
    public sealed class Constants_DeviceListTree
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private Constants_DeviceListTree()
        {
        }

        /// <summary>
        /// 画像ファイル名 list_dev_g_na.gif
        /// </summary>
        public static readonly string Image_list_dev_g_na = "list_dev_g_na.gif";

        /// <summary>
        /// 画像ファイル名 ImagePath_list_dev_g.gif
        /// </summary>
        public static readonly string ImagePath_list_dev_g = "list_dev_g.gif";

        /// <summary>
        /// 画像ファイル名 ImagePath_tree_Group.gif
        /// </summary>
        public static readonly string ImagePath_tree_Group = "tree_Group.gif";

        /// <summary>
        /// 画像ファイル名 ImagePath_tree_collapsed.gif
        /// </summary>
        public static readonly string ImagePath_tree_collapsed = "tree_collapsed.gif";

        /// <summary>
        /// 画像ファイル名 ImagePath_tree_expanded.gif
        /// </summary>
        public static readonly string ImagePath_tree_expanded = "tree_expanded.gif";

        /// <summary>
        /// 画像ファイル名 ImagePath_tree_null.gif
        /// </summary>
        public static readonly string ImagePath_tree_null = "tree_null.gif";

        /// <summary>
        /// Unlike the entries above, this is a CSS class name, not an image file name.
        /// </summary>
        public static readonly string Css_ActiveTreeItem = "ActiveTreeItem";

    }
}
