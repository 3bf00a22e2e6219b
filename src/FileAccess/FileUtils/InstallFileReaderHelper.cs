/*
 * Creates an InstallFileReader, fills it from the file named by filename and returns it; read
 * errors propagate to the caller.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.FileUtils
{
    public class InstallFileReaderHelper
    {
        public InstallFileReaderHelper() { }

        public InstallFileReader SetObjectToClass(String filename)
        {
            InstallFileReader instReader = new InstallFileReader();
            instReader.GetInstallFileData(filename);
            return instReader;
        }
    }
}
