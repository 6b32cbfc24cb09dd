/*
 * Exposes the source, result and XSLT template of an XSLT step for editing. Each setter turns null
 * into an empty string, skips equal values, writes to the step's Xslt part unless ReadOnly is set,
 * and raises PropertyChanged with its name constant.
 */
using System;
using Almevan.Shared;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// Represents the properties that the user can edit in a step of type XSLTStep.
    /// </summary>
    public class StepXSLTStepModel : StepModel
    {
        public static String PROPERTY_SOURCE = "Source";
        public static String PROPERTY_RESULT = "Result";
        public static String PROPERTY_XSLT_TEMPLATE = "XsltTemplate";

        public StepXSLTStepModel(Step step)
        {
            // A null step is replaced by a new step of type XSLTStep.
            _step = step != null ? step : new Step()
            {
                StepType = StepType.XSLTStep
            };
        }

        public String Source
        {
            get { return _step.Xslt.Source; }
            set
            {
                value = value != null ? value : String.Empty;
                if (!value.Equals(_step.Xslt.Source))
                {
                    if (!ReadOnly)
                    {
                        _step.Xslt.Source = value;
                    }
                    OnPropertyChanged(PROPERTY_SOURCE);
                }
            }
        }

        public String Result
        {
            get { return _step.Xslt.Result; }
            set
            {
                value = value != null ? value : String.Empty;
                if (!value.Equals(_step.Xslt.Result))
                {
                    if (!ReadOnly)
                    {
                        _step.Xslt.Result = value;
                    }
                    OnPropertyChanged(PROPERTY_RESULT);
                }
            }
        }

        public String XsltTemplate
        {
            get { return _step.Xslt.XsltTemplate; }
            set
            {
                value = value != null ? value : String.Empty;
                if (!value.Equals(_step.Xslt.XsltTemplate))
                {
                    // With ReadOnly set, the template is left unchanged, but the notification
                    // below is still raised, so listeners that read the property get the old text
                    // back.
                    if (!ReadOnly)
                    {
                        _step.Xslt.XsltTemplate = value;
                    }
                    OnPropertyChanged(PROPERTY_XSLT_TEMPLATE);
                }
            }
        }
    }
}
