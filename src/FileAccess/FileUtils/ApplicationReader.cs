/*
 * Turns manifest text into typed application fields. ApplicationReaderHelper.setObjectToClass
 * drives the work: FileReader.getContentValues splits the text into parallel name and value lists,
 * and setAccessorValue walks those pairs. Each name is matched, ignoring case, against the fixed
 * key list built by setTable, and the key's position picks the property that setAccessors assigns.
 * Only the twelve keys in that list are filled this way; every other property keeps its default
 * unless a caller sets it. The filled reader is then passed to
 * ApplicationManager.GetAppTypeFromAppReader, which builds the ApplicationType that is returned.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.FileUtils
{
    /// <summary>
    /// Works on FileReader's protected m_objString and m_objValue lists, so getContentValues must
    /// run on the same instance before setAccessorValue.
    /// </summary>
    public class ApplicationReader : FileReader
    {
        // constructor
        public ApplicationReader()
        {
            System.Collections.Hashtable m_AppObjHash = new System.Collections.Hashtable();
        }

        /** Hash table of the data corrensponding to the license passed **/
        private System.Collections.Hashtable m_AppObjHash = null;
        /// <summary>
        /// Within this class m_AppObjHash is only assigned through this setter, so it is null until
        /// a caller sets it.
        /// </summary>
        public System.Collections.Hashtable appObjTable
        {
            get { return m_AppObjHash; }
            set { m_AppObjHash = value; }
        }

        // Lowercase added to string to make case insensitive comparison.
        private List<String> m_List = null;

        // This method sets the values only through Readers.
        private void setTable()
        {
            // The list is rebuilt on every call. Each key is lowercased and keeps its trailing
            // colon, because getContentValues stores names with the colon: 'Bundle-Name: x' yields
            // the name 'Bundle-Name:', which matches 'bundle-name:'.
            m_List = new List<String>();

            // The order of these Add calls is the contract with the switch in setAccessors:
            // position 0 feeds deviceSpecificationIds and position 11 feeds servletURL, so a key
            // that is inserted or moved here needs the same change in that switch.
            m_List.Add("DeviceSpecification-Ids:".ToLower());
            m_List.Add("Bundle-Description:".ToLower());
            m_List.Add("Bundle-ContactAddress:".ToLower());
            m_List.Add("Bundle-Version:".ToLower());
            m_List.Add("Bundle-DocURL:".ToLower());
            m_List.Add("Application-Id:".ToLower());
            m_List.Add("Bundle-Name:".ToLower());
            m_List.Add("Bundle-Vendor:".ToLower());
            m_List.Add("Bundle-Copyright:".ToLower());
            m_List.Add("SystemApplicationType:".ToLower());
            m_List.Add("EncryptedBundle:".ToLower());
            m_List.Add("Servlet-URL:".ToLower());
        }

        // This method sets the values only through Readers for App Table.
        private bool setApplicatiobObject(int index, String sName, String sValue)
        {
            setTable();
            // The incoming name is lowercased, so 'BUNDLE-NAME:' matches too; a name without its
            // trailing colon, or with surrounding spaces, does not match and the pair is dropped
            // with false.
            if (m_List.Contains(sName.ToLower()))
            {
                // The position found becomes the case number for setAccessors; for example,
                // 'Bundle-Version:' sits at position 3 and sets bundleVersion. Pairs are applied
                // in input order, so when a key occurs twice the later value wins.
                int counter = 0;
                while (counter < m_List.Count)
                {
                    if ((m_List[counter]).Equals(sName.ToLower()))
                    {
                        setAccessors(counter, sValue);
                        return true;
                    }
                    counter++;
                }
            }
            return false;
        }

        /// <summary>
        /// Manifest makes getContentValues parse the argument as text instead of opening it as a
        /// file path.
        /// </summary>
        public FileTypeEnum fileType
        {
            get
            {
                return FileTypeEnum.Manifest;
            }
        }

        // This method imitates the setting of values in the structure using object enumerations.
        public void setAccessorValue()
        {
            // getContentValues adds exactly one value for every name, so the counts match after
            // it; if they ever differ, no property is set. Calling this before getContentValues
            // fails on the null lists.
            int noString = m_objString.Count;
            int noValue = m_objValue.Count;

            if (noString == noValue)
            {
                System.Collections.IEnumerator objEnum = m_objString.GetEnumerator();
                System.Collections.IEnumerator objValue = m_objValue.GetEnumerator();
                // An enumerator starts before the first element, so one MoveNext is needed before
                // Current is read; both enumerators then advance together, keeping the i-th name
                // paired with the i-th value.
                objEnum.MoveNext();
                objValue.MoveNext();

                // The static arrays will have to encompass all license attributes.
                for (int loopCtr = 0; loopCtr < noString; loopCtr++)
                {
                    String sName = (String)objEnum.Current;
                    String sValue = (String)objValue.Current;                    
                    // A name that matches no key gets false here and is skipped, and the other
                    // properties stay as they are.
                    setApplicatiobObject(loopCtr, sName, sValue);
                    objEnum.MoveNext();
                    objValue.MoveNext();
                }
            }
        }

        /// <summary>
        /// Maps a key position from setTable to its property; a position outside 0..11 returns
        /// false and assigns nothing.
        /// </summary>
        private bool setAccessors(int i_index, string str)
        {
            switch (i_index)
            {
                case 0:
                    deviceSpecificationIds = str;
                    break;
                case 1:
                    bundleDescription = str;
                    break;
                case 2:
                    bundleContactAddress = str;
                    break;
                case 3:
                    bundleVersion = str;
                    break;
                case 4:
                    bundleDocURL = str;
                    break;
                case 5:
                    applicationId = str;
                    break;
                case 6:
                    bundleName = str;
                    break;
                case 7:
                    bundleVendor = str;
                    break;
                case 8:
                    bundleCopyright = str;
                    break;

                case 9:
                    systemApplicationType = str;
                    break;

                case 10:
                    // Only a value equal to 'true', ignoring case, marks the bundle as encrypted;
                    // 'yes', '1' or an empty value all give false.
                    if ((str.ToLower()) == "true")
                    {
                        encryptedBundle = true;
                    }
                    else
                    {
                        encryptedBundle = false;
                    }
                    break;
                case 11:
                     servletURL = getServletURl(str);
                     break;

                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Splits the value on Constants.CHAR_COMMA, drops empty pieces and returns the first
        /// remaining piece trimmed. A null or empty value, or one made only of separators, gives
        /// string.Empty. A value that starts with spaces and then a separator also gives
        /// string.Empty, because RemoveEmptyEntries keeps that blank first piece and Trim then
        /// empties it.
        /// </summary>
        private string getServletURl(string i_allServletURL)
        {
            string l_curAppURL = string.Empty;

            if (!string.IsNullOrEmpty(i_allServletURL))
            {
              string[] l_servURLArr =  
                  i_allServletURL.Split(new char[] {Constants.CHAR_COMMA},  StringSplitOptions.RemoveEmptyEntries);
              if (l_servURLArr != null && l_servURLArr.Length > 0)
              {
                  l_curAppURL = l_servURLArr[0].Trim();
              }
            }

            return l_curAppURL;
        }

        // Addition of variables.
        private String manifest_Version;
        /// <summary>
        /// Neither this property nor any other whose key is missing from setTable (the maximum
        /// usage integers, package and service lists and the rest) is filled from the manifest
        /// here; integers stay 0 and strings stay null unless set through their setters.
        /// </summary>
        public String manifestVersion
        {
            get { return manifest_Version; }
            set { manifest_Version = value; }
        }

        private String deviceSpecification_Ids;
        public String deviceSpecificationIds
        {
            get { return deviceSpecification_Ids; }
            set { deviceSpecification_Ids = value; }
        }

        private int maximum_ThreadUsage;
        public int maximumThreadUsage
        {
            get { return maximum_ThreadUsage; }
            set { maximum_ThreadUsage = value; }
        }

        private String export_Package;
        public String exportPackage
        {
            get { return export_Package; }
            set { export_Package = value; }
        }

        private String bundle_Description;
        public String bundleDescription
        {
            get { return bundle_Description; }
            set { bundle_Description = value; }
        }

        private int maximum_SocketUsage;
        public int maximumSocketUsage
        {
            get { return maximum_SocketUsage; }
            set { maximum_SocketUsage = value; }
        }

        private String export_Service;
        public String exportService
        {
            get { return export_Service; }
            set { export_Service = value; }
        }

        private String applet_Name;
        public String appletName
        {
            get { return applet_Name; }
            set { applet_Name = value; }
        }

        private String bundle_Activator;
        public String bundleActivator
        {
            get { return bundle_Activator; }
            set { bundle_Activator = value; }
        }

        private String import_Service;
        public String importService
        {
            get { return import_Service; }
            set { import_Service = value; }
        }

        private String minimum_ConsoleSize;
        public String minimumConsoleSize
        {
            get { return minimum_ConsoleSize; }
            set { minimum_ConsoleSize = value; }
        }

        private String bundle_ContactAddress;
        public String bundleContactAddress
        {
            get { return bundle_ContactAddress; }
            set { bundle_ContactAddress = value; }
        }

        private String meap_SpecVersion;
        public String mEAPSpecVersion
        {
            get { return meap_SpecVersion; }
            set { meap_SpecVersion = value; }
        }

        private String bundle_Version;
        public String bundleVersion
        {
            get { return bundle_Version; }
            set { bundle_Version = value; }
        }

        private String bundle_ClassPath;
        public String bundleClassPath
        {
            get { return bundle_ClassPath; }
            set { bundle_ClassPath = value; }
        }

        private String bundle_DocURL;
        public String bundleDocURL
        {
            get { return bundle_DocURL; }
            set { bundle_DocURL = value; }
        }

        private String import_Package;
        public String importPackage
        {
            get { return import_Package; }
            set { import_Package = value; }
        }

        private String created_By;
        public String createdBy
        {
            get { return created_By; }
            set { created_By = value; }
        }

        private int maximum_FiledescriptorUsage;
        public int maximumFiledescriptorUsage
        {
            get { return maximum_FiledescriptorUsage; }
            set { maximum_FiledescriptorUsage = value; }
        }

        private int maximum_MemoryUsage;
        public int maximumMemoryUsage
        {
            get { return maximum_MemoryUsage; }
            set { maximum_MemoryUsage = value; }
        }

        private String application_Id;
        public String applicationId
        {
            get { return application_Id; }
            set { application_Id = value; }
        }

        private String bundle_Name;
        public String bundleName
        {
            get { return bundle_Name; }
            set { bundle_Name = value; }
        }

        private String bundle_Vendor;
        public String bundleVendor
        {
            get { return bundle_Vendor; }
            set { bundle_Vendor = value; }
        }

        private String bundle_Copyright;
        public String bundleCopyright
        {
            get { return bundle_Copyright; }
            set { bundle_Copyright = value; }
        }

        private int maximum_FilespaceUsage;
        public int maximumFilespaceUsage
        {
            get { return maximum_FilespaceUsage; }
            set { maximum_FilespaceUsage = value; }
        }

        private String system_ApplicationType;
        public String systemApplicationType
        {
            get { return system_ApplicationType; }
            set { system_ApplicationType = value; }
        }

        private String encrypted_Bundle;
        /// <summary>
        /// The value is stored as text: the setter writes bool.ToString ('True' or 'False'), and
        /// the getter lowercases it and compares it with 'true'. A value set here therefore reads
        /// back unchanged, and an unset field (null) reads as false.
        /// </summary>
        public bool encryptedBundle
        {
            get 
            {
                if (encrypted_Bundle != null)
                {
                    if ((encrypted_Bundle.ToLower()) == "true")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            set { encrypted_Bundle = (value).ToString(); }
        }

        private string m_displayedCounterType;
        public string displayedCounterType
        {
            get { return m_displayedCounterType; }
            set { m_displayedCounterType = value; }
        }

        private string m_setToFreeRegister;
        public string setToFreeRegister
        {
            get { return m_setToFreeRegister; }
            set { m_setToFreeRegister = value; }
        }

        private string m_addToFreeRegister;
        public string addToFreeRegister
        {
            get { return m_addToFreeRegister; }
            set { m_addToFreeRegister = value; }
        }

        private string m_disVersion;
        public string disVersion
        {
            get { return m_disVersion; }
            set { m_disVersion = value; }
        }

        private string servlet_URL;
        /// <summary>
        /// After setAccessors this holds only the first URL; a value assigned directly through this
        /// setter is stored as given, without splitting.
        /// </summary>
        public string servletURL
        {
            get { return servlet_URL; }
            set { servlet_URL = value; }
        }
    }
    // End of ApplicationReader

    public class ApplicationReaderHelper
    {
        public ApplicationReaderHelper() { }

        /// <summary>
        /// The argument is the manifest contents, not a path, because ApplicationReader.fileType is
        /// Manifest. The steps must run in this order: getContentValues fills the lists that
        /// setAccessorValue reads, and only then is the populated reader handed to the manager.
        /// </summary>
        public ApplicationType setObjectToClass(String i_manifest)
        {
            ApplicationManager l_manager = ApplicationManager.GetApplicationManager();
            
            ApplicationReader l_appReader = new ApplicationReader();
            l_appReader.getContentValues(i_manifest, l_appReader.fileType);

            l_appReader.setAccessorValue();

            // Returns what GetAppTypeFromAppReader builds from the reader's properties; the reader
            // itself is not returned.
            return l_manager.GetAppTypeFromAppReader(l_appReader);
        }
    }
}
