/*
 * Builds a PackageReader from the file at the given path, which getContentValues opens because the
 * reader's type is License, and returns it with PackageType and PackageID set.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.FileUtils
{
    public class PackageReaderHelper
    {
        public PackageReaderHelper() { }

        public PackageReader SetObjectToClass(String manifest)
        {
            PackageReader appReader = new PackageReader();
            appReader.getContentValues(manifest, appReader.fileType);

            appReader.setAccessorValue();

            return appReader;
        }
    }
}
