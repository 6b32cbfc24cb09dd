using Almevan.Shared.Util;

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

        #region Methods

        /// <summary>
        /// Tells whether the text is a valid minimum; if not, the tooltip says why.
        /// </summary>
        public bool LimitationMinConstraint(string text, out string tooltip)
        {
            double testValue;
            tooltip = null;

            if (!double.TryParse(text, out testValue))
            {
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_DecimalValueNeeded");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tells whether the text is a valid maximum; if not, the tooltip says why.
        /// </summary>
        public bool LimitationMaxConstraint(string text, out string tooltip)
        {
            double testValue;
            tooltip = null;

            if (!double.TryParse(text, out testValue))
            {
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_DecimalValueNeeded");
                return false;
            }

            if (testValue < _variable.LimitationMin)
            {
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_MaxLessThanMin");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tells whether the text is a valid increment of the sequence (a number other than zero); if not, the tooltip says why.
        /// </summary>
        public bool IncrementSequenceValueConstraint(string text, out string tooltip)
        {
            double testValue;
            tooltip = null;

            if (!double.TryParse(text, out testValue) || testValue == 0)
            {
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_IncrementValueNotZero");
                return false;
            }

            return true;
        }

        #endregion
    }
}
