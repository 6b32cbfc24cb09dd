/*
 * Exposes a SQL query task to a bindable detail view. Each property reads straight from the
 * wrapped task definition and, on set, writes the value back and raises a change notification for
 * that property alone. Setters do nothing when the model is read-only or the new value equals the
 * current one, so a no-op assignment raises no notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the SQL query task detail.
    /// </summary>
    public class SQLQueryTaskDetailModel : BaseLoggingTaskDetailModel<SQLQueryTaskDefinition>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SQLQueryTaskDetailModel"/> class.
        /// </summary>
        public SQLQueryTaskDetailModel(SQLQueryTaskDefinition task, bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
            : base(task, isReadOnly, scenarioSuite)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the UseDefaultConnection.
        /// </summary>
        public bool UseDefaultConnection
        {
            get { return Task.UseDefaultConnection; }
            set
            {
                // Equals on the boxed bools compares values, so assigning the flag it already
                // holds returns here without writing or notifying.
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
                // A null or unchanged name is filtered the same way; Equals(null, null) is true,
                // so clearing an already empty name raises nothing.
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
            // Query is bound to the task's SQLQuery field; the two names refer to the same stored
            // text.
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
                // Only SpecificationId itself is notified, since no property of this model is
                // derived from it.
                OnPropertyChanged(nameof(SpecificationId));
            }
        }

        #endregion
    }
}
