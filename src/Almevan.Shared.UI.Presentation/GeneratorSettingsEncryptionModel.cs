namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of a EncryptValue variable.
    /// </summary>
    public class GeneratorSettingsEncryptionModel : GeneratorSettingsModel<EncryptValueVariable>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsEncryptionModel"/> class.
        /// </summary>
        public GeneratorSettingsEncryptionModel(EncryptValueVariable variable, bool isReadOnly)
            : base(variable, isReadOnly)
        {
        }

        #endregion
    }
}
