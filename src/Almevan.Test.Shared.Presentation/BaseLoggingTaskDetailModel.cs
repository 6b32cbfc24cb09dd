using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Base of the models of the tasks that write logs: the encoding and the logs file settings.
    /// </summary>
    public abstract class BaseLoggingTaskDetailModel<TTask> : BaseTaskDetailModel<TTask> where TTask : BaseTaskDefinition
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseLoggingTaskDetailModel{TTask}"/> class.
        /// </summary>
        protected BaseLoggingTaskDetailModel(TTask task, bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
            : base(task, isReadOnly, scenarioSuite)
        {
        }

        #endregion

        #region Properties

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
        /// Whether the task writes logs (ticked in the task, or a logs file is set); disabling clears the logs file.
        /// </summary>
        public bool LogsEnabled
        {
            get { return Task.LogsEnabled || !string.IsNullOrEmpty(Task.LogsFilePath); }
            set
            {
                if (IsReadOnly || value == LogsEnabled)
                {
                    return;
                }

                Task.LogsEnabled = value;
                if (!value)
                {
                    Task.LogsFilePath = null;
                }

                OnPropertyChanged(nameof(LogsEnabled));
            }
        }

        #endregion
    }
}
