using Almevan.Shared;
using Almevan.Shared.HL7.Comparison;

namespace Almevan.Conformance.Shared.Presentation
{
	using System.Collections;
    using System.Collections.Generic;
    using System.Xml;

	/// <summary>
	/// Table Type Node in the UI.
	/// </summary>
	public class TableTypeNode : BaseNode
	{
		#region Constants
		public const string XML_ATTRIBUTE_TABLE_TYPE = "TableType";
		public const string XML_ATTRIBUTE_NAME = "Name";
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="TableTypeNode"/> class.
		/// </summary>
        public TableTypeNode()
		{
			TableFilterNodes = new List<TableFilterNode>();
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="TableTypeNode"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="selectionType">Type of the selection.</param>
		public TableTypeNode(string name, SelectionType selectionType)
			: this()
		{
			this.Name = name;
			this.SelectionType = selectionType;
		}


        public TableTypeNode(string name, string text, List<TableFilter> tableFilters)
            : this()
		{
			Name = name;
			Text = text;

            if (tableFilters != null)
            {
				foreach (TableFilter tableFilter in tableFilters)
				{
					this.TableFilterNodes.Add(new TableFilterNode(this, tableFilter));
				}
			}
		}
		#endregion

        #region Properties

        public override IList Nodes
        {
            get { return TableFilterNodes; }
        }


        public override bool ContainsNode
        {
            get { return NodesCount > 0; }
        }


        public override int NodesCount
        {
            get { return TableFilterNodes == null ? 0 : TableFilterNodes.Count; }
        }


		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Table filter nodes.
        /// </summary>
        /// <value>The table filter nodes.</value>
        public List<TableFilterNode> TableFilterNodes { get; private set; }
        #endregion

        #region Methods

        #region Serialization Methods
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement(XML_ATTRIBUTE_TABLE_TYPE);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
			writer.WriteAttributeString("SelectionType", SelectionType.ToString());

			if (this.SelectionType == SelectionType.Partial)
			{
                foreach (TableFilterNode node in this.TableFilterNodes)
                {
					if (node.SelectionType != SelectionType.NotSelected)
					{
						node.WriteXml(writer);
					}
				}
			}
			writer.WriteEndElement();
		}
        #endregion
        #endregion
    }
}
