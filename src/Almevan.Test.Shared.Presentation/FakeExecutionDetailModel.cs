using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the fake execution of a task.
    /// </summary>
    public class FakeExecutionDetailModel : INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FakeExecutionDetailModel"/> class.
        /// </summary>
        public FakeExecutionDetailModel(BaseTaskDefinition task)
        {
            Task = task;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The task whose fake execution is edited.
        /// </summary>
        public BaseTaskDefinition Task { get; private set; }

        /// <summary>
        /// The scenario suite the task belongs to.
        /// </summary>
        public ScenarioSuiteDefinition ScenarioSuite { get; set; }

        /// <summary>
        /// Whether the fake execution may be changed.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Whether the task's fake execution script is run instead of the task.
        /// </summary>
        public bool Enabled
        {
            get { return Task.FakeExecution.Enabled; }
            set
            {
                Task.FakeExecution.Enabled = value;
                OnPropertyChanged(nameof(Enabled));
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
        public BaseTaskDefinition GetObjectFromModel()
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
