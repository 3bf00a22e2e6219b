using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Configuration.UI
{
    #region Validationクラス
    /// <summary>
    /// 設定値の入力チェック定義を取得するためのクラス
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class Validation
    {

        private ValidationTypeCase typeCaseField;

        /// <summary>
        /// TypeCaseを取得・設定します。
        /// </summary>
        public ValidationTypeCase TypeCase
        {
            get
            {
                return typeCaseField;
            }
            set
            {
                typeCaseField = value;
            }
        }
    }
    #endregion
}
