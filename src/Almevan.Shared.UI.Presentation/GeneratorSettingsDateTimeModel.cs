/*
 * Edits a date/time variable for the generator settings screen. Each property reads or writes a
 * field of the variable held by the base class, ignores writes while read-only or unchanged, and
 * raises a change notice by name. Paired flags such as IsRandom/IsSequence and
 * IsSequenceNew/IsSequenceContinue act like radio buttons over one stored field, and the four
 * reference flags share one field through SetReferenceBase. The specific reference date is stored
 * as text in the output format, so ReferenceSpecificDate and DateFormat both parse and print it
 * with DateFormatOrDefault.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of a date/time variable: the date the values start from (now, the actual value, a specific date
    /// or another generator), the range or the increment of the values and their format.
    /// </summary>
    public class GeneratorSettingsDateTimeModel : SequenceGeneratorSettingsModel<DateTimeVariable>
    {
        #region Constants

        public const string PROPERTY_IS_RANDOM = "IsRandom";
        public const string PROPERTY_IS_SEQUENCE = "IsSequence";
        public const string PROPERTY_IS_SEQUENCE_NEW = "IsSequenceNew";
        public const string PROPERTY_IS_SEQUENCE_CONTINUE = "IsSequenceContinue";
        public const string PROPERTY_ALLOW_NULL = "AllowNull";
        public const string PROPERTY_LIMITATION_MIN = "LimitationMin";
        public const string PROPERTY_LIMITATION_MAX = "LimitationMax";
        public const string PROPERTY_DATE_MODIFIER = "DateModifier";
        public const string PROPERTY_INCREMENT_SEQUENCE_VALUE = "IncrementSequenceValue";
        public const string PROPERTY_INCREMENT_SEQUENCE_DATE_MODIFIER = "IncrementSequenceDateModifier";
        public const string PROPERTY_IS_REFERENCE_NOW = "IsReferenceNow";
        public const string PROPERTY_IS_REFERENCE_ACTUAL_VALUE = "IsReferenceActualValue";
        public const string PROPERTY_IS_REFERENCE_ACTUAL_VALUE_ENABLED = "IsReferenceActualValueEnabled";
        public const string PROPERTY_IS_REFERENCE_SPECIFIC_DATE = "IsReferenceSpecificDate";
        public const string PROPERTY_IS_REFERENCE_VARIABLE = "IsReferenceVariable";
        public const string PROPERTY_IS_REFERENCE_VARIABLE_ENABLED = "IsReferenceVariableEnabled";
        public const string PROPERTY_REFERENCE_SPECIFIC_DATE = "ReferenceSpecificDate";
        public const string PROPERTY_REFERENCE_VARIABLE = "ReferenceVariable";
        public const string PROPERTY_DATE_FORMAT = "DateFormat";

        /// <summary>
        /// Used whenever the variable has no output format: it prints a four-digit year, then
        /// two-digit month, day, 24-hour hour, minute and second with no separators, 14 characters
        /// in all.
        /// </summary>
        private const string DEFAULT_DATE_FORMAT = "yyyyMMddHHmmss";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsDateTimeModel"/> class.
        /// </summary>
        /// <param name="variable">The variable edited.</param>
        /// <param name="generators">The other generators, which may give the reference date.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the variable cannot be changed.</param>
        /// <param name="canUseActualValue">if set to <c>true</c> the actual value may be the reference date.</param>
        /// <param name="sequenceContinueEnabled">if set to <c>true</c> the sequence may continue from the previous value.</param>
        public GeneratorSettingsDateTimeModel(DateTimeVariable variable, List<GeneratorModel> generators, bool isReadOnly, bool canUseActualValue, bool sequenceContinueEnabled)
            : base(variable, isReadOnly, sequenceContinueEnabled)
        {
            // Fixed at construction: the property has only a private setter, so the actual-value
            // option cannot be switched on later.
            IsReferenceActualValueEnabled = canUseActualValue;
            // Only the names are kept, copied by ToList at this moment, so later renames of the
            // generators are not seen; a null list gives an empty list, which makes
            // IsReferenceVariableEnabled false.
            VariableNames = (generators ?? new List<GeneratorModel>()).Select(entry => entry.Name).ToList();
        }

        #endregion

        #region Properties

        public List<string> VariableNames { get; private set; }

        public bool IsReferenceActualValueEnabled { get; private set; }

        public bool IsReferenceVariableEnabled
        {
            // True as soon as at least one generator name is known, so the variable reference
            // option can be offered.
            get { return VariableNames.Count > 0; }
        }

        public bool IsRandom
        {
            get { return !_variable.IsSequence; }
            set
            {
                // A false value is ignored: a radio pair is cleared by setting its partner to
                // true, and both notices are raised because both properties read the same
                // IsSequence field.
                if (!IsReadOnly && value && value != IsRandom)
                {
                    _variable.IsSequence = false;
                    OnPropertyChanged(PROPERTY_IS_RANDOM);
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

        public bool IsSequenceNew
        {
            get { return _variable.IsSequenceRecycling; }
            set
            {
                // Choosing a new sequence also clears the stored sequence value, so the previous
                // value shown is reset; switching back to continue does not bring it back.
                if (!IsReadOnly && value && value != IsSequenceNew)
                {
                    _variable.IsSequenceRecycling = true;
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
                // As with IsRandom, only true acts; it leaves SequenceValue as it is, so only
                // PROPERTY_PREVIOUS_VALUE is not raised here.
                if (!IsReadOnly && value && value != IsSequenceContinue)
                {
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

        public long LimitationMin
        {
            get { return (long)_variable.LimitationMin; }
            set
            {
                // The comparison uses the getter's long value, so a stored limit that differs only
                // in what the cast drops counts as unchanged.
                if (!IsReadOnly && value != LimitationMin)
                {
                    _variable.LimitationMin = value;
                    OnPropertyChanged(PROPERTY_LIMITATION_MIN);
                }
            }
        }

        public long LimitationMax
        {
            get { return (long)_variable.LimitationMax; }
            set
            {
                if (!IsReadOnly && value != LimitationMax)
                {
                    _variable.LimitationMax = value;
                    OnPropertyChanged(PROPERTY_LIMITATION_MAX);
                }
            }
        }

        public DateGeneratorInterval DateModifier
        {
            get { return _variable.DateModifier; }
            set
            {
                if (!IsReadOnly && value != _variable.DateModifier)
                {
                    _variable.DateModifier = value;
                    OnPropertyChanged(PROPERTY_DATE_MODIFIER);
                }
            }
        }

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

        public DateGeneratorInterval IncrementSequenceDateModifier
        {
            get { return _variable.IncrementSequenceDateModifier; }
            set
            {
                if (!IsReadOnly && value != _variable.IncrementSequenceDateModifier)
                {
                    _variable.IncrementSequenceDateModifier = value;
                    OnPropertyChanged(PROPERTY_INCREMENT_SEQUENCE_DATE_MODIFIER);
                }
            }
        }

        public bool IsReferenceNow
        {
            get { return _variable.DateReferenceBase == DateGeneratorReferenceBase.Now; }
            set { SetReferenceBase(value, DateGeneratorReferenceBase.Now); }
        }

        public bool IsReferenceActualValue
        {
            get { return _variable.DateReferenceBase == DateGeneratorReferenceBase.ActualValue; }
            set { SetReferenceBase(value, DateGeneratorReferenceBase.ActualValue); }
        }

        public bool IsReferenceSpecificDate
        {
            get { return _variable.DateReferenceBase == DateGeneratorReferenceBase.SpecificDate; }
            set { SetReferenceBase(value, DateGeneratorReferenceBase.SpecificDate); }
        }

        public bool IsReferenceVariable
        {
            get { return _variable.DateReferenceBase == DateGeneratorReferenceBase.Variable; }
            set { SetReferenceBase(value, DateGeneratorReferenceBase.Variable); }
        }

        /// <summary>
        /// Gets or sets the specific reference date; it is kept in the output format, as the variable reads it.
        /// </summary>
        public DateTime ReferenceSpecificDate
        {
            get
            {
                DateTime result;
                // The exact parse with the current output format and the invariant culture must
                // match how the setter wrote the text; a null, empty or otherwise formatted
                // Reference falls back to today's date, so this getter never fails.
                return DateTime.TryParseExact(_variable.Reference, DateFormatOrDefault, CultureInfo.InvariantCulture, DateTimeStyles.None, out result)
                    ? result : DateTime.Today;
            }
            set
            {
                // Because the comparison is against the getter, setting today's date while
                // Reference cannot be parsed equals the fallback and stores nothing.
                if (!IsReadOnly && value != ReferenceSpecificDate)
                {
                    // Written in the same format and culture the getter parses with, so the value
                    // reads back unchanged to the precision of that format (the default keeps
                    // seconds).
                    _variable.Reference = value.ToString(DateFormatOrDefault, CultureInfo.InvariantCulture);
                    OnPropertyChanged(PROPERTY_REFERENCE_SPECIFIC_DATE);
                }
            }
        }

        public string ReferenceVariable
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

        /// <summary>
        /// Gets or sets the format of the values generated: without one, the format of their reference date when it is the
        /// actual value or another generator's (empty: "keep actual field format"), the default format otherwise.
        /// </summary>
        public string DateFormat
        {
            // Without an output format, a reference taken from the actual value or another
            // generator shows an empty format, meaning keep the field's format; with a Now or
            // specific-date reference the default format is shown instead.
            get { return string.IsNullOrEmpty(_variable.DateOutputFormat) && (IsReferenceActualValue || IsReferenceVariable) ? string.Empty : DateFormatOrDefault; }
            set
            {
                // Compared with the displayed format, so writing an empty text while the getter
                // already shows empty does nothing.
                if (!IsReadOnly && value != DateFormat)
                {
                    DateTime referenceDate;
                    // The reference is parsed with the old format before the format changes, then
                    // printed again with the new one; otherwise the getter would fail to parse it
                    // and show today. For example, a reference stored in the default format is
                    // rewritten as day.month.year when the format becomes "dd.MM.yyyy"; a
                    // reference that does not parse is left as it is.
                    bool hasReference = DateTime.TryParseExact(_variable.Reference, DateFormatOrDefault, CultureInfo.InvariantCulture, DateTimeStyles.None, out referenceDate);
                    _variable.DateOutputFormat = value;
                    if (hasReference)
                    {
                        _variable.Reference = referenceDate.ToString(DateFormatOrDefault, CultureInfo.InvariantCulture);
                    }
                    OnPropertyChanged(PROPERTY_DATE_FORMAT);
                }
            }
        }

        private string DateFormatOrDefault
        {
            // Null and empty both count as no format.
            get { return !string.IsNullOrEmpty(_variable.DateOutputFormat) ? _variable.DateOutputFormat : DEFAULT_DATE_FORMAT; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Tells whether the text is a valid minimum; if not, the tooltip says why.
        /// </summary>
        public bool LimitationMinConstraint(string text, out string tooltip)
        {
            long testValue;
            tooltip = null;

            // Empty, null, fractional or out-of-range text fails long.TryParse, which uses the
            // current culture; the tooltip quotes the text and the whole long range.
            if (!long.TryParse(text, out testValue))
            {
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_IntegerValueNeeded", text, long.MinValue, long.MaxValue);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tells whether the text is a valid maximum; if not, the tooltip says why.
        /// </summary>
        public bool LimitationMaxConstraint(string text, out string tooltip)
        {
            long testValue;
            tooltip = null;

            if (!long.TryParse(text, out testValue))
            {
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_IntegerValueNeeded", text, long.MinValue, long.MaxValue);
                return false;
            }

            // The maximum is checked against the current minimum only; LimitationMinConstraint
            // makes no check against the maximum, so a minimum above the maximum passes there.
            if (testValue < LimitationMin)
            {
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_MaxLessThanMin", testValue, LimitationMin);
                return false;
            }

            return true;
        }

        private void SetReferenceBase(bool value, DateGeneratorReferenceBase referenceBase)
        {
            // Only a true value for a base not yet chosen acts, so clearing a radio button by
            // setting it false changes nothing.
            if (!IsReadOnly && value && _variable.DateReferenceBase != referenceBase)
            {
                _variable.DateReferenceBase = referenceBase;

                // Leaving the Variable base drops the referenced generator name; Reference, which
                // holds the specific date text, is kept across base changes.
                if (referenceBase != DateGeneratorReferenceBase.Variable)
                {
                    _variable.ReferenceVariable = null;
                }

                // All four flags read the one DateReferenceBase field, so each must be notified
                // for the view to clear the old choice and mark the new one.
                OnPropertyChanged(PROPERTY_IS_REFERENCE_NOW);
                OnPropertyChanged(PROPERTY_IS_REFERENCE_ACTUAL_VALUE);
                OnPropertyChanged(PROPERTY_IS_REFERENCE_SPECIFIC_DATE);
                OnPropertyChanged(PROPERTY_IS_REFERENCE_VARIABLE);
            }
        }

        #endregion
    }
}
