using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the value field criteria type (a value read from a task).
    /// </summary>
    public class ValueFieldCriteriaTypeModel : INotifyPropertyChanged
    {
        #region Members

        private string _taskPath;
        private bool _useAck;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueFieldCriteriaTypeModel"/> class.
        /// </summary>
        public ValueFieldCriteriaTypeModel(bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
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
        /// Whether the acknowledgment of the task is read instead of its message.
        /// </summary>
        public bool UseAck
        {
            get { return _useAck; }
            set
            {
                if (IsReadOnly || Equals(value, _useAck))
                {
                    return;
                }

                _useAck = value;
                OnPropertyChanged(nameof(UseAck));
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
