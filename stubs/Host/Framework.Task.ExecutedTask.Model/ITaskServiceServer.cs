// Stand-in for Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model.ITaskServiceServer of the console (host):
// what a plug-in's task service offers the console's task scheduler.
namespace Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model
{
    public interface ITaskServiceServer
    {
        ExecutedTaskInfo Execute(ExecutedTaskInfo i_taskInfo);

        ExecutedTaskInfo KeepAlive(ExecutedTaskInfo i_taskInfo);

        ExecutedTaskInfo Terminate(ExecutedTaskInfo i_task);

        bool OnDelete(int i_registeredTaskId);

        string ToSerializedParameter(int i_registeredTaskId);
    }
}
