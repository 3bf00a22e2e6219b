/*
 * Serves a third-party application's archive as a file download on the first request to the page.
 * Page_Load calls getQuery to read an encrypted application ID and version from the query string
 * and decrypt them with a symmetric key selected by a numeric key ID in the request. It then
 * fetches the stored application record through ApplicationLogic and exports its bytes through
 * FileAccess.Application. The bytes are sent with a download header naming the archive plus the
 * jar extension. Any exception is traced and passed to errorLogic, and the finally block always
 * ends the response.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Framework.KeyRingManagement.Bll;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;

using Application = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;

/// <summary>
/// Implementing IRequiresSessionState gives the request read-write session state.
/// </summary>
public class DamAppDownloadPage : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    #region プロパティ

    /// <summary>
    /// Hides Page.Profile with a typed view. The cast throws InvalidCastException if the context
    /// profile is not a DefaultProfile.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected new System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    #endregion

    #region イベント

    /// <summary>
    /// ページロードイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The trace entry is opened before the try, so the matching TraceOutString in finally runs
        // on every path, errors included.
        SrvcTrace.TraceStart(typeof(DamAppDownloadPage), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_FLAG, SrvcTrace.TraceInString());

        try
        {
            // Only the initial request does any work. On a postback nothing is written before
            // Response.End, so the response stays empty.
            if (!Page.IsPostBack)
            {
                string QueryID = string.Empty;
                string QueryVersion = string.Empty;
                // The app type comes back as the return value, and the decrypted ID and version
                // come back through out parameters. Both stay empty strings when the key ID is
                // missing or unknown.
                Constants_Common.AppType appType = getQuery(out QueryID, out QueryVersion);

                byte[] archive = null;
                ApplicationLogic fLogic = new ApplicationLogic();
                // OSP
                if (appType.Equals(Constants_Common.AppType.THIRD_PARTY))
                {
                    
                    // This lookup still runs with an empty ID and version. A null record, or one
                    // without ArchiveName, skips the download and leaves an empty response.
                    Application application = fLogic.GetAppData(QueryID, QueryVersion);
                    if ((application != null) && (!string.IsNullOrEmpty(application.ArchiveName)))
                    {
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.Application fileAccessApp = 
                            new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.Application();
                        archive = fileAccessApp.Export(application);

                        // An empty export is treated as an error, so the client never receives a
                        // zero-byte file. The throw is caught by the generic handler below.
                        if ((archive == null) || (archive.Length == 0))
                        {
                            throw new SrvcInvalidParametertException("applicationData is null.");
                        }

                        // Buffered content and headers are cleared first, so nothing rendered so
                        // far comes before the binary body.
                        Response.Clear();
                        Response.ClearContent();
                        Response.ClearHeaders();

                        // For example, an ArchiveName of "sample" becomes "sample" followed by
                        // EXTENSION_JAR. That name is appended to the header value prefix.
                        string downloadfileName = application.ArchiveName + Constants_Common.EXTENSION_JAR;

                        Response.ContentType = Constants_Common.INSTALL_CONTENT_TYPE;
                        Response.AppendHeader(Constants_Common.INSTALL_HTTP_HEADER,
                           Constants_Common.INSTALL_HTTP_HEADER_VALUE + downloadfileName);
                        Response.BinaryWrite(archive);
                    }
                }
            }
        }
        catch (SrvcDataBaseException sqle)
        {
            // Database failures are logged with the service-specific error string, then get the
            // same error response as any other exception.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR_FLAG, SrvcTrace.SrvcErrorString(sqle));
            errorLogic(sqle);
        }
        catch (Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR_FLAG, SrvcTrace.ErrorString(ex));
            errorLogic(ex);
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_FLAG, SrvcTrace.TraceOutString());
            // Response.End stops page processing once either the archive or the error status has
            // been set. In ASP.NET it ends the request by raising ThreadAbortException, so no
            // later code runs.
            Response.End();
        }
    }
    #endregion

    #region 関数
    /// <summary>
    /// クエリ情報を解析し、対象アプリケーションのIDとバージョンを取得します。
    /// </summary>
    /// <param name="o_id"> 対象のアプリケーションID</param>
    /// <param name="o_version"> 対象のアプリケーションバージョン</param>
    /// <returns> </returns>
    private Constants_Common.AppType getQuery(out string o_id, out string o_version)
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_FLAG, SrvcTrace.TraceInString());

        // result is never reassigned, so every call returns THIRD_PARTY whatever the query holds.
        Constants_Common.AppType result = Constants_Common.AppType.THIRD_PARTY;
        try
        {
            //アドレスフィールドのリソース情報が取得できず、少なくとも返却値なしでレスポンスを返す
            o_id = string.Empty;
            o_version = string.Empty;

            string url_query_Ampersand         = string.Empty;
            string url_query_EncodeQueryID     = string.Empty;
            string url_query_QueryID           = string.Empty;
            string url_query_QueryVersion      = string.Empty;
            string url_query_EncodeQueryVersion = string.Empty;
            
            //デコードされたURLでなければ  
            if (Request.Url.AbsoluteUri.IndexOf(Constants_Common.VALUE_APPLICATIONKEY_ENCODDAMPERSAND).Equals(-1))
            {
                // When the absolute URI does not contain the encoded-ampersand marker, every
                // parameter is read under its plain name.
                url_query_Ampersand                   = Constants_Common.QUERY_ENCRIPT_KEY;     // ek_id
                url_query_QueryID                     = Constants_Common.QUERY_APPLICATION_ID;  // id
                url_query_EncodeQueryID               = Constants_Common.QUERY_APPLICATION_ID    + Constants_Common.QUERY_KEY ; // id_key
                url_query_QueryVersion                = Constants_Common.QUERY_APPLICATION_VERSION; // ver
                url_query_EncodeQueryVersion          = Constants_Common.QUERY_APPLICATION_VERSION + Constants_Common.QUERY_KEY ; // ver_key
            }
            else
            {
                //デコードされたURL
                url_query_Ampersand                   = Constants_Common.url_query_EncodeAmpersand       + Constants_Common.QUERY_ENCRIPT_KEY;     // &ek_id
                // In the other case, every name except the ID gets the url_query_EncodeAmpersand
                // prefix. The key ID, the ID's IV, the version and the version's IV are all read
                // under prefixed names.
                url_query_QueryID                     = Constants_Common.QUERY_APPLICATION_ID;                                  // id
                url_query_EncodeQueryID               = Constants_Common.url_query_EncodeAmpersand       + Constants_Common.QUERY_APPLICATION_ID    + Constants_Common.QUERY_KEY ; // &id_key
                url_query_QueryVersion                = Constants_Common.url_query_EncodeAmpersand       + Constants_Common.QUERY_APPLICATION_VERSION; // &ver
                url_query_EncodeQueryVersion          = Constants_Common.url_query_EncodeAmpersand       + Constants_Common.QUERY_APPLICATION_VERSION + Constants_Common.QUERY_KEY ; // &ver_key
            }

            //QueryString.keyの復号処理
            string encriptKeyId = Request.QueryString[url_query_Ampersand];
            if (!string.IsNullOrEmpty(encriptKeyId))
            {
                // int.Parse throws on a non-numeric key ID. The catch below logs and rethrows it,
                // and Page_Load turns it into the error response.
                int keys_id = int.Parse(encriptKeyId);
                // IDを指定してキーを復号する
                SymmetricKeyRing skRing = new SymmetricKeyRing();
                // The key ring maps the numeric ID to a stored key. If none is found, both outputs
                // stay empty and no error is raised here.
                Selnevel.ManagementConsole.Framework.KeyRingManagement.Model.SymmetricKey key = skRing.Get(keys_id);

                if (key != null)
                {
                    //復号したいデータを取得する
                    string encryptData_id = Request.QueryString[url_query_QueryID];
                    string ivBase64_id = string.Empty;
                    // The version is decrypted only when an encrypted ID is present. Without one,
                    // both outputs remain empty.
                    if (!string.IsNullOrEmpty(encryptData_id))
                    {
                        // Each value has its own Base64 IV parameter. If that parameter is absent,
                        // Convert.FromBase64String receives null and throws ArgumentNullException.
                        ivBase64_id = Request.QueryString[url_query_EncodeQueryID];
                        Selnevel.ManagementConsole.Framework.KeyRingManagement.Model.SymmetricEncryptedData EncryptedData =
                            new Selnevel.ManagementConsole.Framework.KeyRingManagement.Model.SymmetricEncryptedData(Convert.FromBase64String(encryptData_id), Convert.FromBase64String(ivBase64_id));
                        // Decrypted bytes are decoded as UTF-16 little-endian (Encoding.Unicode).
                        // The encrypting side must use the same encoding for the ID to come out
                        // intact.
                        o_id = Encoding.Unicode.GetString(key.Decrypt(EncryptedData));

                        string encryptData_Version = Request.QueryString[url_query_QueryVersion];
                        string ivBase64_Version = Request.QueryString[url_query_EncodeQueryVersion];
                        Selnevel.ManagementConsole.Framework.KeyRingManagement.Model.SymmetricEncryptedData EncryptedData_version =
                            new Selnevel.ManagementConsole.Framework.KeyRingManagement.Model.SymmetricEncryptedData(Convert.FromBase64String(encryptData_Version), Convert.FromBase64String(ivBase64_Version));
                        o_version = Encoding.Unicode.GetString(key.Decrypt(EncryptedData_version));
                    }
                }
            }
            else
            {
                // A missing key ID is only logged. The method still returns normally with an empty
                // ID and version.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR_FLAG, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR_FLAG, "EncriptKeyID is null");
            }
        }
        catch (Exception e)
        {
            // The bare throw rethrows after logging and keeps the original stack trace for
            // Page_Load's handlers.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR_FLAG, SrvcTrace.ErrorString(e));
            throw;
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_FLAG, SrvcTrace.TraceOutString());
        }
        return result;
    }


    /// <summary>
    /// エラー時のレスポンスヘッダを生成します。
    /// </summary>
    /// <param name="i_ex"></param>
    private void errorLogic(Exception i_ex)
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_FLAG, SrvcTrace.TraceInString());

        // Only content and headers are cleared before the status is set. The body stays empty, and
        // Page_Load's finally ends the response.
        Response.ClearContent();
        Response.ClearHeaders();
        // Every handled failure, database errors and bad query parameters alike, is reported with
        // status 408.
        Response.StatusCode = (int)System.Net.HttpStatusCode.RequestTimeout;
		
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_FLAG, SrvcTrace.TraceOutString());
    }
    #endregion

}
