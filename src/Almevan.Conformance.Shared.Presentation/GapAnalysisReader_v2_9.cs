/*
 * Rebuilds a GapAnalysisModel from XML with one forward-only XmlReader that each private method
 * advances in turn, so the call order in ReadGapAnalysisModel is the order the elements must
 * appear in. Top-level settings are found with ReadToFollowing, then the reference document and,
 * depending on the selection type, a query document or a list of HL7 files are resolved through
 * the server adapter's library. The filter tree, attribute groups and optional difference filter
 * lists follow, each step expecting the cursor where the previous one left it. Missing elements
 * raise XmlElementNotFoundException, unresolvable profiles raise GenericException, and partly
 * missing HL7 files raise GapAnalysisLoading_Error.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Xml;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;


namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// This is the reader that can interpret Gap Analysis XML's version 2.9.
    /// </summary>
    public class GapAnalysisReader_v2_9 : IGapAnalysisReader
    {
        #region Static Members

        /// <summary>
        /// Despite the ATTRIBUTE prefix, SendingSystemType, GapAnalysisOptions, SelectionType and
        /// the three delimiter regex names are located as elements with ReadToFollowing. Id, Name,
        /// Description, UseLibrary and SelectionType are read as attributes on the current element,
        /// so SelectionType serves in both roles.
        /// </summary>
        public static string XML_ATTRIBUTE_VERSION = "Version";
        public static string XML_ATTRIBUTE_SENDING_SYSTEM_TYPE = "SendingSystemType";
        public static string XML_ATTRIBUTE_GAP_ANALYSIS_OPTIONS = "GapAnalysisOptions";
        public static string XML_ATTRIBUTE_SELECTION_TYPE = "SelectionType";
        public static string XML_ATTRIBUTE_MESSAGE_BEGINNING_DELIMITER_REGEX = "MessageBeginningDelimiterRegex";
        public static string XML_ATTRIBUTE_MESSAGE_ENDING_DELIMITER_REGEX = "MessageEndingDelimiterRegex";
        public static string XML_ATTRIBUTE_SEGMENT_ENDING_DELIMITER_REGEX = "SegmentEndingDelimiterRegex";
        public static string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";
        public static string XML_ATTRIBUTE_ID = "Id";
        public static string XML_ATTRIBUTE_NAME = "Name";
        public static string XML_ATTRIBUTE_DESCRIPTION = "Description";

        /// <summary>
        /// The two library specification elements carry their document id in the Id attribute; the
        /// four difference filter lists are optional sections read at the very end.
        /// </summary>
        public static string XML_ELEMENT_GAP_ANALYSIS_PROJECT = "GapAnalysisProject";
        public static string XML_ELEMENT_REFERENCE_LIBRARY_SPECIFICATION = "ReferenceLibrarySpecification";
        public static string XML_ELEMENT_QUERY_LIBRARY_SPECIFICATION = "QueryLibrarySpecification";
        public static string XML_ELEMENT_FILE_MESSAGES = "FileMessages";
        public static string XML_ELEMENT_FILE = "File";
        public static string XML_ELEMENT_GAP_ANALYSIS_ELEMENTS = "GapAnalysisElements";
        public static string XML_ELEMENT_GAP_ANALYSIS_DATA = "GapAnalysisData";
        public static string XML_ELEMENT_GAP_ANALYSIS_ATTRIBUTES = "GapAnalysisAttributes";
        public static string XML_ELEMENT_TRIGGER_EVENT_DIFFERENCE_FILTERS = "TriggerEventDifferenceFilters";
        public static string XML_ELEMENT_SEGMENT_DIFFERENCE_FILTERS = "SegmentDifferenceFilters";
        public static string XML_ELEMENT_FIELD_DIFFERENCE_FILTERS = "FieldDifferenceFilters";
        public static string XML_ELEMENT_TABLE_DIFFERENCE_FILTERS = "TableDifferenceFilters";


        /// <summary>
        /// Wrapper element for each entry inside the four difference filter sections.
        /// </summary>
        private const string XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY = "GapAnalysisDifferenceFilterEntry";

        #endregion

        #region Abstract Implementation

        /// <summary>
        /// Event that indicates that there was a problem loading a GapAnalysis.
        /// </summary>
        public event EventHandler<System.EventArgs> GapAnalysisLoading_Error;

        /// <summary>
        /// This is the resource manager used to load resources.
        /// </summary>
        public ResourceManager ResourceManager { get; private set; }

        /// <summary>
        /// This creates a GapAnalysisReader_v2_9.
        /// </summary>
        public GapAnalysisReader_v2_9(System.Resources.ResourceManager resourceManager)
        {
            // Used only to look up the localized title and message text of the GenericException
            // errors thrown while loading.
            ResourceManager = resourceManager;
        }

        /// <summary>
        /// This reads an XML formatted as a GapAnalysis's version 2.9.
        /// </summary>
        public GapAnalysisModel ReadGapAnalysisModel(XmlReader reader)
        {
            // The reader is expected to sit on the enclosing element; for an empty element a model
            // with nothing read into it is returned and the reader is not advanced.
            GapAnalysisModel gapAnalysisModel = new GapAnalysisModel();

            if (!reader.IsEmptyElement)
            {
                // The order is fixed because each step only moves forward: SendingSystemType must
                // precede GapAnalysisOptions in the XML, and SelectionType must be read before the
                // query step, which branches on it. An element placed earlier than its step would
                // be scanned past and reported as not found.
                ReadSendingSystemType(reader, ref gapAnalysisModel);
                ReadGapAnalysisOptions(reader, ref gapAnalysisModel);
                ReadSelectionType(reader, ref gapAnalysisModel);
                ReadReferenceSpecificationDefinition(reader, ref gapAnalysisModel);
                ReadQuerySpecificationDefinition(reader, ref gapAnalysisModel);
                ReadGapAnalysisFilterModel(reader, ref gapAnalysisModel);
                ReadGapAnalysisDifferenceFilters(reader, ref gapAnalysisModel);
                // Consumes the end tag of the enclosing element; this throws XmlException if the
                // steps above did not leave the reader on it.
                reader.ReadEndElement();
            }

            return gapAnalysisModel;
        }

        /// <summary>
        /// This reads an XML formatted as a GapAnalysisFilterModel.
        /// </summary>
        public GapAnalysisFilterModel ReadGapAnalysisFilterModel(XmlReader reader)
        {
            // Can also be called on its own to read just a filter section. The three steps must
            // run in this order because the data and attributes steps do not search and need the
            // reader already on their element.
            GapAnalysisFilterModel gapAnalysisFilterModel = new GapAnalysisFilterModel();

            ReadGapAnalysisElements(reader, ref gapAnalysisFilterModel);
            ReadGapAnalysisData(reader, ref gapAnalysisFilterModel);
            ReadGapAnalysisAttributes(reader, ref gapAnalysisFilterModel);

            return gapAnalysisFilterModel;
        }

        protected void OnGapAnalysisLoading_Error(object sender, System.EventArgs e)
        {
            // The null check skips the call when nothing has subscribed, which would otherwise
            // throw NullReferenceException. The HL7 file step raises this with null event
            // arguments when some listed files could not be found.
            if (GapAnalysisLoading_Error != null)
            {
                GapAnalysisLoading_Error(sender, e);
            }
        }
        #endregion


        private void ReadGapAnalysisOptions(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // Searches forward from the current position, skipping anything in between; reaching
            // the end of the document without a match throws.
            if (!reader.ReadToFollowing(XML_ATTRIBUTE_GAP_ANALYSIS_OPTIONS))
            {
                throw new XmlElementNotFoundException(XML_ATTRIBUTE_GAP_ANALYSIS_OPTIONS, reader);
            }

            // Any exception while reading or parsing the content is caught and ignored, leaving
            // GapAnalysisOptions as it was instead of stopping the load.
            try
            {
                string gapAnalysisOptions = reader.ReadElementContentAsString();
                // None is passed as the fallback value for text that does not parse.
                gapAnalysisModel.GapAnalysisOptions = EnumUtil.TryParse(gapAnalysisOptions, GapAnalysisOptions.None);
            }
            catch
            {
            }
        }


        private void ReadSendingSystemType(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            if (!reader.ReadToFollowing(XML_ATTRIBUTE_SENDING_SYSTEM_TYPE))
            {
                throw new XmlElementNotFoundException(XML_ATTRIBUTE_SENDING_SYSTEM_TYPE, reader);
            }

            // ReadElementContentAsString leaves the reader after the end tag, so the next
            // ReadToFollowing starts from there; ComparisonSendingSystemType.None is passed as the
            // fallback value.
            string value = reader.ReadElementContentAsString();
            gapAnalysisModel.SendingSystemType = EnumUtil.TryParse(value, ComparisonSendingSystemType.None);
        }

        private void ReadSelectionType(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            if (!reader.ReadToFollowing(XML_ATTRIBUTE_SELECTION_TYPE))
            {
                throw new XmlElementNotFoundException(XML_ATTRIBUTE_SELECTION_TYPE, reader);
            }

            string value = reader.ReadElementContentAsString();
            // Document is passed as the fallback value; that value sends
            // ReadQuerySpecificationDefinition down its library-document branch.
            gapAnalysisModel.SelectionType = EnumUtil.TryParse(value, LogReferenceSelectionType.Document);
        }

        private void ReadReferenceSpecificationDefinition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // Only the element's Id attribute is used and the reader stays on this start tag, so
            // the following search starts from inside it.
            if (!reader.ReadToFollowing(XML_ELEMENT_REFERENCE_LIBRARY_SPECIFICATION))
            {
                throw new XmlElementNotFoundException(XML_ELEMENT_REFERENCE_LIBRARY_SPECIFICATION, reader);
            }

            try
            {
                // The same Id is resolved twice, once to a LibraryDocument from the adapter's
                // library and once to its HL7 specification definition; both must produce a value.
                var library = Adapter.Instance.ReuseOrGetLibrary();
                gapAnalysisModel.ReferenceLibraryDocument = library.GetDocumentById(reader[XML_ATTRIBUTE_ID]);
                gapAnalysisModel.ReferenceSpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(reader[XML_ATTRIBUTE_ID]);

                // A null from either lookup becomes a GenericException carrying the localized
                // cannot-load-profile title and message.
                if (gapAnalysisModel.ReferenceLibraryDocument == null ||
                    gapAnalysisModel.ReferenceSpecificationDefinition == null)
                {
                    string title = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                    string message = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                    throw new GenericException(title, message);
                }
            }
            catch (ServerAdapter.ServerAdapterException)
            {
                // Adapter failures are reported with the same localized cannot-load-profile text,
                // so a failing adapter call and a missing document look alike to the caller.
                string title = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                string message = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                throw new GenericException(title, message);
            }
        }

        private void ReadQuerySpecificationDefinition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // Branches on the SelectionType read earlier, so ReadSelectionType must have run
            // first. Document loads a second library document by Id as the reference step does;
            // HL7FileUsingUserProfile reads three delimiter regexes and the file list; any other
            // selection type reads nothing here and leaves the reader where it is.
            if (gapAnalysisModel.SelectionType == LogReferenceSelectionType.Document)
            {
                if (!reader.ReadToFollowing(XML_ELEMENT_QUERY_LIBRARY_SPECIFICATION))
                {
                    throw new XmlElementNotFoundException(XML_ELEMENT_QUERY_LIBRARY_SPECIFICATION, reader);
                }

                try
                {
                    // Same two lookups as the reference step, applied to the query document's Id.
                    var library = Adapter.Instance.ReuseOrGetLibrary();
                    gapAnalysisModel.QueryLibraryDocument = library.GetDocumentById(reader[XML_ATTRIBUTE_ID]);
                    gapAnalysisModel.QuerySpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(reader[XML_ATTRIBUTE_ID]);

                    if (gapAnalysisModel.QueryLibraryDocument == null ||
                        gapAnalysisModel.QuerySpecificationDefinition == null)
                    {
                        string title = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                        string message = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                        throw new GenericException(title, message);
                    }
                }
                catch (ServerAdapter.ServerAdapterException)
                {
                    // Adapter failures get the same localized cannot-load-profile text as a null
                    // lookup.
                    string title = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                    string message = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                    throw new GenericException(title, message);
                }
            }
            else if (gapAnalysisModel.SelectionType == LogReferenceSelectionType.HL7FileUsingUserProfile)
            {
                // The three regex strings are stored as read, and each must appear in this order
                // after the selection type.
                if (!reader.ReadToFollowing(XML_ATTRIBUTE_MESSAGE_BEGINNING_DELIMITER_REGEX))
                {
                    throw new XmlElementNotFoundException(XML_ATTRIBUTE_MESSAGE_BEGINNING_DELIMITER_REGEX, reader);
                }
                gapAnalysisModel.MessageBeginningDelimiterRegex = reader.ReadElementContentAsString();

                if (!reader.ReadToFollowing(XML_ATTRIBUTE_MESSAGE_ENDING_DELIMITER_REGEX))
                {
                    throw new XmlElementNotFoundException(XML_ATTRIBUTE_MESSAGE_ENDING_DELIMITER_REGEX, reader);
                }
                gapAnalysisModel.MessageEndingDelimiterRegex = reader.ReadElementContentAsString();

                if (!reader.ReadToFollowing(XML_ATTRIBUTE_SEGMENT_ENDING_DELIMITER_REGEX))
                {
                    throw new XmlElementNotFoundException(XML_ATTRIBUTE_SEGMENT_ENDING_DELIMITER_REGEX, reader);
                }
                gapAnalysisModel.SegmentEndingDelimiterRegex = reader.ReadElementContentAsString();

                // Only this element's File children carry entries; the element itself has no
                // content that is read.
                if (!reader.ReadToFollowing(XML_ELEMENT_FILE_MESSAGES))
                {
                    throw new XmlElementNotFoundException(XML_ELEMENT_FILE_MESSAGES, reader);
                }

                // For an empty FileMessages element the whole block is skipped: FileMessages is
                // not assigned and neither the zero-files error nor the event is raised.
                if (!reader.IsEmptyElement)
                {
                    // A new dictionary replaces any previous one; each key is an OpenSaveEntry and
                    // each value starts as null.
                    gapAnalysisModel.FileMessages = new Dictionary<OpenSaveEntry, List<string>>();
                    // Counts every File element seen, including those whose document or path could
                    // not be found, so it can be compared with the number actually added.
                    int messageCount = 0;

                    // The loop continues while the next content node is a File element and stops
                    // at the first other element or at the closing FileMessages tag, which is left
                    // for the next forward search to pass over.
                    while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_FILE)
                    {
                        messageCount++;
                        ReadFileMessage(reader, ref gapAnalysisModel);
                    }

                    // No usable file at all is fatal: two File entries whose paths both no longer
                    // exist leave the dictionary empty and raise the localized
                    // cannot-load-HL7-files error.
                    if (gapAnalysisModel.FileMessages.Count == 0)
                    {
                        string title = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadHL7FilesError");
                        string message = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadHL7FilesError");
                        throw new GenericException(title, message);
                    }

                    // A partial load continues but notifies subscribers: with three File entries
                    // of which one path is missing, messageCount is 3 and the dictionary holds 2,
                    // so the event fires once.
                    if (messageCount != gapAnalysisModel.FileMessages.Count)
                    {
                        OnGapAnalysisLoading_Error(this, null);
                    }
                }
            }
        }

        private void ReadGapAnalysisFilterModel(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // Delegates to the public overload and stores its result, so a filter section is
            // parsed the same way whether read alone or inside a project.
            gapAnalysisModel.GapAnalysisFilter = this.ReadGapAnalysisFilterModel(reader);
        }

        private void ReadGapAnalysisElements(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            // This is the only filter step that searches forward; the data and attributes steps
            // expect the reader to land directly on their element.
            if (!reader.ReadToFollowing(XML_ELEMENT_GAP_ANALYSIS_ELEMENTS))
            {
                throw new XmlElementNotFoundException(XML_ELEMENT_GAP_ANALYSIS_ELEMENTS, reader);
            }

            // An empty element leaves SavedMsgTypeNodes untouched; otherwise it is replaced by a
            // new list.
            if (!reader.IsEmptyElement)
            {
                gapAnalysisFilterModel.SavedMsgTypeNodes = new List<MsgTypeNode>();
                // Each child named by MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE becomes a message
                // type node; the loop stops at the first other element or the closing tag.
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.Name == MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE)
                {
                    gapAnalysisFilterModel.SavedMsgTypeNodes.Add(ReadMsgTypeNode(reader));
                }
            }
            // Moves past the closing tag, or past the empty element itself, so ReadGapAnalysisData
            // can check the current node without searching.
            reader.Read();
        }

        private void ReadGapAnalysisData(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            // The element must be the next content node after GapAnalysisElements, or
            // XmlElementNotFoundException is thrown. This check compares Name, which includes any
            // prefix, while the attributes step compares LocalName.
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != XML_ELEMENT_GAP_ANALYSIS_DATA)
            {
                throw new XmlElementNotFoundException(XML_ELEMENT_GAP_ANALYSIS_DATA, reader);
            }

            if (!reader.IsEmptyElement)
            {
                gapAnalysisFilterModel.SavedTableTypeNodes = new List<TableTypeNode>();
                // Child elements must be named exactly TableType to be read.
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.Name == "TableType")
                {
                    gapAnalysisFilterModel.SavedTableTypeNodes.Add(ReadTableTypeNode(reader));
                }
            }
            // Moves past the closing tag or the empty element so that GapAnalysisAttributes is the
            // next content node.
            reader.Read();
        }

        private void ReadGapAnalysisAttributes(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            // The element must be the current content node; no search is done.
            if (reader.MoveToContent() != XmlNodeType.Element || reader.LocalName != XML_ELEMENT_GAP_ANALYSIS_ATTRIBUTES)
            {
                throw new XmlElementNotFoundException(XML_ELEMENT_GAP_ANALYSIS_ATTRIBUTES, reader);
            }

            if (!reader.IsEmptyElement)
            {
                // Steps into the first child. The eight groups below are each optional but are
                // checked once, in this fixed order, so a group that appears out of order is not
                // matched and the final ReadEndElement then throws because the reader is still on
                // it.
                reader.Read();
                
                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "MessageAttributes")
                {
                    // A present group discards whatever the collection held and refills it, so an
                    // empty MessageAttributes element leaves the collection empty, while a group
                    // absent from the XML leaves its collection untouched.
                    gapAnalysisFilterModel.MessageAttributes.Clear();
                    
                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
                        {
                            // The text of each DifferenceAttributeType child is handed to
                            // DifferenceAttributeType.Read to produce one entry.
                            gapAnalysisFilterModel.MessageAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        // Consumes the group's closing tag after its last entry; an empty group
                        // has no closing tag, so this is skipped for it.
                        reader.ReadEndElement();
                    }
                    // Advances so that the next group check starts from a new node.
                    reader.Read();
                }

                // Same pattern as MessageAttributes: clear, then refill from any
                // DifferenceAttributeType children.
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

                // Last group; after it the reader must be on the closing GapAnalysisAttributes
                // tag.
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


                // Consumes the closing GapAnalysisAttributes tag; any unrecognized child still
                // under the reader makes this throw XmlException.
                reader.ReadEndElement();
            }
        }

        private void ReadFileMessage(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // UseLibrary decides whether the element's text is a library document id or a file
            // system path; it has to be read before ReadElementContentAsString moves the reader
            // off the element and its attributes.
            bool useLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
            string fileMessage = reader.ReadElementContentAsString();

            if (useLibrary)
            {
                // Ids that the library cannot resolve are skipped without error here; they only
                // show up through the count comparison in the caller.
                LibraryDocument document = ServerAdapter.Adapter.Instance.ReuseOrGetLibrary().GetDocumentById(fileMessage);
                if (document != null)
                {
                    // Dictionary.Add throws ArgumentException if an equal OpenSaveEntry is already
                    // a key.
                    gapAnalysisModel.FileMessages.Add(DocumentLibraryUtil.Instance.GetOpenSaveEntry(document), null);
                }
            }
            else
            {
                // Paths that do not exist when loading are skipped the same way as unresolved
                // library ids; a relative path is resolved against the process's current
                // directory.
                if ((new System.IO.FileInfo(fileMessage)).Exists)
                {
                    gapAnalysisModel.FileMessages.Add(new OpenSaveEntry(fileMessage), null);
                }
            }
        }

        private MsgTypeNode ReadMsgTypeNode(XmlReader reader)
        {
            // Called with the reader on a message type element; the check throws if the caller's
            // loop handed over a different node.
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE)
            {
                throw new XmlElementNotFoundException(MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE, reader);
            }

            // Name and SelectionType come from attributes; NotSelected is passed as the fallback
            // selection, as in each node reader below.
            MsgTypeNode msgTypeNode = new MsgTypeNode(reader[XML_ATTRIBUTE_NAME], EnumUtil.TryParse(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.NotSelected));
            if (!reader.IsEmptyElement)
            {
                // Only MessageFilter children are read; the loop stops at the first other element
                // or the closing tag.
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.Name == MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER)
                {
                    msgTypeNode.MessageFilterNodes.Add(ReadMessageFilterNode(reader, msgTypeNode));
                }

                // Consumes this element's closing tag before returning to the caller's loop.
                reader.ReadEndElement();
            }

            return msgTypeNode;
        }

        private MessageFilterNode ReadMessageFilterNode(XmlReader reader, BaseNode parent)
        {
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER)
            {
                throw new XmlElementNotFoundException(MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER, reader);
            }

            // The parent node is passed down so each node is built knowing its owner in the tree.
            MessageFilterNode messageFilterNode = new MessageFilterNode(parent, reader[XML_ATTRIBUTE_NAME], EnumUtil.TryParse(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.NotSelected));

            if (!reader.IsEmptyElement)
            {
                // Children are segment link filters, each read with this node as parent.
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.Name == SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)
                {
                    messageFilterNode.SegmentLinkFilterNodes.Add(ReadSegmentLinkFilterNode(reader, messageFilterNode));
                }
                reader.ReadEndElement();
            }

            return messageFilterNode;
        }

        private SegmentLinkFilterNode ReadSegmentLinkFilterNode(XmlReader reader, BaseNode parent)
        {
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)
            {
                throw new XmlElementNotFoundException(SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER, reader);
            }

            // Segment link filters can nest to any depth and can also hold field link filters; the
            // two kinds may be interleaved in any order.
            SegmentLinkFilterNode segmentLinkFilterNode = new SegmentLinkFilterNode(parent, reader[XML_ATTRIBUTE_NAME], EnumUtil.TryParse(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.NotSelected));
            if (!reader.IsEmptyElement)
            {
                // Unlike the other message tree readers, this loop does not stop on an unexpected
                // element name: such elements produce no node and reading continues until the
                // closing tag.
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element)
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

        private FieldLinkFilterNode ReadFieldLinkFilterNode(XmlReader reader, BaseNode parent)
        {
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER)
            {
                throw new XmlElementNotFoundException(FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER, reader);
            }

            // Field link filters take their label from the Description attribute rather than Name,
            // and nest only inside other field link filters.
            FieldLinkFilterNode fieldLinkFilterNode = new FieldLinkFilterNode(parent, reader[XML_ATTRIBUTE_DESCRIPTION], EnumUtil.TryParse(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.NotSelected));

            if (!reader.IsEmptyElement)
            {
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.Name == FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER)
                {
                    fieldLinkFilterNode.FieldLinkFilterNodes.Add(ReadFieldLinkFilterNode(reader, fieldLinkFilterNode));
                }
                reader.ReadEndElement();
            }

            return fieldLinkFilterNode;
        }

        private TableTypeNode ReadTableTypeNode(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != "TableType")
            {
                throw new XmlElementNotFoundException("TableType", reader);
            }

            // Table types have no parent passed in; they are the top level under GapAnalysisData.
            TableTypeNode tableTypeNode = new TableTypeNode 
            { 
                Name = reader[XML_ATTRIBUTE_NAME],
                SelectionType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.NotSelected)
            };

            if (!reader.IsEmptyElement)
            {
                // Only TableFilter children become nodes and other elements are stepped over; the
                // loop ends on the TableType closing tag.
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (reader.Name == TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER)
                    {
                        tableTypeNode.TableFilterNodes.Add(ReadTableFilterModel(reader, tableTypeNode));
                    }
                }
            }
            // There is no ReadEndElement here, unlike the message tree readers: the reader is
            // returned on the closing tag, or on the element itself if it was empty, and the
            // caller's loop moves past it.
            return tableTypeNode;
        }

        private TableFilterNode ReadTableFilterModel(XmlReader reader, BaseNode parent)
        {
            // Leaf reader: it only reads attributes and leaves the reader on the TableFilter
            // element for the caller's loop to move past.
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER)
            {
                throw new XmlElementNotFoundException(TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER, reader);
            }

            // Table filters keep both Name and Description, with NotSelected as the fallback
            // selection.
            return new TableFilterNode(parent, reader[XML_ATTRIBUTE_NAME], reader[XML_ATTRIBUTE_DESCRIPTION], EnumUtil.TryParse(reader[XML_ATTRIBUTE_SELECTION_TYPE], SelectionType.NotSelected));
        }

        private void ReadGapAnalysisDifferenceFilters(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // Each of the four sections is optional, is checked once in this order, and appends to
            // the model's existing list rather than replacing it.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_TRIGGER_EVENT_DIFFERENCE_FILTERS)
            {
                if (!reader.IsEmptyElement)
                {
                    // Each entry element is parsed by GapAnalysisDifferenceFilterEntry.ReadXml, so
                    // where the reader stops after an entry is decided there.
                    while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY)
                    {
                        GapAnalysisDifferenceFilterEntry differenceFilterEntry = new GapAnalysisDifferenceFilterEntry();
                        differenceFilterEntry.ReadXml(reader);
                        gapAnalysisModel.TriggerEventDifferenceFilters.Add(differenceFilterEntry);
                    }
                }
                // Moves past the section's closing tag, or past the empty section element, before
                // the next check.
                reader.Read();
            }

            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_SEGMENT_DIFFERENCE_FILTERS)
            {
                if (!reader.IsEmptyElement)
                {
                    while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY)
                    {
                        GapAnalysisDifferenceFilterEntry differenceFilterEntry = new GapAnalysisDifferenceFilterEntry();
                        differenceFilterEntry.ReadXml(reader);
                        gapAnalysisModel.SegmentDifferenceFilters.Add(differenceFilterEntry);
                    }
                }
                reader.Read();
            }

            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_FIELD_DIFFERENCE_FILTERS)
            {
                if (!reader.IsEmptyElement)
                {
                    while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY)
                    {
                        GapAnalysisDifferenceFilterEntry differenceFilterEntry = new GapAnalysisDifferenceFilterEntry();
                        differenceFilterEntry.ReadXml(reader);
                        gapAnalysisModel.FieldDifferenceFilters.Add(differenceFilterEntry);
                    }
                }
                reader.Read();
            }

            // Last section; after it ReadGapAnalysisModel expects the reader on the project's
            // closing tag.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_TABLE_DIFFERENCE_FILTERS)
            {
                if (!reader.IsEmptyElement)
                {
                    while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY)
                    {
                        GapAnalysisDifferenceFilterEntry differenceFilterEntry = new GapAnalysisDifferenceFilterEntry();
                        differenceFilterEntry.ReadXml(reader);
                        gapAnalysisModel.TableDifferenceFilters.Add(differenceFilterEntry);
                    }
                }
                reader.Read();
            }
        }
    }
}
