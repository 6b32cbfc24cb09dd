using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Base of the task detail models: the task, its scenario suite and the settings every task has.
    /// </summary>
    public abstract class BaseTaskDetailModel<TTask> : INotifyPropertyChanged where TTask : BaseTaskDefinition
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseTaskDetailModel{TTask}"/> class.
        /// </summary>
        protected BaseTaskDetailModel(TTask task, bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
        {
            Task = task;
            IsReadOnly = isReadOnly;
            ScenarioSuite = scenarioSuite;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The scenario suite the task belongs to.
        /// </summary>
        public ScenarioSuiteDefinition ScenarioSuite { get; private set; }

        /// <summary>
        /// Whether the task may be changed.
        /// </summary>
        public bool IsReadOnly { get; set; }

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
        /// The task edited through this model.
        /// </summary>
        public TTask Task { get; private set; }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Returns the task holding the edited values.
        /// </summary>
        public TTask GetObjectFromModel()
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
