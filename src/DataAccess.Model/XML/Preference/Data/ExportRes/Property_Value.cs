using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data.ExportRes
{
    #region Property_Valueクラス
    /// <summary>
    /// PropertyのValue要素(値と要素の型)を取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class Property_Value
    {

        private Value_Type typeField;

        private bool typeSpecifiedField;

        private string valueField;

        /// <summary>
        /// Typeを取得・設定します。
        /// </summary>
        [XmlAttributeAttribute()]
        public Value_Type Type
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

        /// <summary>
        /// TypeSpecifiedを取得・設定します。
        /// </summary>
        [XmlIgnoreAttribute()]
        public bool TypeSpecified
        {
            get
            {
                return typeSpecifiedField;
            }
            set
            {
                typeSpecifiedField = value;
            }
        }

        /// <summary>
        /// Valueを取得・設定します。
        /// </summary>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }
    #endregion
}
