using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data.ExportReq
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

        private Seed seedField;

        private PreferenceEntry[] preferenceEntryField;

        private string schemaVersionField;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PreferenceData()
        {
            this.schemaVersionField = "1.0.0";
        }

        /// <summary>
        /// Seedを取得・設定します
        /// </summary>
        public Seed Seed
        {
            get
            {
                return this.seedField;
            }
            set
            {
                this.seedField = value;
            }
        }

        /// <summary>
        /// PreferenceEntryを取得・設定します
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PreferenceEntry")]
        public PreferenceEntry[] PreferenceEntry
        {
            get
            {
                return this.preferenceEntryField;
            }
            set
            {
                this.preferenceEntryField = value;
            }
        }

        /// <summary>
        /// SchemaVersionを取得・設定します。
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("1.0.0")]
        public string SchemaVersion
        {
            get
            {
                return this.schemaVersionField;
            }
            set
            {
                this.schemaVersionField = value;
            }
        }
    }
    #endregion
}
