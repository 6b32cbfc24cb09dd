/*
 * Exposes a SubstringVariable to a settings editor, where each setter writes through to the
 * variable only when the model is not read-only and the value differs, then raises change
 * notifications. The "from first/specific character" and "to last/specific character" option pairs
 * have no storage of their own. They are computed by comparing LimitationMin and LimitationMax
 * with the variable's defaults, so choosing an option rewrites a limit. The limit setters then
 * notify both options of the pair, keeping the choices in step with typed numbers.
 */
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of a substring variable: the generator whose value is cut, and the characters from and to which it is cut.
    /// </summary>
    public class GeneratorSettingsSubstringModel : GeneratorSettingsModel<SubstringVariable>
    {
        #region Constants

        /// <summary>
        /// The notified name is "GeneratorName", the property below, not the variable's
        /// ReferenceVariable field, so bindings on GeneratorName refresh.
        /// </summary>
        public const string PROPERTY_REFERENCE_VARIABLE = "GeneratorName";
        public const string PROPERTY_IS_FROM_FIRST_CHARACTER = "IsFromFirstCharacter";
        public const string PROPERTY_IS_FROM_SPECIFIC_CHARACTER = "IsFromSpecificCharacter";
        public const string PROPERTY_IS_TO_LAST_CHARACTER = "IsToLastCharacter";
        public const string PROPERTY_IS_TO_SPECIFIC_CHARACTER = "IsToSpecificCharacter";
        public const string PROPERTY_LIMITATION_MIN = "LimitationMin";
        public const string PROPERTY_LIMITATION_MAX = "LimitationMax";
        public const string PROPERTY_IS_RANDOM = "IsRandom";
        public const string PROPERTY_ALLOW_NULL = "AllowNull";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsSubstringModel"/> class.
        /// </summary>
        /// <param name="variable">The variable edited.</param>
        /// <param name="generators">The other generators, whose value may be cut.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the variable cannot be changed.</param>
        public GeneratorSettingsSubstringModel(SubstringVariable variable, List<GeneratorModel> generators, bool isReadOnly)
            : base(variable, isReadOnly)
        {
            // A null list yields no names; the names are copied once here as strings, so
            // generators renamed afterwards are not reflected in this list.
            GeneratorNames = (generators ?? new List<GeneratorModel>()).Select(entry => entry.Name).ToList();
        }

        #endregion

        #region Properties

        public List<string> GeneratorNames { get; private set; }

        public string GeneratorName
        {
            get { return _variable.ReferenceVariable; }
            set
            {
                if (!IsReadOnly && value != _variable.ReferenceVariable)
                {
                    _variable.ReferenceVariable = value;
                    OnPropertyChanged(PROPERTY_REFERENCE_VARIABLE);
                }
            }
        }

        public bool IsFromSpecificCharacter
        {
            // The start counts as specific only when it exceeds the default minimum; with a
            // default of 0, a minimum of 3 gives true and 0 gives false.
            get { return _variable.LimitationMin > _variable.DefaultLimitationMin; }
            set
            {
                if (!IsReadOnly && value != IsFromSpecificCharacter)
                {
                    // Choosing a specific start moves the minimum one past the default (default 0
                    // gives 1); clearing it restores the default. The notifications come from the
                    // LimitationMin setter.
                    LimitationMin = value ? _variable.DefaultLimitationMin + 1 : _variable.DefaultLimitationMin;
                }
            }
        }

        public bool IsFromFirstCharacter
        {
            get { return !IsFromSpecificCharacter; }
            // Delegating to the inverse property means the read-only check and notifications
            // happen there.
            set { IsFromSpecificCharacter = !value; }
        }

        public bool IsToSpecificCharacter
        {
            // The end counts as specific only while the maximum is below the default maximum.
            get { return _variable.LimitationMax < _variable.DefaultLimitationMax; }
            set
            {
                if (!IsReadOnly && value != IsToSpecificCharacter)
                {
                    // A specific end is placed just past the current start, so with a minimum of 3
                    // the maximum becomes 4; clearing it restores the default maximum.
                    LimitationMax = value ? LimitationMin + 1 : _variable.DefaultLimitationMax;
                }
            }
        }

        public bool IsToLastCharacter
        {
            get { return !IsToSpecificCharacter; }
            set { IsToSpecificCharacter = !value; }
        }

        public long LimitationMin
        {
            get { return (long)_variable.LimitationMin; }
            set
            {
                // Negative input is clamped to 0 before the comparison, so typing -5 while the
                // minimum is already 0 changes nothing and raises no notification.
                value = value > 0 ? value : 0;

                if (!IsReadOnly && value != LimitationMin)
                {
                    _variable.LimitationMin = value;
                    OnPropertyChanged(PROPERTY_LIMITATION_MIN);
                    // Both option names are raised because their values are derived from the
                    // minimum just stored.
                    OnPropertyChanged(PROPERTY_IS_FROM_SPECIFIC_CHARACTER);
                    OnPropertyChanged(PROPERTY_IS_FROM_FIRST_CHARACTER);
                }
            }
        }

        public long LimitationMax
        {
            get { return (long)_variable.LimitationMax; }
            set
            {
                // Unlike the minimum, the maximum is stored as given, without clamping.
                if (!IsReadOnly && value != LimitationMax)
                {
                    _variable.LimitationMax = value;
                    OnPropertyChanged(PROPERTY_LIMITATION_MAX);
                    OnPropertyChanged(PROPERTY_IS_TO_SPECIFIC_CHARACTER);
                    OnPropertyChanged(PROPERTY_IS_TO_LAST_CHARACTER);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the value may be drawn at random (may be null): always, the substring has no sequence.
        /// </summary>
        public bool IsRandom
        {
            get { return true; }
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

        #endregion
    }
}
