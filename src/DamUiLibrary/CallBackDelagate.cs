/*
 * Declares one callback signature that takes a flag and a file name.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary
{
	public delegate void HasSameLicName(bool hasSameLicName, string sameFileName);
}
