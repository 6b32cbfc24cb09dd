/*
 * Edits one identifying field as a grid row, keeping the positions as text. It works like the
 * filter entry row, except that ToPosition turns empty or non-numeric text into 0 instead of -1,
 * so positions of zero or below come back from a round trip as 0.
 */
using System;
using System.ComponentModel;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// One field identifying a message when messages are compared by field.
    /// </summary>
    public class HL7MessageComparisonIdentificationFieldModel
    {
        #region Constructors

        public HL7MessageComparisonIdentificationFieldModel()
        {
            Field = string.Empty;
            Component = string.Empty;
            SubComponent = string.Empty;
        }

        public HL7MessageComparisonIdentificationFieldModel(HL7MessageComparisonIdentificationField field)
            : this()
        {
            // A null field leaves the segment null and every position empty.
            if (field != null)
            {
                Segment = field.Segment;
                Field = FromPosition(field.Field);
                Component = FromPosition(field.Component);
                SubComponent = FromPosition(field.SubComponent);
            }
        }

        #endregion

        #region Properties


        public string Segment { get; set; }

        public string Field { get; set; }

        public string Component { get; set; }

        public string SubComponent { get; set; }

        /// <summary>
        /// Gets or sets the specification the element is chosen from.
        /// </summary>
        public SpecificationDefinition SpecificationDefinition { get; set; }

        public int FieldValue
        {
            get { return ToPosition(Field); }
        }

        public int ComponentValue
        {
            get { return ToPosition(Component); }
        }

        public int SubComponentValue
        {
            get { return ToPosition(SubComponent); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the entry this row stands for.
        /// </summary>
        public HL7MessageComparisonIdentificationField GetObjectFromModel()
        {
            // Segment and field go through the constructor; component and subcomponent are set
            // afterwards, each 0 when its cell is blank.
            return new HL7MessageComparisonIdentificationField(Segment, FieldValue) { Component = ComponentValue, SubComponent = SubComponentValue };
        }

        private static int ToPosition(string value)
        {
            int position;
            // For example, "" or "x" gives 0, and "2" gives 2.
            return int.TryParse(value, out position) ? position : 0;
        }

        private static string FromPosition(int position)
        {
            return position > 0 ? position.ToString() : string.Empty;
        }

        #endregion
    }
}
