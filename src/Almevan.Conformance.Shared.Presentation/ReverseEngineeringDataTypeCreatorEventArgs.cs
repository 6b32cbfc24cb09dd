/*
 * Two small event argument types: one carries the model of a reverse-engineering data type
 * creation, and the other the new comparison sending system type. The second has only a settable
 * property and the default constructor.
 */
using System;

namespace Almevan.Conformance.Shared.Presentation
{
    public class ReverseEngineeringDataTypeCreatorEventArgs : EventArgs
    {
        public ReverseEngineeringDataTypeCreatorEventArgs()
        {
        }

        public ReverseEngineeringDataTypeCreatorEventArgs(ReverseEngineeringDataTypeCreatorModel reverseEngineeringDataTypeCreation)
        {
            ReverseEngineeringDataTypeCreation = reverseEngineeringDataTypeCreation;
        }

        public ReverseEngineeringDataTypeCreatorModel ReverseEngineeringDataTypeCreation { get; set; }
    }

    public class ComparisonSendingSystemTypeChangedEventArgs : EventArgs
    {
        public global::Almevan.Shared.HL7.ComparisonSendingSystemType ComparisonSendingSystemType { get; set; }
    }
}
