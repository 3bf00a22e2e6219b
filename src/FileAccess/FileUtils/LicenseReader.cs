/*
 * Maps the name-value pairs that FileReader parses from a license file onto typed license
 * properties, and records how the file is encrypted. The expected order of calls is
 * getContentValues with the file path, then setAccessorValue, then SetLicenseEncryptType, which
 * reads the file a second time. setTable fixes twelve lowercase keys whose positions select the
 * property that setLicenseReader assigns; pairs with other names are ignored.
 */
using System;
using System.Collections;
using System.IO;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.FileUtils
{
   /// <summary>
   /// This class serves as struct for accessing the license content.
   /// </summary>
    public class LicenseReader : FileReader
    {
        // Lowercase added to string to make case insensitive comparison.
        private ArrayList m_List = null;

        /** Variables to store the license data for each attribute **/
        private String licenseFile_Version;
        private String licenseFile_Id;
        private String application_Id;
        private String serial_No;
        private String validated_Period;
        private String MaximumPrinted_Large;
        private String MaximumPrinted_Small;
        private String nativeOptionLicense_Key;
        private String license_category;
        private String function_id;

        /// <summary>
        /// Holds EncryptType.None, the enum's zero value, until SetLicenseEncryptType runs.
        /// </summary>
        FileReader.EncryptType licenseEncryptType;
        /// <summary>
        /// Kept as raw text; ContractEndDate parses it each time it is read.
        /// </summary>
        string m_contractEndDate;
        string m_licenseType;

        /** Hash table of the data corrensponding to the license passed **/
        private System.Collections.Hashtable m_LicObjHash = null;

        /** Public accessor for all private members, after parsing the license contents **/

        public System.Collections.Hashtable licObjTable
        {
            // Within this class m_LicObjHash is only assigned through this setter, so it is null
            // until a caller sets it.
            get { return m_LicObjHash; }
            set { m_LicObjHash = value; }
        }
        

        /** LicenseFile-Version : **/
        public String licenseFileVersion
        {
            get { return licenseFile_Version; }
            set { licenseFile_Version = value; }
        }
        
        /** LicenseFile-Id : **/
        public String licenseFileId
        {
            get { return licenseFile_Id; }
            set { licenseFile_Id = value; }
        }
        
        /** Application-Id : **/
        public String applicationId
        {
            get { return application_Id; }
            set { application_Id = value; }
        }
        
        /** Serial-No : **/
        public String serialNo
        {
            get { return serial_No; }
            set { serial_No = value; }
        }
        
        /** Validated-Period : **/
        public String validatedPeriod
        {
            get { return validated_Period; }
            set { validated_Period = value; }
        }
        
        /** Maximum Printed Impressions BW Large : **/
        public String MaximumPrintedLarge
        {
            get { return MaximumPrinted_Large; }
            set { MaximumPrinted_Large = value; }
        }
        
        /** Maximum Printed Impressions BW Small : **/
        public String MaximumPrintedSmall
        {
            get { return MaximumPrinted_Small; }
            set { MaximumPrinted_Small = value; }
        }
        
        /** Option License ID **/
        public String  NativeOptionLicenseKey
        {
            get { return nativeOptionLicense_Key; }
            set { nativeOptionLicense_Key = value; }
        }
        
        /** License Category **/
        public String LicenseCategory
        {
            get { return license_category; }
            set { license_category = value; }
        }
        
        /** Function ID **/
        public String NativeOptionFunctionId
        {
            get { return function_id; }
            set { function_id = value; }
        }

        // Default Constructor.
        public LicenseReader()
        {
        }

        /** Function that specifies the set of variables batched against the extracted license string **/

        // This method sets the values only through Readers.
        private void setTable()
        {
            // Rebuilt on every call. Each key keeps its trailing colon and is lowercased to match
            // names as getContentValues stores them: 'Serial-No: 123' gives 'Serial-No:'. The
            // order of the Add calls is the index contract with setLicenseReader, running from
            // position 0 for LicenseFile-Version to 11 for License-Type, so a new key must go into
            // both at the same position.
            m_List = new ArrayList();

            // add all parameters data.
            m_List.Add("LicenseFile-Version:".ToLower());
            m_List.Add("LicenseFile-Id:".ToLower());
            m_List.Add("Application-Id:".ToLower());
            m_List.Add("Serial-No:".ToLower());

            // add Validated-Period
            m_List.Add("Validated-Period:".ToLower());

            // MaximumPrintedImpressions-BW-Large
            m_List.Add("MaximumPrintedImpressions-BW-Large:".ToLower());

            // MaximumPrintedImpressions-BW-Small
            m_List.Add("MaximumPrintedImpressions-BW-Small:".ToLower());

            // NativeOption-Key
            m_List.Add("Option-License-Id:".ToLower());

            // LicenseCategory
            m_List.Add("License-Category:".ToLower());

            // NativeOption FunctionId
            m_List.Add("Function-Id:".ToLower());

            // ContractEndDate
            m_List.Add("Contract-End-Date:".ToLower());

            // License Type
            m_List.Add("License-Type:".ToLower());
        }

        // This method sets the values only through Readers for License Table.
        private bool setLicenseObject(int index, String sName, String sValue)
        {
            setTable();
            // ArrayList.Contains compares with Equals, so the lowercased name must match exactly,
            // colon included; a name that does not match returns false.
            if (m_List.Contains(sName.ToLower()))
            {
                int counter = 0;
                while (counter < m_List.Count)
                {
                    // The position found is the case number for setLicenseReader; when a key
                    // appears more than once in the file, each occurrence is applied and the last
                    // one wins.
                    if (((string)m_List[counter]).Equals(sName.ToLower()))
                    {
                        setLicenseReader(counter, sValue);
                        return true;
                    }
                    counter++;
                }
            }
            return false;
        }

        // This method imitates the setting of values in the structure using object enumerations.
        public void setAccessorValue()
        {
            // Requires getContentValues on this instance first; that call always leaves the two
            // lists with equal counts, and if the counts differ nothing is set.
            int noString = m_objString.Count;
            int noValue = m_objValue.Count;

            if (noString == noValue)
            {
                System.Collections.IEnumerator objEnum = m_objString.GetEnumerator();
                System.Collections.IEnumerator objValue = m_objValue.GetEnumerator();

                // An enumerator starts before the first element, hence one MoveNext before the
                // loop; both enumerators advance together to keep each name paired with its value.
                objEnum.MoveNext();
                objValue.MoveNext();

                // The static arrays will have to encompass all license attributes.
                for (int loopCtr = 0; loopCtr < noString; loopCtr++)
                {
                    String sName = (String)objEnum.Current;
                    String sValue = (String)objValue.Current;
                    setLicenseObject(loopCtr, sName, sValue);
                    objEnum.MoveNext();
                    objValue.MoveNext();
                }
            }
        }

        /// <summary>
        /// Overload that ignores the description and forwards the value to the two-argument form.
        /// </summary>
        private bool setLicenseReader(int index, string strDescription, string strValue)
        {
            return setLicenseReader(index, strValue);
        }

        /// <summary>
        /// A position outside 0..11 returns false and assigns nothing.
        /// </summary>
        private bool setLicenseReader(int index, string str)
        {
            switch (index)
            {
                case 0:
                    licenseFileVersion = str;
                    break;
                case 1:
                    licenseFileId = str;
                    break;
                case 2:
                    applicationId = str;
                    break;
                case 3:
                    serialNo = str;
                    break;
                case 4:
                    validatedPeriod = str;
                    break;
                case 5:
                    MaximumPrintedLarge = str;
                    break;
                case 6:
                    MaximumPrintedSmall = str;
                    break;
                case 7:
                    // The Option-License-Id key fills NativeOptionLicenseKey, and Function-Id
                    // (case 9) fills NativeOptionFunctionId.
                    NativeOptionLicenseKey = str;
                    break;
                case 8:
                    LicenseCategory = str;
                    break;
                case 9:
                    NativeOptionFunctionId = str;
                    break;
                case 10:
                    // Goes through the write-only ContractEndDate_Str, so the date is kept as text
                    // here and parsed only when read.
                    ContractEndDate_Str = str;
                    break;
                case 11:
                    LicenseType = str;
                    break;
                default:
                    return false;
            }
            return true;
        }

        public void SetLicenseEncryptType(string i_filePath, FileTypeEnum i_ftype)
        {
            // Reopens i_filePath and scans it with FileReader.GetLicenseEncryptType; any type
            // other than License stores None.
            LicenseEncryptType = GetLicenseEncryptType(i_filePath, i_ftype);
        }

        // Setters and Getters
        public FileTypeEnum fileType
        {
            get
            {
                return FileTypeEnum.License;
            }
        }

        public FileReader.EncryptType LicenseEncryptType
        {
            get { return licenseEncryptType; }
            set { licenseEncryptType = value; }
        }

        /// <summary>
        /// Returns DateTime.MinValue when no Contract-End-Date was read. Otherwise DateTime.Parse
        /// reads the text with the current culture on every access and throws FormatException for
        /// text it cannot read.
        /// </summary>
        public DateTime ContractEndDate
        {
            get 
            {
                DateTime l_endDate = DateTime.MinValue;
                if (!string.IsNullOrEmpty(m_contractEndDate))
                {
                    l_endDate = DateTime.Parse(m_contractEndDate);
                }
                return l_endDate;
            }
        }

        /// <summary>
        /// Write-only, so the raw date text can be set only inside the class; callers read the
        /// parsed value through ContractEndDate.
        /// </summary>
        private string ContractEndDate_Str
        {
            set
            {
                m_contractEndDate = value;
            }
        }

        public string LicenseType
        {
            get
            {
                return m_licenseType;
            }
            set
            {
                m_licenseType = value;
            }
        }
    }
}
