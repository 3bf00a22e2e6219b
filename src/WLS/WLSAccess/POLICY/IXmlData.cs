using System.Xml;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.POLICY
{
    /// <summary>
    /// serialize takes the document because new elements must be created by the same XmlDocument as
    /// i_parent before they can be appended.
    /// </summary>
    public interface IXmlData
    {
        /// <summary>
        /// XMLオブジェクトの要素をシリアライズ
        /// </summary>
        /// <param name="i_xmlDoc">XML ドキュメント</param>
        /// <param name="i_parent">親 要素</param>
        void serialize(XmlDocument i_xmlDoc, XmlElement i_parent);

        /// <summary>
        /// 指定の要素配下の要素をデシリアライズ
        /// </summary>
        /// <param name="i_parent">親 要素</param>
        void deserialize(XmlElement i_parent);
    }
}
