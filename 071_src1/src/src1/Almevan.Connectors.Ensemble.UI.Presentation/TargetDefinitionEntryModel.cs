using System.ComponentModel;

namespace Almevan.Connectors.Ensemble.UI.Presentation
{
    /// <summary>
    /// One row of the target list of the data importer configuration: an Ensemble production item and whether it is selected.
    /// </summary>
    public class TargetDefinitionEntryModel : INotifyPropertyChanged
    {
        #region Constants

        public const string PROPERTY_SELECTED = "Selected";

        #endregion

        #region Members

        private bool _selected;

        private TargetDefinition _targetDefinition;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public TargetDefinitionEntryModel(TargetDefinition targetDefinition)
        {
            _targetDefinition = targetDefinition;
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
                return _targetDefinition == null ? string.Empty : _targetDefinition.Name;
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
