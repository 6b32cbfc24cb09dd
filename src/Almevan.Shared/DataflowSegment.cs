/*
 * Holds a link between two diagram items (Item1 and Item2) with a display name, a type, an
 * optional import context and an optional list of attached documents, and moves it to and from
 * XML. The import context and document list are created lazily by their getters, so
 * ContainsImportContext and ContainsDocument read the backing fields to test for content without
 * creating it. ReadXml hands parsing to DiagramReaderUtil and then copies the parsed segment into
 * this instance through CopyProperties. Merge only fills values that are missing here, while
 * Update overwrites the name, type and documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Util;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

namespace Almevan.Shared
{
  public class DataflowSegment : IXmlSerializable
  {
    public const string XML_ATTRIBUTE_UID = "Uid";
    public const string XML_ATTRIBUTE_DISPLAY_NAME = "DisplayName";
    public const string XML_ATTRIBUTE_TYPE = "Type";
    public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";

    public const string XML_ELEMENT_ITEM_1 = "Item1";
    public const string XML_ELEMENT_ITEM_2 = "Item2";
    public const string XML_ELEMENT_IMPORT_CONTEXT = "ImportContext";
		public const string XML_ELEMENT_FILE = "File";
		private DiagramImportContext _importContext;
    private List<OpenSaveEntry> _documents;

    public DataflowSegment()
    {
      // The copy constructor does not chain to this(), so a copied segment takes its Type only
      // from the source segment.
      this.Type = DataflowSegmentType.HL7v2_0;
    }

    public DataflowSegment(DataflowSegmentItem item1, DataflowSegmentItem item2) : this()
    {
      this.Item1 = item1;
      this.Item2 = item2;
    }

    /// <summary>
    /// An item is created only for a non-null diagram item and keeps just its Id; the property
    /// dictionary is assigned by reference, not copied.
    /// </summary>
    public DataflowSegment(DiagramItem diagramItem1, DataflowSegmentItemType itemType1, Dictionary<DataflowSegmentItemPropertyType, object> properties1,
        DiagramItem diagramItem2, DataflowSegmentItemType itemType2, Dictionary<DataflowSegmentItemPropertyType, object> properties2) : this()
    {
      if (diagramItem1 != null)
      {
        this.Item1 = new DataflowSegmentItem() { Id = diagramItem1.Id };
        this.Item1.Type = itemType1;
        this.Item1.Properties = properties1;
      }

      if (diagramItem2 != null)
      {
        this.Item2 = new DataflowSegmentItem() { Id = diagramItem2.Id };
        this.Item2.Type = itemType2;
        this.Item2.Properties = properties2;
      }
    }

    public DataflowSegment(DataflowSegment copy)
    {
      CopyProperties(copy);
    }

    /// <summary>
    /// DLL GUId
    /// </summary>
    public string Uid { get; set; }

    public string DisplayName { get; set; }

    public DataflowSegmentType Type { get; set; }

    public DataflowSegmentItem Item1 { get; set; }

    public DataflowSegmentItem Item2 { get; set; }

    public DiagramImportContext ImportContext
    {
      get
      {
        // Reading this property never returns null, but it sets the backing field, so
        // ContainsImportContext reports true from then on.
        if (_importContext == null)
        {
          _importContext = new DiagramImportContext();
        }
        return _importContext;
      }
      set { _importContext = value; }
    }

    public bool ContainsImportContext
    {
      get { return _importContext != null; }
    }
		public List<OpenSaveEntry> Documents
		{
			get
			{
				if (_documents == null)
				{
					_documents = new List<OpenSaveEntry>();
				}
				return _documents;
			}
			set
			{
				_documents = value;
			}
		}

		public bool ContainsDocument
		{
			get
			{
				// The field is checked first so the test does not create a list through the
				// getter; an empty list counts as having no documents.
				return _documents != null && this.Documents.Count > 0;
			}
		}

		/// <summary>
		/// Only the two items are compared; Uid, DisplayName, Type, ImportContext and Documents are
		/// ignored, so two segments with both items null are equal.
		/// </summary>
		public bool Compare(DataflowSegment other)
    {
      if (other == null)
        return false;

      // Compare items' existence
      if ((this.Item1 != null) != (other.Item1 != null) ||
          (this.Item2 != null) != (other.Item2 != null))
        return false;

      // Compare items
      if ((this.Item1 != null && !this.Item1.Compare(other.Item1)) ||
          (this.Item2 != null && !this.Item2.Compare(other.Item2)))
        return false;

      return true;
    }

    public void ChangeDiagramItemId(string oldId, string newId)
    {
      if (!string.IsNullOrEmpty(oldId) && !string.IsNullOrEmpty(newId))
      {
        if (this.Item1 != null && this.Item1.Id == oldId)
        {
          this.Item1.Id = newId;
        }

        if (this.Item2 != null && this.Item2.Id == oldId)
        {
          this.Item2.Id = newId;
        }
      }
    }

    /// <summary>
    /// Merge with another dfs
    /// Set the property if this object doesn't already contains it
    /// For each property, if this object already contains it, keep this version
    /// </summary>
    /// <param name="other"></param>
    public void Merge(DataflowSegment other)
    {
      if (other != null)
      {
        DisplayName = string.IsNullOrEmpty(DisplayName) ? other.DisplayName : DisplayName;
        // Other counts as unset here: if this segment is Other and the other segment is HL7v2_0,
        // the result is HL7v2_0.
        Type = (this.Type == DataflowSegmentType.Other) ? other.Type : this.Type;

        if (!ContainsImportContext)
        {
          // The other segment's getter creates an empty context there if it had none, and that
          // same instance is now shared by both segments.
          ImportContext = other.ImportContext;
        }
        else
        {
          ImportContext.Merge(other.ImportContext);
        }

				if (other.ContainsDocument)
				{
					foreach (var document in other.Documents)
					{
						// Matching is by DisplayFullName against the growing list, so duplicates
						// inside the other list are also skipped; added entries are the same
						// instances, not copies.
						if (!Documents.Any(p => p.DisplayFullName == document.DisplayFullName))
						{
							Documents.Add(document);
						}
					}
				}
			}
    }

    public void Update(DataflowSegment other)
    {
      if (other != null)
      {
        DisplayName = other.DisplayName;
        Type = other.Type;
				// The list reference is shared with the other segment; the items, Uid and import
				// context are left unchanged.
				Documents = other.Documents;
			}
    }

    #region Private function

    private void CopyProperties(DataflowSegment copy)
    {
      if (copy != null)
      {
        this.Uid = copy.Uid;
        this.DisplayName = copy.DisplayName;
        this.Type = copy.Type;

        if (copy.Item1 != null)
        {
          // Items, import context and documents are replaced only when the source has them, so
          // when ReadXml fills an existing instance, parts missing from the XML keep their old
          // values.
          this.Item1 = new DataflowSegmentItem(copy.Item1);
        }

        if (copy.Item2 != null)
        {
          this.Item2 = new DataflowSegmentItem(copy.Item2);
        }

        if (copy.ContainsImportContext)
        {
          ImportContext = new DiagramImportContext(copy.ImportContext);
        }

				if (copy.ContainsDocument)
				{
					Documents = copy.Documents.Select(p => new OpenSaveEntry(p)).ToList();
				}
			}
		}

    #endregion

    #region IXmlSerializable implement

    //Not used
    public XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(XmlReader reader)
    {
      DataflowSegment dfs = DiagramReaderUtil.ReadDataflowSegment(reader);
      // Uid, DisplayName and Type are always overwritten here, even with null values from the
      // parsed segment.
      this.CopyProperties(dfs);
    }

    public void WriteXml(XmlWriter writer)
    {
      // XmlWriter needs all attributes written before any child element, so the three attributes
      // come first.
      writer.WriteAttributeString(XML_ATTRIBUTE_UID, this.Uid);
      if (!string.IsNullOrEmpty(this.DisplayName))
      {
        writer.WriteAttributeString(XML_ATTRIBUTE_DISPLAY_NAME, this.DisplayName);
      }
      // The enum is written by its name, the same way it is turned into text for the File
      // attribute below.
      writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, this.Type.ToString());

      XmlUtil.WriteXmlSerializable<DataflowSegmentItem>(writer, XML_ELEMENT_ITEM_1, this.Item1);
      XmlUtil.WriteXmlSerializable<DataflowSegmentItem>(writer, XML_ELEMENT_ITEM_2, this.Item2);

      if (this.ContainsImportContext)
      {
        XmlUtil.WriteXmlSerializable<DiagramImportContext>(writer, XML_ELEMENT_IMPORT_CONTEXT, this.ImportContext);
      }

			if (ContainsDocument)
			{
				foreach (OpenSaveEntry item in Documents)
				{
					writer.WriteStartElement(XML_ELEMENT_FILE);
					// The element text is the library document Id when UseLibrary is true,
					// otherwise the local full path.
					writer.WriteAttributeString(XML_ATTRIBUTE_USE_LIBRARY, item.UseLibrary.ToString());

					if (item.UseLibrary)
					{
						writer.WriteString(item.LibraryFile.LibraryDocument.Id);
					}
					else
					{
						writer.WriteString(item.LocalFullName);
					}
					writer.WriteEndElement();
				}
			}
		}

    #endregion
  }
}
