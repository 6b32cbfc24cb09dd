/*
 * Exposes localized strings from the embedded resource
 * "Almevan.CloakXml.Shared.Resources.Resource" as static read-only properties. The first read of
 * any property goes through ResourceManager, which creates one shared manager and keeps it in a
 * static field. Every later lookup reuses that manager. Each property passes the shared
 * resourceCulture to the lookup, so one assignment to Culture changes the language of all strings
 * read afterwards. No strings are cached here; every property read asks the manager again.
 */
namespace Almevan.CloakXml.Shared.Resources {
    /// <summary>
    ///   Classe de ressource fortement typée servant, entre autres, à rechercher les chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        /// <summary>
        /// Stays null until ResourceManager is first read. After that it holds the one manager that
        /// every string property uses.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null by default. Every GetString call below receives this value, and a null culture
        /// makes ResourceManager use the calling thread's CurrentUICulture at the moment of the
        /// lookup.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager actuellement mise en cache par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Creates the manager lazily, so nothing touches the resource stream until a
                // string is actually needed. Later reads skip this branch and return the stored
                // instance.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the manifest name of the compiled .resx inside this
                    // assembly. If the file is moved or its namespace changes, string lookups
                    // throw MissingManifestResourceException instead of returning text.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Almevan.CloakXml.Shared.Resources.Resource", typeof(Resource).Assembly);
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
            // Returns whatever was last assigned, including null, which means the per-thread UI
            // culture is used.
            get {
                return resourceCulture;
            }
            // The field is static, so the assignment applies to every later lookup in the process,
            // on every thread, not just the caller's. For example, setting fr-CA makes a lookup
            // try fr-CA resources, then fr, then the neutral resources in the main assembly.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Every property below follows one pattern: it calls GetString with a key spelled exactly
        /// like the property's own name. The result is null when no resource set in the culture
        /// fallback chain contains that key.
        /// </summary>
        internal static string ffrPersistDeIdentificationContextDialog {
            get {
                return ResourceManager.GetString("ffrPersistDeIdentificationContextDialog", resourceCulture);
            }
        }
        
        /// <summary>
        /// Its value comes from the manager on each read, so a culture change between two reads can
        /// return two different translations.
        /// </summary>
        internal static string fltPersistDeIdentificationContextDialog {
            get {
                return ResourceManager.GetString("fltPersistDeIdentificationContextDialog", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading this from a thread with a different CurrentUICulture can yield a different
        /// language, unless Culture has been set explicitly.
        /// </summary>
        internal static string lblDeIdentificationControl_CloseWithoutSaving {
            get {
                return ResourceManager.GetString("lblDeIdentificationControl_CloseWithoutSaving", resourceCulture);
            }
        }
        
        internal static string lblDeIdentificationControl_RecentFileNotFound {
            get {
                return ResourceManager.GetString("lblDeIdentificationControl_RecentFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// Renaming the key in the .resx without regenerating this class makes this property return
        /// null rather than fail at compile time.
        /// </summary>
        internal static string lblDeIdentificationControlConfigureWebService_NotFound {
            get {
                return ResourceManager.GetString("lblDeIdentificationControlConfigureWebService_NotFound", resourceCulture);
            }
        }
        
        internal static string lblDeIdentificationControlConfigureWebServiceCannotClearCache {
            get {
                return ResourceManager.GetString("lblDeIdentificationControlConfigureWebServiceCannotClearCache", resourceCulture);
            }
        }
        
        internal static string lblDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError {
            get {
                return ResourceManager.GetString("lblDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError", resourceCulture);
            }
        }
        
        internal static string lblDeIdentificationControlConfigureWebServiceCannotExportDeIdentificationRulesError {
            get {
                // The key literal is split across two source lines and concatenated. The resulting
                // key still matches the property name character for character.
                return ResourceManager.GetString("lblDeIdentificationControlConfigureWebServiceCannotExportDeIdentificationRulesError" +
                        "", resourceCulture);
            }
        }
        
        internal static string lblDeIdentificationControlConfigureWebServiceCannotGetStatistics {
            get {
                return ResourceManager.GetString("lblDeIdentificationControlConfigureWebServiceCannotGetStatistics", resourceCulture);
            }
        }
        
        internal static string lblDeIdentificationControlConfigureWebServiceCannotResetToDefault {
            get {
                return ResourceManager.GetString("lblDeIdentificationControlConfigureWebServiceCannotResetToDefault", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is separate from lblDeIdentificationControl_CloseWithoutSaving above, so the two
        /// entries can hold different text even though the names end alike.
        /// </summary>
        internal static string lblOption_CloseWithoutSaving {
            get {
                return ResourceManager.GetString("lblOption_CloseWithoutSaving", resourceCulture);
            }
        }
        
        internal static string lblOption_GetLibraryError {
            get {
                return ResourceManager.GetString("lblOption_GetLibraryError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Callers receive the raw resource text. Any placeholders inside it are filled by the
        /// caller, not by this property.
        /// </summary>
        internal static string msgDeIdentificationControlConfigureWebService_ClearCache {
            get {
                return ResourceManager.GetString("msgDeIdentificationControlConfigureWebService_ClearCache", resourceCulture);
            }
        }
        
        internal static string msgDeIdentificationControlConfigureWebService_ExportDeIdentificationRules {
            get {
                return ResourceManager.GetString("msgDeIdentificationControlConfigureWebService_ExportDeIdentificationRules", resourceCulture);
            }
        }
        
        internal static string msgDeIdentificationControlConfigureWebService_GetServerLicense {
            get {
                return ResourceManager.GetString("msgDeIdentificationControlConfigureWebService_GetServerLicense", resourceCulture);
            }
        }
        
        internal static string msgDeIdentificationControlConfigureWebService_GetStatistics {
            get {
                return ResourceManager.GetString("msgDeIdentificationControlConfigureWebService_GetStatistics", resourceCulture);
            }
        }
        
        internal static string msgDeIdentificationControlConfigureWebService_ResetToDefault {
            get {
                return ResourceManager.GetString("msgDeIdentificationControlConfigureWebService_ResetToDefault", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key has the same suffix as the lbl and ttlOption keys with the same ending, but
        /// each is looked up independently.
        /// </summary>
        internal static string ttlDeIdentificationControl_CloseWithoutSaving {
            get {
                return ResourceManager.GetString("ttlDeIdentificationControl_CloseWithoutSaving", resourceCulture);
            }
        }
        
        internal static string ttlDeIdentificationControl_ImportDeIdentificationSettingsDialog {
            get {
                return ResourceManager.GetString("ttlDeIdentificationControl_ImportDeIdentificationSettingsDialog", resourceCulture);
            }
        }
        
        internal static string ttlDeIdentificationControl_RecentFileNotFound {
            get {
                return ResourceManager.GetString("ttlDeIdentificationControl_RecentFileNotFound", resourceCulture);
            }
        }
        
        internal static string ttlDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError {
            get {
                return ResourceManager.GetString("ttlDeIdentificationControlConfigureWebServiceCannotConnectToWebServiceError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every other property, it makes a fresh lookup through the shared manager on each
        /// read rather than storing the string.
        /// </summary>
        internal static string ttlNavigationManager_DeIdentification {
            get {
                return ResourceManager.GetString("ttlNavigationManager_DeIdentification", resourceCulture);
            }
        }
        
        internal static string ttlOption_CloseWithoutSaving {
            get {
                return ResourceManager.GetString("ttlOption_CloseWithoutSaving", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key pairs by name with lblOption_GetLibraryError. Nothing in this class links the
        /// two; callers choose which ones to read together.
        /// </summary>
        internal static string ttlOption_GetLibraryError {
            get {
                return ResourceManager.GetString("ttlOption_GetLibraryError", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the last of the generated accessors. Adding a string means adding it to the
        /// .resx and regenerating, which rewrites this whole class and discards any edits made here
        /// by hand.
        /// </summary>
        internal static string ttlPersistDeIdentificationContextDialog {
            get {
                return ResourceManager.GetString("ttlPersistDeIdentificationContextDialog", resourceCulture);
            }
        }
    }
}
