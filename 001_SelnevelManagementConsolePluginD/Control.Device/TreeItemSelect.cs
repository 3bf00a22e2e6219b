namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device
{
    /// <summary>Tells the device select control which group of the group tree the user picked (0: all).</summary>
    public delegate void TreeItemSelect(int i_id);
}
