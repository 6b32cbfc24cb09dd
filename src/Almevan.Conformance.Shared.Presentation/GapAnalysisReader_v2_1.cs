/*
 * Reads a saved gap-analysis project from XML into a GapAnalysisModel. It reads the header first:
 * sending system type, selection type and reference profile, then either a query profile or
 * file-based settings. After that it reads the filter model: the message-type tree, the table
 * types and the difference-attribute lists. All reading is forward-only on the caller's XmlReader,
 * so the private readers must run in a fixed order, each leaving the reader where the next one
 * expects it. Profile ids are resolved through the server adapter library, and failures become a
 * GenericException with localized text from the ResourceManager. Message files missing on disk are
 * skipped and reported through the GapAnalysisLoading_Error event, or by an exception if none
 * remain.
 */
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Xml;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Keeps no state besides the ResourceManager and the error event; every read method works on
    /// the XmlReader passed in and only moves it forward.
    /// </summary>
    public class GapAnalysisReader_v2_1 : IGapAnalysisReader
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public GapAnalysisReader_v2_1(ResourceManager resourceManager)
        {
            // The resource manager is used only to look up the localized titles and messages of
            // the GenericException thrown when a profile or the message files cannot be loaded.
            ResourceManager = resourceManager;
        }

        #endregion Constructors

        #region Properties

        public ResourceManager ResourceManager { get; private set; }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Expects the reader on the element that encloses the project. For an empty element the
        /// model is returned with default values and the reader is not moved. Otherwise the header
        /// and filter readers run in this order, each continuing from where the previous one
        /// stopped.
        /// </summary>
        public GapAnalysisModel ReadGapAnalysisModel(XmlReader reader)
        {
            var gapAnalysisModel = new GapAnalysisModel();

            if (!reader.IsEmptyElement)
            {
                // SelectionType must be read before ReadQuerySpecificationDefinition, which
                // branches on it to decide which elements come next.
                this.ReadSendingSystemType(reader, ref gapAnalysisModel);
                this.ReadSelectionType(reader, ref gapAnalysisModel);
                this.ReadReferenceSpecificationDefinition(reader, ref gapAnalysisModel);
                this.ReadQuerySpecificationDefinition(reader, ref gapAnalysisModel);

                this.ReadGapAnalysisFilterModel(reader, ref gapAnalysisModel);

                // Consumes the enclosing end tag; XmlReader.ReadEndElement throws XmlException if
                // the reader is not then on an end tag.
                reader.ReadEndElement();
            }

            return gapAnalysisModel;
        }

        /// <summary>
        /// Builds a fresh filter model. Only ReadGapAnalysisElements searches forward with
        /// ReadToFollowing. The data and attribute readers require the reader to already sit on
        /// their element, so the three calls must stay in this order and each must leave the reader
        /// just after its own element.
        /// </summary>
        public GapAnalysisFilterModel ReadGapAnalysisFilterModel(XmlReader reader)
        {
            GapAnalysisFilterModel gapAnalysisFilterModel = new GapAnalysisFilterModel();

            this.ReadGapAnalysisElements(reader, ref gapAnalysisFilterModel);

            this.ReadGapAnalysisData(reader, ref gapAnalysisFilterModel);

            this.ReadGapAnalysisAttributes(reader, ref gapAnalysisFilterModel);

            return gapAnalysisFilterModel;
        }

        #endregion Public methods

        /// <summary>
        /// Raised with null EventArgs when some listed message files were not found on disk but at
        /// least one was; loading then continues with the files that exist.
        /// </summary>
        public event EventHandler<EventArgs> GapAnalysisLoading_Error;

        #region Protected methods

        /// <summary>
        /// Invokes subscribers only when at least one is attached; e may be null, as the file-list
        /// reader passes null.
        /// </summary>
        protected void OnGapAnalysisLoading_Error(object sender, EventArgs e)
        {
            if (GapAnalysisLoading_Error != null)
            {
                GapAnalysisLoading_Error(sender, e);
            }
        }

        #region Header Info

        /// <summary>
        /// ReadToFollowing skips forward to the next element with that name at any depth and
        /// returns false at end of document, which becomes the exception.
        /// ReadElementContentAsString returns the element's text and moves the reader past its end
        /// tag. The text goes to EnumUtil.TryParse with ComparisonSendingSystemType.Unknown as the
        /// fallback argument.
        /// </summary>
        private void ReadSendingSystemType(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // Go to the header subelement.
            if (!reader.ReadToFollowing(LOCAL_NAME_SENDING_SYSTEM_TYPE))
            {
                throw new XmlElementNotFoundException(LOCAL_NAME_SENDING_SYSTEM_TYPE, reader);
            }

            gapAnalysisModel.SendingSystemType = EnumUtil.TryParse(reader.ReadElementContentAsString(), ComparisonSendingSystemType.Unknown);
        }

        /// <summary>
        /// Same pattern as the sending system type, with WQuery as the fallback argument; because
        /// ReadQuerySpecificationDefinition branches on this value, the fallback decides which
        /// elements are expected next.
        /// </summary>
        private void ReadSelectionType(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // Rechercher le header de l'entrée "SelectionType"
            if (!reader.ReadToFollowing(LOCAL_NAME_SELECTION_TYPE))
            {
                throw new XmlElementNotFoundException(LOCAL_NAME_SELECTION_TYPE, reader);
            }

            gapAnalysisModel.SelectionType = EnumUtil.TryParse(reader.ReadElementContentAsString(), LogReferenceSelectionType.WQuery);
        }

        /// <summary>
        /// Resolves the reference profile from the element's Id attribute. Reading an attribute
        /// does not move the reader, so the next ReadToFollowing starts searching from this
        /// element.
        /// </summary>
        private void ReadReferenceSpecificationDefinition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // Rechercher le header de l'entrée "ReferenceSpecificationDefinition"
            if (!reader.ReadToFollowing(LOCAL_NAME_REFERENCE_SPECIFICATION_DEFINITION))
            {
                throw new XmlElementNotFoundException(LOCAL_NAME_REFERENCE_SPECIFICATION_DEFINITION, reader);
            }

            try
            {
                // The library is fetched from the adapter singleton on each call; the try block
                // covers this fetch and both lookups below.
                Library library = Adapter.Instance.GetLibrary();

                // Lire l'id du profil de reférence.
                String referenceSpecificationDefintionId = reader["Id"];

                // The library document and the specification definition are looked up separately
                // with the same id, and a null from either aborts loading with the localized
                // GenericException.
                gapAnalysisModel.ReferenceLibraryDocument = library.GetDocumentById(referenceSpecificationDefintionId);
                gapAnalysisModel.ReferenceSpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(referenceSpecificationDefintionId);

                if (gapAnalysisModel.ReferenceLibraryDocument == null || gapAnalysisModel.ReferenceSpecificationDefinition == null)
                {
                    string title = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                    string message = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                    throw new GenericException(title, message);
                }
            }
            catch (ServerAdapterException)
            {
                // A ServerAdapterException from the fetch or the lookups is rethrown as the same
                // localized GenericException, so callers see one error for an unloadable profile.
                string title = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                string message = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                throw new GenericException(title, message);
            }

        }

        /// <summary>
        /// Branches on SelectionType. WQuery resolves a second profile the same way as the
        /// reference one. WFile reads three delimiter regexes and then the list of message files,
        /// each element searched forward in this order. Any other selection type reads nothing
        /// here, and the filter reader's search starts from the reference element.
        /// </summary>
        private void ReadQuerySpecificationDefinition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            if (gapAnalysisModel.SelectionType == LogReferenceSelectionType.WQuery)
            {
                // Rechercher le header de l'entrée "QuerySpecificationDefinition"
                if (!reader.ReadToFollowing(LOCAL_NAME_QUERY_SPECIFICATION_DEFINITION))
                {
                    throw new XmlElementNotFoundException(LOCAL_NAME_QUERY_SPECIFICATION_DEFINITION, reader);
                }

                try
                {
                    Library library = Adapter.Instance.GetLibrary();

                    // Lire l'id du profil de requête.
                    var qbpSpecificationDefinitionId = reader["Id"];

                    // Same two lookups and the same localized GenericException as for the
                    // reference profile.
                    gapAnalysisModel.QueryLibraryDocument = library.GetDocumentById(qbpSpecificationDefinitionId);
                    gapAnalysisModel.QuerySpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(qbpSpecificationDefinitionId);

                    if (gapAnalysisModel.QueryLibraryDocument == null || gapAnalysisModel.QuerySpecificationDefinition == null)
                    {
                        string title = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                        string message = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                        throw new GenericException(title, message);
                    }
                }
                catch (ServerAdapterException)
                {
                    string title = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                    string message = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
                    throw new GenericException(title, message);
                }
            }
            else if (gapAnalysisModel.SelectionType == LogReferenceSelectionType.WFile)
            {
                // Read message beginning delimiter regex
                if (!reader.ReadToFollowing(LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX))
                {
                    throw new XmlElementNotFoundException(LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX, reader);
                }

                // The regex text is stored as read; this method does not compile or check it.
                gapAnalysisModel.MessageBeginningDelimiterRegex = reader.ReadElementContentAsString();

                // Read message ending delimiter regex
                if (!reader.ReadToFollowing(LOCAL_NAME_MESSAGE_ENDING_DELIMITER_REGEX))
                {
                    throw new XmlElementNotFoundException(LOCAL_NAME_MESSAGE_ENDING_DELIMITER_REGEX, reader);
                }

                gapAnalysisModel.MessageEndingDelimiterRegex = reader.ReadElementContentAsString();

                // Read segment ending delimiter regex
                if (!reader.ReadToFollowing(LOCAL_NAME_SEGMENT_ENDING_DELIMITER_REGEX))
                {
                    throw new XmlElementNotFoundException(LOCAL_NAME_SEGMENT_ENDING_DELIMITER_REGEX, reader);
                }

                gapAnalysisModel.SegmentEndingDelimiterRegex = reader.ReadElementContentAsString();

                // Read the list of files
                if (!reader.ReadToFollowing(LOCAL_NAME_FILE_MESSAGES))
                {
                    throw new XmlElementNotFoundException(LOCAL_NAME_FILE_MESSAGES, reader);
                }

                // An empty FileMessages element leaves FileMessages unassigned and is not an
                // error, unlike a non-empty list in which no listed file exists.
                if (!reader.IsEmptyElement)
                {
                    gapAnalysisModel.FileMessages = new Dictionary<OpenSaveEntry, List<string>>();

                    // Counts every File element seen, whether or not its file exists, so it can be
                    // compared with the entries actually added.
                    int nbOfRecoveredFiles = 0;

                    // The loop stops at the first content node that is not a File element,
                    // normally the FileMessages end tag.
                    while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element) && reader.LocalName == LOCAL_NAME_FILE)
                    {
                        nbOfRecoveredFiles++;

                        this.ReadFileMessage(reader, ref gapAnalysisModel);
                    }

                    // Example: three File entries with no existing file give Count 0 and this
                    // exception. If two exist, Count is 2 against a counter of 3, and only the
                    // error event below is raised.
                    if (gapAnalysisModel.FileMessages.Count == 0)
                    {
                        var title = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadHL7FilesError");
                        var message = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadHL7FilesError");

                        throw new GenericException(title, message);
                    }

                    if (nbOfRecoveredFiles != gapAnalysisModel.FileMessages.Count)
                    {
                        // Subscribers learn only that some files were skipped, not which ones or
                        // how many.
                        OnGapAnalysisLoading_Error(this, null);
                    }
                }
            }
        }
        #endregion Header Info

        #region GapAnalysis filters

        /// <summary>
        /// Stores the result of the public filter reader, so a full project load and a standalone
        /// filter load share one parsing path.
        /// </summary>
        private void ReadGapAnalysisFilterModel(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            gapAnalysisModel.GapAnalysisFilter = ReadGapAnalysisFilterModel(reader);
        }

        /// <summary>
        /// Searches forward for GapAnalysisElements and reads each MessageType child into
        /// SavedMsgTypeNodes. Children are matched by Name, which includes any namespace prefix.
        /// The list is created only for a non-empty element, so an empty one leaves
        /// SavedMsgTypeNodes at its initial value.
        /// </summary>
        private void ReadGapAnalysisElements(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            // Rechercher le header de l'entrée "GapAnalysisElements"
            if (!reader.ReadToFollowing(LOCAL_NAME_GAP_ANALYSIS_ELEMENTS))
            {
                throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_ELEMENTS, reader);
            }
            if (!reader.IsEmptyElement)
            {
                gapAnalysisFilterModel.SavedMsgTypeNodes = new List<MsgTypeNode>();
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element) && reader.Name == MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE)
                {
                    gapAnalysisFilterModel.SavedMsgTypeNodes.Add(ReadMsgTypeNode(reader));
                }
            }
            // Steps past the end tag, or past the empty element itself, so ReadGapAnalysisData
            // finds its element at the current position.
            reader.Read();
        }

        /// <summary>
        /// Does not search: MoveToContent only skips whitespace, comments, processing instructions
        /// and doctype nodes, so GapAnalysisData must be the next element, matched by Name. Each
        /// TableType child is added to SavedTableTypeNodes.
        /// </summary>
        private void ReadGapAnalysisData(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            // Rechercher le header de l'entrée "GapAnalysisData"
            if (!((reader.MoveToContent() == XmlNodeType.Element) && (reader.Name == LOCAL_NAME_GAP_ANALYSIS_DATA)))
            {
                throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_DATA, reader);
            }
            if (!reader.IsEmptyElement)
            {
                gapAnalysisFilterModel.SavedTableTypeNodes = new List<TableTypeNode>();
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element) && (reader.Name == "TableType"))
                {
                    gapAnalysisFilterModel.SavedTableTypeNodes.Add(ReadTableTypeNode(reader));
                }
            }
            // Same step past the element as in ReadGapAnalysisElements, positioning the reader for
            // GapAnalysisAttributes.
            reader.Read();
        }

        /// <summary>
        /// Reads up to eight optional lists of DifferenceAttributeType values, each held in its own
        /// section element. Each section is tested once, at the current position, in this fixed
        /// order, so a section out of this order is not read. A present section replaces its list
        /// through Clear, which means present but empty yields no attributes, while an absent
        /// section leaves that list as it was.
        /// </summary>
        private void ReadGapAnalysisAttributes(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            // Rechercher le header de l'entrée "GapAnalysisAttributes"
            if (!((reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES)))
            {
                throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES, reader);
            }
            if (!reader.IsEmptyElement) // Vérifie s'il y a des filtres.
            {
                // Moves into the first child; the MoveToContent in each check then skips any
                // whitespace before the name test.
                reader.Read();

                //*********************
                //MessageAttributes
                //*********************
                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "MessageAttributes")
                {
                    // Clear empties the model's existing list instance instead of replacing it
                    // with a new one.
                    gapAnalysisFilterModel.MessageAttributes.Clear();
                    if (!reader.IsEmptyElement) // Vérifie s'il y a des filtres.
                    {
                        // Loads the MessageAttributes filter
                        while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType"))
                        {
                            // ReadString returns the text content of the DifferenceAttributeType
                            // element; DifferenceAttributeType.Read turns it into the value that
                            // is added.
                            gapAnalysisFilterModel.MessageAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        // Consumes the section's end tag, where the loop stopped; an empty section
                        // skips this because it has no end tag.
                        reader.ReadEndElement();
                    }
                    // Advances to the next node, so the following section check starts there.
                    reader.Read();
                }

                //*********************
                //SegmentGroupLinkAttributes
                //*********************
                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "SegmentGroupLinkAttributes")
                {
                    // This section and the six below repeat the MessageAttributes steps exactly,
                    // each filling its own list.
                    gapAnalysisFilterModel.SegmentGroupLinkAttributes.Clear();
                    if (!reader.IsEmptyElement) // Vérifie s'il y a des filtres.
                    {
                        // Loads the SegmentGroupLinkAttributes filter
                        while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType"))
                        {
                            gapAnalysisFilterModel.SegmentGroupLinkAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }

                //*********************
                //SegmentAttributes
                //*********************
                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "SegmentAttributes")
                {
                    gapAnalysisFilterModel.SegmentAttributes.Clear();
                    if (!reader.IsEmptyElement) // Vérifie s'il y a des filtres.
                    {
                        // Loads the SegmentAttributes filter
                        while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType"))
                        {
                            gapAnalysisFilterModel.SegmentAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }

                //*********************
                //SegmentLinkAttributes
                //*********************
                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "SegmentLinkAttributes")
                {
                    gapAnalysisFilterModel.SegmentLinkAttributes.Clear();
                    if (!reader.IsEmptyElement) // Vérifie s'il y a des filtres.
                    {
                        // Loads the SegmentLinkAttributes filter
                        while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType"))
                        {
                            gapAnalysisFilterModel.SegmentLinkAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }

                //*********************
                //DataTypeAttributes
                //*********************
                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DataTypeAttributes")
                {
                    gapAnalysisFilterModel.DataTypeAttributes.Clear();
                    if (!reader.IsEmptyElement) // Vérifie s'il y a des filtres.
                    {
                        // Loads the DataTypeAttributes filter
                        while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType"))
                        {
                            gapAnalysisFilterModel.DataTypeAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }

                //*********************
                //FieldLinkAttributes
                //*********************
                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "FieldLinkAttributes")
                {
                    gapAnalysisFilterModel.FieldLinkAttributes.Clear();
                    if (!reader.IsEmptyElement) // Vérifie s'il y a des filtres.
                    {
                        // Loads the FieldLinkAttributes filter
                        while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType"))
                        {
                            gapAnalysisFilterModel.FieldLinkAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }

                //*********************
                //TableAttributes
                //*********************
                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "TableAttributes")
                {
                    gapAnalysisFilterModel.TableAttributes.Clear();
                    if (!reader.IsEmptyElement) // Vérifie s'il y a des filtres.
                    {
                        // Loads the TableAttributes filter
                        while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType"))
                        {
                            gapAnalysisFilterModel.TableAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }

                //*********************
                //TableEntryAttributes
                //*********************
                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "TableEntryAttributes")
                {
                    gapAnalysisFilterModel.TableEntryAttributes.Clear();
                    if (!reader.IsEmptyElement) // Vérifie s'il y a des filtres.
                    {
                        // Loads the TableEntryAttributes filter
                        while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType"))
                        {
                            gapAnalysisFilterModel.TableEntryAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }
                        reader.ReadEndElement();
                    }
                    reader.Read();
                }

                // Consumes the GapAnalysisAttributes end tag; for an empty GapAnalysisAttributes
                // element nothing is consumed and the reader stays on it.
                reader.ReadEndElement();
            }
        }

        #endregion GapAnalysis filters

        #region References & Query

        /// <summary>
        /// Reads one File element's text as a path and moves past the element. The path is added
        /// only if FileInfo reports an existing file at that moment, and a relative path is
        /// resolved against the process's current directory. A missing file is skipped silently
        /// here; the caller detects it through its counter.
        /// </summary>
        private void ReadFileMessage(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            // Lire le chemin du fichier.
            var messageFilePath = reader.ReadElementContentAsString();

            if (new FileInfo(messageFilePath).Exists)
            {
                // Ajoute le fichier, ses messages seront lus plus tard.
                gapAnalysisModel.FileMessages.Add(new OpenSaveEntry(messageFilePath), null);
            }
        }
        #endregion References & Query

        #endregion Protected methods

        #region Private methods

        /// <summary>
        /// Reads the msg type node
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private MsgTypeNode ReadMsgTypeNode(XmlReader reader)
        {
            // Rechercher le tag de l'entrée "MessageType"
            if (!((reader.MoveToContent() == XmlNodeType.Element) && (reader.Name == MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE)))
            {
                throw new XmlElementNotFoundException(MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE, reader);
            }

            // Name and SelectionType come from attributes. A missing SelectionType attribute makes
            // the indexer return null, and Enum.Parse then throws ArgumentNullException. A value
            // that is neither a member name nor a number throws ArgumentException, and the match
            // is case-sensitive. The same holds for every node reader below.
            MsgTypeNode msgTypeFilter = new MsgTypeNode(reader["Name"], (SelectionType)Enum.Parse(typeof(SelectionType), reader["SelectionType"]));

            if (!reader.IsEmptyElement) // Vérifie s'il y a des filtres.
            {
                // Cherche tous les filtres MessageFilterModel
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element) && reader.Name == MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER)
                {
                    // Each MessageFilter child is read with this node as parent; the loop ends at
                    // the first node that is not a MessageFilter element, normally this element's
                    // end tag, which ReadEndElement then consumes.
                    msgTypeFilter.MessageFilterNodes.Add(ReadMessageFilterNode(reader, msgTypeFilter));
                }

                reader.ReadEndElement();
            }

            return msgTypeFilter;
        }

        /// <summary>
        /// Reads a single MessageFilterModel
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="parent">BaseNode</param>
        /// <returns></returns>
        private MessageFilterNode ReadMessageFilterNode(XmlReader reader, BaseNode parent)
        {
            // Recherche le tag de l'element "MessageFilter"
            if (!((reader.MoveToContent() == XmlNodeType.Element) && (reader.Name == MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER)))
            {
                throw new XmlElementNotFoundException(MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER, reader);
            }

            // The parent is the enclosing MsgTypeNode, handed to the constructor together with the
            // name and selection type.
            MessageFilterNode msgFilterNode = new MessageFilterNode(parent, reader["Name"], (SelectionType)Enum.Parse(typeof(SelectionType), reader["SelectionType"]));

            if (!reader.IsEmptyElement) // Vérifie s'il y a des filtres.
            {
                // Cherche tous les filtres SegmentLinkFilterModel
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element) && reader.Name == SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)
                {
                    // SegmentLinkFilter children become child nodes whose parent is this message
                    // filter.
                    msgFilterNode.SegmentLinkFilterNodes.Add(ReadSegmentLinkFilterNode(reader, msgFilterNode));
                }

                reader.ReadEndElement();
            }

            return msgFilterNode;
        }

        /// <summary>
        /// Reads a single SegmentLinkFilterModel
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        private SegmentLinkFilterNode ReadSegmentLinkFilterNode(XmlReader reader, BaseNode parent)
        {
            // Recherche le tag de l'element "SegmentLinkFilter"
            if (!((reader.MoveToContent() == XmlNodeType.Element) && (reader.Name == SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)))
            {
                throw new XmlElementNotFoundException(SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER, reader);
            }

            SegmentLinkFilterNode segmentLinkFilterNode = new SegmentLinkFilterNode(parent, reader["Name"], (SelectionType)Enum.Parse(typeof(SelectionType), reader["SelectionType"]));

            if (!reader.IsEmptyElement) // Vérifie s'il y a des filtres.
            {
                // Cherche tous les filtres SegmentLinkFilterModel ou FieldFilterModel
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element))
                {
                    // Segment link filters nest: a child SegmentLinkFilter is read by recursion
                    // and a FieldLinkFilter by its own reader. Any other child element is not
                    // added, and the loop simply reads on into it. The loop ends at the first
                    // non-element content node, normally the end tag that ReadEndElement consumes.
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
        /// Gets a field filter.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        private FieldLinkFilterNode ReadFieldLinkFilterNode(XmlReader reader, BaseNode parent)
        {
            // Recherche le tag de l'element "FieldFilter"
            if (!((reader.MoveToContent() == XmlNodeType.Element) && (reader.Name == FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER)))
            {
                throw new XmlElementNotFoundException(FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER, reader);
            }

            // The label comes from the Description attribute rather than Name, unlike the other
            // filter nodes. Children can only be further FieldLinkFilter elements, read
            // recursively with this node as parent.
            FieldLinkFilterNode fieldLinkFilterNode = new FieldLinkFilterNode(parent, reader["Description"], (SelectionType)Enum.Parse(typeof(SelectionType), reader["SelectionType"]));

            if (!reader.IsEmptyElement) // Vérifie s'il y a des filtres enfants.
            {
                // Cherche tous les filtres FieldLinkFilter enfants
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element) && reader.Name == FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER)
                {
                    fieldLinkFilterNode.FieldLinkFilterNodes.Add(ReadFieldLinkFilterNode(reader, fieldLinkFilterNode));
                }

                reader.ReadEndElement();
            }

            return fieldLinkFilterNode;
        }

        /// <summary>
        /// Builds a TableTypeNode from its Name and SelectionType attributes and adds each
        /// TableFilter child. Unlike the other node readers it calls no ReadEndElement: the loop
        /// stops on the TableType end tag and leaves the reader there, and the next Read in
        /// ReadGapAnalysisData moves past it.
        /// </summary>
        private TableTypeNode ReadTableTypeNode(XmlReader reader)
        {
            // Recherche le tag de l'element "TableType"
            if (!((reader.MoveToContent() == XmlNodeType.Element) && (reader.Name == "TableType")))
            {
                throw new XmlElementNotFoundException("TableType", reader);
            }

            TableTypeNode tableTypeNode = new TableTypeNode
            {
                Name = reader["Name"],
                SelectionType = (SelectionType)Enum.Parse(typeof(SelectionType), reader["SelectionType"])
            };
            if (!reader.IsEmptyElement) // Vérifie s'il y a des filtres.
            {
                // Cherche tous les filtres TableFilter
                while (reader.Read() && (reader.MoveToContent() == XmlNodeType.Element))
                {
                    // Child elements other than TableFilter are passed over without being added.
                    if (reader.Name == TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER)
                    {
                        tableTypeNode.TableFilterNodes.Add(ReadTableFilterModel(reader, tableTypeNode));
                    }
                }
            }
            return tableTypeNode;
        }

        private TableFilterNode ReadTableFilterModel(XmlReader reader, BaseNode parent)
        {
            // Recherche le tag de l'element "TableFilter"
            if (!((reader.MoveToContent() == XmlNodeType.Element) && (reader.Name == TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER)))
            {
                throw new XmlElementNotFoundException(TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER, reader);
            }

            // Reads only the element's attributes and does not move the reader; the loop in
            // ReadTableTypeNode then advances past the filter element.
            return new TableFilterNode(parent, reader["Name"], reader["Description"], (SelectionType)Enum.Parse(typeof(SelectionType), reader["SelectionType"]));
        }

        #endregion Private methods

        #region Static members

        /// <summary>
        /// Element names compared with the reader's names; as static fields they are shared by
        /// every instance of this reader.
        /// </summary>
        public static string LOCAL_NAME_GAP_ANALYSIS_PROJECT = "GapAnalysisProject";

        public static string LOCAL_NAME_REFERENCE_SPECIFICATION_DEFINITION = "ReferenceSpecificationDefinition";
        public static string LOCAL_NAME_QUERY_SPECIFICATION_DEFINITION = "QuerySpecificationDefinition";
        public static string LOCAL_NAME_SENDING_SYSTEM_TYPE = "SendingSystemType";
        public static string LOCAL_NAME_SELECTION_TYPE = "SelectionType";

        public static string LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX = "MessageBeginningDelimiterRegex";
        public static string LOCAL_NAME_MESSAGE_ENDING_DELIMITER_REGEX = "MessageEndingDelimiterRegex";
        public static string LOCAL_NAME_SEGMENT_ENDING_DELIMITER_REGEX = "SegmentEndingDelimiterRegex";

        public static string LOCAL_NAME_FILE_MESSAGES = "FileMessages";
        public static string LOCAL_NAME_FILE = "File";

        public static string LOCAL_NAME_VERSION = "Version";

        /// <summary>
        /// Names of the three filter sections, which ReadGapAnalysisFilterModel expects in this
        /// order.
        /// </summary>
        private static string LOCAL_NAME_GAP_ANALYSIS_ELEMENTS = "GapAnalysisElements";
        private static string LOCAL_NAME_GAP_ANALYSIS_DATA = "GapAnalysisData";
        private static string LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES = "GapAnalysisAttributes";
        #endregion
    }
}
