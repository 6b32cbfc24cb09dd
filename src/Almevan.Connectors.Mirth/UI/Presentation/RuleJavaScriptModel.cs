namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// Presentation model that is bound with data context in RuleJavaScript control.
    /// </summary>
    public class RuleJavaScriptModel : RuleModel
    {
        public static string PROPERTY_SCRIPT = "Script";

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleJavaScriptModel" /> class.
        /// Handles NULL object as default value
        /// </summary>
        /// <param name="rule">Rule model object that holds the RuleJavaScript data.</param>
        public RuleJavaScriptModel(Rule rule)
        {
            _rule = (rule != null) ? rule : new Rule { RuleType = RuleType.JavaScript };
        }

        #region Properties

        /// <summary>
        /// Gets or sets the value of Script.
        /// </summary>
        public string Script
        {
            get 
            {
                return _rule.JavaScript.Script;
            }
            set
            {
                value = value != null ? value : string.Empty;
                if (value != _rule.JavaScript.Script)
                {
                    if (!ReadOnly)
                    {
                        _rule.JavaScript.Script = value;
                    }
                    OnPropertyChanged(PROPERTY_SCRIPT);
                }
            }
        }

        #endregion
    }
}
