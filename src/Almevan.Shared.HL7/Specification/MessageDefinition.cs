/*
 * Holds one HL7 message definition: its identifying codes, descriptive text, scripts and a tree of
 * segment and segment-group links, stored as an optional head SegmentReference followed by the
 * SegmentGroupOrSegmentReferences list. The editing methods read and rebuild that head-plus-list
 * shape, numbering the head as position 0 and list entry i as position i + 1. ValidateSegments
 * matches a parsed message's segment pointers against the tree. GetSegmentToAvoid first derives,
 * for each segment link, the names that end its search; FindSegment and the recursive
 * ValidateSegment then consume pointers in declaration order while a shared used-pointer list and
 * an expected position advance. ReadXml and WriteXml persist the definition, and Compare and
 * Change work on single attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Specification
{
    /// <summary>
    /// Specifies a message.
    /// </summary>
    public class MessageDefinition : IXmlSerializable
    {
        /// <summary>
        /// Attribute names used by ReadXml and WriteXml; renaming one changes the XML format, so
        /// files written with the old name would no longer load that value.
        /// </summary>
        public const string XML_ATTRIBUTE_CHAPTERS = "Chapters";
        public const string XML_ATTRIBUTE_MSG_TYPE = "MsgType";
        public const string XML_ATTRIBUTE_EVENT_TYPE = "EventType";
        public const string XML_ATTRIBUTE_MSG_STRUCT_ID = "MsgStructID";
        public const string XML_ATTRIBUTE_TRIGGER_EVENT = "TriggerEvent";
        public const string XML_ATTRIBUTE_IS_RESPONSE = "IsResponse";
        public const string XML_ATTRIBUTE_RESPONSE = "Response";
        public const string XML_ATTRIBUTE_EVENT_DESC = "EventDesc";

        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";

        /// <summary>
        /// Child element names; ReadXml skips any element whose local name matches none of these.
        /// </summary>
        public const string XML_ELEMENT_IMP_NOTE = "ImpNote";
        public const string XML_ELEMENT_SEGMENT_LINK = "SegmentLink";
        public const string XML_ELEMENT_SEGMENT_GROUP_LINK = "SegmentGroupLink";
        public const string XML_ELEMENT_JS_SCRIPT = "JsScript";

        /// <summary>
        /// Backing list for JsScripts, created lazily by the getter so the property never returns
        /// null even though it has no setter.
        /// </summary>
        private List<JsScript> _jsScripts;

        /// <summary>Construct an instance.</summary>
        public MessageDefinition()
        {
            // Required by serialization.
        }

        /// <summary>Copy constructor.</summary>
        public MessageDefinition(MessageDefinition copy)
        {
            // A null source leaves every member at its default, the same as the parameterless
            // constructor.
            if (copy != null)
            {
                this.MsgType = copy.MsgType;
                this.EventType = copy.EventType;
                this.MsgStructID = copy.MsgStructID;
                this.TriggerEvent = copy.TriggerEvent;
                this.EventDesc = copy.EventDesc;
                this.IsResponse = copy.IsResponse;
                this.Response = copy.Response;
                this.Description = copy.Description;

                // Segment is a plain reference assignment, so both instances share one
                // SegmentDefinition object, while SegmentReference and each container are rebuilt
                // through their own copy constructors.
                this.Segment = copy.Segment;
                if (copy.ContainsSegmentReference)
                {
                    this.SegmentReference = new SegmentLink(copy.SegmentReference);
                }

                // The list is rebuilt only when it has at least one item; a source with a null or
                // empty list leaves this copy's list null.
                if (copy.ContainsSegmentGroupOrSegmentReferences)
                {
                    this.SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                    foreach (SegmentGroupOrSegmentLink segmentGroupOrSegmentReference in copy.SegmentGroupOrSegmentReferences)
                    {
                        this.SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink(segmentGroupOrSegmentReference));
                    }
                }
                // Checked after the copy so that an empty trigger event falls back to the
                // structure ID, the same fallback ReadXml applies when the attribute is absent.
                if (string.IsNullOrEmpty(TriggerEvent))
                {
                    TriggerEvent = MsgStructID;
                }
                // Chapters is copied into a new set only when IsNotEmpty holds for it; otherwise
                // Chapters stays null on the copy.
                if (copy.Chapters.IsNotEmpty())
                {
                    this.Chapters = new HashSet<string>(copy.Chapters);
                }
                // Each script is copied and added through the lazy JsScripts getter, so the
                // backing list exists before the first Add.
                if (copy.JsScripts.IsNotEmpty())
                {
                    foreach (JsScript jsScript in copy.JsScripts)
                    {
                        this.JsScripts.Add(new JsScript(jsScript));
                    }
                }
            }
        }

        /// <summary>The structure document's chapters associated with the message.</summary>
        public HashSet<string> Chapters { get; set; }

        /// <summary>The message type.<br/>Example: "ADT" in the message definition "ADT^A08^ADT_A01".</summary>
        public string MsgType { get; set; }

        /// <summary>The event type.<br/>Example: "A08" in the message definition "ADT^A08^ADT_A01".</summary>
        public string EventType { get; set; }

        /// <summary>The message structure identifier.<br/>Example: "ADT_A01" in the message definition "ADT^A08^ADT_A01".</summary>
        public string MsgStructID { get; set; }
        
        /// <summary>The trigger event.</summary>
        public string TriggerEvent { get; set; }

        /// <summary>Inidicates if it's a response. Default value is false.</summary>
        public bool IsResponse { get; set; }

        /// <summary>The response.</summary>
        public string Response { get; set; }

        /// <summary>The event description.</summary>
        public string EventDesc { get; set; }

        /// <summary>The description.</summary>
        public string Description { get; set; }

        /// <summary>The <see cref="ImpNote"/> object associated to the message.</summary>
        public ImpNote ImpNote { get; set; }

        /// <summary>The <see cref="SegmentLink"/> object associated to the message.</summary>
        public SegmentLink SegmentReference { get; set; }

        /// <summary>The <see cref="SegmentDefinition"/> object associated to the message.</summary>
        public SegmentDefinition Segment { get; set; }

        /// <summary>The list of <see cref="SegmentGroupOrSegmentLink"/> object associated to the message.</summary>
        public List<SegmentGroupOrSegmentLink> SegmentGroupOrSegmentReferences { get; set; }

        /// <summary>The collection of <see cref="JsScript"/> object associated to the message.</summary>
        public List<JsScript> JsScripts
        {
            get
            {
                // Created on first read, so ReadXml and the copy constructor can add to JsScripts
                // without a null check.
                if (_jsScripts == null)
                {
                    _jsScripts = new List<JsScript>();
                }

                return _jsScripts;
            }
        }

        /// <summary>Indicates whether or not the <see cref="SegmentReference"/> is not null.</summary>
        public bool ContainsSegmentReference
        {
            get { return SegmentReference != null; }
        }

        /// <summary>Indicates whether or not the <see cref="SegmentGroupOrSegmentReferences"/> is not null and has at least one item.</summary>
        public bool ContainsSegmentGroupOrSegmentReferences
        {
            // An empty list counts as absent, so every method guarded by this property treats an
            // empty list and null the same way.
            get { return SegmentGroupOrSegmentReferences != null && SegmentGroupOrSegmentReferences.Count > 0; }
        }

        /// <summary>
        /// Compares the <paramref name="otherMessage"/> with the current instance given a collection of
        /// <see cref="DifferenceAttributeType"/> representing the attributes to compare. The current instance
        /// is the reference.
        /// </summary>
        /// <param name="otherMessage">the message to compare with.</param>
        /// <param name="differenceAttributeList">the collection of attribute to compare.</param>
        /// <param name="ignoreCase">Indicates if the string comparison should ignore or not character case.</param>
        /// <param name="useFuzzyMatch">Indicates if the string comparison should use fuzzy matching.</param>
        /// <returns>The list of <see cref="Difference"/> found.</returns>
        public List<Difference> Compare(MessageDefinition otherMessage, HashSet<DifferenceAttributeType> differenceAttributeList, bool ignoreCase, bool useFuzzyMatch)
        {
            // The current instance is the reference: each Difference holds this instance's value
            // first and the compared value second.
            List<Difference> differenceList = new List<Difference>();

            if (differenceAttributeList.Contains(DifferenceAttributeType.TriggerEvent))
            {
                // A null otherMessage counts as a difference for every requested attribute,
                // recorded with null as the compared value.
                if (otherMessage == null || !StringUtil.Compare(TriggerEvent, otherMessage.TriggerEvent, ignoreCase, useFuzzyMatch))
                {
                    differenceList.Add(new Difference(DifferenceAttributeType.TriggerEvent, TriggerEvent, otherMessage == null ? null : otherMessage.TriggerEvent));
                }
            }

            if (differenceAttributeList.Contains(DifferenceAttributeType.EventDesc))
            {
                if (otherMessage == null || !StringUtil.Compare(EventDesc, otherMessage.EventDesc, ignoreCase, useFuzzyMatch))
                {
                    differenceList.Add(new Difference(DifferenceAttributeType.EventDesc, EventDesc, otherMessage == null ? null : otherMessage.EventDesc));
                }
            }

            // Only TriggerEvent, EventDesc and Description are compared here; other requested
            // attribute types produce nothing from this method.
            if (differenceAttributeList.Contains(DifferenceAttributeType.Description))
            {
                if (otherMessage == null || !StringUtil.Compare(Description, otherMessage.Description, ignoreCase, useFuzzyMatch))
                {
                    differenceList.Add(new Difference(DifferenceAttributeType.Description, Description, otherMessage == null ? null : otherMessage.Description));
                }
            }
            return differenceList;
        }

        /// <summary>Get the list of <see cref="DifferenceAttributeType"/> supported.</summary>
        public static HashSet<DifferenceAttributeType> GetDifferenceAttributeList()
        {
            // A new set is built on each call, so callers may change the returned set freely.
            return new HashSet<DifferenceAttributeType>
            {
                DifferenceAttributeType.TriggerEvent,
                DifferenceAttributeType.EventDesc,
                DifferenceAttributeType.Description,

                DifferenceAttributeType.PresenceInReference,
                DifferenceAttributeType.PresenceInCompared
            };
        }

        /// <summary>Get the list of <see cref="DifferenceAttributeType"/> supported by the gap analysis.</summary>
        public static List<DifferenceAttributeType> GetGapAnalysisDifferenceAttributeList()
        {
            // Gap analysis uses only TriggerEvent and EventDesc;
            // GetGapAnalysisDifferenceAttributeDictionary derives its keys from this list, in this
            // order.
            return new List<DifferenceAttributeType>()
            {
                DifferenceAttributeType.TriggerEvent,
                DifferenceAttributeType.EventDesc
            };
        }

        /// <summary>
        /// Get the dictionnary of <see cref="DifferenceAttributeType"/> supported by the gap analysis
        /// The key is the <see cref="DifferenceAttributeType"/> and the value is the translated value of the <see cref="DifferenceAttributeType"/>.
        /// </summary>
        public static Dictionary<DifferenceAttributeType, string> GetGapAnalysisDifferenceAttributeDictionary()
        {
            Dictionary<DifferenceAttributeType, string> differenceAttributeDictionary = new Dictionary<DifferenceAttributeType, string>();
            foreach (DifferenceAttributeType differenceAttributeType in GetGapAnalysisDifferenceAttributeList())
            {
                // The resource key is the fixed prefix followed by the attribute's string form, so
                // each attribute added to the gap analysis list needs a matching resource entry.
                string differenceAttributeDisplayValue = ResourceUtil.GetResource(Resource.ResourceManager, "lblDifferenceAttributeType_MessageDefinition_" + differenceAttributeType);
                differenceAttributeDictionary.Add(differenceAttributeType, differenceAttributeDisplayValue);

            }
            return differenceAttributeDictionary;
        }

        /// <summary>
        /// Change the value of the <paramref name="attribute"/> to <paramref name="value"/>, <paramref name="value"/> aplies to
        /// the current instance.
        /// </summary>
        public void Change(DifferenceAttributeType attribute, string value)
        {
            // Attribute types other than the three below are accepted and leave the instance
            // unchanged.
            if (attribute != null)
            {
                if (attribute == DifferenceAttributeType.TriggerEvent)
                {
                    TriggerEvent = value;
                }
                else if (attribute == DifferenceAttributeType.EventDesc)
                {
                    EventDesc = value;
                }
                else if (attribute == DifferenceAttributeType.Description)
                {
                    Description = value;
                }
            }
        }

        /// <summary>
        /// Change the value of the <paramref name="attribute"/> to the one of the <paramref name="otherMessageDefinition"/>.
        /// </summary>
        public void Change(DifferenceAttributeType attribute, MessageDefinition otherMessageDefinition)
        {
            // A null source message changes nothing.
            if (otherMessageDefinition != null)
            {
                // TriggerEvent is copied only when named explicitly, while a null attribute copies
                // both EventDesc and Description; for example, Change(null, other) updates the two
                // descriptions and keeps this instance's trigger event.
                if (attribute == DifferenceAttributeType.TriggerEvent)
                {
                    TriggerEvent = otherMessageDefinition.TriggerEvent;
                }

                if (attribute == null || attribute == DifferenceAttributeType.EventDesc)
                {
                    EventDesc = otherMessageDefinition.EventDesc;
                }
                if (attribute == null || attribute == DifferenceAttributeType.Description)
                {
                    Description = otherMessageDefinition.Description;
                }
            }
        }

        /// <summary>
        /// Returns the instance of the contained <see cref="SegmentGroupOrSegmentLink"/> collection.<br/>
        /// If this instance does not exist, create it automatically.
        /// </summary>
        public List<SegmentGroupOrSegmentLink> GetOrCreateSegmentGroupOrSegmentReferences()
        {
            // Unlike the property, this never returns null; it stores the new empty list so later
            // additions land on the instance.
            if (SegmentGroupOrSegmentReferences == null)
            {
                SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
            }
            return SegmentGroupOrSegmentReferences;
        }

        /// <summary>Return the list of <see cref="SegmentGroupOrSegmentLink"/> containing the message children.</summary>
        public List<SegmentGroupOrSegmentLink> GetChildrenList()
        {
            // The head segment, when present, is wrapped in a new container and placed first, so
            // the result always mirrors message order as position 0, 1, 2 and so on.
            List<SegmentGroupOrSegmentLink> result = new List<SegmentGroupOrSegmentLink>();

            if (ContainsSegmentReference)
            {
                result.Add(new SegmentGroupOrSegmentLink()
                {
                    SegmentReference = SegmentReference
                });
            }

            if (ContainsSegmentGroupOrSegmentReferences)
            {
                // The existing container objects are added, not copies, so changing a child in the
                // returned list changes this definition.
                result.AddRange(SegmentGroupOrSegmentReferences);
            }

            return result;
        }

        /// <summary>Updates the children list.</summary>
        public void UpdateChildrenList(List<SegmentGroupOrSegmentLink> childrenList)
        {
            // Accepts the shape produced by GetChildrenList: a leading segment becomes the head
            // again, and a leading group leaves the head null and stays in the list; childrenList
            // must not be null.
            int startIndex = 0;
            if (childrenList.Count > 0 && childrenList[0].IsSegmentReference)
            {
                SegmentReference = childrenList[0].SegmentReference;
                startIndex = 1;
            }
            else
            {
                SegmentReference = null;
            }

            // Every entry is rewrapped in a new container holding only its segment or its group,
            // and entries holding neither are dropped.
            SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
            for (int childrenIndex = startIndex; childrenIndex < childrenList.Count; childrenIndex++)
            {
                SegmentGroupOrSegmentLink container = childrenList[childrenIndex];
                if (container.IsSegmentReference)
                {
                    SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink()
                    {
                        SegmentReference = container.SegmentReference
                    });
                }
                else if (container.IsSegmentGroupReference)
                {
                    SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink()
                    {
                        SegmentGroupReference = container.SegmentGroupReference
                    });
                }
            }
        }

        /// <summary>Gets the list of all <see cref="SegmentLink"/> of the message.</summary>
        public List<SegmentLink> GetAllSegmentLink()
        {
            List<SegmentLink> result = new List<SegmentLink>();

            // The head link comes first, then each container's own links in list order, so the
            // result follows declaration order through nested groups.
            if (ContainsSegmentReference)
            {
                result.Add(SegmentReference);
            }

            if (ContainsSegmentGroupOrSegmentReferences)
            {
                foreach (SegmentGroupOrSegmentLink segmentGroupOrSegmentReference in SegmentGroupOrSegmentReferences)
                {
                    result.AddRange(segmentGroupOrSegmentReference.GetAllSegmentLink());
                }
            }

            return result;
        }

        /// <summary>Return the list of <see cref="SegmentGroupOrSegmentLink"/> by flattening the unused <see cref="SegmentGroupLink"/>.</summary>
        public List<SegmentGroupOrSegmentLink> GetFlattenChildrenList()
        {
            List<SegmentGroupOrSegmentLink> result = new List<SegmentGroupOrSegmentLink>();

            // Segments are copied into new containers, while each group is expanded by the private
            // overload into the group entry followed by its descendants; for example, children A,
            // G{B, H{C}} give A, G, B, H, C.
            foreach (SegmentGroupOrSegmentLink child in GetChildrenList())
            {
                if (child.IsSegmentReference)
                {
                    result.Add(new SegmentGroupOrSegmentLink()
                    {
                        SegmentReference = child.SegmentReference
                    });
                }
                else if (child.IsSegmentGroupReference)
                {
                    result.AddRange(GetFlattenChildrenList(child.SegmentGroupReference));
                }
            }

            return result;
        }

        /// <summary>
        /// Validates the collection of <paramref name="segmentPointers"/> against the current instance given the
        /// <paramref name="specificationDefinition"/> given as parameter and returns a collection of 
        /// <see cref="MessageSegmentValidationError"/>
        /// </summary>
        /// <param name="segmentPointers">The collection of segments to validate.</param>
        /// <param name="specificationDefinition">The specification used to validate against.</param>
        /// <param name="segmentValidations">The list of <see cref="SegmentValidationPair"/> containing <see cref="SegmentValidation"/> and <see cref="SegmentGroupValidation"/> hierarchy results from the validation</param>
        public List<MessageSegmentValidationError> ValidateSegments(List<SegmentPointer> segmentPointers, SpecificationDefinition specificationDefinition, out List<SegmentValidationPair> segmentValidations)
        {
            // Same validation with considerRequiredSegmentInGroup set to false.
            return ValidateSegments(segmentPointers, specificationDefinition, false, out segmentValidations);
        }

        /// <summary>
        /// Validates the collection of <paramref name="segmentPointers"/> against the current instance given the
        /// <paramref name="specificationDefinition"/> given as parameter and returns a collection of
        /// <see cref="MessageSegmentValidationError"/>
        /// </summary>
        /// <param name="segmentPointers">The collection of segments to validate.</param>
        /// <param name="specificationDefinition">The specification used to validate against.</param>
        /// <param name="considerRequiredSegmentInGroup">Indicates whether an optional <see cref="SegmentLink"/> in a required <see cref="SegmentGroupLink"/> should be considers.</param>
        /// <param name="segmentValidations">The list of <see cref="SegmentValidationPair"/> containing <see cref="SegmentValidation"/> and <see cref="SegmentGroupValidation"/> hierarchy results from the validation</param>
        public List<MessageSegmentValidationError> ValidateSegments(List<SegmentPointer> segmentPointers, SpecificationDefinition specificationDefinition, bool considerRequiredSegmentInGroup, out List<SegmentValidationPair> segmentValidations)
        {
            List<MessageSegmentValidationError> errorList = new List<MessageSegmentValidationError>();
            segmentValidations = new List<SegmentValidationPair>();

            // Both checks run after segmentValidations is assigned, so the out list holds an empty
            // list even when an exception is thrown.
            if (specificationDefinition == null)
            {
                throw new Exception("specificationDefinition cannot be null.");
            }

            if (segmentPointers == null)
            {
                throw new Exception("segmentPointers cannot be null.");
            }

            // usedSegmentPointers records every pointer already matched to a declaration;
            // FindSegment and the final unexpected-segment pass both skip pointers in it.
            List<SegmentPointer> usedSegmentPointers = new List<SegmentPointer>();

            // Built once for the whole run; for each segment link it lists names whose appearance
            // in the message ends the search for that link.
            Dictionary<SegmentLink, List<string>> segmentToAvoid = GetSegmentToAvoid(specificationDefinition);

            // expectedPosition counts how many pointers the declarations have consumed so far,
            // which is the index where the next declared segment should start.
            int expectedPosition = 0;
            int startPosition = -1;

            if (ContainsSegmentReference)
            {
                // The head segment is validated on its own because it is held outside the children
                // list.
                List<SegmentPointer> foundSegmentPointers = FindSegment(SegmentReference, segmentPointers, usedSegmentPointers, segmentToAvoid, specificationDefinition, out startPosition);

                if (foundSegmentPointers.Count > 0)
                {
                    // The limit comes from Max with 1 passed as the fallback, and a Max of "*"
                    // skips the check; ignored links never get a cardinality error. Example: Max
                    // "2" with three consecutive matching pointers yields an error carrying "2"
                    // and "3".
                    int max = FormatUtil.TryParseInt(SegmentReference.Max, 1);
                    if (!SegmentReference.Ignored && SegmentReference.Max != "*" && foundSegmentPointers.Count > max)
                    {
                        errorList.Add(new MessageSegmentValidationError(SegmentReference, foundSegmentPointers, SegmentReference.Max, foundSegmentPointers.Count.ToString()));
                    }
                    expectedPosition += foundSegmentPointers.Count;
                    segmentValidations.Add(new SegmentValidationPair(new SegmentValidation(SegmentReference, foundSegmentPointers)));
                }
                else if (SegmentReference.Min == "1" && !SegmentReference.Ignored)
                {
                    // A required, non-ignored head that is absent is reported at expectedPosition,
                    // which is still 0 here.
                    errorList.Add(new MessageSegmentValidationError(SegmentReference, expectedPosition));
                }

                // Found pointers are marked used even when they exceed Max, so neither the
                // children pass nor the unexpected-segment pass claims them again.
                usedSegmentPointers.AddRange(foundSegmentPointers);
            }

            if (ContainsSegmentGroupOrSegmentReferences)
            {
                List<MessageSegmentValidationError> tempMessageSegmentValidationErrorList;
                List<SegmentValidationPair> tempSegmentValidationPairList;
                // isInGroup is false at the top level, so a missing required first child is
                // reported as an error instead of ending the walk the way it does inside a group.
                ValidateSegment(SegmentGroupOrSegmentReferences, segmentPointers, segmentToAvoid, specificationDefinition, 0, false, false, considerRequiredSegmentInGroup, false, ref usedSegmentPointers, ref expectedPosition, out tempMessageSegmentValidationErrorList, out tempSegmentValidationPairList);
                errorList.AddRange(tempMessageSegmentValidationErrorList);
                segmentValidations.AddRange(tempSegmentValidationPairList);
            }

            //Validate unexpected segments that do not have position errors
            int l = 0;
            List<MessageSegmentValidationError> messageSegmentValidationErrorToAdd = new List<MessageSegmentValidationError>();
            // Every pointer still unused after the structural walk is unexpected. Consecutive
            // unused pointers with the same name form one run and one error; for example, unused
            // ZZ1, ZZ1 at indexes 3 and 4 give a single error starting at index 3.
            for (; l < segmentPointers.Count; l++)
            {
                SegmentPointer segmentPointer = segmentPointers[l];
                if (usedSegmentPointers.Contains(segmentPointer))
                {
                    continue;
                }

                List<SegmentPointer> foundSegmentPointers = new List<SegmentPointer>() { segmentPointer };

                // The run ends at the first pointer that is already used or has another name, so
                // two same-named pointers with anything between them give two separate errors.
                for (int i = l + 1; i < segmentPointers.Count; i++)
                {
                    SegmentPointer tempSegmentPointers = segmentPointers[i];
                    if (usedSegmentPointers.Contains(tempSegmentPointers) || segmentPointer.Name != tempSegmentPointers.Name)
                    {
                        break;
                    }
                    foundSegmentPointers.Add(tempSegmentPointers);
                }

                messageSegmentValidationErrorToAdd.Add(new MessageSegmentValidationError(null, foundSegmentPointers, -1, l));
                // Skips past the run just reported; the loop's own increment supplies the last
                // step.
                l += foundSegmentPointers.Count - 1;
            }

            // Each error tied to a SegmentLink is matched with an unexpected run of the same
            // segment ID that starts one position before or after where the link was expected. The
            // pair is merged into a single PositionSegment error, which reports a misplaced
            // segment rather than a missing one plus an unexpected one.
            foreach (MessageSegmentValidationError error in errorList)
            {
                if (error.SegmentLink != null)
                {
                    string segmentId = specificationDefinition.GetSegmentId(error.SegmentLink);
                    // The link is resolved through the specification to the segment ID, because
                    // pointer names carry segment IDs rather than link names.
                    MessageSegmentValidationError unexpectedSegmentValidationError =
                        messageSegmentValidationErrorToAdd.Where(errorToAdd => errorToAdd.SegmentPointers != null && errorToAdd.SegmentPointers.Count > 0 && errorToAdd.SegmentPointers[0].Name == segmentId && (errorToAdd.PositionInMessage == error.ExpectedPosition + 1 || errorToAdd.PositionInMessage == error.ExpectedPosition - 1)).FirstOrDefault();

                    if (unexpectedSegmentValidationError != null)
                    {
                        error.ExpectedMin = null;
                        error.MinInMessage = null;
                        error.ValidationErrorType = ValidationErrorType.PositionSegment;
                        error.PositionInMessage = unexpectedSegmentValidationError.PositionInMessage;
                        error.SegmentPointers = unexpectedSegmentValidationError.SegmentPointers;

                        // Removing the matched run means each run is absorbed by at most one
                        // error; runs left unmatched are added below as plain unexpected-segment
                        // errors.
                        messageSegmentValidationErrorToAdd.Remove(unexpectedSegmentValidationError);
                    }
                }
            }
            errorList.AddRange(messageSegmentValidationErrorToAdd);
            // OrderBy is a stable sort, so errors at the same position keep the order in which
            // they were added.
            errorList = errorList.OrderBy(e => e.PositionInMessage).ToList();

            return errorList;
        }

        /// <summary>Tries to find a <see cref="SegmentLink"/> with a name equals to <paramref name="segmentName"/>.</summary>
        /// <param name="segmentName">The name</param>
        /// <param name="startIndex">Minimum index used to filter segment search.</param>
        /// <param name="segmentToAvoid">List of segmentName not to be taken in consideration when searching.</param>
        /// <param name="position">The position of the segment found.</param>
        public SegmentLink GetSegmentLink(string segmentName, int startIndex, List<string> segmentToAvoid, out int position)
        {
            // Positions follow the head-plus-list numbering: the head is position 0 and list entry
            // i is position i + 1. Position stays -1 when nothing matches.
            position = -1;
            // A null segmentToAvoid makes every candidate fail, so an empty list is needed to
            // search without exclusions; the head is eligible only when startIndex is 0 or less.
            if (startIndex <= 0 && ContainsSegmentReference && segmentToAvoid != null && !segmentToAvoid.Contains(SegmentReference.Name) && SegmentReference.Name.Equals(segmentName))
            {
                position = 0;
                return SegmentReference;
            }

            if (ContainsSegmentGroupOrSegmentReferences)
            {
                for (int i = 0; i < SegmentGroupOrSegmentReferences.Count; i++)
                {
                    SegmentGroupOrSegmentLink container = SegmentGroupOrSegmentReferences[i];
                    // List entry i is eligible when i is at least startIndex, so it is position i
                    // + 1 that must exceed startIndex; for example, startIndex 2 starts the search
                    // at list index 2, which is position 3.
                    if (startIndex <= i && container.IsSegmentReference && segmentToAvoid != null && !segmentToAvoid.Contains(container.SegmentReference.Name) && container.SegmentReference.Name.Equals(segmentName))
                    {
                        position = i + 1;
                        return container.SegmentReference;
                    }
                }
            }

            return null;
        }

        /// <summary>Returns the list of <see cref="SegmentLink"/> name that are au depth 1.</summary>
        /// <param name="startIndex">Minimum index used to filter segment search.</param>
        public List<string> GetSegmentLinkName(int startIndex)
        {
            List<string> segmentNames = new List<string>();

            // Here startIndex is compared with positions rather than list indexes: the head is
            // included only for startIndex 0, and list entry i is included when i + 1 is at least
            // startIndex. Example: startIndex 2 returns names from position 2 on.
            if (startIndex == 0 && ContainsSegmentReference)
            {
                segmentNames.Add(SegmentReference.Name);
            }

            if (ContainsSegmentGroupOrSegmentReferences)
            {
                for (int i = 0; i < SegmentGroupOrSegmentReferences.Count; i++)
                {
                    if (startIndex <= (i + 1) && SegmentGroupOrSegmentReferences[i].IsSegmentReference)
                    {
                        segmentNames.Add(SegmentGroupOrSegmentReferences[i].SegmentReference.Name);
                    }
                }
            }

            return segmentNames;
        }

        /// <summary>Tries to find a <see cref="SegmentGroupLink"/> with a name equals to <paramref name="segmentGroupName"/>.</summary>
        /// <param name="segmentGroupName">The name</param>
        /// <param name="startIndex">Minimum index used to filter segment search.</param>
        /// <param name="segmentGroupToAvoid">List of segmentGroupName not to be taken in consideration when searching.</param>
        /// <param name="position">The position of the segment found.</param>
        public SegmentGroupLink GetSegmentGroupLink(string segmentGroupName, int startIndex, List<string> segmentGroupToAvoid, out int position)
        {
            position = -1;
            if (ContainsSegmentGroupOrSegmentReferences)
            {
                for (int i = 0; i < SegmentGroupOrSegmentReferences.Count; i++)
                {
                    SegmentGroupOrSegmentLink container = SegmentGroupOrSegmentReferences[i];
                    // Same rules as GetSegmentLink except that only group entries match; the head
                    // is never a group, so position is never 0 here.
                    if (startIndex <= i && container.IsSegmentGroupReference && segmentGroupToAvoid != null && !segmentGroupToAvoid.Contains(container.SegmentGroupReference.Name) && container.SegmentGroupReference.Name.Equals(segmentGroupName))
                    {
                        position = i + 1;
                        return container.SegmentGroupReference;
                    }
                }
            }

            return null;
        }

        /// <summary>Returns the list of <see cref="SegmentGroupLink"/> name that are au depth 1.</summary>
        /// <param name="startIndex">Minimum index used to filter segment search.</param>
        public List<string> GetSegmentGroupLinkName(int startIndex)
        {
            List<string> segmentNames = new List<string>();

            if (ContainsSegmentGroupOrSegmentReferences)
            {
                for (int i = 0; i < SegmentGroupOrSegmentReferences.Count; i++)
                {
                    // Position-based filtering, as in GetSegmentLinkName, but collecting group
                    // names.
                    if (startIndex <= (i + 1) && SegmentGroupOrSegmentReferences[i].IsSegmentGroupReference)
                    {
                        segmentNames.Add(SegmentGroupOrSegmentReferences[i].SegmentGroupReference.Name);
                    }
                }
            }

            return segmentNames;
        }

        /// <summary>Insert the <paramref name="newSegment"/> <see cref="SegmentLink"/> after the <paramref name="existingSegment"/> <see cref="SegmentLink"/>.</summary>
        public void InsertSegmentAfterSegment(SegmentLink newSegment, SegmentLink existingSegment)
        {
            if (newSegment != null)
            {
                // With no existing segment, the new link replaces the head; the segment that was
                // the head before is not moved into the list.
                if (existingSegment == null)
                {
                    SegmentReference = newSegment;
                }

                // When the anchor is the head, the new link becomes list index 0, which is
                // position 1, directly after it.
                if (ContainsSegmentReference && SegmentReference.Equals(existingSegment))
                {
                    if (SegmentGroupOrSegmentReferences == null)
                    {
                        SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                    }
                    SegmentGroupOrSegmentReferences.Insert(0, new SegmentGroupOrSegmentLink()
                    {
                        SegmentReference = newSegment
                    });
                }
                else
                {
                    // Searches only the top-level list; the first matching entry wins and the
                    // method returns, so later duplicates are left alone.
                    if (ContainsSegmentGroupOrSegmentReferences)
                    {
                        for (int i = 0; i < SegmentGroupOrSegmentReferences.Count; i++)
                        {
                            if (SegmentGroupOrSegmentReferences[i].IsSegmentReference)
                            {
                                if (SegmentGroupOrSegmentReferences[i].SegmentReference.Equals(existingSegment))
                                {
                                    SegmentGroupOrSegmentReferences.Insert(i + 1, new SegmentGroupOrSegmentLink()
                                    {
                                        SegmentReference = newSegment
                                    });
                                    return;
                                }
                            }
                            else if (SegmentGroupOrSegmentReferences[i].IsSegmentGroupReference)
                            {
                                // When the anchor sits inside a group, the new link goes after the
                                // whole group at top level rather than into the group.
                                if (SegmentGroupOrSegmentReferences[i].SegmentGroupReference.ContainsSegmentLink(existingSegment))
                                {
                                    SegmentGroupOrSegmentReferences.Insert(i + 1, new SegmentGroupOrSegmentLink()
                                    {
                                        SegmentReference = newSegment
                                    });
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>Insert the <paramref name="segmentReference"/> <see cref="SegmentLink"/> at position <paramref name="position"/>.</summary>
        public void InsertSegment(SegmentLink segmentReference, int position)
        {
            if (segmentReference != null)
            {
                SegmentGroupOrSegmentLink container;
                // Position 0 pushes the current head, which may be null, to list index 0 and makes
                // the new link the head, so every existing child moves down one position.
                if (position == 0)
                {
                    container = new SegmentGroupOrSegmentLink()
                    {
                        SegmentReference = SegmentReference
                    };
                    SegmentReference = segmentReference;
                    if (SegmentGroupOrSegmentReferences == null)
                    {
                        SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                    }
                    SegmentGroupOrSegmentReferences.Insert(0, container);

                    return;
                }

                // currentIndex tracks the position being passed and i the matching list index, so
                // i stays currentIndex minus 1. InsertSegmentToGroup is offered each top-level
                // entry first, and a true result from it stops the walk.
                int currentIndex = 1;
                int i = 0;
                bool inserted = false;
                if (ContainsSegmentGroupOrSegmentReferences)
                {
                    // currentIndex advances even past the end of the list, so after the loop it
                    // equals position whenever position is 1 or more and nothing was inserted.
                    for (; currentIndex < position && !inserted; currentIndex++)
                    {
                        if (SegmentGroupOrSegmentReferences.Count > i)
                        {
                            inserted = InsertSegmentToGroup(SegmentGroupOrSegmentReferences[i], segmentReference, ref currentIndex, position);
                        }

                        i++;
                    }
                }

                // The new link lands at list index i, which is position - 1; for example, position
                // 3 inserts at list index 2. A position greater than the list count plus one makes
                // List.Insert throw ArgumentOutOfRangeException.
                if (!inserted && currentIndex == position)
                {
                    container = new SegmentGroupOrSegmentLink()
                    {
                        SegmentReference = segmentReference
                    };
                    if (SegmentGroupOrSegmentReferences == null)
                    {
                        SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                    }
                    SegmentGroupOrSegmentReferences.Insert(i, container);
                }
            }
        }

        /// <summary>Remove all the <see cref="SegmentLink"/> with a matching <paramref name="segmentNames"/>.</summary>
        public void RemoveSegmentByName(List<string> segmentNames)
        {
            // Children are rebuilt into one flat list in message order, with the head first, and
            // then split back into head and list below.
            List<SegmentGroupOrSegmentLink> remainingSegmentGroupOrSegment = new List<SegmentGroupOrSegmentLink>();

            // segmentNames must not be null. Names are compared with the link's Name, not with a
            // segment ID resolved through the specification.
            if (ContainsSegmentReference && !segmentNames.Contains(SegmentReference.Name))
            {
                remainingSegmentGroupOrSegment.Add(new SegmentGroupOrSegmentLink()
                {
                    SegmentReference = SegmentReference
                });
            }

            if (ContainsSegmentGroupOrSegmentReferences)
            {
                foreach (SegmentGroupOrSegmentLink container in SegmentGroupOrSegmentReferences)
                {
                    if (container.IsSegmentReference)
                    {
                        if (!segmentNames.Contains(container.SegmentReference.Name))
                        {
                            remainingSegmentGroupOrSegment.Add(container);
                        }
                    }
                    else if (container.IsSegmentGroupReference && container.SegmentGroupReference.ContainsSegmentGroupOrSegmentReferences)
                    {
                        // Groups are pruned in place by the private overload, so the group objects
                        // themselves change; a group left with no entries is dropped from this
                        // message.
                        container.SegmentGroupReference.SegmentGroupOrSegmentReferences = RemoveSegmentByName(container.SegmentGroupReference.SegmentGroupOrSegmentReferences, segmentNames);
                        if (container.SegmentGroupReference.SegmentGroupOrSegmentReferences.Count > 0)
                        {
                            remainingSegmentGroupOrSegment.Add(container);
                        }
                    }
                }
            }

            // The first remaining entry's SegmentReference becomes the head and the others become
            // the list, matching the shape GetChildrenList produces.
            if (remainingSegmentGroupOrSegment.Count > 0)
            {
                SegmentReference = remainingSegmentGroupOrSegment[0].SegmentReference;
            }
            else
            {
                SegmentReference = null;
            }

            // The list is set to null, not empty, when at most one entry remains, which
            // ContainsSegmentGroupOrSegmentReferences treats the same way.
            if (remainingSegmentGroupOrSegment.Count > 1)
            {
                SegmentGroupOrSegmentReferences = remainingSegmentGroupOrSegment.GetRange(1, remainingSegmentGroupOrSegment.Count - 1);
            }
            else
            {
                SegmentGroupOrSegmentReferences = null;
            }
        }

        /// <summary>
        /// Removes all the <see cref="SegmentLink"/> that are not in <paramref name="usedSegments"/>.
        /// </summary>
        /// <param name="usedSegments">The collection of <see cref="SegmentLink"/> to be kept.</param>
        public void RemoveNonUsedSegmentLink(List<SegmentLink> usedSegments)
        {
            List<SegmentGroupOrSegmentLink> remainingSegmentGroupOrSegment = new List<SegmentGroupOrSegmentLink>();
            // A null usedSegments leaves nothing remaining, so both the head and the list end up
            // null.
            if (usedSegments != null)
            {
                // Membership is decided by List.Contains, which uses the SegmentLink's equality.
                if (ContainsSegmentReference && usedSegments.Contains(SegmentReference))
                {
                    remainingSegmentGroupOrSegment.Add(new SegmentGroupOrSegmentLink()
                    {
                        SegmentReference = SegmentReference
                    });
                }

                if (ContainsSegmentGroupOrSegmentReferences)
                {
                    foreach (SegmentGroupOrSegmentLink container in SegmentGroupOrSegmentReferences)
                    {
                        if (container.IsSegmentReference)
                        {
                            if (usedSegments.Contains(container.SegmentReference))
                            {
                                remainingSegmentGroupOrSegment.Add(container);
                            }
                        }
                        else if (container.IsSegmentGroupReference && container.SegmentGroupReference.ContainsSegmentGroupOrSegmentReferences)
                        {
                            // Nested groups are filtered in place by the private overload and kept
                            // only if any of their entries survive.
                            container.SegmentGroupReference.SegmentGroupOrSegmentReferences = RemoveNonUsedSegmentLink(container.SegmentGroupReference.SegmentGroupOrSegmentReferences, usedSegments);
                            if (container.SegmentGroupReference.SegmentGroupOrSegmentReferences.Count > 0)
                            {
                                remainingSegmentGroupOrSegment.Add(container);
                            }
                        }
                    }
                }
            }

            if (remainingSegmentGroupOrSegment.Count > 0)
            {
                SegmentReference = remainingSegmentGroupOrSegment[0].SegmentReference;
            }
            else
            {
                SegmentReference = null;
            }

            if (remainingSegmentGroupOrSegment.Count > 1)
            {
                SegmentGroupOrSegmentReferences = remainingSegmentGroupOrSegment.GetRange(1, remainingSegmentGroupOrSegment.Count - 1);
            }
            else
            {
                SegmentGroupOrSegmentReferences = null;
            }
        }

        /// <summary>Removes <paramref name="segmentLink"/>.</summary>
        public void RemoveSegment(SegmentLink segmentLink)
        {
            List<SegmentGroupOrSegmentLink> children = GetChildrenList();
            // Iterates over a copy because removing from the list being enumerated would make the
            // enumerator throw InvalidOperationException.
            foreach (SegmentGroupOrSegmentLink container in new List<SegmentGroupOrSegmentLink>(children))
            {
                // Matching is by reference and only at top level; segments inside groups are not
                // removed, and every top-level container holding this exact link is removed.
                if (container.IsSegmentReference && container.SegmentReference == segmentLink)
                {
                    children.Remove(container);
                }
            }

            if (children.Count > 0)
            {
                // The first remaining child's segment becomes the head; CanDeleteSegment allows
                // deleting the head only when the next child is a segment, which keeps this
                // promotion meaningful.
                SegmentReference = children[0].SegmentReference;
            }
            else
            {
                SegmentReference = null;
            }

            if (children.Count > 1)
            {
                SegmentGroupOrSegmentReferences = children.GetRange(1, children.Count - 1);
            }
            else
            {
                SegmentGroupOrSegmentReferences = null;
            }
        }

        /// <summary>Removes <paramref name="segmentGroupReference"/>.</summary>
        public void RemoveSegmentGroup(SegmentGroupLink segmentGroupReference)
        {
            if (ContainsSegmentGroupOrSegmentReferences)
            {
                for (int i = 0; i < SegmentGroupOrSegmentReferences.Count; i++)
                {
                    SegmentGroupOrSegmentLink container = SegmentGroupOrSegmentReferences[i];
                    // Only the first group equal to the argument is removed; returning at once
                    // also avoids continuing the index loop after the list has shrunk.
                    if (container.IsSegmentGroupReference && container.SegmentGroupReference.Equals(segmentGroupReference))
                    {
                        SegmentGroupOrSegmentReferences.Remove(container);
                        return;
                    }
                }
            }
        }

        /// <summary>Remove all the <see cref="SegmentGroupLink"/>.</summary>
        public void RemoveSegmentGrouping()
        {
            RemoveSegmentGrouping(null);
        }

        /// <summary>Flattens all the <see cref="SegmentGroupLink"/> that is equal to <paramref name="segmentGroupToRemove"/>.</summary>
        public void RemoveSegmentGrouping(SegmentGroupLink segmentGroupToRemove)
        {
            // Plain segment entries are kept as they are, while each selected group is replaced in
            // place by the entries its GetAllSegmentLink(true, ...) returns, so the group's
            // contents take the group's position.
            if (ContainsSegmentGroupOrSegmentReferences)
            {
                List<SegmentGroupOrSegmentLink> newSegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                foreach (SegmentGroupOrSegmentLink segmentGroupOrSegmentReference in SegmentGroupOrSegmentReferences)
                {
                    if (segmentGroupOrSegmentReference.IsSegmentReference)
                    {
                        newSegmentGroupOrSegmentReferences.Add(segmentGroupOrSegmentReference);
                    }
                    else if (segmentGroupOrSegmentReference.IsSegmentGroupReference)
                    {
                        // A null argument selects every top-level group; otherwise the group must
                        // be the same object, not merely equal.
                        if (segmentGroupToRemove == null || segmentGroupOrSegmentReference.SegmentGroupReference == segmentGroupToRemove)
                        {
                            newSegmentGroupOrSegmentReferences.AddRange(segmentGroupOrSegmentReference.SegmentGroupReference.GetAllSegmentLink(true, segmentGroupToRemove == null));
                        }
                        else
                        {
                            newSegmentGroupOrSegmentReferences.Add(segmentGroupOrSegmentReference);
                        }
                    }
                }
                SegmentGroupOrSegmentReferences = newSegmentGroupOrSegmentReferences;
            }
        }

        #region IXmlSerializable Members

        /// <summary>Get the XML schema.</summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>Read the XML definition of the instance.</summary>
        public void ReadXml(XmlReader reader)
        {
            // Move the reader to the start of the element
            XmlNodeType nType = reader.MoveToContent();
            // Only an element node is read; for any other content node the instance is left
            // unchanged.
            if (nType == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, because afterwards the reader sits on the next
                // node; an empty element is fully consumed by ReadStartElement and must not be
                // followed by ReadEndElement.
                bool isEmptyElement = reader.IsEmptyElement;

                // All attributes are read while the reader is still on the start element;
                // ReadStartElement below moves past them.
                this.Chapters = StringUtil.FromCSV<HashSet<string>>(reader[XML_ATTRIBUTE_CHAPTERS]);
                this.MsgType = reader[XML_ATTRIBUTE_MSG_TYPE];
                this.EventType = reader[XML_ATTRIBUTE_EVENT_TYPE];
                this.MsgStructID = reader[XML_ATTRIBUTE_MSG_STRUCT_ID];
                // An absent or empty TriggerEvent falls back to MsgStructID, the same rule the
                // copy constructor applies.
                this.TriggerEvent = !string.IsNullOrEmpty(reader[XML_ATTRIBUTE_TRIGGER_EVENT]) ? reader[XML_ATTRIBUTE_TRIGGER_EVENT] : MsgStructID;
                this.IsResponse = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_RESPONSE]);
                // Response is kept only for non-response messages, matching WriteXml, which writes
                // it under the same condition.
                this.Response = !IsResponse ? reader[XML_ATTRIBUTE_RESPONSE] : null;
                this.EventDesc = reader[XML_ATTRIBUTE_EVENT_DESC];
                this.Description = reader[XML_ATTRIBUTE_DESCRIPTION];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // The loop runs while the reader is on a child element and ends at the
                    // parent's end tag; each child read must leave the reader past its own
                    // element, or the same element would be read again.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_IMP_NOTE)
                        {
                            this.ImpNote = new ImpNote();
                            this.ImpNote.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEGMENT_LINK)
                        {
                            SegmentLink segmentLink = new SegmentLink();
                            segmentLink.ReadXml(reader);

                            // The first SegmentLink read becomes the head only when nothing has
                            // been read yet; if a SegmentGroupLink comes first, the head stays
                            // null and all later links go into the list.
                            if (!ContainsSegmentReference && !ContainsSegmentGroupOrSegmentReferences)
                            {
                                this.SegmentReference = segmentLink;
                            }
                            else
                            {
                                if (!ContainsSegmentGroupOrSegmentReferences)
                                {
                                    this.SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                                }

                                this.SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink(segmentLink));
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEGMENT_GROUP_LINK)
                        {
                            SegmentGroupLink segmentGroupLink = new SegmentGroupLink();
                            segmentGroupLink.ReadXml(reader);

                            if (!ContainsSegmentGroupOrSegmentReferences)
                            {
                                this.SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                            }

                            this.SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink(segmentGroupLink));
                        }
                        else if (reader.LocalName == XML_ELEMENT_JS_SCRIPT)
                        {
                            this.JsScripts.Add(Shared.Reader.JsScriptReaderUtil.ReadJsScript(reader));
                        }
                        else
                        {
                            // Unknown elements are skipped whole, subtree included, so newer
                            // content does not stop the read.
                            reader.Skip();
                        }
                    }
                    // Consumes this element's end tag, leaving the reader on the next sibling as
                    // the caller expects.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>Serializes this instance to the specified <see cref="XmlWriter"/>.</summary>
        /// <param name="writer">A <see cref="XmlWriter"/> Object.</param>
        public void WriteXml(XmlWriter writer)
        {
            // Attributes must be written before any child element, which is why every attribute
            // comes ahead of ImpNote and the links.
            if (Chapters.IsNotEmpty())
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_CHAPTERS, StringUtil.ToCSV(Chapters));
            }
            writer.WriteAttributeString(XML_ATTRIBUTE_MSG_TYPE, MsgType);
            writer.WriteAttributeString(XML_ATTRIBUTE_EVENT_TYPE, EventType);
            writer.WriteAttributeString(XML_ATTRIBUTE_MSG_STRUCT_ID, MsgStructID);
            // TriggerEvent is written only when non-empty; on reading, an absent one falls back to
            // MsgStructID.
            if (!string.IsNullOrEmpty(TriggerEvent))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_TRIGGER_EVENT, TriggerEvent);
            }
            if (IsResponse)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_IS_RESPONSE, IsResponse.ToString());
            }
            // Response is written only for non-response messages, so a value set together with
            // IsResponse is not saved.
            if (!IsResponse && !string.IsNullOrEmpty(Response))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_RESPONSE, Response);
            }
            if (!string.IsNullOrEmpty(EventDesc))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_EVENT_DESC, EventDesc);
            }
            if (!string.IsNullOrEmpty(Description))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description);
            }
            if (this.ImpNote != null)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_IMP_NOTE, this.ImpNote);
            }
            // The head is written first as a SegmentLink, and ReadXml makes the first SegmentLink
            // the head again. When the head is null and the list starts with a segment, that
            // segment reads back as the head.
            if (this.ContainsSegmentReference)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_SEGMENT_LINK, this.SegmentReference);
            }

            if (ContainsSegmentGroupOrSegmentReferences)
            {
                foreach (SegmentGroupOrSegmentLink container in SegmentGroupOrSegmentReferences)
                {
                    // Containers holding neither a segment nor a group are not written, so they
                    // disappear after a save and reload.
                    if (container.ContainsSegmentOrSegmentGroup)
                    {
                        if (container.IsSegmentReference)
                        {
                            writer.WriteStartElement(XML_ELEMENT_SEGMENT_LINK);
                            container.SegmentReference.WriteXml(writer);
                        }
                        else if (container.IsSegmentGroupReference)
                        {
                            writer.WriteStartElement(XML_ELEMENT_SEGMENT_GROUP_LINK);
                            container.SegmentGroupReference.WriteXml(writer);
                        }

                        writer.WriteEndElement();
                    }
                }
            }

            // Scripts are written last, after all segment and group links.
            XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_JS_SCRIPT, JsScripts);
        }

        #endregion

        #region Validation

        /// <summary>
        /// Validates recursively a pairs collection with the given collection of <see cref="SegmentPointer"/>,
        /// represents a message and will create the given error list.
        /// </summary>
        private bool ValidateSegment(List<SegmentGroupOrSegmentLink> pairs, List<SegmentPointer> segmentPointers, Dictionary<SegmentLink, List<string>> segmentToAvoid, SpecificationDefinition specificationDefinition, int startIndex, bool secondPassPossible, bool secondPass, bool considerRequiredSegmentInGroup, bool isInGroup, ref List<SegmentPointer> usedSegmentPointers, ref int expectedPosition, out List<MessageSegmentValidationError> errorList, out List<SegmentValidationPair> segmentValidationList)
        {
            // Returns whether any declaration in this list matched at least one pointer; for a
            // group, the caller treats that as a valid occurrence.
            bool foundAtLeastAResult = false;
            errorList = new List<MessageSegmentValidationError>();
            segmentValidationList = new List<SegmentValidationPair>();
            if (pairs != null)
            {
                // startIndex lets the trial passes below resume validation part way through the
                // parent's list.
                for (int i = startIndex; i < pairs.Count; i++)
                {
                    SegmentGroupOrSegmentLink pair = pairs[i];

                    if (pair.IsSegmentReference)
                    {
                        int startPosition;
                        string unexpectedSegmentName = null;
                        // startPosition is not used after this call; matching depends only on
                        // which pointers are found.
                        List<SegmentPointer> foundSegmentPointers = FindSegment(pair.SegmentReference, segmentPointers, usedSegmentPointers, segmentToAvoid, specificationDefinition, out startPosition);

                        // When nothing matched, the pointer at expectedPosition is unused and at
                        // least one more pointer follows, that pointer is examined as a possible
                        // intruder sitting where this declaration was expected.
                        if (foundSegmentPointers.Count == 0 && expectedPosition > 0 && segmentPointers.Count > expectedPosition + 1 && !usedSegmentPointers.Contains(segmentPointers[expectedPosition]))
                        {
                            unexpectedSegmentName = segmentPointers[expectedPosition].Name;
                            string expectedSegmentName = pair.SegmentReference.Name;
                            List<SegmentPointer> unexpectedSegmentPointers = new List<SegmentPointer>() { segmentPointers[expectedPosition] };
                            List<SegmentPointer> foundSegmentPointersTemp = new List<SegmentPointer>();

                            // Scans forward from the intruder, collecting further copies of it and
                            // pointers named like the expected link, and stops at the first other
                            // name. Example: against MSH, EVN, PID, the message MSH, PID, EVN
                            // finds nothing for EVN because the search stops at the later-declared
                            // PID; PID at index 1 is the intruder and EVN at index 2 is collected.
                            for (int j = expectedPosition + 1; j < segmentPointers.Count; j++)
                            {
                                if (segmentPointers[j].Name == unexpectedSegmentName)
                                {
                                    unexpectedSegmentPointers.Add(segmentPointers[j]);
                                }
                                else if (segmentPointers[j].Name == pair.SegmentReference.Name)
                                {
                                    foundSegmentPointersTemp.Add(segmentPointers[j]);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            
                            // Only if a pointer of the expected name was collected and the
                            // intruder does not reappear before the expected name later in the
                            // declarations are the intruders reported as unexpected and the
                            // collected pointers used as this declaration's match.
                            if (foundSegmentPointersTemp.Count > 0 && unexpectedSegmentPointers.Count > 0
                                && ValidateUnexpectedSegmentIsNotNextInReference(pairs, i + 1, expectedSegmentName, unexpectedSegmentName))
                            {
                                // Intruders are marked used and counted into expectedPosition, so
                                // later declarations look past them.
                                errorList.Add(new MessageSegmentValidationError(unexpectedSegmentPointers, expectedPosition));
                                usedSegmentPointers.AddRange(unexpectedSegmentPointers);
                                expectedPosition += unexpectedSegmentPointers.Count;
                                foundSegmentPointers = foundSegmentPointersTemp;
                            }
                        }

                        // Same cardinality rule as for the head in ValidateSegments: Max "*" and
                        // ignored links skip the limit check.
                        if (foundSegmentPointers.Count > 0)
                        {
                            int max = FormatUtil.TryParseInt(pair.SegmentReference.Max, 1);
                            if (!pair.SegmentReference.Ignored && pair.SegmentReference.Max != "*" && foundSegmentPointers.Count > max)
                            {
                                errorList.Add(new MessageSegmentValidationError(pair.SegmentReference, foundSegmentPointers, pair.SegmentReference.Max, foundSegmentPointers.Count.ToString()));
                            }
                            expectedPosition += foundSegmentPointers.Count;
                            foundAtLeastAResult = true;
                            segmentValidationList.Add(new SegmentValidationPair(new SegmentValidation(pair.SegmentReference, foundSegmentPointers)));
                        }
                        else if (!pair.SegmentReference.Ignored && pair.SegmentReference.Min == "1")
                        {
                            // Inside a group, a missing required first declaration means this
                            // occurrence of the group does not start here: the walk stops with no
                            // error and returns what it has found so far, false when nothing
                            // matched, which ends the caller's repeat loop.
                            if (isInGroup && i == 0)
                            {
                                break;
                            }

                            errorList.Add(new MessageSegmentValidationError(pair.SegmentReference, expectedPosition));
                        }

                        // Pointers are added to the list passed by reference; for a group
                        // occurrence that is the caller's copy, which is kept only if the
                        // occurrence proves valid.
                        usedSegmentPointers.AddRange(foundSegmentPointers);
                    }
                    else if (pair.IsSegmentGroupReference && pair.SegmentGroupReference.ContainsSegmentGroupOrSegmentReferences)
                    {
                        // validOccurenceCount numbers the occurrence being tried, starting at 1,
                        // and is compared with Min and Max below.
                        int validOccurenceCount = 1;
                        bool validOccurence = true;
                        // The repeat limit uses Max with 1 passed as the fallback; a Max of "*" is
                        // handled separately when deciding whether to try another occurrence.
                        int max = FormatUtil.TryParseInt(pair.SegmentGroupReference.Max, 1);
                        while (validOccurence)
                        {
                            List<MessageSegmentValidationError> tempMessageSegmentValidationErrorList;
                            List<SegmentValidationPair> tempSegmentValidationPairList;
                            // Each occurrence works on copies of the used list and the expected
                            // position, so a rejected attempt leaves the real state untouched.
                            List<SegmentPointer> startSegmentPointers = new List<SegmentPointer>(usedSegmentPointers);
                            int startExpectedPosition = expectedPosition;
                            // The nested call starts at the group's first entry and sets
                            // isInGroup; a trial pass is allowed inside it only when the group may
                            // repeat, that is when its Max is not "1".
                            validOccurence = ValidateSegment(pair.SegmentGroupReference.SegmentGroupOrSegmentReferences, segmentPointers, segmentToAvoid, specificationDefinition, 0, (pair.SegmentGroupReference.Max != "1"), false, considerRequiredSegmentInGroup, true, ref startSegmentPointers, ref startExpectedPosition, out tempMessageSegmentValidationErrorList, out tempSegmentValidationPairList);

                            // This block rejects doubtful occurrences. An occurrence of an
                            // optional group, or a repeat after the first, whose first match is an
                            // optional entry other than the group's first entry, may really belong
                            // to declarations after the group. If the group has any required
                            // member, such an occurrence is rejected unless the trial passes below
                            // leave its first segment unclaimed.
                            if (validOccurence && !considerRequiredSegmentInGroup)
                            {
                                if (pair.SegmentGroupReference.Min == "0" || validOccurenceCount > 1)
                                {
                                    if (tempSegmentValidationPairList.Count > 0)
                                    {
                                        if (((tempSegmentValidationPairList[0].SegmentValidation != null && tempSegmentValidationPairList[0].SegmentValidation.SegmentLink.Min == "0") ||
                                             (tempSegmentValidationPairList[0].SegmentGroupValidation != null && tempSegmentValidationPairList[0].SegmentGroupValidation.SegmentGroupLink.Min == "0")))
                                        {
                                            SegmentValidationPair firstSegmentValidation = tempSegmentValidationPairList[0];
                                            // The position of the first matched entry inside the
                                            // group; FirstOrDefault returns 0 when no entry
                                            // matches, which counts as starting at the group's
                                            // head.
                                            int indexOfFirstSegmentValidation = pair.SegmentGroupReference.SegmentGroupOrSegmentReferences.Where(p => ((firstSegmentValidation.SegmentValidation != null && p.IsSegmentReference && firstSegmentValidation.SegmentValidation.SegmentLink == p.SegmentReference) || (firstSegmentValidation.SegmentGroupValidation != null && p.IsSegmentGroupReference && firstSegmentValidation.SegmentGroupValidation.SegmentGroupLink == p.SegmentGroupReference))).Select(p => pair.SegmentGroupReference.SegmentGroupOrSegmentReferences.IndexOf(p)).FirstOrDefault();
                                            if (indexOfFirstSegmentValidation > 0)
                                            {
                                                bool hasSegmentToSkip = true;
                                                // Despite its name, hasSegmentToSkip becomes false
                                                // as soon as any member of the group has Min "1".
                                                for (int j = 0; j < pair.SegmentGroupReference.SegmentGroupOrSegmentReferences.Count; j++)
                                                {
                                                    SegmentGroupOrSegmentLink container = pair.SegmentGroupReference.SegmentGroupOrSegmentReferences[j];

                                                    if (container.IsSegmentReference && container.SegmentReference.Min == "1" || container.IsSegmentGroupReference && container.SegmentGroupReference.Min == "1")
                                                    {
                                                        hasSegmentToSkip = false;
                                                    }
                                                }
                                               
                                                if (!hasSegmentToSkip)
                                                {
                                                   // Trial passes run only on the first pass and only
                                                   // when the first match is a segment, because they
                                                   // look up its first pointer; in every other case the
                                                   // occurrence is rejected.
                                                   if (!secondPass && firstSegmentValidation.SegmentValidation != null)
                                                    {
                                                        List<MessageSegmentValidationError> inMessageSegmentValidationErrorList;
                                                        List<SegmentValidationPair> inSegmentValidationPairList;
                                                        List<SegmentPointer> inStartSegmentPointers = new List<SegmentPointer>(usedSegmentPointers);
                                                        int inStartExpectedPosition = expectedPosition;
                                                        // Trial pass over the declarations after this group,
                                                        // run on fresh copies of the state; it shows whether
                                                        // they would claim the occurrence's first pointer.
                                                        ValidateSegment(pairs, segmentPointers, segmentToAvoid, specificationDefinition, i + 1, false, true, considerRequiredSegmentInGroup, true, ref inStartSegmentPointers, ref inStartExpectedPosition, out inMessageSegmentValidationErrorList, out inSegmentValidationPairList);
                                                        // If the following declarations leave that pointer
                                                        // alone and the parent group may repeat, a second
                                                        // trial from the start of the current list checks
                                                        // whether a new repetition of the parent would claim
                                                        // it.
                                                        if (secondPassPossible && SegmentValidationPair.GetSegmentValidationBySegment(inSegmentValidationPairList, firstSegmentValidation.SegmentValidation.SegmentPointers[0]) == null)
                                                        {
                                                            inStartSegmentPointers = new List<SegmentPointer>(usedSegmentPointers);
                                                            inStartExpectedPosition = expectedPosition;
                                                            // Only if neither trial claims the pointer is the
                                                            // occurrence kept; a claim by either trial rejects
                                                            // it, and when no repetition is possible the
                                                            // occurrence is rejected without the second trial.
                                                            ValidateSegment(pairs, segmentPointers, segmentToAvoid, specificationDefinition, 0, false, true, considerRequiredSegmentInGroup, true, ref inStartSegmentPointers, ref inStartExpectedPosition, out inMessageSegmentValidationErrorList, out inSegmentValidationPairList);
                                                            if (SegmentValidationPair.GetSegmentValidationBySegment(inSegmentValidationPairList, firstSegmentValidation.SegmentValidation.SegmentPointers[0]) == null)
                                                            {
                                                                hasSegmentToSkip = true;
                                                            }
                                                        }
                                                    }

                                                   validOccurence = hasSegmentToSkip;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Errors from an occurrence count only when it is valid, or when it is
                            // the first try of a required group; errors from a failed extra
                            // repetition are dropped, since running out of repeats is normal.
                            if (!pair.SegmentGroupReference.Ignored && (validOccurence || (validOccurenceCount == 1 && pair.SegmentGroupReference.Min == "1")))
                            {
                                errorList.AddRange(tempMessageSegmentValidationErrorList);
                            }
                            // Only a valid occurrence commits its copies of the used pointers and
                            // expected position back to the caller's state.
                            if (validOccurence)
                            {
                                segmentValidationList.Add(new SegmentValidationPair(new SegmentGroupValidation(pair.SegmentGroupReference, tempSegmentValidationPairList)));
                                usedSegmentPointers = startSegmentPointers;
                                expectedPosition = startExpectedPosition;
                            }

                            // A required group that matched nothing and produced no inner errors
                            // still gets a single missing-group error at the current expected
                            // position.
                            if (!pair.SegmentGroupReference.Ignored && !validOccurence && tempMessageSegmentValidationErrorList.Count == 0 && validOccurenceCount == 1 && pair.SegmentGroupReference.Min == "1")
                            {
                                errorList.Add(new MessageSegmentValidationError(pair.SegmentGroupReference, expectedPosition));
                            }

                            // Another occurrence is tried only after a valid one and while the
                            // count is below Max or Max is "*"; for example, Max "2" stops after
                            // the second valid occurrence.
                            validOccurence = ((pair.SegmentGroupReference.Max == "*" || max > validOccurenceCount) && validOccurence);

                            // Receives the continue flag just computed rather than the
                            // occurrence's own result.
                            foundAtLeastAResult |= validOccurence;
                            validOccurenceCount++;
                        }
                    }
                }
            }

            return foundAtLeastAResult;
        }

        /// <summary>
        /// Validates that within the expectedSegmentName declaration, the presence of an unexpectedSegmentName
        /// is not allowed. 
        /// </summary>
        /// <remarks>
        /// This method validates the scenario where An unexpected segment but with the exact name as the next expected segment.
        /// </remarks>
        /// <returns>True if the unexpected segment could be the exact expected segment.</returns>
        private bool ValidateUnexpectedSegmentIsNotNextInReference(List<SegmentGroupOrSegmentLink> pairList, int startingIndexPair, string expectedSegmentName, string unexpectedSegmentName)
        {
            // Both flags start false and are shared by reference through the recursion into nested
            // groups.
            bool expectedSegmentFound = false, unexpectedSegmentFound = false;
            return ValidateUnexpectedSegmentIsNotNextInReference(pairList, startingIndexPair, expectedSegmentName, unexpectedSegmentName, ref expectedSegmentFound, ref unexpectedSegmentFound);
        }

        /// <summary>
        /// Validates that within the expectedSegmentName declaration, the presence of an unexpectedSegmentName
        /// is not allowed. 
        /// </summary>
        /// <remarks>
        /// This method validates the scenario where An unexpected segment but with the exact name as the next expected segment.
        /// </remarks>
        /// <returns>True if the unexpected segment could be the exact expected segment.</returns>
        private bool ValidateUnexpectedSegmentIsNotNextInReference(List<SegmentGroupOrSegmentLink> pairList, int startingIndexPair,
            string expectedSegmentName, string unexpectedSegmentName,
            ref bool expectedSegmentFound, ref bool unexpectedSegmentFound)
        {
            // Walks the declarations after the current one in order, entering groups. It returns
            // false only when a declaration of the unexpected name comes before the next
            // declaration of the expected name, meaning the intruder may fit a later declaration;
            // for example, remaining declarations PID (optional) then EVN with intruder PID and
            // expected EVN give false.
            for (int i = startingIndexPair; i < pairList.Count; i++)
            {
                SegmentGroupOrSegmentLink segmentGroupOrSegmentReference = pairList[i];
                if (segmentGroupOrSegmentReference.IsSegmentReference)
                {
                    if (segmentGroupOrSegmentReference.SegmentReference.Name == unexpectedSegmentName)
                    {
                        unexpectedSegmentFound = true;
                    }
                    else if (segmentGroupOrSegmentReference.SegmentReference.Name == expectedSegmentName)
                    {
                        expectedSegmentFound = true;
                        // Reaching the expected name ends the search; the answer depends on
                        // whether the intruder's name was passed on the way.
                        return !unexpectedSegmentFound;
                    }
                    else if (segmentGroupOrSegmentReference.SegmentReference.Min != "0")
                    {
                        // A required declaration with any other name ends the search with true,
                        // since the message cannot skip past it.
                        expectedSegmentFound = true;
                        return true;
                    }
                }
                else if (segmentGroupOrSegmentReference.IsSegmentGroupReference && segmentGroupOrSegmentReference.SegmentGroupReference.ContainsSegmentGroupOrSegmentReferences)
                {
                    // A nested group shares the flags; only when it has found the expected name or
                    // a required stop does its answer become final, otherwise the walk continues
                    // after the group.
                    bool result = ValidateUnexpectedSegmentIsNotNextInReference(segmentGroupOrSegmentReference.SegmentGroupReference.SegmentGroupOrSegmentReferences, 0, expectedSegmentName, unexpectedSegmentName, ref expectedSegmentFound, ref unexpectedSegmentFound);
                    if (expectedSegmentFound)
                    {
                        return result;
                    }
                }
            }

            // Reaching the end without a stop counts as true.
            return true;
        }

        /// <summary>
        /// Find the first segments that matches <paramref name="segmentLink"/> in <paramref name="segmentPointers"/>.<br/>
        /// The search get affected by the different give information.<br/>
        ///     - <paramref name="usedSegmentPointers"/> gives all the <see cref="SegmentPointer"/> that have already
        ///       been found on an earlier search so they won't be taken in consideration.<br/>
        ///     - <paramref name="segmentToAvoid"/> gives collection of <see cref="SegmentLink"/> with a list of segment name that must not be
        ///       be found before the expected <see cref="SegmentLink"/>.
        /// </summary>
        /// <param name="segmentLink">The <see cref="SegmentLink"/> used by the search as the segment to look for.</param>
        /// <param name="segmentPointers">List of <see cref="SegmentPointer"/> contaning all the message's segments.</param>
        /// <param name="usedSegmentPointers">
        /// List of <see cref="SegmentPointer"/> that have been be already processed durring the message validation process.
        /// </param>
        /// <param name="segmentToAvoid">
        /// Collection of <see cref="SegmentLink"/> as key and a list of segment name that must not be
        /// be found before the expected <see cref="SegmentLink"/> as value.
        /// </param>
        /// <param name="specificationDefinition">The <see cref="SpecificationDefinition"/> containing the referential information.</param>
        /// <param name="startPosition">Return the index where the search has found the first element.</param>
        private List<SegmentPointer> FindSegment(SegmentLink segmentLink, List<SegmentPointer> segmentPointers, List<SegmentPointer> usedSegmentPointers, Dictionary<SegmentLink, List<string>> segmentToAvoid, SpecificationDefinition specificationDefinition, out int startPosition)
        {
            // startPosition stays -1 when nothing is found or when the link has no segment ID.
            startPosition = -1;
            List<SegmentPointer> foundSegmentPointers = new List<SegmentPointer>();

            // A link with no entry in the avoid map is searched with no stop names.
            List<string> currentSegmentToAvoid = segmentToAvoid != null && segmentToAvoid.ContainsKey(segmentLink) ? segmentToAvoid[segmentLink] :
                new List<string>();
            // Pointers are compared with the segment ID resolved by the specification, not with
            // the link's own name.
            string segmentId = specificationDefinition.GetSegmentId(segmentLink);

            if (!string.IsNullOrEmpty(segmentId))
            {
                // Scans the whole message every time and skips used pointers, so matching depends
                // only on what earlier declarations have consumed.
                for (int i = 0; i < segmentPointers.Count; i++)
                {
                    if (!usedSegmentPointers.Contains(segmentPointers[i]))
                    {
                        // Unmatched names are skipped until the first match, but an avoid name
                        // ends the search at once, even before any match; after a match, the first
                        // unused pointer with another name ends the run. Example: unused EVN, PID,
                        // PID, NK1 when searching PID returns both PIDs with startPosition at the
                        // first, unless EVN is in PID's avoid list, which returns nothing.
                        if ((foundSegmentPointers.Count > 0 && segmentId != segmentPointers[i].Name) || currentSegmentToAvoid.Contains(segmentPointers[i].Name))
                        {
                            break;
                        }
                        else if (segmentId == segmentPointers[i].Name)
                        {
                            if (foundSegmentPointers.Count == 0)
                            {
                                startPosition = i;
                            }

                            foundSegmentPointers.Add(segmentPointers[i]);
                        }
                    }
                }
            }

            return foundSegmentPointers;
        }

        /// <summary>
        /// Returns a dictionary of segmentLink that associates a SegmentLink with a collection of segment name that are not
        /// to be taken in consideration to be found after the next expected segment.
        /// </summary>
        /// <param name="specificationDefinition">The <see cref="SpecificationDefinition"/> containing the necessary information.</param>
        private Dictionary<SegmentLink, List<string>> GetSegmentToAvoid(SpecificationDefinition specificationDefinition)
        {
            // Keys are added in declaration order; the recursive overload reads earlier entries by
            // index, so the walk below must visit links in message order.
            Dictionary<SegmentLink, List<string>> listResult = new Dictionary<SegmentLink, List<string>>();
            // This dictionary is intended to provide extra information to avoid the situation when a segment's declaration exists in a group
            // and the logic went out of the group before finding all the segments to validate.
            Dictionary<SegmentGroupLink, List<string>> segmentInGroup = new Dictionary<SegmentGroupLink, List<string>>();
            // The head is wrapped so it is processed like any top-level segment and becomes the
            // first key.
            List<SegmentGroupOrSegmentLink> pairList = new List<SegmentGroupOrSegmentLink>();
            if (ContainsSegmentReference)
            {
                pairList.Add(new SegmentGroupOrSegmentLink()
                {
                    SegmentReference = SegmentReference
                });
            }
            if (ContainsSegmentGroupOrSegmentReferences)
            {
                pairList.AddRange(SegmentGroupOrSegmentReferences);
            }

            // Starts with no parent groups; the group map is filled as repeating groups are
            // entered.
            GetSegmentToAvoid(pairList, ref listResult, ref segmentInGroup, new List<SegmentGroupLink>(), specificationDefinition);
            return listResult;
        }

        /// <summary>
        /// Recursively finds all the <see cref="SegmentLink"/> names at the same depth that need to be ingnored and store it in a dictionary.
        /// </summary>
        /// <param name="pairList">The collection of <see cref="SegmentGroupOrSegmentLink"/> containing both <see cref="SegmentLink"/> and <see cref="SegmentGroupLink"/>.</param>
        /// <param name="result">The Dictionary that will hold the result where a key is a <see cref="SegmentLink"/> and the value is a list of <see cref="SegmentLink"/> name to be ignored.</param>
        /// <param name="segmentInGroup">List of segment name contained in a group.</param>
        /// <param name="parentGroups">List of <see cref="SegmentGroupLink"/> parents of the current <paramref name="pairList"/>.</param>
        /// <param name="specificationDefinition">The <see cref="SpecificationDefinition"/> containing agregating all the necessary data.</param>
        private void GetSegmentToAvoid(List<SegmentGroupOrSegmentLink> pairList, ref Dictionary<SegmentLink, List<string>> result, ref Dictionary<SegmentGroupLink, List<string>> segmentInGroup, List<SegmentGroupLink> parentGroups, SpecificationDefinition specificationDefinition)
        {
            // Each segment link ends up avoiding every segment ID declared after it, plus, inside
            // repeating groups, the IDs declared earlier in the same group. Example: MSH, EVN, PID
            // and a repeating group {NK1, OBX} give MSH avoiding EVN, PID, NK1 and OBX; PID
            // avoiding NK1 and OBX; NK1 avoiding OBX; OBX avoiding NK1.
            for (int i = 0; i < pairList.Count; i++)
            {
                SegmentGroupOrSegmentLink pair = pairList[i];
                if (pair.IsSegmentReference && specificationDefinition != null)
                {
                    // Dictionary.Add throws ArgumentException if a link equal to one already added
                    // appears again in the tree.
                    result.Add(pair.SegmentReference, new List<string>());
                    string segmentId = specificationDefinition.GetSegmentId(pair.SegmentReference);
                    // For each enclosing repeating group, IDs already seen in that group become
                    // stop names, because meeting them again signals a new repetition; this link's
                    // own ID is then recorded for the group's later members.
                    foreach (SegmentGroupLink parentGroupLink in parentGroups)
                    {
                        if (segmentInGroup.ContainsKey(parentGroupLink))
                        {
                            foreach (string segmentIdInGroup in segmentInGroup[parentGroupLink])
                            {
                                if (segmentIdInGroup != segmentId && !result[pair.SegmentReference].Contains(segmentIdInGroup))
                                {
                                    result[pair.SegmentReference].Add(segmentIdInGroup);
                                }
                            }
                            if (!segmentInGroup[parentGroupLink].Contains(segmentId))
                            {
                                segmentInGroup[parentGroupLink].Add(segmentId);
                            }
                        }
                    }
                    // result.Count - 1 excludes the entry just added; every earlier link with a
                    // different ID gains this ID as a stop name, since a later-declared segment
                    // ends the search for earlier ones.
                    for (int j = 0; j < result.Count - 1; j++)
                    {
                        if (specificationDefinition.GetSegmentId(result.ElementAt(j).Key) != segmentId)
                        {
                            if (!result.ElementAt(j).Value.Contains(segmentId))
                            {
                                result.ElementAt(j).Value.Add(segmentId);
                            }
                        }
                    }
                }
                else if (pair.IsSegmentGroupReference && pair.SegmentGroupReference.ContainsSegmentGroupOrSegmentReferences)
                {
                    // Only groups that may repeat get a set of seen IDs, so groups with Max "1"
                    // add no stop names for their members.
                    if (pair.SegmentGroupReference.Max != "1")
                    {
                        segmentInGroup.Add(pair.SegmentGroupReference, new List<string>());
                    }

                    // Each branch gets its own copy of the ancestor list, so sibling groups do not
                    // see each other as parents.
                    List<SegmentGroupLink> newParentGroups = new List<SegmentGroupLink>(parentGroups);
                    newParentGroups.Add(pair.SegmentGroupReference);

                    GetSegmentToAvoid(pair.SegmentGroupReference.SegmentGroupOrSegmentReferences, ref result, ref segmentInGroup, newParentGroups, specificationDefinition);
                }
            }
        }
        #endregion

        #region Inserting

        /// <summary>
        /// Inserts <paramref name="segmentReference"/> in a <see cref="SegmentGroupOrSegmentLink"/> collection at position <paramref name="position"/>.<br/>
        /// Recursively validates the child element of the current <paramref name="pair"/> and if a member of the group is a <see cref="SegmentLink"/>,
        /// it inserts the <paramref name="segmentReference"/> in the group.
        /// </summary>
        /// <param name="pair">The <see cref="SegmentGroupOrSegmentLink"/> to add the <see cref="SegmentReference"/> to.</param>
        /// <param name="segmentReference">The <see cref="SegmentReference"/> to insert to the current <paramref name="pair"/>.</param>
        /// <param name="index">Indicates the current index when the recuring call is made.</param>
        /// <param name="position">The position where to add the <see cref="SegmentReference"/> to.</param>
        private bool InsertSegmentToGroup(SegmentGroupOrSegmentLink pair, SegmentLink segmentReference, ref int index, int position)
        {
            // Reports whether the segment was placed inside the group; InsertSegment stops its own
            // walk once this returns true.
            bool inserted = false;
            if (pair != null && segmentReference != null && index > position && pair.IsSegmentGroupReference && pair.SegmentGroupReference.ContainsSegmentGroupOrSegmentReferences)
            {
                int i = 0;
                bool hasBeenInserted = false;

                while (index < position && !hasBeenInserted)
                {
                    if (pair.SegmentGroupReference.SegmentGroupOrSegmentReferences.Count > i)
                    {
                        hasBeenInserted = InsertSegmentToGroup(pair.SegmentGroupReference.SegmentGroupOrSegmentReferences[i], segmentReference, ref index, position);
                    }

                    i++;
                    index++;
                }

                if (!hasBeenInserted && index == position && pair.SegmentGroupReference.SegmentGroupOrSegmentReferences.Count > i)
                {
                    SegmentGroupOrSegmentLink container = new SegmentGroupOrSegmentLink()
                    {
                        SegmentReference = segmentReference
                    };
                    pair.SegmentGroupReference.SegmentGroupOrSegmentReferences.Insert(i, container);
                    inserted = true;
                }

                if (hasBeenInserted)
                {
                    inserted = true;
                }
            }

            return inserted;
        }

        #endregion

        #region Remover
        /// <summary>
        /// Removes all the <see cref="SegmentLink"/> that are not in <paramref name="usedSegments"/>.
        /// </summary>
        /// <param name="pairList">The collection of <see cref="SegmentGroupOrSegmentLink"/> to filter.</param>
        /// <param name="usedSegments">The collection of <see cref="SegmentLink"/> to be kept.</param>
        private List<SegmentGroupOrSegmentLink> RemoveNonUsedSegmentLink(List<SegmentGroupOrSegmentLink> pairList, List<SegmentLink> usedSegments)
        {
            // Builds a new list for this level, while nested groups are changed in place; a group
            // whose entries are all removed is dropped.
            List<SegmentGroupOrSegmentLink> newPairList = new List<SegmentGroupOrSegmentLink>();
            foreach (SegmentGroupOrSegmentLink pair in pairList)
            {
                if (pair.IsSegmentReference)
                {
                    if (usedSegments.Contains(pair.SegmentReference))
                    {
                        newPairList.Add(pair);
                    }
                }
                else if (pair.IsSegmentGroupReference && pair.SegmentGroupReference.ContainsSegmentGroupOrSegmentReferences)
                {
                    // Recursion replaces the group's list with the filtered one before its size is
                    // checked.
                    pair.SegmentGroupReference.SegmentGroupOrSegmentReferences = RemoveNonUsedSegmentLink(pair.SegmentGroupReference.SegmentGroupOrSegmentReferences, usedSegments);
                    if (pair.SegmentGroupReference.SegmentGroupOrSegmentReferences.Count > 0)
                    {
                        newPairList.Add(pair);
                    }
                }
            }

            return newPairList;
        }

        /// <summary>
        /// Remove all the <see cref="SegmentLink"/> with a matching <paramref name="segmentNames"/>.
        /// </summary>
        /// <param name="pairList">The collection of <see cref="SegmentGroupOrSegmentLink"/> to filter.</param>
        /// <param name="segmentNames">The list of <see cref="SegmentLink"/> names to be removed.</param>
        private List<SegmentGroupOrSegmentLink> RemoveSegmentByName(List<SegmentGroupOrSegmentLink> pairList, List<string> segmentNames)
        {
            // Same pattern as RemoveNonUsedSegmentLink, deciding by link Name instead of by
            // membership.
            List<SegmentGroupOrSegmentLink> newPairList = new List<SegmentGroupOrSegmentLink>();
            foreach (SegmentGroupOrSegmentLink pair in pairList)
            {
                if (pair.IsSegmentReference)
                {
                    if (!segmentNames.Contains(pair.SegmentReference.Name))
                    {
                        newPairList.Add(pair);
                    }
                }
                else if (pair.IsSegmentGroupReference && pair.SegmentGroupReference.ContainsSegmentGroupOrSegmentReferences)
                {
                    pair.SegmentGroupReference.SegmentGroupOrSegmentReferences = RemoveSegmentByName(pair.SegmentGroupReference.SegmentGroupOrSegmentReferences, segmentNames);
                    if (pair.SegmentGroupReference.SegmentGroupOrSegmentReferences.Count > 0)
                    {
                        newPairList.Add(pair);
                    }
                }
            }

            return newPairList;
        }
        #endregion

        #region Others
        /// <summary>Return the list of <see cref="SegmentGroupOrSegmentLink"/> containing the depth of <see cref="SegmentGroupLink"/>.</summary>
        /// <param name="segmentGroupLink">The <see cref="SegmentGroupLink"/> to flatten.</param>
        private List<SegmentGroupOrSegmentLink> GetFlattenChildrenList(SegmentGroupLink segmentGroupLink)
        {
            // A null group yields an empty list.
            List<SegmentGroupOrSegmentLink> result = new List<SegmentGroupOrSegmentLink>();
            if (segmentGroupLink != null)
            {
                // The group itself comes first as a marker entry, followed by its segments and
                // nested groups in order, each nested group expanded the same way.
                result.Add(new SegmentGroupOrSegmentLink()
                {
                    SegmentGroupReference = segmentGroupLink
                });

                if (segmentGroupLink.ContainsSegmentGroupOrSegmentReferences)
                {
                    foreach (SegmentGroupOrSegmentLink child in segmentGroupLink.SegmentGroupOrSegmentReferences)
                    {
                        if (child.IsSegmentReference)
                        {
                            result.Add(new SegmentGroupOrSegmentLink()
                            {
                                SegmentReference = child.SegmentReference
                            });
                        }
                        else if (child.IsSegmentGroupReference)
                        {
                            result.AddRange(GetFlattenChildrenList(child.SegmentGroupReference));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Calculate the number of leaves in this current <see cref="MessageDefinition"/>.
        /// This calculation takes in consideration the fields in all child <see cref="SegmentDefinition"/> too.
        /// </summary>
        /// <param name="specificationDefinition">Specification containing all the definition.</param>
        public int GetLeafNumber(SpecificationDefinition specificationDefinition)
        {
            // Each segment's leaves come from the SegmentDefinition the specification holds under
            // the link's name; a null specification or an unknown name adds 0.
            int numberOfLeaf = 0;

            if (ContainsSegmentReference)
            {
                SegmentDefinition segment = specificationDefinition != null ? specificationDefinition.GetSegment(SegmentReference.Name) : null;
                if (segment != null)
                {
                    numberOfLeaf += segment.GetLeafNumber(specificationDefinition);
                }
            }

            if (ContainsSegmentGroupOrSegmentReferences)
            {
                foreach (SegmentGroupOrSegmentLink container in SegmentGroupOrSegmentReferences)
                {
                    if (container.IsSegmentReference)
                    {
                        SegmentDefinition segment = specificationDefinition != null ? specificationDefinition.GetSegment(container.SegmentReference.Name) : null;
                        if (segment != null)
                        {
                            numberOfLeaf += segment.GetLeafNumber(specificationDefinition);
                        }
                    }
                    else if (container.IsSegmentGroupReference)
                    {
                        // Groups count their own leaves through their own GetLeafNumber.
                        numberOfLeaf += container.SegmentGroupReference.GetLeafNumber(specificationDefinition);
                    }
                }
            }

            return numberOfLeaf;
        }

        /// <summary>Returns the <see cref="SegmentDefinition"/> of the message matching <paramref name="segmentId"/>.</summary>
        /// <param name="segmentId">Segment Id to validate for.</param>
        /// <param name="specificationDefinition">Specification containing all the definition.</param>
        public SegmentDefinition GetSegmentDefinitionBySegmentId(string segmentId, SpecificationDefinition specificationDefinition)
        {
            // Searches links in declaration order and returns the first whose definition matches;
            // an empty ID or a null specification returns null.
            if (!string.IsNullOrEmpty(segmentId) && specificationDefinition != null)
            {
                foreach (SegmentLink segmentLink in GetAllSegmentLink())
                {
                    SegmentDefinition segment = specificationDefinition.GetSegment(segmentLink.Name);
                    if (segment != null)
                    {
                        // A definition matches by SegmentId, or by Name when it has no SegmentId.
                        if (segment.SegmentId == segmentId || (string.IsNullOrEmpty(segment.SegmentId) && segment.Name == segmentId))
                        {
                            return segment;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>Indicates whether the <paramref name="segmentLink"/> can be deleted or not.</summary>
        /// <param name="segmentLink">SegmentLink to be deleted.</param>
        public bool CanDeleteSegment(SegmentLink segmentLink)
        {
            // A null link cannot be deleted; any link other than the head can.
            if (segmentLink != null)
            {
                if (segmentLink != SegmentReference)
                {
                    return true;
                }
                // The head can be deleted when there is no list or when the list starts with a
                // segment, which RemoveSegment then promotes to head; a leading group would leave
                // no segment to promote.
                return !ContainsSegmentGroupOrSegmentReferences || SegmentGroupOrSegmentReferences[0].IsSegmentReference;
            }

            return false;
        }

        /// <summary>Indicates if the message contains a <see cref="SegmentDefinition"/> <paramref name="segmentName"/>/</summary>
        /// <param name="segmentName">Indicates the name of the segment to be searching for.</param>
        public bool ContainsSegment(string segmentName)
        {
            // Compares names ignoring case with the invariant culture across the head and all
            // links in groups, unlike the case-sensitive name matching used by GetSegmentLink.
            return GetAllSegmentLink().Any(x => x.Name.Equals(segmentName, StringComparison.InvariantCultureIgnoreCase));
        }
        #endregion
    }
}
