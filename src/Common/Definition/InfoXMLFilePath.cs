/*
 * Builds full paths to the trace-level XML file from the application base directory, adding a bin
 * folder when that directory is not already one. INFOMATION_XML_FILE_NAME works out its path again
 * through GetPath on every read. GetInfoXmlFilePath picks a file name for each module type in
 * InfoXmlFileType, though every per-module constant holds the same name. Only static members
 * exist, and the private constructor keeps the class from being instantiated.
 */
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    public sealed class InfoXMLFilePath
    {

        /// <summary>
        /// モジュール名文字列
        /// </summary>
        static readonly string BIN = @"bin";

        /// <summary>
        /// BIN MM xmlファイル名
        /// </summary>
        static readonly string BIN_MM_XML_NAME = @"bin/Valrotro.DamTraceLevel.xml";
        /// <summary>
        /// MM xmlファイル名
        /// </summary>
        static readonly string MM_XML_NAME = "Valrotro.DamTraceLevel.xml";
        /// <summary>
        /// DAM UI モジュール xmlファイル名
        /// </summary>
        static readonly string DAM_UI_XML_NAME = "Valrotro.DamTraceLevel.xml";
        /// <summary>
        /// DAM BLL モジュール xmlファイル名
        /// </summary>
        static readonly string DAM_BLL_XML_NAME = "Valrotro.DamTraceLevel.xml";
        /// <summary>
        /// DAM DAL モジュール xmlファイル名
        /// </summary>
        static readonly string DAM_DAL_XML_NAME = "Valrotro.DamTraceLevel.xml";
        /// <summary>
        /// DAM WP モジュール xmlファイル名
        /// </summary>
        static readonly string DAM_WP_XML_NAME = "Valrotro.DamTraceLevel.xml";

        private InfoXMLFilePath()
        {

        }

        /// <summary>
        /// modulemanager情報設定XMLファイル名を取得する
        /// </summary>
        /// <returns>modulemanager情報設定XMLファイル名</returns>
        public static string INFOMATION_XML_FILE_NAME
        {
            get
            {
                return GetPath();
            }
        }

        /// <summary>
        /// 現在動作しているモジュールによって、XMLを取得するpath取得
        /// </summary>
        /// <returns>INFOMATION_XML_FILE_NAME</returns>
        private static string GetPath()
        {
            string directoryName;

            directoryName = System.AppDomain.CurrentDomain.BaseDirectory;
            // Remove drops the final character, the trailing separator of BaseDirectory, before a
            // lower-case suffix test; for example, "C:\App\Bin\" becomes "c:\app\bin", which
            // matches.
            if (directoryName.Remove(
                directoryName.Length -1 ,1).ToLower(
                ).EndsWith(BIN))
            {
                // The directory is already bin, so only the file name is added, giving for example
                // "C:\App\Bin\Valrotro.DamTraceLevel.xml".
                directoryName = System.IO.Path.Combine(
                    directoryName,
                    MM_XML_NAME);
            }
            else
            {
                // For example, "C:\App\" yields "C:\App\bin/Valrotro.DamTraceLevel.xml". The
                // relative part keeps its forward slash.
                directoryName = System.IO.Path.Combine(
                    directoryName,
                    BIN_MM_XML_NAME);
            }
            return directoryName;
       }

        /// <summary>infoXmlFileTypeの値に応じるXMLファイルのパスを取得する
        /// XMLファイルへのパスを保持した文字列を返却する
        /// </summary>
        /// <param name="i_infoXmlFileType">infoXmlFileTypeの値</param>
        /// <returns>XMLファイルへのパスを保持した文字列</returns>
        public static string GetInfoXmlFilePath(InfoXmlFileType i_infoXmlFileType)
        {
            string directoryName = System.AppDomain.CurrentDomain.BaseDirectory;

            // This uses the same trim and suffix test as GetPath, but here bin is added as its own
            // segment through Combine, so every case below yields base\bin\file with platform
            // separators.
            if (!directoryName.Remove(directoryName.Length - 1, 1)
                .ToLower().EndsWith(BIN))
            {
                directoryName = System.IO.Path.Combine(directoryName, BIN);
            }

            // Each declared member joins the directory with its module's file name; for example,
            // Bll with base "C:\App\" gives "C:\App\bin\Valrotro.DamTraceLevel.xml".
            switch (i_infoXmlFileType)
            {
                case InfoXmlFileType.Ui:
                    directoryName = System.IO.Path.Combine(
                        directoryName, DAM_UI_XML_NAME);
                    break;

                case InfoXmlFileType.Bll:
                    directoryName = System.IO.Path.Combine(
                        directoryName, DAM_BLL_XML_NAME);
                    break;

                case InfoXmlFileType.Dal:
                    directoryName = System.IO.Path.Combine(
                        directoryName, DAM_DAL_XML_NAME);
                    break;

                case InfoXmlFileType.Wp:
                    directoryName = System.IO.Path.Combine(
                        directoryName, DAM_WP_XML_NAME);
                    break;

                // This branch is reached only for a value outside the four declared members, such
                // as (InfoXmlFileType)7. Two lines are written at the error trace level before the
                // exception is thrown.
                default:
                    SrvcTrace.WriteLine(
                        SrvcTrace.TraceLevel.TRACE_ERROR,
                        SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(
                        SrvcTrace.TraceLevel.TRACE_ERROR,
                        "unknown xml file type.");
                    // The exception carries the Common module error ID and this method's API code,
                    // so the caller sees an invalid-parameter failure and no path is returned.
                    throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcInvalidParametertException(
                        ModuleErrId.Common,
                        Common.ApiCode.InfoXMLFilePath.GetInfoXmlFilePath,
                        "unknown xml file type.");
            }

            return directoryName;
        }
        /// <summary>
        /// infoXmlFileTypeの値列挙
        /// </summary>
        public enum InfoXmlFileType
        {
            /// <summary>
            /// UI(DAM)用
            /// </summary>
            Ui,

            /// <summary>
            /// BLL(DAM)用
            /// </summary>
            Bll,

            /// <summary>
            /// DAL(DAM)用
            /// </summary>
            Dal,

            /// <summary>
            /// Valrotro.Dam.WindowsProcessをさす
            /// </summary>
            Wp
        }
    }
}
