using Almevan.Shared;
using System.Collections.Generic;

namespace Almevan.Connectors.Util
{
	/// <summary>
	/// Represent a diagram to import with the items to insert.
	/// </summary>
	public class ImportDiagramEntry
	{
		#region [Internal object]
		private List<InsertDiagramItem> _insertedItems;
		#endregion

		#region [Constructors]
		/// <summary>
		/// Create a new instance of the <see cref="ImportDiagramEntry"/> class.
		/// </summary>
		public ImportDiagramEntry()
		{
		}

		/// <summary>
		/// Create a new instance of the <see cref="ImportDiagramEntry"/> class.
		/// </summary>
		/// <param name="diagram">The diagram that will be inserted in EDT.</param>
		/// <param name="insertedItems">The items to insert.</param>
		public ImportDiagramEntry(Diagram diagram, List<InsertDiagramItem> insertedItems)
		{
			this.Diagram = diagram;
			this.InsertedItems = insertedItems;
		}
		#endregion

		#region [Public properties]
		/// <summary>
		/// Gets or sets the diagram that will be inserted in EDT.
		/// </summary>
		public Diagram Diagram
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a list of items to be inserted.
		/// </summary>
		public List<InsertDiagramItem> InsertedItems
		{
			get
			{
				if (_insertedItems == null)
				{
					_insertedItems = new List<InsertDiagramItem>();
				}

				return _insertedItems;
			}
			set
			{
				_insertedItems = value;
			}
		}

		/// <summary>
		/// Gets whether this instance contains one or more inserted item.
		/// </summary>
		public bool ContainsInsertedItem
		{
			get
			{
				return (_insertedItems != null && this.InsertedItems.Count > 0);
			}
		}
		#endregion
	}
}
