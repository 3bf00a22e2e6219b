using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data
{
    #region DamPreferenceSetクラス
    /// <summary>
    /// 設定セット(名前付きの設定ファイルの集まり)の構造を取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class DamPreferenceSet
    {

        private DamPreference[] damPreferenceField;

        /// <summary>
        /// DamPreferenceを取得・設定します。
        /// </summary>
        [XmlElementAttribute("DamPreference")]
        public DamPreference[] DamPreference
        {
            get
            {
                return damPreferenceField;
            }
            set
            {
                damPreferenceField = value;
            }
        }
    }
    #endregion
}
