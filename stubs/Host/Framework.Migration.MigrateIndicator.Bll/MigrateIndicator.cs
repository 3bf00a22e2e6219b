// Stand-in for Selnevel.ManagementConsole.Framework.Migration.MigrateIndicator.Bll.MigrateIndicator of the console (host):
// the migration progress of each plug-in, by plug-in name, as the console shows it while a plug-in migrates.
using System.Collections.Generic;

namespace Selnevel.ManagementConsole.Framework.Migration.MigrateIndicator.Bll
{
    public static partial class MigrateIndicator
    {
        private static readonly Dictionary<string, int> s_indicator = new Dictionary<string, int>();

        public static IDictionary<string, int> Indicator
        {
            get { return s_indicator; }
        }
    }
}
