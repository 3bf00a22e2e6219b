/*
 * Parses 'Name: value' text into two parallel lists that the reader subclasses map onto their
 * properties, and also works out how a license file is encrypted. getContentValues is the entry
 * point: for License input it first reads the whole file named by the argument through fileBuffer,
 * then joins folded continuation lines and splits each line at its first colon into m_objString
 * and m_objValue. setHashTable returns the same pairs as a Hashtable. GetLicenseEncryptType scans
 * a license file separately for the LicenseEncryptVersion2 marker and the blocks that follow it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.FileUtils
{
    public class FileReader
    {
        public FileReader()
        {
        }
        // lists to hold the parameter and value field values extracted from the license string.
        protected List<string> m_objString = null;
        /// <summary>
        /// Both lists are recreated on every getContentValues call and always grow together, so
        /// index i in one pairs with index i in the other; they stay null until that call.
        /// </summary>
        protected List<string> m_objValue = null;

        public enum FileTypeEnum
        {
            Manifest = 0,
            License
        }

        /// <summary>
        /// For FileTypeEnum.License, i_filestr is a file path; for Manifest it is the text itself.
        /// Errors from reading the file propagate to the caller.
        /// </summary>
        public void getContentValues(String i_filestr, FileTypeEnum ftype)
        {
            // Init the List.
            m_objValue = new List<string>();
            m_objString = new List<string>();

            // Before splitting, each line break followed by one space is removed, which joins a
            // folded continuation line to the line before it: 'Bundle-Description: long\r\n text'
            // becomes 'Bundle-Description: longtext'. The CRLF form is replaced first, because
            // replacing '\n ' first would leave a stray '\r' behind.
            String str = i_filestr;

            if (ftype == FileTypeEnum.License)
            {
                str = fileBuffer(i_filestr);
            }

            // Remove Overlines
            str = str.Replace(OVERLINES_STR_CRLF, string.Empty)
                .Replace(OVERLINES_STR_LF, string.Empty)
                .Replace(OVERLINES_STR_CR, string.Empty);

            // creates a new streamreader object and adds all text to this object.
            StringReader cs = new StringReader(str);

            // iterates till each line of the license file is done.
            while (cs.Peek() > -1)
            {
                // ReadLine accepts \r\n, \n or \r line endings; lines holding only whitespace are
                // skipped.
                string i_ptrline = cs.ReadLine();
                // checks for empty line.
                if (i_ptrline.Trim() != string.Empty)
                {
                    // gets the position of the character ':' in each line.
                    int pos = i_ptrline.IndexOf(":");

                    // checks for negative value of pos and length of the parameter not equal to zero.
                    if (pos > 0 && (i_ptrline.Substring(0, pos).Trim() != string.Empty))
                    {
                        // Only the first colon splits the line, so a value may contain colons. The
                        // name keeps its colon and is not trimmed, which is why the subclasses'
                        // keys end with ':'. The check pos > 0 also skips lines that start with a
                        // colon.
                        string DescString = i_ptrline.Substring(0, pos + 1);
                        
                        m_objString.Add(DescString);
                     
                        // gets the string from the position of pos to the end of line. This contains the value.
                        string CurString = i_ptrline.Substring(pos).Trim();
                        // CurString still begins with the colon, so a length of 1 means nothing
                        // followed it. For example, 'Bundle-Version: 1.0' gives ': 1.0', and
                        // Substring(1).Trim() yields '1.0', while 'Bundle-Version:' gives the
                        // empty string.
                        if (CurString.Length > 1)
                        {
                            m_objValue.Add(CurString.Substring(1).Trim());
                        }
                        else
                        {
                            m_objValue.Add(string.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs getContentValues first. The keys are the names with their colons; Hashtable.Add
        /// throws ArgumentException when a name appears twice, and lists with different counts give
        /// an empty table.
        /// </summary>
        public System.Collections.Hashtable setHashTable()
        {
            System.Collections.Hashtable objHash = new System.Collections.Hashtable();
            int noString = m_objString.Count;
            int noValue = m_objValue.Count;

            if (noString == noValue)
            {
                System.Collections.IEnumerator objEnum = m_objString.GetEnumerator();
                System.Collections.IEnumerator objValue = m_objValue.GetEnumerator();
                objEnum.MoveNext();
                objValue.MoveNext();
                int loopCtr = 0;
                while (loopCtr < noString)
                {
                    String sName = (String)objEnum.Current;
                    String sValue = (String)objValue.Current;
                    loopCtr++;
                    objHash.Add(sName, sValue);
                    objEnum.MoveNext();
                    objValue.MoveNext();
                }
            }
            return objHash;
        }

        // This module reads the license buffer.
        public String fileBuffer(string license)
        {
            // Reads the whole file at the given path using Encoding.Default; errors while opening
            // or reading the file are rethrown unchanged.
            string strContent = null;

            try
            {
                StreamReader reader;
                using (reader = new StreamReader(license, Encoding.Default))
                {
                    strContent = reader.ReadToEnd();
                }
                reader.Close();
            }
            catch (Exception)
            {
                throw;
            }
         return strContent.ToString();
        }

        public enum EncryptType
        {
            None = 0,
            Critical,
            Non_Critical,
            Hybrid
        };

        // To determine the encryptiion type of license.
        public EncryptType GetLicenseEncryptType(string i_filePath, FileTypeEnum i_ftype)
        {
            // Stays None for any file type other than License, and also when the marker is found
            // but no non-blank line follows it.
            EncryptType l_enctype = EncryptType.None;

            try
            {
                if (i_ftype.Equals(FileTypeEnum.License))
                {
                    // The four flags form a small state machine over the file's lines: first the
                    // marker line, then the next non-blank line taken as the hash block, then a
                    // blank line after it, then any later non-blank line counted as extra content.
                    bool l_criticalFlagFound = false;
                    bool l_hashBlockPresent = false;
                    bool l_lineAfterHashPresent = false;
                    bool l_lineAfterHashNotEmpty = false;

                    using (StreamReader reader = new StreamReader(i_filePath, Encoding.Default))
                    {
                        while (!reader.EndOfStream)
                        {
                            string lineData = reader.ReadLine();
                            if ((lineData != null) && !string.IsNullOrEmpty(lineData.Trim()))
                            {
                                // The match ignores case and looks for the marker anywhere in the
                                // line; any later line that holds the marker is also skipped
                                // rather than counted as content.
                                if (lineData.ToUpper().IndexOf(CRITICALFLAG.ToUpper()) >= 0)
                                {
                                    l_criticalFlagFound = true;
                                    continue;
                                }
                                else if (l_criticalFlagFound && (!l_hashBlockPresent))
                                {
                                    // Exactly one non-blank line after the marker is taken as the
                                    // hash block.
                                    l_hashBlockPresent = true;
                                    continue;
                                }
                                else if (l_criticalFlagFound && l_hashBlockPresent && l_lineAfterHashPresent)
                                {
                                    // Content after the blank line means the file has a critical
                                    // block followed by more data; scanning stops here.
                                    l_lineAfterHashNotEmpty = true;
                                    break;
                                }
                            }
                            else if (l_criticalFlagFound && l_hashBlockPresent && (!l_lineAfterHashPresent))
                            {
                                // Blank or whitespace-only lines count here only once the marker
                                // and the hash block have both been seen.
                                l_lineAfterHashPresent = true;
                            }
                        }
                    }


                    // Trace: the marker line, then 'ABC', a blank line and 'Serial-No: 1' gives
                    // Hybrid; the same lines without the last one give Critical; a file without
                    // the marker gives Non_Critical. Non-blank lines that directly follow the
                    // hash, with no blank line between, are ignored.
                    if (l_criticalFlagFound && l_hashBlockPresent && l_lineAfterHashNotEmpty)
                    {
                        l_enctype = EncryptType.Hybrid;
                    }
                    else if (l_criticalFlagFound && l_hashBlockPresent && (!l_lineAfterHashNotEmpty))
                    {
                        l_enctype = EncryptType.Critical;
                    }
                    else if (!l_criticalFlagFound)
                    {
                        l_enctype = EncryptType.Non_Critical;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }            
            return l_enctype;
        }

        // Critical flag string.
        const String CRITICALFLAG = "LicenseEncryptVersion2:";


        // New Line Strings
        private const string OVERLINES_STR_CRLF = "\r\n ";
        private const string OVERLINES_STR_LF = "\n ";
        private const string OVERLINES_STR_CR = "\r ";
        private const string STR_CRLF = "\r\n";
    }
}
