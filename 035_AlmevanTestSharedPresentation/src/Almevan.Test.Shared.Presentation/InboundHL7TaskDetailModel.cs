using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the inbound HL7 message task detail.
    /// </summary>
    public class InboundHL7TaskDetailModel : BaseTaskDetailModel<InboundMessageTaskDefinition>, INotifyPropertyChanging
    {
        #region Members

        private bool _logsEnabled;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InboundHL7TaskDetailModel"/> class.
        /// </summary>
        public InboundHL7TaskDetailModel(InboundMessageTaskDefinition task, ActionDefinition action, ScenarioSuiteDefinition scenarioSuite, bool isReadOnly)
            : base(task, isReadOnly, scenarioSuite)
        {
            _logsEnabled = !string.IsNullOrEmpty(task.LogsFilePath);
            Action = action;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The action the task belongs to.
        /// </summary>
        public ActionDefinition Action { get; private set; }

        /// <summary>
        /// The encoding of the messages of the task.
        /// </summary>
        public string Encoding
        {
            get { return Task.Encoding; }
            set
            {
                if (IsReadOnly || Equals(value, Encoding))
                {
                    return;
                }

                Task.Encoding = value;
                OnPropertyChanged(nameof(Encoding));
            }
        }

        /// <summary>
        /// Whether the logs are appended to the logs file.
        /// </summary>
        public bool LogsFileAppend
        {
            get { return Task.LogsFileAppend; }
            set
            {
                if (IsReadOnly || Equals(value, LogsFileAppend))
                {
                    return;
                }

                Task.LogsFileAppend = value;
                OnPropertyChanged(nameof(LogsFileAppend));
            }
        }

        /// <summary>
        /// The encoding of the logs file.
        /// </summary>
        public string LogsFileEncoding
        {
            get { return Task.LogsFileEncoding; }
            set
            {
                if (IsReadOnly || Equals(value, LogsFileEncoding))
                {
                    return;
                }

                Task.LogsFileEncoding = value;
                OnPropertyChanged(nameof(LogsFileEncoding));
            }
        }

        /// <summary>
        /// Whether the task writes logs (a logs file is set); disabling clears the logs file.
        /// </summary>
        public bool LogsEnabled
        {
            get { return _logsEnabled; }
            set
            {
                if (IsReadOnly || value == _logsEnabled)
                {
                    return;
                }

                _logsEnabled = value;
                if (!value)
                {
                    Task.LogsFilePath = null;
                }

                OnPropertyChanged(nameof(LogsEnabled));
            }
        }

        /// <summary>
        /// Gets or sets the LogsFilePath.
        /// </summary>
        public string LogsFilePath
        {
            get { return Task.LogsFilePath; }
            set
            {
                if (IsReadOnly || Equals(value, LogsFilePath))
                {
                    return;
                }

                Task.LogsFilePath = value;
                OnPropertyChanged(nameof(LogsFilePath));
            }
        }

        /// <summary>
        /// Whether the task can send a custom response: only the MLLP2 receiver answers the messages it receives.
        /// </summary>
        public bool CustomResponseAllowed
        {
            get { return Task.ReceiverType == Almevan.Shared.HL7.ReceiverType.MLLP2; }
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
