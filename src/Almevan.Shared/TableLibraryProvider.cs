/*
 * Keeps a static registry of loader callbacks keyed by document package type. GetTableLibrary
 * derives the type from the file path, passes an event-args object holding the path to the
 * registered callback, and returns whatever TableLibrary the callback left on it, or null when no
 * callback is registered.
 */
using System.Collections.Generic;
using Almevan.Shared.Table;
namespace Almevan.Shared
{
    public class TableLibraryProvider
    {
        #region class_members
        private static Dictionary<DocumentPackageType, TableLibraryProvider_GetEventHandler> _providers;
        private static Dictionary<DocumentPackageType, TableLibraryProvider_GetEventHandler> Providers
        {
            get
            {
                if (_providers == null)
                {
                    _providers = new Dictionary<DocumentPackageType, TableLibraryProvider_GetEventHandler>();
                }
                return TableLibraryProvider._providers;
            }
        }
        #endregion

        public static void AddProvider(DocumentPackageType type, TableLibraryProvider_GetEventHandler eventHandler)
        {
            // Registering again for the same type replaces the earlier callback.
            Providers[type] = eventHandler;
        }
        public static TableLibrary GetTableLibrary(string filePath)
        {
            TableLibraryProvider_GetEventHandler provider = TableLibraryProvider.GetProvider(DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(filePath));
            if (provider != null)
            {
                TableLibraryProvider_GetEventArgs args = new TableLibraryProvider_GetEventArgs(filePath);
                provider(args);
                return args.TableLibrary;
            }
            return null;
        }
        private static TableLibraryProvider_GetEventHandler GetProvider(DocumentPackageType type)
        {
            // An unregistered type gives null instead of the dictionary's KeyNotFoundException.
            if (Providers.ContainsKey(type))
            {
                return Providers[type];
            }
            return null;
        }
    }
}
