/*
 * Carries, as event arguments, the element selected in an HL7 message: its position, its place and
 * text in the message, and its definitions in the specification. The position is kept in a single
 * HL7Field object, and the Segment, Field, FieldRepetition, Component and SubComponent properties
 * read and write that object instead of holding their own values, so Position, which is formatted
 * from it, always reflects the latest values. The message and specification properties are plain
 * slots that this class never fills; they hold null or zero until the code building the arguments
 * sets them.
 */
using System;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// The element selected in a HL7 message (message, segment, field, component, sub-component), with its position,
    /// its content and its definition in the specification.
    /// </summary>
    public class MessageSelectionArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Starts from an empty HL7Field, so the position properties can be used without a null
        /// check.
        /// </summary>
        public MessageSelectionArgs() : this(new HL7Field())
        {
        }

        public MessageSelectionArgs(HL7Field hl7Field)
        {
            // A null argument is replaced by an empty HL7Field; a non-null one is kept as the same
            // instance, so the position setters below also change the caller's object.
            HL7Field = hl7Field ?? new HL7Field();
        }

        /// <summary>
        /// Values of zero or below become null, meaning the position stops above that level: for
        /// ("PID", 3, 0, 0) Field is 3 while Component and SubComponent are null.
        /// </summary>
        public MessageSelectionArgs(string segment, int field, int component, int subComponent)
            : this(new HL7Field(segment, null, field > 0 ? field : (int?)null, null, component > 0 ? component : (int?)null, subComponent > 0 ? subComponent : (int?)null))
        {
        }

        #endregion

        #region Position

        /// <summary>
        /// Gets the position of the element selected.
        /// </summary>
        public HL7Field HL7Field { get; private set; }

        public string Segment
        {
            get { return HL7Field.Segment; }
            set { HL7Field.Segment = value; }
        }

        public int? Field
        {
            get { return HL7Field.Field; }
            set { HL7Field.Field = value; }
        }

        public int? FieldRepetition
        {
            get { return HL7Field.FieldRepetition; }
            set { HL7Field.FieldRepetition = value; }
        }

        public int? Component
        {
            get { return HL7Field.Component; }
            set { HL7Field.Component = value; }
        }

        public int? SubComponent
        {
            get { return HL7Field.SubComponent; }
            set { HL7Field.SubComponent = value; }
        }

        /// <summary>
        /// Gets the position of the element selected, as text (PID-3.1).
        /// </summary>
        public string Position
        {
            // Computed on each read from HL7Field, so it follows any later change made through the
            // setters above.
            get { return HL7Util.GetPositionFromHL7Field(HL7Field); }
        }

        #endregion

        #region Message

        public Message.Message Message { get; set; }
        public int MessageIndex { get; set; }
        public int MessageStartPosition { get; set; }
        public string MessageContent { get; set; }

        public Segment SegmentObject { get; set; }
        public int SegmentIndex { get; set; }
        public int SegmentGroupFirstSegmentIndex { get; set; }
        public int SegmentGroupLastSegmentIndex { get; set; }
        public Message.Field FieldObject { get; set; }
        public int FieldIndex { get; set; }
        public Message.Component ComponentObject { get; set; }
        public Message.SubComponent SubComponentObject { get; set; }

        /// <summary>
        /// Gets or sets the ER7 content of the element selected.
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// Gets or sets the description of the selection shown to the user.
        /// </summary>
        public string Text { get; set; }

        #endregion

        #region Specification

        public LibraryDocument SpecificationDocument { get; set; }
        public SpecificationDefinition SpecificationDefinition { get; set; }
        public MessageDefinition MessageDefinition { get; set; }
        public SegmentDefinition SegmentDefinition { get; set; }
        public SegmentLink SegmentLink { get; set; }
        public FieldLink FieldLink { get; set; }
        public FieldDefinition FieldDefinition { get; set; }
        public FieldLink ComponentLink { get; set; }
        public FieldDefinition ComponentDefinition { get; set; }
        public FieldLink SubComponentLink { get; set; }
        public FieldDefinition SubComponentDefinition { get; set; }
        public TableMetadata TableMetadata { get; set; }
        public Table.Table Table { get; set; }
        public TableEntry TableEntry { get; set; }

        #endregion
    }
}
