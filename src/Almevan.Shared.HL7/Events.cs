/*
 * Holds the data passed with the events raised while loading a specification definition and while
 * reverse engineering. Error args wrap the exception that occurred. Progress args extend
 * LoadingProgressEventArgs with the current step, the step names, sub-element counters and an
 * interaction flag. Question args carry a data-type selection together with a boolean answer. Each
 * class has a parameterless constructor plus overloads that fill selected properties, and most
 * properties have public setters, so they can also be filled after construction.
 */
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;
using System;
using System.Collections.Generic;

namespace Almevan.Shared.HL7
{
    public class LoadSpecificationDefinitionErrorEventArgs : EventArgs
    {
        public LoadSpecificationDefinitionErrorEventArgs() { }

        public LoadSpecificationDefinitionErrorEventArgs(Exception ex)
        {
            Exception = ex;
        }

        public Exception Exception { get; set; }
    }

    public class ReverseEngineeringErrorEventArgs : EventArgs
    {
        public ReverseEngineeringErrorEventArgs() { }

        public ReverseEngineeringErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; set; }
    }

    public class ReverseEngineeringProgressEventArgs : LoadingProgressEventArgs
    {
        /// <summary>
        /// Passes zero for both the index and the total to the base, so a default instance reports
        /// no progress counts.
        /// </summary>
        public ReverseEngineeringProgressEventArgs() : base(0, 0) { }

        public ReverseEngineeringProgressEventArgs(ReverseEngineeringStep step) : base(0, 0)
        {
            Step = step;
        }

        public ReverseEngineeringProgressEventArgs(ReverseEngineeringStep step, List<string> stepNames, int indexCurrentElement, int totalElement) : base(indexCurrentElement, totalElement)
        {
            Step = step;
            StepNames = stepNames;
        }

        public ReverseEngineeringProgressEventArgs(ReverseEngineeringStep step, List<string> stepNames, string currentElement, int indexCurrentElement, int totalElement) : base(currentElement, indexCurrentElement, totalElement)
        {
            Step = step;
            StepNames = stepNames;
        }

        /// <summary>
        /// This overload fills the sub-element counters but not StepNames, which stays null.
        /// </summary>
        public ReverseEngineeringProgressEventArgs(ReverseEngineeringStep step, string currentElement, int indexCurrentElement, int totalElement, int indexCurrentSubElement, int totalSubElement) : base(currentElement, indexCurrentElement, totalElement)
        {
            Step = step;
            IndexCurrentSubElement = indexCurrentSubElement;
            TotalSubElement = totalSubElement;
        }

        /// <summary>
        /// Only this overload forwards the finished flag to the base and sets InteractionNeeded;
        /// StepNames stays null here too.
        /// </summary>
        public ReverseEngineeringProgressEventArgs(ReverseEngineeringStep step, int indexCurrentElement, int totalElement, bool finished, bool interactionNeeded) : base(indexCurrentElement, totalElement, finished)
        {
            Step = step;
            InteractionNeeded = interactionNeeded;
        }

        /// <summary>
        /// The name of the element being processed (the constructors take it as a string).
        /// </summary>
        public new string CurrentElement
        {
            // The 'as' cast yields null, rather than throwing, when the base value is not a
            // string.
            get { return base.CurrentElement as string; }
        }

        /// <summary>
        /// No constructor sets AddStep, so it stays null unless it is assigned directly.
        /// </summary>
        public string AddStep { get; set; }
        public List<string> StepNames { get; set; }
        public ReverseEngineeringStep Step { get; set; }
        public bool InteractionNeeded { get; set; }

        /// <summary>
        /// Index of the current sub-element (of the current element) processed.
        /// </summary>
        public int IndexCurrentSubElement { get; set; }

        /// <summary>
        /// Count of the sub-elements of the current element.
        /// </summary>
        public int TotalSubElement { get; set; }
    }

    public class ReverseEngineeringQuestionEventArgs : EventArgs
    {
        public ReverseEngineeringQuestionEventArgs() { }

        public ReverseEngineeringQuestionEventArgs(ReverseEngineeringDataTypeSelection dataTypeSelection)
        {
            DataTypeSelection = dataTypeSelection;
        }

        public ReverseEngineeringDataTypeSelection DataTypeSelection { get; set; }
        /// <summary>
        /// Starts false because no constructor sets it, so it holds only what code assigns after
        /// construction.
        /// </summary>
        public bool UserResponse { get; set; }
    }
}
