using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the documentation (name, description) of a scenario suite element.
    /// </summary>
    public class DocumentationDetailModel : INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentationDetailModel"/> class.
        /// </summary>
        public DocumentationDetailModel(ScenarioSuiteDefinition element, bool isReadOnly)
        {
            Element = element;
            IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentationDetailModel"/> class.
        /// </summary>
        public DocumentationDetailModel(ScenarioDefinition element, bool isReadOnly)
        {
            Element = element;
            IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentationDetailModel"/> class.
        /// </summary>
        public DocumentationDetailModel(ActionDefinition element, bool isReadOnly)
        {
            Element = element;
            IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentationDetailModel"/> class.
        /// </summary>
        public DocumentationDetailModel(BaseTaskDefinition element, bool isReadOnly)
        {
            Element = element;
            IsReadOnly = isReadOnly;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The scenario suite, scenario, action or task documented.
        /// </summary>
        public object Element { get; private set; }

        /// <summary>
        /// Whether the documentation may be changed.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// The documents attached to the element.
        /// </summary>
        public List<ScenarioSuiteDocument> Documents
        {
            get
            {
                switch (Element)
                {
                    case ScenarioSuiteDefinition scenarioSuite:
                        return scenarioSuite.Documents;
                    case ScenarioDefinition scenario:
                        return scenario.Documents;
                    case ActionDefinition action:
                        return action.Documents;
                    case BaseTaskDefinition task:
                        return task.Documents;
                    default:
                        return null;
                }
            }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Returns the documented element.
        /// </summary>
        public object GetObjectFromModel()
        {
            return Element;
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
