/*
 * Holds one EULA text together with its culture string and a file index.
 */
using System;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// EULA情報
    /// </summary>
    [Serializable()]
    public class EulaData
    {
        /// <summary>
        /// カルチャ情報
        /// </summary>
        private string m_Culture;

        /// <summary>
        /// ファイルのインデックス
        /// </summary>
        private int m_FileIndex;

        /// <summary>
        /// EULA本文
        /// </summary>
        private string m_Eula;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
       public EulaData()
		{
            // Culture and Eula start null and FileIndex starts at 0, so a new object holds no
            // text. Since 0 is both the start value and an ordinary int, FileIndex alone cannot
            // show whether an index was set; check Eula or Culture for null instead.
            SrvcTrace.TraceStart(typeof(EulaData), Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            m_Culture = null;
            m_FileIndex = 0;
            m_Eula = null;
        }

        /// <summary>
        /// カルチャ情報を取得／設定を行います
        /// </summary>
        public string Culture
        {
            get { return m_Culture; }
            set { m_Culture = value; }
        }

        /// <summary>
        /// ファイルのインデックスを取得／設定を行います。
        /// </summary>
        public int FileIndex
        {
            get { return m_FileIndex; }
            set { m_FileIndex = value; }
        }

        /// <summary>
        /// EULA本文を取得／設定を行います
        /// </summary>
        public string Eula
        {
            get { return m_Eula; }
            set { m_Eula = value; }
        }
    }
}
