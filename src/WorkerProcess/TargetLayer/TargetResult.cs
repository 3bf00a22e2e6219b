namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    /// <summary>
    ///  a TargetLayer Result class
    /// </summary>
    public class TargetResult
    {
        /// <summary>
        /// default constructor
        /// </summary>
        public TargetResult()
            : base()
        {
        }
    }
}
