using System;
using System.Collections;


using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter
{
    /// <summary>
    ///  [Class   ] [BaseFilter] 
    ///  [Access  ] [PUBLIC]
    ///  [Overview] DataAccessModelのフィルター基底クラス
    ///  [Explain ] 各機能で使用する項目の絞込み条件基底クラス
    /// </summary>
    [Serializable()]
    public abstract class BaseFilter
    {
        #region ***property

        /// <summary>
        /// [Property] [ClassID] 
        /// [Access  ] [PROTECTED]
        /// [Overview] クラスIDの設定・取得(Read/Write)。
        /// [Explain ] クラスIDを設定・取得する。
        /// </summary>
        /// <value type="uint">  
        /// クラスID
        /// </value>
        protected uint ClassID
        {
            // Protected, so only subclasses can change the ID; every shown subclass fixes it in
            // its constructor through the base call.
            get { return m_ClassID; }
            set { m_ClassID = value; }
        }

        #endregion ***property

        #region ***field
        /// <summary>
        /// [Field ] [m_Filteres] 
        /// [Access] [PROTECTED]
        /// [Type  ] Hashtable 
        /// [Range ] NON
        /// [Explain] 絞込み条件情報
        /// </summary>
        protected Hashtable m_Filteres;

        /// <summary>
        /// [Field] [m_ClassID] 
        /// [Access] [PRIVATE]
        /// [Type] uint 
        /// [Range] NON
        /// [Explain] クラスID。
        /// </summary>
        private uint m_ClassID;
        #endregion ***field

        #region ***Constructor

        /// <summary>
        /// [Constructor] [BaseFilter] 
        /// [Access     ] [private]
        /// [Overview   ] コンストラクタ【何もしない】
        /// [Explain    ] コンストラクタ【何もしない】
        /// [Argument   ] [NON]
        /// </summary>
        /// 'インスタンスを作成できないようにする
        private BaseFilter() { }


        /// <summary>
        /// [Method  ] [BaseFilter] 
        /// [Access  ] [PROTECTED]
        /// [Overview] ConstructorMethod
        /// [Argument] [i_ClassID: クラスID]
        /// [Return  ] [なし: なし] 
        /// [Throws  ] [なし]
        /// </summary>
        protected BaseFilter(uint i_ClassID)
        {
            // Store the class ID first; each subclass passes its ClassId constant here.
            m_ClassID = i_ClassID;
            // Every instance gets its own empty table, so criteria are never shared between
            // filters. Keys are boxed enum values, so each subclass's m_PropID values only match
            // keys from that same enum type.
            m_Filteres = new Hashtable();

            // Runs before the subclass constructor body, so for most filters this trace comes
            // before the subclass's own trace.
            SrvcTrace.TraceStart(typeof(BaseFilter), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }
        #endregion ***Constructor
    }
}
