/*
 * Models one group node in an HL7 message-structure tree. A group holds name, description, usage,
 * cardinality and free-form custom properties, plus an ordered list of child entries, each
 * wrapping either a segment link or a nested group. Most operations walk that child list, and many
 * recurse into nested groups: flattening, searching, leaf counting, usage propagation and removal.
 * Compare and the two Change overloads let a caller diff two groups attribute by attribute and
 * copy values across. ReadXml and WriteXml map the same tree to an element whose attributes carry
 * the scalar fields and whose child elements carry the entries in order.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Comparison;
using Almevan.Shared.Util;
using Newtonsoft.Json;

namespace Almevan.Shared.HL7.Specification
{
    /// <summary>
    /// A group node whose children are kept in SegmentGroupOrSegmentReferences; a null list and an
    /// empty list are both treated as "no children" by ContainsSegmentGroupOrSegmentReferences.
    /// </summary>
    public class SegmentGroupLink : IXmlSerializable
    {
        #region Constants

        /// <summary>
        /// Attribute names for the scalar fields; WriteXml also hands all five names to
        /// XmlUtil.SetCustomProperties together with the custom values.
        /// </summary>
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        public const string XML_ATTRIBUTE_USAGE = "Usage";
        public const string XML_ATTRIBUTE_MIN = "Min";
        public const string XML_ATTRIBUTE_MAX = "Max";

        /// <summary>
        /// Child element names; ReadXml builds a segment or nested group entry for each and skips
        /// any other element.
        /// </summary>
        public const string XML_ELEMENT_SEGMENT_LINK = "SegmentLink";
        public const string XML_ELEMENT_SEGMENT_GROUP_LINK = "SegmentGroupLink";

        #endregion

        #region Private Variables

        /// <summary>
        /// Created on demand by the CustomPropertyValues getter; kept null where possible so
        /// ContainsCustomPropertyValues and GetCustomPropertyValue can answer without allocating.
        /// </summary>
        private Dictionary<string, string> _customPropertyValues;
        /// <summary>
        /// Cardinality kept as strings so Max can hold "*"; the defaults 0 and 1 satisfy the Min
        /// &lt;= Max rule the setters enforce.
        /// </summary>
        private string _min = "0";
        private string _max = "1";

        #endregion

        #region Constructors

        public SegmentGroupLink()
        {
        }

        /// <summary>
        /// Deep copy: child entries are rebuilt through the SegmentGroupOrSegmentLink copy
        /// constructor rather than shared, so edits to the copy's tree leave the source untouched.
        /// </summary>
        public SegmentGroupLink(SegmentGroupLink copy)
        {
            if (copy != null)
            {
                // Copies the fields directly, bypassing the setters, so the Min <= Max check
                // cannot fail partway through the copy.
                _max = copy._max;
                _min = copy._min;
                Name = copy.Name;
                Description = copy.Description;
                Usage = copy.Usage;
                // An empty source dictionary is not copied, so the new instance keeps its field
                // null until something asks for it.
                if (copy._customPropertyValues != null && copy._customPropertyValues.Count > 0)
                {
                    _customPropertyValues = new Dictionary<string, string>(copy._customPropertyValues);
                }

                if (copy.ContainsSegmentGroupOrSegmentReferences)
                {
                    SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                    foreach (SegmentGroupOrSegmentLink segment in copy.SegmentGroupOrSegmentReferences)
                    {
                        SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink(segment));
                    }
                }
            }
        }

        #endregion

        #region Properties

        public Dictionary<string, string> CustomPropertyValues
        {
            get
            {
                // Lazy creation means reading this property always yields a usable dictionary, but
                // it also allocates one on groups that had none.
                if (_customPropertyValues == null)
                {
                    _customPropertyValues = new Dictionary<string, string>();
                }
                return _customPropertyValues;
            }
            set => _customPropertyValues = value;
        }

        /// <summary>
        /// Checks the field first so the test itself does not trigger the lazy allocation in the
        /// getter.
        /// </summary>
        public bool ContainsCustomPropertyValues => _customPropertyValues != null && CustomPropertyValues.Count > 0;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<SegmentGroupOrSegmentLink> SegmentGroupOrSegmentReferences { get; set; }
        [JsonIgnore]
        public bool ContainsSegmentGroupOrSegmentReferences => SegmentGroupOrSegmentReferences != null && SegmentGroupOrSegmentReferences.Count > 0;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public UsageType Usage { get; set; }
        /// <summary>
        /// Derived from the children, not stored. Reading it returns true only when there is at
        /// least one child and every segment or group child reports Ignored; entries that are
        /// neither are passed over. A group with no children reads as false. Setting it pushes the
        /// value down through every direct child, and so recursively through nested groups; on a
        /// childless group the assignment has no effect.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool Ignored
        {
            get
            {
                if (this.ContainsSegmentGroupOrSegmentReferences)
                {
                    foreach (SegmentGroupOrSegmentLink segment in this.SegmentGroupOrSegmentReferences)
                    {
                        if (segment.IsSegmentReference)
                        {
                            if (!segment.SegmentReference.Ignored)
                            {
                                return false;
                            }
                            continue;
                        }
                        if (segment.IsSegmentGroupReference && !segment.SegmentGroupReference.Ignored)
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return false;
            }
            set
            {
                if (this.ContainsSegmentGroupOrSegmentReferences)
                {
                    foreach (SegmentGroupOrSegmentLink segment in this.SegmentGroupOrSegmentReferences)
                    {
                        if (segment.IsSegmentReference)
                        {
                            segment.SegmentReference.Ignored = value;
                        }
                        else if (segment.IsSegmentGroupReference)
                        {
                            segment.SegmentGroupReference.Ignored = value;
                        }
                    }
                }
            }
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Min
        {
            get => _min;
            // A null assignment is ignored and keeps the current value. Otherwise the value must
            // parse as a non-negative integer no larger than Max. When Max is "*" it does not
            // parse, so no upper bound is checked; for example, Max "*" then Min "5" is accepted.
            set
            {
                if (value != null)
                {
                    if (int.TryParse(value, out int newMinimum))
                    {
                        if (newMinimum < 0)
                        {
                            throw new ArgumentException(@"Value must be non-negative");
                        }
                        if (int.TryParse(Max, out int maximumValue))
                        {
                            if (newMinimum > maximumValue)
                            {
                                throw new ArgumentException(@"Max value must be greater than or equal to Min value");
                            }
                        }
                        _min = value;
                    }
                    else
                    {
                        throw new ArgumentException(@"Value must be numeric");
                    }
                }
            }
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Max
        {
            get => _max;
            // Accepts an integer or "*", and null leaves the value unchanged. A numeric value
            // smaller than a numeric Min throws; for example, with Min "2", setting Max "1" throws
            // while Max "2" or "*" succeeds. A negative Max is not rejected here as long as it is
            // not below Min.
            set
            {
                if (value != null)
                {
                    if (int.TryParse(value, out int newMaximum) || value.Equals("*"))
                    {
                        if (!value.Equals("*") && int.TryParse(Min, out int minimumValue) && newMaximum < minimumValue)
                        {
                            throw new ArgumentException(@"Max value must be greater than or equal to Min value");
                        }
                        _max = value;
                    }
                    else
                    {
                        throw new ArgumentException(@"Value must be numeric or '*'");
                    }
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a list of differences between this group and another for the requested attributes
        /// only. When the other group is null, every requested attribute is reported, with null as
        /// the other value. Description and custom values honour ignoreCase and useFuzzyMatch. Max
        /// is compared through the two-argument StringUtil.Compare, and Usage by enum equality.
        /// Requested attributes that are neither one of these three nor custom produce no entry
        /// here.
        /// </summary>
        public List<Difference> Compare(SegmentGroupLink otherSegmentGroup, HashSet<DifferenceAttributeType> differenceAttributeList, bool ignoreCase, bool useFuzzyMatch)
        {
            var differences = new List<Difference>();
            if (differenceAttributeList.Contains(DifferenceAttributeType.Description))
            {
                if (otherSegmentGroup == null || !StringUtil.Compare(Description, otherSegmentGroup.Description, ignoreCase, useFuzzyMatch))
                {
                    differences.Add(new Difference(DifferenceAttributeType.Description, Description, otherSegmentGroup?.Description));
                }
            }
            if (differenceAttributeList.Contains(DifferenceAttributeType.Usage))
            {
                if (otherSegmentGroup == null || !Usage.Equals(otherSegmentGroup.Usage))
                {
                    differences.Add(new Difference(DifferenceAttributeType.Usage, Usage.ToString(), otherSegmentGroup?.Usage.ToString()));
                }
            }
            if (differenceAttributeList.Contains(DifferenceAttributeType.Max))
            {
                if (otherSegmentGroup == null || !StringUtil.Compare(Max, otherSegmentGroup.Max))
                {
                    differences.Add(new Difference(DifferenceAttributeType.Max, Max, otherSegmentGroup?.Max));
                }
            }

            // Each custom attribute uses its EnumValue as the dictionary key, and a missing key on
            // either side counts as null; for example, "Color" set to "red" here but absent on the
            // other side yields a difference of "red" versus null.
            foreach (var differenceAttribute in differenceAttributeList)
            {
                if (!differenceAttribute.IsCustomValue)
                {
                    continue;
                }
                string currentValue = CustomPropertyValues.ContainsKey(differenceAttribute.EnumValue) ? CustomPropertyValues[differenceAttribute.EnumValue] : null;
                string otherSegmentGroupValue = otherSegmentGroup != null && otherSegmentGroup.CustomPropertyValues.ContainsKey(differenceAttribute.EnumValue) ? otherSegmentGroup.CustomPropertyValues[differenceAttribute.EnumValue] : null;
                if (!StringUtil.Compare(currentValue, otherSegmentGroupValue, ignoreCase, useFuzzyMatch))
                {
                    differences.Add(new Difference(differenceAttribute, currentValue, otherSegmentGroupValue));
                }
            }

            return differences;
        }

        /// <summary>
        /// Returns a fresh set on each call, so callers may add or remove entries without affecting
        /// later calls.
        /// </summary>
        public static HashSet<DifferenceAttributeType> GetDifferenceAttributeList()
        {
            return new HashSet<DifferenceAttributeType>
            {
                DifferenceAttributeType.Description,
                DifferenceAttributeType.Usage,
                DifferenceAttributeType.Max,
                DifferenceAttributeType.Position,
                DifferenceAttributeType.PresenceInReference,
                DifferenceAttributeType.PresenceInCompared
            };
        }

        /// <summary>
        /// The narrower set used for gap analysis, also freshly built on each call.
        /// </summary>
        public static HashSet<DifferenceAttributeType> GetGapAnalysisDifferenceAttributeList()
        {
            return new HashSet<DifferenceAttributeType>
            {
                DifferenceAttributeType.Position,
                DifferenceAttributeType.Usage,
                DifferenceAttributeType.Max
            };
        }

        /// <summary>
        /// Applies one attribute value given as a string. A null attribute does nothing. For Usage,
        /// an unparsable value falls back to UsageType.O, and Min is then re-derived: R or RE give
        /// "1", anything else gives "0". Max goes through its validating setter, so it can throw. A
        /// custom value is applied only when its key already exists, and a null value removes that
        /// key.
        /// </summary>
        public void Change(DifferenceAttributeType attribute, string value)
        {
            if (attribute != null)
            {
                if (attribute == DifferenceAttributeType.Description)
                {
                    Description = value;
                }
                else if (attribute == DifferenceAttributeType.Usage)
                {
                    Usage = EnumUtil.TryParse(value, UsageType.O);
                    Min = Usage == UsageType.R || Usage == UsageType.RE ? "1" : "0";
                }
                else if (attribute == DifferenceAttributeType.Max)
                {
                    Max = value;
                }
                else if (attribute.IsCustomValue && CustomPropertyValues.ContainsKey(attribute.EnumValue))
                {
                    SetCustomPropertyValue(attribute.EnumValue, value);
                }
            }
        }

        /// <summary>
        /// Copies attributes from another group; a null attribute means copy everything. In the
        /// full copy, _max is assigned directly before Min is set, so the Min check compares
        /// against the other group's Max rather than this group's old one. Max is then assigned
        /// again through its setter. Custom properties are copied only when
        /// isCustomTemplateCompared is true; a full copy clears the existing ones first, while a
        /// single custom attribute copies just its matching key.
        /// </summary>
        public void Change(DifferenceAttributeType attribute, SegmentGroupLink otherSegmentGroupLink, bool isCustomTemplateCompared)
        {
            if (otherSegmentGroupLink != null)
            {
                if (attribute == null || attribute == DifferenceAttributeType.Description)
                {
                    Description = otherSegmentGroupLink.Description;
                }
                if (attribute == null || attribute == DifferenceAttributeType.Usage)
                {
                    Usage = otherSegmentGroupLink.Usage;
                    if (attribute == null)
                    {
                        _max = otherSegmentGroupLink._max;
                    }
                    Min = otherSegmentGroupLink.Min;
                }
                if (attribute == null || attribute == DifferenceAttributeType.Max)
                {
                    Max = otherSegmentGroupLink.Max;
                }
                if (isCustomTemplateCompared)
                {
                    if (attribute == null || attribute.IsCustomValue)
                    {
                        if (attribute == null)
                        {
                            CustomPropertyValues.Clear();
                        }
                        // Iterates a snapshot of the other dictionary, so the loop still works
                        // when both groups share the same dictionary instance.
                        foreach (var customPropertyValue in new Dictionary<string, string>(otherSegmentGroupLink.CustomPropertyValues))
                        {
                            if (attribute == null || attribute.EnumValue == customPropertyValue.Key)
                            {
                                SetCustomPropertyValue(customPropertyValue.Key, customPropertyValue.Value);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty string rather than null for a missing key, and checks the field first
        /// so that a lookup never allocates the dictionary.
        /// </summary>
        public string GetCustomPropertyValue(string key)
        {
            return _customPropertyValues == null || !CustomPropertyValues.ContainsKey(key) ? string.Empty : CustomPropertyValues[key];
        }

        /// <summary>
        /// Null acts as a delete, so a key never maps to a null value; any other value adds the key
        /// or overwrites it.
        /// </summary>
        public void SetCustomPropertyValue(string key, string value)
        {
            if (value == null)
            {
                CustomPropertyValues.Remove(key);
            }
            else
            {
                CustomPropertyValues[key] = value;
            }
        }

        /// <summary>
        /// Use this variant when the caller intends to add children, because the list it returns is
        /// the one stored on the group.
        /// </summary>
        public List<SegmentGroupOrSegmentLink> GetOrCreateSegmentGroupOrSegmentReferences()
        {
            if (SegmentGroupOrSegmentReferences == null)
            {
                SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
            }
            return SegmentGroupOrSegmentReferences;
        }

        /// <summary>
        /// When the group has no list, this returns a new, unattached empty list, so adding to it
        /// does not change the group.
        /// </summary>
        public List<SegmentGroupOrSegmentLink> GetChildrenList()
        {
            return SegmentGroupOrSegmentReferences ?? new List<SegmentGroupOrSegmentLink>();
        }

        /// <summary>
        /// Replaces the child list with new wrapper entries that point at the same segment and
        /// group objects as the input, so the tree below is shared, not copied. Input entries that
        /// are neither a segment nor a group are dropped, and a null input leaves an empty list.
        /// </summary>
        public void UpdateChildrenList(List<SegmentGroupOrSegmentLink> childrenList)
        {
            SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
            if (childrenList != null)
            {
                for (int index = 0; index < childrenList.Count; index++)
                {
                    var pathSegment = childrenList[index];
                    if (pathSegment.IsSegmentReference)
                    {
                        SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink
                        {
                            SegmentReference = pathSegment.SegmentReference
                        });
                    }
                    else if (pathSegment.IsSegmentGroupReference)
                    {
                        SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink
                        {
                            SegmentGroupReference = pathSegment.SegmentGroupReference
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Flattens the tree into segment links in document order by asking each child entry for
        /// its own segment links.
        /// </summary>
        public List<SegmentLink> GetAllSegmentLink()
        {
            var segmentLinkList = new List<SegmentLink>();
            if (ContainsSegmentGroupOrSegmentReferences)
            {
                foreach (var segmentGroupOrSegmentReference in SegmentGroupOrSegmentReferences)
                {
                    segmentLinkList.AddRange(segmentGroupOrSegmentReference.GetAllSegmentLink());
                }
            }
            return segmentLinkList;
        }

        public bool IsUsageROrRE()
        {
            return (Usage == UsageType.R || Usage == UsageType.RE);
        }

        /// <summary>
        /// Depth-first search of the whole subtree using SegmentLink.Equals; it stops at the first
        /// match.
        /// </summary>
        public bool ContainsSegmentLink(SegmentLink segmentLink)
        {
            if (ContainsSegmentGroupOrSegmentReferences)
            {
                foreach (var segmentGroupOrSegmentReference in SegmentGroupOrSegmentReferences)
                {
                    if (segmentGroupOrSegmentReference.IsSegmentReference)
                    {
                        if (!segmentGroupOrSegmentReference.SegmentReference.Equals(segmentLink))
                        {
                            continue;
                        }
                        return true;
                    }
                    if (segmentGroupOrSegmentReference.IsSegmentGroupReference && segmentGroupOrSegmentReference.SegmentGroupReference.ContainsSegmentLink(segmentLink))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Searches only direct children at index startIndex or later, skipping segment names
        /// listed in segmentToAvoid. It returns the first segment entry whose Name matches exactly,
        /// with position set to its index, or null with position -1.
        /// </summary>
        public SegmentLink GetSegmentLink(string segmentName, int startIndex, List<string> segmentToAvoid, out int position)
        {
            position = -1;
            if (ContainsSegmentGroupOrSegmentReferences)
            {
                for (int i = 0; i < SegmentGroupOrSegmentReferences.Count; i++)
                {
                    var segmentGroupOrSegment = SegmentGroupOrSegmentReferences[i];
                    if (startIndex <= i && segmentGroupOrSegment.IsSegmentReference)
                    {
                        if (segmentToAvoid != null && !segmentToAvoid.Contains(segmentGroupOrSegment.SegmentReference.Name) && segmentGroupOrSegment.SegmentReference.Name.Equals(segmentName))
                        {
                            position = i;
                            return segmentGroupOrSegment.SegmentReference;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Lists the names of direct segment children from startIndex onward, in order and with
        /// repeats kept.
        /// </summary>
        public List<string> GetSegmentLinkName(int startIndex)
        {
            var segmentLinkName = new List<string>();
            if (this.ContainsSegmentGroupOrSegmentReferences)
            {
                for (int i = 0; i < this.SegmentGroupOrSegmentReferences.Count; i++)
                {
                    if (startIndex <= i && this.SegmentGroupOrSegmentReferences[i].IsSegmentReference)
                    {
                        segmentLinkName.Add(this.SegmentGroupOrSegmentReferences[i].SegmentReference.Name);
                    }
                }
            }
            return segmentLinkName;
        }

        /// <summary>
        /// Mirrors GetSegmentLink for nested groups: only direct children from startIndex are
        /// searched, avoided group names are skipped, and position is the list index or -1.
        /// </summary>
        public SegmentGroupLink GetSegmentGroupLink(string segmentGroupName, int startIndex, List<string> segmentGroupToAvoid, out int position)
        {
            position = -1;
            if (this.ContainsSegmentGroupOrSegmentReferences)
            {
                for (int i = 0; i < this.SegmentGroupOrSegmentReferences.Count; i++)
                {
                    var segmentGroupOrSegment = this.SegmentGroupOrSegmentReferences[i];
                    if (startIndex <= i && segmentGroupOrSegment.IsSegmentGroupReference)
                    {
                        if (segmentGroupToAvoid != null && !segmentGroupToAvoid.Contains(segmentGroupOrSegment.SegmentGroupReference.Name) && segmentGroupOrSegment.SegmentGroupReference.Name.Equals(segmentGroupName))
                        {
                            position = i;
                            return segmentGroupOrSegment.SegmentGroupReference;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Lists the names of direct nested-group children from startIndex onward, in order and
        /// with repeats kept.
        /// </summary>
        public List<string> GetSegmentGroupLinkName(int startIndex)
        {
            var segmentGroupLinkName = new List<string>();
            if (this.ContainsSegmentGroupOrSegmentReferences)
            {
                for (int i = 0; i < this.SegmentGroupOrSegmentReferences.Count; i++)
                {
                    if (startIndex <= i && this.SegmentGroupOrSegmentReferences[i].IsSegmentGroupReference)
                    {
                        segmentGroupLinkName.Add(this.SegmentGroupOrSegmentReferences[i].SegmentGroupReference.Name);
                    }
                }
            }
            return segmentGroupLinkName;
        }

        /// <summary>
        /// Skips by position instead of by name, which lets a caller reach a later repeat of the
        /// same segment. For example, with children MSH, NTE, NTE and indexToAvoid [1], a search
        /// for NTE returns the entry at index 2.
        /// </summary>
        public SegmentLink GetSegmentLinkByName(string segmentName, List<int> indexToAvoid, out int position)
        {
            position = -1;
            if (ContainsSegmentGroupOrSegmentReferences)
            {
                for (int i = 0; i < SegmentGroupOrSegmentReferences.Count; i++)
                {
                    var segmentReference = SegmentGroupOrSegmentReferences[i].SegmentReference;
                    if (segmentReference != null)
                    {
                        if (indexToAvoid != null && !indexToAvoid.Contains(i) && segmentReference.Name.Equals(segmentName))
                        {
                            position = i;
                            return segmentReference;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same index-based skipping as GetSegmentLinkByName, applied to direct nested-group
        /// children.
        /// </summary>
        public SegmentGroupLink GetSegmentGroupLinkByName(string segmentGroupName, List<int> indexToAvoid, out int position)
        {
            position = -1;
            if (ContainsSegmentGroupOrSegmentReferences)
            {
                for (int i = 0; i < SegmentGroupOrSegmentReferences.Count; i++)
                {
                    var segmentGroupReference = SegmentGroupOrSegmentReferences[i].SegmentGroupReference;
                    if (segmentGroupReference != null)
                    {
                        if (indexToAvoid != null && !indexToAvoid.Contains(i) && segmentGroupReference.Name.Equals(segmentGroupName))
                        {
                            position = i;
                            return segmentGroupReference;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Removes only the first direct child whose segment equals the argument; nested groups are
        /// not searched. The break ends the loop right after the list changes, so indices are not
        /// reused after the shift.
        /// </summary>
        public void RemoveSegment(SegmentLink segmentReference)
        {
            if (ContainsSegmentGroupOrSegmentReferences)
            {
                for (int i = 0; i < SegmentGroupOrSegmentReferences.Count; i++)
                {
                    var segment = SegmentGroupOrSegmentReferences[i];
                    if (segment.IsSegmentReference && segment.SegmentReference.Equals(segmentReference))
                    {
                        SegmentGroupOrSegmentReferences.Remove(segment);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same as RemoveSegment for nested groups; the match uses Equals, not reference identity.
        /// </summary>
        public void RemoveSegmentGroup(SegmentGroupLink segmentGroupReference)
        {
            if (ContainsSegmentGroupOrSegmentReferences)
            {
                for (int i = 0; i < SegmentGroupOrSegmentReferences.Count; i++)
                {
                    var segment = SegmentGroupOrSegmentReferences[i];
                    if (segment.IsSegmentGroupReference && segment.SegmentGroupReference.Equals(segmentGroupReference))
                    {
                        SegmentGroupOrSegmentReferences.Remove(segment);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Collects direct segment entries and, when alsoGetChildren is true, also the segments of
        /// nested groups, recursively. Otherwise the nested group entries themselves are returned.
        /// This call modifies the segments it returns, in place.
        /// </summary>
        public List<SegmentGroupOrSegmentLink> GetAllSegmentLink(bool parentRequired, bool alsoGetChildren)
        {
            var list = new List<SegmentGroupOrSegmentLink>();
            if (ContainsSegmentGroupOrSegmentReferences)
            {
                foreach (var segmentGroupOrSegment in SegmentGroupOrSegmentReferences)
                {
                    if (segmentGroupOrSegment.IsSegmentReference)
                    {
                        // A segment keeps R or RE only when parentRequired is true, this group is
                        // R or RE, and the segment itself is R or RE; otherwise it becomes O. For
                        // example, in a group with usage O, a segment with usage R becomes O.
                        segmentGroupOrSegment.SegmentReference.Usage = parentRequired && (Usage == UsageType.R || Usage == UsageType.RE) && (segmentGroupOrSegment.SegmentReference.Usage == UsageType.R || segmentGroupOrSegment.SegmentReference.Usage == UsageType.RE) ? segmentGroupOrSegment.SegmentReference.Usage : UsageType.O;
                        // Min follows the adjusted usage: "1" for R or RE, otherwise "0".
                        segmentGroupOrSegment.SegmentReference.Min = segmentGroupOrSegment.SegmentReference.Usage == UsageType.R || segmentGroupOrSegment.SegmentReference.Usage == UsageType.RE ? "1" : "0";
                        list.Add(segmentGroupOrSegment);
                    }
                    else if (segmentGroupOrSegment.IsSegmentGroupReference)
                    {
                        if (alsoGetChildren)
                        {
                            // The required flag passed down is already combined with this group's
                            // usage, so a single optional group anywhere above a segment makes
                            // that segment optional.
                            list.AddRange(segmentGroupOrSegment.SegmentGroupReference.GetAllSegmentLink(parentRequired && (Usage == UsageType.R || Usage == UsageType.RE), alsoGetChildren));
                        }
                        else
                        {
                            list.Add(segmentGroupOrSegment);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Dissolves one directly nested group, identified by reference, into this group's list at
        /// the same position. Its direct children take its place in order; groups nested inside it
        /// stay as group entries. Through GetAllSegmentLink(true, false), the hoisted segments have
        /// their usage and Min rewritten from the removed group's usage.
        /// </summary>
        public void RemoveSegmentGrouping(SegmentGroupLink segmentGroupToRemove)
        {
            if (ContainsSegmentGroupOrSegmentReferences)
            {
                var newSegmentLinkGroupReferences = new List<SegmentGroupOrSegmentLink>();
                foreach (var segmentGroupOrSegment in SegmentGroupOrSegmentReferences)
                {
                    if (segmentGroupOrSegment.IsSegmentReference)
                    {
                        newSegmentLinkGroupReferences.Add(segmentGroupOrSegment);
                    }
                    else if (segmentGroupOrSegment.IsSegmentGroupReference)
                    {
                        if (ReferenceEquals(segmentGroupOrSegment.SegmentGroupReference, segmentGroupToRemove))
                        {
                            newSegmentLinkGroupReferences.AddRange(segmentGroupOrSegment.SegmentGroupReference.GetAllSegmentLink(true, false));
                        }
                        else
                        {
                            newSegmentLinkGroupReferences.Add(segmentGroupOrSegment);
                        }
                    }
                }
                SegmentGroupOrSegmentReferences = newSegmentLinkGroupReferences;
            }
        }

        /// <summary>
        /// Counts leaves below this group. Each segment that the specification defines adds that
        /// segment's own leaf count, and each segment it cannot resolve, or any segment when the
        /// specification is null, adds 1. For example, a defined segment with 3 leaves, an unknown
        /// segment and a subgroup with 2 leaves give 3 + 1 + 2 = 6.
        /// </summary>
        public int GetLeafNumber(SpecificationDefinition specificationDefinition)
        {
            int leafNumber = 0;
            if (this.ContainsSegmentGroupOrSegmentReferences)
            {
                foreach (var segmentGroupOrSegment in this.SegmentGroupOrSegmentReferences)
                {
                    if (segmentGroupOrSegment.IsSegmentReference)
                    {
                        var segment = specificationDefinition != null ? specificationDefinition.GetSegment(segmentGroupOrSegment.SegmentReference.Name) : null;
                        if (segment != null)
                        {
                            leafNumber += segment.GetLeafNumber(specificationDefinition);
                        }
                        else
                        {
                            leafNumber += 1;
                        }
                    }
                    else if (segmentGroupOrSegment.IsSegmentGroupReference)
                    {
                        leafNumber += segmentGroupOrSegment.SegmentGroupReference.GetLeafNumber(specificationDefinition);
                    }
                }
                return leafNumber;
            }
            return leafNumber;
        }

        /// <summary>
        /// Delegates to the first child entry, which may itself be a group and resolve further
        /// down; the result is null when there are no children.
        /// </summary>
        public SegmentLink GetFirstSegmentReference()
        {
            if (ContainsSegmentGroupOrSegmentReferences)
            {
                return SegmentGroupOrSegmentReferences[0].GetFirstSegmentReference();
            }
            return null;
        }

        /// <summary>
        /// Delegates to the last child entry, in the same way as GetFirstSegmentReference.
        /// </summary>
        public SegmentLink GetLastSegmentReference()
        {
            if (ContainsSegmentGroupOrSegmentReferences)
            {
                return SegmentGroupOrSegmentReferences[SegmentGroupOrSegmentReferences.Count - 1].GetLastSegmentReference();
            }
            return null;
        }

        #endregion

        #region IXmlSerializable Interface Implementation
        /// <summary>
        /// No schema is provided.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Fills this instance from the current element. The flag for an empty element must be read
        /// before ReadStartElement, because an empty element is fully consumed by that call and
        /// then needs no ReadEndElement.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                XmlAttributeValues attributeValues = XmlUtil.GetAttributeValues(reader);
                Name = attributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_NAME);
                Description = attributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_DESCRIPTION);
                Usage = EnumUtil.TryParse(attributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_USAGE), UsageType.O);
                // Max is assigned before Min so that a Min above the default Max of 1 is not
                // rejected. For example, Min "2" with Max "5" would throw if Min were set first,
                // but succeeds in this order. A missing attribute gives null, which the setters
                // ignore, so the defaults remain.
                Max = attributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_MAX);
                Min = attributeValues.GetAndRemoveAttributeValue(XML_ATTRIBUTE_MIN);

                // The five known attributes have already been removed above, so only the remaining
                // attributes become custom properties.
                CustomPropertyValues = attributeValues.GetExtraAttributeValues();
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // Children are read in document order, and nested groups recurse through this
                    // same method.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SEGMENT_LINK)
                        {
                            var segmentLink = new SegmentLink();
                            segmentLink.ReadXml(reader);
                            // The child list is created on the first child actually read, so an
                            // element with no recognised children leaves the list null.
                            if (!ContainsSegmentGroupOrSegmentReferences)
                            {
                                SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                            }
                            SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink(segmentLink));
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEGMENT_GROUP_LINK)
                        {
                            var segmentLink = new SegmentGroupLink();
                            segmentLink.ReadXml(reader);
                            if (!ContainsSegmentGroupOrSegmentReferences)
                            {
                                SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                            }
                            SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink(segmentLink));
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
        /// Writes only the attributes and child elements of this group; the caller writes this
        /// group's own start and end tags. A group without children writes nothing at all, not even
        /// its attributes.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (ContainsSegmentGroupOrSegmentReferences)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
                if (!string.IsNullOrEmpty(Description))
                {
                    writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description);
                }
                writer.WriteAttributeString(XML_ATTRIBUTE_USAGE, Usage.ToString());
                writer.WriteAttributeString(XML_ATTRIBUTE_MIN, Min);
                writer.WriteAttributeString(XML_ATTRIBUTE_MAX, Max);
                if (ContainsCustomPropertyValues)
                {
                    XmlUtil.SetCustomProperties(writer, CustomPropertyValues, new HashSet<string> { XML_ATTRIBUTE_NAME, XML_ATTRIBUTE_DESCRIPTION, XML_ATTRIBUTE_USAGE, XML_ATTRIBUTE_MIN, XML_ATTRIBUTE_MAX });
                }
                else
                {
                    // Writing drops an empty custom dictionary back to null as a side effect.
                    _customPropertyValues = null;
                }

                foreach (var segmentGroupOrSegment in SegmentGroupOrSegmentReferences)
                {
                    // Child entries that wrap neither a segment nor a group are left out of the
                    // output.
                    if (segmentGroupOrSegment.ContainsSegmentOrSegmentGroup)
                    {
                        if (segmentGroupOrSegment.IsSegmentReference)
                        {
                            writer.WriteStartElement(XML_ELEMENT_SEGMENT_LINK);
                            segmentGroupOrSegment.SegmentReference.WriteXml(writer);
                        }
                        else if (segmentGroupOrSegment.IsSegmentGroupReference)
                        {
                            writer.WriteStartElement(XML_ELEMENT_SEGMENT_GROUP_LINK);
                            segmentGroupOrSegment.SegmentGroupReference.WriteXml(writer);
                        }
                        writer.WriteEndElement();
                    }
                }
            }
        }
        #endregion
    }
}
