using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the inbound HL7 message task detail.
    /// </summary>
    public class InboundHL7TaskDetailModel : BaseLoggingTaskDetailModel<InboundMessageTaskDefinition>, INotifyPropertyChanging
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InboundHL7TaskDetailModel"/> class.
        /// </summary>
        public InboundHL7TaskDetailModel(InboundMessageTaskDefinition task, ActionDefinition action, ScenarioSuiteDefinition scenarioSuite, bool isReadOnly)
            : base(task, isReadOnly, scenarioSuite)
        {
            Action = action;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The action the task belongs to.
        /// </summary>
        public ActionDefinition Action { get; private set; }

        /// <summary>
        /// Whether the task can send a custom response: only the MLLP2 receiver answers the messages it receives.
        /// </summary>
        public bool CustomResponseAllowed
        {
            get { return Task.ReceiverType == Almevan.Shared.HL7.ReceiverType.MLLPr2; }
        }

        /// <summary>
        /// Whether a custom response is sent instead of the default acknowledgment.
        /// </summary>
        public bool UseCustomResponse
        {
            get { return Task.UseCustomResponse; }
            set
            {
                if (IsReadOnly || Equals(value, UseCustomResponse))
                {
                    return;
                }

                Task.UseCustomResponse = value;
                OnPropertyChanged(nameof(UseCustomResponse));
            }
        }

        #endregion

        #region Events

        public event PropertyChangingEventHandler PropertyChanging;

        #endregion
    }
}
