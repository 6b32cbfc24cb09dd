/*
 * Rebuilds a GapAnalysisModel from the 2.2 save format by walking one forward-only XmlReader
 * through the project element's children in a fixed order: sending system type, selection type,
 * reference specification, then either a query specification or log-file settings, then the filter
 * tree. ReadToFollowing only moves forward in document order, so these calls must stay in the
 * order the file holds its elements, and the later filter sections expect the reader to already
 * sit on their element. Specifications are looked up by Id through the adapter's library, and
 * failures become a GenericException built from two resource strings. Missing log files are
 * dropped and reported through GapAnalysisLoading_Error without stopping the load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;

using System.Resources;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;

namespace Almevan.Conformance.Shared.Presentation
{
    public class GapAnalysisReader_v2_2 : IGapAnalysisReader
    {
        /// <summary>
        /// Public so GapAnalysisReaderUtil can check the root name and report it when absent.
        /// </summary>
        public static string LOCAL_NAME_GAP_ANALYSIS_PROJECT                = "GapAnalysisProject";
        public static string LOCAL_NAME_REFERENCE_SPECIFICATION_DEFINITION  = "ReferenceSpecificationDefinition";
        public static string LOCAL_NAME_QUERY_SPECIFICATION_DEFINITION      = "QuerySpecificationDefinition";
        
        public static string LOCAL_NAME_SENDING_SYSTEM_TYPE                 = "SendingSystemType";
        public static string LOCAL_NAME_SELECTION_TYPE                      = "SelectionType";
        
        public static string LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX   = "MessageBeginningDelimiterRegex";
        public static string LOCAL_NAME_MESSAGE_ENDING_DELIMITER_REGEX      = "MessageEndingDelimiterRegex";
        public static string LOCAL_NAME_SEGMENT_ENDING_DELIMITER_REGEX      = "SegmentEndingDelimiterRegex";
        public static string LOCAL_NAME_FILE_MESSAGES                       = "FileMessages";
        public static string LOCAL_NAME_FILE                                = "File";

        public static string LOCAL_NAME_VERSION = "Version";

        /// <summary>
        /// Names of the three filter sections, read in this order by ReadGapAnalysisFilterModel.
        /// </summary>
        private static string LOCAL_NAME_GAP_ANALYSIS_ELEMENTS              = "GapAnalysisElements";
        private static string LOCAL_NAME_GAP_ANALYSIS_DATA                  = "GapAnalysisData";
        private static string LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES            = "GapAnalysisAttributes";




        public GapAnalysisReader_v2_2(ResourceManager resourceManager)
        {
            ResourceManager = resourceManager;
        }





        /// <summary>
        /// Supplies the ttl and lbl resource strings passed to each GenericException thrown while
        /// loading.
        /// </summary>
        public ResourceManager ResourceManager { get; private set; }

        /// <summary>
        /// Expects the reader on the GapAnalysisProject start element. The final ReadEndElement
        /// consumes the root's closing tag, so the filter sections must leave the reader on that
        /// tag.
        /// </summary>
        public GapAnalysisModel ReadGapAnalysisModel(XmlReader reader)
        {
            var gapAnalysisModel = new GapAnalysisModel();

            // For an empty root element nothing else is read and the model keeps its constructor
            // defaults.
            if (!reader.IsEmptyElement)
            {
                ReadSendingSystemType(reader, ref gapAnalysisModel);

                ReadSelectionType(reader, ref gapAnalysisModel);
                ReadReferenceSpecificationDefinition(reader, ref gapAnalysisModel);
                ReadQuerySpecificationDefinition(reader, ref gapAnalysisModel);

                ReadGapAnalysisFilterModel(reader, ref gapAnalysisModel);

                // Go to next node
                reader.ReadEndElement();
            }

            return gapAnalysisModel;
        }

        /// <summary>
        /// Each section reader leaves the reader positioned for the next, so ReadGapAnalysisData
        /// and ReadGapAnalysisAttributes rely on the closing Read of the call before them.
        /// </summary>
        public GapAnalysisFilterModel ReadGapAnalysisFilterModel(XmlReader reader)
        {
            var gapAnalysisFilterModel = new GapAnalysisFilterModel();

            ReadGapAnalysisElements(reader, ref gapAnalysisFilterModel);
            ReadGapAnalysisData(reader, ref gapAnalysisFilterModel);
            ReadGapAnalysisAttributes(reader, ref gapAnalysisFilterModel);

            return gapAnalysisFilterModel;
        }





        /// <summary>
        /// Text that does not parse as ComparisonSendingSystemType falls back to the enum's default
        /// value instead of throwing.
        /// </summary>
        private void ReadSendingSystemType(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            if (!reader.ReadToFollowing(LOCAL_NAME_SENDING_SYSTEM_TYPE))
                throw new XmlElementNotFoundException(LOCAL_NAME_SENDING_SYSTEM_TYPE, reader);

            gapAnalysisModel.SendingSystemType = EnumUtil.TryParse<ComparisonSendingSystemType>(reader.ReadElementContentAsString(), default(ComparisonSendingSystemType));
        }

        /// <summary>
        /// Unparsable text falls back to QUERY, which makes ReadQuerySpecificationDefinition then
        /// look for a QuerySpecificationDefinition element.
        /// </summary>
        private void ReadSelectionType(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            if (!reader.ReadToFollowing(LOCAL_NAME_SELECTION_TYPE))
                throw new XmlElementNotFoundException(LOCAL_NAME_SELECTION_TYPE, reader);

            gapAnalysisModel.SelectionType = EnumUtil.TryParse<LogReferenceSelectionType>(reader.ReadElementContentAsString(), LogReferenceSelectionType.QUERY);
        }

        /// <summary>
        /// Both the library document and the specification definition must resolve from the
        /// element's Id attribute. A null from either, or a ServerAdapterException from the
        /// adapter, ends the load with a GenericException built from the same two resource keys.
        /// </summary>
        private void ReadReferenceSpecificationDefinition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            if (!reader.ReadToFollowing(LOCAL_NAME_REFERENCE_SPECIFICATION_DEFINITION))
                throw new XmlElementNotFoundException(LOCAL_NAME_REFERENCE_SPECIFICATION_DEFINITION, reader);

            try
            {
                Library library                                     = Adapter.Instance.GetLibrary();
                
                // Both lookups read the Id attribute of the current element, so the reader must
                // still be on its start tag here.
                gapAnalysisModel.ReferenceLibraryDocument           = library.GetDocumentById(reader["Id"]);
                gapAnalysisModel.ReferenceSpecificationDefinition   = DocumentLibraryHL7Util.GetSpecificationDefinition(reader["Id"]);

                if (gapAnalysisModel.ReferenceLibraryDocument == null || gapAnalysisModel.ReferenceSpecificationDefinition == null)
                {
                    string resourceTtl  = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                    string resourceLbl  = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");

                    throw new Almevan.Shared.GenericException(resourceTtl, resourceLbl);
                }
            }
            catch (ServerAdapterException)
            {
                string resourceTtl  = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                string resourceLbl  = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");

                throw new Almevan.Shared.GenericException(resourceTtl, resourceLbl);
            }
        }

        /// <summary>
        /// QUERY resolves a second specification the same way as the reference one, and LOG_FILE
        /// reads three delimiter regexes and a file list. Any other selection type reads nothing
        /// here.
        /// </summary>
        private void ReadQuerySpecificationDefinition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            if (gapAnalysisModel.SelectionType == LogReferenceSelectionType.QUERY)
            {
                if (!reader.ReadToFollowing(LOCAL_NAME_QUERY_SPECIFICATION_DEFINITION))
                    throw new XmlElementNotFoundException(LOCAL_NAME_QUERY_SPECIFICATION_DEFINITION, reader);

                try
                {
                    Library library                                 = Adapter.Instance.GetLibrary();

                    gapAnalysisModel.QueryLibraryDocument           = library.GetDocumentById(reader["Id"]);
                    gapAnalysisModel.QuerySpecificationDefinition   = DocumentLibraryHL7Util.GetSpecificationDefinition(reader["Id"]);

                    if (gapAnalysisModel.QueryLibraryDocument == null || gapAnalysisModel.QuerySpecificationDefinition == null)
                    {
                        string resourceTtl  = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                        string resourceLbl  = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");

                        throw new Almevan.Shared.GenericException(resourceTtl, resourceLbl);
                    }
                }
                catch (ServerAdapterException)
                {
                    string resourceTtl  = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
                    string resourceLbl  = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");

                    throw new Almevan.Shared.GenericException(resourceTtl, resourceLbl);
                }
            }
            else if (gapAnalysisModel.SelectionType == LogReferenceSelectionType.LOG_FILE)
            {
                // The three regexes are stored as raw strings; nothing here compiles or checks
                // them.
                if (!reader.ReadToFollowing(LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX))
                    throw new XmlElementNotFoundException(LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX, reader);

                gapAnalysisModel.MessageBeginningDelimiterRegex = reader.ReadElementContentAsString();

                if (!reader.ReadToFollowing(LOCAL_NAME_MESSAGE_ENDING_DELIMITER_REGEX))
                    throw new XmlElementNotFoundException(LOCAL_NAME_MESSAGE_ENDING_DELIMITER_REGEX, reader);

                gapAnalysisModel.MessageEndingDelimiterRegex = reader.ReadElementContentAsString();

                if (!reader.ReadToFollowing(LOCAL_NAME_SEGMENT_ENDING_DELIMITER_REGEX))
                    throw new XmlElementNotFoundException(LOCAL_NAME_SEGMENT_ENDING_DELIMITER_REGEX, reader);

                gapAnalysisModel.SegmentEndingDelimiterRegex = reader.ReadElementContentAsString();

                if (!reader.ReadToFollowing(LOCAL_NAME_FILE_MESSAGES))
                    throw new XmlElementNotFoundException(LOCAL_NAME_FILE_MESSAGES, reader);

                // An empty FileMessages element leaves FileMessages unassigned rather than set to
                // an empty dictionary.
                if (!reader.IsEmptyElement)
                {
                    gapAnalysisModel.FileMessages = new Dictionary<OpenSaveEntry, List<string>>();

                    // Counts every File element seen, including ones whose path does not exist and
                    // so were not added.
                    int files = 0;

                    // Ends at the first content node that is not a File element, normally the
                    // FileMessages end tag.
                    while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == LOCAL_NAME_FILE)
                    {
                        files++;
                        ReadFileMessage(reader, ref gapAnalysisModel);
                    }

                    // If none of the listed files exist, loading fails outright.
                    if (gapAnalysisModel.FileMessages.Count == 0)
                    {
                        string resourceTtl  = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadHL7FilesError");
                        string resourceLbl  = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadHL7FilesError");

                        throw new Almevan.Shared.GenericException(resourceTtl, resourceLbl);
                    }

                    // When only some files exist, the event is raised with null args and loading
                    // goes on. For example, 3 File elements with 1 missing path give files 3 and
                    // Count 2.
                    if (files != gapAnalysisModel.FileMessages.Count)
                        OnGapAnalysisLoading_Error(this, null);
                }
            }
        }

        /// <summary>
        /// Stores the filter parsed by the public overload on the model.
        /// </summary>
        private void ReadGapAnalysisFilterModel(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            gapAnalysisModel.GapAnalysisFilter = ReadGapAnalysisFilterModel(reader);
        }

        /// <summary>
        /// Found with ReadToFollowing, unlike the two sections after it. Each child element becomes
        /// a MsgTypeNode subtree, and the trailing Read steps past the end tag or the empty element
        /// so the next section can be tested in place.
        /// </summary>
        private void ReadGapAnalysisElements(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            if (!reader.ReadToFollowing(LOCAL_NAME_GAP_ANALYSIS_ELEMENTS))
                throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_ELEMENTS, reader);

            if (!reader.IsEmptyElement)
            {
                // Only assigned when the element has content; an empty GapAnalysisElements leaves
                // SavedMsgTypeNodes unassigned.
                gapAnalysisFilterModel.SavedMsgTypeNodes = new List<MsgTypeNode>();

                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.Name == MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE)
                {
                    gapAnalysisFilterModel.SavedMsgTypeNodes.Add(ReadMsgTypeNode(reader));
                }
            }

            // Go to next node
            reader.Read();
        }

        private void ReadGapAnalysisData(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            // Tests the current node instead of searching, so this depends on
            // ReadGapAnalysisElements having stopped just before this element.
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != LOCAL_NAME_GAP_ANALYSIS_DATA)
                throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_DATA, reader);

            if (!reader.IsEmptyElement)
            {
                // Only assigned when the element has content; an empty GapAnalysisData leaves
                // SavedTableTypeNodes unassigned.
                gapAnalysisFilterModel.SavedTableTypeNodes = new List<TableTypeNode>();
                
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.Name == "TableType")
                {
                    gapAnalysisFilterModel.SavedTableTypeNodes.Add(ReadTableTypeNode(reader));
                }
            }

            // Go to next node
            reader.Read();
        }

        /// <summary>
        /// Reads up to eight optional lists of DifferenceAttributeType values, each in its own
        /// group element. Each group is tested once, in the order below. A group that appears after
        /// a later one is not matched, and the final ReadEndElement then throws XmlException
        /// because the reader is not on an end tag.
        /// </summary>
        private void ReadGapAnalysisAttributes(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
        {
            if (reader.MoveToContent() != XmlNodeType.Element || reader.LocalName != LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES)
                throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES, reader);

            if (!reader.IsEmptyElement)
            {
                // Go to first attribute node
                reader.Read();

                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "MessageAttributes")
                {
                    // A group that is present replaces the list's contents; a group that is absent
                    // leaves the list as the model already had it.
                    gapAnalysisFilterModel.MessageAttributes.Clear();

                    if (!reader.IsEmptyElement)
                    {
                        while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
                        {
                            // ReadString takes the element's text and leaves the reader on its end
                            // tag, which the loop's next Read passes.
                            gapAnalysisFilterModel.MessageAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
                        }

                        // Consumes the group's closing tag; the Read after it moves to the next
                        // group.
                        reader.ReadEndElement();
                    }

                    // Go to next attribute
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

                    // Go to next attribute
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

                    // Go to next attribute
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

                    // Go to next attribute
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

                    // Go to next attribute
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

                    // Go to next attribute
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

                    // Go to next attribute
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

                    // Go to next attribute
                    reader.Read();
                }

                // Go to next node
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Reads the path text and records it only when a file exists at that path; its message
        /// list is left null.
        /// </summary>
        private void ReadFileMessage(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
        {
            string fileName = reader.ReadElementContentAsString();

            if ((new FileInfo(fileName)).Exists)
                gapAnalysisModel.FileMessages.Add(new OpenSaveEntry(fileName), null);
        }

        /// <summary>
        /// Builds a node from the Name and SelectionType attributes. Enum.Parse throws when
        /// SelectionType is missing or is not a member name. Child MessageFilter elements become
        /// its children, and ReadEndElement consumes its closing tag.
        /// </summary>
        private MsgTypeNode ReadMsgTypeNode(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE)
                throw new XmlElementNotFoundException(MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE, reader);

            var msgTypeNode = new MsgTypeNode(reader["Name"], (SelectionType)Enum.Parse(typeof(SelectionType), reader["SelectionType"]));

            if (!reader.IsEmptyElement)
            {
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.Name == MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER)
                {
                    msgTypeNode.MessageFilterNodes.Add(ReadMessageFilterNode(reader, msgTypeNode));
                }

                reader.ReadEndElement();
            }

            return msgTypeNode;
        }

        /// <summary>
        /// Same pattern one level down: the children are SegmentLinkFilter elements, each given
        /// this node as parent.
        /// </summary>
        private MessageFilterNode ReadMessageFilterNode(XmlReader reader, BaseNode parent)
        {
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER)
                throw new XmlElementNotFoundException(MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER, reader);

            var messageFilterNode = new MessageFilterNode(parent, reader["Name"], (SelectionType)Enum.Parse(typeof(SelectionType), reader["SelectionType"]));

            if (!reader.IsEmptyElement)
            {
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element && reader.Name == SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)
                {
                    messageFilterNode.SegmentLinkFilterNodes.Add(ReadSegmentLinkFilterNode(reader, messageFilterNode));
                }

                reader.ReadEndElement();
            }

            return messageFilterNode;            
        }

        /// <summary>
        /// Segment-link filters nest recursively and may also hold FieldLinkFilter children. Both
        /// kinds are read in the order they appear, and the loop ends at the first content node
        /// that is not an element, normally the closing tag.
        /// </summary>
        private SegmentLinkFilterNode ReadSegmentLinkFilterNode(XmlReader reader, BaseNode parent)
        {
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)
                throw new XmlElementNotFoundException(SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER, reader);

            var segmentLinkFilterNode = new SegmentLinkFilterNode(parent, reader["Name"], (SelectionType)Enum.Parse(typeof(SelectionType), reader["SelectionType"]));

            if (!reader.IsEmptyElement)
            {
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

        /// <summary>
        /// Takes its label from the Description attribute rather than Name, and nests only further
        /// field-link filters.
        /// </summary>
        private FieldLinkFilterNode ReadFieldLinkFilterNode(XmlReader reader, BaseNode parent)
        {
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER)
                throw new XmlElementNotFoundException(FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER, reader);

            var fieldLinkFilterNode = new FieldLinkFilterNode(parent, reader["Description"], (SelectionType)Enum.Parse(typeof(SelectionType), reader["SelectionType"]));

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
        
        /// <summary>
        /// Built with an object initializer. Only TableFilter children add nodes, each read from
        /// its attributes alone.
        /// </summary>
        private TableTypeNode ReadTableTypeNode(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != "TableType")
                throw new XmlElementNotFoundException("TableType", reader);

            var tableTypeModel = new TableTypeNode {Name = reader["Name"], SelectionType = (SelectionType)Enum.Parse(typeof (SelectionType), reader["SelectionType"])};

            if (!reader.IsEmptyElement)
            {
                while (reader.Read() && reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (reader.Name == TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER)
                    {
                        tableTypeModel.TableFilterNodes.Add(ReadTableFilterModel(reader, tableTypeModel));
                    }                    
                }
            }

            return tableTypeModel;
        }

        /// <summary>
        /// Leaf node built only from the Name, Description and SelectionType attributes; the reader
        /// is not moved here.
        /// </summary>
        private TableFilterNode ReadTableFilterModel(XmlReader reader, BaseNode parent)
        {
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER)
                throw new XmlElementNotFoundException(TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER, reader);

            return new TableFilterNode(parent, reader["Name"], reader["Description"], (SelectionType)Enum.Parse(typeof (SelectionType), reader["SelectionType"]));
        }



        /// <summary>
        /// Raised when some listed log files were skipped; GapAnalysisReaderUtil forwards it to its
        /// static event.
        /// </summary>
        protected void OnGapAnalysisLoading_Error(object sender, EventArgs e)
        {
            if (GapAnalysisLoading_Error != null)
                GapAnalysisLoading_Error(sender, e);
        }

        public event EventHandler<EventArgs> GapAnalysisLoading_Error;
    }
}
