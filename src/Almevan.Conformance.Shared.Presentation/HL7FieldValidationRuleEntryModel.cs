/*
 * Wraps one field validation rule as an editable grid row. The constructor copies the rule's
 * settings into private fields, each settable property stores its value and raises PropertyChanged
 * with its own name, and GetObjectFromModel builds a new HL7FieldValidationRule from the current
 * values. ContainsAdvancedSettings reads the OR operator and both parentheses together.
 * ResetAdvancedSettings clears exactly those three through the properties, so a bound grid sees
 * each change.
 */
using System.ComponentModel;
using Almevan.Shared;
using Almevan.Shared.HL7;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// One row of the field validation rules grid: a <see cref="HL7FieldValidationRule"/> being edited.
    /// </summary>
    public class HL7FieldValidationRuleEntryModel : INotifyPropertyChanged
    {
        #region Variables

        /// <summary>
        /// The backing fields are written directly only in the constructor; everywhere else they
        /// change through their properties, which is what raises PropertyChanged.
        /// </summary>
        private bool _enabled;
        private OperatorType _operatorType;
        private string _openingParentheses;
        private FilterIsType _isType;
        private FilterOperationType _operationType;
        private string _criteria;
        private string _closingParentheses;
        private string _description;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the row of a validation rule.
        /// </summary>
        /// <param name="validationRule">The validation rule.</param>
        public HL7FieldValidationRuleEntryModel(HL7FieldValidationRule validationRule)
        {
            // A null rule leaves Inherited and every field at its type default (false, the zero
            // enum value, null strings) instead of throwing. No PropertyChanged is raised during
            // construction, since no handler can be attached yet.
            if (validationRule != null)
            {
                Inherited = validationRule.Inherited;
                _enabled = validationRule.Enabled;
                _operatorType = validationRule.OperatorType;
                _openingParentheses = validationRule.OpeningParentheses;
                _isType = validationRule.IsType;
                _operationType = validationRule.OperationType;
                _criteria = validationRule.Criteria;
                _closingParentheses = validationRule.ClosingParentheses;
                _description = validationRule.Description;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised after the value is stored, with the property name as a string literal; renaming a
        /// property needs its literal changed too, or bindings on it stop updating. Inherited
        /// raises nothing because it is set only in the constructor.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets whether the rule comes from the data type of the field.
        /// </summary>
        public bool Inherited { get; private set; }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; OnPropertyChanged("Enabled"); }
        }

        public OperatorType OperatorType
        {
            get { return _operatorType; }
            set { _operatorType = value; OnPropertyChanged("OperatorType"); }
        }

        public string OpeningParentheses
        {
            get { return _openingParentheses; }
            set { _openingParentheses = value; OnPropertyChanged("OpeningParentheses"); }
        }

        public FilterIsType IsType
        {
            get { return _isType; }
            set { _isType = value; OnPropertyChanged("IsType"); }
        }

        public FilterOperationType OperationType
        {
            get { return _operationType; }
            set { _operationType = value; OnPropertyChanged("OperationType"); }
        }

        public string Criteria
        {
            get { return _criteria; }
            set { _criteria = value; OnPropertyChanged("Criteria"); }
        }

        public string ClosingParentheses
        {
            get { return _closingParentheses; }
            set { _closingParentheses = value; OnPropertyChanged("ClosingParentheses"); }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; OnPropertyChanged("Description"); }
        }

        /// <summary>
        /// Gets whether the rule uses the settings of the advanced mode (an OR, or parentheses).
        /// </summary>
        public bool ContainsAdvancedSettings
        {
            // True if any of three things holds: OperatorType is Or, or either parentheses string
            // is non-empty. Example: an And rule with OpeningParentheses "(" gives true; an And
            // rule whose two parentheses strings are null or empty gives false.
            get { return OperatorType == OperatorType.Or || !string.IsNullOrEmpty(OpeningParentheses) || !string.IsNullOrEmpty(ClosingParentheses); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Removes the settings of the advanced mode.
        /// </summary>
        public void ResetAdvancedSettings()
        {
            // Goes through the setters, so three PropertyChanged events fire; afterwards
            // ContainsAdvancedSettings is false, because the operator is And and both strings are
            // empty.
            OperatorType = OperatorType.And;
            OpeningParentheses = string.Empty;
            ClosingParentheses = string.Empty;
        }

        /// <summary>
        /// Gets the validation rule this row stands for.
        /// </summary>
        public HL7FieldValidationRule GetObjectFromModel()
        {
            // A new rule is built on each call, so edits made to the row afterwards do not reach a
            // rule that was already returned.
            return new HL7FieldValidationRule
            {
                Inherited = Inherited,
                Enabled = Enabled,
                OperatorType = OperatorType,
                OpeningParentheses = OpeningParentheses,
                IsType = IsType,
                OperationType = OperationType,
                Criteria = Criteria,
                ClosingParentheses = ClosingParentheses,
                Description = Description
            };
        }

        private void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips raising the event when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
