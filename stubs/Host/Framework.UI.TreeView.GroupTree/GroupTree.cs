// Stand-in for the console's device group tree control (Selnevel.ManagementConsole.Framework.UI.TreeView.GroupTree.GroupTree):
// the tree view the console uses for its device groups.
namespace Selnevel.ManagementConsole.Framework.UI.TreeView.GroupTree
{
    public partial class GroupTree : TreeViewBase
    {
    }
}
