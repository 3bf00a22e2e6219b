/*
 * Base class for device access API request parameters. Its constructor calls SrvcTrace.TraceStart
 * with its own type and the trace-level XML path, so each derived request runs this before its own
 * constructor body.
 */
using System;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using System.Xml.Serialization;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Data.RequestParameter
{
    /// <summary>
    /// デバイスアクセスAPIのリクエストのベースクラス
    /// </summary>
    [Serializable]
    public class Base
    {
        public Base()
        {

            // The path argument is rebuilt from the application base directory on every
            // construction, because INFOMATION_XML_FILE_NAME calls GetPath on each read.
            SrvcTrace.TraceStart(
                typeof(Base),
                Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }
    }
}
