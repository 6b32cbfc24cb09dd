namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of a LoremIpsum variable.
    /// </summary>
    public class GeneratorSettingsLoremIpsumModel : GeneratorSettingsModel<LoremIpsumVariable>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsLoremIpsumModel"/> class.
        /// </summary>
        public GeneratorSettingsLoremIpsumModel(LoremIpsumVariable variable, bool isReadOnly)
            : base(variable, isReadOnly)
        {
        }

        #endregion
    }
}
