using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.HL7.Comparison;

namespace Almevan.Conformance.Shared.Presentation
{
	/// <summary>
	/// The Segment Link Filter Node.
	/// </summary>
	public class SegmentLinkFilterNode : BaseNode
	{
		#region Constants
		public static string XML_ATTRIBUTE_SEGMENT_LINK_FILTER = "SegmentLinkFilter";
		public static string XML_ATTRIBUTE_NAME = "Name";
		public static string XML_ATTRIBUTE_SELECTION_TYPE = "SelectionType";
		#endregion

		#region Fields

		private List<SegmentLinkFilterNode> _segmentLinkFilterNodes;
		private List<FieldLinkFilterNode> _fieldLinkFilterNodes;

		#endregion


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SegmentLinkFilterNode"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="name">The name.</param>
        /// <param name="selectionType">The selection type.</param>
        public SegmentLinkFilterNode(BaseNode parent, string name, SelectionType selectionType)
        {
            Parent = parent;
            Name = name;

            SetSelectionTypeCore(selectionType);
        }



		/// <summary>
		/// Initializes a new instance of the <see cref="SegmentLinkFilterNode"/> class.
		/// </summary>
		/// <param name="parent">The parent.</param>
        /// <param name="selectionType">The type of selection.</param>
        /// <param name="currentSegmentLinkFilter">The current segment link filter.</param>
        public SegmentLinkFilterNode(BaseNode parent, SelectionType selectionType, SegmentLinkFilter currentSegmentLinkFilter)
            : this(parent, currentSegmentLinkFilter.Name, selectionType)
		{
            SegmentLinkFilter = currentSegmentLinkFilter;
            Text = IsSegmentGroup ?
                string.Format("<{0}>", SegmentLinkFilter.Name) : 
                string.Format("{0} - {1}", SegmentLinkFilter.Name, SegmentLinkFilter.Description);
			
            if (this.SegmentLinkFilter.IsSegmentGroup)
			{
				foreach (SegmentLinkFilter segLinkFilter in this.SegmentLinkFilter.SegmentLinkFilters)
				{
					selectionType = selectionType == SelectionType.Partial ? SelectionType.NotSelected : selectionType;
					this.SegmentLinkFilterNodes.Add(new SegmentLinkFilterNode(this, selectionType, segLinkFilter));
				}
			}
			else
			{
				foreach (FieldLinkFilter fieldLinkFilter in this.SegmentLinkFilter.FieldLinkFilters)
				{
					selectionType = selectionType == SelectionType.Partial ? SelectionType.NotSelected : selectionType;
					this.FieldLinkFilterNodes.Add(new FieldLinkFilterNode(this, selectionType, fieldLinkFilter, 0));
        }
      }
		}
        #endregion


        #region Properties

        public override IList Nodes
        {
            get
            {
                if (IsSegmentGroup)
                {
                    return _segmentLinkFilterNodes;
                }
                return _fieldLinkFilterNodes;
            }
        }


        public override bool ContainsNode
        {
            get { return NodesCount > 0; }
        }


        public override int NodesCount
        {
            get{ if (IsSegmentGroup)
                {
                    return _segmentLinkFilterNodes == null ? 0 : _segmentLinkFilterNodes.Count;
                }
                return _fieldLinkFilterNodes == null ? 0 : _fieldLinkFilterNodes.Count;
            }
        }


		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
        public string Name { get; set; }

		/// <summary>
		/// Gets the segment link filter for the selection.
		/// </summary>
		/// <value>The segment link filter.</value>
        public SegmentLinkFilter SegmentLinkFilter { get; private set; }

		/// <summary>
		/// Gets or sets the segment link filter nodes.
		/// </summary>
		/// <value>The segment link filter nodes.</value>
        public List<SegmentLinkFilterNode> SegmentLinkFilterNodes
        {
			get
			{
				if (_segmentLinkFilterNodes == null) 
				{ 
					_segmentLinkFilterNodes = new List<SegmentLinkFilterNode>(); 
				}
				return _segmentLinkFilterNodes; 
			}

			private set { _segmentLinkFilterNodes = value; }
		}


		/// <summary>
		/// Gets or sets the Field link filter nodes.
		/// </summary>
		/// <value>The field link filter nodes.</value>
        public List<FieldLinkFilterNode> FieldLinkFilterNodes
        {
			get
			{
				if (_fieldLinkFilterNodes == null) 
				{ 
					_fieldLinkFilterNodes = new List<FieldLinkFilterNode>(); 
				}
				return _fieldLinkFilterNodes; 
			}

			private set { _fieldLinkFilterNodes = value; }
        }

		/// <summary>
		/// Gets a value indicating whether this filter is a segment group.
		/// </summary>
		/// <value>
		/// <c>true</c> if this filter is a segment group; otherwise, <c>false</c>.
		/// </value>
        public bool IsSegmentGroup
        {
			get { return SegmentLinkFilter == null ? false : SegmentLinkFilter.IsSegmentGroup; }
		}

		#endregion
		// --------------------------------------------------------------------------------------------------

        #region Methods

        #region Serialization Methods
        public void WriteXml(System.Xml.XmlWriter writer)
		{
            writer.WriteStartElement(XML_ATTRIBUTE_SEGMENT_LINK_FILTER);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_SELECTION_TYPE, this.SelectionType.ToString());

            if (this.SelectionType == SelectionType.Partial)
            {
                if (IsSegmentGroup)
                {
                    if (this._segmentLinkFilterNodes != null)
                    {
                        foreach (SegmentLinkFilterNode segmentLinkFilterNode in this.SegmentLinkFilterNodes)
						{
							if (segmentLinkFilterNode.SelectionType != SelectionType.NotSelected)
							{
								segmentLinkFilterNode.WriteXml(writer);
							}
                        }
                    }
                }
                else
                {
                    if (this._fieldLinkFilterNodes != null)
                    {
                        foreach (FieldLinkFilterNode fieldLinkFilterNode in this.FieldLinkFilterNodes)
						{
							if (fieldLinkFilterNode.SelectionType != SelectionType.NotSelected)
							{
								fieldLinkFilterNode.WriteXml(writer);
							}
                        }
                    }
                }
			}

			writer.WriteEndElement();
		}
        #endregion
        #endregion
    }
}
