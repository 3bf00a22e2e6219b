
/*
 * Supplies two uint codes from one class value: Constract with nothing OR-ed in, and
 * CreateTargetAndCommand with 0x0100.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// SubRequestDeleteSettingαΚAPIαΐΞΤ
	/// </summary>
	internal class SubRequestDeleteSetting
	{
		private SubRequestDeleteSetting()
		{
		}
        
		public static readonly uint Constract				= ClassId.SubRequestDeleteSetting | 0x00;
		public static readonly uint CreateTargetAndCommand  = ClassId.SubRequestDeleteSetting | 0x0100;
	}
}
