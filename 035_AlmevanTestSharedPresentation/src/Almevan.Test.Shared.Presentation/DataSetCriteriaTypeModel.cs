using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the data set criteria type.
    /// </summary>
    public class DataSetCriteriaTypeModel : INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSetCriteriaTypeModel"/> class.
        /// </summary>
        public DataSetCriteriaTypeModel(bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
        {
            IsReadOnly = isReadOnly;
            ScenarioSuiteDefinition = scenarioSuite;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Whether the data may be changed.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// The scenario suite of the criteria.
        /// </summary>
        public ScenarioSuiteDefinition ScenarioSuiteDefinition { get; private set; }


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
