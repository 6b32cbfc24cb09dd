namespace Almevan.Connectors
{
	using System.Collections.Generic;
	
	public class DiagramImporterResult
	{
		List<BaseInsertDiagramItem> _insertedItems;

		public DiagramImporterResult()
		{
		}

		public DiagramImporterResult(BaseDiagram diagram, List<BaseInsertDiagramItem> insertedItems)
		{
			this.Diagram = diagram;
			this.InsertedItems = insertedItems;
		}

		public BaseDiagram Diagram { get; set; }

		/// <summary>
		/// Gets or sets a collection of Inserted Items. e.g.: if the query or the parameter creates a field, it is true.
		/// </summary>
		public List<BaseInsertDiagramItem> InsertedItems
		{
			get
			{
				if (_insertedItems == null)
				{
					_insertedItems = new List<BaseInsertDiagramItem>();
				}
				return _insertedItems;
			}
			set { _insertedItems = value; }
		}
		/// <summary>
		/// Gets a value indicating whether a InsertedItem contains items in items collection.
		/// </summary>
		public bool ContainsInsertedItem
		{
			get { return (_insertedItems != null && InsertedItems.Count > 0); }
		}
	}
}
