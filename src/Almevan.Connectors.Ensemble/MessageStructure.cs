/*
 * Converts message structures between a compact text form and the nested segment and group links
 * of a message definition. GetFromSpecification walks a specification's messages, optionally
 * filtered, and renders each into Definition through WriteDefinition and the two helpers below it.
 * GetMessageDefinition goes the other way: GetElements tokenizes Definition into a tree with
 * regular expressions, and GetPairs turns that tree into links. Tokens are joined by '~', "[~ …
 * ~]" marks optional content and "{~ … ~}" repeatable content, so an optional repeatable NTE reads
 * "[~{~NTE~}~]". After a round trip every group is named "Group", Min comes back only as "0" or
 * "1", and Max only as "1" or "*".
 */
namespace Almevan.Connectors.Ensemble
{
    using Almevan.Connectors.HL7;
    using System.Collections.Generic;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml.Serialization;

    public class MessageStructure
    {
        #region Constants

        private const char CHARACTER_SEPARATOR = '~';
        /// <summary>
        /// Each pattern is anchored with ^ and is tried only against the start of the remaining
        /// text. Segment names are three characters: an uppercase letter followed by two uppercase
        /// letters or digits. GetElements tries the whole-segment patterns first, so "[~PID~]" is
        /// read as an optional segment rather than as an optional group holding PID.
        /// </summary>
        private const string PATTERN_OPTIONAL_REPEATABLE_SEGMENT = @"^\[\~\{\~([A-Z][A-Z0-9]{2})\~\}\~\]";
        private const string PATTERN_OPTIONAL_SEGMENT = @"^\[\~([A-Z][A-Z0-9]{2})\~\]";
        private const string PATTERN_REPEATABLE_SEGMENT = @"^\{\~([A-Z][A-Z0-9]{2})\~\}";
        private const string PATTERN_SEGMENT = @"^([A-Z][A-Z0-9]{2})";
        /// <summary>
        /// Group patterns match only the opening or closing brackets; later passes of GetElements
        /// read the content between them.
        /// </summary>
        private const string PATTERN_OPTIONAL_REPEATABLE_OPENING_GROUP = @"^\[\~\{\~";
        private const string PATTERN_OPTIONAL_OPENING_GROUP = @"^\[\~";
        private const string PATTERN_REPEATABLE_OPENING_GROUP = @"^\{\~";
        private const string PATTERN_OPTIONAL_REPEATABLE_CLOSING_GROUP = @"^\}\~\]";
        private const string PATTERN_OPTIONAL_CLOSING_GROUP = @"^\]";
        private const string PATTERN_REPEATABLE_CLOSING_GROUP = @"^\}";

        #endregion

        #region Constructors

        #region MessageStructure

        public MessageStructure()
        {
        }

        #endregion

        #region MessageStructure

        public MessageStructure(string name)
        {
            Name = name;
        }

        #endregion

        #endregion

        #region Properties

        #region Name

        /// <summary>
        /// XmlSerializer writes this as the name attribute.
        /// </summary>
        [XmlAttribute("name")]
        public string Name
        {
            get;
            set;
        }

        #endregion

        #region Definition

        /// <summary>
        /// The '~'-joined text form. A null or empty value yields a definition with no segments.
        /// </summary>
        [XmlAttribute("definition")]
        public string Definition
        {
            get;
            set;
        }

        #endregion

        #endregion		

        #region Methods

        #region GetMessageDefinition

        /// <summary>
        /// Only MsgStructID is set when Definition is empty. The first top-level link supplies
        /// SegmentReference, which stays null when the definition begins with a group. The
        /// remaining links become SegmentGroupOrSegmentReferences, which is set only when there are
        /// at least two top-level links. Example: "MSH~{~PID~}" gives SegmentReference MSH and a
        /// one-entry list holding PID with Max "*".
        /// </summary>
        public BaseMessageDefinition GetMessageDefinition()
        {
            BaseMessageDefinition messageDefinition = new BaseMessageDefinition();
            messageDefinition.MsgStructID = Name;
            if (!string.IsNullOrEmpty(Definition))
            {
                List<ImportMessageDefinitionElement> elements = GetElements();
                List<BaseSegmentGroupOrSegmentLink> pairs = GetPairs(elements);
                if (pairs.Count > 0)
                {
                    messageDefinition.SegmentReference = pairs[0].SegmentReference;
                    if (pairs.Count > 1)
                    {
                        messageDefinition.SegmentGroupOrSegmentReferences = pairs.GetRange(1, pairs.Count - 1);
                    }
                }
            }

            return messageDefinition;
        }

        #endregion

        #region GetFromSpecification

        /// <summary>
        /// A null filter selects every message; otherwise only keys the filter accepts are used.
        /// Each structure takes its name from the message's MsgStructID, not from the dictionary
        /// key. The list is empty when the specification or its messages are null.
        /// </summary>
        public static List<MessageStructure> GetFromSpecification(BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            List<MessageStructure> messageStructures = new List<MessageStructure>();
            if (specificationDefinition != null && specificationDefinition.Messages != null)
            {
                foreach (KeyValuePair<string, BaseMessageDefinition> kvpMessage in specificationDefinition.Messages)
                {
                    if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedMessageFilter(kvpMessage.Key))
                    {
                        MessageStructure messageStructure = new MessageStructure(kvpMessage.Value.MsgStructID);
                        messageStructure.Definition = WriteDefinition(kvpMessage.Value);
                        messageStructures.Add(messageStructure);
                    }
                }
            }

            return messageStructures;
        }

        #endregion

        #region WriteDefinition

        private static string WriteDefinition(BaseMessageDefinition messageDefinition)
        {
            StringBuilder sbDefinition = new StringBuilder();
            if (messageDefinition != null)
            {
                if (messageDefinition.SegmentReference != null)
                {
                    sbDefinition.Append(GetSegmentDefinition(messageDefinition.SegmentReference));
                }
                if (messageDefinition.SegmentGroupOrSegmentReferences != null)
                {
                    // The separator goes between the leading segment and the list only when both
                    // contribute.
                    if (messageDefinition.SegmentGroupOrSegmentReferences.Count > 0 && messageDefinition.SegmentReference != null)
                    {
                        sbDefinition.Append(CHARACTER_SEPARATOR);
                    }
                    sbDefinition.Append(GetSegmentGroupOrSegmentListDefinition(messageDefinition.SegmentGroupOrSegmentReferences));
                }
            }

            return sbDefinition.ToString();
        }

        #endregion

        #region GetSegmentDefinition

        private static string GetSegmentDefinition(BaseSegmentLink segmentLink)
        {
            if (segmentLink != null)
            {
                // Min "0" wraps the name in "[~ ~]", and any Max other than "1" wraps it in "{~
                // ~}", with the repeat brackets inside the optional ones. Example: Min "0", Max
                // "*", Name "NTE" gives "[~{~NTE~}~]", while Min "1", Max "1" gives just "NTE".
                string optionalOpen = segmentLink.Min == "0" ? "[" + CHARACTER_SEPARATOR : string.Empty;
                string repeatableOpen = segmentLink.Max != "1" ? "{" + CHARACTER_SEPARATOR : string.Empty;
                string repeatableClose = segmentLink.Max != "1" ? CHARACTER_SEPARATOR + "}" : string.Empty;
                string optionalClose = segmentLink.Min == "0" ? CHARACTER_SEPARATOR + "]" : string.Empty;

                return optionalOpen + repeatableOpen + segmentLink.Name + repeatableClose + optionalClose;
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion

        #region GetSegmentGroupOrSegmentListDefinition

        private static string GetSegmentGroupOrSegmentListDefinition(List<BaseSegmentGroupOrSegmentLink> segmentGroupOrSegmentList)
        {
            StringBuilder sbDefinition = new StringBuilder();
            for (int i = 0; i < segmentGroupOrSegmentList.Count; i++)
            {
                BaseSegmentGroupOrSegmentLink segmentGroupOrSegment = segmentGroupOrSegmentList[i];
                // Separators go between entries only, never before the first.
                if (i > 0)
                {
                    sbDefinition.Append(CHARACTER_SEPARATOR);
                }

                if (segmentGroupOrSegment.SegmentReference != null)
                {
                    sbDefinition.Append(GetSegmentDefinition(segmentGroupOrSegment.SegmentReference));
                }
                else if (segmentGroupOrSegment.SegmentGroupReference != null)
                {
                    // A group gets the same brackets as a segment and recurses into its children;
                    // its own name is not written.
                    string optionalOpen = segmentGroupOrSegment.SegmentGroupReference.Min == "0" ? "[" + CHARACTER_SEPARATOR : string.Empty;
                    string repeatableOpen = segmentGroupOrSegment.SegmentGroupReference.Max != "1" ? "{" + CHARACTER_SEPARATOR : string.Empty;
                    string repeatableClose = segmentGroupOrSegment.SegmentGroupReference.Max != "1" ? CHARACTER_SEPARATOR + "}" : string.Empty;
                    string optionalClose = segmentGroupOrSegment.SegmentGroupReference.Min == "0" ? CHARACTER_SEPARATOR + "]" : string.Empty;

                    sbDefinition.Append(optionalOpen).Append(repeatableOpen);
                    sbDefinition.Append(GetSegmentGroupOrSegmentListDefinition(segmentGroupOrSegment.SegmentGroupReference.SegmentGroupOrSegmentReferences));
                    sbDefinition.Append(repeatableClose).Append(optionalClose);
                }
            }

            return sbDefinition.ToString();
        }

        #endregion

        #region GetElements

        private List<ImportMessageDefinitionElement> GetElements()
        {
            List<ImportMessageDefinitionElement> elements = new List<ImportMessageDefinitionElement>();
            if (!string.IsNullOrEmpty(Definition))
            {
                // match starts null so the first pass enters the loop. After that, a pass that
                // matches nothing ends parsing and any unparsed remainder is dropped. currentGroup
                // is the group receiving new elements, with null meaning the top level.
                Match match = null;
                ImportMessageDefinitionElement currentGroup = null;
                string nextText = Definition;

                while (nextText.Length > 0 && (match == null || match.Success))
                {
                    if ((match = Regex.Match(nextText, PATTERN_OPTIONAL_REPEATABLE_SEGMENT)).Success)
                    {
                        AddElement(false, true, true, match.Groups[1].Value, elements, currentGroup);
                    }
                    else if ((match = Regex.Match(nextText, PATTERN_OPTIONAL_SEGMENT)).Success)
                    {
                        AddElement(false, true, false, match.Groups[1].Value, elements, currentGroup);
                    }
                    else if ((match = Regex.Match(nextText, PATTERN_REPEATABLE_SEGMENT)).Success)
                    {
                        AddElement(false, false, true, match.Groups[1].Value, elements, currentGroup);
                    }
                    else if ((match = Regex.Match(nextText, PATTERN_SEGMENT)).Success)
                    {
                        AddElement(false, false, false, match.Groups[1].Value, elements, currentGroup);
                    }
                    else if ((match = Regex.Match(nextText, PATTERN_OPTIONAL_REPEATABLE_OPENING_GROUP)).Success && ClosesAsOptionalRepeatableGroup(nextText))
                    {
                        currentGroup = AddElement(true, true, true, null, elements, currentGroup);
                    }
                    else if ((match = Regex.Match(nextText, PATTERN_OPTIONAL_OPENING_GROUP)).Success)
                    {
                        currentGroup = AddElement(true, true, false, null, elements, currentGroup);
                    }
                    else if ((match = Regex.Match(nextText, PATTERN_REPEATABLE_OPENING_GROUP)).Success)
                    {
                        currentGroup = AddElement(true, false, true, null, elements, currentGroup);
                    }
                    else if ((match = Regex.Match(nextText, PATTERN_OPTIONAL_REPEATABLE_CLOSING_GROUP)).Success && currentGroup != null && currentGroup.IsOptional && currentGroup.IsRepeatable)
                    {
                        currentGroup = currentGroup != null ? currentGroup.Parent : null;
                    }
                    else if ((match = Regex.Match(nextText, PATTERN_OPTIONAL_CLOSING_GROUP)).Success)
                    {
                        currentGroup = currentGroup != null ? currentGroup.Parent : null;
                    }
                    else if ((match = Regex.Match(nextText, PATTERN_REPEATABLE_CLOSING_GROUP)).Success)
                    {
                        currentGroup = currentGroup != null ? currentGroup.Parent : null;
                    }

                    if (match.Success)
                    {
                        // Leading '~' separators are trimmed after each token, so the next token
                        // starts at the beginning of the remaining text.
                        nextText = nextText.Length > (match.Index + match.Length) ? nextText.Substring(match.Index + match.Length).TrimStart(CHARACTER_SEPARATOR) : string.Empty;
                    }
                }
            }

            return elements;
        }

        #endregion

        #region ClosesAsOptionalRepeatableGroup

        /// <summary>
        /// Scans from index 2, past "[~", counting braces. At the brace that brings the depth back
        /// to zero, it answers whether "~]" follows immediately. Example: in "[~{~A~}~B~]" the
        /// brace closes at index 6 followed by "~B", so the result is false, while "[~{~A~B~}~]"
        /// gives true. Text with no balancing brace gives true.
        /// </summary>
        private static bool ClosesAsOptionalRepeatableGroup(string text)
        {
            int depth = 0;
            for (int i = 2; i < text.Length; i++)
            {
                if (text[i] == '{')
                {
                    depth++;
                }
                else if (text[i] == '}' && --depth == 0)
                {
                    return i + 2 < text.Length && text[i + 1] == CHARACTER_SEPARATOR && text[i + 2] == ']';
                }
            }

            return true;
        }

        #endregion

        #region AddElement

        /// <summary>
        /// Sets currentGroup as the new element's Parent and appends the element to that group's
        /// SubElements, or to the top-level list when currentGroup is null. GetElements keeps the
        /// returned element as currentGroup only for opening groups.
        /// </summary>
        private ImportMessageDefinitionElement AddElement(bool isGroup, bool isOptional, bool isRepeatable, string name, List<ImportMessageDefinitionElement> rootElements, ImportMessageDefinitionElement currentGroup)
        {
            ImportMessageDefinitionElement element = new ImportMessageDefinitionElement
            {
                IsGroup = isGroup,
                IsOptional = isOptional,
                IsRepeatable = isRepeatable,
                Name = name,
                Parent = currentGroup
            };

            if (currentGroup != null)
            {
                currentGroup.SubElements.Add(element);
            }
            else
            {
                rootElements.Add(element);
            }

            return element;
        }

        #endregion

        #region GetPairs

        private List<BaseSegmentGroupOrSegmentLink> GetPairs(List<ImportMessageDefinitionElement> elements)
        {
            List<BaseSegmentGroupOrSegmentLink> segmentGroupOrSegments = new List<BaseSegmentGroupOrSegmentLink>();
            foreach (ImportMessageDefinitionElement element in elements)
            {
                // A segment becomes a BaseSegmentLink with Min "0" or "1", Max "*" or "1", and
                // Usage Optional or Required following IsOptional.
                if (!element.IsGroup)
                {
                    BaseSegmentLink segmentReference = new BaseSegmentLink();
                    segmentReference.Name = element.Name;
                    segmentReference.Min = element.IsOptional ? "0" : "1";
                    segmentReference.Max = element.IsRepeatable ? "*" : "1";
                    segmentReference.Usage = element.IsOptional ? BaseUsageType.Optional : BaseUsageType.Required;

                    segmentGroupOrSegments.Add(new BaseSegmentGroupOrSegmentLink { SegmentReference = segmentReference });
                }
                else
                {
                    BaseSegmentGroupLink segmentGroupReference = new BaseSegmentGroupLink();
                    // Every group gets the fixed name "Group". Children are converted recursively,
                    // and a group without sub-elements gets no child list assigned here.
                    segmentGroupReference.Name = "Group";
                    segmentGroupReference.Min = element.IsOptional ? "0" : "1";
                    segmentGroupReference.Max = element.IsRepeatable ? "*" : "1";
                    segmentGroupReference.Usage = element.IsOptional ? BaseUsageType.Optional : BaseUsageType.Required;
                    if (element.ContainsSubElement)
                    {
                        segmentGroupReference.SegmentGroupOrSegmentReferences = GetPairs(element.SubElements);
                    }

                    segmentGroupOrSegments.Add(new BaseSegmentGroupOrSegmentLink { SegmentGroupReference = segmentGroupReference, });
                }
            }

            return segmentGroupOrSegments;
        }

        #endregion

        #endregion
    }
}
