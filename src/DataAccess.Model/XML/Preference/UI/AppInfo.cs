using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.UI
{
    #region AppInfoクラス
    /// <summary>
    /// 対応アプリケーションの情報を取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class AppInfo
    {

        private string nameField;

        private string versionField;

        private string appIDField;

        /// <summary>
        /// Nameを取得・設定します、
        /// </summary>
        public string Name
        {
            get
            {
                return nameField;
            }
            set
            {
                nameField = value;
            }
        }

        /// <summary>
        /// Versionを取得・設定します、
        /// </summary>
        public string Version
        {
            get
            {
                return versionField;
            }
            set
            {
                versionField = value;
            }
        }

        /// <summary>
        /// AppIDを取得・設定します、
        /// </summary>
        [XmlAttributeAttribute()]
        public string AppID
        {
            get
            {
                return appIDField;
            }
            set
            {
                appIDField = value;
            }
        }
    }
    #endregion
}
