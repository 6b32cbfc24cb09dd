using Almevan.Shared.Util;
using System;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    public class GeneratorSettingsExcelFileModel : BaseGeneratorSettingsExcelModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsExcelFileModel"/> class.
        /// </summary>
        public GeneratorSettingsExcelFileModel(ExcelFileVariable variable, List<GeneratorModel> generators, bool isReadOnly, bool sequenceContinueEnabled)
            : base(variable, generators, isReadOnly)
        {
            this.SequenceContinueEnabled = sequenceContinueEnabled;
        }

        /// <summary>
        /// Property is used to determine if it will be visible from the view which acts as a consumer.
        /// </summary>
        public bool SequenceContinueEnabled { get; set; }

        #endregion

        #region Properties

        public const string PROPERTY_SEQUENCE_VALUE = "SequenceValue";
        public const string PROPERTY_IS_RANDOM = "IsRandom";
        public const string PROPERTY_IS_SEQUENCE = "IsSequence";
        public const string PROPERTY_COLUMN_ID = "ColumnId";
        public const string PROPERTY_USE_LIMITATION = "UseLimitation";
        public const string PROPERTY_LIMITATION_MIN = "LimitationMin";
        public const string PROPERTY_LIMITATION_MAX = "LimitationMax";
        public const string PROPERTY_ALLOW_NULL = "AllowNull";
        public const string PROPERTY_IS_SEQUENCE_NEW = "IsSequenceNew";
        public const string PROPERTY_IS_SEQUENCE_CONTINUE = "IsSequenceContinue";
        public const string PROPERTY_IS_RANDOM_VISIBLE = "IsRandomVisible";
        public static string PROPERTY_SEQUENCE_CONTINUE_ENABLED = nameof(SequenceContinueEnabled);
        public object SequenceValue
        {
            get { return _variable.SequenceValue; }
            set
            {
                if (value != this.SequenceValue)
                {
                    _variable.SequenceValue = value;
                    this.OnPropertyChanged(PROPERTY_SEQUENCE_VALUE);
                }
            }
        }

        public bool IsRandom
        {
            get { return !_variable.IsSequence; }
            set
            {
                // Force uncheck IsSequence
                if (!this.IsReadOnly
                    && value == true
                    && value != this.IsRandom)
                {
                    _variable.IsSequence = false;
                    this.OnPropertyChanged(PROPERTY_IS_RANDOM);
                    this.OnPropertyChanged(PROPERTY_IS_SEQUENCE);
                }
            }
        }

        public bool IsSequence
        {
            get { return _variable.IsSequence; }
            set
            {
                // Force uncheck IsRandom
                if (!this.IsReadOnly
                    && value == true
                    && value != this.IsSequence)
                {
                    _variable.IsSequence = true;
                    this.IsSequenceNew = true;

                    this.OnPropertyChanged(PROPERTY_IS_SEQUENCE);
                    this.OnPropertyChanged(PROPERTY_IS_RANDOM);
                }
            }
        }


        public int ColumnId
        {
            get { return _variable.ColumnId; }
            set
            {
                if (!this.IsReadOnly
                    && value != this.ColumnId)
                {
                    _variable.ColumnId = value;
                    this.OnPropertyChanged(PROPERTY_COLUMN_ID);
                }
            }
        }

        public bool UseLimitation
        {
            get { return (_variable.LimitationMin > 0 || _variable.LimitationMax > 0) ? true : false; }
            set
            {
                if (!this.IsReadOnly
                    && value != this.UseLimitation)
                {
                    this.LimitationMin = _variable.GetDefaultLimitationMin(value);
                    this.LimitationMax = _variable.GetDefaultLimitationMax(value);
                    this.OnPropertyChanged(PROPERTY_USE_LIMITATION);
                }
            }
        }

        public long LimitationMin
        {
            get { return (long)_variable.LimitationMin; }
            set
            {
                value = (value > 0 ? value : 0);

                if (!this.IsReadOnly
                    && value != this.LimitationMin)
                {
                    _variable.LimitationMin = value;
                    this.OnPropertyChanged(PROPERTY_LIMITATION_MIN);
                }
            }
        }

        public long LimitationMax
        {
            get { return (long)_variable.LimitationMax; }
            set
            {
                if (!this.IsReadOnly
                    && value != this.LimitationMax)
                {
                    _variable.LimitationMax = value;
                    this.OnPropertyChanged(PROPERTY_LIMITATION_MAX);
                }
            }
        }

        public bool AllowNull
        {
            get { return _variable.AllowNull; }
            set
            {
                if (!this.IsReadOnly
                    && value != this.AllowNull)
                {
                    _variable.AllowNull = value;
                    this.OnPropertyChanged(PROPERTY_ALLOW_NULL);
                }
            }
        }

        public bool IsSequenceNew
        {
            get { return _variable.IsSequenceRecycling; }
            set
            {
                // Force uncheck IsSequenceContinue
                if (!this.IsReadOnly
                    && value.Equals(true)
                    && value != this.IsSequenceNew)
                {
                    _variable.IsSequenceRecycling = true;
                    _variable.SequenceValue = null;
                    this.OnPropertyChanged(PROPERTY_IS_SEQUENCE_NEW);
                }
            }
        }

        public bool IsSequenceContinue
        {
            get { return !_variable.IsSequenceRecycling; }
            set
            {
                // Force uncheck IsSequenceNew
                if (!this.IsReadOnly
                    && value.Equals(true)
                    && value != this.IsSequenceContinue)
                {
                    _variable.IsSequenceRecycling = false;
                    this.OnPropertyChanged(PROPERTY_IS_SEQUENCE_CONTINUE);
                }
            }
        }

        public bool IsRandomVisible
        {
            get { return this.IsRandom; }
        }

        #endregion

        #region IGeneratorSettingsConstraintsModel

        /// <summary>
        /// Method will determine whether the value in the text parameter is a valid for a Min value in the form
        /// This method is used to bind text into UI controls.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="tooltip">The tooltip. If the value is null, then there was no issue with the val and the tooltip can be removed.
        /// If a value exists, that means that the form is invalid and the tooltip must be displayed so the user knows what to fix in order to validate the form.</param>
        /// <returns></returns>
        public bool LimitationMinConstraint(string text, out string tooltip)
        {
            Int64 testValue = 0;
            tooltip = null;

            // Value must be an integer
            if (!Int64.TryParse(text, out testValue))
            {
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_IntegerValueNeeded", text, 0, Int64.MaxValue);
                return false;
            }

            // Value must be >= 0
            if (testValue < 0)
            {
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_MinLessThanZero", testValue);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Method will determine whether the value in the text parameter is valid for a "Max" value in the form.  
        /// This method is used to bind text into UI controls.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="tooltip">The tooltip. If the value is null, then there was no issue with the val and the tooltip can be removed.
        /// If a value exists, that means that the form is invalid and the tooltip must be displayed so the user knows what to fix in order to validate the form.</param>
        /// <returns></returns>
        public bool LimitationMaxConstraint(string text, out string tooltip)
        {
            Int64 testValue = 0;
            tooltip = null;

            // Value must be an integer
            if (!Int64.TryParse(text, out testValue))
            {
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_IntegerValueNeeded", text, 0, Int64.MaxValue);
                return false;
            }

            // Value must be >= 0
            if (testValue < 0)
            {
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_MaxLessThanZero", testValue);
                return false;
            }

            if (testValue < this.LimitationMin)
            {
                tooltip = ResourceUtil.GetResource(global::Almevan.Shared.UI.Presentation.Resources.Resource.ResourceManager, "lblGeneratorSettingsConstraint_MaxLessThanMin", testValue, this.LimitationMin);
                return false;
            }

            return true;
        }

        #endregion
    }
}
