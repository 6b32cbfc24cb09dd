/*
 * Exposes one SQL query variable to a settings view as bindable properties for its connection
 * name, query text, value order, null handling and value limits. Every setter writes to the
 * wrapped _variable only when the model is not read-only and the value actually changes, then
 * raises OnPropertyChanged with the matching constant so bound controls refresh. The
 * random/sequence and new/continue pairs are two views of one flag each, behaving like radio
 * buttons. UseLimitation is not stored anywhere: it is derived from the two limits and switching
 * it rewrites both of them through their own setters.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of an SQL query variable: the database connection, the query, the order of the values and their limitation.
    /// </summary>
    public class GeneratorSettingsSQLQueryModel : SequenceGeneratorSettingsModel<SQLQueryVariable>
    {
        #region Constants

        /// <summary>
        /// Each constant equals the name of the property it announces, so renaming a property
        /// without its constant leaves bound controls without change notifications.
        /// </summary>
        public const string PROPERTY_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
        public const string PROPERTY_SQL_QUERY = "SQLQuery";
        public const string PROPERTY_IS_RANDOM = "IsRandom";
        public const string PROPERTY_IS_SEQUENCE = "IsSequence";
        public const string PROPERTY_IS_SEQUENCE_NEW = "IsSequenceNew";
        public const string PROPERTY_IS_SEQUENCE_CONTINUE = "IsSequenceContinue";
        public const string PROPERTY_ALLOW_NULL = "AllowNull";
        public const string PROPERTY_USE_LIMITATION = "UseLimitation";
        public const string PROPERTY_LIMITATION_MIN = "LimitationMin";
        public const string PROPERTY_LIMITATION_MAX = "LimitationMax";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsSQLQueryModel"/> class.
        /// </summary>
        public GeneratorSettingsSQLQueryModel(SQLQueryVariable variable, bool isReadOnly, bool sequenceContinueEnabled)
            : base(variable, isReadOnly, sequenceContinueEnabled)
        {
        }

        #endregion

        #region Properties

        public string DatabaseConnectionName
        {
            get { return _variable.DatabaseConnectionName; }
            set
            {
                if (!IsReadOnly && value != _variable.DatabaseConnectionName)
                {
                    _variable.DatabaseConnectionName = value;
                    OnPropertyChanged(PROPERTY_DATABASE_CONNECTION_NAME);
                }
            }
        }

        public string SQLQuery
        {
            get { return _variable.SQLQuery; }
            set
            {
                if (!IsReadOnly && value != _variable.SQLQuery)
                {
                    _variable.SQLQuery = value;
                    OnPropertyChanged(PROPERTY_SQL_QUERY);
                }
            }
        }

        /// <summary>
        /// Random is simply the negation of IsSequence; there is no separate field for it.
        /// </summary>
        public bool IsRandom
        {
            get { return !_variable.IsSequence; }
            set
            {
                // Only a true assignment acts, as with a radio button: setting IsRandom to false
                // does nothing, and the user leaves random mode by setting IsSequence to true
                // instead.
                if (!IsReadOnly && value && value != IsRandom)
                {
                    _variable.IsSequence = false;
                    // Both names are raised because one flag changed and both views of it are now
                    // different.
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

        /// <summary>
        /// Starting a new sequence turns recycling on and clears SequenceValue, so the previous
        /// value shown by the view is also announced as changed.
        /// </summary>
        public bool IsSequenceNew
        {
            get { return _variable.IsSequenceRecycling; }
            set
            {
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

        /// <summary>
        /// Continuing turns recycling off but keeps SequenceValue, so the sequence resumes from the
        /// stored value rather than restarting.
        /// </summary>
        public bool IsSequenceContinue
        {
            get { return !_variable.IsSequenceRecycling; }
            set
            {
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

        /// <summary>
        /// Limitation counts as in use whenever either bound is above zero; for example min 0 and
        /// max 10 reads as true, while 0 and 0 reads as false.
        /// </summary>
        public bool UseLimitation
        {
            get { return _variable.LimitationMin > 0 || _variable.LimitationMax > 0; }
            set
            {
                if (!IsReadOnly && value != UseLimitation)
                {
                    // Assigning through LimitationMin and LimitationMax rather than the variable
                    // applies their clamping and raises their own notifications before
                    // UseLimitation is announced.
                    LimitationMin = _variable.GetDefaultLimitationMin(value);
                    LimitationMax = _variable.GetDefaultLimitationMax(value);
                    OnPropertyChanged(PROPERTY_USE_LIMITATION);
                }
            }
        }

        public long LimitationMin
        {
            get { return (long)_variable.LimitationMin; }
            set
            {
                // Negative minimums are clamped to zero before the change check, so setting -5
                // when the minimum is already 0 changes and raises nothing.
                value = value > 0 ? value : 0;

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

        #endregion

        #region Methods

        /// <summary>
        /// Tells whether the text is a valid minimum; if not, the tooltip says why.
        /// </summary>
        public bool LimitationMinConstraint(string text, out string tooltip)
        {
            // The check itself is left entirely to WholeNumberConstraint in the base class.
            return WholeNumberConstraint(text, out tooltip);
        }

        /// <summary>
        /// Tells whether the text is a valid maximum; if not, the tooltip says why.
        /// </summary>
        public bool LimitationMaxConstraint(string text, out string tooltip)
        {
            // Unlike the minimum check, the current LimitationMin is also handed to
            // WholeNumberConstraint, so whether a given maximum text passes can depend on the
            // minimum set at that moment.
            return WholeNumberConstraint(text, out tooltip, LimitationMin);
        }

        #endregion
    }
}
