using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the HL7 field criteria type.
    /// </summary>
    public class HL7FieldCriteriaTypeModel : INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7FieldCriteriaTypeModel"/> class.
        /// </summary>
        public HL7FieldCriteriaTypeModel(bool isReadOnly, ScenarioSuiteDefinition scenarioSuite, string referenceSpecificationId)
        {
            IsReadOnly = isReadOnly;
            ScenarioSuiteDefinition = scenarioSuite;
            ReferenceSpecificationId = referenceSpecificationId;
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

        /// <summary>
        /// The reference specification of the criteria.
        /// </summary>
        public string ReferenceSpecificationId { get; private set; }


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
