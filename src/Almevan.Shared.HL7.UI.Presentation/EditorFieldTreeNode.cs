/*
 * Represents one HL7 field of a segment as a node in the editor tree. It holds the parsed Field,
 * its index, its specification link and definition, the segment name and the field position. The
 * constructor fills these in and then sets the node text from Name. The overrides expose the
 * field, link and definition through the untyped Definition, Link and Object members. Value
 * serializes the field using the field delimiter and character encoding taken from the enclosing
 * message node.
 */
namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;

    using Almevan.Shared.HL7.Message;
    using Almevan.Shared.HL7.Specification;

    public class EditorFieldTreeNode : BaseEditorNode
    {
        #region Constructor
        
        /// <summary>
        /// FieldIndex and FieldPosition are stored as separate values; only FieldPosition takes
        /// part in Name. A null field marks the node as empty.
        /// </summary>
        public EditorFieldTreeNode(Almevan.Shared.HL7.Message.Field field, int fieldIndex, Almevan.Shared.HL7.Specification.FieldLink fieldLink, FieldDefinition fieldDefinition, string segmentName, int fieldPosition)
        {
            this.Field = field;
            this.FieldIndex = fieldIndex;
            this.FieldLink = fieldLink;
            this.FieldDefinition = fieldDefinition;
            this.SegmentName = segmentName;
            this.FieldPosition = fieldPosition;
            // This must run last because Name is built from SegmentName and FieldPosition, which
            // are assigned just above.
            this.Text = this.Name;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Field.
        /// </summary>
        public Almevan.Shared.HL7.Message.Field Field { get; set; }

        /// <summary>
        /// Gets or sets the FieldIndex.
        /// </summary>
        public int FieldIndex { get; set; }

        /// <summary>
        /// Gets or sets the FieldLink.
        /// </summary>
        public FieldLink FieldLink { get; set; }

        /// <summary>
        /// Gets or sets the FieldDefinition.
        /// </summary>
        public FieldDefinition FieldDefinition { get; set; }

        /// <summary>
        /// Gets or sets the SegmentName.
        /// </summary>
        public string SegmentName { get; set; }

        /// <summary>
        /// Gets or sets the FieldPosition.
        /// </summary>
        public int FieldPosition { get; set; }

        #endregion

        #region Methods

        public override string Name
        {
            get
            {
                // Two-part address such as PID.3, one level shorter than the component and
                // subcomponent names.
                return string.Format("{0}.{1}", this.SegmentName, this.FieldPosition);
            }
        }

        public override string LongName
        {
            get
            {
                if (this.FieldLink == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.FieldLink.Name;
                }
            }
        }

        public override bool IsEmpty
        {
            get
            {
                return this.Field == null;
            }
        }

        public string TableId
        {
            get
            {
                // Same padding rule as the component node: table 5 becomes 0005, and no link or a
                // blank table yields an empty string.
                if ((this.FieldLink != null) && (!string.IsNullOrEmpty(this.FieldLink.Table)))
                {
                    return this.FieldLink.Table.PadLeft(4, '0');
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public override object Definition
        {
            get
            {
                return this.FieldDefinition;
            }
        }

        public override object Link
        {
            get
            {
                return this.FieldLink;
            }
        }

        public override object Object
        {
            get
            {
                return this.Field;
            }
        }

        public override string Value
        {
            get
            {
                if (this.Field != null)
                {
                    // Both the delimiter and the encoding come from the message found by walking
                    // up the tree. When no message node is found, both arguments become null
                    // rather than raising an exception here.
                    EditorMessageTreeNode messageNode = this.GetAncestor<EditorMessageTreeNode>();
                    var message = messageNode?.Message;
                    var fieldDelimiter = message?.FieldDelimiter;
                    var characterEncoding = message?.CharacterEncoding;
                    // The field delimiter is passed only at this level; the component writer call
                    // takes just the encoding, and the subcomponent writer call takes neither.
                    return HL7MessageWriter.WriteField(this.Field, fieldDelimiter, characterEncoding);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        #endregion
    }
}
