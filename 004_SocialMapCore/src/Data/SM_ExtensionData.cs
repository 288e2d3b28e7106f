/*
 * Holds the extensions attached to a core data object, keyed by guid. sm_add accepts an extension
 * only if it is non-null, has a non-empty guid and its guid is not already listed. It then links
 * the extension to the core data and initializes it before storing it. sm_get finds an extension
 * by guid, and optionally by name as well.
 */
namespace SocialMap.Core.Data {
    using System.Collections.Generic;
    
    using CALDARIX.Functions;
    
    using SocialMap.Core.Interfaces;


    /// <summary>
    /// Extensions
    /// </summary>
    public class SM_ExtensionData {
        private List<ICoreDataExtension> _sm_extensions;

        // Methoden
        public SM_ExtensionData(SM_Data core) { sm_data = core; }
        /// <summary>
        /// Kerndaten
        /// </summary>
        public SM_Data sm_data { get; private set; }
        /// <summary>
        /// Erweiterungen
        /// </summary>
        public List<ICoreDataExtension> sm_extension {
            get {
                // The list is created on first access, so sm_extension never returns null.
                if (_sm_extensions == null) {
                    _sm_extensions = new List<ICoreDataExtension>();
                }
                return _sm_extensions;
            }
        }
        /// <summary>
        /// Erweiterung zu den Kerndaten hinzufuegen
        /// </summary>
        /// <param name="extension">To add an extension to Core</param>
        public bool sm_add(ICoreDataExtension extension) {
            if (extension == null) {
                return false;
            }

            if (string.IsNullOrEmpty(extension.sm_guid)) {
                return false;
            }

            // The duplicate check uses the guid alone. A second extension with the same guid but a
            // different name is rejected.
            if (sm_get(extension.sm_guid) == null) {
                // sm_data is assigned and sm_init runs before Add, so an extension whose sm_init
                // throws is never listed.
                extension.sm_data = sm_data;
                extension.sm_init();
                sm_extension.Add(extension);
                return true;
            }
            return false;
        }
        public ICoreDataExtension sm_get(string guid, string name) {
            // A null or empty name matches on guid alone. Otherwise both guid and name must be
            // equal. Find returns the first match, or null.
            return sm_extension.Find(match => string.IsNullOrEmpty(name)?
                        StringFunctions.isEqual(match.sm_guid, guid)
                        :
                        (StringFunctions.isEqual(match.sm_guid, guid) && StringFunctions.isEqual(match.name, name)));
        }
        public ICoreDataExtension sm_get(string guid) { return sm_get(guid, null); }
    }
}
