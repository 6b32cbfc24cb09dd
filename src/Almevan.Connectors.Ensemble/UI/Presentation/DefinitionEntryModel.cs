using System.ComponentModel;

namespace Almevan.Connectors.Ensemble.UI.Presentation
{
    /// <summary>
    /// One row of a source or target list of the data importer configuration: an Ensemble production item and whether
    /// it is selected.
    /// </summary>
    public abstract class DefinitionEntryModel : INotifyPropertyChanged
    {
        #region Constants

        public const string PROPERTY_SELECTED = "Selected";

        #endregion

        #region Members

        private bool _selected;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                if (value != _selected)
                {
                    _selected = value;
                    OnPropertyChanged(PROPERTY_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets the name of the production item.
        /// </summary>
        public abstract string Name { get; }

        #endregion

        #region Events Triggers

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
