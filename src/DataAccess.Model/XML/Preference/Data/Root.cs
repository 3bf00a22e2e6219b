using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data
{
    #region Rootクラス
    /// <summary>
    /// Rootの構造を取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class Root
    {

        private Property[] propertyField;

        private Root_Node[] nodeField;

        private string appIDField;

        private bool referenceField;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Root()
        {
            referenceField = true;
        }

        /// <summary>
        /// Propertyを取得・設定します。
        /// </summary>
        [XmlElementAttribute("Property")]
        public Property[] Property
        {
            get
            {
                return propertyField;
            }
            set
            {
                propertyField = value;
            }
        }

        /// <summary>
        /// Nodeを取得・設定します。
        /// </summary>
        [XmlElementAttribute("Node")]
        public Root_Node[] Node
        {
            get
            {
                return nodeField;
            }
            set
            {
                nodeField = value;
            }
        }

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

        /// <summary>
        /// Referenceを取得・設定します。
        /// </summary>
        [XmlAttributeAttribute()]
        [DefaultValueAttribute(true)]
        public bool Reference
        {
            get
            {
                return referenceField;
            }
            set
            {
                referenceField = value;
            }
        }
    }
    #endregion
}
