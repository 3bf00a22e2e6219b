using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Configuration.Data
{
    #region ConfigurationDataクラス
    /// <summary>
    /// 構成ファイルの構造を取得するためのクラス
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
    /// 構成ファイルのアプリケーションごとのエントリを取得するためのクラス。AppInfo以外の要素(構成値)はそのまま保持する
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ConfigurationEntry
    {

        private object itemField;

        private XmlElement[] anyField;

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

        /// <summary>
        /// Anyを取得・設定します。
        /// </summary>
        [XmlAnyElementAttribute()]
        public XmlElement[] Any
        {
            get
            {
                return anyField;
            }
            set
            {
                anyField = value;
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
