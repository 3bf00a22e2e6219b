/*
 * Reads the AuthInfo and ProtectionToken elements of a Policy into a list of WLSAuthInfo entries
 * and a token type, then answers queries against them. The public constructor walks the first
 * child of LoginAppCustomPolicy and then that of WsSecurity11LoginAppPolicy, so entries from the
 * custom policy come first in the list. Each AuthInfo found at any depth becomes one entry if it
 * has an Info, SubInfo or AuthType child, and a ProtectionToken holding a WssSamlV11Token11
 * element sets the token type. The Match methods only read this state, which is built in the
 * constructor.
 */
using System;
using System.Collections;
using System.Xml;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.DEFINITION;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.POLICY;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ACCESS
{
    /// <summary>
    /// ポリシー情報クラス。
    /// 「WsSecurity11LoginAppPolicy」に「AuthInfo」が実体として存在するか否かで、SDLかNTLMを判定する。
    /// 「ProtectionToken」が存在した場合は、「WssSamlV11Token11」を展開する
    /// </summary>
    public class WLSPolicyInfo
    {
        public static readonly string TAG_AUTH_INFO = "AuthInfo";
        public static readonly string TAG_INFO = "Info";
        public static readonly string TAG_SUB_INFO = "SubInfo";
        public static readonly string TAG_AUTH_TYPE = "AuthType";
        public static readonly string TAG_PROTECTION_TOKEN = "ProtectionToken";

        /// <summary>
        /// local-name() ignores namespace prefixes and URIs, so elements match by name alone; this
        /// form looks only at direct children.
        /// </summary>
        private static readonly string FORMAT_XPATH_CURRENT_CONTEXT = "./*[local-name()='{0}']";
        /// <summary>
        /// The leading .// searches all descendants of the context node, not just its children.
        /// </summary>
        private static readonly string FORMAT_XPATH_RECURSIVE_DESCENT = ".//*[local-name()='{0}']";

        private Policy m_policy;
        private ArrayList m_authInfoList;
        /// <summary>
        /// Starts as UnKnown and is only ever set to WssSamlV11Token11, so a token found while
        /// reading the first policy element is not cleared by the second.
        /// </summary>
        private SecurityTokenType m_tokenType = SecurityTokenType.UnKnown;

        private WLSPolicyInfo()
        {
            SrvcTrace.TraceStart(typeof(WLSPolicyInfo), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_policy">提供データ</param>
        public WLSPolicyInfo(Policy i_policy)
        {
            m_policy = i_policy;
            m_authInfoList = new ArrayList();

            // The policy and both of its elements are dereferenced directly, so a null there
            // throws; a null FirstChild is tolerated because readPolicy skips it.
            readPolicy(m_policy.LoginAppCustomPolicy.FirstChild);
            readPolicy(m_policy.WsSecurity11LoginAppPolicy.FirstChild);
        }

        /// <summary>
        /// 指定された認証情報種別をインスタンスが保有しているか否かの判定
        /// </summary>
        /// <param name="i_authType">指定する認証種別</param>
        /// <returns>
        /// TRUE 渡された認証情報種別をインスタンスが保有している
        /// FALSE 保有していない
        /// </returns>
        public bool MatchAuthType(AuthenticationType i_authType)
        {
            bool ret = false;

            foreach (WLSAuthInfo authInfo in m_authInfoList)
            {
                // Compares the enum's name with the entry's text case-sensitively, so
                // AuthenticationType.Basic2 matches "Basic2" but not "BASIC2"; the first match
                // ends the scan.
                if (string.Compare(i_authType.ToString(), authInfo.AuthType) == 0)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// 指定された認証種別がNTLMで、かつ、指定されたドメイン情報をインスタンスが保有しているか否かの判定
        /// </summary>
        /// <param name="i_netBIOS">netbios名</param>
        /// <param name="i_domainName">ドメイン名</param>
        /// <returns>
        /// TRUE　netbios名、ドメイン名の何れかでインスタンスが保有している
        /// FALSE 保有していない
        /// </returns>
        public bool MatchNtlmDomainInfo(string i_netBIOS, string i_domainName)
        {
            bool ret = false;
            foreach (WLSAuthInfo authInfo in m_authInfoList)
            {
                // The && short-circuits, so domain names are compared only for entries whose
                // AuthType text is exactly "NTLM".
                if (string.Compare(authInfo.AuthType, AuthenticationType.NTLM.ToString()) == 0 && matchDomainInfo(authInfo, i_netBIOS, i_domainName))
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// 指定されたトークンタイプをインスタンスが保有しているか否かの判定
        /// </summary>
        /// <param name="i_tokenType">トークンタイプ種別</param>
        /// <returns>
        /// TRUE 指定されたトークンタイプをインスタンスが保有している
        /// FALSE 保有していない
        /// </returns>
        public bool MatchTokenType(SecurityTokenType i_tokenType)
        {
            bool ret = false;

            // Only one token type is kept, so this is a plain equality test; asking for UnKnown
            // returns true when no SAML token was found.
            if (m_tokenType == i_tokenType)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// XmlNode解析
        /// </summary>
        /// <param name="i_node">XmlNode</param>
        private void readPolicy(XmlNode i_node)
        {
            // A policy element with no child contributes nothing.
            if (i_node != null)
            {
                // Nested AuthInfo elements are each returned, so an AuthInfo inside another yields
                // its own entry besides the outer one.
                XmlNodeList nodeSet = i_node.SelectNodes(string.Format(FORMAT_XPATH_RECURSIVE_DESCENT, TAG_AUTH_INFO));
                if (nodeSet != null)
                {
                    foreach (XmlNode curNode in nodeSet)
                    {
                        readAuthInfo(curNode);
                    }
                }

                // ProtectionToken読み込み
                XmlNode protectionTokenNode = i_node.SelectSingleNode(string.Format(FORMAT_XPATH_RECURSIVE_DESCENT, TAG_PROTECTION_TOKEN));
                // Only the first ProtectionToken in document order is examined.
                if (protectionTokenNode != null)
                {
                    readTokenType(protectionTokenNode);
                }
            }
        }

        /// <summary>
        /// 認証タイプ解析
        /// </summary>
        /// <param name="i_authInfoNode">XmlNode</param>
        private void readAuthInfo(XmlNode i_authInfoNode)
        {
            // Tracks whether any of the three children was found; an AuthInfo with none of them is
            // dropped rather than added empty.
            bool isGetData = false;
            WLSAuthInfo authInfo = new WLSAuthInfo();

            // Only direct children are read, and only the first Info if several exist.
            XmlNode curNode = i_authInfoNode.SelectSingleNode(string.Format(FORMAT_XPATH_CURRENT_CONTEXT, TAG_INFO));
            if (curNode != null)
            {
                authInfo.Info = curNode.InnerText;
                isGetData = true;
            }

            XmlNodeList nodeSet = i_authInfoNode.SelectNodes(string.Format(FORMAT_XPATH_CURRENT_CONTEXT, TAG_SUB_INFO));
            // Every SubInfo child is kept, in document order, as an alternative name checked by
            // matchDomainInfo.
            foreach (XmlNode subInfoChild in nodeSet)
            {
                authInfo.SubInfoList.Add(subInfoChild.InnerText);
                isGetData = true;
            }

            curNode = i_authInfoNode.SelectSingleNode(string.Format(FORMAT_XPATH_CURRENT_CONTEXT, TAG_AUTH_TYPE));
            if (curNode != null)
            {
                authInfo.AuthType = curNode.InnerText;
                isGetData = true;
            }

            if (isGetData)
            {
                m_authInfoList.Add(authInfo);
            }
        }

        /// <summary>
        /// トークンタイプ解析
        /// </summary>
        /// <param name="i_node">ProtectionTokenノード</param>
        private void readTokenType(XmlNode i_node)
        {
            //// 取得した情報を元に、プロトコル毎の情報を保存する
            XmlNode samlChildNode = i_node.SelectSingleNode(string.Format(FORMAT_XPATH_RECURSIVE_DESCENT, SecurityTokenType.WssSamlV11Token11.ToString()));
            // The element name searched for is the enum member's name, found at any depth under
            // ProtectionToken.
            if (samlChildNode != null)
            {
                m_tokenType = SecurityTokenType.WssSamlV11Token11;
            }
        }

        /// <summary>
        /// インスタンスが保持しているドメイン情報が、i_netBIOS、またはi_domainNameと一致している場合、TRUE
        /// </summary>
        /// <param name="i_authInfo">認証情報</param>
        /// <param name="i_netBIOS">netbios名</param>
        /// <param name="i_domainName">ドメイン名</param>
        /// <returns>一致している場合、TRUE</returns>
        private bool matchDomainInfo(WLSAuthInfo i_authInfo, string i_netBIOS, string i_domainName)
        {
            bool ret = false;

            // Compares ordinally ignoring case, Info first and then each SubInfo; e.g. Info "CORP"
            // with i_netBIOS "corp" returns true. string.Compare treats two nulls as equal, so a
            // null Info matches a null argument.
            if ((string.Compare(i_authInfo.Info, i_netBIOS, StringComparison.OrdinalIgnoreCase) == 0)
                || (string.Compare(i_authInfo.Info, i_domainName, StringComparison.OrdinalIgnoreCase) == 0))
            {
                ret = true;
            }
            else
            {
                foreach (string subInfo in i_authInfo.SubInfoList)
                {
                    if ((string.Compare(subInfo, i_netBIOS, StringComparison.OrdinalIgnoreCase) == 0)
                        || (string.Compare(subInfo, i_domainName, StringComparison.OrdinalIgnoreCase) == 0))
                    {
                        ret = true;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Policy
        /// </summary>
        public Policy Policy
        {
            get
            {
                return m_policy;
            }
        }

        /// <summary>
        /// 認証情報リスト
        /// </summary>
        public ArrayList AuthInfoList
        {
            get
            {
                // Returns the list itself, so changes made by a caller alter what the Match
                // methods see.
                return m_authInfoList;
            }
        }

        /// <summary>
        /// トークンタイプ。
        /// ポリシーから認証情報を取得した際、SAML1.1トークンが指定されている場合、該当する情報を、SecurityTokenTypeで保存する
        /// </summary>
        public SecurityTokenType TokenType
        {
            get
            {
                return m_tokenType;
            }
        }
    }
}
