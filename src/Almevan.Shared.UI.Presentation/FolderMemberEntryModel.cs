using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Base of the models of the entries a member has on a folder (a permission, a notification): the folder, the member
    /// and whether it applies to the sub-folders. Changing the folder moves the entry to the other folder.
    /// </summary>
    public abstract class FolderMemberEntryModel<TEntry> : LibraryEntryModel where TEntry : FolderMemberEntry
    {
        #region Constants

        public const string PROPERTY_FOLDER = "Folder";
        public const string PROPERTY_MEMBER = "Member";
        public const string PROPERTY_IS_READ_ONLY = "IsReadOnly";

        #endregion

        #region Variables

        protected readonly TEntry _entry;
        private FolderSettings _folder;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FolderMemberEntryModel{TEntry}"/> class.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="folder">The folder it belongs to.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the entry cannot be changed.</param>
        protected FolderMemberEntryModel(TEntry entry, FolderSettings folder, bool isReadOnly)
            : base(isReadOnly)
        {
            _entry = entry;
            _folder = folder;
        }

        #endregion

        #region Properties

        public FolderSettings Folder
        {
            get { return _folder; }
            set
            {
                SetValue(PROPERTY_FOLDER, _folder, value, v =>
                {
                    if (_folder != null)
                    {
                        GetEntries(_folder).Remove(_entry);
                    }

                    if (v != null)
                    {
                        GetEntries(v).Add(_entry);
                    }

                    _folder = v;
                });
            }
        }

        public IMember Member
        {
            get { return _entry.Member; }
            set { SetValue(PROPERTY_MEMBER, _entry.Member, value, v => _entry.Member = v); }
        }

        public bool ApplyRecursively
        {
            get { return _entry.ApplyRecursively; }
            set { SetValue("ApplyRecursively", _entry.ApplyRecursively, value, v => _entry.ApplyRecursively = v); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The entries of this kind of a folder.
        /// </summary>
        protected abstract List<TEntry> GetEntries(FolderSettings folder);

        /// <summary>
        /// Gets the entry.
        /// </summary>
        public TEntry GetObjectFromModel()
        {
            return _entry;
        }

        #endregion
    }
}
