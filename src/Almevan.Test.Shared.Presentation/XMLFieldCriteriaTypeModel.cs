using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Shared;
using Almevan.Shared.Xml;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the XML field criteria type (an XPath read in a task's message).
    /// </summary>
    public class XMLFieldCriteriaTypeModel : INotifyPropertyChanged
    {
        #region Members

        private string _referenceSpecificationId;
        private string _taskPath;
        private string _xPath;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XMLFieldCriteriaTypeModel"/> class.
        /// </summary>
        public XMLFieldCriteriaTypeModel(bool isReadOnly, ScenarioSuiteDefinition scenarioSuite, string referenceSpecificationId)
        {
            IsReadOnly = isReadOnly;
            ScenarioSuite = scenarioSuite;
            _referenceSpecificationId = referenceSpecificationId;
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
        /// The XPath read.
        /// </summary>
        public string XPath
        {
            get { return _xPath; }
            set
            {
                if (IsReadOnly || Equals(value, _xPath))
                {
                    return;
                }

                _xPath = value;
                OnPropertyChanged(nameof(XPath));
            }
        }

        /// <summary>
        /// The reference specification of the criteria.
        /// </summary>
        public string ReferenceSpecificationId
        {
            get { return _referenceSpecificationId; }
            set
            {
                if (IsReadOnly || Equals(value, _referenceSpecificationId))
                {
                    return;
                }

                _referenceSpecificationId = value;
                OnPropertyChanged(nameof(ReferenceSpecificationId));
            }
        }

        /// <summary>
        /// The XML specification of the reference specification, read from the library.
        /// </summary>
        public SpecificationDefinitionXml SpecificationDefinition
        {
            get
            {
                LibraryDocument document;
                return SpecificationLibraryUtil.GetSpecificationDefinitionXml(ReferenceSpecificationId, out document);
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
