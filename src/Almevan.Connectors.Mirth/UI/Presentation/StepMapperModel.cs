/*
 * Exposes a mapper step's variable, mapping, default value and scope for editing. Each setter
 * writes through to the step's Mapper part unless ReadOnly is set, then raises PropertyChanged
 * with its name constant. The regular-expression pairs stored as string lists on the step are
 * turned, on first read, into a bindable list of RegularExpressionEntry objects.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// Represents the properties that the user can edit in a step of type Mapper.
    /// </summary>
    public class StepMapperModel : StepModel
    {
        public static String PROPERTY_VARIABLE = "Variable";
        public static String PROPERTY_MAPPING = "Mapping";
        public static String PROPERTY_DEFAULT_VALUE = "DefaultValue";
        public static String PROPERTY_STEP_SCOPE_TYPE = "StepScopeType";

        private CxBindingList<RegularExpressionEntry> _regularExpressions;

        public StepMapperModel(Step step)
        {
            // A null step is replaced by a new step of type Mapper.
            _step = step != null ? step : new Step()
            {
                StepType = StepType.Mapper
            };
        }

        public String Variable
        {
            get { return _step.Mapper.Variable; }
            set
            {
                // Null is turned into an empty string before the comparison, so assigning null
                // over an empty value raises nothing. Under ReadOnly the step is untouched, but
                // the event still fires.
                value = value != null ? value : String.Empty;
                if (!value.Equals(_step.Mapper.Variable))
                {
                    if (!ReadOnly)
                    {
                        _step.Mapper.Variable = value;
                    }
                    OnPropertyChanged(PROPERTY_VARIABLE);
                }
            }
        }

        public String Mapping
        {
            get { return _step.Mapper.Mapping; }
            set
            {
                value = value != null ? value : String.Empty;
                if (!value.Equals(_step.Mapper.Mapping))
                {
                    if (!ReadOnly)
                    {
                        _step.Mapper.Mapping = value;
                    }
                    OnPropertyChanged(PROPERTY_MAPPING);
                }
            }
        }

        public String DefaultValue
        {
            get { return _step.Mapper.DefaultValue; }
            set
            {
                value = value != null ? value : String.Empty;
                if (!value.Equals(_step.Mapper.DefaultValue))
                {
                    if (!ReadOnly)
                    {
                        _step.Mapper.DefaultValue = value;
                    }
                    OnPropertyChanged(PROPERTY_DEFAULT_VALUE);
                }
            }
        }

        public StepScopeType StepScopeType
        {
            // Backed by the mapper's IsGlobal member; the setter compares with the static Equals.
            get { return _step.Mapper.IsGlobal; }
            set
            {
                if (!Equals(value, _step.Mapper.IsGlobal))
                {
                    if (!ReadOnly)
                    {
                        _step.Mapper.IsGlobal = value;
                    }
                    OnPropertyChanged(PROPERTY_STEP_SCOPE_TYPE);
                }
            }
        }

        public CxBindingList<RegularExpressionEntry> RegularExpressions
        {
            get
            {
                // Built once and cached. Later changes to the step's list are not picked up, and
                // nothing in this class writes entries back to the step.
                if (_regularExpressions == null)
                {
                    _regularExpressions = new CxBindingList<RegularExpressionEntry>();

                    foreach (List<String> values in _step.Mapper.RegularExpressions)
                    {
                        RegularExpressionEntry entry = new RegularExpressionEntry();
                        // Each inner list holds the pattern at index 0 and the replacement at
                        // index 1; missing items become empty and extra ones are ignored. For
                        // example, ["a+", "b"] gives RegEx a+ and ReplaceWith b. ["x"] gives RegEx
                        // x with an empty replacement, and an empty list gives two empty strings.
                        entry.RegEx = values.Count > 0 ? values[0] : String.Empty;
                        entry.ReplaceWith = values.Count > 1 ? values[1] : String.Empty;
                        _regularExpressions.Add(entry);
                    }
                }

                return _regularExpressions;
            }
        }
    }
}
