using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data.ExportRes
{
    #region UserInfoEntryクラス
    /// <summary>
    /// ユーザ情報を取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class UserInfoEntry
    {

        private string userNameField;

        private string domainField;

        /// <summary>
        /// UserNameを取得・設定します
        /// </summary>
        [XmlAttributeAttribute()]
        public string UserName
        {
            get
            {
                return userNameField;
            }
            set
            {
                userNameField = value;
            }
        }

        /// <summary>
        /// Domainを取得・設定します
        /// </summary>
        [XmlAttributeAttribute()]
        public string Domain
        {
            get
            {
                return domainField;
            }
            set
            {
                domainField = value;
            }
        }
    }
    #endregion
}
