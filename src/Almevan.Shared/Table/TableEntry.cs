/*
 * Represents one row of a code table: a value with its description, comment and count, plus any
 * number of custom properties kept as string pairs. Compare lists differences against another
 * entry. The two Change overloads copy chosen attributes from another entry or apply a single
 * value. The get and set helpers keep empty values out of the custom properties. ReadXml stores
 * every attribute it does not recognise as a custom property and WriteXml writes them back, so
 * extra columns survive a round trip.
 */
using Almevan.Shared.Comparison;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Table
{
    public class TableEntry : IXmlSerializable
    {
        #region Constants

        public const string XML_ATTRIBUTE_VALUE = "Value";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        public const string XML_ATTRIBUTE_COMMENT = "Comment";
        public const string XML_ATTRIBUTE_COUNT = "Count";

        #endregion Constants

        #region Current fields

        /// <summary>
        /// Backing store for CustomPropertyValues. It stays null until first read or assignment,
        /// which lets ContainsCustomPropertyValues and the copy constructor test for content
        /// without creating one.
        /// </summary>
        private Dictionary<string, string> _customPropertyValues;

        #endregion Current fields

        #region Constructors

        public TableEntry()
        {
        }

        public TableEntry(string value, string description, string comment)
        {
            Value = value;
            Description = description;
            Comment = comment;
        }

        public TableEntry(TableEntry copy)
        {
            if (copy != null)
            {
                Value = copy.Value;
                Description = copy.Description;
                Comment = copy.Comment;
                Count = copy.Count;
                // The dictionary is copied only when it has content, so an empty source leaves the
                // copy with no dictionary until the getter creates one.
                if (copy._customPropertyValues != null && copy._customPropertyValues.Count > 0) { _customPropertyValues = new Dictionary<string, string>(copy._customPropertyValues); }
            }
        }

        #endregion Constructors

        #region Properties

        public string Value { get; set; }
        public string Description { get; set; }
        public string Comment { get; set; }
        public string Count { get; set; }

        public Dictionary<string, string> CustomPropertyValues
        {
            get
            {
                if (_customPropertyValues == null) { _customPropertyValues = new Dictionary<string, string>(); }
                return _customPropertyValues;
            }

            set
            {
                _customPropertyValues = value;
            }
        }
        public bool ContainsCustomPropertyValues { get { return _customPropertyValues != null && CustomPropertyValues.Count > 0; } }
        /// <summary>
        /// Joins Value and Description with " - " only when both are non-empty: "A" and "Alpha"
        /// give "A - Alpha", an empty Value gives "Alpha", and an empty Description gives "A".
        /// </summary>
        public string LongName { get { return (!string.IsNullOrEmpty(Value) ? Value + (!string.IsNullOrEmpty(Description) ? " - " : string.Empty) : string.Empty) + Description; } }

        #endregion Properties

        #region Methods

        #region Public methods

        /// <summary>
        /// Value itself is not compared here; only Description, Comment and custom attributes in
        /// the set are. A null otherTableEntry makes every requested attribute a difference with
        /// null on the other side.
        /// </summary>
        public List<Difference> Compare(TableEntry otherTableEntry, HashSet<DifferenceAttributeType> differenceAttributeList,
            bool ignoreCase, bool useFuzzyMatch)
        {
            List<Difference> result = new List<Difference>();

            if (differenceAttributeList.Contains(DifferenceAttributeType.Description))
            {
                if (otherTableEntry == null || !Description.Compare(otherTableEntry.Description, ignoreCase, useFuzzyMatch))
                {
                    result.Add(new Difference(DifferenceAttributeType.Description, Description, otherTableEntry?.Description));
                }
            }

            if (differenceAttributeList.Contains(DifferenceAttributeType.Comment))
            {
                if (otherTableEntry == null || !Comment.Compare(otherTableEntry.Comment, ignoreCase, useFuzzyMatch))
                {
                    result.Add(new Difference(DifferenceAttributeType.Comment, Comment, otherTableEntry?.Comment));
                }
            }

            // Custom attributes are recognised by IsCustomValue and keyed by EnumValue. A key
            // missing on either side reads as null, so a value present on only one side is handed
            // to Compare against null, and a key missing on both is passed as two nulls.
            foreach (DifferenceAttributeType differenceAttributeType in differenceAttributeList)
            {
                if (differenceAttributeType.IsCustomValue)
                {
                    string value = CustomPropertyValues.ContainsKey(differenceAttributeType.EnumValue) ? CustomPropertyValues[differenceAttributeType.EnumValue] : null;
                    string otherValue = otherTableEntry != null && otherTableEntry.CustomPropertyValues.ContainsKey(differenceAttributeType.EnumValue) ? otherTableEntry.CustomPropertyValues[differenceAttributeType.EnumValue] : null;
                    if (!value.Compare(otherValue, ignoreCase, useFuzzyMatch)) { result.Add(new Difference(differenceAttributeType, value, otherValue)); }
                }
            }

            return result;
        }

        public static HashSet<DifferenceAttributeType> GetDifferenceAttributeList()
        {
            return new HashSet<DifferenceAttributeType>
            {
                DifferenceAttributeType.Value,
                DifferenceAttributeType.Description,
                DifferenceAttributeType.Comment,
                DifferenceAttributeType.PresenceInReference,
                DifferenceAttributeType.PresenceInCompared
            };
        }

        public static List<DifferenceAttributeType> GetGapAnalysisDifferenceAttributeList()
        {
            return new List<DifferenceAttributeType>
            {
                DifferenceAttributeType.Description,
                DifferenceAttributeType.Comment
            };
        }

        public static Dictionary<DifferenceAttributeType, string> GetGapAnalysisDifferenceAttributeDictionary()
        {
            Dictionary<DifferenceAttributeType, string> differenceAttributeDictionary = new Dictionary<DifferenceAttributeType, string>();

            List<DifferenceAttributeType> gapAnalysisDifferenceAttributeList = GetGapAnalysisDifferenceAttributeList();
            foreach (DifferenceAttributeType differenceAttribute in gapAnalysisDifferenceAttributeList)
            {
                string value = ResourceUtil.GetResource(Resource.ResourceManager, "lblDifferenceAttributeType_TableEntry_" + differenceAttribute);
                differenceAttributeDictionary.Add(differenceAttribute, value);
            }

            return differenceAttributeDictionary;
        }

        /// <summary>
        /// Applies one value to one attribute. A null attribute, or one that is neither Value,
        /// Description, Comment nor custom, is ignored. Custom values go through
        /// SetCustomPropertyValue, so an empty value removes the key.
        /// </summary>
        public void Change(DifferenceAttributeType attribute, string value)
        {
            if (attribute != null)
            {
                if (attribute == DifferenceAttributeType.Value) { Value = value; }
                else if (attribute == DifferenceAttributeType.Description) { Description = value; }
                else if (attribute == DifferenceAttributeType.Comment) { Comment = value; }
                else if (attribute.IsCustomValue) { SetCustomPropertyValue(attribute.EnumValue, value); }
            }
        }

        /// <summary>
        /// A null attribute means copy everything: Value, Description and Comment always, and
        /// custom properties only when isCustomTemplateCompared is true. Nothing happens when
        /// otherTableEntry is null.
        /// </summary>
        public void Change(DifferenceAttributeType attribute, TableEntry otherTableEntry, bool isCustomTemplateCompared)
        {
            if (otherTableEntry != null)
            {
                if (attribute == null || attribute == DifferenceAttributeType.Value) { Value = otherTableEntry.Value; }
                if (attribute == null || attribute == DifferenceAttributeType.Description) { Description = otherTableEntry.Description; }
                if (attribute == null || attribute == DifferenceAttributeType.Comment) { Comment = otherTableEntry.Comment; }

                if (isCustomTemplateCompared && (attribute == null || attribute.IsCustomValue))
                {
                    // Clearing first makes a full copy replace the custom properties outright,
                    // dropping keys the other entry lacks. For a single custom attribute, a key
                    // the other entry lacks leaves the local value as it was.
                    if (attribute == null) { CustomPropertyValues.Clear(); }
                    foreach (KeyValuePair<string, string> customPropertyValue in otherTableEntry.CustomPropertyValues)
                    {
                        if (attribute == null || attribute.EnumValue == customPropertyValue.Key) { SetCustomPropertyValue(customPropertyValue.Key, customPropertyValue.Value); }
                    }
                }
            }
        }

        public string GetCustomPropertyValue(string key)
        {
            // A missing key yields an empty string rather than null, so callers such as
            // Table.ContainsCustomValues can test with IsNullOrEmpty alone.
            if (!CustomPropertyValues.ContainsKey(key)) { return string.Empty; }
            return CustomPropertyValues[key];
        }

        public void SetCustomPropertyValue(string key, string value)
        {
            // Empty values are removed rather than stored, so this setter never leaves an empty
            // value in the dictionary and ContainsCustomPropertyValues counts only keys that have
            // content.
            if (string.IsNullOrEmpty(value)) { CustomPropertyValues.Remove(key); }
            else { CustomPropertyValues[key] = value; }
        }

        #endregion Public methods

        #endregion Methods

        #region Inherited methods

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                // The four known attributes are taken out of the collected set first.
                // GetExtraAttributeValues runs after those removals, so whatever remains becomes
                // the custom properties.
                XmlAttributeValues attributeValues = reader.GetAttributeValues();
                Value = attributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_VALUE);
                Description = attributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_DESCRIPTION);
                Comment = attributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_COMMENT);
                Count = attributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_COUNT);
                CustomPropertyValues = attributeValues.GetExtraAttributeValues();

                reader.ReadStartElement();

                if (isEmpty == false)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Child elements carry no data for an entry and are skipped.
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Value is always written. The other three standard attributes are written only when
            // non-empty, so ReadXml then finds them missing.
            writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, Value);
            if (!string.IsNullOrEmpty(Description)) { writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description); }
            if (!string.IsNullOrEmpty(Comment)) { writer.WriteAttributeString(XML_ATTRIBUTE_COMMENT, Comment); }
            if (!string.IsNullOrEmpty(Count)) { writer.WriteAttributeString(XML_ATTRIBUTE_COUNT, Count); }
            // The custom properties are written with the four standard attribute names passed
            // along as a set. Otherwise the field is reset to null, dropping an empty dictionary
            // that a getter read, such as one from Table.ContainsCustomValues, may have created.
            if (ContainsCustomPropertyValues) { writer.SetCustomProperties(CustomPropertyValues, new HashSet<string> { XML_ATTRIBUTE_VALUE, XML_ATTRIBUTE_DESCRIPTION, XML_ATTRIBUTE_COMMENT, XML_ATTRIBUTE_COUNT }); }
            else { _customPropertyValues = null; }
        }

        #endregion IXmlSerializable

        #endregion Inherited methods
    }
}
