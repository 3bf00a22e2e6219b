/*
 * Declares the setting data file operations: storing a file record and getting back a long,
 * listing the files of one application id, fetching several files by key, and removing files by
 * key.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL
{
    /// <summary>
    /// Data layer of the application setting data files (tables DamSettingDataFile, DamSettingDataFileAppLink).
    /// </summary>
    public interface ISettingDataFile
    {
        long Set(Model.SettingDataFile i_settingDataFile);
        List<Model.SettingDataFile> Enum(string i_appID);
        List<Model.SettingDataFile> GetSettingDataFileList(List<long> i_keys);
        /// <summary>
        /// Remove returns a list of strings rather than nothing, so the caller gets text back from
        /// the removal.
        /// </summary>
        List<string> Remove(List<long> i_keys);
    }
}
