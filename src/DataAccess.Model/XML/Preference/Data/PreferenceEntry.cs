using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data
{
    #region PreferenceEntryクラス
    /// <summary>
    /// UserInfoとRootを取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class PreferenceEntry
    {

        private UserInfoEntry[] userInfoField;

        private Root[] rootField;
        /// <summary>
        /// UserInfoを取得・設定します
        /// </summary>
        [XmlArrayItemAttribute("UserInfoEntry", IsNullable = false)]
        public UserInfoEntry[] UserInfo
        {
            get
            {
                return userInfoField;
            }
            set
            {
                userInfoField = value;
            }
        }

        /// <summary>
        /// Rootを取得・設定します。
        /// </summary>
        [XmlElementAttribute("Root")]
        public Root[] Root
        {
            get
            {
                return rootField;
            }
            set
            {
                rootField = value;
            }
        }
    }
    #endregion
}
