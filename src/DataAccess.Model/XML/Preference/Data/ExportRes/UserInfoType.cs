using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data.ExportRes
{
    #region UserInfoTypeクラス
    /// <summary>
    /// ユーザ情報を取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class UserInfoType
    {

        private UserInfoEntry userInfoEntryField;

        /// <summary>
        /// UserInfoEntryを取得・設定します
        /// </summary>
        public UserInfoEntry UserInfoEntry
        {
            get
            {
                return userInfoEntryField;
            }
            set
            {
                userInfoEntryField = value;
            }
        }
    }
    #endregion
}
