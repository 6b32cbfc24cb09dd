/*
 * Abstract base for tree tags that stand for library documents. Each property reads through to
 * LibraryDocument and falls back to an empty string, false, null or the enum default when no
 * document is set, so tree code can query a tag before it is bound. The read-through members are
 * virtual so subclasses such as DocumentTreeTag can override them.
 */
namespace Almevan.Shared.UI.Presentation
{
    public abstract class LibraryEntryTreeTag
    {

        #region Properties
        /// <summary>
        /// The document every member below reads from; null is allowed and yields the fallback
        /// values.
        /// </summary>
        public LibraryDocument LibraryDocument { get; set; }
        /// <summary>
        /// Stored alongside the document; no member of this class reads it.
        /// </summary>
        public DocumentPackage DocumentPackage { get; set; }

        public virtual string Id
        {
            get
            {
                if (LibraryDocument == null)
                {
                    return string.Empty;
                }
                return LibraryDocument.Id;
            }
        }

        public virtual string RootName
        {
            get
            {
                if (LibraryDocument == null)
                {
                    return string.Empty;
                }

                return LibraryDocument.RootName;
            }
        }

        public virtual string Name
        {
            get
            {
                if (LibraryDocument == null)
                {
                    return string.Empty;
                }

                return LibraryDocument.Name;
            }
            set
            {
                // Apostrophes are removed and null becomes an empty string before the name reaches
                // the document, e.g. "x'y" is stored as "xy"; without a document the value is
                // discarded.
                value = value != null ? value.Replace("'", string.Empty) : string.Empty;

                if (LibraryDocument != null)
                {
                    LibraryDocument.Name = value;
                }
            }
        }

        public virtual DocumentPackageType Type
        {
            get
            {
                if (LibraryDocument == null)
                {
                    // Falls back to default(DocumentPackageType), the zero value, so by Type alone
                    // a tag without a document looks the same as one whose document has that zero
                    // type.
                    return default(DocumentPackageType);
                }

                return LibraryDocument.Type;
            }
        }

        public virtual bool IsSaved
        {
            get
            {
                if (LibraryDocument == null)
                {
                    return false;
                }

                return LibraryDocument.IsSaved;
            }
        }

        public virtual bool IsReadOnly
        {
            get
            {
                if (LibraryDocument == null)
                {
                    return false;
                }

                return LibraryDocument.IsReadOnly;
            }
        }

        public virtual bool IsDirty
        {
            get
            {
                if (LibraryDocument == null)
                {
                    return false;
                }

                return LibraryDocument.IsDirty;
            }
        }

        public virtual bool IsLocked
        {
            get
            {
                if (LibraryDocument == null)
                {
                    return false;
                }

                return LibraryDocument.IsLocked;
            }
        }

        /// <summary>
        /// An empty string here, rather than null, means no document is set; a bound document's own
        /// value is passed through as is.
        /// </summary>
        public virtual string LockOwner
        {
            get
            {
                if (LibraryDocument == null)
                {
                    return string.Empty;
                }

                return LibraryDocument.LockOwner;
            }
        }

        public virtual bool IsShortcut
        {
            get
            {
                if (LibraryDocument == null)
                {
                    return false;
                }

                return LibraryDocument.IsShortcut;
            }
        }

        public virtual string Version
        {
            get
            {
                if (LibraryDocument == null)
                {
                    return string.Empty;
                }

                return LibraryDocument.Version;
            }
        }

        /// <summary>
        /// The only fallback in this class that is null, so callers walking up the tree need to
        /// check for it.
        /// </summary>
        public virtual LibraryFolder Parent
        {
            get
            {
                if (LibraryDocument == null)
                {
                    return null;
                }

                return LibraryDocument.Parent;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Delegates to the document's own combined name, or returns empty without a document.
        /// </summary>
        public virtual string GetRootNameAndName()
        {
            if (LibraryDocument == null)
            {
                return string.Empty;
            }

            return LibraryDocument.GetRootNameAndName();
        }

        #endregion
    }
}
