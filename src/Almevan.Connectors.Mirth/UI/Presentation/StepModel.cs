/*
 * Base for the editable step wrappers. It holds the wrapped step, the shared Name and StepType
 * properties, and the change notification that subclass setters raise through OnPropertyChanged.
 * Its static factories pick the subclass from a step type, either around an existing step or
 * around a new one that the subclass constructor builds. GetObjectFromModel returns the very step
 * being edited, which is how list code maps a model back to its step.
 */
using System;
using System.ComponentModel;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// Abstract class from which all types of Step inherit.
    /// </summary>
    public abstract class StepModel : INotifyPropertyChanged
    {
        public static String PROPERTY_NAME = "Name";
        public static String PROPERTY_STEP_TYPE = "StepType";

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set by each subclass constructor, to a new step of the subclass's type when given null.
        /// </summary>
        protected Step _step;

        /// <summary>
        /// Read by the subclass setters; Name and StepType here are written even when it is set.
        /// </summary>
        public Boolean ReadOnly { get; set; }

        public String Name
        {
            get { return _step.Name; }
            set
            {
                value = value != null ? value : String.Empty;
                if (!value.Equals(_step.Name))
                {
                    _step.Name = value;
                    OnPropertyChanged(PROPERTY_NAME);
                }
            }
        }

        public StepType StepType
        {
            get { return _step.StepType; }
            set
            {
                if (!Equals(value, _step.StepType))
                {
                    // Changes only the wrapped step's type; the model object stays the subclass it
                    // was created as.
                    _step.StepType = value;
                    OnPropertyChanged(PROPERTY_STEP_TYPE);
                }
            }
        }

        public Step GetObjectFromModel()
        {
            return _step;
        }

        public static StepModel CreateInstanceForStepType(StepType stepType)
        {
            return CreateInstance(stepType, null);
        }

        public static StepModel CreateInstanceForStep(Step step)
        {
            // A null step yields an external-script model around a new step.
            if (step == null)
            {
                return CreateInstanceForStepType(StepType.ExternalScript);
            }
            else
            {
                return CreateInstance(step.StepType, step);
            }
        }

        protected void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private static StepModel CreateInstance(StepType stepType, Step step)
        {
            StepModel result = null;
            // Step types not listed here leave the result null.
            switch (stepType)
            {
                case StepType.MessageBuilder:
                    result = new StepMessageBuilderModel(step);
                    break;
                case StepType.Mapper:
                    result = new StepMapperModel(step);
                    break;
                case StepType.ExternalScript:
                    result = new StepExternalScriptModel(step);
                    break;
                case StepType.XSLTStep:
                    result = new StepXSLTStepModel(step);
                    break;
                case StepType.JavaScript:
                    result = new StepJavaScriptModel(step);
                    break;
            }
            return result;
        }
    }
}
