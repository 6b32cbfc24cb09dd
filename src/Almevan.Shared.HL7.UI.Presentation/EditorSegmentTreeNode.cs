/*
 * Represents one segment of an HL7 message as a node in the editor tree. The node holds the parsed
 * segment, its position in the message, and the specification link and definition that describe
 * it. Name and LongName read from those objects, using the first one that is present. Value turns
 * the segment back into text, using the delimiter and encoding settings of the nearest message
 * node above it in the tree.
 */
namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;

    using Almevan.Shared.HL7.Message;
    using Almevan.Shared.HL7.Specification;

    public class EditorSegmentTreeNode : BaseEditorNode
    {
        #region Constructor

        /// <summary>
        /// Any of segment, segmentLink and segmentDefinition may be null, and each property below
        /// falls back accordingly. This constructor sets Text once, and the property setters shown
        /// here do not set it again.
        /// </summary>
        public EditorSegmentTreeNode(Almevan.Shared.HL7.Message.Segment segment, int segmentIndex, SegmentLink segmentLink, SegmentDefinition segmentDefinition)
        {
            this.Segment = segment;
            this.SegmentIndex = segmentIndex;
            this.SegmentLink = segmentLink;
            this.SegmentDefinition = segmentDefinition;

            // Text is assigned after all four properties are set, because Name reads the
            // definition, the link and the segment.
            this.Text = this.Name;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Segment.
        /// </summary>
        public Almevan.Shared.HL7.Message.Segment Segment { get; set; }

        /// <summary>
        /// Gets or sets The positon of the segment in the list of segments in a message.
        /// </summary>
        public int SegmentIndex { get; private set; }

        /// <summary>
        /// Gets or sets the SegmentLink.
        /// </summary>
        public SegmentLink SegmentLink { get; set; }

        /// <summary>
        /// Gets or sets the SegmentDefinition.
        /// </summary>
        public SegmentDefinition SegmentDefinition { get; set; }

        /// <summary>
        /// The definition name comes first, then the link name, then the segment's own name, and an
        /// empty string when all three are null. For example, a node with a link but no definition
        /// shows the link's name, even if a segment is attached.
        /// </summary>
        public override string Name
        {
            get
            {
                if (this.SegmentDefinition == null)
                {
                    if (this.SegmentLink == null)
                    {
                        if (this.Segment == null)
                        {
                            return string.Empty;
                        }
                        else
                        {
                            return this.Segment.Name;
                        }
                    }
                    else
                    {
                        return this.SegmentLink.Name;
                    }
                }
                else
                {
                    return this.SegmentDefinition.Name;
                }
            }
        }

        /// <summary>
        /// The long name comes only from the definition, so a node with a segment or a link but no
        /// definition shows an empty long name.
        /// </summary>
        public override string LongName
        {
            get
            {
                if (this.SegmentDefinition == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.SegmentDefinition.LongName;
                }
            }
        }

        /// <summary>
        /// Empty means no message segment is attached, even when a definition or link is present.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                if (this.Segment == null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Definition, Link and Object expose the same three objects untyped, for callers that work
        /// through the base node.
        /// </summary>
        public override object Definition
        {
            get
            {
                return this.SegmentDefinition;
            }
        }

        public override object Link
        {
            get
            {
                return this.SegmentLink;
            }
        }

        public override object Object
        {
            get
            {
                return this.Segment;
            }
        }

        public override string Value
        {
            get
            {
                if (this.Segment != null)
                {
                    // The delimiters belong to the message, so the code walks up to the nearest
                    // message node. A segment node with no message ancestor gets null for both
                    // settings.
                    EditorMessageTreeNode messageNode = this.GetAncestor<EditorMessageTreeNode>();
                    Message message = messageNode == null ? null : messageNode.Message;
                    string fieldDelimiter = message == null ? null : message.FieldDelimiter;
                    string characterEncoding = message == null ? null : message.CharacterEncoding;
                    // Null delimiter or encoding values are passed as empty strings, so the writer
                    // always gets non-null text.
                    return HL7MessageWriter.WriteSegment(this.Segment, fieldDelimiter ?? string.Empty, characterEncoding ?? string.Empty);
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
