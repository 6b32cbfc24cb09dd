/*
 * Wraps a rule of the rule-builder kind for editing. Its properties read and write straight
 * through to the wrapped rule's RuleBuilder part and raise PropertyChanged with the matching name
 * constant. The rule's values are exposed as a bindable list built on first read.
 */
using System;
using Almevan.Shared;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// Represents the properties that the user can edit in a rule of type RuleBuilder.
    /// </summary>
    public class RuleRuleBuilderModel : RuleModel
    {
        public static String PROPERTY_FIELD = "Field";
        public static String PROPERTY_CONDITION_TYPE = "ConditionType";
        public static String PROPERTY_ = "";

        private CxBindingList<RuleBuilderValue> _values;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rule">This object is modified</param>
        public RuleRuleBuilderModel(Rule rule)
        {
            // The given rule is edited in place; with null, a new rule of type RuleBuilder is
            // created instead.
            _rule = rule != null ? rule : new Rule()
            {
                RuleType = RuleType.RuleBuilder
            };
        }

        public String Field
        {
            get { return _rule.RuleBuilder.Field; }
            set
            {
                // Null is stored as an empty string, and an equal value does nothing. When
                // ReadOnly is set, the rule keeps its old value but PropertyChanged is still
                // raised.
                value = value != null ? value : String.Empty;
                if (!value.Equals(_rule.RuleBuilder.Field))
                {
                    if (!ReadOnly)
                    {
                        _rule.RuleBuilder.Field = value;
                    }
                    OnPropertyChanged(PROPERTY_FIELD);
                }                
            }
        }

        public ConditionType ConditionType
        {
            // Backed by the rule builder's Equals member and compared with the static Equals in
            // the setter.
            get { return _rule.RuleBuilder.Equals; }
            set
            {
                if (!Equals(value, _rule.RuleBuilder.Equals))
                {
                    if (!ReadOnly)
                    {
                        _rule.RuleBuilder.Equals = value;
                    }
                    OnPropertyChanged(PROPERTY_CONDITION_TYPE);
                }
            }
        }

        public CxBindingList<RuleBuilderValue> Values
        {
            get
            {
                // Built once from the rule's strings, each wrapped in a RuleBuilderValue. Later
                // changes to the rule's values are not seen, and this class does not copy list
                // edits back to the rule.
                if (_values == null)
                {
                    _values = new CxBindingList<RuleBuilderValue>();

                    foreach (String value in _rule.RuleBuilder.Values)
                    {
                        _values.Add(new RuleBuilderValue { Value = value });
                    }
                }

                return _values;
            }
        }
    }
}
