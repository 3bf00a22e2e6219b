/*
 * Supplies the Communication module with its settings and a liveness check for the worker process.
 * GetCommunicationInfo deserialises a CommunicationInfo object from the information XML file in
 * the application base directory, and RequestQueue takes its timer interval and execution limit
 * from it. IsAliveWP decides liveness by whether a named system mutex currently exists. It takes
 * the mutex name from the worker process configuration file through GetWorkerProcessexeMutexName,
 * falling back to WorkerProcessCommon.MUTEX_NAME. TerminatingFlag is a public static flag that
 * this class only declares.
 */
using System;
using System.IO;
using System.Xml;
using System.Threading;
using System.Xml.Serialization;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication.ApiCode;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication
{
    /// <summary>
    /// Utility class for Communication module
    /// </summary>
    internal class Utility
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private Utility()
        {

        }

        /// <summary>
        /// Get communication information
        /// </summary>
        /// <returns>Communication information</returns>
        public static CommunicationInfo GetCommunicationInfo()
        {
            CommunicationInfo ret = null;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

                // Reading configuration file
                using (FileStream fs = new FileStream(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.INFORMATION_XML_FILE_NAME), FileMode.Open, System.IO.FileAccess.Read, FileShare.Read))
                {
                    // Create serializer
                    XmlSerializer xs = new XmlSerializer(typeof(CommunicationInfo));
                    // XmlResolver is null, so the reader resolves no external entities while
                    // deserialising.
                    using (XmlReader reader = new XmlTextReader(fs) { XmlResolver = null })
                    {
                        // Get information
                        ret = (CommunicationInfo)xs.Deserialize(reader);
                        reader.Close();
                    }
                    fs.Close();
                }

                // A missing or malformed file surfaces as a non-service exception and is wrapped
                // below with this method's API code, so a failed read throws rather than
                // returning.
                return ret;
            }
            catch (SrvcException)
            {
                // Throw it to upper layer
                throw;
            }
            catch (Exception ex)
            {
                // Trace the exception and wrap it with SrvsGeneralException then throw it
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.Communication, ApiCode.Utility.GetCommunicationInfo, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Is DAMWP alive or not
        /// </summary>
        /// <returns>Result(true/false)</returns>
        public static bool IsAliveWP()
        {
            // Starts true and is cleared only when opening the mutex fails, so any failure,
            // including a denied open, reports the worker as not alive.
            bool result = true;
            string mutexName = string.Empty;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

                mutexName = GetWorkerProcessexeMutexName();

                // A null or empty name falls back to the default mutex name.
                // GetWorkerProcessexeMutexName returns one when the file, element or attribute is
                // absent or unreadable.
                if (mutexName == null || mutexName.Length == 0)
                {
                    mutexName = WorkerProcessCommon.MUTEX_NAME;
                }

                // OpenExisting only checks that a mutex with this name exists, without acquiring
                // it, and Close releases the handle at once. A missing mutex raises
                // WaitHandleCannotBeOpenedException.
                Mutex.OpenExisting(mutexName).Close();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, "{0} dose not exist.", mutexName);
                result = false;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                result = false;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }

            return result;
        }

        /// <summary>
        /// Getting working process mutex name
        /// </summary>
        /// <returns>Mutex name of worker process</returns>
        private static string GetWorkerProcessexeMutexName()
        {
            // Stays null when no matching element is found or reading fails.
            String result = null;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

                //連携ファイルのPath
                String filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.INFORMATION_WP_CONFIG_FILE_NAME);
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL, "filePath={0}", filePath);

                //連携ファイルからMutexNameを取得
                using (XmlTextReader xtr = new XmlTextReader(filePath) { DtdProcessing = DtdProcessing.Prohibit })
                {
                    // The reader prohibits DTD processing, so a file containing a DTD throws an
                    // XmlException that is traced below and yields null. Reading stops at the
                    // first match.
                    bool findFlag = false;

                    while (xtr.Read())
                    {
                        XmlNodeType nType = xtr.NodeType;
                        if (nType == XmlNodeType.Element)
                        {
                            // Only the first add element whose key attribute equals
                            // WorkerProcessCommon.REGIST_URI counts, compared case-sensitively.
                            // Its value attribute is returned, which is null if that attribute is
                            // missing.
                            if (String.Compare(xtr.Name, Constants.ELEMENT_NAME_ADD) == 0)
                            {
                                if (String.Compare(xtr.GetAttribute(Constants.ATTR_NAME_KEY), WorkerProcessCommon.REGIST_URI) == 0)
                                {
                                    result = xtr.GetAttribute(Constants.ATTR_NAME_VALUE);
                                    findFlag = true;
                                }
                            }
                        }

                        if (findFlag == true)
                        {
                            break;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                // Throw it to upper layer
                throw;
            }
            catch (Exception ex)
            {
                // Errors such as a missing file are traced and swallowed, so IsAliveWP falls back
                // to the default mutex name.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }

            return result;
        }

        /// <summary>
        /// Terminating flag
        /// </summary>
        public static bool TerminatingFlag = false;
    }
}
