/*
 * Rebuilds a GapAnalysisModel and its GapAnalysisFilterModel from XML by moving a forward-only
 * XmlReader through a fixed sequence of elements. ReadGapAnalysisModel calls the private readers
 * in document order: sending system type, options, selection type and reference specification. It
 * then reads either a query specification or delimiter regexes plus a file list, depending on the
 * selection type, and finally the filter. Each step leaves the reader where the next one expects
 * it, so the call order and the element order in the XML cannot change independently. Library
 * documents and specification definitions are looked up by Id through the server adapter, and
 * lookup failures become a GenericException built from localized strings in ResourceManager; File
 * entries that cannot be found are skipped and reported through the GapAnalysisLoading_Error
 * event.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;

namespace Almevan.Conformance.Shared.Presentation
{
    public class GapAnalysisReader_v2_7 : IGapAnalysisReader
    {
        #region Constants

        /// <summary>
        /// Element names searched for with ReadToFollowing or compared against the reader's current
        /// node; LOCAL_NAME_USE_LIBRARY_ATTRIBUTE is instead an attribute read from each File
        /// element.
        /// </summary>
        public static string LOCAL_NAME_GAP_ANALYSIS_PROJECT = "GapAnalysisProject";
        public static string LOCAL_NAME_GAP_ANALYSIS_OPTIONS = "GapAnalysisOptions";
        public static string LOCAL_NAME_REFERENCE_LIBRARY_SPECIFICATION = "ReferenceLibrarySpecification";
        public static string LOCAL_NAME_QUERY_LIBRARY_SPECIFICATION = "QueryLibrarySpecification";
        public static string LOCAL_NAME_SENDING_SYSTEM_TYPE = "SendingSystemType";
        public static string LOCAL_NAME_SELECTION_TYPE = "SelectionType";
        public static string LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX = "MessageBeginningDelimiterRegex";
        public static string LOCAL_NAME_MESSAGE_ENDING_DELIMITER_REGEX = "MessageEndingDelimiterRegex";
        public static string LOCAL_NAME_SEGMENT_ENDING_DELIMITER_REGEX = "SegmentEndingDelimiterRegex";
        public static string LOCAL_NAME_FILE_MESSAGES = "FileMessages";
        public static string LOCAL_NAME_FILE = "File";
        public static string LOCAL_NAME_VERSION = "Version";
        public static string LOCAL_NAME_USE_LIBRARY_ATTRIBUTE = "UseLibrary";

        /// <summary>
        /// Names of the three filter sections, read in this order by ReadGapAnalysisFilterModel;
        /// only the first is searched for, and the other two must be the very next content nodes.
        /// </summary>
        private static string LOCAL_NAME_GAP_ANALYSIS_ELEMENTS = "GapAnalysisElements";
        private static string LOCAL_NAME_GAP_ANALYSIS_DATA = "GapAnalysisData";
        private static string LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES = "GapAnalysisAttributes";

        #endregion

        #region Properties

        /// <summary>
        /// Source of the localized title and message strings given to GenericException when a
        /// profile or the file list cannot be loaded.
        /// </summary>
        public ResourceManager ResourceManager { get; private set; }

        #endregion

        public GapAnalysisReader_v2_7(ResourceManager resourceManager)
        {
            ResourceManager = resourceManager;
        }

        #region Events

        /// <summary>
        /// Raised by ReadQuerySpecificationDefinition when some File entries were skipped but at
        /// least one loaded; it passes this reader as sender and null event args, so handlers must
        /// not dereference e.
        /// </summary>
        public event EventHandler<EventArgs> GapAnalysisLoading_Error;

        #endregion

        #region Public Methods

        /// <summary>
        /// Expects the reader on the project element's start tag; an empty element returns a model
        /// holding only its constructor defaults and does not move the reader. For a non-empty
        /// element the closing ReadEndElement expects the project end tag right after
        /// GapAnalysisAttributes, so that section must be the last child.
        /// </summary>
        public GapAnalysisModel ReadGapAnalysisModel(XmlReader reader)
        {
            var gapAnalysisModel = new GapAnalysisModel();

            if (!reader.IsEmptyElement)
            {
                // These calls follow element order in the XML because ReadToFollowing only moves
                // forward: an element placed before one already read is never found and raises
                // XmlElementNotFoundException. SelectionType must be read before the query
                // specification, which branches on it.
                ReadSendingSystemType(reader, ref gapAnalysisModel);
                ReadGapAnalysisOptions(reader,ref gapAnalysisModel);
                ReadSelectionType(reader,ref gapAnalysisModel);
                ReadReferenceSpecificationDefinition(reader,ref gapAnalysisModel);
                ReadQuerySpecificationDefinition(reader,ref gapAnalysisModel);
                ReadGapAnalysisFilterModel(reader,ref gapAnalysisModel);
                reader.ReadEndElement();
            }
            return gapAnalysisModel;
        }

        /// <summary>
        /// GapAnalysisElements is searched for from the current position, but GapAnalysisData and
        /// GapAnalysisAttributes are checked in place, so each must directly follow the section
        /// before it.
        /// </summary>
        public GapAnalysisFilterModel ReadGapAnalysisFilterModel(XmlReader reader)
        {
            var filterModel = new GapAnalysisFilterModel();
            ReadGapAnalysisElements(reader, ref filterModel);
            ReadGapAnalysisData(reader,ref filterModel);
            ReadGapAnalysisAttributes(reader,ref filterModel);

            return filterModel;
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Invokes handlers only when at least one is subscribed, so raising the event with no
        /// listeners does nothing.
        /// </summary>
        protected void OnGapAnalysisLoading_Error(object sender, EventArgs e)
        {
            if (GapAnalysisLoading_Error != null)
            {
                GapAnalysisLoading_Error(sender, e);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// ReadToFollowing passes over any intervening nodes, so unrelated elements before
        /// GapAnalysisOptions are skipped; a missing element throws before the try block.
        /// </summary>
        private void ReadGapAnalysisOptions(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // Find GapAnalysisOptions element
            if (!reader.ReadToFollowing(LOCAL_NAME_GAP_ANALYSIS_OPTIONS)) throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_OPTIONS, reader);

            // Any exception from reading or parsing the content is swallowed, so a malformed value
            // leaves GapAnalysisOptions as the new model set it and loading goes on.
            try
            {
                string gapAnalysisOptionsStr = reader.ReadElementContentAsString();
                gapAnalysisModel.GapAnalysisOptions = EnumUtil.TryParse(gapAnalysisOptionsStr, GapAnalysisOptions.None);
            }
            catch { }
        }

        private void ReadSendingSystemType(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // Find SendingSystemType element
            if (!reader.ReadToFollowing(LOCAL_NAME_SENDING_SYSTEM_TYPE)) throw new XmlElementNotFoundException(LOCAL_NAME_SENDING_SYSTEM_TYPE, reader);
            string sendingSystemType = reader.ReadElementContentAsString();
            // There is no catch here, unlike the options reader, so an exception from reading the
            // content reaches the caller; Both is the default argument handed to
            // EnumUtil.TryParse.
            gapAnalysisModel.SendingSystemType = EnumUtil.TryParse(sendingSystemType, ComparisonSendingSystemType.Both);
        }

        private void ReadSelectionType(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // Find SelectionType element
            if (!reader.ReadToFollowing(LOCAL_NAME_SELECTION_TYPE)) throw new XmlElementNotFoundException(LOCAL_NAME_SELECTION_TYPE, reader);
            string reference = reader.ReadElementContentAsString();
            // The value stored here decides which branch ReadQuerySpecificationDefinition takes;
            // PrivateSpecification is the default argument handed to EnumUtil.TryParse.
            gapAnalysisModel.SelectionType = EnumUtil.TryParse(reference, LogReferenceSelectionType.PrivateSpecification);
        }

        private void ReadReferenceSpecificationDefinition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // Find ReferenceLibrarySpecification element
            if (!reader.ReadToFollowing(LOCAL_NAME_REFERENCE_LIBRARY_SPECIFICATION)) throw new XmlElementNotFoundException(LOCAL_NAME_REFERENCE_LIBRARY_SPECIFICATION, reader);

            try
            {
                // The Id attribute is read through the indexer while the reader stays on the start
                // tag, and the same Id keys both the library document and the specification
                // definition lookup.
                Library library = ServerAdapter.Adapter.Instance.ReuseOrGetLibrary();
                gapAnalysisModel.ReferenceLibraryDocument = library.GetDocumentById(reader["Id"]);
                gapAnalysisModel.ReferenceSpecificationDefinition =
                    DocumentLibraryHL7Util.GetSpecificationDefinition(reader["Id"]);

                // Both lookups must succeed; a null from either gives the same localized profile
                // error as a server adapter failure.
                if (gapAnalysisModel.ReferenceLibraryDocument == null || gapAnalysisModel.ReferenceSpecificationDefinition == null)
                {
                    string ttl = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                    string msg = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                    throw new GenericException(ttl, msg);
                }
            }
            catch (ServerAdapterException)
            {
                // Converting the adapter exception here means both failure paths of the lookup
                // surface as the same GenericException.
                string ttl = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                string msg = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                throw new GenericException(ttl, msg);
            }

        }

        /// <summary>
        /// Reads whichever query source the selection type calls for: a library specification by
        /// Id, or message delimiter regexes and a list of files. Any other selection type reads
        /// nothing here, and the filter reader's forward search starts from the reference element.
        /// </summary>
        private void ReadQuerySpecificationDefinition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            if (gapAnalysisModel.SelectionType == LogReferenceSelectionType.PrivateSpecification)
            {
                // Find QueryLibrarySpecification Elemen
                if (!reader.ReadToFollowing(LOCAL_NAME_QUERY_LIBRARY_SPECIFICATION)) throw new XmlElementNotFoundException(LOCAL_NAME_QUERY_LIBRARY_SPECIFICATION, reader);

                try
                {
                    Library library = ServerAdapter.Adapter.Instance.ReuseOrGetLibrary();
                    gapAnalysisModel.QueryLibraryDocument = library.GetDocumentById(reader["Id"]);
                    gapAnalysisModel.QuerySpecificationDefinition =
                        DocumentLibraryHL7Util.GetSpecificationDefinition(reader["Id"]);

                    if (gapAnalysisModel.QueryLibraryDocument == null || gapAnalysisModel.QuerySpecificationDefinition == null)
                    {
                        string ttl = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                        string msg = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                        throw new GenericException(ttl, msg);
                    }
                }
                catch (ServerAdapterException)
                {
                    string ttl = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                    string msg = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                    throw new GenericException(ttl, msg);
                }
            }
            else if (gapAnalysisModel.SelectionType == LogReferenceSelectionType.File)
            {
                // Reading MessageBeginningDelimiterRegex
                if (!reader.ReadToFollowing(LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX)) throw new XmlElementNotFoundException(LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX, reader);
                // The three delimiter regexes are stored as plain strings in this fixed order,
                // without being compiled or checked here.
                gapAnalysisModel.MessageBeginningDelimiterRegex = reader.ReadElementContentAsString();

                // Reading MessageEndingDelimiterRegex
                if (!reader.ReadToFollowing(LOCAL_NAME_MESSAGE_ENDING_DELIMITER_REGEX)) throw new XmlElementNotFoundException(LOCAL_NAME_MESSAGE_ENDING_DELIMITER_REGEX, reader);
                gapAnalysisModel.MessageEndingDelimiterRegex = reader.ReadElementContentAsString();

                // Reading SegmentEndingDelimiterRegex
                if (!reader.ReadToFollowing(LOCAL_NAME_SEGMENT_ENDING_DELIMITER_REGEX)) throw new XmlElementNotFoundException(LOCAL_NAME_SEGMENT_ENDING_DELIMITER_REGEX, reader);
                gapAnalysisModel.SegmentEndingDelimiterRegex = reader.ReadElementContentAsString();

                // Read File messages
                if (!reader.ReadToFollowing(LOCAL_NAME_FILE_MESSAGES))
                    throw new XmlElementNotFoundException(LOCAL_NAME_FILE_MESSAGES, reader);

                // An empty FileMessages element leaves FileMessages unassigned and raises no
                // error; only a non-empty element goes on to require at least one loadable file.
                if (!reader.IsEmptyElement)
                {
                    gapAnalysisModel.FileMessages = new Dictionary<OpenSaveEntry, List<string>>();
                    // nbFiles counts File elements seen, while the dictionary gains only entries
                    // that resolved, so the two differ whenever a file was skipped.
                    var nbFiles = 0;
                    // Read steps past the previous node and MoveToContent skips whitespace; the
                    // loop ends at the first node that is not a File start tag, normally the
                    // FileMessages end tag.
                    while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == LOCAL_NAME_FILE))
                    {
                        nbFiles++;
                        ReadFileMessage(reader, ref gapAnalysisModel);
                    }

                    // Having no loadable file is fatal: with two File elements whose paths are
                    // both missing, nbFiles is 2 and Count is 0, so the HL7 files error is thrown.
                    if (gapAnalysisModel.FileMessages.Count == 0)
                    {
                        string ttl = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadHL7FilesError");
                        string msg = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadHL7FilesError");
                        throw new GenericException(ttl, msg);
                    }
                    // Partial success is not fatal: with three File elements of which one path
                    // does not exist, nbFiles is 3 and Count is 2, so the error event fires and
                    // loading continues with the two files.
                    if (nbFiles != gapAnalysisModel.FileMessages.Count)
                    {
                        OnGapAnalysisLoading_Error(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the filter from the reader's current position and stores it on the model.
        /// </summary>
        private void ReadGapAnalysisFilterModel(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            //Read filter
            gapAnalysisModel.GapAnalysisFilter = ReadGapAnalysisFilterModel(reader);
        }

        /// <summary>
        /// Finds GapAnalysisElements anywhere ahead and reads its message-type children; an empty
        /// element leaves SavedMsgTypeNodes unassigned.
        /// </summary>
        private void ReadGapAnalysisElements(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            // Read filter elements
            if (!reader.ReadToFollowing(LOCAL_NAME_GAP_ANALYSIS_ELEMENTS))
                throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_ELEMENTS, reader);

            if (!reader.IsEmptyElement)
            {

                gapAnalysisFilterModel.SavedMsgTypeNodes = new List<MsgTypeNode>();
                // Children are matched on Name, the qualified name, and the loop stops at the
                // first other content node, normally the section end tag.
                while (reader.Read() &&
                       (reader.MoveToContent() == XmlNodeType.Element && reader.Name == MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE))
                {
                    gapAnalysisFilterModel.SavedMsgTypeNodes.Add(ReadMsgTypeNode(reader));
                }
            }
            // Steps past the end tag, or past the empty element itself, so ReadGapAnalysisData
            // finds its start tag after skipping whitespace.
            reader.Read();
        }

        /// <summary>
        /// Requires the reader to be at GapAnalysisData already; TableType children become
        /// SavedTableTypeNodes, and an empty element leaves that list unassigned.
        /// </summary>
        private void ReadGapAnalysisData(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            // Read filter data
            if ((reader.MoveToContent() != XmlNodeType.Element) || reader.Name != LOCAL_NAME_GAP_ANALYSIS_DATA)
                throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_DATA, reader);

            if (!reader.IsEmptyElement)
            {
                gapAnalysisFilterModel.SavedTableTypeNodes = new List<TableTypeNode>();
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.Name == "TableType"))
                {
                    gapAnalysisFilterModel.SavedTableTypeNodes.Add(ReadTableTypeNode(reader));
                }
            }
            // Same step as after the elements section, leaving GapAnalysisAttributes as the next
            // content node.
            reader.Read();
        }

        /// <summary>
        /// Reads up to eight optional sections in a fixed order, each replacing one list on the
        /// filter model with the DifferenceAttributeType values it holds. An absent section leaves
        /// its list untouched; one placed out of order is never matched, so the final
        /// ReadEndElement meets a start tag and throws XmlException.
        /// </summary>
        private void ReadGapAnalysisAttributes(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            // Read filter attributes
            if ((reader.MoveToContent() != XmlNodeType.Element) || reader.LocalName != LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES)
                throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES , reader);

            if (!reader.IsEmptyElement)
            {
                // Moves from the GapAnalysisAttributes start tag to its first child so the section
                // checks below can see it.
                reader.Read();
                if ((reader.MoveToContent() == XmlNodeType.Element) && reader.LocalName == "MessageAttributes")
                {
                    // Clear runs even for an empty section, so an empty MessageAttributes element
                    // yields an empty list rather than keeping the list's earlier contents.
                    gapAnalysisFilterModel.MessageAttributes.Clear();
                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() &&
                               (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType"))
                        {
                            // ReadString returns the element's text and stops at its end tag,
                            // which the loop's next Read steps over.
                            gapAnalysisFilterModel.MessageAttributes.Add(
                                DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        // Consumes the section end tag; with the Read that follows, this leaves
                        // the reader ready for the next section's check, and every section below
                        // repeats the pattern.
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }
                if ((reader.MoveToContent() == XmlNodeType.Element) &&
                    reader.LocalName == "SegmentGroupLinkAttributes")
                {
                    gapAnalysisFilterModel.SegmentGroupLinkAttributes.Clear();
                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType"))
                        {
                            gapAnalysisFilterModel.SegmentGroupLinkAttributes.Add(
                                DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }
                if ((reader.MoveToContent() == XmlNodeType.Element) &&
                    reader.LocalName == "SegmentAttributes")
                {
                    gapAnalysisFilterModel.SegmentAttributes.Clear();
                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType"))
                        {
                            gapAnalysisFilterModel.SegmentAttributes.Add(
                                DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }
                if ((reader.MoveToContent() == XmlNodeType.Element) &&
                    reader.LocalName == "SegmentLinkAttributes")
                {
                    gapAnalysisFilterModel.SegmentLinkAttributes.Clear();
                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType"))
                        {
                            gapAnalysisFilterModel.SegmentLinkAttributes.Add(
                                DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }
                if ((reader.MoveToContent() == XmlNodeType.Element) &&
                    reader.LocalName == "DataTypeAttributes")
                {
                    gapAnalysisFilterModel.DataTypeAttributes.Clear();
                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType"))
                        {
                            gapAnalysisFilterModel.DataTypeAttributes.Add(
                                DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }
                if ((reader.MoveToContent() == XmlNodeType.Element) &&
                    reader.LocalName == "FieldLinkAttributes")
                {
                    gapAnalysisFilterModel.FieldLinkAttributes.Clear();
                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType"))
                        {
                            gapAnalysisFilterModel.FieldLinkAttributes.Add(
                                DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }
                if ((reader.MoveToContent() == XmlNodeType.Element) &&
                    reader.LocalName == "TableAttributes")
                {
                    gapAnalysisFilterModel.TableAttributes.Clear();
                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType"))
                        {
                            gapAnalysisFilterModel.TableAttributes.Add(
                                DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }
                // TableEntryAttributes is the last section checked, so anything after it has to be
                // the GapAnalysisAttributes end tag.
                if ((reader.MoveToContent() == XmlNodeType.Element) &&
                    reader.LocalName == "TableEntryAttributes")
                {
                    gapAnalysisFilterModel.TableEntryAttributes.Clear();
                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType"))
                        {
                            gapAnalysisFilterModel.TableEntryAttributes.Add(
                                DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }
                // Consumes the GapAnalysisAttributes end tag; an empty GapAnalysisAttributes
                // element skips this whole block, and the reader stays on it.
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Adds one File entry to FileMessages with a null message list; entries whose library
        /// document or path cannot be found are dropped without error, which is what makes nbFiles
        /// and the dictionary count differ.
        /// </summary>
        private void ReadFileMessage(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            //Read Message
            var useLibrary = FormatUtil.TryParseBool(reader[LOCAL_NAME_USE_LIBRARY_ATTRIBUTE]);
            // UseLibrary has to be read before this call, because ReadElementContentAsString moves
            // the reader past the File element, after which its attributes are no longer
            // available.
            var file = reader.ReadElementContentAsString();

            if (useLibrary)
            {
                Library library = ServerAdapter.Adapter.Instance.ReuseOrGetLibrary();
                var libraryDocument = library.GetDocumentById(file);
                if (libraryDocument != null)
                {
                    // With UseLibrary the element text is a library document Id, and the key is
                    // the OpenSaveEntry the document library builds for it; Dictionary.Add throws
                    // ArgumentException if an equal key is already present.
                    gapAnalysisModel.FileMessages.Add(DocumentLibraryUtil.Instance.GetOpenSaveEntry(libraryDocument), null);
                }
            }
            else
            {
                // Otherwise the text is a file system path, kept only if the file exists at load
                // time.
                if (new System.IO.FileInfo(file).Exists)
                {
                    gapAnalysisModel.FileMessages.Add(new OpenSaveEntry(file), null);
                }
            }
        }

        /// <summary>
        /// Enum.Parse throws if the SelectionType attribute is missing or is not a SelectionType
        /// member name or number.
        /// </summary>
        private MsgTypeNode ReadMsgTypeNode(XmlReader reader)
        {
            if ((reader.MoveToContent() != XmlNodeType.Element) || reader.Name != MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE)
                throw new XmlElementNotFoundException(MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE, reader);

            var msgTypeNode = new MsgTypeNode(reader["Name"], (SelectionType)Enum.Parse(typeof(SelectionType), reader["SelectionType"]));

            //Read children
            if (!reader.IsEmptyElement)
            {
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.Name == MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER))
                {
                    msgTypeNode.MessageFilterNodes.Add(ReadMessageFilterNode(reader, msgTypeNode));
                }

                // Consumes this node's end tag so the caller's loop continues at the next sibling;
                // an empty element has no end tag and is left for the caller's Read to step over.
                reader.ReadEndElement();
            }

            return msgTypeNode;
        }

        /// <summary>
        /// Each filter node is built with its enclosing node as parent, and its only children read
        /// are MessageFilter's SegmentLinkFilter elements.
        /// </summary>
        private MessageFilterNode ReadMessageFilterNode(XmlReader reader, BaseNode parent)
        {
            if ((reader.MoveToContent() != XmlNodeType.Element) || reader.Name != MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER)
                throw new XmlElementNotFoundException(MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER, reader);

            var messageFilterNode = new MessageFilterNode(parent,
                                                          reader["Name"],
                                                          (SelectionType)
                                                          Enum.Parse(typeof(SelectionType), reader["SelectionType"]));

            if (!reader.IsEmptyElement)
            {
                //Read children
                while (reader.Read() &&
                       (reader.MoveToContent() == XmlNodeType.Element && reader.Name == SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER))
                {
                    messageFilterNode.SegmentLinkFilterNodes.Add(ReadSegmentLinkFilterNode(reader, messageFilterNode));
                }
                reader.ReadEndElement();
            }

            return messageFilterNode;
        }

        /// <summary>
        /// Recursive: a segment link filter may contain nested segment link filters and field link
        /// filters in any order, and elements with other names are not added to the node.
        /// </summary>
        private SegmentLinkFilterNode ReadSegmentLinkFilterNode(XmlReader reader, BaseNode parent)
        {
            if ((reader.MoveToContent() != XmlNodeType.Element) || reader.Name != SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)
                throw new XmlElementNotFoundException(SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER, reader);

            var segmentLinkFilterNode = new SegmentLinkFilterNode(parent,
                                                                  reader["Name"],
                                                                  (SelectionType)
                                                                  Enum.Parse(typeof(SelectionType), reader["SelectionType"]));

            if(!reader.IsEmptyElement)
            {
                //Read children
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element))
                {
                    if (reader.Name == SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)
                    {
                        segmentLinkFilterNode.SegmentLinkFilterNodes.Add(ReadSegmentLinkFilterNode(reader, segmentLinkFilterNode));
                    }
                    else if (reader.Name == FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER)
                    {
                        segmentLinkFilterNode.FieldLinkFilterNodes.Add(ReadFieldLinkFilterNode(reader, segmentLinkFilterNode));
                    }
                }
                reader.ReadEndElement();
            }

            return segmentLinkFilterNode;
        }

        /// <summary>
        /// Field link filters take their label from the Description attribute rather than Name and
        /// may nest field link filters to any depth.
        /// </summary>
        private FieldLinkFilterNode ReadFieldLinkFilterNode(XmlReader reader, BaseNode parent)
        {
            if ((reader.MoveToContent() != XmlNodeType.Element) || reader.Name != FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER)
                throw new XmlElementNotFoundException(FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER, reader);

            var fieldLinkFilterNode = new FieldLinkFilterNode(parent,
                                                              reader["Description"],
                                                              (SelectionType)
                                                              Enum.Parse(typeof(SelectionType), reader["SelectionType"]));

            if (!reader.IsEmptyElement)
            {
                //Read children
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.Name == FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER))
                {
                    fieldLinkFilterNode.FieldLinkFilterNodes.Add(ReadFieldLinkFilterNode(reader, fieldLinkFilterNode));
                }
                reader.ReadEndElement();
            }
            return fieldLinkFilterNode;
        }

        /// <summary>
        /// Unlike the other node readers this one does not call ReadEndElement: its loop stops on
        /// the TableType end tag and the caller's Read steps past it.
        /// </summary>
        private TableTypeNode ReadTableTypeNode(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != "TableType")
                throw new XmlElementNotFoundException("TableType", reader);

            var tableTypeNode = new TableTypeNode
            {
                Name = reader["Name"],
                SelectionType = (SelectionType) Enum.Parse(typeof (SelectionType), reader["SelectionType"])
            };

            if (!reader.IsEmptyElement)
            {
                //Read children
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element))
                {
                    if (reader.Name == TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER)
                    {
                        tableTypeNode.TableFilterNodes.Add(ReadTableFilterModel(reader, tableTypeNode));
                    }
                }
            }

            return tableTypeNode;
        }

        /// <summary>
        /// Builds a leaf node from Name, Description and SelectionType without moving the reader.
        /// </summary>
        private TableFilterNode ReadTableFilterModel(XmlReader reader, BaseNode parent)
        {
            if ((reader.MoveToContent() != XmlNodeType.Element) || reader.Name != TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER)
                throw new XmlElementNotFoundException(TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER, reader);

            return new TableFilterNode(parent, reader["Name"], reader["Description"],
                                       (SelectionType)
                                       Enum.Parse(typeof(SelectionType), reader["SelectionType"]));
        }

        #endregion

    }
}
