// Stand-in for the console's task scheduler (Selnevel.ManagementConsole.Framework.Task): hands each due run
// of a registered task to the plug-in's task service (ITaskServiceServer: Execute, KeepAlive, Terminate) and
// keeps the console's record of runs (ExecutedTask) up to date with what the service answers.
// A run is due when it was queued as waiting (TaskServiceProxy.Execute, "run now" in a wizard), or when a
// registered task's start time has passed and it has no run yet.
using System;
using System.Collections.Generic;
using System.IO;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model;

namespace Selnevel.ManagementConsole.Framework.Scheduler
{
    public class TaskScheduler : MarshalByRefObject
    {
        private ITaskServiceServer m_service;

        /// <summary>Loads the plug-in's task service by its type name ("Type, Assembly"), as the console does.</summary>
        public void Load(string i_serviceTypeName)
        {
            Type type = Type.GetType(i_serviceTypeName, true);
            m_service = (ITaskServiceServer)Activator.CreateInstance(type);
        }

        /// <summary>Hands every due run to the task service; returns the ids of the runs handed over.</summary>
        public List<int> RunDue()
        {
            ExecutedTask runs = new ExecutedTask();
            List<ExecutedTaskInfo> all = runs.GetAll();
            List<ExecutedTaskInfo> due = all.FindAll(r => r.Status == ExecutedTaskStatus.Waiting);

            foreach (int taskId in RegisteredTaskIds())
            {
                RegisteredTaskInfo task = new RegisteredTask().Get(taskId);
                if (task == null || task.Immediate || task.StartTime == DateTime.MinValue || task.StartTime > DateTime.Now) continue;
                if (all.Exists(r => r.LocalTaskIds.RegisteredTaskId == taskId)) continue;
                ExecutedTaskInfo run = new ExecutedTaskInfo();
                run.LocalTaskIds.RegisteredTaskId = taskId;
                run.TaskName = task.TaskName;
                run.Comment = task.Comment;
                run.StartTime = DateTime.Now;
                runs.Add(run);
                due.Add(run);
            }

            List<int> handed = new List<int>();
            foreach (ExecutedTaskInfo run in due)
            {
                run.StartTime = DateTime.Now;
                ExecutedTaskInfo answer = m_service.Execute(run);
                Store(run, answer.Status);
                handed.Add(run.LocalTaskIds.ExecutedTaskId);
            }
            return handed;
        }

        /// <summary>Asks the task service about every executing run; a run it no longer knows has failed.</summary>
        public void KeepAlive()
        {
            foreach (ExecutedTaskInfo run in new ExecutedTask().GetAll())
            {
                if (run.Status != ExecutedTaskStatus.Executing && run.Status != ExecutedTaskStatus.Terminating) continue;
                ExecutedTaskInfo answer = m_service.KeepAlive(Copy(run));
                // The worker reports the end of a run itself (TaskServiceProxy.NotifyTermination): read the record again.
                ExecutedTaskInfo now = new ExecutedTask().Get(run.LocalTaskIds.ExecutedTaskId);
                if (now.Status == run.Status && answer.Status == ExecutedTaskStatus.Error)
                {
                    Store(now, ExecutedTaskStatus.Error);
                }
            }
        }

        /// <summary>Asks the task service to stop a run (the user's "terminate"); returns the status it answers.</summary>
        public string Terminate(int i_executedTaskId)
        {
            ExecutedTaskInfo run = new ExecutedTask().Get(i_executedTaskId);
            if (run == null) throw new ArgumentException("No task run " + i_executedTaskId, "i_executedTaskId");
            ExecutedTaskInfo answer = m_service.Terminate(Copy(run));
            ExecutedTaskInfo now = new ExecutedTask().Get(i_executedTaskId);
            if (now.Status == ExecutedTaskStatus.Executing || now.Status == ExecutedTaskStatus.Waiting)
            {
                Store(now, answer.Status);
            }
            return answer.Status.ToString();
        }

        /// <summary>Runs the system task's terminate (the plug-in stops); returns the status it answers.</summary>
        public string TerminateSystemTask()
        {
            ExecutedTaskInfo run = new ExecutedTaskInfo();
            run.TaskName = "system task";
            run.StartTime = DateTime.Now;
            new ExecutedTask().Add(run);
            ExecutedTaskInfo answer = m_service.Terminate(Copy(run));
            Store(run, answer.Status);
            return answer.Status.ToString();
        }

        /// <summary>The run's current status code (see ExecutedTaskStatus).</summary>
        public string GetStatus(int i_executedTaskId)
        {
            ExecutedTaskInfo run = new ExecutedTask().Get(i_executedTaskId);
            return run == null ? null : run.Status.ToString();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        private static void Store(ExecutedTaskInfo i_run, ExecutedTaskStatus i_status)
        {
            ExecutedTask runs = new ExecutedTask();
            // The worker may already have reported the end of the run: keep a final status it stored.
            ExecutedTaskInfo now = runs.Get(i_run.LocalTaskIds.ExecutedTaskId);
            if (now != null && now.Status != i_run.Status && now.Status != ExecutedTaskStatus.Waiting && now.Status != ExecutedTaskStatus.Executing)
            {
                return;
            }
            i_run.Status = i_status;
            if (i_status != ExecutedTaskStatus.Executing && i_status != ExecutedTaskStatus.Terminating)
            {
                i_run.EndTime = DateTime.Now;
            }
            runs.Update(i_run);
        }

        private static ExecutedTaskInfo Copy(ExecutedTaskInfo i_run)
        {
            ExecutedTaskInfo copy = new ExecutedTaskInfo();
            copy.LocalTaskIds.RegisteredTaskId = i_run.LocalTaskIds.RegisteredTaskId;
            copy.LocalTaskIds.ExecutedTaskId = i_run.LocalTaskIds.ExecutedTaskId;
            copy.ClientTaskIds.RegisteredTaskId = i_run.ClientTaskIds.RegisteredTaskId;
            copy.ClientTaskIds.ExecutedTaskId = i_run.ClientTaskIds.ExecutedTaskId;
            copy.Status = i_run.Status;
            copy.TaskName = i_run.TaskName;
            copy.Comment = i_run.Comment;
            copy.StartTime = i_run.StartTime;
            return copy;
        }

        private static IEnumerable<int> RegisteredTaskIds()
        {
            string folder = System.Configuration.ConfigurationManager.AppSettings["RegisteredTaskFolder"];
            folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrEmpty(folder) ? "RegisteredTasks" : folder);
            List<int> ids = new List<int>();
            if (!Directory.Exists(folder)) return ids;
            foreach (string path in Directory.GetFiles(folder, "*.xml"))
            {
                int id;
                if (int.TryParse(Path.GetFileNameWithoutExtension(path), out id)) ids.Add(id);
            }
            ids.Sort();
            return ids;
        }
    }
}
