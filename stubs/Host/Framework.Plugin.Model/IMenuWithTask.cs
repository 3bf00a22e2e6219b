// Stand-in for the console's interface of a menu page that registers tasks
// (Selnevel.ManagementConsole.Framework.Plugin.Model.IMenuWithTask): the menu dispatcher hands
// such a page the request; the page reads the task to edit or recover from the request itself.
namespace Selnevel.ManagementConsole.Framework.Plugin.Model
{
    public interface IMenuWithTask
    {
    }
}
