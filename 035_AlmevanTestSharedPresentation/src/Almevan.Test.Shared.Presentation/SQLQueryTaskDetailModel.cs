using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the SQL query task detail.
    /// </summary>
    public class SQLQueryTaskDetailModel : INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SQLQueryTaskDetailModel"/> class.
        /// </summary>
        public SQLQueryTaskDetailModel(SQLQueryTaskDefinition task, bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
        {
            Task = task;
            IsReadOnly = isReadOnly;
            ScenarioSuite = scenarioSuite;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The task edited through this model.
        /// </summary>
        public SQLQueryTaskDefinition Task { get; private set; }

        /// <summary>
        /// The scenario suite the task belongs to.
        /// </summary>
        public ScenarioSuiteDefinition ScenarioSuite { get; private set; }

        /// <summary>
        /// Whether the task may be changed.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the UseDefaultConnection.
        /// </summary>
        public bool UseDefaultConnection
        {
            get { return Task.UseDefaultConnection; }
            set
            {
                if (IsReadOnly || Equals(value, UseDefaultConnection))
                {
                    return;
                }

                Task.UseDefaultConnection = value;
                OnPropertyChanged(nameof(UseDefaultConnection));
            }
        }

        /// <summary>
        /// Gets or sets the DatabaseConnectionName.
        /// </summary>
        public string DatabaseConnectionName
        {
            get { return Task.DatabaseConnectionName; }
            set
            {
                if (IsReadOnly || Equals(value, DatabaseConnectionName))
                {
                    return;
                }

                Task.DatabaseConnectionName = value;
                OnPropertyChanged(nameof(DatabaseConnectionName));
            }
        }

        /// <summary>
        /// Gets or sets the Query.
        /// </summary>
        public string Query
        {
            get { return Task.SQLQuery; }
            set
            {
                if (IsReadOnly || Equals(value, Query))
                {
                    return;
                }

                Task.SQLQuery = value;
                OnPropertyChanged(nameof(Query));
            }
        }

        /// <summary>
        /// Gets or sets the SpecificationId.
        /// </summary>
        public string SpecificationId
        {
            get { return Task.SpecificationId; }
            set
            {
                if (IsReadOnly || Equals(value, SpecificationId))
                {
                    return;
                }

                Task.SpecificationId = value;
                OnPropertyChanged(nameof(SpecificationId));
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
        public SQLQueryTaskDefinition GetObjectFromModel()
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
