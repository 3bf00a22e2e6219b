// Stand-in for the console's device group tree control (Selnevel.ManagementConsole.Framework.UI.TreeView.GroupTree.GroupTree).
namespace Selnevel.ManagementConsole.Framework.UI.TreeView.GroupTree
{
    public partial class GroupTree : TreeViewBase
    {
    }
}
