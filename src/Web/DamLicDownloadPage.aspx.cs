/*
 * Serves one license package as a file download on the first, non-postback request. Page_Load gets
 * an identifier string from getQuery, which decrypts it from query-string values using a key from
 * the symmetric key ring. Page_Load then passes that string to LicenseLogic and, when exactly one
 * package with an archive name comes back, exports its bytes and writes them as an attachment.
 * Exceptions are traced and handed to errorLogic, which replaces the response with a status code.
 * Response.End runs in the finally block on every path, so the page never renders markup after the
 * download or the error.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

public partial class DamLicDownloadPage : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// Profile object
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// ApplicationInstance object
    /// </summary>
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// Page loaded event
    /// </summary>
    /// <param name="sender">event's reciver</param>
    /// <param name="e">event argument</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        SrvcTrace.TraceStart(typeof(DamLicDownloadPage), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        SrvcTrace.WriteLine(
            SrvcTrace.TraceLevel.PUBLIC,
            SrvcTrace.TraceInString()
            );

        try
        {
            // Postbacks skip all work and fall through to the finally block, so they get an empty,
            // ended response.
            if (!this.Page.IsPostBack)
            {
                // An empty result means the key id was missing, the key was not found or no
                // ciphertext was sent; in each case nothing is written and no error status is set.
                string licenseSymmetricEncriptedData = getQuery();
                if (!String.IsNullOrEmpty(licenseSymmetricEncriptedData))
                {
                    LicenseLogic licenseLogic = new LicenseLogic();
                    List<String> licenseSymmetricEncriptedDatas = new List<string>();
                    licenseSymmetricEncriptedDatas.Add(licenseSymmetricEncriptedData);
                    List<LicensePackage> LicensePackageList =
                        licenseLogic.GetLicensePackageList(licenseSymmetricEncriptedDatas);
                    // Only a list of exactly one package is served; a null list, an empty list or
                    // several matches end the response empty, without going through errorLogic.
                    if (LicensePackageList != null && LicensePackageList.Count == 1)
                    {
                        LicensePackage licensepackage = LicensePackageList[0];

                        /* License package link data should not be null. */
                        if (!string.IsNullOrEmpty(licensepackage.ArchiveName))
                        {
                            byte[] licensepackageData = null;
                            Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.License licenseAccess = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.License();
                            licensepackageData = licenseAccess.ExportPackageBinary(licensepackage);

                            /* Set of license package data should not be null. */
                            if (licensepackageData == null || licensepackageData.Length == 0)
                            {
                                // The generic catch below takes this exception, so an empty export
                                // becomes errorLogic's status response rather than a zero-length
                                // file.
                                throw new SrvcInvalidParametertException("licensepackageData is null.");
                            }

                            /* Buffer clearing of existing data. */
                            Response.Clear();
                            Response.ClearContent();
                            Response.ClearHeaders();

                            // The download name is the archive name followed by the license
                            // extension constant, for example "pkgA" plus that extension.
                            string fileName = licensepackage.ArchiveName + Constants_Common.EXTENSION_LIC;

                            /* Set content-type. */
                            Response.ContentType = Constants_Common.INSTALL_CONTENT_TYPE;
                            // The header value is the constant immediately followed by the file
                            // name, with no separator added here.
                            Response.AppendHeader(
                                Constants_Common.INSTALL_HTTP_HEADER,
                                Constants_Common.INSTALL_HTTP_HEADER_VALUE + fileName);

                            /* Set binary data to buffer of binary stream. */
                            Response.BinaryWrite(licensepackageData);
                        }
                    }
                }
            }
        }
        catch (SrvcDataBaseException exdb)
        {
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.ERROR,
                SrvcTrace.SrvcErrorString(exdb)
                );
            // Database failures differ from other exceptions only in the trace formatter used;
            // both reach the same errorLogic handling.
            this.errorLogic(exdb);
        }
        catch (Exception ex)
        {
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.ERROR,
                SrvcTrace.ErrorString(ex)
                );
            this.errorLogic(ex);
        }
        finally
        {
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.PUBLIC,
                SrvcTrace.TraceOutString()
                );

            Response.End();
        }
    }

    /// <summary>
    /// Returns the decrypted identifier, or an empty string when the key-id parameter is missing or
    /// the key ring has no matching key; parse, decode and decryption errors are traced and
    /// rethrown to Page_Load.
    /// </summary>
    private string getQuery()
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PUBLIC, SrvcTrace.TraceInString());
        
        string strLicenseID = string.Empty;
        try
        {
            string key = string.Empty;
            string keyLicenseID = Constants_Common.QUERY_LICENSE_PACKAGE_ID;
            string keyLicenseStr = string.Empty;
            // IndexOf returns -1 when the absolute URI lacks the encoded-ampersand marker, so the
            // plain parameter names are used; otherwise the key-id and IV names get the
            // encoded-ampersand prefix, while the ciphertext name at 159 stays unprefixed in both
            // cases.
            if (Request.Url.AbsoluteUri.IndexOf(Constants_Common.VALUE_APPLICATIONKEY_ENCODDAMPERSAND).Equals(-1))
            {
                key = Constants_Common.QUERY_ENCRIPT_KEY;
                keyLicenseStr = Constants_Common.QUERY_LICENSE_PACKAGE_ID + Constants_Common.QUERY_KEY;
            }
            else
            {
                key = Constants_Common.url_query_EncodeAmpersand + Constants_Common.QUERY_ENCRIPT_KEY;
                keyLicenseStr = Constants_Common.url_query_EncodeAmpersand + Constants_Common.QUERY_LICENSE_PACKAGE_ID + Constants_Common.QUERY_KEY;
            }
            string strEncriptKey = Request.QueryString[key];
            if (!string.IsNullOrEmpty(strEncriptKey))
            {
                // A non-numeric key id makes int.Parse throw a FormatException, which the catch at
                // the end traces and rethrows.
                int intEncriptKey = int.Parse(strEncriptKey);
                Selnevel.ManagementConsole.Framework.KeyRingManagement.Bll.SymmetricKeyRing symmetricKeyRing = new Selnevel.ManagementConsole.Framework.KeyRingManagement.Bll.SymmetricKeyRing();
                Selnevel.ManagementConsole.Framework.KeyRingManagement.Model.SymmetricKey symmetricKey = symmetricKeyRing.Get(intEncriptKey);
                // An unknown key id leaves strLicenseID empty, and the caller treats this as
                // having nothing to serve.
                if (symmetricKey != null)
                {
                    string EncData = Request.QueryString[keyLicenseID];
                    string EncIv = string.Empty;
                    if (!string.IsNullOrEmpty(EncData))
                    {
                        // If the IV parameter is absent, Convert.FromBase64String receives null
                        // and throws ArgumentNullException, which propagates to Page_Load.
                        EncIv = Request.QueryString[keyLicenseStr];
                        Selnevel.ManagementConsole.Framework.KeyRingManagement.Model.SymmetricEncryptedData encdata = new Selnevel.ManagementConsole.Framework.KeyRingManagement.Model.SymmetricEncryptedData(Convert.FromBase64String(EncData), Convert.FromBase64String(EncIv));
                        // The decrypted bytes are read as UTF-16 little-endian text, so the sender
                        // must have encoded the identifier the same way before encrypting it.
                        strLicenseID = System.Text.Encoding.Unicode.GetString(symmetricKey.Decrypt(encdata));
                    }
                }
            }
            else
            {
                // A missing key id is only traced; the method still returns the empty string
                // without throwing.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "EncriptKeyID is null");
            }
        }
        catch (Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
            // The bare throw keeps the original stack trace for the trace written in Page_Load's
            // catch.
            throw;
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PUBLIC, SrvcTrace.TraceOutString());
        }
        return strLicenseID;
    }

    /// <summary>
    /// Clears headers, which drops any download header already added, and reports every exception
    /// type with the same status code and no body.
    /// </summary>
    private void errorLogic(Exception i_ex)
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PUBLIC, SrvcTrace.TraceInString());

        /* Buffer clearing of existing data. */
        Response.ClearContent();
        Response.ClearHeaders();

        Response.StatusCode = (int)System.Net.HttpStatusCode.RequestTimeout; // Request Timeout 

        SrvcTrace.WriteLine(
          SrvcTrace.TraceLevel.PUBLIC,
          SrvcTrace.TraceOutString()
          );
    }
}
