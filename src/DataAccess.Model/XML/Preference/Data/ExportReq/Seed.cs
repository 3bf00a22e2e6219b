using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data.ExportReq
{
    #region Seedクラス
    /// <summary>
    /// 取り出し要求のSeed要素(暗号化フラグ付きのシード値)を取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class Seed
    {

        private bool encriptedField;

        private string valueField;

        /// <summary>
        /// encriptedを取得・設定します。
        /// </summary>
        [XmlAttributeAttribute()]
        public bool encripted
        {
            get
            {
                return encriptedField;
            }
            set
            {
                encriptedField = value;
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
