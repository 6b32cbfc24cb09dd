/*
 * Holds one ReverseEngineeringDataTypeSelection in a settable property, built either empty or
 * around a given selection.
 */
using Almevan.Shared.HL7;

namespace Almevan.Conformance.Shared.Presentation
{
    public class ReverseEngineeringDataTypeSelectionModel
    {
        /// <summary>
        /// Leaves Selection at its default until a caller assigns it.
        /// </summary>
        public ReverseEngineeringDataTypeSelectionModel() { }

        public ReverseEngineeringDataTypeSelectionModel(ReverseEngineeringDataTypeSelection selection) 
        { 
			Selection = selection;
		}

        public ReverseEngineeringDataTypeSelection Selection { get; set; }
    }
}
