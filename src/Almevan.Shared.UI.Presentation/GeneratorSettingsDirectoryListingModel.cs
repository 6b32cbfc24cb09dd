/*
 * Lets a DirectoryListing variable's directory be edited by writing straight through to the
 * wrapped variable, raising PropertyChanged only when a writable model receives a different value.
 */
namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of a DirectoryListing variable.
    /// </summary>
    public class GeneratorSettingsDirectoryListingModel : SequenceGeneratorSettingsModel<DirectoryListingVariable>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsDirectoryListingModel"/> class.
        /// </summary>
        public GeneratorSettingsDirectoryListingModel(DirectoryListingVariable variable)
            : base(variable, false, false)
        {
        }

        #endregion

        #region Constants

        /// <summary>
        /// This is the name passed to PropertyChanged, so bindings that listen by name must use
        /// this same string.
        /// </summary>
        public const string PROPERTY_DIRECTORY = "Directory";

        #endregion

        #region Properties

        public string Directory
        {
            get { return _variable.Directory; }
            set
            {
                // Strings are compared by ordinal equality, so a change in letter case alone
                // counts as new and is stored and notified.
                if (!IsReadOnly && value != _variable.Directory)
                {
                    _variable.Directory = value;
                    OnPropertyChanged(PROPERTY_DIRECTORY);
                }
            }
        }

        #endregion
    }
}
