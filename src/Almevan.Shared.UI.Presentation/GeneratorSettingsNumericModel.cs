/*
 * Lets a numeric variable be edited: each property reads the variable directly, and each setter
 * writes back and raises PropertyChanged only when the model is writable and the value differs.
 * Random versus sequence and new versus continued sequence are two radio-style pairs, each backed
 * by a single boolean on the variable, so a setter acts only on true and notifies both sides of
 * its pair. The three constraint methods check text before it is converted for the double
 * properties, returning a localized tooltip on failure.
 */
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of a numeric variable.
    /// </summary>
    public class GeneratorSettingsNumericModel : SequenceGeneratorSettingsModel<NumericVariable>
    {
        #region Constants

        /// <summary>
        /// These strings must equal the property names exactly, since OnPropertyChanged reports
        /// them to bindings that match by name.
        /// </summary>
        public const string PROPERTY_IS_RANDOM = "IsRandom";
        public const string PROPERTY_IS_SEQUENCE = "IsSequence";
        public const string PROPERTY_IS_SEQUENCE_NEW = "IsSequenceNew";
        public const string PROPERTY_IS_SEQUENCE_CONTINUE = "IsSequenceContinue";
        public const string PROPERTY_ALLOW_NULL = "AllowNull";
        public const string PROPERTY_LIMITATION_MIN = "LimitationMin";
        public const string PROPERTY_LIMITATION_MAX = "LimitationMax";
        public const string PROPERTY_DECIMAL_SCALE = "DecimalScale";
        public const string PROPERTY_INCREMENT_SEQUENCE_VALUE = "IncrementSequenceValue";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsNumericModel"/> class.
        /// </summary>
        public GeneratorSettingsNumericModel(NumericVariable variable, bool isReadOnly, bool sequenceContinueEnabled)
            : base(variable, isReadOnly, sequenceContinueEnabled)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// This is the negation of IsSequence, so it has no storage of its own.
        /// </summary>
        public bool IsRandom
        {
            get { return !_variable.IsSequence; }
            set
            {
                // Assigning false is ignored, and a side is switched off only by setting its
                // partner to true, which keeps exactly one side true.
                if (!IsReadOnly && value && value != IsRandom)
                {
                    _variable.IsSequence = false;
                    OnPropertyChanged(PROPERTY_IS_RANDOM);
                    // The partner is notified too because its getter reads the same flag, which
                    // has just flipped.
                    OnPropertyChanged(PROPERTY_IS_SEQUENCE);
                }
            }
        }

        public bool IsSequence
        {
            get { return _variable.IsSequence; }
            set
            {
                if (!IsReadOnly && value && value != IsSequence)
                {
                    _variable.IsSequence = true;
                    OnPropertyChanged(PROPERTY_IS_SEQUENCE);
                    OnPropertyChanged(PROPERTY_IS_RANDOM);
                }
            }
        }

        /// <summary>
        /// Although named New, this is backed by IsSequenceRecycling being true, and
        /// IsSequenceContinue is its negation.
        /// </summary>
        public bool IsSequenceNew
        {
            get { return _variable.IsSequenceRecycling; }
            set
            {
                if (!IsReadOnly && value && value != IsSequenceNew)
                {
                    _variable.IsSequenceRecycling = true;
                    // Choosing a new sequence discards the stored sequence value, so the
                    // PROPERTY_PREVIOUS_VALUE name is raised below as well.
                    _variable.SequenceValue = null;
                    OnPropertyChanged(PROPERTY_IS_SEQUENCE_NEW);
                    OnPropertyChanged(PROPERTY_IS_SEQUENCE_CONTINUE);
                    OnPropertyChanged(PROPERTY_PREVIOUS_VALUE);
                }
            }
        }

        public bool IsSequenceContinue
        {
            get { return !_variable.IsSequenceRecycling; }
            set
            {
                if (!IsReadOnly && value && value != IsSequenceContinue)
                {
                    // Unlike IsSequenceNew, switching to continue leaves SequenceValue untouched,
                    // so a value cleared earlier is not restored.
                    _variable.IsSequenceRecycling = false;
                    OnPropertyChanged(PROPERTY_IS_SEQUENCE_CONTINUE);
                    OnPropertyChanged(PROPERTY_IS_SEQUENCE_NEW);
                }
            }
        }

        public bool AllowNull
        {
            get { return _variable.AllowNull; }
            set
            {
                if (!IsReadOnly && value != _variable.AllowNull)
                {
                    _variable.AllowNull = value;
                    OnPropertyChanged(PROPERTY_ALLOW_NULL);
                }
            }
        }

        public double LimitationMin
        {
            get { return _variable.LimitationMin; }
            set
            {
                // Doubles are compared exactly, so any different value, however small the
                // difference, is stored and notified.
                if (!IsReadOnly && value != _variable.LimitationMin)
                {
                    _variable.LimitationMin = value;
                    OnPropertyChanged(PROPERTY_LIMITATION_MIN);
                }
            }
        }

        public double LimitationMax
        {
            get { return _variable.LimitationMax; }
            set
            {
                if (!IsReadOnly && value != _variable.LimitationMax)
                {
                    _variable.LimitationMax = value;
                    OnPropertyChanged(PROPERTY_LIMITATION_MAX);
                }
            }
        }

        public int DecimalScale
        {
            get { return _variable.DecimalScale; }
            set
            {
                if (!IsReadOnly && value != _variable.DecimalScale)
                {
                    _variable.DecimalScale = value;
                    OnPropertyChanged(PROPERTY_DECIMAL_SCALE);
                }
            }
        }

        /// <summary>
        /// The increment is not checked here, while IncrementSequenceValueConstraint is the
        /// text-level check that rejects zero.
        /// </summary>
        public double IncrementSequenceValue
        {
            get { return _variable.IncrementSequenceValue; }
            set
            {
                if (!IsReadOnly && value != _variable.IncrementSequenceValue)
                {
                    _variable.IncrementSequenceValue = value;
                    OnPropertyChanged(PROPERTY_INCREMENT_SEQUENCE_VALUE);
                }
            }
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

            // double.TryParse uses the current culture, so "1,5" parses as 1.5 where the comma is
            // the decimal separator, and any parsable number is accepted as a minimum.
            if (!double.TryParse(text, out testValue))
            {
                // The tooltip shows the current culture's decimal separator next to the rejected
                // text.
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_DecimalValueNeeded", text, System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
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
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_DecimalValueNeeded", text, System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                return false;
            }

            // The maximum is checked against the minimum stored on the variable, not against
            // unsaved text: with a minimum of 10, "5" fails and "10" passes because equality is
            // allowed.
            if (testValue < _variable.LimitationMin)
            {
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_MaxLessThanMin", testValue, _variable.LimitationMin);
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

            // Zero gets the same message as unparsable text, while "-2" passes, so a negative step
            // is allowed.
            if (!double.TryParse(text, out testValue) || testValue == 0)
            {
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_IncrementValueNotZero", text, System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                return false;
            }

            return true;
        }

        #endregion
    }
}
