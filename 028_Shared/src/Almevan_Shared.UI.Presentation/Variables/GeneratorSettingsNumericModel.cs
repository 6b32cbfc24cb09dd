namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of a numeric variable.
    /// </summary>
    public class GeneratorSettingsNumericModel : SequenceGeneratorSettingsModel<NumericVariable>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsNumericModel"/> class.
        /// </summary>
        public GeneratorSettingsNumericModel(NumericVariable variable, bool isReadOnly, bool sequenceContinueEnabled)
            : base(variable, isReadOnly, sequenceContinueEnabled)
        {
        }

        #endregion
    }
}
