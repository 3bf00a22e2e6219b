/*
 * Extends DeviceData with a device's status snapshot: an icon number, a status value, an error
 * category and count, the IP address held as a number, the MAC address, and major and minor
 * status. The constructor starts the nullable values at null and the plain numbers at 0. SetDSInfo
 * fills the whole object from a device-select DeviceInfo, including the inherited attribute list;
 * Device.SetDeviceSelectInfo is the caller of SetDSInfo shown here.
 */
using System;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using DbAccesserModel = Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.DBAccesser.Model;
using ServiceDataModel = Selnevel.ManagementConsole.Plugin.Common.SrvcData;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// 種機情報構造体
    /// </summary>
    [global::System.Serializable]
    public class DeviceInfo : ServiceDataModel.DeviceData
    {
        /// <summary>
        /// 種機対応アイコン
        /// </summary>
        private int m_DeviceIcon;

        /// <summary>
        /// デバイスステータス値
        /// </summary>
        private long? m_DeviceStatus;

        /// <summary>
        /// 種機固有のエラーの分類
        /// </summary>
        private uint? m_ErrorCategory;

        /// <summary>
        /// 種機固有のエラーの発生数
        /// </summary>
        private long m_ErrorCnt;

        /// <summary>
        /// IPアドレス
        /// </summary>
        private long m_IPAddress;

        /// <summary>
        /// MACアドレス
        /// </summary>
        private string m_MACAddr;

        /// <summary>
        /// デバイスが現在動作しているメジャーステータス
        /// </summary>
        private int? m_MajorStatus;

        /// <summary>
        /// デバイスが現在動作しているマイナーステータス
        /// </summary>
        private int? m_MinorStatus;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public DeviceInfo()
        {
            SrvcTrace.TraceStart(typeof(DeviceInfo), Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            m_DeviceIcon = 0;
            // The nullable types let a missing status be told apart from a status of 0. ErrorCnt,
            // IPAddress and DeviceIcon are plain numbers, so they read 0 both when unset and when
            // the real value is zero.
            m_DeviceStatus = null;
            m_ErrorCategory = null;
            m_ErrorCnt = 0;
            m_IPAddress = 0;
            m_MACAddr = null;
            m_MajorStatus = null;
            m_MinorStatus = null;
        }

        /// <summary>
        /// 種機対応アイコンを取得／設定を行います
        /// </summary>
        public int DeviceIcon
        {
            get { return m_DeviceIcon; }
            set { m_DeviceIcon = value; }
        }

        /// <summary>
        /// デバイスステータス値を取得／設定を行います
        /// </summary>
        public long? DeviceStatus
        {
            get { return m_DeviceStatus; }
            set { m_DeviceStatus = value; }
        }

        /// <summary>
        /// 種機固有のエラーの分類を取得／設定を行います
        /// </summary>
        public uint? ErrorCategory
        {
            get { return m_ErrorCategory; }
            set { m_ErrorCategory = value; }
        }

        /// <summary>
        /// 種機固有のエラーの発生数を取得／設定を行います
        /// </summary>
        public long ErrorCnt
        {
            get { return m_ErrorCnt; }
            set { m_ErrorCnt = value; }
        }

        /// <summary>
        /// IPアドレスを取得／設定を行います
        /// </summary>
        public long IPAddress
        {
            get { return m_IPAddress; }
            set { m_IPAddress = value; }
        }

        /// <summary>
        /// MACアドレスを取得／設定を行います
        /// </summary>
        public string MACAddr
        {
            get { return m_MACAddr; }
            set { m_MACAddr = value; }
        }

        /// <summary>
        /// デバイスが現在動作しているメジャーステータスを取得／設定を行います
        /// </summary>
        public int? MajorStatus
        {
            get { return m_MajorStatus; }
            set { m_MajorStatus = value; }
        }

        /// <summary>
        /// デバイスが現在動作しているマイナーステータスを取得／設定を行います
        /// </summary>
        public int? MinorStatus
        {
            get { return m_MinorStatus; }
            set { m_MinorStatus = value; }
        }

        /// <summary>
        /// メンバを設定を行います
        /// </summary>
        public void SetDSInfo(DbAccesserModel.DeviceInfo dsInfo)
        {
            // Every field is overwritten, the nullable ones too, so a null in dsInfo clears a
            // value set earlier. dsInfo must not be null: the first member read would throw
            // NullReferenceException.
            m_DeviceIcon = dsInfo.DeviceIcon;
            m_DeviceStatus = dsInfo.DeviceStatus;
            m_ErrorCategory = dsInfo.ErrorCategory;
            m_ErrorCnt = dsInfo.ErrorCnt;
            m_IPAddress = dsInfo.IPAddress;
            m_MACAddr = dsInfo.MACAddr;
            m_MajorStatus = dsInfo.MajorStatus;
            m_MinorStatus = dsInfo.MinorStatus;
            // The cast to AttrDataList reaches the source's attribute list, so the inherited
            // AttrList is assigned from it. This is the only value copied here that is not held in
            // a field of this class.
            this.AttrList = ((ServiceDataModel.AttrDataList)dsInfo).AttrList;
        }
    }
}
