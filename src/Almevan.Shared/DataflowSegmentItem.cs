/*
 * Holds an item's Id, Uid, type, a property dictionary and a list of document entries, and reads
 * and writes them as XML. Merge only fills what this item lacks, Update takes over another item's
 * type and collections, and the copy constructor and ReadXml both go through CopyProperties, which
 * copies the dictionary and each document. WriteXml writes Id, Uid and Type as attributes, the
 * properties through XmlUtil, and one File element per document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using Newtonsoft.Json;

namespace Almevan.Shared
{
	public class DataflowSegmentItem : IXmlSerializable
	{
		public const string XML_ATTRIBUTE_ID = "Id";
		public const string XML_ATTRIBUTE_UID = "Uid";
		public const string XML_ATTRIBUTE_TYPE = "Type";
		public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";
		public const string XML_ELEMENT_FILE = "File";
		/// <summary>
		/// Both collections are created on first access; a null field means the item has none,
		/// which the Contains checks test without allocating.
		/// </summary>
		private Dictionary<DataflowSegmentItemPropertyType, object> _properties;
    private List<OpenSaveEntry> _documents;

    public DataflowSegmentItem()
    {
    }

    public DataflowSegmentItem(string id, DataflowSegmentItemType type)
    {
      this.Id = id;
      this.Type = type;
    }

    public DataflowSegmentItem(DataflowSegmentItem copy)
    {
      this.CopyProperties(copy);
    }

		/// <summary>
		/// DiagramItem ID
		/// </summary>
    public string Id { get; set; }

    public string Uid { get; set; }

    public DataflowSegmentItemType Type { get; set; }

		public Dictionary<DataflowSegmentItemPropertyType, object> Properties
    {
      get
      {
        if (_properties == null)
        {
          _properties = new Dictionary<DataflowSegmentItemPropertyType, object>();
        }
        return _properties;
      }
      set
      {
        _properties = value;
      }
    }

    public bool ContainsProperty
    {
      get
      {
        return _properties != null && this.Properties.Count > 0;
      }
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
        return _documents != null && this.Documents.Count > 0;
      }
    }
    /// <summary>
    /// Equality rests on Id alone; Uid, Type, properties and documents are not looked at, and two
    /// null Ids count as equal.
    /// </summary>
    public bool Compare(DataflowSegmentItem other)
    {
      if (other == null)
        return false;

      // Compare IDs
      if (this.Id != other.Id)
        return false;

      return true;
    }

    /// <summary>
    /// Overwrites any value already stored for the key.
    /// </summary>
    public void SetProperty(DataflowSegmentItemPropertyType property, string value)
    {
      this.Properties[property] = value;
    }

    public object GetProperty(DataflowSegmentItemPropertyType property)
    {
      if (this.Properties.ContainsKey(property))
      {
        return this.Properties[property];
      }
      return null;
    }

    /// <summary>
    /// Each supported type is reached through the stored value's ToString: a stored "42" gives 42
    /// as int, while "abc" makes int.Parse throw FormatException, as bool.Parse does on text other
    /// than true or false. A DateTime that fails to parse, a missing value and any other T all
    /// return default(T).
    /// </summary>
    public T GetProperty<T>(DataflowSegmentItemPropertyType property)
    {
      T value = default(T);
      object propertyValue = GetProperty(property);
      if (propertyValue != null)
      {
        if (typeof(T) == typeof(string))
        {
          return (T)Convert.ChangeType(propertyValue.ToString(), typeof(T));
        }

        if (typeof(T) == typeof(bool))
        {
          return (T)Convert.ChangeType(bool.Parse(propertyValue.ToString()), typeof(T));
        }

        if (typeof(T) == typeof(int))
        {
          return (T)Convert.ChangeType(int.Parse(propertyValue.ToString()), typeof(T));
        }

        if (typeof(T) == typeof(DateTime))
        {
          DateTime dt;
          if (DateTime.TryParse(propertyValue.ToString(), out dt))
          {
            return (T)Convert.ChangeType(dt, typeof(T));
          }
        }
      }

      return value;
    }

    /// <summary>
    /// Merge with another dfsi
    /// Set the property if this object doesn't already contains it
    /// For each property, if this object already contains it, keep this version
    /// </summary>
    /// <param name="other"></param>
    public void Merge(DataflowSegmentItem other)
    {
      if (other != null)
      {
        // Type is taken from other only while this item is still Other.
        Type = (this.Type == DataflowSegmentItemType.Other) ? other.Type : this.Type;

        if (other.ContainsProperty)
        {
					foreach (KeyValuePair<DataflowSegmentItemPropertyType, object> keyValue in other.Properties)
          {
            if (!this.Properties.ContainsKey(keyValue.Key))
            {
              this.Properties[keyValue.Key] = keyValue.Value;
            }
          }
        }

        if (other.ContainsDocument)
        {
          foreach (OpenSaveEntry document in other.Documents)
          {
            // Documents count as duplicates when their DisplayFullName matches; the ones added are
            // other's own instances, not copies.
            if (!Documents.Any(p => p.DisplayFullName == document.DisplayFullName))
            {
              Documents.Add(document);
            }
          }
        }

      }
    }

    /// <summary>
    /// Unlike Merge this replaces everything but Id and Uid, and shares other's dictionary and list
    /// instead of copying them, so later changes through either item show in both.
    /// </summary>
    public void Update(DataflowSegmentItem other)
    {
      if (other != null)
      {
        Type = other.Type;
        this.Properties = other.Properties;
        Documents = other.Documents;
			}
    }

    #region Private function
    /// <summary>
    /// Properties get a new dictionary holding the same value objects and documents get new
    /// OpenSaveEntry instances; when copy has none, this item's current collections are left in
    /// place.
    /// </summary>
    private void CopyProperties(DataflowSegmentItem copy)
    {
      if (copy != null)
      {
        this.Id = copy.Id;
        this.Uid = copy.Uid;
        this.Type = copy.Type;

        if (copy.ContainsProperty)
        {
          this.Properties = new Dictionary<DataflowSegmentItemPropertyType,object>(copy.Properties);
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
      // Parsing is left to DiagramReaderUtil; its result is copied into this instance, because the
      // serializer keeps the instance whose ReadXml it called.
      DataflowSegmentItem dfsi = DiagramReaderUtil.ReadDataflowSegmentItem(reader);
      this.CopyProperties(dfsi);
    }

    public void WriteXml(XmlWriter writer)
    {
      // Only attributes and child elements are written; the element around them is opened and
      // closed by the caller, as IXmlSerializable expects.
      writer.WriteAttributeString(XML_ATTRIBUTE_ID, this.Id);
      writer.WriteAttributeString(XML_ATTRIBUTE_UID, this.Uid);
      writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, this.Type.ToString());

      if (this.ContainsProperty)
      {
        //"id" "uid" and "type" are elements that shouldn't be store inside the properties at any cost
        //otherwise there will be duplicates (the elements considered as properties)

        var hashSetForbiddenKeys = new HashSet<string>
        {
          XML_ATTRIBUTE_ID,
          XML_ATTRIBUTE_UID,
          XML_ATTRIBUTE_TYPE
        };

        // Keys are written under their enum names and null values as empty strings.
        Dictionary<string, string> dictSerializableProperties = this.Properties.GetDictionary(p => p.Key.ToString(), p => p.Value != null ? p.Value.ToString() : string.Empty);
        XmlUtil.SetCustomProperties(writer, dictSerializableProperties, hashSetForbiddenKeys);
      }

      if (ContainsDocument)
      {
        foreach (OpenSaveEntry item in Documents)
        {
          writer.WriteStartElement(XML_ELEMENT_FILE);
          writer.WriteAttributeString(XML_ATTRIBUTE_USE_LIBRARY, item.UseLibrary.ToString());
          // A library document is written as its library document Id and a local one as its full
          // local path, with the UseLibrary attribute telling a reader which it is.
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
