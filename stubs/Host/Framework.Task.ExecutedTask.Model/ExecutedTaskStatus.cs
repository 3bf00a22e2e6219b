// Stand-in for Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model.ExecutedTaskStatus of the console (host):
// the state of a task run, and its one-letter form (ToChar) as the console stores and traces it.
namespace Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model
{
    public enum ExecutedTaskStatus
    {
        Waiting,
        Executing,
        Success,
        Warning,
        Error,
        Skipped,
        Terminating,
        Terminated,
    }

    public static partial class ExecutedTaskStatusExtension
    {
        public static char ToChar(this ExecutedTaskStatus i_status)
        {
            switch (i_status)
            {
                case ExecutedTaskStatus.Waiting: return 'W';
                case ExecutedTaskStatus.Executing: return 'X';
                case ExecutedTaskStatus.Success: return 'S';
                case ExecutedTaskStatus.Warning: return 'A';
                case ExecutedTaskStatus.Error: return 'E';
                case ExecutedTaskStatus.Skipped: return 'K';
                case ExecutedTaskStatus.Terminating: return 'G';
                default: return 'T';
            }
        }
    }
}
