#pragma warning disable 1591

namespace Almevan.PinpointXml.Shared.Resources {
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resource() {
        }
        
        /// <summary>
        ///    Retourne l'instance de ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Almevan.PinpointXml.Shared.Resources.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à There are some pending changes in the reference profile, do you want to close without saving?.
        /// </summary>
        internal static string lblOption_CloseWithoutSaving {
            get {
                return ResourceManager.GetString("lblOption_CloseWithoutSaving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à An error occurred while attempting to retrieve library from the reference profile: {0}.
        /// </summary>
        internal static string lblOption_GetLibraryError {
            get {
                return ResourceManager.GetString("lblOption_GetLibraryError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The last opened file has not been found.
        /// </summary>
        internal static string lblSearchAndFilterControl_RecentFileNotFound {
            get {
                return ResourceManager.GetString("lblSearchAndFilterControl_RecentFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Search And Filter.
        /// </summary>
        internal static string ttlNavigationManager_SearchAndFilter {
            get {
                return ResourceManager.GetString("ttlNavigationManager_SearchAndFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pending changes.
        /// </summary>
        internal static string ttlOption_CloseWithoutSaving {
            get {
                return ResourceManager.GetString("ttlOption_CloseWithoutSaving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error while loading the reference profile.
        /// </summary>
        internal static string ttlOption_GetLibraryError {
            get {
                return ResourceManager.GetString("ttlOption_GetLibraryError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The last opened file was not found.
        /// </summary>
        internal static string ttlSearchAndFilterControl_RecentFileNotFound {
            get {
                return ResourceManager.GetString("ttlSearchAndFilterControl_RecentFileNotFound", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
