using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.HL7.Comparison;

namespace Almevan.Conformance.Shared.Presentation
{
	/// <summary>
	/// Field Link filter node to display the specification filter in Treeview.
	/// </summary>
	public class FieldLinkFilterNode : BaseNode
	{
		#region Constants
		public static string XML_ATTRIBUTE_FIELD_LINK_FILTER = "FieldLinkFilter";
		public static string XML_ATTRIBUTE_DESCRIPTION = "Description";
		public static string XML_ATTRIBUTE_SELECTION_TYPE = "SelectionType";
      #endregion


		#region Fields

		/// <summary>
		/// The list of Field Link Filter nodes to display in the UI.
		/// </summary>
		private List<FieldLinkFilterNode> _fieldLinkFilterNodes;
        #endregion


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldLinkFilterNode"/> class.
        /// </summary>
        public FieldLinkFilterNode(BaseNode parent, string description, SelectionType selectionType)
        {
            Parent = parent;
            Description = description;

            SetSelectionTypeCore(selectionType);
        }



		/// <summary>
		/// Initializes a new instance of the <see cref="FieldLinkFilterNode"/> class.
		/// </summary>
		/// <param name="parent">The parent.</param>
        /// <param name="selectionType">Type of the selection.</param>
        /// <param name="currentFieldLinkFilter">The current field link filter.</param>
		/// <param name="level">The current level in the tree.</param>
        public FieldLinkFilterNode(BaseNode parent, SelectionType selectionType, FieldLinkFilter currentFieldLinkFilter, int level)
            : this(parent, currentFieldLinkFilter.Description, selectionType)
		{
            FieldLinkFilter = currentFieldLinkFilter;

            Text = currentFieldLinkFilter.Description;

			if (level < 3 && FieldLinkFilter.ContainsFiledLinkFilters)
			{
				foreach (FieldLinkFilter fieldLinkFilter in this.FieldLinkFilter.FieldLinkFilters)
				{
					selectionType = selectionType == SelectionType.Partial ? SelectionType.NotSelected : selectionType;
					this.FieldLinkFilterNodes.Add(new FieldLinkFilterNode(this, selectionType, fieldLinkFilter, level + 1));
				}
            }
        }
        #endregion


        #region Properties

        public override IList Nodes
        {
            get { return _fieldLinkFilterNodes; }
        }


        public override bool ContainsNode
        {
            get { return NodesCount > 0; }
        }


        public override int NodesCount
        {
            get { return _fieldLinkFilterNodes == null ? 0 : _fieldLinkFilterNodes.Count; }
        }


		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
        public string Description { get; set; }

		/// <summary>
		/// Gets the filter for the description.
		/// </summary>
		/// <value>The field link filter for the description.</value>
        public FieldLinkFilter FieldLinkFilter { get; private set; }


		/// <summary>
		/// Gets the field link filter nodes.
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
		/// Gets a value indicating whether this filters has field link filters.
		/// </summary>
		/// <value>
		/// <c>true</c> if this filters has field link filters; otherwise, <c>false</c>.
		/// </value>
        public bool ContainsFieldLinkFilter
        {
			get { return _fieldLinkFilterNodes != null; }
		}

		/// <summary>
		/// Gets the position.
		/// </summary>
		/// <value>The position in the sequence.</value>
        public int Position
        {
			get { return this.FieldLinkFilter == null ? 0 : this.FieldLinkFilter.Position; }
        }
		#endregion

		// --------------------------------------------------------------------------------------------------

        #region Methods

        #region Serialization Methods

        public void WriteXml(System.Xml.XmlWriter writer)
		{
            writer.WriteStartElement(XML_ATTRIBUTE_FIELD_LINK_FILTER);
            writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description);
            writer.WriteAttributeString(XML_ATTRIBUTE_SELECTION_TYPE, this.SelectionType.ToString());

            if (this.SelectionType == SelectionType.Partial && this._fieldLinkFilterNodes != null)
            {
                foreach (var fieldLinkFilterNode in this.FieldLinkFilterNodes)
				{
					if (fieldLinkFilterNode.SelectionType != SelectionType.NotSelected)
					{
						fieldLinkFilterNode.WriteXml(writer);
					}
                }
			}
			
			writer.WriteEndElement();
		}
        #endregion
        #endregion
    }
}
