/*
 * Holds a password verification request for the device access API: a device key, a key ID,
 * password bytes and an initial vector, each read and written through a plain get/set property.
 */
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using System.Xml.Serialization;
using System;
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Data.RequestParameter
{
    [Serializable]
    public class VerifyPassword : Base
    {
        /// <summary>
        /// Base's constructor runs first, so each new instance calls TraceStart twice, first with
        /// typeof(Base) and then with typeof(VerifyPassword).
        /// </summary>
        public VerifyPassword()
        {
            SrvcTrace.TraceStart(typeof(VerifyPassword), Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }
        /// <summary>
        /// 端末キー
        /// </summary>
        private long m_deviceKey;
        /// <summary>
        /// キーID
        /// </summary>
        private int m_keyId;
        /// <summary>
        /// パスワード
        /// </summary>
        private byte[] m_password;
        /// <summary>
        /// 初期ベクトル
        /// </summary>
        private byte[] m_initialVector;

        /// <summary>
        /// 端末キー
        /// </summary>
        public long DeviceKey
        {
            get
            {
                return m_deviceKey;
            }
            set
            {
                m_deviceKey = value;
            }
        }

        /// <summary>
        /// キーID
        /// </summary>
        public int KeyId
        {
            get
            {
                return m_keyId;
            }
            set
            {
                m_keyId = value;
            }
        }

        /// <summary>
        /// パスワード
        /// </summary>
        public byte[] Password
        {
            // The array reference is stored and returned as it is, with no copy, so changing the
            // array after assigning it also changes this request; it is null until set.
            get
            {
                return m_password;
            }
            set
            {
                m_password = value;
            }
        }

        /// <summary>
        /// 初期ベクトル
        /// </summary>
        public byte[] InitialVector
        {
            // Like Password, this returns the caller's own array and is null until assigned.
            get
            {
                return m_initialVector;
            }
            set
            {
                m_initialVector = value;
            }
        }
    }
}
