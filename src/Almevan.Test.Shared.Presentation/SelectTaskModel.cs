using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the selection of a task of a scenario suite.
    /// </summary>
    public class SelectTaskModel : INotifyPropertyChanged
    {
        #region Constants

        public const string PROPERTY_TASK_PATH = "TaskPath";

        #endregion

        #region Members

        private string _taskPath;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectTaskModel"/> class.
        /// </summary>
        public SelectTaskModel(ScenarioSuiteDefinition scenarioSuite)
        {
            ScenarioSuite = scenarioSuite;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The scenario suite whose tasks are offered.
        /// </summary>
        public ScenarioSuiteDefinition ScenarioSuite { get; private set; }

        /// <summary>
        /// The selected task.
        /// </summary>
        public BaseTaskDefinition SelectedTask { get; set; }

        /// <summary>
        /// The path (scenario, action, task) of the selected task.
        /// </summary>
        public string TaskPath
        {
            get { return _taskPath; }
            set
            {
                if (Equals(value, _taskPath))
                {
                    return;
                }

                _taskPath = value;
                OnPropertyChanged(PROPERTY_TASK_PATH);
            }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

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
