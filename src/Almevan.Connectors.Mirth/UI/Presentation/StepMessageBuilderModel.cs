/*
 * Wraps a Step so an editor can read and change its Message Builder settings while raising
 * property-change notifications. The constructor guarantees a step to work on. Each string setter
 * turns null into empty, does nothing when the value is unchanged, writes only when not ReadOnly,
 * and then notifies. The regular-expression list is built once, on first read, from the step's
 * list of string lists.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// Represents the properties that the user can edit in a step of type Message Builder.
    /// </summary>
    public class StepMessageBuilderModel : StepModel
    {
        /// <summary>
        /// These names are what the setters pass to OnPropertyChanged, so listeners can match on
        /// them.
        /// </summary>
        public static String PROPERTY_MESSAGE_SEGMENT = "MessageSegment";
        public static String PROPERTY_MAPPING = "Mapping";
        public static String PROPERTY_DEFAULT_VALUE = "DefaultValue";

        private CxBindingList<RegularExpressionEntry> _regularExpressions;

        public StepMessageBuilderModel(Step step)
        {
            // A null step is replaced by a new step of type MessageBuilder.
            _step = step != null ? step : new Step()
            {
                StepType = StepType.MessageBuilder
            };
        }

        public String MessageSegment
        {
            get { return _step.MessageBuilder.Variable; }
            set
            {
                // Null becomes empty, so clearing stores "" rather than null and Equals is never
                // called on null.
                value = value != null ? value : String.Empty;
                if (!value.Equals(_step.MessageBuilder.Variable))
                {
                    // When ReadOnly, the step keeps its old value, but the notification below
                    // still fires.
                    if (!ReadOnly)
                    {
                        _step.MessageBuilder.Variable = value;
                    }
                    OnPropertyChanged(PROPERTY_MESSAGE_SEGMENT);
                }
            }
        }

        public String Mapping
        {
            get { return _step.MessageBuilder.Mapping; }
            set
            {
                value = value != null ? value : String.Empty;
                if (!value.Equals(_step.MessageBuilder.Mapping))
                {
                    if (!ReadOnly)
                    {
                        _step.MessageBuilder.Mapping = value;
                    }
                    OnPropertyChanged(PROPERTY_MAPPING);
                }
            }
        }

        public String DefaultValue
        {
            get { return _step.MessageBuilder.DefaultValue; }
            set
            {
                value = value != null ? value : String.Empty;
                if (!value.Equals(_step.MessageBuilder.DefaultValue))
                {
                    if (!ReadOnly)
                    {
                        _step.MessageBuilder.DefaultValue = value;
                    }
                    OnPropertyChanged(PROPERTY_DEFAULT_VALUE);
                }
            }
        }

        public CxBindingList<RegularExpressionEntry> RegularExpressions
        {
            get
            {
                // The list is cached, so later changes to the step's RegularExpressions are not
                // seen after the first read.
                if (_regularExpressions == null)
                {
                    _regularExpressions = new CxBindingList<RegularExpressionEntry>();

                    foreach (List<String> values in _step.MessageBuilder.RegularExpressions)
                    {
                        RegularExpressionEntry entry = new RegularExpressionEntry();
                        // Index 0 is the pattern and index 1 the replacement, and any missing part
                        // becomes empty. For example, ["a"] gives RegEx "a" and ReplaceWith "".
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
