using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.HL7.Comparison;

namespace Almevan.Conformance.Shared.Presentation
{
	/// <summary>
	/// Message Type Node in UI.
	/// </summary>
	public class MsgTypeNode : BaseNode
	{
		#region Constants
		public static string XML_ATTRIBUTE_MESSAGE_TYPE = "MessageType";
		public static string XML_ATTRIBUTE_NAME = "Name";
		public static string XML_ATTRIBUTE_SELECTION_TYPE = "SelectionType";
        #endregion



        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MsgTypeNode"/> class.
        /// </summary>
		/// <param name="messageType">Type of the message.</param>
        /// <param name="selectionType">Type of the selection.</param>
        public MsgTypeNode(string messageType, SelectionType selectionType)
        {
			Text = messageType;
            Name = messageType;

            SetSelectionTypeCore(selectionType);

            MessageFilterNodes = new List<MessageFilterNode>();
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="MsgTypeNode"/> class.
        /// </summary>
		/// <param name="messageType">Type of the message.</param>
        /// <param name="selectionType">Type of the selection.</param>
        /// <param name="messageFilters">The message filters.</param>
		public MsgTypeNode(string messageType, SelectionType selectionType, List<MessageFilter> messageFilters)
            : this(messageType, selectionType)
		{
      if (messageFilters != null)
			{
				foreach (MessageFilter messageFilter in messageFilters)
				{
					selectionType = selectionType == SelectionType.Partial ? SelectionType.NotSelected : selectionType;
					this.MessageFilterNodes.Add(new MessageFilterNode(this, selectionType, messageFilter));
				}
      }
		}
        #endregion


        #region Properties

        public override IList Nodes
        {
            get { return MessageFilterNodes; }
        }


        public override bool ContainsNode
        {
            get { return NodesCount > 0; }
        }


        public override int NodesCount
        {
            get { return MessageFilterNodes == null ? 0 : MessageFilterNodes.Count; }
        }


		/// <summary>
		/// Gets or sets the Message Type.
		/// </summary>
		/// <value>The name.</value>
        public string Name { get; set; }

		/// <summary>
		/// Gets the message filter nodes.
		/// </summary>
		/// <value>The message filter nodes.</value>
        public List<MessageFilterNode> MessageFilterNodes { get; private set; }
        #endregion



        #region Methods

        #region Serialization Methods

        public void WriteXml(System.Xml.XmlWriter writer)
		{
            writer.WriteStartElement(XML_ATTRIBUTE_MESSAGE_TYPE);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_SELECTION_TYPE, this.SelectionType.ToString());

            if (this.SelectionType == SelectionType.Partial)
            {
                foreach (MessageFilterNode messageFilterNode in MessageFilterNodes)
				{
					if (messageFilterNode.SelectionType != SelectionType.NotSelected)
					{
						messageFilterNode.WriteXml(writer);
					}
                }
			}

			writer.WriteEndElement();
		}
        #endregion
        #endregion
    }
}
