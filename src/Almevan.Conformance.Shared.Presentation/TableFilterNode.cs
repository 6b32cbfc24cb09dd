using Almevan.Shared;
using Almevan.Shared.HL7.Comparison;

namespace Almevan.Conformance.Shared.Presentation
{
    using System.Xml;

	/// <summary>
	/// Table Filter Node.
	/// </summary>
	public class TableFilterNode : BaseNode
	{
		#region Constants
		public static string XML_ATTRIBUTE_TABLE_FILTER = "TableFilter";
		public static string XML_ATTRIBUTE_NAME = "Name";
		public static string XML_ATTRIBUTE_DESCRIPTION = "Description";
		#endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TableFilterNode"/> class.
        /// </summary>
		/// <param name="parent">The parent.</param>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
		/// <param name="selectionType">Type of the selection.</param>
		public TableFilterNode(BaseNode parent, string name, string description, SelectionType selectionType)
        {
            Parent = parent;
            Name = name;
			Description = description;
            Text = string.Format("{0} - {1}", name, description);

            SetSelectionTypeCore(selectionType);
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="TableFilterNode"/> class.
        /// </summary>
		/// <param name="parent">The parent.</param>
        public TableFilterNode(BaseNode parent, TableFilter tableFilter)
            : this(parent, tableFilter.Name, tableFilter.Description, SelectionType.NotSelected)
        {
            this.TableFilter = tableFilter;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the table filter represented by this node.
        /// </summary>
        /// <value>The table filter.</value>
        public TableFilter TableFilter { get; private set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }
		#endregion

        #region Methods

        #region Serialization Methods
        public void WriteXml(System.Xml.XmlWriter writer)
		{
            writer.WriteStartElement(XML_ATTRIBUTE_TABLE_FILTER);
			writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description);

            writer.WriteAttributeString("SelectionType", SelectionType.ToString());
            writer.WriteEndElement();
        }
        #endregion
        #endregion
    }
}
