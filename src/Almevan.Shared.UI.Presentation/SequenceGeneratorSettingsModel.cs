namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Base of the settings models of a variable that can give its values in sequence:
    /// the sequence value (the previous value given) can be shown and reset.
    /// </summary>
    /// <typeparam name="TVariable">The type of the variable edited.</typeparam>
    public abstract class SequenceGeneratorSettingsModel<TVariable> : GeneratorSettingsModel<TVariable>
        where TVariable : Variable, ISequenceVariable
    {
        #region Constants

        public const string PROPERTY_SEQUENCE_VALUE = "SequenceValue";
        public const string PROPERTY_PREVIOUS_VALUE = "PreviousValue";
        public const string PROPERTY_SEQUENCE_CONTINUE_ENABLED = "SequenceContinueEnabled";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceGeneratorSettingsModel{TVariable}"/> class.
        /// </summary>
        /// <param name="variable">The variable edited.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the variable cannot be changed.</param>
        /// <param name="sequenceContinueEnabled">if set to <c>true</c> the sequence may continue from the previous value.</param>
        protected SequenceGeneratorSettingsModel(TVariable variable, bool isReadOnly, bool sequenceContinueEnabled)
            : base(variable, isReadOnly)
        {
            SequenceContinueEnabled = sequenceContinueEnabled;
        }

        #endregion

        #region Properties

        public bool SequenceContinueEnabled { get; private set; }

        public object SequenceValue
        {
            get { return _variable.SequenceValue; }
            set
            {
                if (!Equals(value, _variable.SequenceValue))
                {
                    _variable.SequenceValue = value;
                    OnPropertyChanged(PROPERTY_SEQUENCE_VALUE);
                    OnPropertyChanged(PROPERTY_PREVIOUS_VALUE);
                }
            }
        }

        /// <summary>
        /// Gets the previous value of the sequence as shown to the user.
        /// </summary>
        public string PreviousValue
        {
            get { return _variable.SequenceValue != null ? _variable.SequenceValue.ToString() : string.Empty; }
        }

        #endregion
    }
}
