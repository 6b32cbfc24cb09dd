namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of a KeepOriginal variable.
    /// </summary>
    public class GeneratorSettingsKeepOriginalModel : GeneratorSettingsModel<KeepOriginalVariable>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsKeepOriginalModel"/> class.
        /// </summary>
        public GeneratorSettingsKeepOriginalModel(KeepOriginalVariable variable, bool isReadOnly)
            : base(variable, isReadOnly)
        {
        }

        #endregion
    }
}
