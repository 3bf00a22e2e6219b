// Stand-in for Selnevel.ManagementConsole.L10nAssist.ResourceManagerAdapter of the console (host):
// a localised-string source over the resources (base name) embedded in an assembly (assembly
// name). The assembly is loaded on the first lookup, so an adapter that is never asked loads
// nothing.
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Selnevel.ManagementConsole.L10nAssist
{
    public partial class ResourceManagerAdapter : IL10nResourceManager
    {
        private readonly string m_baseName;
        private readonly string m_assemblyName;
        private ResourceManager m_resourceManager;

        public ResourceManagerAdapter(string i_baseName, string i_assemblyName)
        {
            m_baseName = i_baseName;
            m_assemblyName = i_assemblyName;
        }

        /// <summary>The string for the key in the current UI culture, or null when the resources hold none.</summary>
        public string GetL10nString(string i_key)
        {
            if (m_resourceManager == null)
            {
                m_resourceManager = new ResourceManager(m_baseName, Assembly.Load(m_assemblyName));
            }
            return m_resourceManager.GetString(i_key, CultureInfo.CurrentUICulture);
        }
    }
}
