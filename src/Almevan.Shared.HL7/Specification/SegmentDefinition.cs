/*
 * Holds one segment of an HL7 specification: its identifying text, an ordered list of field links,
 * optional chapters and JavaScript scripts, and cardinality bounds kept as strings so the upper
 * bound can be "*". The copy constructor clones the field links, chapters and scripts but shares
 * the Fields list with the source. Compare reports differences in selected text attributes, and
 * the Change methods copy the long name from a value or another segment. The lookup methods find
 * links by dotted path, by name or by position. ReadXml and WriteXml persist the attributes plus
 * FieldLink and JsScript child elements; FieldReferences can stay null until a method creates it.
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
using static Almevan.Shared.Util.LinqExtensions;

namespace Almevan.Shared.HL7.Specification
{
    public class SegmentDefinition : IXmlSerializable
    {
        #region Private Fields and Constants

        /// <summary>
        /// ReadXml falls back to this value when the ReportOrder attribute is missing or cannot be
        /// parsed as an integer.
        /// </summary>
        public const int REPORT_ORDER_DEFAULT_VALUE = 999;
        public const string XML_ATTRIBUTE_CHAPTERS = "Chapters";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_SEGMENT_ID = "SegmentId";
        public const string XML_ATTRIBUTE_LONG_NAME = "LongName";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        public const string XML_ATTRIBUTE_REPORT_ORDER = "ReportOrder";
        public const string XML_ELEMENT_FIELD_LINK = "FieldLink";
        public const string XML_ELEMENT_JS_SCRIPT = "JsScript";
        /// <summary>
        /// Created on first access by the JsScripts getter, so callers of that property never see
        /// null.
        /// </summary>
        private List<JsScript> _jsScripts;
        /// <summary>
        /// Min and Max default to a 0..1 range; they are strings so Max can also hold "*".
        /// </summary>
        private string _min = "0";
        private string _max = "1";

        #endregion

        #region Constructor

        public SegmentDefinition()
        {
        }

        /// <summary>
        /// A null source leaves every member at its default, as with the parameterless constructor.
        /// </summary>
        public SegmentDefinition(SegmentDefinition copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                SegmentId = copy.SegmentId;
                LongName = copy.LongName;
                Description = copy.Description;
                ReportOrder = copy.ReportOrder;
                Fields = copy.Fields;
                Usage = copy.Usage;
                // The backing fields are copied directly because the setters validate against the
                // current other bound: with Max still "1", setting Min to "2" through the property
                // would throw.
                _min = copy._min;
                _max = copy._max;

                if (copy.FieldReferences != null)
                {
                    FieldReferences = new List<FieldLink>();
                    foreach (FieldLink link in copy.FieldReferences)
                    {
                        FieldReferences.Add(new FieldLink(link));
                    }
                }

                // A missing SegmentId is taken from the first three characters of Name, e.g.
                // "PID_2" gives "PID" and "AB" gives "AB".
                if (string.IsNullOrEmpty(SegmentId) && !string.IsNullOrEmpty(Name))
                {
                    SegmentId = Name.Substring(0, Name.Length >= 3 ? 3 : Name.Length);
                }

                // Chapters is only set when the source has entries; otherwise it keeps its default
                // of null.
                if (copy.Chapters.IsNotEmpty())
                {
                    Chapters = new HashSet<string>(copy.Chapters);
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

        public HashSet<string> Chapters { get; set; }
        public string Name { get; set; }
        public string SegmentId { get; set; }
        public string LongName { get; set; }
        public string Description { get; set; }
        public UsageType Usage { get; set; }
        public int ReportOrder { get; set; }

        public List<FieldLink> FieldReferences { get; set; }

        public List<FieldDefinition> Fields { get; set; }

        /// <summary>
        /// Read-only; reading it creates the list, so WriteXml always has a list to write.
        /// </summary>
        public List<JsScript> JsScripts
        {
            get
            {
                if (_jsScripts == null) _jsScripts = new List<JsScript>();
                return _jsScripts;
            }
        }

        /// <summary>
        /// ReadXml relies on this to decide whether a fresh list must be created before adding a
        /// link.
        /// </summary>
        public bool ContainsFieldReference => FieldReferences != null && FieldReferences.Count > 0;

        /// <summary>
        /// A null value is ignored and keeps the current Min. Non-numeric and negative values
        /// throw, and so does a value above a numeric Max. When Max is "*", it does not parse as an
        /// integer, so any non-negative Min is accepted: Max "*" with Min "5" passes, while Max "3"
        /// with Min "5" throws.
        /// </summary>
        public string Min
        {
            get => _min;
            set
            {
                if (value != null)
                {
                    int newMin;
                    if (int.TryParse(value, out newMin))
                    {
                        if (newMin < 0) throw new ArgumentException("Value must be non-negative");
                        int max;
                        if (int.TryParse(Max, out max) && newMin > max)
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
            get => _max;
            set
            {
                if (value != null)
                {
                    int newMax;
                    // Because each setter checks against the other bound, the order of assignment
                    // matters: to go from 0..1 to 2..5, set Max to "5" first, since setting Min to
                    // "2" first throws (2 > 1). "*" is accepted without any check against Min.
                    if (int.TryParse(value, out newMax) || value.Equals("*"))
                    {
                        if (!value.Equals("*"))
                        {
                            int min;
                            if (int.TryParse(Min, out min) && newMax < min)
                                throw new ArgumentException("Max value must be greater than or equal to Min value");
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

        #endregion

        #region Comparison Methods

        /// <summary>
        /// Only SegmentId, LongName and Description are checked, whatever other types the list
        /// holds. A null otherSegment yields one difference per requested attribute, with null as
        /// the other value. An empty list means no differences were found.
        /// </summary>
        public List<Difference> Compare
            (
                SegmentDefinition otherSegment,
                HashSet<DifferenceAttributeType> differenceAttributeList,
                bool ignoreCase,
                bool useFuzzyMatch
            )
        {
            List<Difference> differences = new List<Difference>();

            #region DifferenceAttributeType.SegmentId

            if (differenceAttributeList.Contains(DifferenceAttributeType.SegmentId))
            {
                // SegmentId uses the plain StringUtil.Compare overload, so ignoreCase and
                // useFuzzyMatch have no effect on it.
                if (otherSegment == null ||
                    !StringUtil.Compare(SegmentId, otherSegment.SegmentId))
                {
                    differences.Add(new Difference(DifferenceAttributeType.SegmentId, SegmentId,
                        otherSegment?.SegmentId));
                }
            }

            #endregion

            #region DifferenceAttributeType.LongName

            if (differenceAttributeList.Contains(DifferenceAttributeType.LongName))
            {
                if (otherSegment == null ||
                    !StringUtil.Compare(LongName, otherSegment.LongName, ignoreCase, useFuzzyMatch))
                {
                    differences.Add(new Difference(DifferenceAttributeType.LongName, LongName,
                        otherSegment?.LongName));
                }
            }

            #endregion

            #region DifferenceAttributeType.Description

            if (differenceAttributeList.Contains(DifferenceAttributeType.Description))
            {
                if (otherSegment == null ||
                    !StringUtil.Compare(Description, otherSegment.Description, ignoreCase, useFuzzyMatch))
                {
                    differences.Add(new Difference(DifferenceAttributeType.Description, Description,
                        otherSegment?.Description));
                }
            }

            #endregion

            return differences;
        }

        /// <summary>
        /// A new set is returned on each call, so callers may modify it. Of these entries, Compare
        /// here only acts on the first three.
        /// </summary>
        public static HashSet<DifferenceAttributeType> GetDifferenceAttributeList()
        {
            return new HashSet<DifferenceAttributeType>()
            {
                DifferenceAttributeType.SegmentId,
                DifferenceAttributeType.LongName,
                DifferenceAttributeType.Description,
                DifferenceAttributeType.PresenceInReference,
                DifferenceAttributeType.PresenceInCompared
            };
        }
        /// <summary>
        /// Returns an empty list, so the dictionary built from it below is always empty.
        /// </summary>
        public static List<DifferenceAttributeType> GetGapAnalysisDifferenceAttributeList()
        {
            return new List<DifferenceAttributeType>();
        }

        public static Dictionary<DifferenceAttributeType, string> GetGapAnalysisDifferenceAttributeDictionary()
        {
            Dictionary<DifferenceAttributeType, string> differenceAttributeDictionary
                = new Dictionary<DifferenceAttributeType, string>();

            foreach (DifferenceAttributeType differenceAttributeType in GetGapAnalysisDifferenceAttributeList())
            {
                // The resource key is the fixed prefix followed by the attribute's string form.
                string description =
                    ResourceUtil.GetResource(Shared.Resources.Resource.ResourceManager,
                        "lblDifferenceAttributeType_SegmentDefinition_" + differenceAttributeType);
                differenceAttributeDictionary.Add(differenceAttributeType, description);
            }

            return differenceAttributeDictionary;
        }

        #endregion


        #region Value Change Methods

        /// <summary>
        /// Only LongName can be changed. A null or empty value is stored as string.Empty, and any
        /// other attribute is ignored.
        /// </summary>
        public void Change(DifferenceAttributeType attribute, string value)
        {
            if (attribute != null)
            {
                if (attribute == DifferenceAttributeType.LongName)
                {
                    this.LongName = string.IsNullOrEmpty(value) ? string.Empty : value;
                }
            }
        }

        public void Change(DifferenceAttributeType attribute, SegmentDefinition otherSegmentDefinition)
        {
            if (otherSegmentDefinition != null)
            {
                // A null attribute means every changeable attribute, which here is only LongName.
                if (attribute == null || attribute == DifferenceAttributeType.LongName)
                {
                    Change(DifferenceAttributeType.LongName, otherSegmentDefinition.LongName);
                }
            }
        }

        #endregion

        #region Field Reference Methods

        public List<FieldLink> GetOrCreateFieldReferences()
        {
            if (FieldReferences == null)
            {
                FieldReferences = new List<FieldLink>();
            }

            return FieldReferences;
        }

        /// <summary>
        /// Returns the live list, possibly null, so changes made by the caller change this segment.
        /// </summary>
        public List<FieldLink> GetChildrenList()
        {
            return FieldReferences;
        }

        /// <summary>
        /// The caller's list is copied into a new list, so later changes to that list do not affect
        /// this segment; the FieldLink objects themselves are shared.
        /// </summary>
        public void UpdateChildrenList(List<FieldLink> childrenList)
        {
            FieldReferences = new List<FieldLink>();
            for (int i = 0; i < childrenList.Count; i++)
            {
                FieldReferences.Add(childrenList[i]);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// True as soon as any field link has a non-empty value for any custom column name. False
        /// when either list is null or empty.
        /// </summary>
        public bool ContainsCustomValues(List<CustomColumn> customColumns)
        {
            if (customColumns != null && FieldReferences != null && customColumns.Count > 0 && FieldReferences.Count > 0)
            {
                foreach (var fieldReference in FieldReferences)
                {
                    foreach (var customColumn in customColumns)
                    {
                        if (!string.IsNullOrEmpty(fieldReference.GetCustomPropertyValue(customColumn.Name)))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Resolves a path such as "PID.3". The first part must equal SegmentId (or Name when
        /// SegmentId is empty), case-sensitively. The second part is 1-based, so "PID.3" returns
        /// FieldReferences[2], and any further parts are ignored. position is -1 when the segment
        /// does not match or there is no dot, 0 when the number fails to parse, and otherwise the
        /// parsed number, even when it is out of range.
        /// </summary>
        public FieldLink GetFieldLink(string name, out int position)
        {
            position = -1;

            if (!string.IsNullOrEmpty(name) && FieldReferences != null)
            {
                var pathTemp = name.Split(new[] { '.' });

                var segmentNameTemp = pathTemp[0];

                if ((!string.IsNullOrEmpty(SegmentId) ? SegmentId : Name).Equals(segmentNameTemp))
                {
                    if (pathTemp.Length > 1)
                    {
                        int.TryParse(pathTemp[1], out position);
                        if (position > 0 && FieldReferences.Count > (position - 1))
                        {
                            return FieldReferences[position - 1];
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Matches names case-insensitively after trimming and skips the 0-based indexes listed in
        /// indexToAvoid. Passing indexes that were already found lets a caller reach later links
        /// with the same name. position is the 0-based index of the match, or -1.
        /// </summary>
        public FieldLink GetFieldLinkByName(string name, List<int> indexToAvoid, out int position)
        {
            position = -1;
            if (FieldReferences != null)
            {
                for (int index = 0; index < FieldReferences.Count; index++)
                {
                    if ((indexToAvoid == null || !indexToAvoid.Contains(index)) && FieldReferences[index].Name.ToLower().Trim().Equals(name.ToLower().Trim()))
                    {
                        position = index;
                        return FieldReferences[index];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// position is 0-based; a negative or too-large position gives null.
        /// </summary>
        public FieldLink GetFieldLinkByPosition(int position)
        {
            if (FieldReferences != null && position >= 0 && FieldReferences.Count > position)
            {
                return FieldReferences[position];
            }

            return null;
        }

        /// <summary>
        /// When the link at position exists but its name differs (case-sensitively) from
        /// otherFieldLink's name, the method searches outward at distances 1, 2, ..., trying after
        /// the position before before it, with a case-insensitive match. With names [A,B,C,D,E],
        /// position 2 and "B", distance 1 checks D, then B, and returns B. When nothing matches,
        /// the link at position is returned.
        /// </summary>
        public FieldLink GetFieldLinkByPositionOrName(int position, FieldLink otherFieldLink)
        {
            FieldLink fieldReferenceOfPosition = GetFieldLinkByPosition(position);
            if (fieldReferenceOfPosition != null && otherFieldLink != null 
                && fieldReferenceOfPosition.Name != otherFieldLink.Name && FieldReferences != null && FieldReferences.Count > 0)
            {
                // The bound lets i reach both ends of the list: with 5 links and position 2, i
                // takes 1 and 2, which covers indexes 0 and 4.
                for (int i = 1; i < position || i < FieldReferences.Count - position; i++)
                {
                    if (FieldReferences.Count > position + i && FieldReferences[position + i].Name.ToLower() == otherFieldLink.Name.ToLower())
                    {
                        // Look after the position
                        return FieldReferences[position + i];
                    }
                    else if (position - i >= 0 && FieldReferences[position - i].Name.ToLower() == otherFieldLink.Name.ToLower())
                    {
                        // Look before the position
                        return FieldReferences[position - i];
                    }
                }
            }

            return fieldReferenceOfPosition;
        }

        /// <summary>
        /// Replaces the link at a 0-based position. A position at or beyond the count appends
        /// instead, so position 10 on a three-link list puts the link at index 3. A null link or a
        /// negative position is ignored.
        /// </summary>
        public void SwitchField(FieldLink fieldReference, int position)
        {
            if (fieldReference != null && position >= 0)
            {
                if (FieldReferences == null)
                {
                    FieldReferences = new List<FieldLink>();
                }

                if (FieldReferences.Count > position)
                {
                    FieldReferences[position] = fieldReference;
                }
                else
                {
                    FieldReferences.Add(fieldReference);
                }
            }
        }

        public void RemoveField(FieldLink fieldReference)
        {
            if (FieldReferences != null)
            {
                for (int index = 0; index < FieldReferences.Count; index++)
                {
                    // The loop only checks whether an equal link exists; List.Remove then removes
                    // only the first equal occurrence.
                    if (FieldReferences[index].Equals(fieldReference))
                    {
                        FieldReferences.Remove(fieldReference);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Matches on both DataType and Name, case-sensitively, and returns the 0-based index of
        /// the first match, or -1.
        /// </summary>
        public int GetFieldPosition(FieldLink fieldLink)
        {
            if (FieldReferences != null)
            {
                var fieldReference = FieldReferences
                    .Where(f => f.DataType == fieldLink.DataType && f.Name == fieldLink.Name).FirstOrDefault();
                if (fieldReference != null)
                {
                    return FieldReferences.IndexOf(fieldReference);
                }
            }

            return -1;
        }

        /// <summary>
        /// Each link whose DataType resolves to a field definition adds that definition's leaf
        /// count, and any other link adds 1. For example, three links where one resolves to a field
        /// with 4 leaves give 4 + 1 + 1 = 6. A null specification counts each link as 1, and null
        /// FieldReferences gives 0.
        /// </summary>
        public int GetLeafNumber(SpecificationDefinition specificationDefinition)
        {
            int leafNumber = 0;
            if (FieldReferences != null)
            {
                foreach (FieldLink fieldReference in FieldReferences)
                {
                    var fieldDefinition = specificationDefinition?.GetField(fieldReference.DataType);
                    if (fieldDefinition != null)
                    {
                        leafNumber += fieldDefinition.GetLeafNumber(specificationDefinition);
                    }
                    else
                    {
                        leafNumber++;
                    }
                }

                return leafNumber;
            }

            return leafNumber;
        }

        #endregion

        #region IXmlSerializable Methods

        /// <summary>
        /// Returning null is the usual IXmlSerializable convention.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The attributes are read while the reader still sits on the start element. Field links
        /// and scripts are appended to any already present, so reading into a populated instance
        /// adds to it. Fields, Usage, Min and Max are not read.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // This must be captured before ReadStartElement moves past the element. An empty
                // element has no end tag, so ReadEndElement is only called for non-empty elements.
                bool isEmpty = reader.IsEmptyElement;
                this.Chapters = reader[XML_ATTRIBUTE_CHAPTERS].FromCSV<HashSet<string>>();
                this.Name = reader[XML_ATTRIBUTE_NAME];
                this.SegmentId = reader[XML_ATTRIBUTE_SEGMENT_ID];
                this.LongName = reader[XML_ATTRIBUTE_LONG_NAME];
                this.Description = reader[XML_ATTRIBUTE_DESCRIPTION];
                this.ReportOrder = reader[XML_ATTRIBUTE_REPORT_ORDER].TryParseInt(REPORT_ORDER_DEFAULT_VALUE);

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // MoveToContent skips whitespace and comments. The loop ends at the closing
                    // tag, and child elements it does not recognise are skipped.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_FIELD_LINK)
                        {
                            FieldLink link = new FieldLink();
                            link.ReadXml(reader);

                            if (!ContainsFieldReference)
                            {
                                this.FieldReferences = new List<FieldLink>();
                            }

                            this.FieldReferences.Add(link);
                        }
                        else if (reader.LocalName == XML_ELEMENT_JS_SCRIPT)
                        {
                            JsScripts.Add(JsScriptReaderUtil.ReadJsScript(reader));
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
        /// The enclosing start element has already been written by the caller, so only attributes
        /// and children are written here. The Chapters attribute is omitted when there are no
        /// chapters, field links are written only when at least one exists, and Min, Max, Usage and
        /// Fields are not written.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (Chapters.IsNotEmpty())
                writer.WriteAttributeString(XML_ATTRIBUTE_CHAPTERS, Chapters.ToCSV());
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, this.Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_SEGMENT_ID, this.SegmentId);
            writer.WriteAttributeString(XML_ATTRIBUTE_LONG_NAME, this.LongName);
            writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, this.Description);
            writer.WriteAttributeString(XML_ATTRIBUTE_REPORT_ORDER, this.ReportOrder.ToString());

            if (ContainsFieldReference)
            {
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_FIELD_LINK, FieldReferences);
            }
            writer.WriteXmlSerializableEnumerable(XML_ELEMENT_JS_SCRIPT, JsScripts);
        }
        #endregion
    }
}
