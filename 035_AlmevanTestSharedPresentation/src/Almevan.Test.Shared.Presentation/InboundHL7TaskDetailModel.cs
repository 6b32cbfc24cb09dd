using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the inbound HL7 message task detail.
    /// </summary>
    public class InboundHL7TaskDetailModel : INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InboundHL7TaskDetailModel"/> class.
        /// </summary>
        public InboundHL7TaskDetailModel(InboundMessageTaskDefinition task, ActionDefinition action, ScenarioSuiteDefinition scenarioSuite, bool isReadOnly)
        {
            Task = task;
            Action = action;
            ScenarioSuite = scenarioSuite;
            IsReadOnly = isReadOnly;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The task edited through this model.
        /// </summary>
        public InboundMessageTaskDefinition Task { get; private set; }

        /// <summary>
        /// The action the task belongs to.
        /// </summary>
        public ActionDefinition Action { get; private set; }

        /// <summary>
        /// The scenario suite the task belongs to.
        /// </summary>
        public ScenarioSuiteDefinition ScenarioSuite { get; private set; }

        /// <summary>
        /// Whether the task may be changed.
        /// </summary>
        public bool IsReadOnly { get; set; }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Returns the task holding the edited values.
        /// </summary>
        public InboundMessageTaskDefinition GetObjectFromModel()
        {
            return Task;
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
