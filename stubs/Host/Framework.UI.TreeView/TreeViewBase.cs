// Stand-in for the console's tree view (Selnevel.ManagementConsole.Framework.UI.TreeView): the device group tree.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selnevel.ManagementConsole.Framework.UI.TreeView
{
    public partial class TreeViewBase : WebControl, INamingContainer
    {
    }

    public partial class TreeComponentEventArgs : EventArgs
    {
    }
}
