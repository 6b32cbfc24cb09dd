using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.HL7.Comparison;

namespace Almevan.Conformance.Shared.Presentation
{
	/// <summary>
	/// The message filter node.
	/// </summary>
	public class MessageFilterNode : BaseNode  
	{
		#region Constants
		public static string XML_ATTRIBUTE_MESSAGE_FILTER = "MessageFilter";
		public static string XML_ATTRIBUTE_NAME = "Name";
		public static string XML_ATTRIBUTE_SELECTION_TYPE = "SelectionType";
        #endregion



        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageFilterNode"/> class.
        /// </summary>
        public MessageFilterNode(BaseNode parent, string name, SelectionType selectionType)
        {
            Parent = parent;
            Name = name;
            SetSelectionTypeCore(selectionType);

            SegmentLinkFilterNodes = new List<SegmentLinkFilterNode>();
        }


		/// <summary>
		/// Initializes a new instance of the <see cref="MessageFilterNode"/> class.
		/// </summary>
		/// <param name="parent">The parent.</param>
        /// <param name="selectionType">Type of the selection.</param>
        /// <param name="messageFilter">The message filter.</param>
        public MessageFilterNode(BaseNode parent, SelectionType selectionType, MessageFilter messageFilter)
            : this(parent, messageFilter.Name, selectionType)
		{
			MessageFilter = messageFilter;
            Text = string.Format("{0} - {1}", messageFilter.Name, messageFilter.Description);

			foreach (SegmentLinkFilter segmentLinkFilter in this.MessageFilter.SegmentLinkFilters)
			{
				selectionType = selectionType == SelectionType.Partial ? SelectionType.NotSelected : selectionType;
				this.SegmentLinkFilterNodes.Add(new SegmentLinkFilterNode(this, selectionType, segmentLinkFilter));
			}
		}
        #endregion


        #region Properties

        public override IList Nodes
        {
            get { return SegmentLinkFilterNodes; }
        }


        public override bool ContainsNode
        {
            get { return NodesCount > 0; }
        }


        public override int NodesCount
        {
            get { return SegmentLinkFilterNodes == null ? 0 : SegmentLinkFilterNodes.Count; }
        }



		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
        public string Name { get; set; }

		/// <summary>
		/// Gets the message filter.
		/// </summary>
		/// <value>The message filter.</value>
        public MessageFilter MessageFilter { get; private set; }

		/// <summary>
		/// Gets the field link filter nodes.
		/// </summary>
		/// <value>The field link filter nodes.</value>
        public List<SegmentLinkFilterNode> SegmentLinkFilterNodes { get; private set; }
        #endregion


        #region Methods

        #region Serialization Methods

        public void WriteXml(System.Xml.XmlWriter writer)
		{
            writer.WriteStartElement(XML_ATTRIBUTE_MESSAGE_FILTER);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_SELECTION_TYPE, this.SelectionType.ToString());

            if (this.SelectionType == SelectionType.Partial)
            {
                foreach (SegmentLinkFilterNode segmentLinkFilterNode in SegmentLinkFilterNodes)
                {
					if (segmentLinkFilterNode.SelectionType != SelectionType.NotSelected)
					{
						segmentLinkFilterNode.WriteXml(writer);
					}
                }
			}

			writer.WriteEndElement();
		}
        #endregion
        #endregion
    }
}
