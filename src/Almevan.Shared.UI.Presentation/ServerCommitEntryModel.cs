/*
 * Wraps one ServerCommitEntry for binding in the save dialog. It reads name, version, type and
 * shortcut flag straight from the entry, and writes the comment and version type back into it, so
 * GetObjectFromModel returns that same entry carrying the user's choices. The next major and minor
 * version texts are worked out afresh from the entry's "major.minor" version on every read. A
 * version type is chosen through CommitVersionType, which raises change notices for all three
 * selection flags so a bound view refreshes them together. The None choice is accepted only when
 * NoneEnabled was set at construction.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of one document saved on the server: the version it will get (minor, major or none) and the comment.
    /// </summary>
    public class ServerCommitEntryModel : INotifyPropertyChanged
    {
        #region Constants

        public const string PROPERTY_REDUCED_NAME = "ReducedName";
        public const string PROPERTY_VERSION = "Version";
        public const string PROPERTY_MAJOR_VERSION = "MajorVersion";
        public const string PROPERTY_MINOR_VERSION = "MinorVersion";
        public const string PROPERTY_COMMENT = "Comment";
        public const string PROPERTY_NONE_ENABLED = "NoneEnabled";
        public const string PROPERTY_COMMIT_VERSION_TYPE_MAJOR_SELECETD = "CommitVersionTypeMajorSelected";
        public const string PROPERTY_COMMIT_VERSION_TYPE_MINOR_SELECETD = "CommitVersionTypeMinorSelected";
        public const string PROPERTY_COMMIT_VERSION_TYPE_NONE_SELECETD = "CommitVersionTypeNoneSelected";

        /// <summary>
        /// ReducedName cuts names longer than this many characters, counting the three dots it
        /// appends.
        /// </summary>
        private const int REDUCED_NAME_LENGTH = 40;

        #endregion

        #region Variables

        /// <summary>
        /// Holds the reference passed to the constructor, so every setter writes into the caller's
        /// entry and GetObjectFromModel hands that entry back.
        /// </summary>
        private readonly ServerCommitEntry _entry;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerCommitEntryModel"/> class.
        /// </summary>
        /// <param name="entry">The document saved.</param>
        /// <param name="noneEnabled">if set to <c>true</c> the document may be saved without a new version.</param>
        public ServerCommitEntryModel(ServerCommitEntry entry, bool noneEnabled)
        {
            _entry = entry;
            NoneEnabled = noneEnabled;
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return _entry.Name; }
        }

        /// <summary>
        /// Gets the name, shortened to fit the dialog.
        /// </summary>
        public string ReducedName
        {
            get
            {
                string name = _entry.Name ?? string.Empty;
                // Example: a 50-character name becomes its first 37 characters plus "...", 40 in
                // all. A name of exactly 40 characters is kept whole, and a null name gives an
                // empty string.
                return name.Length > REDUCED_NAME_LENGTH ? name.Substring(0, REDUCED_NAME_LENGTH - 3) + "..." : name;
            }
        }

        public string Version
        {
            get { return _entry.Version; }
        }

        /// <summary>
        /// Gets the version the document gets as a major version.
        /// </summary>
        public string MajorVersion
        {
            // Example: version "2.5" gives "3.0". The minor part is dropped and the major part
            // raised by one.
            get { return string.Format(CultureInfo.InvariantCulture, "{0}.0", ParseVersion().Item1 + 1); }
        }

        /// <summary>
        /// Gets the version the document gets as a minor version.
        /// </summary>
        public string MinorVersion
        {
            get
            {
                Tuple<int, int> version = ParseVersion();
                // Example: "2.5" gives "2.6". A null or empty version parses to 0 and 0, giving
                // "0.1".
                return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", version.Item1, version.Item2 + 1);
            }
        }

        public DocumentPackageType Type
        {
            get { return _entry.Type; }
        }

        public bool IsShortcut
        {
            get { return _entry.IsShortcut; }
        }

        public bool NoneEnabled { get; private set; }

        public string Comment
        {
            get { return _entry.Comment; }
            // Raises the notice on every set, even when the text is unchanged.
            set { _entry.Comment = value; OnPropertyChanged(PROPERTY_COMMENT); }
        }

        public ServerCommitVersionType CommitVersionType
        {
            get { return _entry.CommitVersionType; }
            set
            {
                _entry.CommitVersionType = value;
                // The three flags are all derived from this one value, so each is notified. No
                // notice is raised under the CommitVersionType name itself.
                OnPropertyChanged(PROPERTY_COMMIT_VERSION_TYPE_MAJOR_SELECETD);
                OnPropertyChanged(PROPERTY_COMMIT_VERSION_TYPE_MINOR_SELECETD);
                OnPropertyChanged(PROPERTY_COMMIT_VERSION_TYPE_NONE_SELECETD);
            }
        }

        public bool CommitVersionTypeMajorSelected
        {
            get { return CommitVersionType == ServerCommitVersionType.Major; }
            // Setting false does nothing: a radio-style group clears this flag by setting another
            // one, which changes the type.
            set { if (value) { CommitVersionType = ServerCommitVersionType.Major; } }
        }

        public bool CommitVersionTypeMinorSelected
        {
            get { return CommitVersionType == ServerCommitVersionType.Minor; }
            set { if (value) { CommitVersionType = ServerCommitVersionType.Minor; } }
        }

        public bool CommitVersionTypeNoneSelected
        {
            get { return CommitVersionType == ServerCommitVersionType.None; }
            // When NoneEnabled is false the request is ignored and the previous type stays, so a
            // bound view reading the flag back sees it unchanged.
            set { if (value && NoneEnabled) { CommitVersionType = ServerCommitVersionType.None; } }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the document saved, with the version type and comment chosen.
        /// </summary>
        public ServerCommitEntry GetObjectFromModel()
        {
            return _entry;
        }

        private Tuple<int, int> ParseVersion()
        {
            int major = 0;
            int minor = 0;
            // Missing or unparsable parts stay 0, because TryParse yields 0 on failure. Example:
            // "7" gives (7, 0), "x.3" gives (0, 3), and "1.2.3" uses only 1 and 2.
            string[] parts = (_entry.Version ?? string.Empty).Split('.');
            if (parts.Length > 0)
            {
                int.TryParse(parts[0], out major);
            }

            if (parts.Length > 1)
            {
                int.TryParse(parts[1], out minor);
            }

            return Tuple.Create(major, minor);
        }

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
