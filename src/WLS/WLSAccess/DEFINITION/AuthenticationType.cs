namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.DEFINITION
{
    /// <summary>
    /// 認証タイプを表す列挙体
    /// [String Table]/ [Info(match case)]# / [Auth Info(auth.xml)] 
    /// --------------------------------
    /// [BASIC2]/ [Basic2]#  / [BASIC2]
    /// [DEPTID]/ [DepartmentID]# / [DEPTID]
    /// [NTLM]/ [NTLM]# / [NTLM]
    /// ----
    /// [SDL]/ [SDL]
    /// </summary>
    public enum AuthenticationType
    {
        /// <summary>
        /// Member names are compared via ToString() with the policy's AuthType text, so renaming a
        /// member changes which entries match.
        /// </summary>
        SDL, // DeviceAndLAN認証
        SDL2, // SDL(SDL2)認証(コーポレート対応)
        NTLM, // Windows認証
        DeptID, // Department ID 認証
        Basic, // 簡易ベーシック認証
        Basic2, // ベーシック認証(コーポレート対応)
        Unknown, // 不明な認証種別
    };
}
