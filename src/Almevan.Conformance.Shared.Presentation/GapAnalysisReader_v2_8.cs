/*
 * Turns a saved gap-analysis project, read forward in one pass from an XmlReader, into a
 * GapAnalysisModel. ReadGapAnalysisModel fills the model in a fixed order: sending system type,
 * options, selection type and reference specification. Next comes either a query specification or
 * file-based message settings, chosen by that selection type, then the filter model and finally
 * the optional difference filter lists. The filter model holds a tree of message-type, message,
 * segment-link and field-link filter nodes, plus table-type nodes and several attribute lists.
 * Each tree node is built by a helper that checks it sits on the expected element, reads its
 * attributes and then loops over its child elements. Missing required elements, profiles that
 * cannot be resolved or an empty file set end the load with an exception; files that are only
 * partly missing just raise GapAnalysisLoading_Error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Xml;

using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Shared.HL7;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7.UI.Presentation;
using System.Resources;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Implements IGapAnalysisReader. Apart from the ResourceManager and any event subscribers it
    /// keeps no state between calls, so each read works only through the XmlReader passed in and
    /// the model it returns.
    /// </summary>
    public class GapAnalysisReader_v2_8 : IGapAnalysisReader
    {
        /// <summary>
        /// Local name of each entry element inside the four difference-filter lists. Entries are
        /// recognized by this name, and in the trigger-event list any other child element is
        /// skipped.
        /// </summary>
        private const string XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY = "GapAnalysisDifferenceFilterEntry";

        #region Constructor
        /// <summary>
        /// Stores the resource manager that supplies the localized title and message used when a
        /// profile or the HL7 files cannot be loaded. It is not checked for null here.
        /// </summary>
        public GapAnalysisReader_v2_8(ResourceManager resourceManager)
        {
            ResourceManager = resourceManager;
        }

        #endregion
        // *****************************************************************************************
        #region Events

        public event EventHandler<EventArgs> GapAnalysisLoading_Error;

        #endregion
        // *****************************************************************************************
        #region Public Methods

        public ResourceManager ResourceManager { get; private set; }

        /// <summary>
        /// Expects the reader to be on the project's root element. It returns a new model per call
        /// and leaves the reader after the root's end tag.
        /// </summary>
        public GapAnalysisModel ReadGapAnalysisModel(XmlReader reader)
        {
            // Fields whose XML sections are absent or optional keep whatever values this new model
            // starts with.
            GapAnalysisModel gapAnalysisModel = new GapAnalysisModel();

            // A self-closing root element yields the default model without consuming anything
            // more, since it has no children and no end tag to read.
            if (!reader.IsEmptyElement)
            {
                // Order matters. Each step searches forward with ReadToFollowing from where the
                // previous one stopped, so the XML must list these sections in this order.
                // ReadQuerySpecificationDefinition also branches on the SelectionType set just
                // before it.
                ReadSendingSystemType(reader, ref gapAnalysisModel);
                ReadGapAnalysisOptions(reader, ref gapAnalysisModel);
                ReadSelectionType(reader, ref gapAnalysisModel);
                ReadReferenceSpecificationDefinition(reader, ref gapAnalysisModel);
                ReadQuerySpecificationDefinition(reader, ref gapAnalysisModel);
                // From here on most sections are checked at the reader's current position rather
                // than searched for, so they must follow each other directly.
                ReadGapAnalysisFilterModel(reader, ref gapAnalysisModel);
                ReadGapAnalysisDifferenceFilters(reader, ref gapAnalysisModel);

                // Consumes the root's end tag. It throws if the reader is still on an element, for
                // example a difference filter list that appeared out of the expected order.
                reader.ReadEndElement();
            }

            return gapAnalysisModel;
        }

        /// <summary>
        /// Builds the filter model from three consecutive sections: GapAnalysisElements,
        /// GapAnalysisData and GapAnalysisAttributes.
        /// </summary>
        public GapAnalysisFilterModel ReadGapAnalysisFilterModel(XmlReader reader)
        {
            GapAnalysisFilterModel gapAnalysisFilterModel = new GapAnalysisFilterModel();
            // Only GapAnalysisElements is found by a forward search. The data and attribute
            // sections are checked in place, so they must come directly after it, in this order.
            ReadGapAnalysisElements(reader, ref gapAnalysisFilterModel);
            ReadGapAnalysisData(reader, ref gapAnalysisFilterModel);
            ReadGapAnalysisAttributes(reader, ref gapAnalysisFilterModel);
            return gapAnalysisFilterModel;
        }

        #endregion
        // *****************************************************************************************
        #region Protected Methods

        protected void OnGapAnalysisLoading_Error(object sender, EventArgs e)
        {
            // Checks for subscribers first, because invoking the event with none attached would
            // throw a NullReferenceException.
            if (GapAnalysisLoading_Error != null)
            {
                GapAnalysisLoading_Error.Invoke(sender, e);
            }
        }

        #endregion
        // *****************************************************************************************
        #region Private Methods

        private void ReadGapAnalysisOptions(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // Although the constant is named as an attribute, it is looked up here as an element
            // name. A missing element aborts the whole load with XmlElementNotFoundException.
            if (!reader.ReadToFollowing(XML_ATTRIBUTE_GAP_ANALYSIS_OPTIONS))
            {
                throw new XmlElementNotFoundException(XML_ATTRIBUTE_GAP_ANALYSIS_OPTIONS, reader);
            }

            // Any exception while reading or parsing the content is swallowed. The model then
            // keeps its initial GapAnalysisOptions value, and reading continues from wherever the
            // reader stopped.
            try
            {
                string tmpGapAnalysisOptions = reader.ReadElementContentAsString();
                // None is handed to EnumUtil.TryParse together with the element text, as the value
                // to use when the text does not parse.
                gapAnalysisModel.GapAnalysisOptions = EnumUtil.TryParse<GapAnalysisOptions>(tmpGapAnalysisOptions, GapAnalysisOptions.None);
            }
            catch
            {
            }
        }

        /// <summary>
        /// This is the first section read, so it is found by searching forward from the root.
        /// Generic is the value handed to EnumUtil.TryParse for text that does not parse.
        /// </summary>
        private void ReadSendingSystemType(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            if (!reader.ReadToFollowing(XML_ATTRIBUTE_SENDING_SYSTEM_TYPE))
            {
                throw new XmlElementNotFoundException(XML_ATTRIBUTE_SENDING_SYSTEM_TYPE, reader);
            }

            gapAnalysisModel.SendingSystemType = EnumUtil.TryParse<ComparisonSendingSystemType>(reader.ReadElementContentAsString(), ComparisonSendingSystemType.Generic);
        }

        private void ReadSelectionType(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // The selection type decides which branch ReadQuerySpecificationDefinition takes, so
            // it has to be read before that method runs.
            if (!reader.ReadToFollowing(XML_ATTRIBUTE_SELECTION_TYPE))
            {
                throw new XmlElementNotFoundException(XML_ATTRIBUTE_SELECTION_TYPE, reader);
            }

            // SpecificationProfile is the value handed to EnumUtil.TryParse for text that does not
            // parse. It also selects the query-specification branch later.
            gapAnalysisModel.SelectionType = EnumUtil.TryParse<LogReferenceSelectionType>(reader.ReadElementContentAsString(), LogReferenceSelectionType.SpecificationProfile);
        }

        /// <summary>
        /// Resolves the reference specification through the shared library and throws a localized
        /// GenericException if it cannot be resolved.
        /// </summary>
        private void ReadReferenceSpecificationDefinition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            if (!reader.ReadToFollowing(XML_ELEMENT_REFERENCE_LIBRARY_SPECIFICATION))
            {
                throw new XmlElementNotFoundException(XML_ELEMENT_REFERENCE_LIBRARY_SPECIFICATION, reader);
            }

            try
            {
                // Both the library document and the specification definition are looked up by the
                // same Id attribute. The reader is on the ReferenceLibrarySpecification element
                // that ReadToFollowing just found, so reader[...] reads that element's attributes.
                Library library = Adapter.Instance.ReuseOrGetLibrary();
                gapAnalysisModel.ReferenceLibraryDocument = library.GetDocumentById(reader[XML_ATTRIBUTE_ID]);
                gapAnalysisModel.ReferenceSpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(reader[XML_ATTRIBUTE_ID]);

                // Both lookups must succeed. A null from either one ends the load with the
                // localized cannot-load-profile message.
                if (gapAnalysisModel.ReferenceLibraryDocument == null || gapAnalysisModel.ReferenceSpecificationDefinition == null)
                {
                    string resourceTitle = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                    string resourceMessage = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                    throw new GenericException(resourceTitle, resourceMessage);
                }
            }
            catch (ServerAdapterException)
            {
                // A ServerAdapterException is reported with the same localized title and message
                // as a missing document, so callers see one error for both cases.
                string resourceTitle = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                string resourceMessage = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                throw new GenericException(resourceTitle, resourceMessage);
            }
        }

        /// <summary>
        /// Reads the side being compared against the reference. For SpecificationProfile it
        /// resolves a second library specification. For File it reads delimiter regexes and a list
        /// of message files. Any other selection type reads nothing here.
        /// </summary>
        private void ReadQuerySpecificationDefinition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // Same lookup and error handling as the reference specification, applied to the
            // QueryLibrarySpecification element and its Id attribute.
            if (gapAnalysisModel.SelectionType == LogReferenceSelectionType.SpecificationProfile)
            {
                if (!reader.ReadToFollowing(XML_ELEMENT_QUERY_LIBRARY_SPECIFICATION))
                {
                    throw new XmlElementNotFoundException(XML_ELEMENT_QUERY_LIBRARY_SPECIFICATION, reader);
                }

                try
                {
                    Library library = Adapter.Instance.ReuseOrGetLibrary();
                    gapAnalysisModel.QueryLibraryDocument = library.GetDocumentById(reader[XML_ATTRIBUTE_ID]);
                    gapAnalysisModel.QuerySpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(reader[XML_ATTRIBUTE_ID]);

                    if (gapAnalysisModel.QueryLibraryDocument == null || gapAnalysisModel.QuerySpecificationDefinition == null)
                    {
                        string resourceTitle = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                        string resourceMessage = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                        throw new GenericException(resourceTitle, resourceMessage);
                    }
                }
                catch (ServerAdapterException)
                {
                    string resourceTitle = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                    string resourceMessage = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                    throw new GenericException(resourceTitle, resourceMessage);
                }
            }
            else if (gapAnalysisModel.SelectionType == LogReferenceSelectionType.File)
            {
                // The file branch needs three delimiter regexes, searched for in this order and
                // stored as the element text without further checks. They are followed by the
                // FileMessages list.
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

                if (!reader.ReadToFollowing(XML_ELEMENT_FILE_MESSAGES))
                {
                    throw new XmlElementNotFoundException(XML_ELEMENT_FILE_MESSAGES, reader);
                }

                // A self-closing FileMessages element leaves the model's FileMessages as it was
                // and raises no error.
                if (!reader.IsEmptyElement)
                {
                    // Keys are the resolved file entries. Values stay null because the messages
                    // themselves are not loaded here.
                    gapAnalysisModel.FileMessages = new Dictionary<OpenSaveEntry, List<string>>();

                    // Counts every File element seen, resolved or not, so it can be compared with
                    // how many entries were actually added.
                    int nbExpectedFiles = 0;
                    // Collects consecutive File children. The first node that is not a File
                    // element, normally the list's end tag, ends the loop.
                    while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_FILE)
                    {
                        nbExpectedFiles++;
                        ReadFileMessage(reader, ref gapAnalysisModel);
                    }

                    // Having no resolvable file is fatal, whether the list had no File children or
                    // none of them resolved.
                    if (gapAnalysisModel.FileMessages.Count == 0)
                    {
                        string resourceTitle = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadHL7FilesError");
                        string resourceMessage = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadHL7FilesError");
                        throw new GenericException(resourceTitle, resourceMessage);
                    }

                    // If some but not all files resolved, loading continues and only the error
                    // event is raised, with null event args. For example, three File elements of
                    // which two exist on disk give a count of 2 against 3 expected, so the event
                    // fires once.
                    if (nbExpectedFiles != gapAnalysisModel.FileMessages.Count)
                    {
                        OnGapAnalysisLoading_Error(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the public ReadGapAnalysisFilterModel so the top-level read keeps the same
        /// ref-parameter pattern as its other steps.
        /// </summary>
        private void ReadGapAnalysisFilterModel(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            gapAnalysisModel.GapAnalysisFilter = ReadGapAnalysisFilterModel(reader);
        }

        private void ReadGapAnalysisElements(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            // Searches forward for the elements section, which may therefore sit after other
            // content. The two sections that follow it are not searched for.
            if (!reader.ReadToFollowing(XML_ELEMENT_GAP_ANALYSIS_ELEMENTS))
            {
                throw new XmlElementNotFoundException(XML_ELEMENT_GAP_ANALYSIS_ELEMENTS, reader);
            }

            // For a self-closing section, SavedMsgTypeNodes is not replaced and keeps the value
            // this new filter model starts with.
            if (!reader.IsEmptyElement)
            {
                gapAnalysisFilterModel.SavedMsgTypeNodes = new List<MsgTypeNode>();
                // Collects consecutive message-type children. The first node that is not such an
                // element, normally the end tag, ends the loop.
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.Name == MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE)
                {
                    gapAnalysisFilterModel.SavedMsgTypeNodes.Add(ReadMsgTypeNode(reader));
                }
            }

            // Moves past the section's end tag, or past the self-closing element, so the next
            // MoveToContent lands on GapAnalysisData.
            reader.Read();
        }

        private void ReadGapAnalysisData(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            // Unlike the elements section, this one is not searched for. It must be the very next
            // content node, or the load fails.
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != XML_ELEMENT_GAP_ANALYSIS_DATA)
            {
                throw new XmlElementNotFoundException(XML_ELEMENT_GAP_ANALYSIS_DATA, reader);
            }
            else if (!reader.IsEmptyElement)
            {
                gapAnalysisFilterModel.SavedTableTypeNodes = new List<TableTypeNode>();
                // The literal "TableType" is the only child name accepted here. Collection stops
                // at the first node that is not a TableType element.
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.Name == "TableType")
                {
                    gapAnalysisFilterModel.SavedTableTypeNodes.Add(ReadTableTypeNode(reader));
                }
            }

            // Moves past the section's end tag, or past the self-closing element, onto the
            // attributes section.
            reader.Read();
        }

        private void ReadGapAnalysisAttributes(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            // Also checked in place, so GapAnalysisAttributes must directly follow
            // GapAnalysisData.
            if (reader.MoveToContent() != XmlNodeType.Element || reader.LocalName != XML_ELEMENT_GAP_ANALYSIS_ATTRIBUTES)
            {
                throw new XmlElementNotFoundException(XML_ELEMENT_GAP_ANALYSIS_ATTRIBUTES, reader);
            }
            else if (!reader.IsEmptyElement)
            {
                // Steps into the children. Each of the eight lists below is optional, but they are
                // accepted only in this fixed order, because each check looks at the current node
                // once.
                reader.Read();
                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "MessageAttributes")
                {
                    // A list that is present replaces the model's current content, even when it is
                    // self-closing and so leaves the list empty. An absent list leaves the
                    // existing content untouched.
                    gapAnalysisFilterModel.MessageAttributes.Clear();

                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
                        {
                            // ReadString returns the element's text and stops on its end tag,
                            // which the next loop Read moves past. DifferenceAttributeType.Read
                            // turns that text into the stored value.
                            gapAnalysisFilterModel.MessageAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }

                        // Consumes the MessageAttributes end tag that ended the loop.
                        reader.ReadEndElement();
                    }

                    reader.Read();
                }

                // The segment-group-link, segment, segment-link, data-type, field-link, table and
                // table-entry lists all repeat the MessageAttributes pattern: clear, refill from
                // DifferenceAttributeType children, then move on.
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

                // The field-link attribute list fills FieldLinkAttributes, the same way as the
                // lists above.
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

                // The table-entry list is the last one checked. Anything still on an element after
                // it causes the closing ReadEndElement to throw.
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

                // Consumes the GapAnalysisAttributes end tag. If a list appeared out of order, the
                // reader is still on that element and this call throws an XmlException.
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Resolves one File element into an OpenSaveEntry key, either from the shared library or
        /// from the file system. An entry that cannot be resolved is not added.
        /// </summary>
        private void ReadFileMessage(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // The UseLibrary attribute must be read before ReadElementContentAsString, because
            // that call moves the reader past this element and its attributes.
            bool useLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
            // The element text is a library document id when UseLibrary is true, and a file-system
            // path otherwise.
            string content = reader.ReadElementContentAsString();

            if (useLibrary)
            {
                LibraryDocument libDocument = Adapter.Instance.ReuseOrGetLibrary().GetDocumentById(content);
                // An id with no matching document is dropped here. The caller notices only through
                // its count of File elements.
                if (libDocument != null)
                {
                    gapAnalysisModel.FileMessages.Add(DocumentLibraryUtil.Instance.GetOpenSaveEntry(libDocument), null);
                }
            }
            else if (new FileInfo(content).Exists)
            {
                // A path that does not exist is dropped in the same way. If two entries compare
                // equal, Dictionary.Add throws an ArgumentException.
                gapAnalysisModel.FileMessages.Add(new OpenSaveEntry(content), null);
            }
        }

        /// <summary>
        /// Builds one message-type node and its message-filter children. It expects the reader to
        /// be on the message-type element and leaves it after that element's end tag.
        /// </summary>
        private MsgTypeNode ReadMsgTypeNode(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE)
            {
                throw new XmlElementNotFoundException(MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE, reader);
            }

            // The SelectionType attribute must hold a name from the SelectionType enum. Enum.Parse
            // throws when the attribute is missing or holds an unknown name.
            MsgTypeNode msgTypeNode = new MsgTypeNode(reader[XML_ATTRIBUTE_NAME], (SelectionType)Enum.Parse(typeof(SelectionType), reader[XML_ATTRIBUTE_SELECTION_TYPE]));

            if (!reader.IsEmptyElement)
            {
                // Only message-filter elements are accepted as children. The first other node,
                // normally the end tag, ends the loop.
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.Name == MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER)
                {
                    msgTypeNode.MessageFilterNodes.Add(ReadMessageFilterNode(reader, msgTypeNode));
                }

                // Consumes the message-type end tag where the loop stopped.
                reader.ReadEndElement();
            }

            return msgTypeNode;
        }

        /// <summary>
        /// Builds one message-filter node, linked to its parent, together with its
        /// segment-link-filter children.
        /// </summary>
        private MessageFilterNode ReadMessageFilterNode(XmlReader reader, BaseNode parent)
        {
            // By now we are already on the message filter node, let's check that.
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER)
            {
                throw new XmlElementNotFoundException(MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER, reader);
            }

            // Let's start by reading the attributes, which are part of the message filter node tag
            MessageFilterNode messageFilterModel = new MessageFilterNode(parent, reader[XML_ATTRIBUTE_NAME], (SelectionType)Enum.Parse(typeof(SelectionType), reader[XML_ATTRIBUTE_SELECTION_TYPE]));

            // For a self-closing element there are no children and no end tag to consume.
            if (!reader.IsEmptyElement)
            {
                // Then let's read the children
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.Name == SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)
                {
                    // Each child is built with this node as its parent, so the tree keeps upward
                    // links as it is read.
                    messageFilterModel.SegmentLinkFilterNodes.Add(ReadSegmentLinkFilterNode(reader, messageFilterModel));
                }

                reader.ReadEndElement();
            }

            return messageFilterModel;
        }

        /// <summary>
        /// Builds a segment-link-filter node. Its children can be further segment-link filters,
        /// read through this same method, or field-link filters.
        /// </summary>
        private SegmentLinkFilterNode ReadSegmentLinkFilterNode(XmlReader reader, BaseNode parent)
        {
            // By now we are already on the segment link filter node, let's check that.
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)
            {
                throw new XmlElementNotFoundException(SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER, reader);
            }

            // Let's start by reading the attributes, which are part of the segment link filter node tag
            SegmentLinkFilterNode segmentLinkFilterModel = new SegmentLinkFilterNode(parent, reader[XML_ATTRIBUTE_NAME], (SelectionType)Enum.Parse(typeof(SelectionType), reader[XML_ATTRIBUTE_SELECTION_TYPE]));

            if (!reader.IsEmptyElement)
            {
                // Then let's read the children. It can be subsegments or a field link filter.
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element)
                {
                    // Segment link filters may nest to any depth through this recursive call, each
                    // one created with the enclosing node as its parent.
                    if (reader.Name == SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)
                    {
                        segmentLinkFilterModel.SegmentLinkFilterNodes.Add(ReadSegmentLinkFilterNode(reader, segmentLinkFilterModel));
                    }
                    else if (reader.Name == FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER)
                    {
                        // Field-link filters found at this level belong to the current segment
                        // link rather than to a nested one.
                        segmentLinkFilterModel.FieldLinkFilterNodes.Add(ReadFieldLinkFilterNode(reader, segmentLinkFilterModel));
                    }
                }

                // Consumes this segment-link filter's end tag. That leaves the parent loop's next
                // Read on the node that follows it.
                reader.ReadEndElement();
            }

            return segmentLinkFilterModel;
        }

        /// <summary>
        /// Builds a field-link-filter node and its nested field-link filters.
        /// </summary>
        private FieldLinkFilterNode ReadFieldLinkFilterNode(XmlReader reader, BaseNode parent)
        {
            // By now we are already on the field link filter node, let's check that.
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER)
            {
                throw new XmlElementNotFoundException(FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER, reader);
            }

            // Let's start by reading the attributes, which are part of the field link filter node tag
            FieldLinkFilterNode fieldLinkFilterModel = new FieldLinkFilterNode(parent, reader[XML_ATTRIBUTE_DESCRIPTION], (SelectionType)Enum.Parse(typeof(SelectionType), reader[XML_ATTRIBUTE_SELECTION_TYPE]));

            if (!reader.IsEmptyElement)
            {
                // Then let's read the children
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.Name == FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER)
                {
                    // Field-link filters nest recursively, each one created with the enclosing
                    // field-link node as its parent.
                    fieldLinkFilterModel.FieldLinkFilterNodes.Add(ReadFieldLinkFilterNode(reader, fieldLinkFilterModel));
                }

                reader.ReadEndElement();
            }

            return fieldLinkFilterModel;
        }

        /// <summary>
        /// Builds one table-type node and its table-filter children from attributes alone.
        /// </summary>
        private TableTypeNode ReadTableTypeNode(XmlReader reader)
        {
            // By now we are already on the table type node, let's check that.
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != "TableType")
            {
                throw new XmlElementNotFoundException("TableType", reader);
            }

            // Let's start by reading the attributes, which are part of the table type node tag
            TableTypeNode tableTypeNode = new TableTypeNode
            {
                Name = reader[XML_ATTRIBUTE_NAME],
                SelectionType = (SelectionType)Enum.Parse(typeof(SelectionType), reader[XML_ATTRIBUTE_SELECTION_TYPE])
            };

            if (!reader.IsEmptyElement)
            {
                // Then let's read the children
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element)
                {
                    // Child elements with any other name are passed over without being added.
                    if (reader.Name == TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER)
                    {
                        tableTypeNode.TableFilterNodes.Add(ReadTableFilterModel(reader, tableTypeNode));
                    }
                }
            }

            return tableTypeNode;
        }

        /// <summary>
        /// A table filter is read only from its attributes, and the reader stays on its element.
        /// The calling loop's next Read then moves on.
        /// </summary>
        private TableFilterNode ReadTableFilterModel(XmlReader reader, BaseNode parent)
        {
            // By now we are already on the table filter node, let's check that.
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER)
            {
                throw new XmlElementNotFoundException(TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER, reader);
            }

            // Let's read the attributes, which are part of the table filter node tag, and return the model.
            return new TableFilterNode(parent, reader[XML_ATTRIBUTE_NAME],
                                  reader[XML_ATTRIBUTE_DESCRIPTION],
                                  (SelectionType)Enum.Parse(typeof(SelectionType), reader[XML_ATTRIBUTE_SELECTION_TYPE]));
        }

        /// <summary>
        /// Reads the four optional difference-filter lists in the order trigger events, segments,
        /// fields, tables. A list out of that order is not matched and is left for the root's
        /// ReadEndElement.
        /// </summary>
        private void ReadGapAnalysisDifferenceFilters(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // trigger events
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_TRIGGER_EVENT_DIFFERENCE_FILTERS)
            {
                // The flag is captured before ReadStartElement, because after that call the reader
                // is on a different node and IsEmptyElement would describe that node instead.
                bool isTriggerEventsNodeEmpty = reader.IsEmptyElement;
                reader.ReadStartElement(); // go to the next node after <TriggerEventDifferenceFilters>
                if (!isTriggerEventsNodeEmpty)
                {
                    // children
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // ReadXml must leave the reader past the entry, because on this branch
                        // nothing else advances the reader before the next MoveToContent.
                        if (reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY)
                        {
                            // create the entry object and read the content from the current xml node.
                            var entry = new GapAnalysisDifferenceFilterEntry();
                            entry.ReadXml(reader);
                            // add the entry to the list
                            gapAnalysisModel.TriggerEventDifferenceFilters.Add(entry);
                        }
                        else
                        {
                            // unknown node possibly discarded
                            reader.Skip();
                        }
                    }
                    // ensure the closure of the list node was read
                    reader.ReadEndElement();
                }
            }

            // The remaining three lists use a read-then-check loop. A Read comes before each name
            // check, and the loop stops at the first node that is not an entry element.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_SEGMENT_DIFFERENCE_FILTERS)
            {
                if (!reader.IsEmptyElement)
                {
                    while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY)
                    {
                        // create the entry object and read the content from the current xml node.
                        var entry = new GapAnalysisDifferenceFilterEntry();
                        entry.ReadXml(reader);
                        // add the entry to the list
                        gapAnalysisModel.SegmentDifferenceFilters.Add(entry);
                    }
                }
                // Moves past the segment list's end tag, or its self-closing element, to the next
                // optional list.
                reader.Read();
            }

            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_FIELD_DIFFERENCE_FILTERS)
            {
                if (!reader.IsEmptyElement)
                {
                    while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY)
                    {
                        // create the entry object and read the content from the current xml node.
                        var entry = new GapAnalysisDifferenceFilterEntry();
                        entry.ReadXml(reader);
                        // add the entry to the list
                        gapAnalysisModel.FieldDifferenceFilters.Add(entry);
                    }
                }
                // Moves past the field list's end tag, or its self-closing element, to the table
                // list.
                reader.Read();
            }

            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_TABLE_DIFFERENCE_FILTERS)
            {
                if (!reader.IsEmptyElement)
                {
                    while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTER_ENTRY)
                    {
                        // create the entry object and read the content from the current xml node.
                        var entry = new GapAnalysisDifferenceFilterEntry();
                        entry.ReadXml(reader);
                        // add the entry to the list
                        gapAnalysisModel.TableDifferenceFilters.Add(entry);
                    }
                }
                // Moves past the table list, leaving the reader for the root element's closing
                // ReadEndElement.
                reader.Read();
            }
        }
        #endregion

        /// <summary>
        /// Names that this reader matches. Several constants with the ATTRIBUTE prefix are looked
        /// up as element names through ReadToFollowing. SelectionType serves both as an element
        /// name and as an attribute name on the filter nodes.
        /// </summary>
        public static string XML_ATTRIBUTE_VERSION = "Version";
        public static string XML_ATTRIBUTE_SENDING_SYSTEM_TYPE = "SendingSystemType";
        public static string XML_ATTRIBUTE_GAP_ANALYSIS_OPTIONS = "GapAnalysisOptions";
        public static string XML_ATTRIBUTE_SELECTION_TYPE = "SelectionType";
        public static string XML_ATTRIBUTE_MESSAGE_BEGINNING_DELIMITER_REGEX = "MessageBeginningDelimiterRegex";
        public static string XML_ATTRIBUTE_MESSAGE_ENDING_DELIMITER_REGEX = "MessageEndingDelimiterRegex";
        public static string XML_ATTRIBUTE_SEGMENT_ENDING_DELIMITER_REGEX = "SegmentEndingDelimiterRegex";
        public static string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";
        /// <summary>
        /// Id, Name, Description and UseLibrary are read only as attributes of the current element,
        /// through the reader's indexer.
        /// </summary>
        public static string XML_ATTRIBUTE_ID = "Id";
        public static string XML_ATTRIBUTE_NAME = "Name";
        public static string XML_ATTRIBUTE_DESCRIPTION = "Description";

        /// <summary>
        /// Element names for the sections that are searched for or checked in place while reading
        /// the project.
        /// </summary>
        public static string XML_ELEMENT_GAP_ANALYSIS_PROJECT = "GapAnalysisProject";
        public static string XML_ELEMENT_REFERENCE_LIBRARY_SPECIFICATION = "ReferenceLibrarySpecification";
        public static string XML_ELEMENT_QUERY_LIBRARY_SPECIFICATION = "QueryLibrarySpecification";
        public static string XML_ELEMENT_FILE_MESSAGES = "FileMessages";
        public static string XML_ELEMENT_FILE = "File";
        public static string XML_ELEMENT_GAP_ANALYSIS_ELEMENTS = "GapAnalysisElements";
        public static string XML_ELEMENT_GAP_ANALYSIS_DATA = "GapAnalysisData";
        public static string XML_ELEMENT_GAP_ANALYSIS_ATTRIBUTES = "GapAnalysisAttributes";

        // Difference filters related elements
        public static string XML_ELEMENT_TRIGGER_EVENT_DIFFERENCE_FILTERS = "TriggerEventDifferenceFilters";
        /// <summary>
        /// Each difference-filter list is optional and is recognized only at the reader's current
        /// position, in the order listed here.
        /// </summary>
        public static string XML_ELEMENT_SEGMENT_DIFFERENCE_FILTERS = "SegmentDifferenceFilters";
        public static string XML_ELEMENT_FIELD_DIFFERENCE_FILTERS = "FieldDifferenceFilters";
        public static string XML_ELEMENT_TABLE_DIFFERENCE_FILTERS = "TableDifferenceFilters";
    }
}
