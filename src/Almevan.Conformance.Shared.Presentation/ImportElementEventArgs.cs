/*
 * Two event argument types serve element editing and import. ElementDetailEventArgs names a
 * changed property and its new value, stored as object, with the element detail, library document
 * and specification definition it belongs to. ImportElementEventArgs carries the specification
 * filter type selected for an import.
 */
using System;

namespace Almevan.Conformance.Shared.Presentation
{

    public class ElementDetailEventArgs : EventArgs
    {
        public ElementDetailEventArgs()
        {
        }

        public ElementDetailEventArgs(string property, object newValue, ElementDetailModel elementDetail, global::Almevan.Shared.LibraryDocument libraryDocument, global::Almevan.Shared.HL7.Specification.SpecificationDefinition specificationDefinition)
        {
            Property = property;
            NewValue = newValue;
            ElementDetail = elementDetail;
            LibraryDocument = libraryDocument;
            SpecificationDefinition = specificationDefinition;
        }

        public string Property { get; set; }

        public object NewValue { get; set; }

        public ElementDetailModel ElementDetail { get; set; }

        public global::Almevan.Shared.LibraryDocument LibraryDocument { get; set; }

        public global::Almevan.Shared.HL7.Specification.SpecificationDefinition SpecificationDefinition { get; set; }
    }

    public class ImportElementEventArgs : EventArgs
    {
        public ImportElementEventArgs()
        {
        }

        public ImportElementEventArgs(global::Almevan.Shared.HL7.SpecificationFilterType selectedSpecificationFilterType)
        {
            SelectedSpecificationFilterType = selectedSpecificationFilterType;
        }

        /// <summary>
        /// Left at the enum default when the parameterless constructor is used and nothing assigns
        /// it.
        /// </summary>
        public global::Almevan.Shared.HL7.SpecificationFilterType SelectedSpecificationFilterType { get; set; }
    }
}
