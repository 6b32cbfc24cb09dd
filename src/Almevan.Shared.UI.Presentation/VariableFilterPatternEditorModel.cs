using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the variable filter pattern editor: whether the patterns include or exclude, and the patterns.
    /// A change of the type is announced first and may be refused; a change of the entries is notified.
    /// </summary>
    public class VariableFilterPatternEditorModel : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Constants

        public const string PROPERTY_VARIABLE_FILTER_PATTERN_TYPE = "VariableFilterPatternType";
        public const string PROPERTY_ENTRIES = "Entries";

        #endregion

        #region Variables

        private VariableFilterPatternType _variableFilterPatternType;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableFilterPatternEditorModel"/> class with no pattern.
        /// </summary>
        public VariableFilterPatternEditorModel()
            : this(new VariableFilterPattern())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableFilterPatternEditorModel"/> class.
        /// </summary>
        /// <param name="variableFilterPattern">The variable filter pattern edited.</param>
        public VariableFilterPatternEditorModel(VariableFilterPattern variableFilterPattern)
        {
            variableFilterPattern = variableFilterPattern ?? new VariableFilterPattern();
            _variableFilterPatternType = variableFilterPattern.Type;
            Entries = new BindingList<VariableFilterPatternEntryModel>(
                variableFilterPattern.Entries.Select(entry => new VariableFilterPatternEntryModel(entry)).ToList());
            Entries.ListChanged += Entries_ListChanged;
        }

        #endregion

        #region Properties

        public VariableFilterPatternType VariableFilterPatternType
        {
            get { return _variableFilterPatternType; }
            set
            {
                if (value == _variableFilterPatternType)
                {
                    return;
                }

                DataChangingEventArgs changing = new DataChangingEventArgs(this, PROPERTY_VARIABLE_FILTER_PATTERN_TYPE, _variableFilterPatternType, value);
                if (PropertyChanging != null)
                {
                    PropertyChanging(this, changing);
                }

                if (!changing.Cancel)
                {
                    _variableFilterPatternType = value;
                    OnPropertyChanged(PROPERTY_VARIABLE_FILTER_PATTERN_TYPE);
                }
            }
        }

        public BindingList<VariableFilterPatternEntryModel> Entries { get; private set; }

        public bool ContainsEntry
        {
            get { return Entries.Count > 0; }
        }

        #endregion

        #region Events

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the variable filter pattern as edited.
        /// </summary>
        public VariableFilterPattern GetObjectFromModel()
        {
            VariableFilterPattern result = new VariableFilterPattern { Type = VariableFilterPatternType };
            result.Entries.AddRange(Entries.Select(entry => entry.GetObjectFromModel()));

            return result;
        }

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
