using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data
{
    #region DamPreference
    /// <summary>
    /// DAMの設定を取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class DamPreference
    {

        private PreferenceData preferenceDataField;

        private string preferenceNameField;

        /// <summary>
        ///  PreferenceDataを取得・設定します。
        /// </summary>
        public PreferenceData PreferenceData
        {
            get
            {
                return preferenceDataField;
            }
            set
            {
                preferenceDataField = value;
            }
        }

        /// <summary>
        /// PreferenceNameを取得・設定します。
        /// </summary>
        [XmlAttributeAttribute()]
        public string PreferenceName
        {
            get
            {
                return preferenceNameField;
            }
            set
            {
                preferenceNameField = value;
            }
        }
    }
    #endregion
}
