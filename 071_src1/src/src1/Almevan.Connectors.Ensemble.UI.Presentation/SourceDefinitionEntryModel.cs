using System.ComponentModel;

namespace Almevan.Connectors.Ensemble.UI.Presentation
{
    /// <summary>
    /// One row of the source list of the data importer configuration: an Ensemble production item and whether it is selected.
    /// </summary>
    public class SourceDefinitionEntryModel : INotifyPropertyChanged
    {
        #region Constants

        public const string PROPERTY_SELECTED = "Selected";

        #endregion

        #region Members

        private bool _selected;

        private SourceDefinition _sourceDefinition;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public SourceDefinitionEntryModel(SourceDefinition sourceDefinition)
        {
            _sourceDefinition = sourceDefinition;
        }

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

        public string Name
        {
            get
            {
                return _sourceDefinition == null ? string.Empty : _sourceDefinition.Name;
            }
        }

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
