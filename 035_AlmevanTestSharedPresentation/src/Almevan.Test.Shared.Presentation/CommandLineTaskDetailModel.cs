using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the command line task detail.
    /// </summary>
    public class CommandLineTaskDetailModel : INotifyPropertyChanged
    {
        #region Members

        private bool _logsEnabled;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandLineTaskDetailModel"/> class.
        /// </summary>
        public CommandLineTaskDetailModel(CommandLineTaskDefinition task, bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
        {
            Task = task;
            _logsEnabled = !string.IsNullOrEmpty(task.LogsFilePath);
            IsReadOnly = isReadOnly;
            ScenarioSuite = scenarioSuite;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The task edited through this model.
        /// </summary>
        public CommandLineTaskDefinition Task { get; private set; }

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

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Returns the task holding the edited values.
        /// </summary>
        public CommandLineTaskDefinition GetObjectFromModel()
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
