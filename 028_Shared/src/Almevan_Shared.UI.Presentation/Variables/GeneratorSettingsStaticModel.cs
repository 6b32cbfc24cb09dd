namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of a Static variable.
    /// </summary>
    public class GeneratorSettingsStaticModel : GeneratorSettingsModel<StaticVariable>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsStaticModel"/> class.
        /// </summary>
        public GeneratorSettingsStaticModel(StaticVariable variable, bool isReadOnly)
            : base(variable, isReadOnly)
        {
        }

        #endregion
    }
}
