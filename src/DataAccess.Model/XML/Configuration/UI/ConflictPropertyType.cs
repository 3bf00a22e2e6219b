using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Configuration.UI
{
    #region ConflictPropertyTypeクラス
    /// <summary>
    /// 同時に設定できない設定項目を取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ConflictPropertyType
    {

        private string keyField;

        /// <summary>
        /// Keyを取得・設定します。
        /// </summary>
        [XmlAttributeAttribute()]
        public string Key
        {
            get
            {
                return keyField;
            }
            set
            {
                keyField = value;
            }
        }
    }
    #endregion
}
