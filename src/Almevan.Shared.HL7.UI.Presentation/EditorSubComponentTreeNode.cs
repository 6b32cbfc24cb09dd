/*
 * Represents one subcomponent of an HL7 component as the deepest node in the editor tree. It holds
 * the parsed SubComponent together with the field's specification link and definition. It also
 * holds the segment name and the field, component and subcomponent positions that make up its
 * address. The constructor stores these and sets the node text from Name. The overrides expose the
 * data through the untyped Definition, Link and Object members. Value renders the subcomponent
 * without consulting any ancestor node.
 */
namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;

    using Almevan.Shared.HL7.Message;
    using Almevan.Shared.HL7.Specification;
    
    public class EditorSubComponentTreeNode : BaseEditorNode
    {
        #region Constructor

        /// <summary>
        /// The link and definition belong to the enclosing field, so several subcomponent nodes can
        /// share the same FieldLink. A null subcomponent makes the node empty.
        /// </summary>
        public EditorSubComponentTreeNode(SubComponent subComponent, FieldLink fieldLink, FieldDefinition fieldDefinition, string segmentName, int fieldPosition, int componentPosition, int subComponentPosition)
        {
            this.SubComponent = subComponent;
            this.FieldLink = fieldLink;
            this.FieldDefinition = fieldDefinition;
            this.SegmentName = segmentName;
            this.FieldPosition = fieldPosition;
            this.ComponentPosition = componentPosition;
            this.SubComponentPosition = subComponentPosition;

            // This is placed after all position assignments because Name formats every one of
            // them; it is not recomputed later in the shown code.
            this.Text = this.Name;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the SubComponent.
        /// </summary>
        public SubComponent SubComponent { get; set; }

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

        /// <summary>
        /// Gets or sets the SubComponentPosition.
        /// </summary>
        public int SubComponentPosition { get; set; }

        public override string Name
        {
            get
            {
                // Four-part address: segment PID, field 5, component 1, subcomponent 2 gives
                // PID.5.1.2.
                return string.Format("{0}.{1}.{2}.{3}", this.SegmentName, this.FieldPosition, this.ComponentPosition, this.SubComponentPosition);
            }
        }

        public override string LongName
        {
            get
            {
                // The long name is the field link's name, so it matches the long name shown on the
                // parent field and component nodes.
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
                return this.SubComponent == null;
            }
        }

        public string TableId
        {
            get
            {
                // The table id is padded to four digits with leading zeros, for example 123
                // becomes 0123. It falls back to an empty string when there is no link or no
                // table.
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
                return this.SubComponent;
            }
        }

        public override string Value
        {
            get
            {
                if (this.SubComponent != null)
                {
                    // Unlike the field and component nodes, this path does not look up the message
                    // ancestor, so the writer receives neither a delimiter nor an encoding.
                    return HL7MessageWriter.WriteSubComponent(this.SubComponent);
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
