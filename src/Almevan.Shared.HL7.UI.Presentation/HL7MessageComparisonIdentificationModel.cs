/*
 * Holds the fields that identify a message for the gap analysis, plus whether identifiers compare
 * as numbers, as a bindable list of row models. The constructor copies an
 * HL7MessageComparisonIdentification in, and GetObjectFromModel builds a new one from the current
 * rows, in list order.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// The fields that identify a message when the message gap analysis compares messages by field.
    /// </summary>
    public class HL7MessageComparisonIdentificationModel
    {
        public HL7MessageComparisonIdentificationModel()
        {
            Fields = new BindingList<HL7MessageComparisonIdentificationFieldModel>();
        }

        public HL7MessageComparisonIdentificationModel(HL7MessageComparisonIdentification identification)
            : this()
        {
            // A null identification gives an empty list with ConsiderIdAsNumeric false.
            if (identification != null)
            {
                ConsiderIdAsNumeric = identification.ConsiderIdAsNumeric;
                foreach (var field in identification.Fields)
                {
                    Fields.Add(new HL7MessageComparisonIdentificationFieldModel(field));
                }
            }
        }

        public BindingList<HL7MessageComparisonIdentificationFieldModel> Fields { get; private set; }

        public bool ConsiderIdAsNumeric { get; set; }

        public bool ContainsField
        {
            get { return Fields.Count > 0; }
        }

        /// <summary>
        /// Gets the identification this model stands for.
        /// </summary>
        public HL7MessageComparisonIdentification GetObjectFromModel()
        {
            var identification = new HL7MessageComparisonIdentification { ConsiderIdAsNumeric = ConsiderIdAsNumeric };
            // Each row is converted at call time, so blank positions in the grid become 0 here.
            identification.Fields = Fields.Select(field => field.GetObjectFromModel()).ToList();
            return identification;
        }
    }
}
