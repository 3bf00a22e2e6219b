using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.UI
{
    #region Propertyクラス
    /// <summary>
    /// 設定項目の表示定義を取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class Property
    {

        private string displayNameField;

        private string keyField;

        private Property_Type typeField;

        /// <summary>
        /// DisplayNameを取得・設定します。
        /// </summary>
        public string DisplayName
        {
            get
            {
                return displayNameField;
            }
            set
            {
                displayNameField = value;
            }
        }

        /// <summary>
        /// Keyを取得・設定します。
        /// </summary>
        public string Key
        {
            get
            {
                return keyField;
            }
            set
            {
                keyField = value;
            }
        }

        /// <summary>
        /// Typeを取得・設定します。
        /// </summary>
        public Property_Type Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }
    }
    #endregion
}
