namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.CommandQueue
{
    /// <summary>
    /// Defines the possible values allowed for command priorities
    /// </summary>
    public enum CommandPriority
    {
        /// <summary>
        /// Values are spaced by 100, so a command can state an integer between two named levels.
        /// </summary>
        Lowest = -400,
        ConsiderablyLow = -300,
        Low = -200,
        SlightlyLow = -100,
        Normal = 0,
        SlightlyHigh = 100,
        High = 200,
        ConsiderablyHigh = 300,
        Highest = 400,
        Extra = 500
    }

    /// <summary>
    /// Defines behavior of the library command
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// Priority of the command
        /// </summary>
        int Priority
        {
            // An int rather than CommandPriority, so any value may be returned, not only the named
            // levels.
            get;
        }

        /// <summary>
        /// Flag to indicate if this command needs to be executed
        /// serially
        /// </summary>
        bool SessionLimit
        {
            // True asks the queue to run this command on its own rather than alongside others.
            get;
        }

        /// <summary>
        /// Executes the command
        /// </summary>
        void Execute();
    }
}
