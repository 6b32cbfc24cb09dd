/*
 * Static registry mapping each DocumentPackageType to a LibraryEntryTreeTag subclass: AddProvider
 * records the type, and CreateTreeTag instantiates it for a document, falling back to a
 * DocumentTreeTag for unregistered package types.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    public class LibraryEntryTreeTagProvider
    {
        #region Members
        /// <summary>
        /// Shared by all callers for the life of the process; created lazily by the Providers
        /// getter.
        /// </summary>
        private static Dictionary<DocumentPackageType, Type> _providers;
        #endregion

        #region Properties
        private static Dictionary<DocumentPackageType, Type> Providers
        {
            get
            {
                if (_providers == null)
                {
                    _providers = new Dictionary<DocumentPackageType, Type>();
                }
                return _providers;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// A null provider is ignored; a type not derived from LibraryEntryTreeTag throws
        /// ArgumentException; the first registration for a package type wins and later ones are
        /// dropped without notice.
        /// </summary>
        public static void AddProvider(DocumentPackageType type, Type provider)
        {
            if (provider != null)
            {
                if (!typeof(LibraryEntryTreeTag).IsAssignableFrom(provider))
                {
                    throw new ArgumentException("Invalid LibraryEntryTreeTag: " + provider.Name);
                }

                if (!Providers.ContainsKey(type))
                {
                    Providers[type] = provider;
                }
            }
        }

        public static LibraryEntryTreeTag CreateTreeTag(LibraryDocument libraryDocument, DocumentPackageType type)
        {
            LibraryEntryTreeTag tag = null;

            if (Providers.ContainsKey(type))
            {
                // Activator.CreateInstance needs a parameterless constructor; if the instance does
                // not implement ILibraryEntryTreeTagProvider, the as-cast gives null and the
                // method returns null rather than a fallback tag.
                var provider = Activator.CreateInstance(Providers[type]) as ILibraryEntryTreeTagProvider;
                if (provider != null)
                {
                    provider.SetLibraryDocument(libraryDocument);
                    tag = provider as LibraryEntryTreeTag;
                }
            }
            else
            {
                // Unregistered package types get a DocumentTreeTag with no DocumentPackage.
                tag = new DocumentTreeTag(libraryDocument, null);
            }

            return tag;
        }
        #endregion

    }
}
