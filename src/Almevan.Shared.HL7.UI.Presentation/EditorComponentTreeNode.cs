/*
 * Represents one component of an HL7 field as a node in the editor tree. It pairs the parsed
 * Component with the field's specification link and definition, plus the segment name and the
 * field and component positions that address it. The constructor stores these values and then
 * derives the node text from Name. The overrides return the component, link and definition through
 * the untyped Definition, Link and Object members. Value renders the component as text, taking the
 * character encoding from the nearest message node above it.
 */
namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;

    using Almevan.Shared.HL7.Message;
    using Almevan.Shared.HL7.Specification;
    
    public class EditorComponentTreeNode : BaseEditorNode
    {
        #region Constructor

        /// <summary>
        /// Component may be null, which makes IsEmpty true and Value empty; the positions are only
        /// read to build the dotted Name.
        /// </summary>
        public EditorComponentTreeNode(Component component, FieldLink fieldLink, FieldDefinition fieldDefinition, string segmentName, int fieldPosition, int componentPosition)
        {
            this.Component = component;
            this.FieldLink = fieldLink;
            this.FieldDefinition = fieldDefinition;
            this.SegmentName = segmentName;
            this.FieldPosition = fieldPosition;
            this.ComponentPosition = componentPosition;

            // Name reads SegmentName and both positions, so this line must stay after them. Text
            // is a snapshot that the shown code does not refresh if those properties change later.
            this.Text = this.Name;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Component.
        /// </summary>
        public Component Component { get; set; }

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

        /// <summary>
        /// Gets or sets the ComponentPosition.
        /// </summary>
        public int ComponentPosition { get; set; }

        public override string Name
        {
            get
            {
                // Builds a dotted address: segment PID, field 3, component 1 gives PID.3.1.
                return string.Format("{0}.{1}.{2}", this.SegmentName, this.FieldPosition, this.ComponentPosition);
            }
        }

        public override string LongName
        {
            get
            {
                // A node with no field link still gets a display row, just with a blank long name.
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
                return this.Component == null;
            }
        }

        public string TableId
        {
            get
            {
                // Zero-pads the table taken from the field link to four characters, so 78 becomes
                // 0078, while values four or more characters long pass through unchanged. A
                // missing link or an empty table gives an empty string.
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
                return this.Component;
            }
        }

        public override string Value
        {
            get
            {
                if (this.Component != null)
                {
                    // The character encoding is held by the message, so the tree is searched
                    // upward for it. If there is no message ancestor or its Message is null, the
                    // null-conditional chain passes a null encoding to the writer instead of
                    // throwing.
                    EditorMessageTreeNode messageNode = this.GetAncestor<EditorMessageTreeNode>();
                    var message = messageNode?.Message;
                    var characterEncoding = message?.CharacterEncoding;
                    return HL7MessageWriter.WriteComponent(this.Component, characterEncoding);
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
