/*
 * Forms the root of an edited HL7 message in the editor tree. It holds the parsed message, its
 * message and specification definitions, and two validation lists supplied by the caller. Field
 * and component nodes walk up to this node to read the message's delimiter and character encoding.
 * The node has no link, no value of its own, and uses the message structure id as its text.
 */
namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;
    using System.Collections.Generic;

    using Almevan.Shared.HL7.Message;
    using Almevan.Shared.HL7.Specification;

    public class EditorMessageTreeNode : BaseEditorNode
    {
        #region Constructor

        /// <summary>
        /// The constructor keeps the validation lists by reference rather than building or copying
        /// them, so later changes a caller makes to those lists are visible through this node.
        /// </summary>
        public EditorMessageTreeNode(Message message, MessageDefinition messageDefinition, SpecificationDefinition specificationDefinition, List<MessageSegmentValidationError> messageSegmentValidationList, List<SegmentValidationPair> segmentValidationList)
        {
            this.Message = message;
            this.MessageDefinition = messageDefinition;
            this.SpecificationDefinition = specificationDefinition;
            this.MessageSegmentValidationList = messageSegmentValidationList;
            this.SegmentValidationList = segmentValidationList;

            // Name dereferences Message without a null check, so constructing this node needs a
            // non-null message.
            this.Text = this.Name;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Message.
        /// </summary>
        public Message Message { get; set; }

        /// <summary>
        /// Gets or sets the MessageDefinition.
        /// </summary>
        public MessageDefinition MessageDefinition { get; set; }

        /// <summary>
        /// Gets or sets the SpecificationDefinition.
        /// </summary>
        public SpecificationDefinition SpecificationDefinition { get; set; }

        /// <summary>
        /// Gets or sets MessageSegmentValidationList.
        /// </summary>
        public List<MessageSegmentValidationError> MessageSegmentValidationList { get; set; }

        /// <summary>
        /// Gets or sets SegmentValidationList.
        /// </summary>
        public List<SegmentValidationPair> SegmentValidationList { get; set; }

        public override string Name
        {
            get
            {
                
                // The displayed name is the message structure id, not a positional path like the
                // lower-level nodes use.
                return this.Message.MsgStructID;
            }
        }

        public override string LongName
        {
            get
            {
                if (this.MessageDefinition == null)
                {
                    return string.Empty;
                }
                else
                {
                    // The event description serves as the long name, and a missing definition
                    // gives an empty long name.
                    return this.MessageDefinition.EventDesc;
                }
            }
        }

        public override bool IsEmpty
        {
            get
            {
                return this.Message == null;
            }
        }

        public override object Definition
        {
            get
            {
                return this.MessageDefinition;
            }
        }

        public override object Link
        {
            get
            {
                // Being the root, the message has no specification link, unlike segment, field and
                // component nodes.
                return null;
            }
        }

        public override object Object
        {
            get
            {
                return this.Message;
            }
        }

        public override string Value
        {
            get
            {
                // A whole message has no single-line value in the editor, so Value is always empty
                // here.
                return string.Empty;
            }
        }

        #endregion
    }
}
