using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the JSON field criteria type (a JSON path read in a task's message).
    /// </summary>
    public class JSONFieldCriteriaTypeModel : INotifyPropertyChanged
    {
        #region Members

        private string _taskPath;
        private string _jsonPath;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="JSONFieldCriteriaTypeModel"/> class.
        /// </summary>
        public JSONFieldCriteriaTypeModel(bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
        {
            IsReadOnly = isReadOnly;
            ScenarioSuite = scenarioSuite;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Whether the criteria may be changed.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// The scenario suite of the criteria.
        /// </summary>
        public ScenarioSuiteDefinition ScenarioSuite { get; private set; }

        /// <summary>
        /// The path (scenario, action, task) of the task the criteria reads.
        /// </summary>
        public string TaskPath
        {
            get { return _taskPath; }
            set
            {
                if (IsReadOnly || Equals(value, _taskPath))
                {
                    return;
                }

                _taskPath = value;
                OnPropertyChanged(nameof(TaskPath));
            }
        }

        /// <summary>
        /// The JSON path read.
        /// </summary>
        public string JsonPath
        {
            get { return _jsonPath; }
            set
            {
                if (IsReadOnly || Equals(value, _jsonPath))
                {
                    return;
                }

                _jsonPath = value;
                OnPropertyChanged(nameof(JsonPath));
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
