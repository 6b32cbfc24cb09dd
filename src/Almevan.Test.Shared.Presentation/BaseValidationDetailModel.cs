using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Xml;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Base of the validation detail models: the validations of a task, read from its definition or from its execution.
    /// </summary>
    public abstract class BaseValidationDetailModel : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Constants

        public const string PROPERTY_VALIDATION_DETAIL_TYPE = "ValidationDetailType";
        public const string PROPERTY_SPECIFICATION_ID = "SpecificationId";

        #endregion

        #region Members

        private SpecificationDefinitionXml _specificationDefinitionXml;
        private bool _specificationLoaded;

        #endregion

        #region Properties

        /// <summary>
        /// Whether the validations may be changed.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Whether an enabled basic validation exists.
        /// </summary>
        public bool ContainsActiveBasicValidation
        {
            get { return BasicValidations != null && BasicValidations.Any(entry => entry.Enabled); }
        }

        /// <summary>
        /// Whether an enabled data set validation exists.
        /// </summary>
        public bool ContainsActiveDataSetValidations
        {
            get { return DataSetValidations != null && DataSetValidations.Any(entry => entry.Enabled); }
        }

        /// <summary>
        /// Whether an enabled XML validation exists.
        /// </summary>
        public bool ContainsActiveXMLValidation
        {
            get { return XMLValidations != null && XMLValidations.Any(entry => entry.Enabled); }
        }

        /// <summary>
        /// Whether the message conformance validation is enabled.
        /// </summary>
        public bool ContainsActiveMessageConformanceValidation
        {
            get { return MessageConformanceValidation != null && MessageConformanceValidation.Enabled; }
        }

        /// <summary>
        /// Whether the message comparison validation is enabled.
        /// </summary>
        public bool ContainsActiveMessageComparisonValidation
        {
            get { return MessageComparisonValidation != null && MessageComparisonValidation.Enabled; }
        }

        /// <summary>
        /// Whether an enabled HL7 v2 (ER7) validation exists.
        /// </summary>
        public bool ContainsActiveHL7Validation
        {
            get { return HL7Validations != null && HL7Validations.Any(entry => entry.Enabled); }
        }

        /// <summary>
        /// Whether an enabled JSON path validation exists.
        /// </summary>
        public bool ContainsActiveJsonPathValidation
        {
            get { return JsonPathValidations != null && JsonPathValidations.Any(entry => entry.Enabled); }
        }

        /// <summary>
        /// Whether the JSON comparison validation is enabled.
        /// </summary>
        public bool ContainsActiveJsonComparisonValidation
        {
            get { return JsonComparisonValidation != null && JsonComparisonValidation.Enabled; }
        }

        /// <summary>
        /// The XML specification of the task, read from the library once.
        /// </summary>
        public SpecificationDefinitionXml SpecificationDefinitionXml
        {
            get
            {
                if (!_specificationLoaded)
                {
                    LibraryDocument document;
                    _specificationDefinitionXml = SpecificationLibraryUtil.GetSpecificationDefinitionXml(SpecificationId, out document);
                    _specificationLoaded = true;
                }

                return _specificationDefinitionXml;
            }
        }

        /// <summary>
        /// The HL7 v2 specification of the task, read from the library.
        /// </summary>
        public SpecificationDefinition SpecificationDefinition
        {
            get
            {
                LibraryDocument document;
                return SpecificationLibraryUtil.GetSpecificationDefinition(SpecificationId, out document);
            }
        }

        /// <summary>
        /// The name of the specification of the task in the library.
        /// </summary>
        public string SpecificationName
        {
            get
            {
                LibraryDocument document;
                SpecificationLibraryUtil.GetSpecificationDefinition(SpecificationId, out document);
                return document?.Name;
            }
        }

        /// <summary>
        /// The name of the XML specification of the task in the library (the library names documents of both kinds
        /// alike).
        /// </summary>
        public string SpecificationNameXml => SpecificationName;

        public abstract ValidationType ValidationDetailType { get; set; }

        public abstract TestElementType TaskType { get; }

        public abstract String SpecificationId { get; set; }

        public abstract Boolean ContainsActiveValidation { get; }

        public abstract List<BasicValidation> BasicValidations { get; }

        public abstract List<CheckListValidation> CheckListValidations { get; }

        public abstract List<DataSetValidation> DataSetValidations { get; }

        public abstract List<HL7Validation> HL7Validations { get; }

        public abstract List<XMLValidation> XMLValidations { get; }

        public abstract List<JsonPathValidation> JsonPathValidations { get; }

        public abstract MessageConformanceValidation MessageConformanceValidation { get; }

        public abstract MessageComparisonValidation MessageComparisonValidation { get; }

        public abstract JsonComparisonValidation JsonComparisonValidation { get; }

        public abstract HttpRequestResultValidation HttpRequestResultValidation { get; }

        public abstract JavascriptValidation JavascriptValidation { get; }

        public abstract String Result { get; }

        #endregion

        #region Events

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Forgets the specification read, after the specification of the task changed.
        /// </summary>
        protected void ResetSpecification()
        {
            _specificationDefinitionXml = null;
            _specificationLoaded = false;
            OnPropertyChanged(nameof(SpecificationDefinitionXml));
        }

        /// <summary>
        /// Announces a change; returns false when a listener refuses it.
        /// </summary>
        protected bool OnPropertyChanging(string propertyName, object oldValue, object newValue)
        {
            DataChangingEventArgs changing = new DataChangingEventArgs(this, propertyName, oldValue, newValue);
            if (PropertyChanging != null)
            {
                PropertyChanging(this, changing);
            }

            return !changing.Cancel;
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
