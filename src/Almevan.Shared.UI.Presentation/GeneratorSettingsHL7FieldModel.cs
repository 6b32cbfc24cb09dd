namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of an HL7 field variable, with the provider of the HL7 fields to choose from.
    /// </summary>
    public class GeneratorSettingsHL7FieldModel : GeneratorSettingsModel<HL7FieldVariable>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsHL7FieldModel"/> class.
        /// </summary>
        public GeneratorSettingsHL7FieldModel(HL7FieldVariable variable, bool isReadOnly, IGeneratorSettingsHL7FieldProvider hl7FieldProvider)
            : base(variable, isReadOnly)
        {
            HL7FieldProvider = hl7FieldProvider;
        }

        #endregion

        #region Properties

        public IGeneratorSettingsHL7FieldProvider HL7FieldProvider { get; private set; }

        #endregion
    }
}
