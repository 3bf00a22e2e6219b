/*
 * Three plugin status values, numbered 0, 1 and 2 in declaration order.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    public enum PluginStatus
    {
        Success,
        Install,
        Migration
    }
}
