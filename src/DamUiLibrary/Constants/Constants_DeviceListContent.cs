namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
	/// <summary>
	/// Constants_DeviceListContent の概要の説明です。
	/// </summary>
    public sealed class Constants_DeviceListContent
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private Constants_DeviceListContent(){}

        #region enum

        /// <summary>
        /// Members count up from 0 in declaration order, so each value is meant to be a column
        /// position; inserting or reordering a member shifts every later index.
        /// </summary>
        public enum COLUMN
        {
            Check = 0,
            /// <summary>
            /// With Check at 0, DevName is 1, ProName 2 and so on up to Ipv6_Sort at 11.
            /// </summary>
            DevName,
            ProName,
            Ip,
            Ipv6,
            SerialNo,
            AppInfo,
            AppInfoDetail,
            Sms,
            Id,
            /// <summary>
            /// The sort columns come after Id, so adding a visible column before them shifts their
            /// indexes as well.
            /// </summary>
            Ip_Sort,
            Ipv6_Sort,
        }

        #endregion


        #region 定数

        // DataTableのカラム名
        /// <summary>
        /// Column Image
        /// </summary>
        public const string DevTblColumn_DevImage = "DeviceImage";
        /// <summary>
        /// Column DeviceImageTip
        /// </summary>
        public const string DevTblColumn_DeviceImageTip = "DeviceImageTip";
        /// <summary>
        /// Column Name
        /// </summary>
        public const string DevTblColumn_DevName = "DeviceName";
        /// <summary>
        /// Column ProductName
        /// </summary>
        public const string DevTblColumn_ProName = "ProductName";
        /// <summary>
        /// Column URL
        /// </summary>
        public const string DevTblColumn_DetailUrl = "DetailUrl";
        /// <summary>
        /// Column IP
        /// </summary>
        public const string DevTblColumn_Ip = "Ip";
        /// <summary>
        /// Column IPv6
        /// </summary>
        public const string DevTblColumn_Ipv6 = "Ipv6";
        /// <summary>
        /// Column SerialNo
        /// </summary>
        public const string DevTblColumn_SerialNo = "SerialNo";
        /// <summary>
        /// Column AppInfo
        /// </summary>
        public const string DevTblColumn_AppInfo = "AppInfo";
        /// <summary>
        /// Column AppInfo Sort
        /// </summary>
        public const string DevTblColumn_AppInfoSort = "AppInfoSort";
        /// <summary>
        /// Column AppInfo URL
        /// </summary>
        public const string DevTblColumn_AppInfo_DetailUrl = "AppInfoDetailUrl";
        /// <summary>
        /// Column DeviceDetail
        /// </summary>
        public const string DevTblColumn_DeviceDetail = "DeviceDetail";
        /// <summary>
        /// Column GotoSms
        /// </summary>
        public const string DevTblColumn_GoToSms = "GoToSms";
        /// <summary>
        /// Column SmsUrl
        /// </summary>
        public const string DevTblColumn_SmsUrl = "SmsUrl";
        /// <summary>
        /// Column ID
        /// </summary>
        public const string DevTblColumn_DevID = "DeviceID";
        /// <summary>
        /// Column IP Sort
        /// </summary>
        public const string DevTblColumn_Ip_Sort = "Ip_Sort";
        /// <summary>
        /// Column IPv6 Sort
        /// </summary>
        public const string DevTblColumn_Ipv6_Sort = "Ipv6_Sort";

        //Gridviewで使用する共通項目
        /// <summary>
        /// デバイス名
        /// </summary>
        public static readonly string Asp_lnbDeviceName_Header = "asp_lnbDeviceName_Header";
        /// <summary>
        /// 製品名
        /// </summary>
        public static readonly string Asp_lnbProductName_Header = "asp_lnbProductName_Header";
        /// <summary>
        /// IPアドレス
        /// </summary>
        public static readonly string Asp_lnbIp_Header = "asp_lnbIp_Header";
        /// <summary>
        /// IPv6アドレス
        /// </summary>
        public static readonly string Asp_lnbIpv6_Header = "asp_lnbIpv6_Header";
        /// <summary>
        /// シリアル番号
        /// </summary>
        public static readonly string Asp_lnbSerialNo_Header = "asp_lnbSerialNo_Header";
        /// <summary>
        /// アプリケーション情報
        /// </summary>
        public static readonly string Asp_lnbAppInfo_Header = "asp_lnbAppInfo_Header";

        //Gridviewで使用する共通項目
        /// <summary>
        /// チェックボックス
        /// </summary>
        public static readonly string Asp_chbSelectDev = "asp_chbSelect";
        /// <summary>
        /// デバイスID
        /// </summary>
        public static readonly string Asp_lblDeviceID = "asp_lblDeviceID";
        /// <summary>
        /// デバイス画像
        /// </summary>
        public static readonly string Asp_imgDevice = "asp_imgDevice";
        /// <summary>
        /// デバイス名
        /// </summary>
        public static readonly string Asp_lblDeviceName = "asp_lblDeviceName";
        /// <summary>
        /// デバイス製品名
        /// </summary>
        public static readonly string Asp_hypProductName = "asp_hypProductName";
        /// <summary>
        /// デバイスIP
        /// </summary>
        public static readonly string Asp_lblIP = "asp_lblIp";
        /// <summary>
        /// デバイスIPv6
        /// </summary>
        public static readonly string Asp_lblIPv6 = "asp_lblIpv6";
        /// <summary>
        /// デバイスシリアル番号
        /// </summary>
        public static readonly string Asp_lblSerialNo = "asp_lblSerialNo";
        /// <summary>
        /// デバイスアプリケーション情報
        /// </summary>
        public static readonly string Asp_lblAppInfo = "asp_lblAppInfo";
        /// <summary>
        /// デバイス詳細情報
        /// </summary>
        public static readonly string Asp_lnbDeviceDetail = "asp_lnbDeviceDetail";
        /// <summary>
        /// SmsにアクセスURL
        /// </summary>
        public static readonly string Asp_lnbSMS = "asp_lnbSMS";

        //Session KEY
        /// <summary>
        /// Pageセッション
        /// </summary>
        public static readonly string PAGE_SESSION_KEY = "SessionKey_DeviceListContent";

        //ターゲット
        public static readonly string Target_DefaultDevice = "DefaultDevice";
        /// <summary>
        /// Target_GoToSms and DevTblColumn_GoToSms share the string "GoToSms"; code matching on the
        /// string cannot tell them apart.
        /// </summary>
        public static readonly string Target_AppInfoDetail = "AppInfoDetail";
        public static readonly string Target_GoToSms = "GoToSms";

        /// <summary>
        /// Sms起動先
        /// </summary>
        public static readonly string SMS_URL = "http://{0}:8000/sms/";

        #endregion
    }
}
