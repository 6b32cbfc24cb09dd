/*
 * Lets a string variable be edited: null permission, the minimum and maximum limitation bounds,
 * which character kinds to include, and the list of special characters. Each setter writes through
 * only for a writable model and a changed value, then raises PropertyChanged under the matching
 * constant. The two constraint methods check entered bound text with the shared whole-number rule
 * before it reaches the long properties.
 */
namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of a string variable: the kinds of characters used and the length.
    /// </summary>
    public class GeneratorSettingsStringModel : GeneratorSettingsModel<StringVariable>
    {
        #region Constants

        /// <summary>
        /// These strings must equal the property names, since bindings match notifications by name.
        /// </summary>
        public const string PROPERTY_ALLOW_NULL = "AllowNull";
        public const string PROPERTY_LIMITATION_MIN = "LimitationMin";
        public const string PROPERTY_LIMITATION_MAX = "LimitationMax";
        public const string PROPERTY_INCLUDE_LOWERCASE_LETTER = "IncludeLowercaseLetter";
        public const string PROPERTY_INCLUDE_UPPERCASE_LETTER = "IncludeUppercaseLetter";
        public const string PROPERTY_INCLUDE_DIGIT = "IncludeDigit";
        public const string PROPERTY_INCLUDE_SPECIAL_CHARACTER = "IncludeSpecialCharacter";
        public const string PROPERTY_INCLUDE_SPECIAL_CHARACTER_LIST = "IncludeSpecialCharacterList";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsStringModel"/> class.
        /// </summary>
        public GeneratorSettingsStringModel(StringVariable variable, bool isReadOnly)
            : base(variable, isReadOnly)
        {
        }

        #endregion

        #region Properties

        public bool AllowNull
        {
            get { return _variable.AllowNull; }
            set { if (!IsReadOnly && value != _variable.AllowNull) { _variable.AllowNull = value; OnPropertyChanged(PROPERTY_ALLOW_NULL); } }
        }

        /// <summary>
        /// The variable stores the bound as a number that the getter truncates to long, and the
        /// setter compares against that truncated value: a stored 4.9 reads as 4, and setting 4
        /// raises nothing.
        /// </summary>
        public long LimitationMin
        {
            get { return (long)_variable.LimitationMin; }
            // The setter does no clamping, and negative text is turned away earlier by
            // LimitationMinConstraint.
            set { if (!IsReadOnly && value != LimitationMin) { _variable.LimitationMin = value; OnPropertyChanged(PROPERTY_LIMITATION_MIN); } }
        }

        public long LimitationMax
        {
            get { return (long)_variable.LimitationMax; }
            set { if (!IsReadOnly && value != LimitationMax) { _variable.LimitationMax = value; OnPropertyChanged(PROPERTY_LIMITATION_MAX); } }
        }

        /// <summary>
        /// Each Include flag is set independently, and nothing here requires any of them to be
        /// true.
        /// </summary>
        public bool IncludeLowercaseLetter
        {
            get { return _variable.IncludeLowercaseLetter; }
            set { if (!IsReadOnly && value != _variable.IncludeLowercaseLetter) { _variable.IncludeLowercaseLetter = value; OnPropertyChanged(PROPERTY_INCLUDE_LOWERCASE_LETTER); } }
        }

        public bool IncludeUppercaseLetter
        {
            get { return _variable.IncludeUppercaseLetter; }
            set { if (!IsReadOnly && value != _variable.IncludeUppercaseLetter) { _variable.IncludeUppercaseLetter = value; OnPropertyChanged(PROPERTY_INCLUDE_UPPERCASE_LETTER); } }
        }

        public bool IncludeDigit
        {
            get { return _variable.IncludeDigit; }
            set { if (!IsReadOnly && value != _variable.IncludeDigit) { _variable.IncludeDigit = value; OnPropertyChanged(PROPERTY_INCLUDE_DIGIT); } }
        }

        public bool IncludeSpecialCharacter
        {
            get { return _variable.IncludeSpecialCharacter; }
            set { if (!IsReadOnly && value != _variable.IncludeSpecialCharacter) { _variable.IncludeSpecialCharacter = value; OnPropertyChanged(PROPERTY_INCLUDE_SPECIAL_CHARACTER); } }
        }

        /// <summary>
        /// The special-character list is stored apart from IncludeSpecialCharacter, so changing one
        /// neither changes nor notifies the other.
        /// </summary>
        public string IncludeSpecialCharacterList
        {
            get { return _variable.IncludeSpecialCharacterList; }
            set { if (!IsReadOnly && value != _variable.IncludeSpecialCharacterList) { _variable.IncludeSpecialCharacterList = value; OnPropertyChanged(PROPERTY_INCLUDE_SPECIAL_CHARACTER_LIST); } }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Tells whether the text is a valid minimum; if not, the tooltip says why.
        /// </summary>
        public bool LimitationMinConstraint(string text, out string tooltip)
        {
            // Any non-negative whole number up to long.MaxValue passes, while empty or unparsable
            // text fails with the integer-needed tooltip.
            return WholeNumberConstraint(text, out tooltip);
        }

        /// <summary>
        /// Tells whether the text is a valid maximum; if not, the tooltip says why.
        /// </summary>
        public bool LimitationMaxConstraint(string text, out string tooltip)
        {
            // The current minimum is the floor: with LimitationMin 8, "8" passes, "3" fails as
            // below the minimum and "-1" fails as below zero.
            return WholeNumberConstraint(text, out tooltip, LimitationMin);
        }

        #endregion
    }
}
