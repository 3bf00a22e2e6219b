/*
 * Describes a native application as a BaseInfo record tagged ClassId.NativeApplication, with the
 * inherited m_Key exposed as NativeAppUniqueID. Besides the key it holds an application ID, a name
 * and a device function number. The constructor traces, then sets both strings to null and the
 * function number to 0.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// ネイティブアプリケーションクラス
    /// </summary>
    [Serializable]
    public class NativeApplication : BaseInfo
    {
        private string m_ApplicationID;
        private string m_ApplicationName;
        private int m_DeviceFunctionID;

        /// <summary>
        /// 初期化
        /// </summary>
        public NativeApplication() : base(ClassId.NativeApplication)
        {
            SrvcTrace.TraceStart(typeof(NativeApplication), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            m_ApplicationID = null;
            m_ApplicationName = null;
            m_DeviceFunctionID = 0;
        }

        /// <summary>
        /// ネイティブユニークID
        /// </summary>
        public long NativeAppUniqueID
        {
            get
            {
                // No separate field: this reads the inherited key, so NativeAppUniqueID and the
                // BaseInfo key always match.
                return m_Key;
            }
            set
            {
                m_Key = value;
            }
        }

        /// <summary>
        /// アプリケーションID
        /// </summary>
        public string ApplicationID
        {
            get
            {
                return m_ApplicationID;
            }
            set
            {
                m_ApplicationID = value;
            }
        }

        /// <summary>
        /// アプリケーション名
        /// </summary>
        public string ApplicationName
        {
            get
            {
                return m_ApplicationName;
            }
            set
            {
                m_ApplicationName = value;
            }
        }

        /// <summary>
        /// 機器機能番号
        /// </summary>
        public int DeviceFunctionID
        {
            get
            {
                return m_DeviceFunctionID;
            }
            set
            {
                // A plain int with no check; 0 is the value a new instance carries.
                m_DeviceFunctionID = value;
            }
        }
    }
}
