using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the regex criteria control: the regular expressions of one criteria type; a change of the entries is notified.
    /// </summary>
    public class RegexCriteriaModel : INotifyPropertyChanged
    {
        #region Constants

        public const string PROPERTY_ENTRIES = "Entries";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RegexCriteriaModel"/> class with no entry.
        /// </summary>
        public RegexCriteriaModel()
        {
            Entries = new CxBindingList<RegexCriterionEntryModel>();
            Entries.ListChanged += Entries_ListChanged;
        }

        #endregion

        #region Properties

        public CxBindingList<RegexCriterionEntryModel> Entries { get; private set; }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        private void Entries_ListChanged(object sender, ListChangedEventArgs e)
        {
            OnPropertyChanged(PROPERTY_ENTRIES);
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
