/*
 * Loads the console's name-value settings from 'xmldata\ESM Properties.xml' under the parent of
 * the current directory and answers lookups by name. GetProperties lazily creates one shared
 * instance, whose constructor deserializes the file into PropertyObj. If the file or its directory
 * is missing, setDefaults builds equivalent entries that point under that same parent directory.
 * getPropertyValue searches those entries, and GetPropertyList reads the file again from the
 * configured install directory.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using System.IO;
using System.Xml.Serialization;






namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.FileUtils
{
    /// <summary>
    /// This class reads the properties for the ESM
    /// </summary>
    public class PropertyReader
    {
        protected string DEF_APP_LIST_FILE;
        protected string DEF_DEV_LIST_FILE;
        protected string DEF_GRP_LIST_FILE;
        protected string DEF_INSTALL_DIR;
        protected string DEF_PREF_LIST_FILE;
        private PropertyListType PropertyObj = new PropertyListType();
        /// <summary>
        /// Shared instance returned by GetProperties; created on the first request and kept
        /// afterwards.
        /// </summary>
        private static PropertyReader pr;
            
        /// <summary>
        /// Property names looked up by getPropertyValue, where matching is case-sensitive.
        /// </summary>
        public string APP_LIST_FILE = "ApplicationListFile";
        public string DEV_LIST_FILE = "DeviceListFile";
        public string GRP_LIST_FILE = "GroupListFile";
        public string INSTALL_DIR = "InstallDir";
        public string PREF_LIST_FILE = "PreferencesFile";
        public string DEBUG_MODE = "DebugMode";
        public string ESM_HTTP_PORT = "ESMHttpPort";
        public string ESM_HTTPSERVER_DOCROOT = "ESMHttpRootDir";
       /// <summary>
       /// Port value used only by setDefaults, when the properties file cannot be found.
       /// </summary>
       protected string DEF_ESM_HTTP_PORT = "2010";

        private PropertyReader()
        {
           String s;
           // Every path is built from the parent of the current working directory, so the result
           // depends on where the process was started.
           string l_dir = System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory()).ToString();
           try
            {
                StreamReader SR = new StreamReader(l_dir + "\\xmldata\\ESM Properties.xml", System.Text.Encoding.UTF8);
                s = SR.ReadToEnd();
                SR.Close();

                //using xml Serializer to import the contents of the xml file
                PropertyObj = new PropertyListType();
                XmlSerializer xmlser = new XmlSerializer(typeof(PropertyListType));
                TextReader reader = new StringReader(s);
                PropertyObj = (PropertyListType)xmlser.Deserialize(reader);
                reader.Close();
            }
            catch (FileNotFoundException)
            {
                // Only a missing file or directory falls back to defaults; other errors, such as
                // the InvalidOperationException that Deserialize throws for malformed XML,
                // propagate out of the constructor.
                setDefaults(l_dir);
            }
            catch (DirectoryNotFoundException)
            {
                setDefaults(l_dir);
            }
        }

        /// <summary>
        /// GroupListFile is added twice with the same value, and getPropertyValue returns the
        /// first. DebugMode gets no value, so looking it up returns null.
        /// </summary>
        private void setDefaults(string i_curDir)
        {
            List<PropertyType> l_propList = new List<PropertyType>();
            PropertyType p1;
            p1 = new PropertyType();
            p1.name = APP_LIST_FILE;
            p1.value = i_curDir + "\\xmldata\\ApplicationList.xml";
            l_propList.Add(p1);
            p1 = new PropertyType();
            p1.name = DEV_LIST_FILE;
            p1.value = i_curDir + "\\xmldata\\DeviceList.xml";
            l_propList.Add(p1);
            p1 = new PropertyType();
            p1.name = GRP_LIST_FILE;
            p1.value = i_curDir + "\\xmldata\\GroupList.xml";
            l_propList.Add(p1);
            p1 = new PropertyType();
            p1.name = INSTALL_DIR;
            p1.value = i_curDir;
            l_propList.Add(p1);
            p1 = new PropertyType();
            p1.name = PREF_LIST_FILE;
            p1.value = i_curDir + "\\xmldata\\Preferences.xml";
            l_propList.Add(p1);
            p1 = new PropertyType();
            p1.name = GRP_LIST_FILE;
            p1.value = i_curDir + "\\xmldata\\GroupList.xml";
            l_propList.Add(p1);
            p1 = new PropertyType();
            p1.name = DEBUG_MODE;
            l_propList.Add(p1);
            p1 = new PropertyType();
            p1.name = ESM_HTTP_PORT;
            p1.value = DEF_ESM_HTTP_PORT;
            l_propList.Add(p1);
            p1 = new PropertyType();
            p1.name = ESM_HTTPSERVER_DOCROOT;
            p1.value = i_curDir + "\\Applications";
            l_propList.Add(p1);
            PropertyObj = new PropertyListType();
            PropertyObj.Items = l_propList.ToArray();
        }

        /// <summary>
        /// Outside this class, instances come only from here, because the constructor is private;
        /// the properties file is read once, on the first call.
        /// </summary>
        public static PropertyReader GetProperties()
        {
            if (pr == null)
            {
                pr = new PropertyReader();
            }
            return pr;
        }


        public PropertyType[] GetPropertyList()
        {
            // A fresh reader is built, which reads the configuration again, and its InstallDir
            // decides where the file is loaded from; unlike in the constructor, a missing file
            // here throws.
            PropertyReader p_reader = new PropertyReader();
            StreamReader SR = new StreamReader(p_reader.getPropertyValue(p_reader.INSTALL_DIR) + "\\xmldata\\ESM Properties.xml", System.Text.Encoding.UTF8);
            
            string s = SR.ReadToEnd();
            SR.Close();

            //using xml Serializer to import the contents of the xml file
            PropertyListType Prop_Obj = new PropertyListType();
            XmlSerializer xmlser = new XmlSerializer(typeof(PropertyListType));
            TextReader reader = new StringReader(s);
            Prop_Obj = (PropertyListType)xmlser.Deserialize(reader);
            reader.Close();

            return Prop_Obj.Items;
        }

        /// <summary>
        /// Searches in order for the first entry whose name equals the trimmed argument exactly; an
        /// unknown name throws ArgumentException instead of returning null.
        /// </summary>
        public string getPropertyValue(string i_Property)
        {
            foreach (PropertyType prop in PropertyObj.Items)
            {
                if (prop.name.Equals(i_Property.Trim()))
                {
                    return prop.value;
                }
            }
            throw new ArgumentException("The property " + i_Property + "is unknown to the ESM");
        }
    }
}
