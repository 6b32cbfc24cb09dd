/*
 * Holds one segment reference: its name, usage code, ignored flag, Min/Max cardinality as strings,
 * and a lazily created map of extra custom properties. Compare reports Usage, Max and
 * custom-property differences against another link, and the two Change overloads apply a single
 * value or copy from another link. ReadXml and WriteXml map the whole state onto attributes of one
 * XML element. The Min and Max setters check each other, so the order of assignment matters: with
 * defaults Min "0" and Max "1", setting Min "2" before Max "5" throws, while Max first succeeds.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Comparison;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Specification
{
    public class SegmentLink : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_USAGE = "Usage";
        public const string XML_ATTRIBUTE_IGNORED = "Ignored";
        public const string XML_ATTRIBUTE_MIN = "Min";
        public const string XML_ATTRIBUTE_MAX = "Max";

        /// <summary>
        /// Stays null until CustomPropertyValues is read or assigned. Members that only inspect it
        /// test the field first so they don't allocate an empty map.
        /// </summary>
        private Dictionary<String, String> _customPropertyValues;
        /// <summary>
        /// Cardinalities are strings because Max may be "*". The defaults "0" and "1" also serve as
        /// the bounds the first setter call is checked against.
        /// </summary>
        private string _min = "0";
        private string _max = "1";

        #region Constructors
        public SegmentLink()
        {

        }

        /// <summary>
        /// A null copy leaves the defaults. Fields are assigned directly, bypassing the Min/Max
        /// checks, and the custom map is duplicated only when non-empty, so an empty source map
        /// leaves this one null.
        /// </summary>
        public SegmentLink(SegmentLink copy)
        {
            if (copy != null)
            {
                _max = copy._max;
                _min = copy._min;
                Name = copy.Name;
                Usage = copy.Usage;
                Ignored = copy.Ignored;

                if (copy._customPropertyValues != null && copy._customPropertyValues.Count > 0)
                {
                    _customPropertyValues = new Dictionary<string, string>(copy._customPropertyValues);
                }
            }
        }
        #endregion

        #region Public Properties
        public Dictionary<String, String> CustomPropertyValues
        {
            get
            {
                // Creates the map on first read, so after assigning null, the next read yields a
                // fresh empty map.
                if (_customPropertyValues == null)
                {
                    _customPropertyValues = new Dictionary<String, String>();
                }
                return _customPropertyValues;
            }
            set { _customPropertyValues = value; }
        }

        public bool ContainsCustomPropertyValues
        {
            get { return _customPropertyValues != null && CustomPropertyValues.Count > 0; }
        }

        public String Name { get; set; }
        public UsageType Usage { get; set; }
        public bool Ignored { get; set; }
        public String Min { get { return _min; } set { SetMinProperty(value); } }
        public String Max { get { return _max; } set { SetMaxProperty(value); } }
       
        #endregion

        #region Public Methods
        /// <summary>
        /// Only Usage, Max and custom-value attributes are checked here; other entries such as
        /// Position are skipped. A null otherSegment counts as a difference for Usage and Max.
        /// Custom values compare against null, so both missing matches. Usage and Max comparisons
        /// ignore ignoreCase and useFuzzyMatch.
        /// </summary>
        public List<Difference> Compare(SegmentLink otherSegment, HashSet<DifferenceAttributeType> differenceAttributeList, bool ignoreCase, bool useFuzzyMatch)
        {
            var differences = new List<Difference>();

            if (differenceAttributeList.Contains(DifferenceAttributeType.Usage))
            {
                if (otherSegment == null || !Usage.Equals(otherSegment.Usage))
                {
                    differences.Add(new Difference(DifferenceAttributeType.Usage, Usage.ToString(), otherSegment != null ? otherSegment.Usage.ToString() : null));
                }
            }

            if (differenceAttributeList.Contains(DifferenceAttributeType.Max))
            {
                if (otherSegment == null || !StringUtil.Compare(Max, otherSegment.Max))
                {
                    differences.Add(new Difference(DifferenceAttributeType.Max, Max, otherSegment != null ? otherSegment.Max : null));
                }
            }

            foreach (DifferenceAttributeType attribute in differenceAttributeList)
            {
                if (attribute.IsCustomValue)
                {
                    // Reading CustomPropertyValues allocates an empty map on either link if it had
                    // none. A missing key is treated as null.
                    var value1 = CustomPropertyValues.ContainsKey(attribute.EnumValue)
                        ? CustomPropertyValues[attribute.EnumValue]
                        : null;
                    var value2 = otherSegment != null && otherSegment.CustomPropertyValues.ContainsKey(attribute.EnumValue)
                        ? otherSegment.CustomPropertyValues[attribute.EnumValue]
                        : null;

                    if (!StringUtil.Compare(value1, value2, ignoreCase, useFuzzyMatch))
                    {
                        differences.Add(new Difference(attribute, value1, value2));
                    }
                }
            }

            return differences;
        }

        /// <summary>
        /// Includes Position and the two presence entries, which Compare itself never evaluates.
        /// </summary>
        public static HashSet<DifferenceAttributeType> GetDifferenceAttributeList()
        {
            var differenceAttributeList = new HashSet<DifferenceAttributeType>
            {
                DifferenceAttributeType.Usage,
                DifferenceAttributeType.Max,
                DifferenceAttributeType.Position,
                DifferenceAttributeType.PresenceInReference,
                DifferenceAttributeType.PresenceInCompared
            };

            return differenceAttributeList;
        }

        public static List<DifferenceAttributeType> GetGapAnalysisDifferenceAttributeList()
        {
            // The list order is kept, so the dictionary built from it is enumerated Position,
            // Usage, Max.
            var differenceAttributeList = new List<DifferenceAttributeType>
            {
                DifferenceAttributeType.Position,
                DifferenceAttributeType.Usage,
                DifferenceAttributeType.Max
            };

            return differenceAttributeList;
        }

        public static Dictionary<DifferenceAttributeType, String> GetGapAnalysisDifferenceAttributeDictionary()
        {
            var differenceAttributes = new Dictionary<DifferenceAttributeType, String>();
            foreach (var differenceAttributeType in GetGapAnalysisDifferenceAttributeList())
            {
                // The resource key is the fixed prefix plus the enum's name, for example
                // "lblDifferenceAttributeType_SegmentLink_Max". Add would throw on a repeated key,
                // but the list has none.
                var resourceText = ResourceUtil.GetResource(Resource.ResourceManager, "lblDifferenceAttributeType_SegmentLink_" + differenceAttributeType.ToString());
                differenceAttributes.Add(differenceAttributeType, resourceText);
            }

            return differenceAttributes;
        }

        /// <summary>
        /// A null attribute does nothing, and unknown attributes are ignored.
        /// </summary>
        public void Change(DifferenceAttributeType attribute, String value)
        {
            if (attribute != null)
            {
                if (attribute == DifferenceAttributeType.Usage)
                {
                    // An unparseable value falls back to O. Min is then derived: "RE" gives Usage
                    // RE and Min "1", while "X" gives O and Min "0". Min goes through its
                    // validating setter against the current Max.
                    Usage = EnumUtil.TryParse(value, UsageType.O);
                    Min = Usage == UsageType.R || Usage == UsageType.RE ? "1" : "0";
                }
                else if (attribute == DifferenceAttributeType.Max)
                {
                    // A null value leaves Max unchanged; other invalid values throw from the
                    // setter.
                    Max = value;
                }
                else if (attribute.IsCustomValue)
                {
                    SetCustomPropertyValue(attribute.EnumValue, value);
                }
            }
        }

        /// <summary>
        /// A null attribute means copy everything; otherwise only the named part is copied. A null
        /// otherSegmentLink changes nothing.
        /// </summary>
        public void Change(DifferenceAttributeType attribute, SegmentLink otherSegmentLink, bool isCustomTemplateCompared)
        {
            if (otherSegmentLink != null)
            {
                if (attribute == null || attribute == DifferenceAttributeType.Usage)
                {
                    Usage = otherSegmentLink.Usage;
                    if (attribute == null)
                    {
                        // On a full copy, _max is written without validation before Min is set.
                        // Then Min is checked against the other link's Max rather than the old
                        // one: with this at Max "1" and other at Min "2", Max "3", setting Min
                        // first would throw.
                        _max = otherSegmentLink.Max;
                    }
                    Min = otherSegmentLink.Min;
                }

                if (attribute == null || attribute == DifferenceAttributeType.Max)
                {
                    // On a full copy this re-assigns the same Max through the setter, now
                    // validated against the new Min.
                    Max = otherSegmentLink.Max;
                }

                // Only change CustomPropertyValues if custom template is being compared
                if (isCustomTemplateCompared && (attribute == null || attribute.IsCustomValue))
                {
                    if (attribute == null)
                    {
                        // A full copy first drops keys the other link lacks. A single custom
                        // attribute copies only its key, and leaves it untouched if the other link
                        // has no value for it.
                        CustomPropertyValues.Clear();
                    }
                    foreach (var customPropertyValue in otherSegmentLink.CustomPropertyValues)
                    {
                        if (attribute == null || attribute.EnumValue == customPropertyValue.Key)
                        {
                            // Values go through SetCustomPropertyValue, so empty ones are removed
                            // rather than stored.
                            SetCustomPropertyValue(customPropertyValue.Key, customPropertyValue.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets a Segment Link's custom proper value
        /// For example, if you wanted to retrieve the Match Rule (custom attribute) value, you
        /// would call GetCustomPropertyValue("Match Rule")
        /// </summary>
        /// <param name="key">The name of the custom property for the given Segment link</param>
        /// <returns>The value assigned to the given custom property for the given Segment Link</returns>
        public String GetCustomPropertyValue(String key)
        {
            // A missing key, or no map at all, yields String.Empty rather than null, so callers
            // cannot tell an absent property from an empty one.
            if (_customPropertyValues == null || !CustomPropertyValues.ContainsKey(key))
            {
                return String.Empty;
            }

            return CustomPropertyValues[key];
        }

        /// <summary>
        /// Sets a custom property value for a given Segment Link
        /// For example, if you wanted to set the Match Rule (custom attribute), you
        /// would call SetCustomPropertyValue("Match Rule", "SomeValue")
        /// </summary>
        /// <param name="key">The name of the custom property for the current Segment Link</param>
        /// <param name="value">The value that will be assigned to the given custom property for the curent Segment Link</param>
        public void SetCustomPropertyValue(String key, String value)
        {
            // Null or empty means remove, so this path never stores empty values. Removing an
            // absent key is a no-op.
            if (String.IsNullOrEmpty(value))
            {
                CustomPropertyValues.Remove(key);
            }
            else
            {
                CustomPropertyValues[key] = value;
            }
        }

        /// <summary>
        /// Tests if usage type is a required type
        /// </summary>
        public bool IsUsageROrRE()
        {
            return Usage == UsageType.R || Usage == UsageType.RE;
        }

        public String GetSegmentNameOrId(SpecificationDefinition specificationDefinition)
        {
            // Returns the definition's SegmentId only when the segment is found and its id is
            // non-empty. In every other case, including a null specificationDefinition, it returns
            // Name.
            if (specificationDefinition != null)
            {
                var segmentDefintion = specificationDefinition.GetSegment(Name);
                if (segmentDefintion == null || String.IsNullOrEmpty(segmentDefintion.SegmentId))
                {
                    return Name;
                }

                return segmentDefintion.SegmentId;
            }

            return Name;
        }
        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, which moves the reader past the start tag.
                bool isEmptyElement = reader.IsEmptyElement;

                var attributeStatus = XmlUtil.GetAttributeValues(reader);

                // Each known attribute is removed as it is read, so the leftovers collected by
                // GetExtraAttributeValues become the custom properties.
                Name = attributeStatus.GetAndRemoveAttributeValue(XML_ATTRIBUTE_NAME);
                Usage = EnumUtil.TryParse(attributeStatus.GetAndRemoveAttributeValue(XML_ATTRIBUTE_USAGE), UsageType.O);
                Ignored = FormatUtil.TryParseBool(attributeStatus.GetAndRemoveAttributeValue(XML_ATTRIBUTE_IGNORED));
                // Max is assigned before Min so a stored pair such as Min "2", Max "5" passes both
                // checks; the reverse order would reject Min "2" against the default Max "1".
                Max = attributeStatus.GetAndRemoveAttributeValue(XML_ATTRIBUTE_MAX);
                Min = attributeStatus.GetAndRemoveAttributeValue(XML_ATTRIBUTE_MIN);
                CustomPropertyValues = attributeStatus.GetExtraAttributeValues();

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Any child elements are skipped, and the end tag is consumed. This leaves the
                    // reader just past this element for the caller.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Only attributes are written; the caller owns the element itself. Ignored is emitted
            // only when true, matching ReadXml, which reads an absent flag through TryParseBool.
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_USAGE, Usage.ToString());
            if (Ignored)
                writer.WriteAttributeString(XML_ATTRIBUTE_IGNORED, Ignored.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_MIN, Min);
            writer.WriteAttributeString(XML_ATTRIBUTE_MAX, Max);

            // The five standard attribute names are passed along with the custom map so the helper
            // can tell them apart from custom keys.
            if (ContainsCustomPropertyValues)
            {
                var additionalAtributeNames = new HashSet<String>();
                additionalAtributeNames.Add(XML_ATTRIBUTE_NAME);
                additionalAtributeNames.Add(XML_ATTRIBUTE_USAGE);
                additionalAtributeNames.Add(XML_ATTRIBUTE_IGNORED);
                additionalAtributeNames.Add(XML_ATTRIBUTE_MIN);
                additionalAtributeNames.Add(XML_ATTRIBUTE_MAX);

                XmlUtil.SetCustomProperties(writer, CustomPropertyValues, additionalAtributeNames);
            }
            else
            {
                // Writing also resets an allocated but empty map to null, so the object's state
                // changes as a side effect of serialization.
                _customPropertyValues = null;
            }
        }
        #endregion

        /// <summary>
        /// A null value is ignored and Min keeps its old value. Otherwise the value must parse as a
        /// non-negative int. It must not exceed Max when Max is numeric; with Max "*", any
        /// non-negative Min such as "7" is accepted.
        /// </summary>
        private void SetMinProperty(String value)
        {
            if (value != null)
            {
                int valueNumber;
                if (int.TryParse(value, out valueNumber))
                {
                    if (valueNumber < 0)
                    {
                        throw new ArgumentException("Value must be non-negative");
                    }
                    int maxNumberValue;
                    if (int.TryParse(Max, out maxNumberValue) && valueNumber > maxNumberValue)
                    {
                        throw new ArgumentException("Max value must be greater than or equal to Min value");
                    }

                    _min = value;
                }
                else
                {
                    throw new ArgumentException("Value must be numeric");
                }
            }
        }

        private void SetMaxProperty(String value)
        {
            if (value != null)
            {
                int valueNumber;
                // "*" is accepted as-is and skips both range checks. A numeric value must be at
                // least 1 and at least a numeric Min: with Min "2", Max "1" throws, while "2" or
                // "*" succeed.
                if (int.TryParse(value, out valueNumber) || value.Equals("*"))
                {
                    if (!value.Equals("*"))
                    {
                        if (valueNumber < 1)
                        {
                            throw new ArgumentException("Value must be greater than 0");
                        }

                        int minNumberValue;
                        if (int.TryParse(Min, out minNumberValue) && valueNumber < minNumberValue)
                        {
                            throw new ArgumentException("Max value must be greater than or equal to Min value");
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
}
