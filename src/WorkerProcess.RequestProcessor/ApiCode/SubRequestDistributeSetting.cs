
/*
 * Supplies two uint codes from one class value; the static readonly fields are set once, before
 * the class is first used, and cannot be reassigned afterwards.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// SubRequestDistributeSettingΙAPI
	/// </summary>
	internal class SubRequestDistributeSetting
	{
		private SubRequestDistributeSetting()
		{
		}
        
		public static readonly uint Constract				= ClassId.SubRequestDistributeSetting | 0x00;
		public static readonly uint CreateTargetAndCommand	= ClassId.SubRequestDistributeSetting | 0x0100;
	}
}
