namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of a Boolean variable.
    /// </summary>
    public class GeneratorSettingsBooleanModel : SequenceGeneratorSettingsModel<BooleanVariable>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsBooleanModel"/> class.
        /// </summary>
        public GeneratorSettingsBooleanModel(BooleanVariable variable, bool isReadOnly, bool sequenceContinueEnabled)
            : base(variable, isReadOnly, sequenceContinueEnabled)
        {
        }

        #endregion
    }
}
