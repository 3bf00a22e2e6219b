using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data.Erase
{
    #region PreferenceDataクラス
    /// <summary>
    /// 設定ファイルの構造を取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class PreferenceData
    {

        private PreferenceEntry[] preferenceEntryField;

        private string schemaVersionField;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PreferenceData()
        {
            schemaVersionField = "1.0.0";
        }

        /// <summary>
        /// PreferenceEntryを取得・設定します
        /// </summary>
        [XmlElementAttribute("PreferenceEntry")]
        public PreferenceEntry[] PreferenceEntry
        {
            get
            {
                return preferenceEntryField;
            }
            set
            {
                preferenceEntryField = value;
            }
        }

        /// <summary>
        /// SchemaVersionを取得・設定します。
        /// </summary>
        [XmlAttributeAttribute()]
        [DefaultValueAttribute("1.0.0")]
        public string SchemaVersion
        {
            get
            {
                return schemaVersionField;
            }
            set
            {
                schemaVersionField = value;
            }
        }
    }
    #endregion
}
