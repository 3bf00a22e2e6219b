/*
 * Reads a package description file and keeps two of its fields, PackageType and PackageID. Because
 * fileType reports License, getContentValues treats its argument as a file path. setAccessorValue
 * then matches each parsed name against two lowercase keys and assigns the matching property; a
 * field absent from the file stays string.Empty.
 */
using System;
using System.Collections;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.FileUtils
{
    public class PackageReader:FileReader
    {
        public PackageReader()
        {
        }

        // Lowercase added to string to make case insensitive comparison.
        private ArrayList m_List = null;

        // This method sets the values only through Readers.
        private void setTable()
        {
            m_List = new ArrayList();

            // Position 0 feeds PackageType and position 1 feeds PackageID in setAccessors; the
            // keys keep the colon that getContentValues leaves on names.
            m_List.Add("PackageType:".ToLower());
            m_List.Add("PackageFile-Id:".ToLower());
        }

        // This method sets the values only through Readers for App Table.
        private bool setApplicatiobObject(int index, String sName, String sValue)
        {
            setTable();
            if (m_List.Contains(sName.ToLower()))
            {
                int counter = 0;
                while (counter < m_List.Count)
                {
                    // The lowercased name must match exactly, colon included; when a key occurs
                    // twice the later line wins, because pairs are applied in order.
                    if ((string)m_List[counter] == sName.ToLower())
                    {
                        setAccessors(counter, sValue);
                        return true;
                    }
                    counter++;
                }
            }
            return false;
        }

        public FileTypeEnum fileType
        {
            get
            {
                // License here makes getContentValues open the argument as a file instead of
                // parsing it as text.
                return FileTypeEnum.License;
            }
        }

        // This method imitates the setting of values in the structure using object enumerations.
        public void setAccessorValue()
        {
            // Needs getContentValues first; the name and value lists have equal counts after that
            // call, and if they do not, nothing is set.
            int noString = m_objString.Count;
            int noValue = m_objValue.Count;

            if (noString == noValue)
            {
                System.Collections.IEnumerator objEnum = m_objString.GetEnumerator();
                System.Collections.IEnumerator objValue = m_objValue.GetEnumerator();
                objEnum.MoveNext();
                objValue.MoveNext();

                // The static arrays will have to encompass all license attributes.
                for (int loopCtr = 0; loopCtr < noString; loopCtr++)
                {
                    String sName = (String)objEnum.Current;
                    String sValue = (String)objValue.Current;                    
                    setApplicatiobObject(loopCtr, sName, sValue);
                    objEnum.MoveNext();
                    objValue.MoveNext();
                }
            }
        }

        private bool setAccessors(int index, string str)
        {
            switch (index)
            {
                case 0:
                    PackageType = str;
                    break;
                case 1:
                    PackageID = str;
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Both start as string.Empty, so a file without the key gives an empty string rather than
        /// null.
        /// </summary>
        string m_packagetype=string.Empty;
        string m_packageid=string.Empty;

        public string PackageType
        {
            get { return m_packagetype; }
            set { m_packagetype = value; }
        }

        public string PackageID
        {
            get { return m_packageid; }
            set { m_packageid = value; }
        }
    }
}
