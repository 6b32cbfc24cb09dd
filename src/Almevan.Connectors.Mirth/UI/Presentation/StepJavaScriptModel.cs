/*
 * Lets a view edit the script text of a JavaScript step, writing through to the wrapped step and
 * raising PropertyChanged with PROPERTY_SCRIPT.
 */
using System;
using Almevan.Shared;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// Represents the properties that the user can edit in a step of type Java Script.
    /// </summary>
    public class StepJavaScriptModel : StepModel
    {
        public static String PROPERTY_SCRIPT = "Script";

        public StepJavaScriptModel(Step step)
        {
            // A null step is replaced by a new one of type JavaScript.
            _step = step != null ? step : new Step()
            {
                StepType = StepType.JavaScript
            };
        }

        public String Script
        {
            get { return _step.JavaScript.Script; }
            set
            {
                // Null becomes an empty string. Under ReadOnly the script is left as it was, but
                // the notification still fires.
                value = value != null ? value : String.Empty;
                if (!value.Equals(_step.JavaScript.Script))
                {
                    if (!ReadOnly)
                    {
                        _step.JavaScript.Script = value;
                    }
                    OnPropertyChanged(PROPERTY_SCRIPT);
                }
            }
        }
    }
}
