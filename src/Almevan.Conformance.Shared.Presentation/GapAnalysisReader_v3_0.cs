/*
 * Reads a version 3.0 gap analysis project document from a forward-only XmlReader into a
 * GapAnalysisModel. ReadGapAnalysisModel walks the children of the root element and sends each
 * known element name to a private reader that consumes exactly that element, so the reader ends up
 * on the next sibling; any unknown element is skipped whole. Every reader follows the same steps:
 * note IsEmptyElement and read attributes while on the start tag, call ReadStartElement, loop over
 * child elements, and call ReadEndElement only when the element had content. Profile ids and
 * message files are resolved against the server adapter's library or the file system while
 * reading. Loading fails with a GenericException when a profile cannot be resolved or no file
 * resolves, and raises GapAnalysisLoading_Error when only some files resolve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Almevan.Shared;
using System.Resources;
using System.Xml;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Server.Interface;
using Almevan.Shared.Util;
using Almevan.Shared.Comparison;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Implements IGapAnalysisReader for the 3.0 document layout. The only state across calls is
    /// the ResourceManager and the event subscribers; everything read goes into the model passed
    /// down through the private readers.
    /// </summary>
    public class GapAnalysisReader_v3_0 : IGapAnalysisReader
    {
        /// <summary>
        /// Raised through OnGapAnalysisLoading_Error with null EventArgs when at least one File
        /// element could not be resolved but at least one could, so loading carries on and
        /// subscribers can warn the user.
        /// </summary>
        public event EventHandler<EventArgs> GapAnalysisLoading_Error;

        /// <summary>
        /// Attribute names are read with the reader's indexer while it sits on a start tag.
        /// XML_ATTRIBUTE_SELECTION_TYPE has the same text as XML_ELEMENT_SELECTION_TYPE, but the
        /// attribute form is read on tree nodes and the element form only at the top level.
        /// </summary>
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        public const string XML_ATTRIBUTE_SELECTION_TYPE = "SelectionType";

        /// <summary>
        /// Element names are compared against reader.LocalName, so a namespace prefix on an element
        /// does not affect matching.
        /// </summary>
        public const string XML_ELEMENT_GAP_ANALYSIS_PROJECT = "GapAnalysisProject";
        public const string XML_ELEMENT_SENDING_SYSTEM_TYPE = "SendingSystemType";
        public const string XML_ELEMENT_GAP_ANALYSIS_OPTIONS = "GapAnalysisOptions";
        public const string XML_ELEMENT_SELECTION_TYPE = "SelectionType";
        public const string XML_ELEMENT_REFERENCE_LIBRARY_SPECIFICATION = "ReferenceLibrarySpecification";
        public const string XML_ELEMENT_QUERY_LIBRARY_SPECIFICATION = "QueryLibrarySpecification";
        public const string XML_ELEMENT_MESSAGE_BEGINNING_DELIMITER_REGEX = "MessageBeginningDelimiterRegex";
        public const string XML_ELEMENT_MESSAGE_ENDING_DELIMITER_REGEX = "MessageEndingDelimiterRegex";
        public const string XML_ELEMENT_SEGMENT_ENDING_DELIMITER_REGEX = "SegmentEndingDelimiterRegex";
        public const string XML_ELEMENT_FILE_MESSAGES = "FileMessages";
        public const string XML_ELEMENT_FILE = "File";
        public const string XML_ELEMENT_GAP_ANALYSIS_ELEMENTS = "GapAnalysisElements";
        public const string XML_ELEMENT_MESSAGE_TYPE = "MessageType";
        public const string XML_ELEMENT_MESSAGE_FILTER = "MessageFilter";
        public const string XML_ELEMENT_SEGMENT_LINK_FILTER = "SegmentLinkFilter";
        public const string XML_ELEMENT_FIELD_LINK_FILTER = "FieldLinkFilter";
        public const string XML_ELEMENT_GAP_ANALYSIS_DATA = "GapAnalysisData";
        public const string XML_ELEMENT_TABLE_TYPE = "TableType";
        public const string XML_ELEMENT_TABLE_FILTER = "TableFilter";
        public const string XML_ELEMENT_GAP_ANALYSIS_ATTRIBUTES = "GapAnalysisAttributes";
        public const string XML_ELEMENT_MESSAGE_ATTRIBUTES = "MessageAttributes";
        public const string XML_ELEMENT_SEGMENT_GROUP_LINK_ATTRIBUTES = "SegmentGroupLinkAttributes";
        public const string XML_ELEMENT_SEGMENT_ATTRIBUTES = "SegmentAttributes";
        public const string XML_ELEMENT_SEGMENT_LINK_ATTRIBUTES = "SegmentLinkAttributes";
        public const string XML_ELEMENT_DATA_TYPE_ATTRIBUTES = "DataTypeAttributes";
        public const string XML_ELEMENT_FIELD_LINK_ATTRIBUTES = "FieldLinkAttributes";
        public const string XML_ELEMENT_TABLE_ATTRIBUTES = "TableAttributes";
        public const string XML_ELEMENT_TABLE_ENTRY_ATTRIBUTES = "TableEntryAttributes";
        public const string XML_ELEMENT_DIFFERENCE_ATTRIBUTE_TYPE = "DifferenceAttributeType";
        public const string XML_ELEMENT_TRIGGER_EVENT_DIFFERENCE_FILTERS = "TriggerEventDifferenceFilters";
        public const string XML_ELEMENT_SEGMENT_DIFFERENCE_FILTERS = "SegmentDifferenceFilters";
        public const string XML_ELEMENT_FIELD_DIFFERENCE_FILTERS = "FieldDifferenceFilters";
        public const string XML_ELEMENT_TABLE_DIFFERENCE_FILTERS = "TableDifferenceFilters";
        public const string XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY = "GapAnalysisDifferenceFilterEntry";
        public const string XML_ELEMENT_VISIBLE_COLUMNS = "VisibleColumns";
        /// <summary>
        /// ArrayOfString and string are the element names XmlSerializer gives to a serialized list
        /// of strings, which is the shape ReadVisibleColumns expects.
        /// </summary>
        public const string XML_ELEMENT_ARRAY_OF_STRING = "ArrayOfString";
        public const string XML_ELEMENT_STRING = "string";

        /// <summary>
        /// The resource manager supplies the localized title and message text for every
        /// GenericException this reader throws.
        /// </summary>
        public GapAnalysisReader_v3_0(ResourceManager resourceManager)
        {
            ResourceManager = resourceManager;
        }

        public ResourceManager ResourceManager { get; private set; }

        /// <summary>
        /// Returns a model even when the reader is not on an element; in that case nothing is read
        /// and GapAnalysisFilter stays unset. Top-level children may appear in any order and any
        /// number of times, and a later occurrence overwrites what an earlier one set.
        /// </summary>
        public GapAnalysisModel ReadGapAnalysisModel(XmlReader reader)
        {
            GapAnalysisModel gapAnalysisModel = new GapAnalysisModel();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Must be captured before ReadStartElement, which moves the reader off the start
                // tag. An empty root such as <GapAnalysisProject/> has no end tag, so calling
                // ReadEndElement for it would throw.
                bool isEmpty = reader.IsEmptyElement;

                //read and skip GapAnalysisProject element: this is not stored in GapAnalysisModel
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // Created here for a non-empty root. The element, data and attribute readers
                    // also create it when it is null, because they can be reached with it unset.
                    gapAnalysisModel.GapAnalysisFilter = new GapAnalysisFilterModel();

                    // MoveToContent skips whitespace, comments and processing instructions. The
                    // loop stops on the root's end tag, which is the first non-element content
                    // node it reaches.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SENDING_SYSTEM_TYPE)
                        {
                            // The second argument to EnumUtil.TryParse is the fallback value for
                            // text that does not name an enum member, here Unspecified.
                            gapAnalysisModel.SendingSystemType = EnumUtil.TryParse<ComparisonSendingSystemType>(reader.ReadElementString(), ComparisonSendingSystemType.Unspecified);
                        }
                        else if (reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_OPTIONS)
                        {
                            gapAnalysisModel.GapAnalysisOptions = EnumUtil.TryParse<GapAnalysisOptions>(reader.ReadElementString(), GapAnalysisOptions.Unknown);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SELECTION_TYPE)
                        {
                            // ReadQuerySpecificationDefinition tests the value set here.
                            // SelectionType therefore has to come before QueryLibrarySpecification
                            // in the document, or the query element is read under whatever
                            // selection type the model held before.
                            gapAnalysisModel.SelectionType = EnumUtil.TryParse<Almevan.Shared.HL7.UI.Presentation.LogReferenceSelectionType>(reader.ReadElementString(), Almevan.Shared.HL7.UI.Presentation.LogReferenceSelectionType.Profile);
                        }
                        else if (reader.LocalName == XML_ELEMENT_REFERENCE_LIBRARY_SPECIFICATION)
                        {
                            // Resolves the element's Id into the reference library document and
                            // profile. This throws GenericException when the id cannot be
                            // resolved, which ends the whole load.
                            ReadReferenceSpecificationDefinition(reader, gapAnalysisModel);
                        }
                        else if (reader.LocalName == XML_ELEMENT_QUERY_LIBRARY_SPECIFICATION)
                        {
                            ReadQuerySpecificationDefinition(reader, gapAnalysisModel);
                        }
                        else if (reader.LocalName == XML_ELEMENT_FILE_MESSAGES)
                        {
                            // A top-level FileMessages element. The same list can also sit inside
                            // QueryLibrarySpecification, and each ReadFiles call replaces the
                            // dictionary, so the last list read wins.
                            ReadFiles(reader, gapAnalysisModel);
                        }
                        else if (reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_ELEMENTS)
                        {
                            ReadGapAnalysisElements(reader, gapAnalysisModel);
                        }
                        else if (reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_DATA)
                        {
                            ReadGapAnalysisData(reader, gapAnalysisModel);
                        }
                        else if (reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_ATTRIBUTES)
                        {
                            ReadGapAnalysisAttributes(reader, gapAnalysisModel);
                        }
                        else if (reader.LocalName == XML_ELEMENT_TRIGGER_EVENT_DIFFERENCE_FILTERS)
                        {
                            // All four difference filter lists share one reader. Each assignment
                            // replaces the list even when the element is empty, leaving an empty
                            // list in place.
                            gapAnalysisModel.TriggerEventDifferenceFilters = ReadDifferenceFilters(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEGMENT_DIFFERENCE_FILTERS)
                        {
                            gapAnalysisModel.SegmentDifferenceFilters = ReadDifferenceFilters(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_FIELD_DIFFERENCE_FILTERS)
                        {
                            gapAnalysisModel.FieldDifferenceFilters = ReadDifferenceFilters(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_TABLE_DIFFERENCE_FILTERS)
                        {
                            gapAnalysisModel.TableDifferenceFilters = ReadDifferenceFilters(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_VISIBLE_COLUMNS)
                        {
                            ReadGapAnalysisVisibleColumns(reader, gapAnalysisModel);
                        }
                        else
                        {
                            // Skip moves past the whole element including its children, so the
                            // loop resumes on the next sibling whatever the unknown element
                            // contains.
                            reader.Skip();
                        }
                    }

                    // Consumes </GapAnalysisProject>; the while loop above has already stopped on
                    // it.
                    reader.ReadEndElement();
                }
            }

            return gapAnalysisModel;
        }

        /// <summary>
        /// Checks for subscribers first because with no handlers attached the event field is null
        /// and invoking it would throw.
        /// </summary>
        protected void OnGapAnalysisLoading_Error(object sender, EventArgs e)
        {
            if (GapAnalysisLoading_Error != null)
            {
                GapAnalysisLoading_Error(sender, e);
            }
        }

        /// <summary>
        /// Loads the reference profile named by the Id attribute and ignores all children of the
        /// element. A missing or empty Id leaves ReferenceLibraryDocument and
        /// ReferenceSpecificationDefinition unset without an error.
        /// </summary>
        private void ReadReferenceSpecificationDefinition(XmlReader reader, GapAnalysisModel gapAnalysisModel)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                // The indexer returns null when the attribute is absent. Attributes can only be
                // read while the reader is still on the start tag, which is why this comes before
                // ReadStartElement.
                string id = reader[XML_ATTRIBUTE_ID];
                if (!String.IsNullOrEmpty(id))
                {
                    LibraryDocument libraryDocument;
                    SpecificationDefinition profile;

                    // Either both out values are non-null or this call throws, so both assignments
                    // below always receive resolved objects.
                    GetSpecificationDefinition(id, out libraryDocument, out profile);

                    gapAnalysisModel.ReferenceLibraryDocument = libraryDocument;

                    gapAnalysisModel.ReferenceSpecificationDefinition = profile;
                }

                //we are ready to read the profile definition
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    //skip the rest
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // The children are consumed rather than read, so the reader still ends
                        // past this element's end tag.
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// The element is read in one of two ways depending on the model's SelectionType. With
        /// Profile, the Id attribute is resolved as the query profile and every child is skipped.
        /// With LogFile, the Id is ignored and the delimiter regexes and the file list are read
        /// from the children. For example, Id="X" with SelectionType LogFile leaves
        /// QueryLibraryDocument unset but fills the three regex properties.
        /// </summary>
        private void ReadQuerySpecificationDefinition(XmlReader reader, GapAnalysisModel gapAnalysisModel)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                string id = reader[XML_ATTRIBUTE_ID];
                // Both conditions must hold; an empty Id under Profile leaves the query properties
                // unset without an error.
                if (!String.IsNullOrEmpty(id)
                    && gapAnalysisModel.SelectionType == Almevan.Shared.HL7.UI.Presentation.LogReferenceSelectionType.Profile)
                {
                    LibraryDocument libraryDocument;
                    SpecificationDefinition profile;

                    GetSpecificationDefinition(id, out libraryDocument, out profile);

                    gapAnalysisModel.QueryLibraryDocument = libraryDocument;

                    gapAnalysisModel.QuerySpecificationDefinition = profile;
                }

                //we are ready to read the profile definition
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Each of these branches also requires LogFile. Under any other selection
                        // type the same child elements fall through to Skip.
                        if (reader.LocalName == XML_ELEMENT_MESSAGE_BEGINNING_DELIMITER_REGEX
                            && gapAnalysisModel.SelectionType == Almevan.Shared.HL7.UI.Presentation.LogReferenceSelectionType.LogFile)
                        {
                            // ReadElementString returns the element's text and moves past its end
                            // tag. An empty element gives an empty string, not null.
                            gapAnalysisModel.MessageBeginningDelimiterRegex = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_MESSAGE_ENDING_DELIMITER_REGEX
                                 && gapAnalysisModel.SelectionType == Almevan.Shared.HL7.UI.Presentation.LogReferenceSelectionType.LogFile)
                        {
                            gapAnalysisModel.MessageEndingDelimiterRegex = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEGMENT_ENDING_DELIMITER_REGEX
                                 && gapAnalysisModel.SelectionType == Almevan.Shared.HL7.UI.Presentation.LogReferenceSelectionType.LogFile)
                        {
                            gapAnalysisModel.SegmentEndingDelimiterRegex = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_FILE_MESSAGES
                                 && gapAnalysisModel.SelectionType == Almevan.Shared.HL7.UI.Presentation.LogReferenceSelectionType.LogFile)
                        {
                            // The file list read here goes through the same checks as the
                            // top-level list, so a log-file query whose files are all missing
                            // stops the load.
                            ReadFiles(reader, gapAnalysisModel);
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
        /// Fills FileMessages with one entry per resolvable File element, each mapped to a null
        /// message list. The dictionary is replaced before the position check, so if the reader is
        /// not on an element or the list is empty, the count check below throws.
        /// </summary>
        private void ReadFiles(XmlReader reader, GapAnalysisModel gapAnalysisModel)
        {
            // Counts every File element, including those with empty text or an unresolvable
            // target. Comparing it with the dictionary count tells partial success apart from full
            // success.
            int fileCount = 0;
            gapAnalysisModel.FileMessages = new Dictionary<OpenSaveEntry, List<string>>();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_FILE)
                        {
                            fileCount++;
                            // Read before ReadElementString, which moves past the element and its
                            // attributes. TryParseBool decides between a library document id and a
                            // file system path.
                            bool useLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
                            string file = reader.ReadElementString();

                            // Empty text is never looked up; it is treated like a file that was
                            // not found.
                            OpenSaveEntry openSaveEntry = !String.IsNullOrEmpty(file) ? GetFile(useLibrary, file) : null;
                            if (openSaveEntry != null)
                            {
                                // Dictionary.Add throws on a key equal to one already added.
                                // Whether two File elements naming the same target give equal keys
                                // depends on OpenSaveEntry's equality.
                                gapAnalysisModel.FileMessages.Add(openSaveEntry, null);
                            }
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            // Zero usable files is fatal. For example, three File elements that all fail to
            // resolve give a count of 0 and this exception.
            if (gapAnalysisModel.FileMessages.Count == 0)
            {
                string title = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadHL7FilesError");
                string message = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadHL7FilesError");
                throw new GenericException(title, message);
            }

            //some files are not found, the warning must be shown to the user 
            if (fileCount != gapAnalysisModel.FileMessages.Count)
            {
                OnGapAnalysisLoading_Error(this, null);
            }
        }

        /// <summary>
        /// Rebuilds the saved message tree only when the element has content. An empty
        /// &lt;GapAnalysisElements/&gt; leaves SavedMsgTypeNodes as it was.
        /// </summary>
        private void ReadGapAnalysisElements(XmlReader reader, GapAnalysisModel gapAnalysisModel)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    if (gapAnalysisModel.GapAnalysisFilter == null)
                    {
                        gapAnalysisModel.GapAnalysisFilter = new GapAnalysisFilterModel();
                    }

                    // Replaced rather than appended to, so a second GapAnalysisElements element
                    // discards the nodes read by the first.
                    gapAnalysisModel.GapAnalysisFilter.SavedMsgTypeNodes = new List<MsgTypeNode>();
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_MESSAGE_TYPE)
                        {
                            gapAnalysisModel.GapAnalysisFilter.SavedMsgTypeNodes.Add(ReadMessageType(reader));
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
        /// Same shape as ReadGapAnalysisElements, but for the table tree: SavedTableTypeNodes is
        /// replaced only when the element has content.
        /// </summary>
        private void ReadGapAnalysisData(XmlReader reader, GapAnalysisModel gapAnalysisModel)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    if (gapAnalysisModel.GapAnalysisFilter == null)
                    {
                        gapAnalysisModel.GapAnalysisFilter = new GapAnalysisFilterModel();
                    }

                    gapAnalysisModel.GapAnalysisFilter.SavedTableTypeNodes = new List<TableTypeNode>();
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_TABLE_TYPE)
                        {
                            gapAnalysisModel.GapAnalysisFilter.SavedTableTypeNodes.Add(ReadTableType(reader));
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
        /// Each recognised child wraps a list of DifferenceAttributeType values and is passed to
        /// the matching Add method on the filter. Repeated children cause repeated Add calls, so
        /// how they combine is decided by GapAnalysisFilterModel.
        /// </summary>
        private void ReadGapAnalysisAttributes(XmlReader reader, GapAnalysisModel gapAnalysisModel)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    if (gapAnalysisModel.GapAnalysisFilter == null)
                    {
                        gapAnalysisModel.GapAnalysisFilter = new GapAnalysisFilterModel();
                    }

                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_MESSAGE_ATTRIBUTES)
                        {
                            gapAnalysisModel.GapAnalysisFilter.AddMessageAttributes(ReadDifferenceAttributes(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEGMENT_GROUP_LINK_ATTRIBUTES)
                        {
                            gapAnalysisModel.GapAnalysisFilter.AddSegmentGroupLinkAttributes(ReadDifferenceAttributes(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEGMENT_ATTRIBUTES)
                        {
                            gapAnalysisModel.GapAnalysisFilter.AddSegmentAttributes(ReadDifferenceAttributes(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEGMENT_LINK_ATTRIBUTES)
                        {
                            gapAnalysisModel.GapAnalysisFilter.AddSegmentLinkAttributes(ReadDifferenceAttributes(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATA_TYPE_ATTRIBUTES)
                        {
                            gapAnalysisModel.GapAnalysisFilter.AddDataTypeAttributes(ReadDifferenceAttributes(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_FIELD_LINK_ATTRIBUTES)
                        {
                            gapAnalysisModel.GapAnalysisFilter.AddFieldLinkAttributes(ReadDifferenceAttributes(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_TABLE_ATTRIBUTES)
                        {
                            gapAnalysisModel.GapAnalysisFilter.AddTableAttributes(ReadDifferenceAttributes(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_TABLE_ENTRY_ATTRIBUTES)
                        {
                            gapAnalysisModel.GapAnalysisFilter.AddTableEntryAttributes(ReadDifferenceAttributes(reader));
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
        /// Builds one root of the saved message tree from Name and SelectionType, then its
        /// MessageFilter children. A missing or unrecognised SelectionType falls back to
        /// MarkedForChild. It returns null only when the reader is not on an element, which the
        /// caller's LocalName check rules out.
        /// </summary>
        private MsgTypeNode ReadMessageType(XmlReader reader)
        {
            MsgTypeNode msgTypeNode = null;
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                string name = reader[XML_ATTRIBUTE_NAME];
                SelectionType selectionType = EnumUtil.TryParse<SelectionType>(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.MarkedForChild);
                msgTypeNode = new MsgTypeNode(name, selectionType);

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_MESSAGE_FILTER)
                        {
                            // Each child receives its parent through the constructor and is also
                            // added to the parent's list, so the tree can be walked in both
                            // directions.
                            msgTypeNode.MessageFilterNodes.Add(ReadMessageFilter(reader, msgTypeNode));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return msgTypeNode;
        }

        /// <summary>
        /// Second level of the message tree. Name and SelectionType come from attributes, and each
        /// SegmentLinkFilter child is read recursively with this node as its parent.
        /// </summary>
        private MessageFilterNode ReadMessageFilter(XmlReader reader, BaseNode parent)
        {
            MessageFilterNode messageFilterNode = null;
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                string name = reader[XML_ATTRIBUTE_NAME];
                SelectionType selectionType = EnumUtil.TryParse<SelectionType>(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.MarkedForChild);
                messageFilterNode = new MessageFilterNode(parent, name, selectionType);

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SEGMENT_LINK_FILTER)
                        {
                            messageFilterNode.SegmentLinkFilterNodes.Add(ReadSegmentLinkFilter(reader, messageFilterNode));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return messageFilterNode;
        }

        /// <summary>
        /// A SegmentLinkFilter may contain further SegmentLinkFilter elements and FieldLinkFilter
        /// elements, so this recurses once per level of nesting and keeps both kinds in separate
        /// child lists.
        /// </summary>
        private SegmentLinkFilterNode ReadSegmentLinkFilter(XmlReader reader, BaseNode parent)
        {
            SegmentLinkFilterNode segmentLinkFilterNode = null;
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                string name = reader[XML_ATTRIBUTE_NAME];
                SelectionType selectionType = EnumUtil.TryParse<SelectionType>(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.MarkedForChild);
                segmentLinkFilterNode = new SegmentLinkFilterNode(parent, name, selectionType);

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SEGMENT_LINK_FILTER)
                        {
                            segmentLinkFilterNode.SegmentLinkFilterNodes.Add(ReadSegmentLinkFilter(reader, segmentLinkFilterNode));

                        }
                        else if (reader.LocalName == XML_ELEMENT_FIELD_LINK_FILTER)
                        {
                            //the parent is not a tree node, but the segment node
                            segmentLinkFilterNode.FieldLinkFilterNodes.Add(ReadFieldLinkFilter(reader, segmentLinkFilterNode));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return segmentLinkFilterNode;
        }

        /// <summary>
        /// Unlike the other nodes, this one is labelled by the Description attribute rather than
        /// Name. Nested FieldLinkFilter elements are read recursively into FieldLinkFilterNodes.
        /// </summary>
        private FieldLinkFilterNode ReadFieldLinkFilter(XmlReader reader, BaseNode parent)
        {
            FieldLinkFilterNode fieldLinkFilterNode = null;
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                string description = reader[XML_ATTRIBUTE_DESCRIPTION];
                SelectionType selectionType = EnumUtil.TryParse<SelectionType>(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.MarkedForChild);
                fieldLinkFilterNode = new FieldLinkFilterNode(parent, description, selectionType);

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_FIELD_LINK_FILTER)
                        {

                            fieldLinkFilterNode.FieldLinkFilterNodes.Add(ReadFieldLinkFilter(reader, fieldLinkFilterNode));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return fieldLinkFilterNode;
        }

        /// <summary>
        /// Builds one root of the saved table tree from Name and SelectionType and adds a
        /// TableFilter child for each TableFilter element.
        /// </summary>
        private TableTypeNode ReadTableType(XmlReader reader)
        {
            TableTypeNode tableTypeNode = null;
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                string name = reader[XML_ATTRIBUTE_NAME];
                SelectionType selectionType = EnumUtil.TryParse<SelectionType>(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.MarkedForChild);
                tableTypeNode = new TableTypeNode(name, selectionType);

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_TABLE_FILTER)
                        {
                            tableTypeNode.TableFilterNodes.Add(ReadTableFilter(reader, tableTypeNode));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return tableTypeNode;
        }

        /// <summary>
        /// A leaf node that carries both Name and Description. Any child elements are consumed so
        /// that the reader still ends past this element.
        /// </summary>
        private TableFilterNode ReadTableFilter(XmlReader reader, BaseNode parent)
        {
            TableFilterNode tableFilterNode = null;
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                string name = reader[XML_ATTRIBUTE_NAME];
                string description = reader[XML_ATTRIBUTE_DESCRIPTION];
                SelectionType selectionType = EnumUtil.TryParse<SelectionType>(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.MarkedForChild);
                tableFilterNode = new TableFilterNode(parent, name, description, selectionType);

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    //nothing to parse, but read the subnodes
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }

            return tableFilterNode;
        }

        /// <summary>
        /// Converts the text of each DifferenceAttributeType child with
        /// DifferenceAttributeType.Read. An empty or missing wrapper yields an empty list, never
        /// null.
        /// </summary>
        private List<DifferenceAttributeType> ReadDifferenceAttributes(XmlReader reader)
        {
            List<DifferenceAttributeType> attributes = new List<DifferenceAttributeType>();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DIFFERENCE_ATTRIBUTE_TYPE)
                        {
                            attributes.Add(DifferenceAttributeType.Read(reader.ReadElementString()));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return attributes;
        }

        private List<GapAnalysisDifferenceFilterEntry> ReadDifferenceFilters(XmlReader reader)
        {
            // Always returns a list, empty when the wrapper has no entries, so the model's filter
            // properties are never set to null by this reader.
            List<GapAnalysisDifferenceFilterEntry> fitlers = new List<GapAnalysisDifferenceFilterEntry>();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY)
                        {
                            GapAnalysisDifferenceFilterEntry filter = new GapAnalysisDifferenceFilterEntry();
                            // The entry reads its own element. The loop depends on ReadXml leaving
                            // the reader past that entry's end tag, or the next MoveToContent
                            // would land inside or on the same entry.
                            filter.ReadXml(reader);

                            fitlers.Add(filter);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return fitlers;
        }

        /// <summary>
        /// The arrays are assigned by position: the first ArrayOfString goes to trigger events, the
        /// second to segments, the third to fields and the fourth to tables. A fifth or later array
        /// is read and discarded. With only two arrays, Field and Table visible columns keep their
        /// earlier values. Other elements between arrays do not advance the index.
        /// </summary>
        private void ReadGapAnalysisVisibleColumns(XmlReader reader, GapAnalysisModel gapAnalysisModel)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    int visibleColumnsIndex = 0;
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ARRAY_OF_STRING)
                        {
                            HashSet<string> visibleColumns = ReadVisibleColumns(reader);
                            if (visibleColumnsIndex == 0)
                            {
                                gapAnalysisModel.TriggerEventVisibleColumns = visibleColumns;
                            }
                            else if (visibleColumnsIndex == 1)
                            {
                                gapAnalysisModel.SegmentVisibleColumns = visibleColumns;
                            }
                            else if (visibleColumnsIndex == 2)
                            {
                                gapAnalysisModel.FieldVisibleColumns = visibleColumns;
                            }
                            else if (visibleColumnsIndex == 3)
                            {
                                gapAnalysisModel.TableVisibleColumns = visibleColumns;
                            }

                            visibleColumnsIndex++;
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
        /// Collects the text of each string child into a set, so duplicates collapse: A, B, A gives
        /// two entries. An empty &lt;string/&gt; adds the empty string.
        /// </summary>
        private HashSet<string> ReadVisibleColumns(XmlReader reader)
        {
            HashSet<string> visibleColumns = new HashSet<string>();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_STRING)
                        {
                            visibleColumns.Add(reader.ReadElementString());
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return visibleColumns;
        }

        /// <summary>
        /// Looks the id up twice, once in the adapter's library for the document and once through
        /// DocumentLibraryHL7Util for the specification, and requires both. A null from either, or
        /// a ServerAdapterException from the library calls, is reported as the same
        /// GenericException, so callers see a single failure kind for an unloadable profile.
        /// </summary>
        private void GetSpecificationDefinition(string id, out LibraryDocument libraryDocument, out SpecificationDefinition specificationDefinition)
        {
            try
            {
                Library library = Adapter.Instance.ReuseOrGetLibrary();
                libraryDocument = library.GetDocumentById(id);

                specificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(id);

                // One lookup can succeed while the other fails. Without this check a half-resolved
                // profile would be stored in the model.
                if (libraryDocument == null || specificationDefinition == null)
                {
                    string title = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                    string message = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                    throw new GenericException(title, message);
                }
            }
            catch (Almevan.ServerAdapter.ServerAdapterException)
            {
                string title = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                string message = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                throw new GenericException(title, message);
            }
        }

        /// <summary>
        /// Turns a File element's text into an OpenSaveEntry. With useLibrary set, the text is a
        /// library document id; otherwise it is a file system path whose existence is checked. A
        /// null return means not found, and ReadFiles counts that as a missing file rather than
        /// throwing.
        /// </summary>
        private OpenSaveEntry GetFile(bool useLibrary, string file)
        {
            if (useLibrary)
            {
                Library library = Adapter.Instance.ReuseOrGetLibrary();

                LibraryDocument libraryDocument = library.GetDocumentById(file);

                if (libraryDocument != null)
                {
                    return DocumentLibraryUtil.Instance.GetOpenSaveEntry(libraryDocument);
                }
            }
            else
            {
                // A relative path is resolved by FileInfo against the process's current directory,
                // so the same project file can resolve differently depending on where the program
                // runs.
                System.IO.FileInfo fi = new System.IO.FileInfo(file);
                if (fi.Exists)
                {
                    return new OpenSaveEntry(file);
                }
            }

            // Reached for an unknown library id or a path that does not exist.
            return null;
        }
    }
}
