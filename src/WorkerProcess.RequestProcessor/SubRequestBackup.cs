/*
 * Builds the backup commands for a backup task. The constructor narrows the requested devices and
 * groups to WLS, Eagle and LEA device IDs. CreateTargetAndCommand then exports setting-data
 * archives into a temporary folder named by uniqueKey and attaches one BackupDeviceCommandData per
 * device to that device's Target. For a configuration backup of all applications with version
 * checking, the archives are chosen per device from what it has installed. Otherwise every device
 * shares one exported list. Errors other than SrvcException are traced and rethrown wrapped in
 * SrvcGeneralException, while an error for a single device is only traced.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using System.Collections;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using System.IO;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    internal class SubRequestBackup : SubRequestBase
    {
        /// <summary>
        /// uniqueKey names the temporary export folder and is also copied into each command's
        /// UniqueKey; checkVersion changes which files are chosen only when configuration is backed
        /// up for all applications.
        /// </summary>
        public SubRequestBackup(long userId, TaskType type, bool targetAll, List<long> listAppID, BackupType targetType, List<TargetDevice> listDevice,
                                            List<TargetGroup> listGroup, bool checkVersion, int taskLogId,
                                            ItemBase.ItemBaseCallback callback, SrvcThread threadObj, string uniqueKey)
            : base(callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailFunc, SrvcTrace.TraceInString());

                // TaskLogId is read by CreateTargetAndCommand when it builds each Target, so it
                // must be assigned before that call.
                TaskLogId = taskLogId;
                TaskType = type;
                // Combined flag mask handed to GetExecutionDevices together with the device and
                // group lists; the delete-setting request passes the same three kinds.
                DeviceTargetType deviceTargetType = (DeviceTargetType.WLS |
                                                     DeviceTargetType.Eagle |
                                                     DeviceTargetType.LEA);
                List<long> listDeviceID = base.GetExecutionDevices(userId, listDevice, listGroup, deviceTargetType);
                this.CreateTargetAndCommand(userId, type, targetAll, listAppID, targetType, listDeviceID, checkVersion, threadObj, uniqueKey);
            }
            catch (SrvcException)
            {
                // Service exceptions pass through unchanged so their own error code is kept; any
                // other exception is traced and wrapped with the constructor's API code.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ErrorOccurred, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.SubRequestBackup.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailFunc, SrvcTrace.TraceOutString());
            }
        }

        private void CreateTargetAndCommand(long userId, TaskType type, bool targetAll, List<long> listAppID, BackupType targetType, List<long> listDevice, bool checkVersion, SrvcThread threadObj, string uniqueKey)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailFunc, SrvcTrace.TraceInString());

                // Filled only on the all-applications, version-checking configuration path; if it
                // stays empty, the device loop gives every device the shared leaTargetFiles
                // instead.
                Dictionary<long, List<LeaTargetFileArchiveData>> dicAppIdInfo = new Dictionary<long, List<LeaTargetFileArchiveData>>();
                //一時保存先フォルダを生成
                string strTempDirPath = Path.Combine(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Tool.GetTempFilePath(), uniqueKey);
                // CreateDirectory also succeeds when the folder already exists, so a repeated
                // uniqueKey reuses the same folder.
                Directory.CreateDirectory(strTempDirPath);

                // Stays empty when targetType lacks the Configuration flag or when per-device
                // selection runs, so in those cases the shared list handed to devices is empty.
                List<LeaTargetFilePathData> leaTargetFiles = new List<LeaTargetFilePathData>();
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.SettingDataFile fileAccessLayer = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.SettingDataFile();

                // Bit test, because Configuration may be combined with other BackupType flags in
                // targetType.
                if ((targetType & BackupType.Configuration) == BackupType.Configuration)
                {
                    if (targetAll)
                    {
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense bllApp = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense();
                        ApplicationFilter appFilter = new ApplicationFilter();
                        // Each application returned here is later resolved through
                        // settingDataFileTable by its SettingDataFileUniqueID, so a missing
                        // setting file throws and ends the request wrapped in
                        // SrvcGeneralException.
                        appFilter.IsSettingDataFileRef = true;
                        List<Application> listApp = bllApp.EnumApplication(appFilter);
                        List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.SettingDataFile> settingDataFileList =
                                   (new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.SettingDataFile()).GetSettingDataFileList(new List<long>());
                        Dictionary<long, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.SettingDataFile> settingDataFileTable = new Dictionary<long, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.SettingDataFile>();
                        // Indexes setting files by Key for the lookups below; a later entry with
                        // the same Key overwrites an earlier one.
                        foreach (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.SettingDataFile setting in settingDataFileList)
                        {
                            settingDataFileTable[setting.Key] = setting;
                        }
                        if (checkVersion)
                        {
                            // Maps application key to model so that installed entries, which carry
                            // AppUniqueID, can be matched to an enumerated application; installed
                            // entries with no match are skipped.
                            Dictionary<long, Application> appModelDic = new Dictionary<long, Application>();
                            foreach (Application temp in listApp)
                            {
                                appModelDic[temp.Key] = temp;
                            }
                            //端末に紐づくアプリケーションIDを取得
                            Hashtable htbAppId = bllApp.EnumInstalledApplication(listDevice);
                            List<Application> noInstalledAppList = null;
                            List<string> appIdList = null;
                            List<LeaTargetFileArchiveData> leaTargetFileArchiveDatalist = null;
                            LeaTargetFileArchiveData leaTargetFileArchiveData = null;
                            // Each device gets its own list: first the setting files of the
                            // applications it has installed, then one file per ApplicationID among
                            // the enumerated applications it was not matched to.
                            foreach (long deviceId in htbAppId.Keys)
                            {
                                List<InstalledApplication> appIdInfoList = (List<InstalledApplication>)htbAppId[deviceId];
                                leaTargetFileArchiveDatalist = new List<LeaTargetFileArchiveData>();
                                appIdList = new List<string>();

                                foreach (var appIdInfo in appIdInfoList)
                                {
                                    if (appModelDic.ContainsKey(appIdInfo.AppUniqueID))
                                    {
                                        leaTargetFileArchiveData = new LeaTargetFileArchiveData();
                                        long settingDataFileId = appModelDic[appIdInfo.AppUniqueID].SettingDataFileUniqueID;
                                        string appId = appModelDic[appIdInfo.AppUniqueID].ApplicationID;
                                        leaTargetFileArchiveData.ApplicationID = appId;
                                        // An installed application's own setting file is taken as
                                        // is, with no date or version comparison.
                                        leaTargetFileArchiveData.SettingDataArchiveName = settingDataFileTable[settingDataFileId].ArchiveName;
                                        leaTargetFileArchiveData.SignaturePassphrase = settingDataFileTable[settingDataFileId].PassCode;
                                        leaTargetFileArchiveDatalist.Add(leaTargetFileArchiveData);
                                        appIdList.Add(appId);
                                    }
                                }
                                noInstalledAppList = new List<Application>();
                                // Example: if listApp holds applications with IDs A, A and B and
                                // the device has one A installed, only B goes to duplicateRemove;
                                // with nothing installed, both A entries go and are reduced to
                                // one.
                                foreach( var app in listApp)
                                {
                                    if(!appIdList.Contains(app.ApplicationID))
                                    {
                                        noInstalledAppList.Add(app);
                                    }
                                }
                                leaTargetFileArchiveDatalist.AddRange(duplicateRemove(noInstalledAppList, settingDataFileTable));


                                // Nothing is exported yet; each device's files are written when
                                // the device loop reaches it.
                                dicAppIdInfo[deviceId] = leaTargetFileArchiveDatalist;
                            }
                        }
                        else
                        {
                            // Without version checking, the newest file per ApplicationID is
                            // exported once and shared by every device.
                            List<LeaTargetFileArchiveData> leaTargetFileArchiveDatalist = duplicateRemove(listApp, settingDataFileTable);
                            leaTargetFiles = fileAccessLayer.Export(leaTargetFileArchiveDatalist, strTempDirPath);
                        }
                    }
                    else
                    {
                        // An explicit selection is exported once by the requested application IDs;
                        // checkVersion has no effect on this path.
                        leaTargetFiles = fileAccessLayer.Export(listAppID, strTempDirPath);
                    }
                }

                foreach (long deviceID in listDevice)
                {
                    try
                    {
                        List<LeaTargetFilePathData> leaTargetFilesForDevice = new List<LeaTargetFilePathData>();
                        Target target;
                        // Reuses a Target already registered for this device, so a device listed
                        // twice gets a second command on the same Target rather than a duplicate
                        // key in TargetList.
                        if (!this.TargetList.TryGetValue(deviceID, out target))
                        {
                            // New Targets report through SubRequestCallback and carry the
                            // TaskLogId set in the constructor; the command type comes from
                            // GetCommandType(type).
                            target = new Target(userId, deviceID, null, GetCommandType(type), TaskLogId, new ItemBase.ItemBaseCallback(SubRequestCallback), threadObj);
                            this.TargetList.Add(deviceID, target);
                        }

                        TargetLayer.BackupDeviceCommandData data = new TargetLayer.BackupDeviceCommandData();
                        data.AllApp = targetAll;
                        data.AppList = listAppID;
                        data.BackupType = targetType;
                        // Name and addresses come from the Target's task-log device, not from the
                        // request arguments.
                        data.ProductName = target.TaskLogDevice.ProductName;
                        data.DeviceName = target.TaskLogDevice.DeviceName;
                        data.IPv4Address = target.TaskLogDevice.IpAddress;
                        data.IPv6Address = target.TaskLogDevice.Ipv6Address;

                        data.DeviceID = deviceID;
                        data.LeaCheckVersion = checkVersion;
                        // A non-empty dicAppIdInfo means per-device selection ran, and a device
                        // missing from it keeps the empty list created above; otherwise every
                        // device receives the same leaTargetFiles list instance.
                        if (dicAppIdInfo.Count != 0)
                        {
                            if (dicAppIdInfo.ContainsKey(deviceID))
                            {
                                // Exports into the shared temporary folder here, so an export
                                // failure is caught below and affects only this device.
                                leaTargetFilesForDevice = fileAccessLayer.Export(dicAppIdInfo[deviceID], strTempDirPath);
                            }
                        }
                        else
                        {
                            leaTargetFilesForDevice = leaTargetFiles;
                        }

                        data.LeaTargetFilePathData = leaTargetFilesForDevice;

                        data.UniqueKey = uniqueKey;

                        target.AddCommandData(data);

                        // Reached only once the command is added, so a device that failed earlier
                        // is missing from ListTaskLogDevice, even though its Target may already be
                        // in TargetList.
                        ListTaskLogDevice.Add(target.TaskLogDevice);
                    }
                    catch (Exception ex)
                    {
                        // Traced and swallowed so the remaining devices are still processed.
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ErrorOccurred, SrvcTrace.ErrorString(ex));
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ErrorOccurred, SrvcTrace.ErrorString(ex));
                // Covers failures outside the device loop, such as creating the folder, the
                // application queries or the shared export, which abort the whole request.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.SubRequestBackup.CreateTargetAndCommand, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailFunc, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 重複キー削除
        /// </summary>
        /// <param name="i_appList"></param>
        /// <returns></returns>
        private List<LeaTargetFileArchiveData> duplicateRemove(List<Application> i_appList,Dictionary<long,Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.SettingDataFile> i_settingDataFileTable)
        {
            // Slots of the two-element array kept per ApplicationID: archive name first, signature
            // passphrase second.
            int indexArchiveName = 0;
            int indexSignPass = 1;

            // settingFileIdDic remembers which setting file is currently chosen for each
            // ApplicationID, and outputList holds that file's archive name and passphrase, so each
            // ApplicationID appears at most once.
            Dictionary<string, long> settingFileIdDic = new Dictionary<string, long>();
            string[] settingFileInfo = null;
            Dictionary<string, string[]> outputList = new Dictionary<string, string[]>();
            foreach (Application appInfo in i_appList)
            {
                // A repeated ApplicationID competes with the file chosen so far: the later
                // ArchiveDate wins, and on equal dates the FormatVersion that VersionCompare ranks
                // higher wins; a full tie keeps the earlier one.
                if (settingFileIdDic.ContainsKey(appInfo.ApplicationID))
                {
                    bool isChange = false;
                    SettingDataFile before = i_settingDataFileTable[settingFileIdDic[appInfo.ApplicationID]];
                    SettingDataFile after = i_settingDataFileTable[appInfo.SettingDataFileUniqueID];

                    //日付、バージョンで該置換判定
                    int dateCompareResult = DateTime.Compare(before.ArchiveDate,after.ArchiveDate);
                    if (dateCompareResult == 0)
                    {
                        dateCompareResult = (new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.VersionCompare()).Compare
                            (before.FormatVersion, after.FormatVersion);
                        if (dateCompareResult < 0)
                        {
                            isChange = true;
                        }
                    }
                    else if (dateCompareResult < 0)
                    {
                        // Example: if the earlier file's ArchiveDate is older than the new one's,
                        // Compare returns a negative number and the new file replaces it; if the
                        // earlier file is newer, it stays.
                        isChange = true;
                    }

                    if (isChange)
                    {
                        settingFileIdDic[appInfo.ApplicationID] = after.SettingDataFileID;
                        outputList.Remove(appInfo.ApplicationID);
                        settingFileInfo = new string[2];
                        settingFileInfo[indexArchiveName] = after.ArchiveName;
                        settingFileInfo[indexSignPass] = after.PassCode;
                        outputList[appInfo.ApplicationID] = settingFileInfo;
                    }
                }
                else
                {
                    // First occurrence of an ApplicationID takes its own setting file without
                    // comparison; a SettingDataFileUniqueID missing from the table throws, and the
                    // caller wraps the exception.
                    SettingDataFile settingDataFile = i_settingDataFileTable[appInfo.SettingDataFileUniqueID];
                    settingFileIdDic[appInfo.ApplicationID] = settingDataFile.SettingDataFileID;
                    settingFileInfo = new string[2];
                    settingFileInfo[indexArchiveName] = settingDataFile.ArchiveName;
                    settingFileInfo[indexSignPass] = settingDataFile.PassCode;
                    outputList[appInfo.ApplicationID] = settingFileInfo;

                }
            }

            List<LeaTargetFileArchiveData> returnList = new List<LeaTargetFileArchiveData>();
            LeaTargetFileArchiveData leaTarget = null;
            string[] settingInfo = null;
            // Builds one result per distinct ApplicationID; an empty input list yields an empty
            // list.
            foreach (string settingFileKey in outputList.Keys)
            {
                leaTarget = new LeaTargetFileArchiveData();
                leaTarget.ApplicationID = settingFileKey;
                settingInfo = outputList[settingFileKey];
                leaTarget.SettingDataArchiveName = settingInfo[indexArchiveName];
                leaTarget.SignaturePassphrase = settingInfo[indexSignPass];

                returnList.Add(leaTarget);
            }


            return returnList;
        }

    }
}
