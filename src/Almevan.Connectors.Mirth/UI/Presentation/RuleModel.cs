using System.ComponentModel;
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// Abstract Presentation model bound in UI base abstract control RuleBaseModel.
    /// </summary>
    public abstract class RuleModel : INotifyPropertyChanged
    {
        #region Data Members

        public static string PROPERTY_OPERATOR_TYPE = "OperatorType";
        public static string PROPERTY_NAME = "Name";
        public static string PROPERTY_RULE_TYPE = "RuleType";

        protected Rule _rule;

        #endregion

        /// <summary>
        /// Occurs when a property value changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets a value indicating whether the model properties are read-only.
        /// </summary>
        public bool ReadOnly { get; set; }

        #region Properties

        /// <summary>
        /// Gets or sets the operator type.
        /// </summary>
        public OperatorType OperatorType
        {
            get 
            {
                return _rule.OperatorType;
            }
            set
            {
                if (value != _rule.OperatorType)
                {
                    if (!ReadOnly)
                    {
                        _rule.OperatorType = value;
                    }
                    OnPropertyChanged(PROPERTY_OPERATOR_TYPE);
                }
            }
        }

        /// <summary>
        /// Gets or sets the rule name.
        /// </summary>
        public string Name
        {
            get 
            {
                return _rule.Name;
            }
            set
            {
                value = value != null ? value : string.Empty;
                if (value != _rule.Name)
                {
                    if (!ReadOnly)
                    {
                        _rule.Name = value;
                    }
                    OnPropertyChanged(PROPERTY_NAME);
                }
            }
        }

        /// <summary>
        /// Gets or sets the rule type.
        /// </summary>
        public RuleType RuleType
        {
            get 
            {
                return _rule.RuleType;
            }
            set
            {
                if (value != _rule.RuleType)
                {
                    if (!ReadOnly)
                    {
                        _rule.RuleType = value;
                    }
                    OnPropertyChanged(PROPERTY_RULE_TYPE);
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets the domain object that holds the model properties values.
        /// </summary>
        /// <returns>rule object.</returns>
        public Rule GetObjectFromModel()
        {
            return _rule;
        }

        /// <summary>
        /// Creates a rule model instance for a rule type.
        /// </summary>
        /// <param name="ruleType">Rule type</param>
        /// <returns>Rule Model.</returns>
        public static RuleModel CreateInstanceForRuleType(RuleType ruleType)
        {
            return CreateInstance(ruleType, null);
        }

        /// <summary>
        /// Creates a rule model instance for a Rule.
        /// </summary>
        /// <param name="rule">Rule.</param>
        /// <returns>Rule Model.</returns>
        public static RuleModel CreateInstanceForRule(Rule rule)
        {
            if (rule == null)
            {
                return CreateInstanceForRuleType(RuleType.ExternalScript);
            }
            return CreateInstance(rule.RuleType, rule);
        }

        /// <summary>
        /// Notifies about a property value change.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private static RuleModel CreateInstance(RuleType ruleType, Rule rule)
        {
            RuleModel result = null;

            switch (ruleType)
            {
                case RuleType.ExternalScript:
                    result = new RuleExternalScriptModel(rule);
                    break;

                case RuleType.RuleBuilder:
                    result = new RuleRuleBuilderModel(rule);
                    break;

                case RuleType.JavaScript:
                    result = new RuleJavaScriptModel(rule);
                    break;

                default:
                    break;
            }

            return result;
        }
    }
}
