/*
 * Resolves the full path of a fixed XML file name against the application's base directory;
 * WLSSecurity's private constructor passes it to SrvcTrace.TraceStart.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess
{
    class InfoXMLFilePath
    {
        /// <summary>
        /// 情報取得XMLファイルのパスを取得します.
        /// </summary>
        /// <returns>情報取得XMLファイルのパス</returns>
        public static string INFOMATION_XML_FILE_NAME
        {
            // Recomputed on each read rather than cached.
            get { return GetPath(); }
        }

        /// <summary>
        /// 情報取得XMLファイルのパスを取得します.
        /// </summary>
        /// <returns>情報取得XMLファイルのパス</returns>
        static private string GetPath()
        {
            // Path.Combine joins the base directory and the file name, adding a separator where
            // needed.
            return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, XML_FILE_NAME);
        }

        /// <summary>
        /// 情報取得XMLファイル名.
        /// </summary>
        private static string XML_FILE_NAME = "Valrotro.DamTraceLevel.xml";
    }
}
