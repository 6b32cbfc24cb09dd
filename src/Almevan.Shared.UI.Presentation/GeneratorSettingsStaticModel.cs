namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of a Static variable: the value it gives.
    /// </summary>
    public class GeneratorSettingsStaticModel : GeneratorSettingsModel<StaticVariable>
    {
        #region Constants

        public const string PROPERTY_VALUE_CONTENT = "ValueContent";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsStaticModel"/> class.
        /// </summary>
        public GeneratorSettingsStaticModel(StaticVariable variable, bool isReadOnly)
            : base(variable, isReadOnly)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the value the variable gives (it may name other generators).
        /// </summary>
        public string ValueContent
        {
            get { return _variable.ValueContent; }
            set
            {
                if (!IsReadOnly && value != _variable.ValueContent)
                {
                    _variable.ValueContent = value;
                    OnPropertyChanged(PROPERTY_VALUE_CONTENT);
                }
            }
        }

        #endregion
    }
}
