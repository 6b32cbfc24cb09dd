/*
 * Rebuilds a saved gap analysis project from XML into a GapAnalysisModel in one forward-only
 * XmlReader pass. ReadGapAnalysisModel calls the private readers in a fixed order: sending system
 * type, compare-by-position flag, selection type, reference specification, then either the query
 * specification or the message files (chosen by the selection type), and last the filter tree. The
 * reader never moves back, so the file must hold these elements in that same order. A missing
 * element raises XmlElementNotFoundException. A specification or file set that cannot be resolved
 * raises GenericException with texts from the ResourceManager. Files only partly dropped raise
 * GapAnalysisLoading_Error instead of failing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using System.Xml;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Keeps no parsing state between calls: every read method works only on the XmlReader it is
    /// given, plus the model passed by ref. A single instance can therefore read several projects
    /// one after another.
    /// </summary>
    public class GapAnalysisReader_v2_4 : IGapAnalysisReader
    {
        #region Variables

        //GLOBAL ELEMENTS
        public static string LOCAL_NAME_GAP_ANALYSIS_PROJECT = "GapAnalysisProject";
        
        /// <summary>
        /// Element names searched with ReadToFollowing; they must match the saved file exactly,
        /// because XmlReader name comparisons are case-sensitive.
        /// </summary>
        public static string LOCAL_NAME_REFERENCE_LIBRARY_SPECIFICATION = "ReferenceLibrarySpecification";
        public static string LOCAL_NAME_QUERY_LIBRARY_SPECIFICATION = "QueryLibrarySpecification";
        public static string LOCAL_NAME_SENDING_SYSTEM_TYPE = "SendingSystemType";
        public static string LOCAL_NAME_COMPARE_FIELD_BY_POSITION = "CompareFieldByPosition";

        /// <summary>
        /// SelectionType decides which branch ReadQuerySpecificationDefinition takes; the delimiter
        /// and file elements below are only read in the Files branch.
        /// </summary>
        public static string LOCAL_NAME_SELECTION_TYPE = "SelectionType";
        public static string LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX = "MessageBeginningDelimiterRegex";
        public static string LOCAL_NAME_MESSAGE_ENDING_DELIMITER_REGEX = "MessageEndingDelimiterRegex";
        public static string LOCAL_NAME_SEGMENT_ENDING_DELIMITER_REGEX = "SegmentEndingDelimiterRegex";
        public static string LOCAL_NAME_FILE_MESSAGES = "FileMessages";
        public static string LOCAL_NAME_FILE = "File";

        public static string LOCAL_NAME_VERSION = "Version";
        /// <summary>
        /// Attribute on each File element; when it parses as true, the element text is a library
        /// document id, otherwise it is a file system path.
        /// </summary>
        public static string LOCAL_NAME_USE_LIBRARY_ATTRIBUTE = "UseLibrary";

        //EXCLUSION ELEMENTS
        private static string LOCAL_NAME_GAP_ANALYSIS_ELEMENTS = "GapAnalysisElements";
        /// <summary>
        /// Unlike GapAnalysisElements, these two are matched against the current node rather than
        /// searched for, so they must directly follow the element read before them.
        /// </summary>
        private static string LOCAL_NAME_GAP_ANALYSIS_DATA = "GapAnalysisData";
        private static string LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES = "GapAnalysisAttributes";

        #endregion

        #region Constructors

        /// <summary>
        /// The resource manager supplies the localized message and title of every GenericException
        /// this reader throws.
        /// </summary>
        public GapAnalysisReader_v2_4(ResourceManager resourceManager)
        {
            ResourceManager = resourceManager;
        }

        #endregion

        /// <summary>
        /// Raised with null EventArgs when some, but not all, listed message files could not be
        /// loaded; the load itself carries on with the files that remain.
        /// </summary>
        public event EventHandler<EventArgs> GapAnalysisLoading_Error;

        #region Properties

        public ResourceManager ResourceManager { get; private set; }

        #endregion

        #region Member functions

        /// <summary>
        /// Expects the reader to be positioned on the GapAnalysisProject element. On return from a
        /// non-empty element, the reader is past its end tag.
        /// </summary>
        public GapAnalysisModel ReadGapAnalysisModel(XmlReader reader)
        {
            GapAnalysisModel gapAnalysisModel = new GapAnalysisModel();

            // An empty project element yields a new model with default values, and nothing is read
            // or consumed.
            if (!reader.IsEmptyElement)
            {
                // The order of these calls is required: each one only searches forward, so
                // swapping two calls would skip the element of the earlier one and then fail with
                // XmlElementNotFoundException.
                ReadSendingSystemType(reader, ref gapAnalysisModel);
                ReadCompareFieldByPosition(reader, ref gapAnalysisModel);
                ReadSelectionType(reader, ref gapAnalysisModel);
                ReadReferenceSpecificationDefinition(reader, ref gapAnalysisModel);
                ReadQuerySpecificationDefinition(reader, ref gapAnalysisModel);
                ReadGapAnalysisFilterModel(reader, ref gapAnalysisModel);

                // Throws XmlException unless the filter readers left the reader exactly on the
                // project's end tag.
                reader.ReadEndElement(); //end of GapAnalysisProject
            }

            return gapAnalysisModel;
        }

        /// <summary>
        /// Reads the three filter sections in the order elements, data, attributes. The last two
        /// must follow each other directly, so only the first may have other content before it.
        /// </summary>
        public GapAnalysisFilterModel ReadGapAnalysisFilterModel(XmlReader reader)
        {
            GapAnalysisFilterModel filterModel = new GapAnalysisFilterModel();

            ReadGapAnalysisElements(reader, ref filterModel);
            ReadGapAnalysisData(reader, ref filterModel);
            ReadGapAnalysisAttributes(reader, ref filterModel);

            return filterModel;
        }

        /// <summary>
        /// Checks for subscribers first, since raising an event with no handlers would throw
        /// NullReferenceException.
        /// </summary>
        protected void OnGapAnalysisLoading_Error(object sender, EventArgs e)
        {
            if (GapAnalysisLoading_Error != null)
                GapAnalysisLoading_Error(sender, e);
        }

        private void ReadSendingSystemType(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // ReadToFollowing skips any content until the named element, and
            // ReadElementContentAsString then consumes the element, leaving the reader after its
            // end tag. An unknown text falls back to Unknown through EnumUtil.TryParse.
            if (reader.ReadToFollowing(LOCAL_NAME_SENDING_SYSTEM_TYPE))
                gapAnalysisModel.SendingSystemType= EnumUtil.TryParse(reader.ReadElementContentAsString(), ComparisonSendingSystemType.Unknown);
            else
                throw new XmlElementNotFoundException(LOCAL_NAME_SENDING_SYSTEM_TYPE, reader);
        }

        private void ReadCompareFieldByPosition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            bool compareFieldByPosition = false;

            // A missing element is an error, but an unparsable value is not.
            if (reader.ReadToFollowing(LOCAL_NAME_COMPARE_FIELD_BY_POSITION))
            {
                // bool.TryParse accepts true or false in any letter case; any other text, such as
                // 1 or yes, leaves the value false.
                bool.TryParse(reader.ReadElementContentAsString(), out compareFieldByPosition);
                gapAnalysisModel.CompareFieldByPosition = compareFieldByPosition;
            }
            else
                throw new XmlElementNotFoundException(LOCAL_NAME_COMPARE_FIELD_BY_POSITION, reader);
        }

        private void ReadSelectionType(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // An unrecognized selection type falls back to ActualLibrarySpecification, which then
            // makes the next step demand a QueryLibrarySpecification element.
            if (reader.ReadToFollowing(LOCAL_NAME_SELECTION_TYPE))
                gapAnalysisModel.SelectionType = EnumUtil.TryParse<LogReferenceSelectionType>(reader.ReadElementContentAsString(), LogReferenceSelectionType.ActualLibrarySpecification);
            else
                throw new XmlElementNotFoundException(LOCAL_NAME_SELECTION_TYPE, reader);
        }

        /// <summary>
        /// Resolves the element's Id attribute twice, once as a library document and once as a
        /// specification definition. Both lookups must succeed; either null result ends the load
        /// with a GenericException.
        /// </summary>
        private void ReadReferenceSpecificationDefinition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            if (reader.ReadToFollowing(LOCAL_NAME_REFERENCE_LIBRARY_SPECIFICATION))
            {
                try
                {
                    // Any ServerAdapterException from the adapter is turned into the same
                    // localized GenericException, so callers see one error type for an unavailable
                    // profile.
                    var library = Adapter.Instance.GetLibrary();
                    gapAnalysisModel.ReferenceLibraryDocument = library.GetDocumentById(reader["Id"]);
                    gapAnalysisModel.ReferenceSpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(reader["Id"]);
                    if (gapAnalysisModel.ReferenceLibraryDocument == null || gapAnalysisModel.ReferenceSpecificationDefinition == null)
                    {
                        string msg = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                        string ttl = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");

                        throw new GenericException(msg, ttl);
                    }
                    
                }
                catch (ServerAdapterException)
                {
                    // Same message and title as the null-result case, so a failed server call and
                    // a missing document read the same to the user.
                    string msg = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                    string ttl = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");

                    throw new GenericException(msg, ttl);
                }
            }
            else
                throw new XmlElementNotFoundException(LOCAL_NAME_REFERENCE_LIBRARY_SPECIFICATION, reader);
        }

        private void ReadQuerySpecificationDefinition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // The right side of the comparison is either a second library specification or a set
            // of message files. For any other selection type, nothing is read here, and the filter
            // readers start searching from the current position.
            if (gapAnalysisModel.SelectionType == LogReferenceSelectionType.ActualLibrarySpecification)
            {
                if (reader.ReadToFollowing(LOCAL_NAME_QUERY_LIBRARY_SPECIFICATION))
                {
                    try
                    {
                        var library = Adapter.Instance.GetLibrary();
                        gapAnalysisModel.QueryLibraryDocument = library.GetDocumentById(reader["Id"]);
                        gapAnalysisModel.QuerySpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(reader["Id"]);
                        if (gapAnalysisModel.QueryLibraryDocument == null || gapAnalysisModel.QuerySpecificationDefinition == null)
                        {
                            string msg = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                            string ttl = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");

                            throw new GenericException(msg, ttl);
                        }
                    }
                    catch (ServerAdapterException)
                    {
                        string msg = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                        string ttl = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");

                        throw new GenericException(msg, ttl);
                    }
                }
                else
                    throw new XmlElementNotFoundException(LOCAL_NAME_QUERY_LIBRARY_SPECIFICATION, reader);
            }
            else if (gapAnalysisModel.SelectionType == LogReferenceSelectionType.Files)
            {
                // The three delimiter patterns are stored as raw strings; they are not compiled or
                // checked as regular expressions here.
                if (reader.ReadToFollowing(LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX))
                    gapAnalysisModel.MessageBeginningDelimiterRegex = reader.ReadElementContentAsString();
                else
                    throw new XmlElementNotFoundException(LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX, reader);

                if (reader.ReadToFollowing(LOCAL_NAME_MESSAGE_ENDING_DELIMITER_REGEX))
                    gapAnalysisModel.MessageEndingDelimiterRegex = reader.ReadElementContentAsString();
                else
                    throw new XmlElementNotFoundException(LOCAL_NAME_MESSAGE_ENDING_DELIMITER_REGEX, reader);

                if (reader.ReadToFollowing(LOCAL_NAME_SEGMENT_ENDING_DELIMITER_REGEX))
                    gapAnalysisModel.SegmentEndingDelimiterRegex = reader.ReadElementContentAsString();
                else
                    throw new XmlElementNotFoundException(LOCAL_NAME_SEGMENT_ENDING_DELIMITER_REGEX, reader);

                // An empty FileMessages element is accepted: it creates no dictionary, raises no
                // error, and fires no event.
                if (reader.ReadToFollowing(LOCAL_NAME_FILE_MESSAGES))
                {
                    if (!reader.IsEmptyElement)
                    {
                        // Keys are the loaded file entries, and every value is stored as null at
                        // this stage. Dictionary.Add throws if a key equal to an existing one is
                        // added, with equality as OpenSaveEntry defines it.
                        gapAnalysisModel.FileMessages = new Dictionary<OpenSaveEntry, List<string>>();

                        // Counts File elements seen, to compare with the entries that were really
                        // added. Example: three File elements with one path no longer on disk give
                        // fileCount 3 and Count 2, so the event fires; if none load, the exception
                        // below is thrown instead.
                        int fileCount = 0;
                        // Stops at the first node after a File entry that is not a File element,
                        // such as the FileMessages end tag.
                        while (reader.Read() &&
                                reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == LOCAL_NAME_FILE)
                        {
                            fileCount++;
                            ReadFileMessage(reader, ref gapAnalysisModel);
                        }

                        //generate exception if amount of added files is zero
                        if (gapAnalysisModel.FileMessages.Count == 0)
                        {
                            // With zero files loaded there is nothing to compare against, so the
                            // whole load fails rather than only warning.
                            string msg = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadHL7FilesError");
                            string ttl = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadHL7FilesError");

                            throw new GenericException(msg, ttl);
                        }
                        
                        //throw warning in case some messages missing
                        if (fileCount != gapAnalysisModel.FileMessages.Count)
                            OnGapAnalysisLoading_Error(this, null);
                    }
                }
                else
                    throw new XmlElementNotFoundException(LOCAL_NAME_FILE_MESSAGES, reader);
            }
        }

        /// <summary>
        /// Wraps the public filter reader so it fits the same ref-model pattern as the other steps
        /// of ReadGapAnalysisModel.
        /// </summary>
        private void ReadGapAnalysisFilterModel(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            gapAnalysisModel.GapAnalysisFilter = ReadGapAnalysisFilterModel(reader);
        }

        /// <summary>
        /// SavedMsgTypeNodes is only created when the element has children; an empty
        /// GapAnalysisElements leaves it as the new model set it.
        /// </summary>
        private void ReadGapAnalysisElements(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            // The only filter section located by searching, so the filter block may begin anywhere
            // after the project header.
            if (reader.ReadToFollowing(LOCAL_NAME_GAP_ANALYSIS_ELEMENTS))
            {
                if (!reader.IsEmptyElement)
                {
                    gapAnalysisFilterModel.SavedMsgTypeNodes = new List<MsgTypeNode>();
                    // Each child must carry the element name held in
                    // MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE; the first node that is not such an
                    // element ends the list.
                    while (reader.Read() &&
                            reader.MoveToContent() == XmlNodeType.Element && reader.Name == MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE)
                    {
                        gapAnalysisFilterModel.SavedMsgTypeNodes.Add(ReadMsgTypeNode(reader));
                    }
                }
            }
            else
                throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_ELEMENTS, reader);

            // Steps past the end tag (or past the empty element) so that ReadGapAnalysisData finds
            // GapAnalysisData at the current position.
            reader.Read();
        }

        private void ReadGapAnalysisData(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            // MoveToContent skips whitespace and comments, but any other element in between makes
            // this throw.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.Name == LOCAL_NAME_GAP_ANALYSIS_DATA)
            {
                if (!reader.IsEmptyElement)
                {
                    gapAnalysisFilterModel.SavedTableTypeNodes = new List<TableTypeNode>();

                    // Table type entries use the literal element name TableType. An empty
                    // GapAnalysisData leaves SavedTableTypeNodes unset.
                    while (reader.Read() &&
                            reader.MoveToContent() == XmlNodeType.Element && reader.Name == "TableType")
                    {
                        gapAnalysisFilterModel.SavedTableTypeNodes.Add(ReadTableTypeNode(reader));
                    }
                }
            }
            else
                throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_DATA, reader);

            // Moves past GapAnalysisData so that GapAnalysisAttributes is the next content node.
            reader.Read();
        }

        /// <summary>
        /// Up to eight attribute lists are read, each optional, but only in this fixed order:
        /// Message, SegmentGroupLink, Segment, SegmentLink, DataType, FieldLink, Table, TableEntry.
        /// A list that appears out of order is not matched, and the closing ReadEndElement then
        /// throws XmlException.
        /// </summary>
        private void ReadGapAnalysisAttributes(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            if (reader.MoveToContent() != XmlNodeType.Element || reader.LocalName != LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES)
                throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES, reader);

            // An empty GapAnalysisAttributes leaves all eight lists of the filter model as they
            // were.
            if (!reader.IsEmptyElement)
            {
                // Moves from the section element to its first child.
                reader.Read();
                // Each block below calls Clear and Add without a null check, so it relies on every
                // attribute list already existing on a new GapAnalysisFilterModel.
                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "MessageAttributes")
                {
                    // A present list replaces the model's content, while an absent list keeps
                    // whatever the model held. A present but empty list therefore clears it.
                    gapAnalysisFilterModel.MessageAttributes.Clear();
                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
                        {
                            gapAnalysisFilterModel.MessageAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        // Consumes the list's end tag. The Read after it then moves on, so the
                        // next block's MoveToContent lands on the following list element.
                        reader.ReadEndElement();
                    }
                    // For an empty list element, this Read is the only step that moves past it.
                    reader.Read();
                }

                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "SegmentGroupLinkAttributes")
                {
                    gapAnalysisFilterModel.SegmentGroupLinkAttributes.Clear();
                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
                        {
                            gapAnalysisFilterModel.SegmentGroupLinkAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }

                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "SegmentAttributes")
                {
                    gapAnalysisFilterModel.SegmentAttributes.Clear();
                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
                        {
                            gapAnalysisFilterModel.SegmentAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }

                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "SegmentLinkAttributes")
                {
                    gapAnalysisFilterModel.SegmentLinkAttributes.Clear();
                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
                        {
                            gapAnalysisFilterModel.SegmentLinkAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }

                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DataTypeAttributes")
                {
                    gapAnalysisFilterModel.DataTypeAttributes.Clear();
                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
                        {
                            gapAnalysisFilterModel.DataTypeAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }

                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "FieldLinkAttributes")
                {
                    gapAnalysisFilterModel.FieldLinkAttributes.Clear();
                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
                        {
                            gapAnalysisFilterModel.FieldLinkAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }

                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "TableAttributes")
                {
                    gapAnalysisFilterModel.TableAttributes.Clear();
                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
                        {
                            gapAnalysisFilterModel.TableAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }

                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "TableEntryAttributes")
                {
                    gapAnalysisFilterModel.TableEntryAttributes.Clear();
                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
                        {
                            gapAnalysisFilterModel.TableEntryAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }

                // Consumes the GapAnalysisAttributes end tag, so ReadGapAnalysisModel's own
                // ReadEndElement then meets the project's end tag.
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Files that cannot be found are skipped silently, so the caller detects losses only by
        /// comparing counts.
        /// </summary>
        private void ReadFileMessage(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            bool useLibraryAttr = false;
            // The attribute is read before the content, because ReadElementContentAsString moves
            // the reader off the element and its attributes. A missing or unparsable attribute
            // leaves useLibraryAttr false.
            bool.TryParse(reader[LOCAL_NAME_USE_LIBRARY_ATTRIBUTE], out useLibraryAttr);

            string libraryIdOrFilePath = reader.ReadElementContentAsString();
            if (useLibraryAttr)
            {
                // A library id that the adapter cannot resolve returns null and drops the entry.
                LibraryDocument libraryDocument = Adapter.Instance.GetLibrary().GetDocumentById(libraryIdOrFilePath);
                if (libraryDocument == null)
                    return;

                // The entry for a library document comes from DocumentLibraryUtil, not from the
                // raw id text.
                gapAnalysisModel.FileMessages.Add(DocumentLibraryUtil.Instance.GetOpenSaveEntry(libraryDocument), null);
            }
            else
            {
                // A path is kept only while the file still exists on disk when the project is
                // loaded.
                FileInfo fileInfo = new FileInfo(libraryIdOrFilePath);
                if (!fileInfo.Exists)
                    return;

                gapAnalysisModel.FileMessages.Add(new OpenSaveEntry(libraryIdOrFilePath), null);
            }
        }

        /// <summary>
        /// Builds one message type node from the Name and SelectionType attributes, together with
        /// its MessageFilter children.
        /// </summary>
        private MsgTypeNode ReadMsgTypeNode(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element ||
                reader.Name != MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE)
                throw new XmlElementNotFoundException(MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE, reader);

            // Enum.Parse is case-sensitive here; it throws ArgumentNullException when the
            // SelectionType attribute is missing and ArgumentException when its text matches no
            // member.
            MsgTypeNode node = new MsgTypeNode(reader["Name"], (SelectionType)System.Enum.Parse(typeof(SelectionType), reader["SelectionType"]));
            
            // Empty elements have no end tag, so ReadEndElement is called only for non-empty ones.
            if (!reader.IsEmptyElement)
            {
                while (reader.Read() &&
                      reader.MoveToContent() == XmlNodeType.Element && reader.Name == MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER)
                {
                    node.MessageFilterNodes.Add(ReadMessageFilterNode(reader, node));
                }
                // Expects the message type's end tag right after its last MessageFilter child;
                // anything else there throws XmlException.
                reader.ReadEndElement();
            }

            return node;
        }

        /// <summary>
        /// Children are SegmentLinkFilter nodes, each created with this node as its parent.
        /// </summary>
        private MessageFilterNode ReadMessageFilterNode(XmlReader reader, BaseNode parent)
        {
            if (reader.MoveToContent() != XmlNodeType.Element ||
                reader.Name != MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER)
                throw new XmlElementNotFoundException(MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER, reader);

            // Same attribute parsing rules as the message type node: Name plus a case-sensitive
            // SelectionType.
            MessageFilterNode node = new MessageFilterNode(parent, reader["Name"], (SelectionType)System.Enum.Parse(typeof(SelectionType), reader["SelectionType"]));
            
            if (!reader.IsEmptyElement)
            {
                while (reader.Read() &&
                      reader.MoveToContent() == XmlNodeType.Element && reader.Name == SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)
                {
                    node.SegmentLinkFilterNodes.Add(ReadSegmentLinkFilterNode(reader, node));
                }
                reader.ReadEndElement();
            }

            return node;
        }

        /// <summary>
        /// Recursive: a segment link filter may hold nested segment link filters and field link
        /// filters, mixed in any order.
        /// </summary>
        private SegmentLinkFilterNode ReadSegmentLinkFilterNode(XmlReader reader, BaseNode parent)
        {
            if (reader.MoveToContent() != XmlNodeType.Element ||
                reader.Name != SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)
                throw new XmlElementNotFoundException(SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER, reader);

            SegmentLinkFilterNode node = new SegmentLinkFilterNode(parent, reader["Name"], (SelectionType)System.Enum.Parse(typeof(SelectionType), reader["SelectionType"]));
            
            if (!reader.IsEmptyElement)
            {
                // Unlike the other node readers, other element names do not stop this loop. They
                // are passed over, and the loop goes on until a non-element node such as the end
                // tag.
                while (reader.Read() &&
                      reader.MoveToContent() == XmlNodeType.Element)
                {
                    // Element names are checked against the constants held by the node types, so
                    // renaming a constant changes the accepted file format.
                    if (reader.Name == SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)
                        node.SegmentLinkFilterNodes.Add(ReadSegmentLinkFilterNode(reader, node));
                    else if (reader.Name == FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER)
                        node.FieldLinkFilterNodes.Add(ReadFieldLinkFilterNode(reader, node));
                }

                reader.ReadEndElement();
            }

            return node;
        }

        /// <summary>
        /// Field link filters nest only within themselves and take their label from the Description
        /// attribute, not from Name.
        /// </summary>
        private FieldLinkFilterNode ReadFieldLinkFilterNode(XmlReader reader, BaseNode parent)
        {
            if (reader.MoveToContent() != XmlNodeType.Element ||
                reader.Name != FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER)
                throw new XmlElementNotFoundException(FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER, reader);

            // A missing Description passes null to the constructor; a missing SelectionType throws
            // from Enum.Parse.
            FieldLinkFilterNode node = new FieldLinkFilterNode(parent, reader["Description"], (SelectionType)System.Enum.Parse(typeof(SelectionType), reader["SelectionType"]));
            
            if (!reader.IsEmptyElement)
            {
                while (reader.Read() &&
                      reader.MoveToContent() == XmlNodeType.Element && reader.Name == FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER)
                {
                    node.FieldLinkFilterNodes.Add(ReadFieldLinkFilterNode(reader, node));
                }
                reader.ReadEndElement();
            }

            return node;
        }

        /// <summary>
        /// Reads a table type and its TableFilter children. Unlike the other node readers, it calls
        /// no ReadEndElement: the inner loop stops on the TableType end tag, and the caller's loop
        /// Read moves past it.
        /// </summary>
        private TableTypeNode ReadTableTypeNode(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element ||
                reader.Name != "TableType")
                throw new XmlElementNotFoundException("TableType", reader);

            TableTypeNode node = new TableTypeNode
            {
                Name = reader["Name"], 
                SelectionType = (SelectionType)System.Enum.Parse(typeof(SelectionType), reader["SelectionType"])
            };

            if (!reader.IsEmptyElement)
            {
                // Child elements with other names are passed over without being read.
                while (reader.Read() &&
                      reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (reader.Name == TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER)
                        node.TableFilterNodes.Add(ReadTableFilterModel(reader, node));
                }
            }

            // The reader is left on the TableType end tag, or on the element itself when it is
            // empty.
            return node;
        }

        /// <summary>
        /// Reads only attributes and does not move the reader, so the enclosing loop's next Read
        /// advances past this element.
        /// </summary>
        private TableFilterNode ReadTableFilterModel(XmlReader reader, BaseNode parent)
        {
            if (reader.MoveToContent() != XmlNodeType.Element ||
                reader.Name != TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER)
                throw new XmlElementNotFoundException(TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER, reader);

            // Name, Description and SelectionType map to the constructor; only the enum parse can
            // throw.
            return new TableFilterNode(parent, reader["Name"], reader["Description"], (SelectionType)System.Enum.Parse(typeof(SelectionType), reader["SelectionType"]));
        }
        
        #endregion
    }
}
