/*
 * Rebuilds a GapAnalysisModel from a saved project's XML by walking an XmlReader forward, one
 * element at a time. ReadGapAnalysisModel dispatches each child of the root by local name to a
 * private reader. Each such reader consumes exactly that element and leaves the cursor on whatever
 * follows, so the dispatch loop can continue; unrecognised elements are skipped. Profile ids are
 * resolved through the server adapter's document library, and file references through either the
 * library or the local file system. An unresolvable profile or an empty file list aborts the load
 * with a localized GenericException, while a partly resolved file list only raises the
 * GapAnalysisLoading_Error event.
 */
#region Using statements
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Xml;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Util;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;
#endregion

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Holds no state besides the ResourceManager and the event's subscribers; everything gathered
    /// during a load goes into the GapAnalysisModel being filled.
    /// </summary>
    public class GapAnalysisReader_v3_4 : IGapAnalysisReader
    {
        #region Constants

        #region XML Constants

        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        /// <summary>
        /// The same "SelectionType" string names an attribute on tree nodes and, through
        /// XML_ELEMENT_SELECTION_TYPE, a child element of the root.
        /// </summary>
        public const string XML_ATTRIBUTE_SELECTION_TYPE = "SelectionType";

        /// <summary>
        /// Element names are compared with XmlReader.LocalName, so a namespace prefix on an element
        /// does not affect matching.
        /// </summary>
        public const string XML_ELEMENT_GAP_ANALYSIS_PROJECT = "GapAnalysisProject";
        public const string XML_ELEMENT_SENDING_SYSTEM_TYPE = "SendingSystemType";
        public const string XML_ELEMENT_GAP_ANALYSIS_OPTIONS = "GapAnalysisOptions";
        public const string XML_ELEMENT_SELECTION_TYPE = "SelectionType";
        public const string XML_ELEMENT_REFERENCE_LIBRARY_DOCUMENT = "ReferenceLibraryDocument";
        public const string XML_ELEMENT_QUERY_LIBRARY_DOCUMENT = "QueryLibraryDocument";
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
        /// Each ArrayOfString under VisibleColumns holds one column set, with one string element
        /// per column name.
        /// </summary>
        public const string XML_ELEMENT_ARRAY_OF_STRING = "ArrayOfString";
        public const string XML_ELEMENT_STRING = "string";

        #endregion XML Constants

        #endregion Constants

        /// <summary>
        /// The resource manager supplies the localized titles and messages for the
        /// GenericExceptions this reader throws.
        /// </summary>
        public GapAnalysisReader_v3_4(ResourceManager resourceManager)
        {
            ResourceManager = resourceManager;
        }

        #region IGapAnalysisReader Members

        /// <summary>
        /// Raised with null EventArgs when some File entries of a FileMessages element could not be
        /// resolved but at least one could; the load then continues with the resolved ones.
        /// </summary>
        public event EventHandler<EventArgs> GapAnalysisLoading_Error;

        /// <summary>
        /// Set only by the constructor and passed to ResourceUtil.GetResource for each localized
        /// exception title and message.
        /// </summary>
        public ResourceManager ResourceManager { get; private set; }

        /// <summary>
        /// Expects the reader positioned on or before the root element, and does not check the
        /// root's name. On return the reader sits after the root's end tag. Children may come in
        /// any order with one exception: SelectionType must precede QueryLibraryDocument, because
        /// that reader branches on the value already stored in the model.
        /// </summary>
        public GapAnalysisModel ReadGapAnalysisModel(XmlReader reader)
        {
            // Returned even when nothing is read, so callers get a model rather than null; for a
            // missing or empty root it carries only what its constructor sets.
            var gapAnalysisModel = new GapAnalysisModel();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves past the start tag. An empty root such as
                // <X/> has no end tag, so calling ReadEndElement for it would throw.
                var isEmptyElement = reader.IsEmptyElement;

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // Created up front so the Elements, Data and Attributes readers below find a
                    // filter to fill; they also create one themselves if it is missing.
                    gapAnalysisModel.GapAnalysisFilter = new GapAnalysisFilterModel();
                    // MoveToContent skips whitespace and comments; the loop stops at the root's
                    // end tag, which is not an element node.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SENDING_SYSTEM_TYPE)
                        {
                            // Each enum element replaces the model's value, so if the element
                            // repeats, the last one wins.
                            gapAnalysisModel.SendingSystemType = EnumUtil.TryParse(reader.ReadElementString(), ComparisonSendingSystemType.Unspecified);
                        }
                        else if (reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_OPTIONS)
                        {
                            gapAnalysisModel.GapAnalysisOptions = EnumUtil.TryParse(reader.ReadElementString(), GapAnalysisOptions.None);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SELECTION_TYPE)
                        {
                            gapAnalysisModel.SelectionType = EnumUtil.TryParse(reader.ReadElementString(), LogReferenceSelectionType.Specification);
                        }
                        else if (reader.LocalName == XML_ELEMENT_REFERENCE_LIBRARY_DOCUMENT)
                        {
                            // Each Read helper consumes its whole element, including descendants,
                            // and that is what advances this loop to the next sibling.
                            ReadReferenceSpecificationDefinition(reader, gapAnalysisModel);
                        }
                        else if (reader.LocalName == XML_ELEMENT_QUERY_LIBRARY_DOCUMENT)
                        {
                            ReadQuerySpecificationDefinition(reader, gapAnalysisModel);
                        }
                        else if (reader.LocalName == XML_ELEMENT_FILE_MESSAGES)
                        {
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
                            // The four difference filter lists share one reader; only the target
                            // property differs.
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
                            // Unknown elements are passed over together with their whole subtree,
                            // so projects with extra content still load.
                            reader.Skip();
                        }
                    }
                    // Consumes the root's end tag.
                    reader.ReadEndElement();
                }
            }
            return gapAnalysisModel;
        }

        #endregion IGapAnalysisReader Members

        #region Event Handlers

        /// <summary>
        /// The null check keeps raising the event harmless when nobody has subscribed.
        /// </summary>
        protected void OnGapAnalysisLoading_Error(object sender, EventArgs e)
        {
            if (GapAnalysisLoading_Error != null)
            {
                GapAnalysisLoading_Error(sender, e);
            }
        }

        #endregion // Event Handlers

        /// <summary>
        /// Resolves the reference profile from the Id attribute; this element's children carry
        /// nothing used here and are skipped. A missing or empty Id leaves the model's reference
        /// fields as they were, and an unresolvable one throws from GetSpecificationDefinition.
        /// </summary>
        private void ReadReferenceSpecificationDefinition(XmlReader reader, GapAnalysisModel gapAnalysisModel)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                // Attributes have to be read while the reader is still on the start tag; after
                // ReadStartElement they are no longer reachable.
                var id = reader[XML_ATTRIBUTE_ID];
                if (!string.IsNullOrEmpty(id))
                {
                    LibraryDocument libraryDocument;
                    SpecificationDefinition specificationDefinition;
                    GetSpecificationDefinition(id, out libraryDocument, out specificationDefinition);
                    gapAnalysisModel.ReferenceLibraryDocument = libraryDocument;
                    gapAnalysisModel.ReferenceSpecificationDefinition = specificationDefinition;
                }

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    // Consumes this element's end tag, which exists only when the element was not
                    // empty, matching the flag captured above.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// The query side is either a profile or a set of log files, chosen by the model's
        /// SelectionType as read earlier. With Specification, the Id is resolved like the reference
        /// profile and all children are skipped. With LogDirectory, the Id is ignored and the three
        /// delimiter regexes and the FileMessages list are read from the children. For example,
        /// LogDirectory with a FileMessages child leaves QuerySpecificationDefinition untouched and
        /// fills FileMessages. Any other selection value reads nothing from this element.
        /// </summary>
        private void ReadQuerySpecificationDefinition(XmlReader reader, GapAnalysisModel gapAnalysisModel)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                var id = reader[XML_ATTRIBUTE_ID];
                if (!string.IsNullOrEmpty(id) && gapAnalysisModel.SelectionType == LogReferenceSelectionType.Specification)
                {
                    LibraryDocument libraryDocument;
                    SpecificationDefinition specificationDefinition;
                    GetSpecificationDefinition(id, out libraryDocument, out specificationDefinition);
                    gapAnalysisModel.QueryLibraryDocument = libraryDocument;
                    gapAnalysisModel.QuerySpecificationDefinition = specificationDefinition;
                }

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Each delimiter element is honoured only for log directory selection; in
                        // specification mode it falls through to Skip.
                        if (reader.LocalName == XML_ELEMENT_MESSAGE_BEGINNING_DELIMITER_REGEX && gapAnalysisModel.SelectionType == LogReferenceSelectionType.LogDirectory)
                        {
                            gapAnalysisModel.MessageBeginningDelimiterRegex = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_MESSAGE_ENDING_DELIMITER_REGEX && gapAnalysisModel.SelectionType == LogReferenceSelectionType.LogDirectory)
                        {
                            gapAnalysisModel.MessageEndingDelimiterRegex = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEGMENT_ENDING_DELIMITER_REGEX && gapAnalysisModel.SelectionType == LogReferenceSelectionType.LogDirectory)
                        {
                            gapAnalysisModel.SegmentEndingDelimiterRegex = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_FILE_MESSAGES && gapAnalysisModel.SelectionType == LogReferenceSelectionType.LogDirectory)
                        {
                            // Shares ReadFiles with the top-level FileMessages element, so a
                            // second FileMessages anywhere in the project replaces the file list
                            // built by the first.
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
        /// Builds the file list from File children, each holding either a library document id
        /// (UseLibrary true) or a file system path. Resolved entries go into FileMessages with a
        /// null segment list, and unresolved ones are counted but dropped. Example: with three File
        /// elements where one path no longer exists, Count is 2 against a tally of 3, so the event
        /// is raised and loading goes on. If all three fail, Count is 0 and a GenericException is
        /// thrown instead, without the event.
        /// </summary>
        private void ReadFiles(XmlReader reader, GapAnalysisModel gapAnalysisModel)
        {
            var nbFilesInFileXml = 0;
            // Reset on every call, even for an empty or missing element, so the zero-count check
            // below concerns this element alone.
            gapAnalysisModel.FileMessages = new Dictionary<OpenSaveEntry, List<string>>();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_FILE)
                        {
                            // Counted before resolution so the tally includes empty and
                            // unresolvable entries, which is what the mismatch check below
                            // compares against.
                            nbFilesInFileXml++;
                            var useLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
                            // ReadElementString returns the text and moves past the File end tag,
                            // which is why the UseLibrary attribute is fetched first.
                            var file = reader.ReadElementString();
                            // Empty text is never looked up and counts as a failed entry.
                            var elm = !string.IsNullOrEmpty(file) ? GetFile(useLibrary, file) : null;
                            if (elm != null)
                            {
                                // Dictionary.Add throws ArgumentException when two resolved
                                // entries are equal keys under OpenSaveEntry's equality, so
                                // listing the same file twice can stop the load.
                                gapAnalysisModel.FileMessages.Add(elm, null); // Add when we don't need segments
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

            // Also reached when the FileMessages element is empty or has no File children, since
            // the dictionary was just reset.
            if (gapAnalysisModel.FileMessages.Count == 0)
            {
                var title = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadHL7FilesError");
                var msg = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadHL7FilesError");
                // Propagates through the nested readers, so the whole load ends here and the
                // partly built model is not returned.
                throw new GenericException(title, msg);
            }

            // Only reached when at least one file resolved; a shortfall is reported through the
            // event rather than by an exception.
            if (nbFilesInFileXml != gapAnalysisModel.FileMessages.Count)
            {
                OnGapAnalysisLoading_Error(this, null);
            }
        }

        /// <summary>
        /// Reads the saved message tree: each MessageType child becomes one MsgTypeNode with its
        /// filters nested beneath it. An empty element leaves SavedMsgTypeNodes as it was.
        /// </summary>
        private void ReadGapAnalysisElements(XmlReader reader, GapAnalysisModel gapAnalysisModel)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    if (gapAnalysisModel.GapAnalysisFilter == null)
                    {
                        gapAnalysisModel.GapAnalysisFilter = new GapAnalysisFilterModel();
                    }
                    // Replaced rather than appended to, so when GapAnalysisElements repeats, only
                    // the last one's nodes are kept.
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
        /// Same shape as ReadGapAnalysisElements, for table type nodes under GapAnalysisData.
        /// </summary>
        private void ReadGapAnalysisData(XmlReader reader, GapAnalysisModel gapAnalysisModel)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    if (gapAnalysisModel.GapAnalysisFilter == null)
                    {
                        gapAnalysisModel.GapAnalysisFilter = new GapAnalysisFilterModel();
                    }
                    // Replaced rather than appended to, as with the message type nodes.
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
        /// Each recognised child holds a list of DifferenceAttributeType values and is handed to
        /// the matching Add method of the filter; unlike the node lists, nothing is reset here
        /// first.
        /// </summary>
        private void ReadGapAnalysisAttributes(XmlReader reader, GapAnalysisModel gapAnalysisModel)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // Created only for a non-empty element, as in the two readers above.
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
        /// Builds one message type node and its MessageFilter children, each created with this node
        /// as parent.
        /// </summary>
        private MsgTypeNode ReadMessageType(XmlReader reader)
        {
            MsgTypeNode msgTypeNode = null;
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                // Name and SelectionType are read before ReadStartElement, since the start tag's
                // attributes are gone after it.
                var name = reader[XML_ATTRIBUTE_NAME];
                var selectionType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.None);
                msgTypeNode = new MsgTypeNode(name, selectionType);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_MESSAGE_FILTER)
                        {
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
            // Null only if the reader was not on an element, which cannot happen through
            // ReadGapAnalysisElements because that caller enters only on a MessageType element.
            return msgTypeNode;
        }

        /// <summary>
        /// Builds a message filter node under the given parent and reads its SegmentLinkFilter
        /// children into it.
        /// </summary>
        private MessageFilterNode ReadMessageFilter(XmlReader reader, BaseNode parent)
        {
            MessageFilterNode messageFilterNode = null;
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                var name = reader[XML_ATTRIBUTE_NAME];
                var selectionType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.None);
                messageFilterNode = new MessageFilterNode(parent, name, selectionType);

                reader.ReadStartElement();
                if (!isEmptyElement)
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
        /// Segment link filters nest recursively. A SegmentLinkFilter may hold further
        /// SegmentLinkFilter elements as well as FieldLinkFilter elements, and each child is built
        /// with this node as parent. The resulting tree therefore follows the XML nesting, with one
        /// call frame per level.
        /// </summary>
        private SegmentLinkFilterNode ReadSegmentLinkFilter(XmlReader reader, BaseNode parent)
        {
            SegmentLinkFilterNode segmentLinkFilterNode = null;
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                var name = reader[XML_ATTRIBUTE_NAME];
                var selectionType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.None);
                segmentLinkFilterNode = new SegmentLinkFilterNode(parent, name, selectionType);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SEGMENT_LINK_FILTER)
                        {
                            segmentLinkFilterNode.SegmentLinkFilterNodes.Add(ReadSegmentLinkFilter(reader, segmentLinkFilterNode));
                        }
                        else if (reader.LocalName == XML_ELEMENT_FIELD_LINK_FILTER)
                        {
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
        /// Field link filters nest recursively in the same way, but hold only further
        /// FieldLinkFilter children.
        /// </summary>
        private FieldLinkFilterNode ReadFieldLinkFilter(XmlReader reader, BaseNode parent)
        {
            FieldLinkFilterNode fieldLinkFilterNode = null;
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                // The node's name comes from the Description attribute, not from Name as for the
                // other node kinds.
                var name = reader[XML_ATTRIBUTE_DESCRIPTION];
                var selectionType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.None);
                fieldLinkFilterNode = new FieldLinkFilterNode(parent, name, selectionType);

                reader.ReadStartElement();
                if (!isEmptyElement)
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
        /// Builds one table type node with its TableFilter children, each parented to this node.
        /// </summary>
        private TableTypeNode ReadTableType(XmlReader reader)
        {
            TableTypeNode tableTypeNode = null;
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                var name = reader[XML_ATTRIBUTE_NAME];
                var selectionType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.None);
                tableTypeNode = new TableTypeNode(name, selectionType);

                reader.ReadStartElement();
                if (!isEmptyElement)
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
        /// Table filter nodes are leaves: they take both Name and Description, and any child
        /// elements are skipped.
        /// </summary>
        private TableFilterNode ReadTableFilter(XmlReader reader, BaseNode parent)
        {
            TableFilterNode tableFilterNode = null;
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                var name = reader[XML_ATTRIBUTE_NAME];
                var description = reader[XML_ATTRIBUTE_DESCRIPTION];
                var selectionType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.None);
                tableFilterNode = new TableFilterNode(parent, name, description, selectionType);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // There should be no TableFilter childrens for TableTypes
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Any children present are discarded with their subtrees; nothing under a
                        // table filter is kept.
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
            return tableFilterNode;
        }

        /// <summary>
        /// Collects the text of each DifferenceAttributeType child in document order, converted by
        /// DifferenceAttributeType.Read. An empty or missing element gives an empty list, not null.
        /// </summary>
        private List<DifferenceAttributeType> ReadDifferenceAttributes(XmlReader reader)
        {
            var attributes = new List<DifferenceAttributeType>();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DIFFERENCE_ATTRIBUTE_TYPE)
                        {
                            // ReadElementString requires the element to hold text only; a child
                            // element inside makes it throw.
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

        /// <summary>
        /// Returns a new list on each call, empty for an empty element, so the model property it is
        /// assigned to is replaced rather than merged.
        /// </summary>
        private List<GapAnalysisDifferenceFilterEntry> ReadDifferenceFilters(XmlReader reader)
        {
            var filters = new List<GapAnalysisDifferenceFilterEntry>();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY)
                        {
                            var filter = new GapAnalysisDifferenceFilterEntry();
                            // ReadXml must consume the whole entry element, because the loop
                            // relies on it to advance; an entry that left the reader on its own
                            // start tag would be read again without end.
                            filter.ReadXml(reader);
                            filters.Add(filter);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
            return filters;
        }

        /// <summary>
        /// Column sets are matched by position, not by name: the first ArrayOfString goes to
        /// trigger events, the second to segments, the third to fields and the fourth to tables. A
        /// fifth or later set is still read, to move the reader past it, and then discarded. With
        /// only two arrays, the field and table properties keep whatever they held before.
        /// </summary>
        private void ReadGapAnalysisVisibleColumns(XmlReader reader, GapAnalysisModel gapAnalysisModel)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // Counts ArrayOfString elements only, so other elements between them do not
                    // shift the positions.
                    var i = 0;
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ARRAY_OF_STRING)
                        {
                            // Read before the index test so that surplus arrays are consumed too.
                            var columns = ReadVisibleColumns(reader);
                            if (i == 0)
                            {
                                gapAnalysisModel.TriggerEventVisibleColumns = columns;
                            }
                            else if (i == 1)
                            {
                                gapAnalysisModel.SegmentVisibleColumns = columns;
                            }
                            else if (i == 2)
                            {
                                gapAnalysisModel.FieldVisibleColumns = columns;
                            }
                            else if (i == 3)
                            {
                                gapAnalysisModel.TableVisibleColumns = columns;
                            }
                            i++;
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
        /// Returns a set, so repeated names collapse: the strings "A", "A", "B" give a set of two.
        /// </summary>
        private HashSet<string> ReadVisibleColumns(XmlReader reader)
        {
            var columnNames = new HashSet<string>();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_STRING)
                        {
                            // Same text-only rule as above; an empty string element adds the empty
                            // string to the set.
                            columnNames.Add(reader.ReadElementString());
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
            return columnNames;
        }

        /// <summary>
        /// Looks the same id up twice, once as a library document and once as a specification
        /// definition, and requires both. Either one missing, or a ServerAdapterException from the
        /// library, ends in the same localized GenericException. The GenericException thrown inside
        /// the try passes the catch below untouched because it is not a ServerAdapterException, and
        /// other exception types propagate unchanged.
        /// </summary>
        private void GetSpecificationDefinition(string id, out LibraryDocument libraryDocument, out SpecificationDefinition specificationDefinition)
        {
            try
            {
                // The library is fetched through ReuseOrGetLibrary on every lookup, here and for
                // each library file in GetFile.
                var library = Adapter.Instance.ReuseOrGetLibrary();
                libraryDocument = library.GetDocumentById(id);
                // Resolved from the id alone, independent of the library document found on the
                // line above.
                specificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(id);

                if (libraryDocument == null || specificationDefinition == null)
                {
                    var title = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                    var msg = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                    throw new GenericException(title, msg);
                }
            }
            catch (ServerAdapterException)
            {
                // The adapter's exception is not attached to the new one, so only the localized
                // title and message reach the caller.
                var title = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                var msg = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                throw new GenericException(title, msg);
            }
        }

        /// <summary>
        /// Resolves one File entry to an OpenSaveEntry, or returns null when it cannot. With
        /// useLibrary, file is taken as a library document id; otherwise it is a path that must
        /// exist at load time, and FileInfo resolves a relative path against the process's current
        /// directory.
        /// </summary>
        private OpenSaveEntry GetFile(bool useLibrary, string file)
        {
            if (useLibrary)
            {
                // No exception handling here, unlike GetSpecificationDefinition, so an exception
                // from the library lookup propagates out of the whole load.
                var libraryDocument = Adapter.Instance.ReuseOrGetLibrary().GetDocumentById(file);
                if (libraryDocument != null)
                {
                    return DocumentLibraryUtil.Instance.GetOpenSaveEntry(libraryDocument);
                }
            }
            else
            {
                var fileInfo = new FileInfo(file);
                if (fileInfo.Exists)
                {
                    // Only existence is checked here; the file is not opened.
                    return new OpenSaveEntry(file);
                }
            }
            // Also reached when the library holds no document with the given id.
            return null;
        }
    }
}
