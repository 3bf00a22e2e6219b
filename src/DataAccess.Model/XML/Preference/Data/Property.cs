using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data
{
    #region Propertyクラス
    /// <summary>
    /// 設定ファイルのPropertyの構造を取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class Property
    {

        private string keyField;

        private Property_Type typeField;

        private string securityLevelField;

        private Property_Value[] valueField;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Property()
        {
            securityLevelField = "0";
        }

        /// <summary>
        /// Keyを取得・設定します
        /// </summary>
        public string Key
        {
            get { return keyField; }
            set { keyField = value; }
        }

        /// <summary>
        /// Typeを取得・設定します
        /// </summary>
        public Property_Type Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        /// <summary>
        /// SecurityLevelを取得・設定します
        /// </summary>
        [DefaultValueAttribute("0")]
        [XmlElementAttribute(DataType = "integer")]
        public string SecurityLevel
        {
            get { return securityLevelField; }
            set { securityLevelField = value; }
        }

        /// <summary>
        /// Valueを取得・設定します।
        /// </summary>
        [XmlElementAttribute("Value")]
        public Property_Value[] Value
        {
            get { return valueField; }
            set { valueField = value; }
        }
    }
    #endregion
}
