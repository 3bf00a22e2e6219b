/*
 * Declares the installation steps: running SQL script files, checking the database at each schema
 * level, reading and writing the stored plug-in version, and moving data forward from earlier
 * versions. For each earlier version, named by its suffix, there is a group of migrate calls for
 * beginning, data, termination and error handling. The unsuffixed group also has MigrateTask. The
 * _from202 group has only data and error steps. The interface fixes no call order.
 */
using System.Collections;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL
{
    /// <summary>
    /// Data layer of the plug-in's installation: database scripts, version checks and the
    /// migration of data from earlier versions.
    /// </summary>
    public interface IInstaller
    {
        /// <summary>
        /// ArrayList is untyped, so the signature does not check what each element of i_FilePathes
        /// holds.
        /// </summary>
        void SqlScriptExecuter(ArrayList i_FilePathes);
        bool CheckDataBase();
        bool CheckDataBase_V1();
        bool CheckDataBase_V110();
        bool CheckDataBase_V200();
        bool CheckDataBase_V201();
        bool CheckDataBase_V202();
        bool CheckDataBase_V203();
        PluginVersion GetPluginVersion();
        void SetPluginVersion(PluginVersion i_Version);
        List<DeviceAuthentication> GetUseNowAuthModelList();
        void MigrateBeginning();
        void MigrateData();
        void MigrateTask();
        void MigrateTermination();
        void MigrateErrorProcess();
        void MigrateBeginning_from110();
        void MigrateData_from110();
        void MigrateTermination_from110();
        void MigrateErrorProcess_from110();
        void MigrateBeginning_from200();
        void MigrateData_from200();
        void MigrateTermination_from200();
        void MigrateErrorProcess_from200();
        void MigrateBeginning_from201();
        void MigrateData_from201();
        void MigrateTermination_from201();
        void MigrateErrorProcess_from201();
        void MigrateData_from202();
        void MigrateErrorProcess_from202();
        void MigrateBeginning_from203();
        void MigrateData_from203();
        void MigrateTermination_from203();
        void MigrateErrorProcess_from203();
    }
}
