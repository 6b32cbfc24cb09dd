/*
 * Models one field of a specification: its descriptive attributes, a cardinality range kept as
 * strings, script entries, and an ordered list of links to child fields. The link list is the
 * shared state behind most members; lookups, removal, position and leaf counting all walk it, and
 * both null and empty mean the field has no children. Min and Max each validate against the
 * other's current value, so the order in which they are set matters. ReadXml and WriteXml
 * round-trip the attributes, links and scripts, and Compare reports per-attribute differences
 * against another definition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Comparison;
using Almevan.Shared.Reader;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Specification
{
	/// <summary>
	/// Serialized through IXmlSerializable, so the surrounding element is opened and closed by the
	/// caller on write, while ReadXml consumes the whole element itself.
	/// </summary>
	public class FieldDefinition : IXmlSerializable
	{
		#region Constants

		/// <summary>
		/// Attribute and element names shared by ReadXml and WriteXml; ReadXml also accepts the
		/// alternate spelling "Datatype" for the data type attribute.
		/// </summary>
		public const string XML_ATTRIBUTE_DATA_TYPE = "DataType";
		public const string XML_ATTRIBUTE_NAME = "Name";
		public const string XML_ATTRIBUTE_BASIC_TYPE = "BasicType";
		public const string XML_ATTRIBUTE_LENGTH = "Length";
		public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
		public const string XML_ATTRIBUTE_REFERENCE = "Reference";
		public const string XML_ATTRIBUTE_TABLE = "Table";
		public const string XML_ELEMENT_FIELD_LINK = "FieldLink";
		public const string XML_ELEMENT_JS_SCRIPT = "JsScript";

		#endregion

		#region Fields

		/// <summary>
		/// Bounds are strings because Max may hold "*"; the defaults give a 0..1 range.
		/// </summary>
		private string _min = "0";
		private string _max = "1";
		private List<JsScript> _jsScripts;

		#endregion

		#region Constructors

		public FieldDefinition()
		{
		}

		/// <summary>
		/// A null source yields a default instance. Fields is assigned by reference, so both
		/// objects share the same child definition list, whereas each link and script is passed to
		/// its own copy constructor into new lists.
		/// </summary>
		public FieldDefinition(FieldDefinition copy)
		{
			if (copy != null)
			{
				_min = copy._min;
				_max = copy._max;
				Type = copy.Type;
				BasicType = copy.BasicType;
				Reference = copy.Reference;
				Name = copy.Name;
				Position = copy.Position;
				Usage = copy.Usage;
				DataType = copy.DataType;
				Length = copy.Length;
				Table = copy.Table;
				Description = copy.Description;
				Fields = copy.Fields;
				if (copy.FieldReferences != null)
				{
					FieldReferences = new List<FieldLink>();
					foreach (var child in copy.FieldReferences)
						FieldReferences.Add(new FieldLink(child));
				}
				if (copy.JsScripts.IsNotEmpty())
				{
					foreach (var jsScript in copy.JsScripts)
					{
						JsScripts.Add(new JsScript(jsScript));
					}
				}
			}
		}

		#endregion

		#region Properties

		public FieldType Type { get; set; }

		public BasicDataType BasicType { get; set; }

		public string Reference { get; set; }

		public string Name { get; set; }
		public string Position { get; set; }
		public UsageType Usage { get; set; }
		public string DataType { get; set; }
		public int Length { get; set; }
		public string Table { get; set; }
		public string Description { get; set; }
		public List<FieldLink> FieldReferences { get; set; }
		public List<FieldDefinition> Fields { get; set; }

		/// <summary>
		/// Created on first read, so callers can always add scripts without a null check.
		/// </summary>
		public List<JsScript> JsScripts
		{
			get
			{
				if (_jsScripts == null)
				{
					_jsScripts = new List<JsScript>();
				}
				return _jsScripts;
			}
		}

		/// <summary>
		/// Exact complement of IsFinal: true only when the link list exists and holds at least one
		/// link.
		/// </summary>
		public bool ContainsFieldReference
		{
			get
			{
				return FieldReferences != null && FieldReferences.Count > 0;
			}
		}

		/// <summary>
		/// A null value is ignored, and anything else must parse as a non-negative integer no
		/// larger than a numeric Max. Starting from 0..1, moving to 2..5 requires setting Max to
		/// "5" first; setting Min to "2" first throws because 2 exceeds the current Max of 1.
		/// </summary>
		public string Min
		{
			get 
			{
				return _min;
			}
			set 
			{
				if (value != null)
				{
					int minIt;
					if (int.TryParse(value, out minIt))
					{
						if (minIt < 0)
							throw new ArgumentException("Value must be non-negative");
						int maxIt;
						var isMaxNumeric = int.TryParse(Max, out maxIt); 
						if (isMaxNumeric && minIt > maxIt) 
							throw new ArgumentException("Max value must be greater than or equal to Min value");

						_min = value;
					}
					else
					{
						throw new ArgumentException("Value must be numeric");
					}
				}
			}
		}

		public string Max
		{
			get
			{
				return _max;
			}
			
			set
			{
				if (value != null)
				{
					int minIt;
					int maxIt;

					// "*" skips the comparison with Min, so it is always accepted as an open upper
					// bound.
					if (int.TryParse(value, out maxIt) || value.Equals("*"))
					{
						if (!value.Equals("*"))
						{
							// Min is always a non-negative integer string, so any negative Max
							// fails this check.
							if (int.TryParse(Min, out minIt) && maxIt < minIt)
								throw new ArgumentException("Max value must be greater than or equal to Min value");
						}
						_max = value;
					}
					else
					{
						throw new ArgumentException("Value must be numeric or \'*\'");
					}
				}
			}
		}

		// This property used to get DataType - Name display in UI
		public string DataTypeAndName
		{
			// The separator appears only when both parts are present: DataType "ST" and Name
			// "Street" give "ST - Street", while a missing Name gives just "ST".
			get { return string.Format("{0}{1}{2}", DataType, (!string.IsNullOrEmpty(DataType) && !string.IsNullOrEmpty(Name) ? " - " : string.Empty), Name); }
		}

		public bool IsFinal
		{
			get { return FieldReferences == null || FieldReferences.Count == 0; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// A null otherField records a difference for every requested attribute, with null as the
		/// compared value. Only the five attributes tested here are examined; the presence
		/// attributes from GetDifferenceAttributeList are not.
		/// </summary>
		public List<Difference> Compare(FieldDefinition otherField, HashSet<DifferenceAttributeType> differenceAttributeList, bool ignoreCase, bool useFuzzyMatch)
		{
			var differenceList = new List<Difference>();

			if (differenceAttributeList.Contains(DifferenceAttributeType.BasicType))
			{
				if (otherField == null || !BasicType.Equals(otherField.BasicType))
				{
					differenceList.Add(new Difference(DifferenceAttributeType.BasicType, BasicType.ToString(), otherField != null ? otherField.BasicType.ToString() : null));
				}
			}

			if(differenceAttributeList.Contains(DifferenceAttributeType.Name))
			{
				if (otherField == null || !StringUtil.Compare(Name, otherField.Name, ignoreCase, useFuzzyMatch))
				{
					differenceList.Add(new Difference(DifferenceAttributeType.Name, Name, otherField != null ? otherField.Name : null));
				}
			}

			if(differenceAttributeList.Contains(DifferenceAttributeType.Reference))
			{
				if (otherField == null || !StringUtil.Compare(Reference, otherField.Reference, ignoreCase, useFuzzyMatch))
				{
					differenceList.Add(new Difference(DifferenceAttributeType.Reference, Reference, otherField != null ? otherField.Reference : null));
				}
			}
			if (differenceAttributeList.Contains(DifferenceAttributeType.Table))
			{
				// Table uses the two-argument StringUtil.Compare, so ignoreCase and useFuzzyMatch
				// do not apply to it.
				if (otherField == null || !StringUtil.Compare(Table, otherField.Table))
				{
					differenceList.Add(new Difference(DifferenceAttributeType.Table, Table, otherField != null ? otherField.Table : null));
				}
			}
			if(differenceAttributeList.Contains(DifferenceAttributeType.Description))
			{
				if (otherField == null || !StringUtil.Compare(Description, otherField.Description, ignoreCase, useFuzzyMatch))
				{
					differenceList.Add(new Difference(DifferenceAttributeType.Description, Description, otherField != null ? otherField.Description : null));
				}
			}
			return differenceList;
		}

		/// <summary>
		/// A new set on each call, so callers may modify it freely.
		/// </summary>
		public static HashSet<DifferenceAttributeType> GetDifferenceAttributeList()
		{
			return new HashSet<DifferenceAttributeType> {
				DifferenceAttributeType.BasicType,
				DifferenceAttributeType.Name,
				DifferenceAttributeType.Reference,
				DifferenceAttributeType.Table,
                DifferenceAttributeType.Description,
				DifferenceAttributeType.PresenceInReference,
				DifferenceAttributeType.PresenceInCompared
			};
		}
		
		public static List<DifferenceAttributeType> GetGapAnalysisDifferenceAttributeList()
		{
			return new List<DifferenceAttributeType>();
		}

		public static Dictionary<DifferenceAttributeType, string> GetGapAnalysisDifferenceAttributeDictionary()
		{
			var differenceAttributDictionary = new Dictionary<DifferenceAttributeType, string>();
			foreach(var gapAnalysisDifferenceAttributeType in GetGapAnalysisDifferenceAttributeList())
			{
				// Each label is looked up under a resource key built from a fixed prefix plus the
				// enum member name.
				var gapAnalysisDifferenceAttributeTypeString = ResourceUtil.GetResource(Resource.ResourceManager, "lblDifferenceAttributeType_FieldDefinition_" + gapAnalysisDifferenceAttributeType);
				differenceAttributDictionary.Add(gapAnalysisDifferenceAttributeType, gapAnalysisDifferenceAttributeTypeString);
			}
			return differenceAttributDictionary;
		}

		/// <summary>
		/// Unlike GetChildrenList, which may return null, this guarantees a list that is stored on
		/// the instance.
		/// </summary>
		public List<FieldLink> GetOrCreateFieldReferences()
		{
			if (FieldReferences == null)
			{
				FieldReferences = new List<FieldLink>();
			}
			return FieldReferences;
		}

		public List<FieldLink> GetChildrenList()
		{
			return FieldReferences;
		}

		public void UpdateChildrenList(List<FieldLink> childrenList)
		{
			// Copies the elements into a fresh list, so later changes to the caller's list are not
			// reflected here; a null argument throws a NullReferenceException.
			FieldReferences = new List<FieldLink>();
			for (int index = 0; index < childrenList.Count; index++)
			{
				FieldReferences.Add(childrenList[index]);
			}
		}

		public bool IsTableSet()
		{
			if (!string.IsNullOrEmpty(Table))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true at the first link that has a non-empty value for any of the given columns;
		/// a null or empty column list, or no links, gives false.
		/// </summary>
		public bool ContainsCustomValues(List<CustomColumn> customColumns)
		{
			if (customColumns != null && FieldReferences != null && customColumns.Count > 0 && FieldReferences.Count > 0)
			{
				foreach (FieldLink fieldLink in FieldReferences)
				{
					foreach (CustomColumn customColumn in customColumns)
					{
						if (!string.IsNullOrEmpty(fieldLink.GetCustomPropertyValue(customColumn.Name)))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Get the field link with the same name or in its position. It is possible to avoid field link indexes. If the fieldLink is duplicated, this allows to get another field link in right position.
		/// </summary>
		/// <param name="name">The name of the field link</param>
		/// <param name="indexToAvoid">Positions which should be avoid</param>
		/// <param name="position">The current position of the field link properly</param>
		/// <returns>The field link with the specific name or position</returns>
		public FieldLink GetFieldLinkByName(string name, List<int> indexToAvoid, out int position)
		{

			// Matching is case-insensitive and ignores surrounding spaces; a null name becomes
			// empty and so matches links with a null or empty name.
			name = name == null ? string.Empty : name.ToLower().Trim();
			indexToAvoid = indexToAvoid == null ? new List<int>() : indexToAvoid;
			position = -1;

			if (FieldReferences != null)
			{
				for (int i = 0; i < FieldReferences.Count; i++)
				{
					var tempFl = FieldReferences[i];
					var tempFlName = !string.IsNullOrEmpty(tempFl.Name) ? tempFl.Name.ToLower().Trim() : string.Empty;

					// Field link which name need to be found (not a reserved position)
					if (!indexToAvoid.Contains(i) && tempFlName.Equals(name))
					{
						position = i;
						return tempFl;
					}
				}
			}
			return null;
		}

		public FieldLink GetFieldLinkByPosition(int position)
		{
			// Negative or out-of-range positions return null instead of throwing.
			if(FieldReferences != null && position >= 0 && FieldReferences.Count > position)
			{
				return FieldReferences[position];
			}

			return null;
		}

		/// <summary>
		/// Gets the field link which has the same position. (If there is no field link at this position ==> look next or before one with the right name). It could solve some of the issues which come from RDV file.
		/// </summary>
		/// <param name="position">The position of the field depending on the version</param>
		/// <param name="otherFieldLink">The right field at this position depending on another version</param>
		/// <returns>The fieldLink the right position if it exists.</returns>
		public FieldLink GetFieldLinkByPositionOrName(int position, FieldLink otherFieldLink)
		{
			var fieldLink = GetFieldLinkByPosition(position);

			// The outward search runs only when a link exists at the position and its name
			// differs, by case-sensitive comparison, from otherFieldLink's; a missing link returns
			// null with no search.
			if (fieldLink != null && otherFieldLink != null && fieldLink.Name != otherFieldLink.Name && FieldReferences != null && FieldReferences.Count > 0)
			{
				// Some RDV cannot keep the real position for the field.

				for (int i = 1; i < position || i < FieldReferences.Count - position; i++)
				{
					if (FieldReferences.Count > position + i && FieldReferences[position + i].Name.ToLower() == otherFieldLink.Name.ToLower())
					{
						return FieldReferences[position + i];
					}
					else if (position - i >= 0 && FieldReferences[position - i].Name.ToLower() == otherFieldLink.Name.ToLower())
					{
						return FieldReferences[position - i];
					}
				}
			}
			return fieldLink;
		}

		public void RemoveField(FieldLink fieldReference)
		{
			if (FieldReferences != null)
			{
				for (int i = 0; i < FieldReferences.Count; i++)
				{
					// List.Remove also matches with Equals, so at most one link, the first equal
					// one, is removed.
					if (FieldReferences[i].Equals(fieldReference))
					{
						FieldReferences.Remove(fieldReference);
						break;
					}
				}
			}
		}

		//Same as list index. If -1 didn't found it
		public int GetFieldPosition(FieldLink fieldLink)
		{
			// A link matches when both DataType and Name are equal, compared case-sensitively, and
			// the index of the first match is returned.
			if (FieldReferences != null)
			{
				var foundFieldReference =
					FieldReferences.Where(f => f.DataType == fieldLink.DataType && f.Name == fieldLink.Name).
						FirstOrDefault();
				if (foundFieldReference != null)
				{
					return FieldReferences.IndexOf(foundFieldReference);
				}
			}
			return -1;
		}

		/// <summary>
		/// Counts leaves recursively: a final field counts 1, and each link counts the leaves of
		/// the definition its DataType resolves to, or 1 when it does not resolve. Example: links A
		/// and B, where A resolves to a definition with three links and B does not, give 3 + 1 = 4.
		/// </summary>
		public int GetLeafNumber(SpecificationDefinition specificationDefinition)
		{
			if (!IsFinal)
			{
				int count = 0;
				foreach (var fl in FieldReferences)
				{
					var fd = specificationDefinition != null ? specificationDefinition.GetField(fl.DataType) : null;
					if (fd != null)
					{
						count += fd.GetLeafNumber(specificationDefinition);

					}
					else{
						count++;
					}
				}
				return count;
			}
			return 1;
		}

        public bool ContainsROrREAfterFirstField
        {
            get
            {
                if (FieldReferences != null && FieldReferences.Count > 1)
                {
                    // Starts at index 1, so the first link's usage never makes this true.
                    for (int i = 1; i < FieldReferences.Count; i++)
                    {
                        FieldLink fieldLink = FieldReferences[i];
                        if (fieldLink.IsUsageROrRE())
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

		#endregion

		#region Serialization code

		/// <summary>
		/// Returning null is the expected IXmlSerializable implementation; no schema is supplied.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				//Checking for empty xml elements
				bool isFieldDefinitionEmptyElement = reader.IsEmptyElement;

				// Min, Max, Position, Usage and Type are not read from XML here, so they keep
				// their defaults.
				DataType = !string.IsNullOrEmpty(reader[XML_ATTRIBUTE_DATA_TYPE]) ? reader[XML_ATTRIBUTE_DATA_TYPE] : reader["Datatype"];
				Name = reader[XML_ATTRIBUTE_NAME];
				BasicType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_BASIC_TYPE], BasicDataType.String);
				Length = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LENGTH]);
				Description = reader[XML_ATTRIBUTE_DESCRIPTION];
				Reference = reader[XML_ATTRIBUTE_REFERENCE];
				Table = reader[XML_ATTRIBUTE_TABLE];

				reader.ReadStartElement(); // FieldDefinition

				if (!isFieldDefinitionEmptyElement)
				{
					// Consumes child elements until the closing tag, which MoveToContent reports
					// as EndElement and so ends the loop.
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_FIELD_LINK)
						{
							var fieldLink = new FieldLink();
							fieldLink.ReadXml(reader);

							// Creates the list on the first link read; an existing empty list is
							// also replaced, which has no effect on the result.
							if (!ContainsFieldReference)
							{
								FieldReferences = new List<FieldLink>();
							}
							FieldReferences.Add(fieldLink);
						}
						else if (reader.LocalName == XML_ELEMENT_JS_SCRIPT)
						{
							JsScripts.Add(JsScriptReaderUtil.ReadJsScript(reader));
						}
						else
						{
							// Unknown child elements are skipped whole, including their content.
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			// All attributes are written before any child element, as XmlWriter requires
			// attributes to precede content.
			writer.WriteAttributeString(XML_ATTRIBUTE_DATA_TYPE, DataType);
			writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
			writer.WriteAttributeString(XML_ATTRIBUTE_BASIC_TYPE, BasicType.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_LENGTH, Length.ToString());

			// Empty Description, Reference and Table are omitted, so after a round trip they come
			// back as null rather than empty.
			if (!string.IsNullOrEmpty(Description))
			{
				writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description);
			}
			if (!string.IsNullOrEmpty(Reference))
			{
				writer.WriteAttributeString(XML_ATTRIBUTE_REFERENCE, Reference);
			}
			if (!string.IsNullOrEmpty(Table))
			{
				writer.WriteAttributeString(XML_ATTRIBUTE_TABLE, Table);
			}
			if (ContainsFieldReference)
			{
				XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_FIELD_LINK, FieldReferences);
			}
			// JsScripts is never null, so this call always runs, even when the list is empty.
			XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_JS_SCRIPT, JsScripts);
		}

		#endregion
	}
}
