namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.DEFINITION
{
    /// <summary>
    /// ProtectionTokenを表す列挙体
    /// [String Table]/ [Info(match case)]# / [ProtocolToken(XML)]
    /// --------------------------------
    /// [WssSamlV11Token11]/ [WssSamlV11Token11]# / [ProtectionToken]
    /// </summary>
    public enum SecurityTokenType
    {
        /// <summary>
        /// This member's name is used as the element name searched under ProtectionToken, so
        /// renaming it breaks detection.
        /// </summary>
        WssSamlV11Token11, // WssSamlV11Token11
        UnKnown // 未知の認証トークン
    };
}
