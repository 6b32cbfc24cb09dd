using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments of a value chosen in the data distribution: the element and the value.
    /// </summary>
    public class DataDistributionRetrieveSelectionFromPositionEventArgs : EventArgs
    {
        public DataDistributionRetrieveSelectionFromPositionEventArgs(DataDistributionFieldModel dataDistributionField, string content)
        {
            DataDistributionField = dataDistributionField;
            Content = content;
            HL7Field = new HL7Field(dataDistributionField.Segment, null, dataDistributionField.FieldValue > 0 ? dataDistributionField.FieldValue : (int?)null, null,
                dataDistributionField.ComponentValue > 0 ? dataDistributionField.ComponentValue : (int?)null,
                dataDistributionField.SubComponentValue > 0 ? dataDistributionField.SubComponentValue : (int?)null);
        }

        public DataDistributionFieldModel DataDistributionField { get; private set; }

        /// <summary>
        /// Gets the value chosen.
        /// </summary>
        public string Content { get; private set; }

        /// <summary>
        /// Gets the position of the element.
        /// </summary>
        public HL7Field HL7Field { get; private set; }
    }
}
