namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// Presentation model that is bound with data context in RuleExternalScript control.
    /// </summary>
    public class RuleExternalScriptModel : RuleModel
    {
        public static string PROPERTY_VARIABLE = "Variable";

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleExternalScriptModel" /> class.
        /// Handles NULL object as default value
        /// </summary>
        /// <param name="rule">Rule model object that holds the RuleExternalScript data.</param>
        public RuleExternalScriptModel(Rule rule)
        {
            _rule = (rule != null) ? rule : new Rule { RuleType = RuleType.ExternalScript };
        }

        #region Properties

        /// <summary>
        /// Gets or sets the value of Variable.
        /// </summary>
        public string Variable
        {
            get 
            {
                return _rule.ExternalScript.Variable;
            }
            set
            {
                value = value != null ? value : string.Empty;
                if (value != _rule.ExternalScript.Variable)
                {
                    if (!ReadOnly)
                    {
                        _rule.ExternalScript.Variable = value;
                    }
                    OnPropertyChanged(PROPERTY_VARIABLE);
                }
            }
        }

        #endregion
    }
}
