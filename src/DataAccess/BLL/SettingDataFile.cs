/*
 * Business-layer access to settings-file records, which hands every call to a DAL object obtained
 * from a factory when the instance is created. Each public method writes entry and exit traces,
 * checks its argument and calls the DAL. A SrvcException from the DAL passes through unchanged,
 * and any other exception is logged and wrapped in SrvcGeneralException with that method's
 * ApiCode. Set and Remove share one static lock across all instances, so writes through this class
 * run one at a time; Enum and GetSettingDataFileList read without it.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.DALFactory;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL
{
    /// <summary>
    /// 設定ファイル情報のアクセスクラスです。
    /// </summary>
    public class SettingDataFile
    {
        /// <summary>
        /// 例外メッセージ
        /// </summary>
        private const string ERR_GENERAL = "general error.";
        /// <summary>
        /// 例外メッセージ
        /// </summary>
        private const string ERR_MSG = "m_dal is null.";
        /// <summary>
        /// 例外メッセージ
        /// </summary>
        private const string ERR_MSG_PARAMETER_NULL = "Parameter is null.";

        /// <summary>
        /// パラメーター取得排他用オブジェクト
        /// </summary>
        private static readonly object m_lockObj = new object();

        /// <summary>
        /// 設定ファイル情報取得DAL
        /// </summary>
        private IDAL.ISettingDataFile m_dal = DALFactory.DataAccess.CreateSettingDataFile();

        /// <summary>
        /// 初期化致します。
        /// </summary>
        public SettingDataFile()
        {
            SrvcTrace.TraceStart(typeof(SettingDataFile), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // m_dal has already been filled by its field initializer when this body runs, so
            // throwing here means no instance can exist with a null DAL, and the methods below
            // call it without checking.
            if (m_dal == null)
            {
                throw new SrvcNullReferenceException(ModuleErrId.BLL, ApiCode.SettingXml.Constructer, ERR_MSG);
            }
        }

        /// <summary>
        /// 設定ファイル情報を登録致します。
        /// </summary>
        /// <param name="i_settingDataFile">設定ファイル情報</param>
        public long Set(Model.SettingDataFile i_settingDataFile)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ALL, SrvcTrace.TraceInString());
            // Stays 0 only if the method throws, because every failure path below exits by
            // exception before the return.
            long key = 0;
            // The check sits outside the try, so a null argument is not turned into a general
            // error, and the finally exit trace is not written for it.
            if (i_settingDataFile == null)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, ERR_MSG_PARAMETER_NULL);
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.SettingDataFile.Set, ERR_MSG_PARAMETER_NULL);
            }
            try
            {
                // The lock is static, so this write waits on Set or Remove calls running through
                // any other instance.
                lock (m_lockObj)
                {
                    key = m_dal.Set(i_settingDataFile);
                }
            }
            catch (SrvcException)
            {
                // A bare rethrow keeps the DAL's own error code and stack trace.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Keeps the original exception as the inner exception, while the ApiCode records
                // that the failure surfaced in Set.
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.SettingDataFile.Set, ERR_GENERAL, ex);
            }
            finally
            {
                // Runs after success and after both catch blocks, so every call that gets past the
                // null check writes an exit trace.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ALL, SrvcTrace.TraceOutString());
            }
            return key;
        }

        /// <summary>
        /// アプリケーションIDで、設定ファイル情報を検索致します。
        /// </summary>
        /// <param name="i_appID">アプリケーションID</param>
        /// <returns>設定ファイル情報のリスト</returns>
        public List<Model.SettingDataFile> Enum(string i_appID)
        {

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ALL, SrvcTrace.TraceInString());
            // Only returned once it has been replaced by the DAL result, since every failure
            // throws.
            List<Model.SettingDataFile> settingList = new List<Model.SettingDataFile>();

            //アプリケーションID必須
            if (string.IsNullOrEmpty(i_appID))
            {
                // Both a null and an empty application ID end here, and, as in Set, the throw
                // happens before the try, so no exit trace follows.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, ERR_MSG_PARAMETER_NULL);
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.SettingDataFile.Enum,
                                                                           ERR_MSG_PARAMETER_NULL);
            }
            try
            {
                // Not locked, so this read can run at the same time as a Set or Remove.
                settingList = m_dal.Enum(i_appID);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.SettingDataFile.Enum, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ALL, SrvcTrace.TraceOutString());
            }
            return settingList;
        }

        /// <summary>
        /// 設定ファイル情報を取得致します。
        /// </summary>
        /// <param name="i_keys">設定情報のキー情報リスト</param>
        /// <returns>設定ファイル情報リスト(存在しない場合は取得しない)</returns>
        public List<Model.SettingDataFile> GetSettingDataFileList(List<long> i_keys)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ALL, SrvcTrace.TraceInString());

            List<Model.SettingDataFile> settingList = new List<Model.SettingDataFile>();
            try
            {
                // Unlike Set and Enum, a null key list is not an error: it is replaced by an empty
                // list, so the DAL always receives a non-null list.
                if (i_keys == null)
                {
                    i_keys = new List<long>();
                }
                settingList = m_dal.GetSettingDataFileList(i_keys);

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.SettingDataFile.GetSettingDataFileList, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ALL, SrvcTrace.TraceOutString());
            }
            return settingList;
        }

        /// <summary>
        /// 設定ファイル情報を削除致します。
        /// </summary>
        /// <param name="i_keys">設定ファイルのキー情報リスト</param>
        /// <returns>失敗したキー情報</returns>
        public List<string> Remove(List<long> i_keys)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ALL, SrvcTrace.TraceInString());
            List<string> failedList = new List<string>();

            try
            {
                // With null or zero keys, both the lock and the DAL are skipped, and the empty
                // list is returned. Callers then see nothing failed; for example, Remove(new
                // List<long>()) returns an empty list.
                if (i_keys != null && i_keys.Count > 0)
                {
                    lock (m_lockObj)
                    {
                        // Locked like Set, so a removal never overlaps a write made through this
                        // class.
                        failedList = m_dal.Remove(i_keys);
                    }

                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.SettingDataFile.Remove, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ALL, SrvcTrace.TraceOutString());
            }
            // Holds the keys, as strings, that the DAL reported it could not remove; an empty list
            // means no failures were reported.
            return failedList;
        }
    }
}
