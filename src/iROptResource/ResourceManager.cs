/*
 * Builds one shared L10nAssist for the process, backed by the localized resource named by
 * DamiROptL10nResource's resource and assembly names. The static constructor wraps that source in
 * an adapter, puts it in the array exposed by Resources, then registers each array entry with the
 * manager exposed by Manager.
 */
using system = global::System;
using m_re = global::System.Resources;
using m_eps = global::Selnevel.ManagementConsole.L10nAssist;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.iROptResource {

	/// <summary>
	/// DamiROpt resource manager.
	/// </summary>
	public sealed class ResourceManager {

		#region resource instances

		static readonly m_eps.ResourceManagerAdapter m_l10nResource;

		#endregion

		#region resources

		static readonly m_eps.IL10nResourceManager[] m_resources;

		static readonly m_eps.L10nAssist m_resourceManager;

		#endregion

		#region Constructors

		ResourceManager() {

		}

		static ResourceManager() {
			m_l10nResource = new m_eps.ResourceManagerAdapter(
								DamiROptL10nResource.RESOURCE_NAME,
								DamiROptL10nResource.ASSEMBLY_NAME
								);

			m_resources = new m_eps.IL10nResourceManager[]
			{
				m_l10nResource
			};

			// This must run after the array is assigned, because createResourceManager loops over
			// m_resources, which would still be null earlier and make type initialization fail.
			m_resourceManager = createResourceManager();
		}

		#endregion

		#region properties

		/// <summary>
		/// All resource manager.
		/// </summary>
		public static m_eps.L10nAssist Manager {
			get {
				return m_resourceManager;
			}
		}

		/// <summary>
		/// Resources of each assemblies.
		/// </summary>
		public static m_eps.IL10nResourceManager [] Resources {
			get {
				// Returns the shared array itself, so writing to an element changes what every
				// caller sees.
				return m_resources;
			}
		}

		#endregion

		#region methods

		static m_eps.L10nAssist createResourceManager() {
			m_eps.L10nAssist resourceManager = 
					new m_eps.L10nAssist();

			foreach( m_eps.IL10nResourceManager resource in m_resources ) {
				resourceManager.AddResourceManager(resource);
			}

			return resourceManager;
		}

		#endregion
	}
}
