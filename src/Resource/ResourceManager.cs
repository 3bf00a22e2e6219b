using Selnevel.ManagementConsole.L10nAssist;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource
{
    /// <summary>
    /// Class for managing resource
    /// </summary>
    public sealed class ResourceManager
    {
        /// <summary>
        /// l10n resource
        /// </summary>
        private static readonly ResourceManagerAdapter m_l10nResource;

        /// <summary>
        /// en resource
        /// </summary>
        private static readonly ResourceManagerAdapter m_enResource;

        /// <summary>
        /// resources
        /// </summary>
        private static readonly IL10nResourceManager[] m_resources;

        /// <summary>
        /// resource manager
        /// </summary>
        private static readonly L10nAssist.L10nAssist m_resourceManager;

        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        private ResourceManager()
        {

        }
        #endregion

        #region public property

        /// <summary>
        /// resource parser for DAM resource
        /// </summary>
        public static L10nAssist.L10nAssist Manager
        {
            get
            {
                return m_resourceManager;
            }
        }

        /// <summary>
        /// resource parser for DAM resource
        /// </summary>
        public static IL10nResourceManager[] Resources
        {
            get
            {
                return m_resources;
            }
        }
        #endregion

        #region private method

        /// <summary>
        /// Create Manager
        /// </summary>
        /// <returns></returns>
        private static L10nAssist.L10nAssist createResourceManager()
        {
            L10nAssist.L10nAssist manager = new L10nAssist.L10nAssist();
            // Resources are added in array order, so the lookup priority matches the order set in
            // the static constructor.
            foreach (IL10nResourceManager resource in m_resources)
            {
                manager.AddResourceManager(resource);
            }
            return manager;
        }
        #endregion
        #region Instance

        /// <summary>
        /// Static constructor
        /// </summary>
        static ResourceManager()
        {
            // The names given here must match the embedded resource name and the assembly name, or
            // lookups will find nothing.
            m_l10nResource = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");
            m_enResource = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.EnResource", "Cmcp.Dam.Resource");
            // The localized set comes first so its strings win, with the English set as the
            // fallback when a key is missing there. Swapping the two would make English text
            // shadow every translation.
            m_resources = new IL10nResourceManager[] { m_l10nResource, m_enResource }; //order is important
            // This must run after the resource array is filled, because the manager is built by
            // walking that array. Called any earlier, it would find the array null and fail inside
            // the static constructor.
            m_resourceManager = createResourceManager();
        }
        #endregion
    }
}
