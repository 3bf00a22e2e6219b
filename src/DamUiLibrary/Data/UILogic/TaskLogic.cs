using System;

using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;

using Task = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task;
using TaskBLL = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Task;
using EnumTaskLogic = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.ApiCode.TaskLogic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic
{
    /// <summary>
    /// Wraps the task data layer for the task wizards: the details of a task the plug-in keeps
    /// beside the console's registered task of the same id. Each call traces entry and exit, and
    /// any failure other than SrvcException is logged and rethrown as SrvcGeneralException tagged
    /// with this module and method.
    /// </summary>
    public class TaskLogic
    {
        //=================================================================
        // Constructor
        //=================================================================
        /// <summary>
        /// Constructor
        /// </summary>
        public TaskLogic()
        {
            SrvcTrace.TraceStart(typeof(TaskLogic), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Get the task data of a registered task (the details the plug-in keeps for it).
        /// </summary>
        /// <returns>TaskData; its TaskInfo is null when the plug-in keeps no details for the id</returns>
        public TaskData GetTaskDataFromDB(int i_taskId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());

            TaskData data = new TaskData();
            try
            {
                data.TaskInfo = new TaskBLL().Get(i_taskId);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DamUiLibrary, EnumTaskLogic.GetTaskDataFromDB, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }

            return data;
        }

        /// <summary>
        /// Store the task data of a registered task: the details are added under the registered
        /// task's id the first time and replaced afterwards.
        /// </summary>
        public void SetTaskData(TaskData i_taskData)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());

            try
            {
                if (i_taskData == null || i_taskData.TaskInfo == null)
                {
                    throw new SrvcNullReferenceException(ModuleErrId.DamUiLibrary, EnumTaskLogic.SetTaskData, "task data is null.");
                }
                TaskBLL bll = new TaskBLL();
                if (bll.Get(i_taskData.TaskInfo.TaskID) == null)
                {
                    bll.Add(i_taskData.TaskInfo);
                }
                else
                {
                    bll.Set(i_taskData.TaskInfo);
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DamUiLibrary, EnumTaskLogic.SetTaskData, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Check whether a run of the registered task is executing now.
        /// </summary>
        /// <returns>true while a run of the task executes or is being terminated</returns>
        public bool CheckIsExecutingTask(int i_taskId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());

            try
            {
                return new ExecutedTask().IsExecuting(i_taskId);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DamUiLibrary, EnumTaskLogic.CheckIsExecutingTask, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Get the name the task setting step shows for a task being edited or copied: the name of
        /// the console's registered task, or the name the task data holds when the console has no
        /// task of that id (yet).
        /// </summary>
        public void GetTaskName(TaskData i_taskData, out string o_taskName)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());

            o_taskName = i_taskData == null ? string.Empty : i_taskData.TaskName;
            try
            {
                if (i_taskData != null && i_taskData.TaskInfo != null && i_taskData.TaskInfo.TaskID != 0)
                {
                    RegisteredTaskInfo info = new RegisteredTask().Get(i_taskData.TaskInfo.TaskID);
                    if (info != null)
                    {
                        o_taskName = info.TaskName;
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DamUiLibrary, EnumTaskLogic.GetTaskName, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }
        }
    }
}
