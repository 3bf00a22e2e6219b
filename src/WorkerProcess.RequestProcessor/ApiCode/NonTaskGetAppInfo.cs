
/*
 * Supplies two uint codes: the class value alone for Constract, and the class value with 0x0100
 * OR-ed in for CreateSubRequestData.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// NonTaskGetAppInfo ΙAPI αΐΞΤ
	/// </summary>
	internal class NonTaskGetAppInfo
	{
		private NonTaskGetAppInfo()
		{
		}
        
		public static readonly uint Constract				= ClassId.NonTaskGetAppInfo | 0x00;
		public static readonly uint CreateSubRequestData	= ClassId.NonTaskGetAppInfo | 0x0100;
	}
}
