/*
 * Lets a view edit the variable of an external-script step, writing through to the wrapped step
 * and raising PropertyChanged with PROPERTY_VARIABLE.
 */
using System;
using Almevan.Shared;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// Represents the properties that the user can edit in a step of type External Script.
    /// </summary>
    public class StepExternalScriptModel : StepModel
    {
        public static String PROPERTY_VARIABLE = "Variable";

        public StepExternalScriptModel(Step step)
        {
            // A null step is replaced by a new one of type ExternalScript, so the model has a step
            // to edit.
            _step = step != null ? step : new Step()
            {
                StepType = StepType.ExternalScript
            };
        }

        public String Variable
        {
            get { return _step.ExternalScript.Variable; }
            set
            {
                // Null becomes an empty string. Under ReadOnly the step keeps its value, yet the
                // notification still fires.
                value = value != null ? value : String.Empty;
                if (!value.Equals(_step.ExternalScript.Variable))
                {
                    if (!ReadOnly)
                    {
                        _step.ExternalScript.Variable = value;
                    }
                    OnPropertyChanged(PROPERTY_VARIABLE);
                }
            }
        }
    }
}
