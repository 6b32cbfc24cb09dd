using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the inbound HL7 message task detail.
    /// </summary>
    public class InboundHL7TaskDetailModel : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Members

        private bool _logsEnabled;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InboundHL7TaskDetailModel"/> class.
        /// </summary>
        public InboundHL7TaskDetailModel(InboundMessageTaskDefinition task, ActionDefinition action, ScenarioSuiteDefinition scenarioSuite, bool isReadOnly)
        {
            Task = task;
            _logsEnabled = !string.IsNullOrEmpty(task.LogsFilePath);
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
        /// The minimum wait (ms) before the task starts.
        /// </summary>
        public int MinWaitBeforeStart
        {
            get { return Task.MinWaitBeforeStart; }
            set
            {
                if (IsReadOnly || Equals(value, MinWaitBeforeStart))
                {
                    return;
                }

                Task.MinWaitBeforeStart = value;
                OnPropertyChanged(nameof(MinWaitBeforeStart));
            }
        }

        /// <summary>
        /// The maximum wait (ms) before the task starts.
        /// </summary>
        public int MaxWaitBeforeStart
        {
            get { return Task.MaxWaitBeforeStart; }
            set
            {
                if (IsReadOnly || Equals(value, MaxWaitBeforeStart))
                {
                    return;
                }

                Task.MaxWaitBeforeStart = value;
                OnPropertyChanged(nameof(MaxWaitBeforeStart));
            }
        }

        /// <summary>
        /// The minimum wait (ms) after the task ends.
        /// </summary>
        public int MinWaitAfterEnd
        {
            get { return Task.MinWaitAfterEnd; }
            set
            {
                if (IsReadOnly || Equals(value, MinWaitAfterEnd))
                {
                    return;
                }

                Task.MinWaitAfterEnd = value;
                OnPropertyChanged(nameof(MinWaitAfterEnd));
            }
        }

        /// <summary>
        /// The maximum wait (ms) after the task ends.
        /// </summary>
        public int MaxWaitAfterEnd
        {
            get { return Task.MaxWaitAfterEnd; }
            set
            {
                if (IsReadOnly || Equals(value, MaxWaitAfterEnd))
                {
                    return;
                }

                Task.MaxWaitAfterEnd = value;
                OnPropertyChanged(nameof(MaxWaitAfterEnd));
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
