// Stand-in for Selnevel.ManagementConsole.L10nAssist.L10nAssist of the console (host): a chain of
// localised-string sources; a key is looked up in the sources in the order they were added and the
// first one that holds it wins.
using System.Collections.Generic;

namespace Selnevel.ManagementConsole.L10nAssist
{
    public partial class L10nAssist : IL10nResourceManager
    {
        private readonly List<IL10nResourceManager> m_managers = new List<IL10nResourceManager>();

        /// <summary>Adds a source behind the ones already added.</summary>
        public void AddResourceManager(IL10nResourceManager i_manager)
        {
            m_managers.Add(i_manager);
        }

        /// <summary>The string for the key from the first source that holds it, or null.</summary>
        public string GetL10nString(string i_key)
        {
            foreach (IL10nResourceManager manager in m_managers)
            {
                string value = manager.GetL10nString(i_key);
                if (value != null)
                {
                    return value;
                }
            }
            return null;
        }
    }
}
