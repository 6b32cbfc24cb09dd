/*
 * Holds one field definition of an HL7 specification: name, data type, table, usage, length
 * bounds, Min/Max cardinality, free-form custom properties and validation rules. Min and Max are
 * strings whose setters check each against the other, so the order in which they are assigned
 * matters; ReadXml and Change both order their steps around this. Compare builds a list of
 * Difference entries for a chosen set of attributes, and the two Change overloads apply such a
 * difference from a single value or from another FieldLink. ReadXml and WriteXml round-trip the
 * fields as XML attributes, and any unrecognised attribute is kept as a custom property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Almevan.Shared.Comparison;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Specification
{
	public class FieldLink : IXmlSerializable
	{
		/// <summary>
		/// These built-in attribute names are read first in ReadXml, so that only the remaining
		/// attributes become custom properties; WriteXml passes the same names to
		/// SetCustomProperties.
		/// </summary>
		public const string XML_ATTRIBUTE_NAME = "Name";
		public const string XML_ATTRIBUTE_DATA_TYPE = "DataType";
		public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
		public const string XML_ATTRIBUTE_REFERENCE = "Reference";
		public const string XML_ATTRIBUTE_TABLE = "Table";
		public const string XML_ATTRIBUTE_USAGE = "Usage";
		public const string XML_ATTRIBUTE_IGNORED = "Ignored";
		public const string XML_ATTRIBUTE_LENGTH = "Length";
		public const string XML_ATTRIBUTE_MIN_LENGTH = "MinLength";
		public const string XML_ATTRIBUTE_MIN = "Min";
		public const string XML_ATTRIBUTE_MAX = "Max";

		public const string XML_ELEMENT_IMP_NOTE = "ImpNote";
		public const string XML_ELEMENT_VALIDATION_RULE = "ValidationRule";

		/// <summary>
		/// Both collections stay null until first accessed through their properties; the Contains…
		/// checks test the fields so that a query does not allocate.
		/// </summary>
		private Dictionary<string, string> _customPropertyValues;
		private List<HL7FieldValidationRule> _validationRules;
		/// <summary>
		/// Cardinality is held as text so that Max can be "*"; the defaults describe an optional,
		/// single occurrence (0..1).
		/// </summary>
		private string _min = "0";
		private string _max = "1";

		public FieldLink()
		{
		}

		/// <summary>
		/// Assigns _min and _max directly, so the setters' cross-checks are bypassed. The
		/// dictionary is duplicated and each validation rule goes through the
		/// HL7FieldValidationRule copy constructor. A null source leaves all defaults.
		/// </summary>
		public FieldLink(FieldLink copy) : this()
		{
			if (copy != null)
			{
				_max = copy._max;
				_min = copy._min;
				Name = copy.Name;
				DataType = copy.DataType;
				Reference = copy.Reference;
				Table = copy.Table;
				Description = copy.Description;
				Usage = copy.Usage;
				Ignored = copy.Ignored;
				Length = copy.Length;
				MinLength = copy.MinLength;
				ImpNote = copy.ImpNote;
				if (copy.ContainsCustomPropertyValues)
				{
					_customPropertyValues = new Dictionary<string, string>(copy._customPropertyValues);
				}

				if (copy.ContainsValidationRule)
				{
					ValidationRules = copy.ValidationRules.Select(entry => new HL7FieldValidationRule(entry)).ToList();
				}
			}
		}

		/// <summary>
		/// Reading this property creates an empty dictionary when none exists, so callers never get
		/// null, but a read alone leaves a non-null field behind.
		/// </summary>
		public Dictionary<string, string> CustomPropertyValues
		{
			get
			{
				if (_customPropertyValues == null)
				{
					_customPropertyValues = new Dictionary<string, string>();
				}

				return _customPropertyValues;
			}
			set
			{
				_customPropertyValues = value;
			}
		}

		/// <summary>
		/// Tests the field first so that asking the question does not create the dictionary through
		/// the getter.
		/// </summary>
		public bool ContainsCustomPropertyValues => _customPropertyValues != null && CustomPropertyValues.Count > 0;

		public string Name { get; set; }

		public string DataType { get; set; }

		public string Reference { get; set; }

		public string Table { get; set; }

		public string Description { get; set; }

		public UsageType Usage { get; set; }

		public bool Ignored { get; set; }

		public int Length { get; set; }

		public int MinLength { get; set; }

		public ImpNote ImpNote { get; set; }

		public List<HL7FieldValidationRule> ValidationRules
		{
			get
			{
				if (_validationRules == null)
				{
					_validationRules = new List<HL7FieldValidationRule>();
				}

				return _validationRules;
			}
			set
			{
				_validationRules = value;
			}
		}

		public bool ContainsValidationRule => _validationRules != null && _validationRules.Count > 0;

		/// <summary>
		/// A null value is ignored and the current Min is kept. Non-numeric or negative text
		/// throws. When Max is numeric, Min may not exceed it; for example Max "1" with Min "2"
		/// throws. When Max is "*", its parse fails and any non-negative Min is accepted, e.g. "5".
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
					int min;
					if (int.TryParse(value, out min))
					{
						if (min < 0)
						{
							throw new ArgumentException("Value must be non-negative");
						}

						int max;
						if (int.TryParse(Max, out max))
						{
							if (min > max)
							{
								throw new ArgumentException("Max value must be greater than or equal to Min value");
							}
						}

						_min = value;
					}
					else
					{
						throw new ArgumentException("Value must be numeric");
					}
				}
			}
		}

		/// <summary>
		/// Accepts "*" or an integer of at least 1; null is ignored. Min "3" with Max "2" throws,
		/// and "0" throws before Min is even consulted.
		/// </summary>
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
					int max;
					int min;
					// For "*" the parse fails and max stays 0, but the "*" check lets it through
					// and the inner block skips every numeric check.
					if (int.TryParse(value, out max) || value.Equals("*"))
					{
						if (!value.Equals("*"))
						{
							if (max < 1)
							{
								throw new ArgumentException("Value must be greater than 0");
							}

							if (int.TryParse(Min, out min))
							{
								if (max < min)
								{
									throw new ArgumentException("Max value must be greater than or equal to Min value");
								}
							}
						}

						_max = value;
					}
					else
					{
						throw new ArgumentException("Value must be numeric or '*'");
					}
				}
			}
		}

		/// <summary>
		/// Only attributes present in the list are checked. A null otherField reports every
		/// selected attribute, with null as the other value. Name, Reference, Description and
		/// custom values honour ignoreCase and useFuzzyMatch. DataType, Table and Max use the
		/// two-argument compare. Min, Ignored, ImpNote and ValidationRules are not compared, and
		/// other list entries such as Position or Entries match none of the branches here.
		/// </summary>
		public List<Difference> Compare(FieldLink otherField, HashSet<DifferenceAttributeType> differenceAttributeList, bool ignoreCase, bool useFuzzyMatch)
		{
			List<Difference> differences = new List<Difference>();

			// Compare single value properties
			if (differenceAttributeList.Contains(DifferenceAttributeType.Name))
			{
				if (otherField == null || !StringUtil.Compare(Name, otherField.Name, ignoreCase, useFuzzyMatch))
				{
					differences.Add(new Difference(DifferenceAttributeType.Name, Name, otherField?.Name));
				}
			}

			if (differenceAttributeList.Contains(DifferenceAttributeType.DataType))
			{
				if (otherField == null || !StringUtil.Compare(DataType, otherField.DataType))
				{
					differences.Add(new Difference(DifferenceAttributeType.DataType, DataType, otherField?.DataType));
				}
			}

			if (differenceAttributeList.Contains(DifferenceAttributeType.Reference))
			{
				if (otherField == null || !StringUtil.Compare(Reference, otherField.Reference, ignoreCase, useFuzzyMatch))
				{
					differences.Add(new Difference(DifferenceAttributeType.Reference, Reference, otherField?.Reference));
				}
			}

			if (differenceAttributeList.Contains(DifferenceAttributeType.Table))
			{
				if (otherField == null || !StringUtil.Compare(Table, otherField.Table))
				{
					differences.Add(new Difference(DifferenceAttributeType.Table, Table, otherField?.Table));
				}
			}

			if (differenceAttributeList.Contains(DifferenceAttributeType.Description))
			{
				if (otherField == null || !StringUtil.Compare(Description, otherField.Description, ignoreCase, useFuzzyMatch))
				{
					differences.Add(new Difference(DifferenceAttributeType.Description, Description, otherField?.Description));
				}
			}

			if (differenceAttributeList.Contains(DifferenceAttributeType.Usage))
			{
				if (otherField == null || !Usage.Equals(otherField.Usage))
				{
					differences.Add(new Difference(DifferenceAttributeType.Usage, Usage.ToString(), otherField?.Usage.ToString()));
				}
			}

			if (differenceAttributeList.Contains(DifferenceAttributeType.Length))
			{
				if (otherField == null || !Length.Equals(otherField.Length))
				{
					differences.Add(new Difference(DifferenceAttributeType.Length, Length.ToString(), otherField?.Length.ToString()));
				}
			}

			if (differenceAttributeList.Contains(DifferenceAttributeType.MinLength))
			{
				if (otherField == null || !MinLength.Equals(otherField.MinLength))
				{
					differences.Add(new Difference(DifferenceAttributeType.MinLength, MinLength.ToString(), otherField?.MinLength.ToString()));
				}
			}

			if (differenceAttributeList.Contains(DifferenceAttributeType.Max))
			{
				if (otherField == null || !StringUtil.Compare(Max, otherField.Max))
				{
					differences.Add(new Difference(DifferenceAttributeType.Max, Max, otherField?.Max));
				}
			}

			// Compare custom attributes
			foreach (DifferenceAttributeType diffAttributeType in differenceAttributeList)
			{
				// A key missing on either side counts as null, so a value present on one side only
				// is reported as a difference.
				if (diffAttributeType.IsCustomValue)
				{
					// Reading through CustomPropertyValues creates an empty dictionary on this
					// object, and on otherField, if none existed.
					string selfCustomValue = CustomPropertyValues.ContainsKey(diffAttributeType.EnumValue) ? CustomPropertyValues[diffAttributeType.EnumValue] : null;
					string otherCustomValue = otherField != null && otherField.CustomPropertyValues.ContainsKey(diffAttributeType.EnumValue) ? otherField.CustomPropertyValues[diffAttributeType.EnumValue] : null;
					if (!StringUtil.Compare(selfCustomValue, otherCustomValue, ignoreCase, useFuzzyMatch))
					{
						differences.Add(new Difference(diffAttributeType, selfCustomValue, otherCustomValue));
					}
				}
			}

			return differences;
		}

		/// <summary>
		/// Returns a new set on every call, so callers may change it freely. It includes Entries,
		/// Position and the Presence types, which Compare does not evaluate itself.
		/// </summary>
		public static HashSet<DifferenceAttributeType> GetDifferenceAttributeList()
		{
			return new HashSet<DifferenceAttributeType>
			{
				DifferenceAttributeType.Name,
				DifferenceAttributeType.DataType,
				DifferenceAttributeType.Reference,
				DifferenceAttributeType.Table,
				DifferenceAttributeType.Entries,
				DifferenceAttributeType.Description,
				DifferenceAttributeType.Usage,
				DifferenceAttributeType.Length,
				DifferenceAttributeType.Max,
				DifferenceAttributeType.Position,
				DifferenceAttributeType.PresenceInReference,
				DifferenceAttributeType.PresenceInCompared
			};
		}

		/// <summary>
		/// The CompareFieldByPosition flag selects Name; without it, Position takes that place. The
		/// remaining six attributes are always added in a fixed order, which the returned list
		/// preserves.
		/// </summary>
		public static List<DifferenceAttributeType> GetGapAnalysisDifferenceAttributeList(GapAnalysisOptions gapAnalysisOptions)
		{
			List<DifferenceAttributeType> diffAttributes = new List<DifferenceAttributeType>();
			if (GapAnalysisOptionsUtil.IsFlagEnabled(gapAnalysisOptions, GapAnalysisOptions.CompareFieldByPosition))
			{
				diffAttributes.Add(DifferenceAttributeType.Name);
			}
			else
			{
				diffAttributes.Add(DifferenceAttributeType.Position);
			}

			diffAttributes.Add(DifferenceAttributeType.Usage);
			diffAttributes.Add(DifferenceAttributeType.Max);
			diffAttributes.Add(DifferenceAttributeType.Length);

			diffAttributes.Add(DifferenceAttributeType.DataType);
			diffAttributes.Add(DifferenceAttributeType.Table);
			diffAttributes.Add(DifferenceAttributeType.Entries);

			return diffAttributes;
		}

		public static Dictionary<DifferenceAttributeType, string> GetGapAnalysisDifferenceAttributeDictionary(GapAnalysisOptions gapAnalysisOptions)
		{
			Dictionary<DifferenceAttributeType, string> diffAttributes = new Dictionary<DifferenceAttributeType, string>();
			foreach (DifferenceAttributeType diffAttributeType in GetGapAnalysisDifferenceAttributeList(gapAnalysisOptions))
			{
				// The label key is the fixed prefix joined with the attribute's string form.
				// Dictionary.Add would throw on a repeated attribute, but the list built above has
				// none.
				string diffAttributeTypeText = ResourceUtil.GetResource(Resource.ResourceManager, "lblDifferenceAttributeType_FieldLink_" + diffAttributeType);
				diffAttributes.Add(diffAttributeType, diffAttributeTypeText);
			}

			return diffAttributes;
		}

		/// <summary>
		/// A null attribute changes nothing. Length and MinLength keep their old value when the
		/// text is not an integer. Max may throw through its setter.
		/// </summary>
		public void Change(DifferenceAttributeType attribute, string value)
		{
			if (attribute != null)
			{
				if (attribute == DifferenceAttributeType.Name)
				{
					Name = value;
				}
				else if (attribute == DifferenceAttributeType.DataType)
				{
					DataType = value;
				}
				else if (attribute == DifferenceAttributeType.Reference)
				{
					Reference = value;
				}
				else if (attribute == DifferenceAttributeType.Table)
				{
					Table = value;
				}
				else if (attribute == DifferenceAttributeType.Description)
				{
					Description = value;
				}
				else if (attribute == DifferenceAttributeType.Usage)
				{
					// Text that does not parse falls back to usage O. Min then follows the usage:
					// "1" for R or RE, otherwise "0".
					Usage = EnumUtil.TryParse(value, UsageType.O);
					Min = Usage == UsageType.R || Usage == UsageType.RE ? "1" : "0";
				}
				else if (attribute == DifferenceAttributeType.Length)
				{
					int length;
					if (int.TryParse(value, out length))
					{
						Length = length;
					}
				}
				else if (attribute == DifferenceAttributeType.MinLength)
				{
					int minLength;
					if (int.TryParse(value, out minLength))
					{
						MinLength = minLength;
					}
				}
				else if (attribute == DifferenceAttributeType.Max)
				{
					Max = value;
				}
				else if (attribute.IsCustomValue)
				{
					SetCustomPropertyValue(attribute.EnumValue, value);
				}
			}
		}

		/// <summary>
		/// A null attribute copies everything from otherFieldLink, except that Name is copied only
		/// when compareFieldByPosition is set. A non-null attribute copies just that one value. A
		/// null otherFieldLink changes nothing.
		/// </summary>
		public void Change(DifferenceAttributeType attribute, FieldLink otherFieldLink, bool compareFieldByPosition, bool isCustomTemplateCompared)
		{
			if (otherFieldLink != null)
			{
				if (attribute == null && compareFieldByPosition || attribute == DifferenceAttributeType.Name)
				{
					Name = otherFieldLink.Name;
				}

				if (attribute == null || attribute == DifferenceAttributeType.DataType)
				{
					DataType = otherFieldLink.DataType;
				}

				if (attribute == null || attribute == DifferenceAttributeType.Reference)
				{
					Reference = otherFieldLink.Reference;
				}

				if (attribute == null || attribute == DifferenceAttributeType.Table)
				{
					Table = otherFieldLink.Table;
				}

				if (attribute == null || attribute == DifferenceAttributeType.Description)
				{
					Description = otherFieldLink.Description;
				}

				if (attribute == null || attribute == DifferenceAttributeType.Usage)
				{
					Usage = otherFieldLink.Usage;
					// When copying everything, _max is assigned before Min is set through its
					// setter. For example, with this Max "1" and the other field at Min "2", Max
					// "3", the Min setter compares against "3" rather than "1" and does not throw.
					if (attribute == null)
					{
						_max = otherFieldLink._max;
					}
					Min = otherFieldLink.Min;
				}

				if (attribute == null || attribute == DifferenceAttributeType.Length)
				{
					Length = otherFieldLink.Length;
				}

				if (attribute == null || attribute == DifferenceAttributeType.MinLength)
				{
					MinLength = otherFieldLink.MinLength;
				}

				if (attribute == null || attribute == DifferenceAttributeType.Max)
				{
					// Max goes through its setter here, so it is checked against the Min copied
					// above.
					Max = otherFieldLink.Max;
				}

				// Custom properties are copied only when isCustomTemplateCompared is set. A full
				// copy clears the local values first, so keys missing in the other field
				// disappear. A single custom attribute copies only the matching key and leaves the
				// local value alone if the other field lacks it.
				if (isCustomTemplateCompared)
				{
					if (attribute == null || attribute.IsCustomValue)
					{
						if (attribute == null)
						{
							CustomPropertyValues.Clear();
						}

						foreach (KeyValuePair<string, string> pair in otherFieldLink.CustomPropertyValues)
						{
							if (attribute == null || attribute.EnumValue == pair.Key)
							{
								SetCustomPropertyValue(pair.Key, pair.Value);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns an empty string for an absent key, whereas Compare treats an absent key as null.
		/// </summary>
		public string GetCustomPropertyValue(string key)
		{
			return _customPropertyValues != null && CustomPropertyValues.ContainsKey(key) ? CustomPropertyValues[key] : string.Empty;
		}

		/// <summary>
		/// A null or empty value removes the key, so this path never stores an empty string.
		/// </summary>
		public void SetCustomPropertyValue(string key, string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				CustomPropertyValues.Remove(key);
			}
			else
			{
				CustomPropertyValues[key] = value;
			}
		}

		public bool IsUsageROrRE()
		{
			return Usage == UsageType.R || Usage == UsageType.RE;
		}

		/// <summary>
		/// Usage values B, W and X count as deprecated.
		/// </summary>
		public bool IsFieldDeprecated()
		{
			return Usage == UsageType.B || Usage == UsageType.W || Usage == UsageType.X;
		}

		public bool IsTableSet()
		{
			return !string.IsNullOrEmpty(Table);
		}

		/// <summary>
		/// Returning null follows the IXmlSerializable convention.
		/// </summary>
		public XmlSchema GetSchema() => null;

		/// <summary>
		/// Each attribute is removed as it is read, so whatever remains becomes
		/// CustomPropertyValues. A missing attribute yields null, which the Min and Max setters
		/// ignore, so the defaults stay. Invalid Min or Max text throws ArgumentException.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				// Captured before ReadStartElement, because after the start tag is consumed the
				// reader no longer describes this element.
				bool isEmptyElement = reader.IsEmptyElement;
				XmlAttributeValues xmlAttributeValues = reader.GetAttributeValues();

				Name = xmlAttributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_NAME);
				DataType = xmlAttributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_DATA_TYPE);
				Description = xmlAttributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_DESCRIPTION);
				Reference = xmlAttributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_REFERENCE);
				Table = xmlAttributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_TABLE);
				Usage = EnumUtil.TryParse(xmlAttributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_USAGE), UsageType.O);
				Ignored = FormatUtil.TryParseBool(xmlAttributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_IGNORED));
				Length = FormatUtil.TryParseInt(xmlAttributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_LENGTH));
				MinLength = FormatUtil.TryParseInt(xmlAttributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_MIN_LENGTH));
				// Max is set before Min so that Min is checked against the new Max. Setting Min
				// "2" first while Max is still the default "1" would throw.
				Max = xmlAttributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_MAX);
				Min = xmlAttributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_MIN);
				CustomPropertyValues = xmlAttributeValues.GetExtraAttributeValues();

				// For an empty element this consumes the whole element, and no ReadEndElement
				// follows.
				reader.ReadStartElement();

				// Read child nodes
				if (isEmptyElement == false)
				{
					// Loops until MoveToContent reaches a non-element node, the parent's end tag;
					// elements with other names are skipped.
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_IMP_NOTE)
						{
							// A later ImpNote element replaces an earlier one, whereas validation
							// rules accumulate in order.
							ImpNote = new ImpNote();
							(ImpNote as IXmlSerializable).ReadXml(reader);
						}
						else if (reader.LocalName == XML_ELEMENT_VALIDATION_RULE)
						{
							HL7FieldValidationRule validationRule = new HL7FieldValidationRule();
							validationRule.ReadXml(reader);
							ValidationRules.Add(validationRule);
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
		}

		/// <summary>
		/// Writes attributes onto an element the caller has already started. Empty string fields
		/// are omitted, Ignored is written only when true, and Usage, Length, MinLength, Min and
		/// Max are always written.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			// Set single value attributes first
			if (!string.IsNullOrEmpty(Name))
			{
				writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
			}

			if (!string.IsNullOrEmpty(DataType))
			{
				writer.WriteAttributeString(XML_ATTRIBUTE_DATA_TYPE, DataType);
			}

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

			writer.WriteAttributeString(XML_ATTRIBUTE_USAGE, Usage.ToString());

			if (Ignored)
			{
				writer.WriteAttributeString(XML_ATTRIBUTE_IGNORED, Ignored.ToString());
			}

			writer.WriteAttributeString(XML_ATTRIBUTE_LENGTH, Length.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_MIN_LENGTH, MinLength.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_MIN, Min);
			writer.WriteAttributeString(XML_ATTRIBUTE_MAX, Max);

			// The built-in names go with the custom values so they can be told apart from them.
			if (ContainsCustomPropertyValues)
			{
				writer.SetCustomProperties(CustomPropertyValues, new HashSet<string>
					{
						XML_ATTRIBUTE_NAME,
						XML_ATTRIBUTE_DATA_TYPE,
						XML_ATTRIBUTE_DESCRIPTION,
						XML_ATTRIBUTE_REFERENCE,
						XML_ATTRIBUTE_TABLE,
						XML_ATTRIBUTE_USAGE,
						XML_ATTRIBUTE_IGNORED,
						XML_ATTRIBUTE_LENGTH,
						XML_ATTRIBUTE_MIN_LENGTH,
						XML_ATTRIBUTE_MIN,
						XML_ATTRIBUTE_MAX
					});
			}
			else
			{
				// An empty dictionary is reset to null, so writing also changes this object's
				// state.
				_customPropertyValues = null;
			}

			// Set complex values last
			if (ImpNote != null)
			{
				// Child elements must follow all attributes, because XmlWriter cannot add
				// attributes once element content has started.
				writer.WriteXmlSerializable(XML_ELEMENT_IMP_NOTE, ImpNote);
			}

			if (ContainsValidationRule)
			{
				writer.WriteXmlSerializableEnumerable(XML_ELEMENT_VALIDATION_RULE, ValidationRules);
			}
		}
	}
}
