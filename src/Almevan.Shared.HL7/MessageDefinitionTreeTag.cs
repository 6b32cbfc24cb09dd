using System;
using System.Collections.Generic;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Serves as the 'Tag' property of each of the nodes of the segment validation TreeView.
    /// </summary>
    public class MessageDefinitionTreeTag
    {
        public MessageDefinitionTreeTag()
        {
        }

		public MessageDefinitionTreeTag(string position, string name, string value, string collapsedValue, object entity)
		{
			this.Position        = position;
			this.DisplayPosition = true;
			this.Name            = name;
			this.Value           = value;
			this.CollapsedValue  = collapsedValue;
			this.Entity          = entity;
		}

		/// <summary>
        /// Constructs
        /// </summary>
		/// <param name="position"></param> Position of the element as given by the message specification.
        /// <param name="segmentIndex"></param> Index of the segment in the message HL7Message.
        /// <param name="fieldIndex"></param> Index of the field in the segment of the HL7Message.
        public MessageDefinitionTreeTag(string position, int segmentIndex, int fieldIndex, List<StringPart> valueParts, List<StringPart> collapsedValueParts, object entity)
        {
			this.Position            = position;
			this.DisplayPosition     = true;
            this.SegmentIndex        = segmentIndex;
            this.FieldIndex          = fieldIndex;
	        this.ValueParts          = valueParts;
	        this.CollapsedValueParts = collapsedValueParts;
	        this.Entity              = entity;
        }

        /// <summary>
        /// Constructs
        /// </summary>
		/// <param name="position"></param> Position of the element as given by the message specification.
        /// <param name="segmentIndex"></param> Index of the segment in the message HL7Message.
        /// <param name="fieldIndex"></param> Index of the field in the segment of the HL7Message.
		/// <param name="displayPosition"></param> True if we need to display parent position
        public MessageDefinitionTreeTag(string position, int segmentIndex, int fieldIndex, bool displayPosition)
        {
			this.Position        = position;
			this.DisplayPosition = displayPosition;
            this.SegmentIndex    = segmentIndex;
            this.FieldIndex      = fieldIndex;
        }

        /// <summary>
        /// Represents the position of the data element as given by the message HL7Message.
        /// </summary>
        public string Position { get; set; }

		/// <summary>
		/// True if the position has to be displayed.
		/// </summary>
		public bool DisplayPosition { get; set; }

        /// <summary>
        /// Represents the segment index in the message HL7Message for which this tag is created.
        /// </summary>
        public int SegmentIndex { get; set; }

        /// <summary>
        /// Represents the field index in the segment HL7Message for which this tag is created.
        /// </summary>
        public int FieldIndex { get; set; }

		/// <summary>
		/// Returns the name of the element in the message definition.
		/// Meaningful only for nodes that have no index.
		/// E.g. field : MSH-4.1-2
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Returns the value of the element in the message definition.
		/// Meaningful only for nodes that have no index.
		/// E.g. field : MSH-4.1-2
		/// </summary>
		public string Value { get; set; }

	    /// <summary>
	    /// Returns the different part the Value parameter is made of.
	    /// </summary>
		public List<StringPart> ValueParts { get; set; }

		/// <summary>
		/// Returns the value of the element (compressed) in the message definition.
		/// Meaningful only for nodes that have an index.
		/// E.g. field : MSH-4
		/// </summary>
		public string CollapsedValue { get; set; }

	    /// <summary>
	    /// Returns the different parts the CollapsedValue parameter is made of.
	    /// </summary>
		public List<StringPart> CollapsedValueParts { get; set; }

        public object Entity { get; set; }
    }

}
