/*
 * Keeps one shared, lazily loaded list of applications that is stored in an XML file whose path
 * comes from PropertyReader. The single ApplicationManager caches the parsed ApplicationList in
 * appListType. The lookups GetApplicationFromAppID and CheckApplicationExists both read through
 * GetApplicationList. On first use, GetApplicationList loads the file, or, if the file is missing,
 * resets the cache to an empty list and writes that list to disk through
 * ApplyApplicationRestoreLogic and CommitToApplicationDAL. GetAppTypeFromAppReader copies an
 * ApplicationReader's manifest values into an ApplicationType, and SortByApplicationName orders
 * entries by a combined text key.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Threading;
using System.Security.Cryptography;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.FileUtils
{
    /// <summary>
    /// Root of the application list file; the XmlSerializer only accepts a file whose root element
    /// name and namespace match these attributes.
    /// </summary>
    [XmlRoot("ApplicationList", Namespace = "http://tempuri.org/AppList.xsd", IsNullable = false)]
    [XmlType(Namespace = "http://tempuri.org/AppList.xsd")]
    public class ApplicationList
    {
        /// <summary>
        /// Each appDetails element in this namespace becomes one array entry; callers still check
        /// Items for null before they loop over it.
        /// </summary>
        [XmlElement("appDetails", Namespace = "http://www.selnevel.com/dynamicServiceLoading/MEAPApplicationInfo")]
        public DataAccess.XML.ApplicationType[] Items;

    }


    /// <summary>
    /// Application Manager .NET 2.0 for MEAP
    /// </summary>    
    public class ApplicationManager
    {
        //manager
        private static ApplicationManager am;
        //Application List type
        private ApplicationList appListType;

        //Serializer definitions
        private XmlSerializerNamespaces nameSpaces;
        /// <summary>
        /// This instance is only used for writing in CommitToApplicationDAL; GetApplicationList
        /// builds its own serializer when it reads.
        /// </summary>
        private XmlSerializer serializer;

        /// <summary>
        /// Private, so instances come only from GetApplicationManager.
        /// </summary>
        private ApplicationManager()
        {
            InitSerializers();
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns the same one afterwards; the
        /// list itself is not read until GetApplicationList runs.
        /// </summary>
        public static ApplicationManager GetApplicationManager()
        {
            if (am == null)
            {
                am = new ApplicationManager();
            }
            return am;
        }

        public ApplicationList GetApplicationList()
        {
            // Once appListType is set, every later call returns that cached object without reading
            // the file, so later edits to the file are not seen.
            if (appListType != null)
            {
                return this.appListType;
            }
            try
            {
                lock (this)
                {
                    PropertyReader pr = PropertyReader.GetProperties();
                    string appFilePath;

                    // The file path is looked up again on every load, so a changed APP_LIST_FILE
                    // property takes effect on the next load.
                    appFilePath = pr.getPropertyValue(pr.APP_LIST_FILE);
                    appListType = new ApplicationList();

                    // A missing file is not an error: the else branch replaces the cache with an
                    // empty list and writes it to this path.
                    if ((new FileInfo(appFilePath)).Exists)
                    {
                        string XMLString;
                        StreamReader filereader = new StreamReader(pr.getPropertyValue(pr.APP_LIST_FILE), Encoding.UTF8);
                        XMLString = filereader.ReadToEnd();
                        filereader.Close();

                        XmlSerializer serializer = new XmlSerializer(typeof(ApplicationList));
                        TextReader reader = new StringReader(XMLString);
                        // Replaces the empty placeholder created above with the file's contents.
                        appListType = (ApplicationList)serializer.Deserialize(reader);
                        reader.Close();
                    }
                    else
                    {
                        //if the file doesn't exist , use recovery DAO
                        ApplyApplicationRestoreLogic();
                    }

                    // After the restore branch this is an empty list whose Items array is
                    // non-null.
                    return this.appListType;
                }
            }
            catch (Exception exc)
            {
                Console.Error.WriteLine(exc.ToString());
                // Any read or parse failure returns an empty list without writing to the file, and
                // the next call tries to load the file again.
                appListType = null;
                ApplicationList emptyList = new ApplicationList();
                emptyList.Items = new DataAccess.XML.ApplicationType[0];
                return emptyList;
            }
        }

        /// <summary>
        /// Copies the reader's values one by one. creationDate is always empty, and DevSpecIDs
        /// holds exactly one element, the reader's deviceSpecificationIds string unsplit.
        /// </summary>
        public DataAccess.XML.ApplicationType GetAppTypeFromAppReader(ApplicationReader i_ar)
        {
            DataAccess.XML.ApplicationType appType = new DataAccess.XML.ApplicationType();
            appType.appID = i_ar.applicationId;
            appType.version = i_ar.bundleVersion;
            appType.appName = i_ar.bundleName;
            appType.appDesc = i_ar.bundleDescription;
            appType.manufacturer = i_ar.bundleVendor;
            appType.copyright = i_ar.bundleCopyright;
            appType.contactAddr = i_ar.bundleContactAddress;
            appType.licenseReqd = i_ar.encryptedBundle;
            appType.manifestVersion = i_ar.manifestVersion;
            appType.appClasspath = i_ar.bundleClassPath;
            appType.appDocURL = i_ar.bundleDocURL;
            appType.appletName = i_ar.appletName;
            appType.bundleActivator = i_ar.bundleActivator;
            appType.createdBy = i_ar.createdBy;
            appType.creationDate = string.Empty;
            appType.DevSpecIDs = new string[1];
            appType.DevSpecIDs[0] = i_ar.deviceSpecificationIds;
            appType.exportPackage = i_ar.exportPackage;
            appType.exportService = i_ar.exportService;
            appType.importPackage = i_ar.importPackage;
            appType.importService = i_ar.importService;
            appType.maxFileDescUsage = i_ar.maximumFiledescriptorUsage;
            appType.maxFileSpaceUsage = i_ar.maximumFilespaceUsage;
            appType.maxSocketUsage = i_ar.maximumSocketUsage;
            appType.maxThreadUsage = i_ar.maximumThreadUsage;
            appType.meapSpecVersion = i_ar.mEAPSpecVersion;
            appType.minConsoleSize = i_ar.minimumConsoleSize;
            appType.setToFreeRegister = i_ar.setToFreeRegister;
            appType.addToFreeRegister = i_ar.addToFreeRegister;
            appType.disVersion = i_ar.disVersion;
            appType.Servlet_URL = i_ar.servletURL;
            // A missing type means Normal. The switch below matches exactly and is case-sensitive,
            // so "Installer" maps to Installer but "installer" maps to Unknown.
            if (i_ar.systemApplicationType == null)
            {
                appType.systemApplicationType = DataAccess.XML.MEAPApplicationCategoryType.Normal;
            }
            else
            {
                switch ((string)i_ar.systemApplicationType)
                {
                    case "SystemApplication":
                        appType.systemApplicationType = DataAccess.XML.MEAPApplicationCategoryType.System;
                        break;
                    case "SystemApplication-UpGrade":
                        appType.systemApplicationType = DataAccess.XML.MEAPApplicationCategoryType.SystemUpgrade;
                        break;
                    case "Installer":
                        appType.systemApplicationType = DataAccess.XML.MEAPApplicationCategoryType.Installer;
                        break;
                    case "LoginService":
                        appType.systemApplicationType = DataAccess.XML.MEAPApplicationCategoryType.LoginService;
                        break;
                    case "CpLogin":
                        appType.systemApplicationType = DataAccess.XML.MEAPApplicationCategoryType.CpLogin;
                        break;
                    default:
                        appType.systemApplicationType = DataAccess.XML.MEAPApplicationCategoryType.Unknown;
                        break;
                }
            }
            return appType;
        }

        /// <summary>
        /// Returns the first listed application whose ID matches ignoring case, whose version is
        /// equal, and whose licenseReqd flag is the same. Only the inputs are trimmed. For example,
        /// " MyApp " and "1.0 " match a stored "myapp", "1.0", but a stored " 1.0" never matches.
        /// Both strings must be non-null. Returns null when nothing matches or the list is empty.
        /// </summary>
        public DataAccess.XML.ApplicationType GetApplicationFromAppID(string i_AppID, string i_appVersion, bool i_licenseReqd)
        {
            string appID = string.Empty;
            string compareAppID = string.Empty;

            DataAccess.XML.ApplicationType[] AllApps = GetApplicationList().Items;
            if (AllApps != null)
            {
                foreach (DataAccess.XML.ApplicationType appToCheck in AllApps)
                {
                    appID = appToCheck.appID.ToLower();
                    compareAppID = i_AppID.Trim().ToLower();
                    if (appID == compareAppID &&
                        appToCheck.version == i_appVersion.Trim() &&
                        appToCheck.licenseReqd == i_licenseReqd)
                    {
                        return appToCheck;
                    }
                } //foreach
            }
            return null;
        } //GetApplicationFromAppID

        /// <summary>
        /// Uses the same three-part match as GetApplicationFromAppID, but with no trimming, and
        /// returns only whether a match exists.
        /// </summary>
        public bool CheckApplicationExists(DataAccess.XML.ApplicationType i_App)
        {
            DataAccess.XML.ApplicationType[] AllApplications = GetApplicationList().Items;
            if (AllApplications != null)
            {
                foreach (DataAccess.XML.ApplicationType App in AllApplications)
                {
                    if (i_App.appID.ToLower() == App.appID.ToLower() &&
                        i_App.version == App.version &&
                        i_App.licenseReqd == App.licenseReqd)
                    {
                        return true;
                    }
                }// foreach
            }
            return false;

        }




        #region INTERNAL METHODS

        /// <summary>
        /// Overwrites the list file with the cached list; throws ArgumentNullException when there
        /// is no list or no Items array.
        /// </summary>
        private void CommitToApplicationDAL()
        {
            if (this.appListType == null || this.appListType.Items == null)
            {
                throw new ArgumentNullException("Application list supplied is null.");
            }

            // Writers are serialized on the current Items array, so code that assigns a new array
            // to Items gets a different lock object.
            object counterSyncRoot = appListType.Items.SyncRoot;

            Monitor.Enter(counterSyncRoot);
            try
            {
                PropertyReader pr = PropertyReader.GetProperties();
                string appFilePath;

                appFilePath = pr.getPropertyValue(pr.APP_LIST_FILE);

                FileInfo fileInfoObj = new FileInfo(appFilePath);
                TextWriter writer = null;

                try
                {
                    if (fileInfoObj.Exists)
                    {
                        FileAttributes oldFileAttributes = File.GetAttributes(appFilePath);
                        // Resets a read-only or hidden file to Normal, which clears all of its
                        // attributes, so that the StreamWriter can overwrite it.
                        if ((File.GetAttributes(appFilePath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly ||
                            (File.GetAttributes(appFilePath) & FileAttributes.Hidden) == FileAttributes.Hidden)
                        {
                            File.SetAttributes(appFilePath, FileAttributes.Normal);
                        }

                    }
                    // false truncates the file instead of appending, so the file always holds
                    // exactly one serialized list.
                    writer = new StreamWriter(appFilePath, false, Encoding.UTF8);
                    serializer.Serialize(writer, this.appListType, nameSpaces);
                    writer.Flush();
                }
                catch (IOException ioExc)
                {
                    // Rethrows with a message and keeps the original exception as the inner one.
                    throw new IOException("Error encountered while writing application list to file.", ioExc);
                }
                catch (UnauthorizedAccessException uae)
                {
                    // A permission failure is only logged and swallowed: the caller returns
                    // normally while the file on disk is unchanged.
                    Console.WriteLine("The Application List file does not have the adequate permissions" + uae.StackTrace);

                }
                finally
                {
                    if (writer != null)
                    {
                        writer.Close();
                    }
                }


            }
            finally
            {
                Monitor.Exit(counterSyncRoot);
            }

        }



        /// <summary>
        /// Resets the cache to an empty list with a non-null Items array and writes it over any
        /// existing file. It returns true whenever it returns, and exceptions from the write reach
        /// the caller; inside GetApplicationList they end in the catch that returns an empty list.
        /// </summary>
        public bool ApplyApplicationRestoreLogic()
        {
            appListType = new ApplicationList();
            appListType.Items = new DataAccess.XML.ApplicationType[0];
            this.CommitToApplicationDAL();
            return true;
        }
        #endregion

        #region PRIVATE HELPER METHODS

        private void InitSerializers()
        {
            //Applications
            this.nameSpaces = new XmlSerializerNamespaces();
            // Supplies the ApplicationList prefix for this namespace in the XML that
            // CommitToApplicationDAL writes.
            this.nameSpaces.Add("ApplicationList", "http://tempuri.org/ApplicationList.xsd");
            this.serializer = new XmlSerializer(typeof(ApplicationList));

        }
        #endregion

        /// <summary>
        /// Compares appName + version + appID + licenseReqd joined into one string, with the bool
        /// rendered as "True" or "False", using string.CompareTo. Because the key is text, "Scan"
        /// with version "10.0" sorts before "Scan" with "2.0", since '1' is less than '2'. Both
        /// arguments must be ApplicationType, or the casts throw InvalidCastException.
        /// </summary>
        public class SortByApplicationName : IComparer
        {
            #region IComparer Members

            public int Compare(object x, object y)
            {
                DataAccess.XML.ApplicationType app1 = (DataAccess.XML.ApplicationType)x;
                DataAccess.XML.ApplicationType app2 = (DataAccess.XML.ApplicationType)y;
                return (
                             app1.appName
                            + app1.version
                            + app1.appID
                            + app1.licenseReqd
                        ).CompareTo
                            (
                             app2.appName
                             + app2.version
                             + app2.appID
                            + app2.licenseReqd
                        );
            }

            #endregion
        }
    }
}
