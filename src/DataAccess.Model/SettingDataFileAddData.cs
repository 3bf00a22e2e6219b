/*
 * Carries the input and outcome of adding a preference or configuration setting file: a temporary
 * file path, the setting data file object, a list of application keys that failed, and a result
 * code.
 */
using System;
using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// 環境設定もしくはコンフィグファイル追加データクラス
    /// </summary>
    [global::System.Serializable]
    public class SettingDataFileAddData
    {
        /// <summary>
        /// 一時ファイルパス
        /// </summary>
        private string m_tempFilePath;

        /// <summary>
        /// 設定データファイル
        /// </summary>
        private SettingDataFile m_settingDataFileClass;
        
        /// <summary>
        /// エラーアプリケーションキーリスト
        /// </summary>
        private List<long> m_errorAppKeyList;
        
        /// <summary>
        /// 汎用API処理結果
        /// </summary>
        private Definition.SettingDataFileAddResult m_operationResult = Definition.SettingDataFileAddResult.OtherError;

        
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public SettingDataFileAddData()
        {
            // Only the operation result has a start value. Its field initializer sets it to
            // OtherError before this body runs, so a result that is never updated reads as a
            // failure. The path, the file object and ErrorAppKeyList all stay null until assigned,
            // so callers must check ErrorAppKeyList for null before adding keys to it.
            SrvcTrace.TraceStart(typeof(SettingDataFileAddData), Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// 一時ファイルパスプロパティです
        /// </summary>
        public string TempFilePath
        {
            get { return m_tempFilePath; }
            set { m_tempFilePath = value; }
        }

        /// <summary>
        /// 汎用API処理結果プロパティです
        /// </summary>
        public Definition.SettingDataFileAddResult OperationResult
        {
            get { return m_operationResult; }
            set { m_operationResult = value; }
        }
        
       
        /// <summary>
        /// エラーアプリケーションキーリストプロパティです
        /// </summary>
        public List<long> ErrorAppKeyList
        {
            get { return m_errorAppKeyList; }
            set { m_errorAppKeyList = value; }
        }

        /// <summary>
        /// 設定データファイルプロパティです
        /// </summary>
        public SettingDataFile SettingDataFileClass
        {
            get { return m_settingDataFileClass; }
            set { m_settingDataFileClass = value; }
        }
    }
}
