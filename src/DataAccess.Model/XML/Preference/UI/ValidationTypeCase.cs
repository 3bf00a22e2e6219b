using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.UI
{
    #region ValidationTypeCaseクラス
    /// <summary>
    /// validation属性のtype属性で大文字/小文字のどちらが使えるかを表すクラス。
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ValidationTypeCase
    {

        private bool upperField;

        private bool lowerField;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ValidationTypeCase()
        {
            upperField = true;
            lowerField = true;
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        [DefaultValueAttribute(true)]
        public bool Upper
        {
            get
            {
                return upperField;
            }
            set
            {
                upperField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        [DefaultValueAttribute(true)]
        public bool Lower
        {
            get
            {
                return lowerField;
            }
            set
            {
                lowerField = value;
            }
        }
    }
    #endregion
}
