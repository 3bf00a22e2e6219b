using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Configuration.Data.ExportReq
{
    #region ConfigurationDataクラス
    /// <summary>
    /// 構成の取り出し要求の構造を取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class ConfigurationData
    {

        private ConfigurationEntry[] configurationEntryField;

        private string schemaVersionField;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ConfigurationData()
        {
            schemaVersionField = "1.0.0";
        }

        /// <summary>
        /// ConfigurationEntryを取得・設定します。
        /// </summary>
        [XmlElementAttribute("ConfigurationEntry")]
        public ConfigurationEntry[] ConfigurationEntry
        {
            get
            {
                return configurationEntryField;
            }
            set
            {
                configurationEntryField = value;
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

    #region ConfigurationEntryクラス
    /// <summary>
    /// 構成の取り出し要求のアプリケーションごとのエントリを取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ConfigurationEntry
    {

        private object itemField;

        /// <summary>
        /// Itemを取得・設定します。
        /// </summary>
        [XmlElementAttribute("AppInfo", typeof(AppInfoType))]
        public object Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }
    }
    #endregion

    #region AppInfoTypeクラス
    /// <summary>
    /// エントリの対象アプリケーションを取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class AppInfoType
    {

        private string appIDField;

        /// <summary>
        /// AppIDを取得・設定します。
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
