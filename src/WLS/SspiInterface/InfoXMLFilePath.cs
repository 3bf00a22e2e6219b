/*
 * Builds the full path of the trace-level XML file by joining the running program's base directory
 * with a fixed file name, recomputed on every read.
 */
using System;
using System.IO;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.SspiInterface
{
	class InfoXMLFilePath
	{
		public static string INFOMATION_XML_FILE_NAME
		{
			get{
				return GetPath();
			}
		}

		private static string GetPath()
		{
			//AppDomain.BaseDirectoryプロパティ...->現在実行中のプログラムのディレクトリ、つまり、.exeプログラムのあるディレクトリを返します。
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, XML_FILE_NAME);
		}

		static string XML_FILE_NAME = "Cmcp.DamTraceLevel.xml";
	}
}
