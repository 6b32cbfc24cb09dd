/*
 * Edits one filter entry of the gap analysis as a grid row. It copies an
 * HL7MessageComparisonFilterEntry into bindable properties, keeping the element positions as text,
 * and GetObjectFromModel builds a new entry back from them. Positions pass through FromPosition
 * and ToPosition, so a position of zero or below shows as an empty cell, and an empty or
 * non-numeric cell is sent back as -1.
 */
using System;
using System.ComponentModel;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// One filter of the elements compared by the message gap analysis.
    /// </summary>
    public class HL7MessageComparisonFilterEntryModel
    {
        #region Constructors

        public HL7MessageComparisonFilterEntryModel()
        {
            // Positions start as empty text, never null, so a row left unfilled reads back as -1
            // for each position.
            Field = string.Empty;
            Component = string.Empty;
            SubComponent = string.Empty;
        }

        public HL7MessageComparisonFilterEntryModel(HL7MessageComparisonFilterEntry entry)
            : this()
        {
            // A null entry gives the defaults: enabled, empty positions, and the other values at
            // their type defaults.
            if (entry != null)
            {
                Enabled = entry.Enabled;
                OperatorType = entry.OperatorType;
                OpeningParentheses = entry.OpeningParentheses;
                ClosingParentheses = entry.ClosingParentheses;
                Segment = entry.Segment;
                // For example, a Field of 3 shows as "3", while 0 shows as an empty cell.
                Field = FromPosition(entry.Field);
                Component = FromPosition(entry.Component);
                SubComponent = FromPosition(entry.SubComponent);
                IsType = entry.IsType;
                OperationType = entry.OperationType;
                Criteria = entry.Criteria;
            }
        }

        /// <summary>
        /// Removes the settings of the advanced mode.
        /// </summary>
        public void ResetAdvancedSettings()
        {
            // Afterwards ContainsAdvancedSettings is false, since it checks exactly these three
            // values.
            OperatorType = OperatorType.And;
            OpeningParentheses = string.Empty;
            ClosingParentheses = string.Empty;
        }

        #endregion

        #region Properties

        /// <summary>
        /// New rows are enabled; the copy constructor overrides this from the entry.
        /// </summary>
        public bool Enabled { get; set; } = true;

        public OperatorType OperatorType { get; set; }

        public string OpeningParentheses { get; set; }

        public string ClosingParentheses { get; set; }

        public FilterIsType IsType { get; set; }

        public FilterOperationType OperationType { get; set; }

        public string Criteria { get; set; }

        /// <summary>
        /// Gets a value indicating whether the entry uses the settings of the advanced mode.
        /// </summary>
        public bool ContainsAdvancedSettings
        {
            // Advanced means an Or operator or any parenthesis text; And with null or empty
            // parentheses is the simple mode.
            get { return OperatorType == OperatorType.Or || !string.IsNullOrEmpty(OpeningParentheses) || !string.IsNullOrEmpty(ClosingParentheses); }
        }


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
        public HL7MessageComparisonFilterEntry GetObjectFromModel()
        {
            return new HL7MessageComparisonFilterEntry
            {
                Enabled = Enabled,
                OperatorType = OperatorType,
                OpeningParentheses = OpeningParentheses,
                ClosingParentheses = ClosingParentheses,
                Segment = Segment,
                Field = FieldValue,
                Component = ComponentValue,
                SubComponent = SubComponentValue,
                IsType = IsType,
                OperationType = OperationType,
                Criteria = Criteria
            };
        }

        private static int ToPosition(string value)
        {
            int position;
            // For example, "" becomes -1 and "4" becomes 4, but "0" stays 0. A position of 0 read
            // from an entry therefore comes back as -1, because it was first shown as an empty
            // cell.
            return int.TryParse(value, out position) ? position : -1;
        }

        private static string FromPosition(int position)
        {
            return position > 0 ? position.ToString() : string.Empty;
        }

        #endregion
    }
}
