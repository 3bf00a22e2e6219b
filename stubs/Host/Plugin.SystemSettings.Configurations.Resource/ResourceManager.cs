// Stand-in for Selnevel.ManagementConsole.Plugin.SystemSettings.Configurations.Resource.ResourceManager of the console
// (host): the localised texts of the console's system settings, of which plug-ins read the system-log wording.
using System.Collections.Generic;

namespace Selnevel.ManagementConsole.Plugin.SystemSettings.Configurations.Resource
{
    public partial class ResourceManager
    {
        private static readonly ResourceManager s_manager = new ResourceManager();

        private readonly Dictionary<string, string> m_texts = new Dictionary<string, string>
        {
            { "log_stoppedTask", "The task \"{0}\" was stopped because the plug-in was stopped." },
        };

        public static ResourceManager Manager
        {
            get { return s_manager; }
        }

        /// <summary>The text of the key; the key itself when there is no text for it.</summary>
        public string GetL10nString(string i_key)
        {
            string text;
            return m_texts.TryGetValue(i_key, out text) ? text : i_key;
        }
    }
}
