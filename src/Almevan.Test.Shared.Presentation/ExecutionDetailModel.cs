using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Xml;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the execution results of a scenario suite element.
    /// </summary>
    public class ExecutionDetailModel : INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecutionDetailModel"/> class.
        /// </summary>
        public ExecutionDetailModel(ScenarioSuiteDefinition element)
        {
            Element = element;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecutionDetailModel"/> class.
        /// </summary>
        public ExecutionDetailModel(ScenarioDefinition element)
        {
            Element = element;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecutionDetailModel"/> class.
        /// </summary>
        public ExecutionDetailModel(ActionDefinition element)
        {
            Element = element;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecutionDetailModel"/> class.
        /// </summary>
        public ExecutionDetailModel(BaseTaskDefinition element)
        {
            Element = element;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The scenario suite, scenario, action or task whose execution is shown.
        /// </summary>
        public object Element { get; private set; }

        /// <summary>
        /// The executions of the element.
        /// </summary>
        public System.Collections.IList Executions
        {
            get
            {
                // One row per execution, numbered: the rows the execution tab's actions (Re Run, Save Execution, Convert) take.
                switch (Element)
                {
                    case ScenarioSuiteDefinition suite:
                        return suite.ScenarioSuiteExecutions.Select((execution, index) => new ExecutionEntryModel(suite, execution, index + 1)).ToList();
                    case ScenarioDefinition scenario:
                        return scenario.ScenarioExecutions.Select((execution, index) => new ExecutionEntryModel(scenario, execution, index + 1)).ToList();
                    case ActionDefinition action:
                        return action.ActionExecutions.Select((execution, index) => new ExecutionEntryModel(action, execution, index + 1)).ToList();
                    case BaseTaskDefinition task:
                        return task.TaskExecutions.Select((execution, index) => new ExecutionEntryModel(task, execution, index + 1)).ToList();
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// The type of the task whose executions are shown; null for a suite, scenario or action.
        /// </summary>
        public TestElementType? TaskDefinitionType
        {
            get { return (Element as BaseTaskDefinition)?.Type; }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Reads the HL7 v2 specification of a library id.
        /// </summary>
        public void GetSpecificationDefinition(string specificationId, out LibraryDocument document, out SpecificationDefinition specificationDefinition)
        {
            specificationDefinition = SpecificationLibraryUtil.GetSpecificationDefinition(specificationId, out document);
        }

        /// <summary>
        /// Reads the XML specification of a library id.
        /// </summary>
        public void GetSpecificationDefinitionXml(string specificationId, out LibraryDocument document, out SpecificationDefinitionXml specificationDefinition)
        {
            specificationDefinition = SpecificationLibraryUtil.GetSpecificationDefinitionXml(specificationId, out document);
        }

        /// <summary>
        /// Notifies the listeners that a property changed.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
