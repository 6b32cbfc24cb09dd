using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the data set criteria type (a cell of a task's data set).
    /// </summary>
    public class DataSetCriteriaTypeModel : INotifyPropertyChanged
    {
        #region Members

        private string _taskPath;
        private string _taskIteration;
        private string _table;
        private string _column;
        private string _row;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSetCriteriaTypeModel"/> class.
        /// </summary>
        public DataSetCriteriaTypeModel(bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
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
        /// The iteration of the task.
        /// </summary>
        public string TaskIteration
        {
            get { return _taskIteration; }
            set
            {
                if (IsReadOnly || Equals(value, _taskIteration))
                {
                    return;
                }

                _taskIteration = value;
                OnPropertyChanged(nameof(TaskIteration));
            }
        }

        /// <summary>
        /// The table of the data set.
        /// </summary>
        public string Table
        {
            get { return _table; }
            set
            {
                if (IsReadOnly || Equals(value, _table))
                {
                    return;
                }

                _table = value;
                OnPropertyChanged(nameof(Table));
            }
        }

        /// <summary>
        /// The column of the cell.
        /// </summary>
        public string Column
        {
            get { return _column; }
            set
            {
                if (IsReadOnly || Equals(value, _column))
                {
                    return;
                }

                _column = value;
                OnPropertyChanged(nameof(Column));
            }
        }

        /// <summary>
        /// The row of the cell.
        /// </summary>
        public string Row
        {
            get { return _row; }
            set
            {
                if (IsReadOnly || Equals(value, _row))
                {
                    return;
                }

                _row = value;
                OnPropertyChanged(nameof(Row));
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
