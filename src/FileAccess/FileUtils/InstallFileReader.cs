/*
 * Reads an install file line by line into an order type, an order version, a list of serial
 * numbers and a list of license file lines. A line ending with Constants.EXTENSION_LIC is taken as
 * a license file. Any other line is split at Constants.CHAR_KORON and its key compared with three
 * lowercase names. State builds up on the instance, so reading a second file appends to the lists
 * and overwrites the order fields when they appear again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.FileUtils
{
    public class InstallFileReader
    {
        #region Avariables
        /// <summary>
        /// Keys are compared after the text before the separator is trimmed and lowercased, so
        /// these constants must stay lowercase.
        /// </summary>
        private const string OrderTypeString = "order-type";
        private const string OrderVersionString = "order-version";
        private const string SerialNoString = "serial-no";
        #endregion

        #region Properties
        public string OrderType
        {
            get
            {
                return m_ordertype;
            }
            set
            {
                m_ordertype = value;
            }
        }
        public string OrderVersion
        {
            get
            {
                return m_orderversion;
            }
            set
            {
                m_orderversion = value;
            }
        }
        public List<string> SerialNo
        {
            get
            {
                return m_serialno;
            }
            set
            {
                m_serialno = value;
            }
        }

        public List<string> LicenseFileList
        {
            get
            {
                return m_licfilelist;
            }
            set
            {
                m_licfilelist = value;
            }
        }
        #endregion

        #region Member Variables
        private string m_ordertype = string.Empty;
        private string m_orderversion = string.Empty;
        /// <summary>
        /// Start as empty lists so that getInstallInfo can add entries without a null check.
        /// </summary>
        private List<string> m_serialno = new List<string>();

        private List<string> m_licfilelist = new List<string>();
        #endregion
        #region CTORs
        // constructor
        public InstallFileReader()
        {
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Every line, blank ones included, is passed to getInstallInfo; exceptions from opening or
        /// reading the file propagate to the caller.
        /// </summary>
        public void GetInstallFileData(String i_filename)
        {
            try
            {
                using (StreamReader reader=new StreamReader(i_filename, Encoding.Default))
                {
                    while (!reader.EndOfStream)
                    {
                        string inpline = reader.ReadLine();
                        getInstallInfo(inpline);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        private void getInstallInfo(string i_filedata)
        {
            if (!string.IsNullOrEmpty(i_filedata))
            {
                string strRet=i_filedata.Trim();
                if(strRet.EndsWith(Constants.EXTENSION_LIC))
                {
                    // The line is stored as read, untrimmed, although the extension test uses the
                    // trimmed text.
                    LicenseFileList.Add(i_filedata);
                } 
                else if(strRet.IndexOf(Constants.CHAR_KORON)>0) 
                {
                    // A line with more than one separator splits into more than two parts and is
                    // ignored, as is a line with nothing after the separator; a separator at
                    // position 0 already fails the check above.
                    string[] strArr=strRet.Split(Constants.CHAR_KORON);
                    if(strArr!=null && strArr.Length==2 && !string.IsNullOrEmpty(strArr[1]))
                    {
                        string parameter=strArr[1].Trim();
                        string key = (strArr[0].Trim()).ToLower();
                        // Unknown keys fall to default and are ignored; a repeated order-type or
                        // order-version line overwrites the earlier value.
                        switch (key)
                        {
                            case OrderTypeString :
                                OrderType = parameter;
                                break;
                            case OrderVersionString:
                                OrderVersion = parameter;
                                break;
                            case SerialNoString:
                                setSeiralNoList(parameter);
                                break;
                            default :
                                break;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// A value that contains Constants.CHAR_COMMA after its first character is split, and each
        /// non-empty piece is added once. The pieces are not trimmed, so spaces around them stay.
        /// For example, 'A,B,A' adds 'A' and 'B'. Any other value is added whole unless it is
        /// already in the list.
        /// </summary>
        private void setSeiralNoList(string i_serialNoString)
        {
            if (!string.IsNullOrEmpty(i_serialNoString))
            {
                if (i_serialNoString.IndexOf(Constants.CHAR_COMMA) > 0)
                {
                    string[] SerArr = i_serialNoString.Split(Constants.CHAR_COMMA);
                    if (SerArr != null && SerArr.Length > 0)
                    {
                        for (int i = 0; i < SerArr.Length; i++)
                        {
                            string serialNo = SerArr[i];
                            if (!string.IsNullOrEmpty(serialNo))
                            {
                                if (!SerialNo.Contains(serialNo))
                                {
                                    SerialNo.Add(serialNo);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (!SerialNo.Contains(i_serialNoString))
                    {
                        SerialNo.Add(i_serialNoString);
                    }
                }
            }
            
        }
        #endregion
    }
}
