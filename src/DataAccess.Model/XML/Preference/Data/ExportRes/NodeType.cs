using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data.ExportRes
{
    #region NodeTypeクラス
    /// <summary>
    /// Nodeの構造を取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class NodeType
    {

        private Property[] propertyField;

        private NodeType[] nodeField;

        private string nameField;

        private string pathField;

        private bool referenceField;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NodeType()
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
        public NodeType[] Node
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
        /// Nameを取得・設定します。
        /// </summary>
        [XmlAttributeAttribute()]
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
        /// Pathを取得・設定します。
        /// </summary>
        [XmlAttributeAttribute()]
        public string Path
        {
            get
            {
                return pathField;
            }
            set
            {
                pathField = value;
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
