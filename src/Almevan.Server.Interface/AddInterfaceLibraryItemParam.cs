/*
 * Carries a request to add diagram entities to an interface library: a library path plus a list of
 * AddDiagramItem entries, each wrapping an entity and its parent ids. ReadXml fills the object
 * from XML, taking the path from an attribute or a child element and collecting items whether they
 * arrive wrapped in an Items element or as bare Item children. EntityType inspects only the first
 * item, and GetDiagramItemParents and GetDataflows rely on it to decide which of the two lists the
 * request yields, so a request is treated as either diagram items or dataflows, never both.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Interface
{
	public class AddInterfaceLibraryItemParam : CallParam, IXmlSerializable
	{
		public const string XML_ATTRIBUTE_LIBRARY_PATH				= "LibraryPath";
		public const string XML_ELEMENT_LIBRARY_PATH				= "LibraryPath";
		public const string XML_ELEMENT_ITEMS						= "Items";

		public const string XML_ELEMENT_ADD_INTERFACE_LIBRARY_ITEM	= "AddInterfaceLibraryItem";
		public const string XML_ELEMENT_ITEM						= "Item";
	
		public AddInterfaceLibraryItemParam()
		{
		}

		public AddInterfaceLibraryItemParam(CallContext context, string libraryPath, List<AddDiagramItem> items)
			: base(context)
		{
			LibraryPath	= libraryPath;
			Items 		= items;
		}

		public string LibraryPath { get; set; }

		public List<AddDiagramItem> Items { get; set; }

		/// <summary>
		/// Decided by the first item alone; a null or empty list, or a first entity of neither
		/// type, gives Unknown.
		/// </summary>
		public DiagramEntityType EntityType
		{
			get
			{
				if (Items != null && Items.Count > 0)
				{
					if (Items[0].Entity is DiagramItem)
						return DiagramEntityType.Item;
					if (Items[0].Entity is Dataflow)
						return DiagramEntityType.Dataflow;
				}
				return DiagramEntityType.Unknown;
			}
		}

		public override string GetName()
		{
			return XML_ELEMENT_ADD_INTERFACE_LIBRARY_ITEM;
		}
		public override string GetParameters()
		{
			// Only the item count is reported, or "null" when no list is set, e.g. three items
			// give "Items=3".
			return string.Format("LibraryPath={0};Items={1}", LibraryPath, Items != null ? Items.Count.ToString() : "null");
		}
		public override string GetLibraryPath()
		{
			return LibraryPath;
		}

		/// <summary>
		/// Returns an empty list unless the first item is a DiagramItem, and later entries that are
		/// not DiagramItem are dropped. Example: items [DiagramItem A, Dataflow F, DiagramItem B]
		/// give parents for A and B, while GetDataflows returns an empty list for the same request.
		/// </summary>
		public List<DiagramItemParent> GetDiagramItemParents()
		{
			List<DiagramItemParent> diagramItemParents = new List<DiagramItemParent>();
			if (Items != null && EntityType == DiagramEntityType.Item)
			{
				foreach (AddDiagramItem addDiagramItem in Items)
				{
					if (addDiagramItem.Entity is DiagramItem)
						diagramItemParents.Add(new DiagramItemParent(addDiagramItem.Entity as DiagramItem, addDiagramItem.ParentIds));
				}
			}
			return diagramItemParents;
		}

		public List<Dataflow> GetDataflows()
		{
			List<Dataflow> dataflow = new List<Dataflow>();
			if (Items != null && EntityType == DiagramEntityType.Dataflow)
			{
				foreach (AddDiagramItem addDiagramItem in Items)
				{
					if (addDiagramItem.Entity is Dataflow)
						dataflow.Add(addDiagramItem.Entity as Dataflow);
				}
			}
			return dataflow;
		}

		#region IXmlSerialzable Members
		public override XmlSchema GetSchema()
		{
			return null;
		}
		public override void ReadXml(XmlReader reader)
		{
			// IsEmptyElement and the LibraryPath attribute must be taken before ReadStartElement
			// moves past the start tag; for an empty element that call consumes the whole element,
			// so ReadEndElement must not follow.
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;

				LibraryPath	= reader[XML_ATTRIBUTE_LIBRARY_PATH];

				reader.ReadStartElement();

				if (!isEmptyElement)
				{
					// Context is recognised only as the first child; a Context element appearing
					// later falls to Skip below.
					base.ReadXml(reader);

					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						// A LibraryPath child element replaces the attribute value read above.
						if (reader.LocalName == XML_ELEMENT_LIBRARY_PATH)
						{
							LibraryPath 	= reader.ReadElementString();
						}
						else if (reader.LocalName == XML_ELEMENT_ITEMS)
						{
							ReadItems(reader);
						}
						else if (reader.LocalName == XML_ELEMENT_ITEM)
						{
							// Items is not cleared first, so both item forms append to one list,
							// created on first use and left null when no item element appears.
							if (Items == null)
								Items = new List<AddDiagramItem>();

							AddDiagramItem addDiagramItem = new AddDiagramItem();

							addDiagramItem.ReadXml(reader);
							Items.Add(addDiagramItem);
						}
						else
						{
							reader.Skip();
						}
					}

					// Consumes the end tag of the call element once no element children remain.
					reader.ReadEndElement();
				}
			}
		}

		public override void WriteXml(XmlWriter writer)
		{
		}

		private void ReadItems(XmlReader reader)
		{
			bool isEmptyElement = reader.IsEmptyElement;

			reader.ReadStartElement();

			if (!isEmptyElement)
			{
				while (reader.MoveToContent() == XmlNodeType.Element)
				{
					if (reader.LocalName == XML_ELEMENT_ADD_INTERFACE_LIBRARY_ITEM)
					{
						if (Items == null)
							Items = new List<AddDiagramItem>();

						AddDiagramItem addDiagramItem = new AddDiagramItem();

						addDiagramItem.ReadXml(reader);
						Items.Add(addDiagramItem);
					}
					else
					{
						reader.Skip();
					}
				}

				reader.ReadEndElement();
			}
		}
		#endregion
	}
}
