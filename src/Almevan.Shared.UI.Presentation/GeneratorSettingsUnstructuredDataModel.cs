using Almevan.Shared.Entity;
namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of an unstructured data variable: its filter pattern and its custom date/time formats.
    /// </summary>
    public class GeneratorSettingsUnstructuredDataModel : GeneratorSettingsModel<UnstructuredDataVariable>
    {
        #region Constants

        public const string PROPERTY_VARIABLE_FILTER_PATTERN = "VariableFilterPattern";
        public const string PROPERTY_CUSTOM_DATE_TIME_FORMAT = "CustomDateTimeFormat";
        public const string PROPERTY_DECODE_FROM_BASE64_FORMAT = "DecodeFromBase64Format";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsUnstructuredDataModel"/> class.
        /// </summary>
        public GeneratorSettingsUnstructuredDataModel(UnstructuredDataVariable variable, bool isReadOnly)
            : base(variable, isReadOnly)
        {
        }

        #endregion

        #region Properties

        public bool DecodeFromBase64Format
        {
            get { return _variable.DecodeFromBase64Format; }
            set
            {
                if (!IsReadOnly && value != _variable.DecodeFromBase64Format)
                {
                    _variable.DecodeFromBase64Format = value;
                    OnPropertyChanged(PROPERTY_DECODE_FROM_BASE64_FORMAT);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the model of the variable filter pattern editor on the variable's pattern.
        /// </summary>
        public VariableFilterPatternEditorModel CreateVariableFilterPatternEditorModel()
        {
            return new VariableFilterPatternEditorModel(_variable.VariableFilterPattern);
        }

        /// <summary>
        /// Creates the model of the date/time format editor on the variable's custom formats.
        /// </summary>
        public DateTimeFormatEditorModel CreateDateTimeFormatEditorModel()
        {
            return new DateTimeFormatEditorModel(_variable.CustomDateTimeFormat);
        }

        /// <summary>
        /// Sets the variable filter pattern edited.
        /// </summary>
        /// <param name="variableFilterPattern">The variable filter pattern.</param>
        public void UpdateVariableFilterPattern(VariableFilterPattern variableFilterPattern)
        {
            if (!IsReadOnly)
            {
                _variable.VariableFilterPattern = variableFilterPattern;
                OnPropertyChanged(PROPERTY_VARIABLE_FILTER_PATTERN);
            }
        }

        /// <summary>
        /// Sets the custom date/time formats edited.
        /// </summary>
        /// <param name="customDateTimeFormat">The custom date/time formats.</param>
        public void UpdateCustomDateTimeFormat(CustomDateTimeFormat customDateTimeFormat)
        {
            if (!IsReadOnly)
            {
                _variable.CustomDateTimeFormat = customDateTimeFormat;
                OnPropertyChanged(PROPERTY_CUSTOM_DATE_TIME_FORMAT);
            }
        }

        #endregion
    }
}
