using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Resources;
using Almevan.Shared.Reader;
using Almevan.Shared.Table;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7.Specification
{
    /// <summary>
    /// Represent the data of a Specification Definition
    /// </summary>
    public class SpecificationDefinition : IXmlSerializable, IPackage
    {
        #region Xml attribute names

        private const string VERSION = "3.7";
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_HL7_VERSION = "HL7Version";
        public const string XML_ATTRIBUTE_CUSTOM_TEMPLATE_ID = "CustomTemplateId";
        public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";

        #endregion Xml attribute names

        #region Xml element names

        public const string XML_ELEMENT_DESCRIPTION = "Description";
        public const string XML_ELEMENT_CHAPTER = "Chapter";
        public const string XML_ELEMENT_MESSAGE_DEFINITION = "MessageDefinition";
        public const string XML_ELEMENT_SEGMENT_DEFINITION = "SegmentDefinition";
        public const string XML_ELEMENT_FIELD_DEFINITION = "FieldDefinition";
        public const string XML_ELEMENT_REVERSE_ENGINEERING_SOURCE_FILES = "ReverseEngineeringSourceFiles";
        public const string XML_ELEMENT_FILE = "File";
        public const string XML_ELEMENT_MESSAGE_FLOW = "MessageFlow";
        public const string XML_ELEMENT_SAMPLE_MESSAGE_MANAGER = "SampleMessageManager";
        public const string XML_ELEMENT_JS_SCRIPT = "JsScript";

        #endregion Xml element names

        #region Private variables

        private TableLibrary _tableLibrary;
        private Dictionary<string, Chapter> _chapters;
        private Dictionary<string, MessageDefinition> _messages;
        private Dictionary<string, SegmentDefinition> _segments;
        private Dictionary<string, FieldDefinition> _fields;
        private List<OpenSaveEntry> _reverseEngineeringSourceFiles;
        private ReverseEngineeringComponentProperties _reverseEngineeringComponentProperties;
        private List<MessageFlow> _messageFlows;
        private SampleMessageManager _sampleMessageManager;
        private List<JsScript> _jsScripts;

        #endregion Private variables

        #region Contructor

        /// <summary>
        /// Create a new empty specification definition
        /// </summary>
        public SpecificationDefinition()
        {
        }

        /// <summary>
        /// Create a copy specification definition based on a given specification definition
        /// </summary>
        /// <param name="copy"></param>
        public SpecificationDefinition(SpecificationDefinition copy)
        {
            if (copy != null)
            {
                HL7Version = copy.HL7Version;
                Version = copy.Version;
                CustomTemplateId = copy.CustomTemplateId;
                Description = copy.Description;
                if (copy._reverseEngineeringSourceFiles != null && copy._reverseEngineeringSourceFiles.Count > 0)
                {
                    foreach (OpenSaveEntry entry in copy.ReverseEngineeringSourceFiles)
                    {
                        ReverseEngineeringSourceFiles.Add(entry);
                    }
                }
                if (copy.Chapters != null)
                {
                    foreach (KeyValuePair<string, Chapter> pair in copy.Chapters)
                    {
                        Chapters.Add(pair.Key, new Chapter(pair.Value));
                    }
                }
                if (copy.Messages != null)
                {
                    foreach (KeyValuePair<string, MessageDefinition> pair in copy.Messages)
                    {
                        Messages.Add(pair.Key, new MessageDefinition(pair.Value));
                    }
                }
                if (copy.Segments != null)
                {
                    foreach (KeyValuePair<string, SegmentDefinition> pair in copy.Segments)
                    {
                        Segments.Add(pair.Key, new SegmentDefinition(pair.Value));
                    }
                }
                if (copy.Fields != null)
                {
                    foreach (KeyValuePair<string, FieldDefinition> pair in copy.Fields)
                    {
                        Fields.Add(pair.Key, new FieldDefinition(pair.Value));
                    }
                }
                if (copy._tableLibrary != null)
                {
                    _tableLibrary = new TableLibrary(copy._tableLibrary);
                }
                if (copy.CustomControlValues != null)
                {
                    CustomControlValues = new CustomControlValues(copy.CustomControlValues);
                }
                if (copy.ContainsReverseEngineeringComponentProperties)
                {
                    ReverseEngineeringComponentProperties = new ReverseEngineeringComponentProperties(copy.ReverseEngineeringComponentProperties);
                }
                if (copy.ContainsMessageFlow)
                {
                    MessageFlows.AddRange(copy.MessageFlows.Select(entry => { return new MessageFlow(entry); }));
                }
                if (copy._jsScripts != null)
                {
                    foreach (JsScript script in copy._jsScripts)
                    {
                        JsScripts.Add(new JsScript(script));
                    }
                }
                ReorderElement();
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Represent the custom control values for the specification definition
        /// </summary>
        public CustomControlValues CustomControlValues { get; set; }

        /// <summary>
        /// Indicates whether if the control custom values contains any data
        /// </summary>
        public bool ContainsCustomControlValuesData
        {
            get
            {
                if (CustomControlValues == null)
                {
                    return false;
                }
                return CustomControlValues.ContainsData;
            }
        }

        /// <summary>
        /// Get or set the HL7 Version
        /// </summary>
        public string HL7Version { get; set; }

        /// <summary>
        /// Get or set the file version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Get or set the Custom Template Id used
        /// </summary>
        public string CustomTemplateId { get; set; }

        /// <summary>
        /// Get or set the description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Get or set the list of source files used for reverse engineering
        /// </summary>
        public List<OpenSaveEntry> ReverseEngineeringSourceFiles
        {
            get
            {
                if (_reverseEngineeringSourceFiles == null)
                {
                    _reverseEngineeringSourceFiles = new List<OpenSaveEntry>();
                }
                return _reverseEngineeringSourceFiles;
            }
            set
            {
                _reverseEngineeringSourceFiles = value;
            }
        }

        /// <summary>
        /// Indicates whether if the ReverseEngineeringSourceFiles property contains any data
        /// </summary>
        public bool ContainsReverseEngineeringSourceFiles
        {
            get
            {
                return _reverseEngineeringSourceFiles != null && ReverseEngineeringSourceFiles.Count > 0;
            }
        }

        /// <summary>
        /// Get or set the Reverse Engineering Component Properties
        /// </summary>
        public ReverseEngineeringComponentProperties ReverseEngineeringComponentProperties
        {
            get
            {
                if (_reverseEngineeringComponentProperties == null)
                {
                    _reverseEngineeringComponentProperties = new ReverseEngineeringComponentProperties();
                }
                return _reverseEngineeringComponentProperties;
            }
            set
            {
                _reverseEngineeringComponentProperties = value;
            }
        }

        /// <summary>
        /// Indicates whether if the ReverseEngineeringComponentProperties property contains any data
        /// </summary>
        public bool ContainsReverseEngineeringComponentProperties
        {
            get
            {
                return _reverseEngineeringComponentProperties != null && ReverseEngineeringComponentProperties.ContainsProperties;
            }
        }

        /// <summary>
        /// Get or set the chapters identified by the chapter name
        /// </summary>
        public Dictionary<string, Chapter> Chapters
        {
            get
            {
                if (_chapters == null)
                {
                    _chapters = new Dictionary<string, Chapter>(StringComparer.InvariantCultureIgnoreCase);
                }
                return _chapters;
            }
            set
            {
                _chapters = value;
            }
        }

        /// <summary>
        /// Get or set the messages dictionnary identified by the MsgStructID
        /// </summary>
        public Dictionary<string, MessageDefinition> Messages
        {
            get
            {
                if (_messages == null)
                {
                    _messages = new Dictionary<string, MessageDefinition>();
                }
                return _messages;
            }
            set
            {
                _messages = value;
            }
        }

        /// <summary>
        /// Get or set the segments dictionnary identified by the segment name
        /// </summary>
        public Dictionary<string, SegmentDefinition> Segments
        {
            get
            {
                if (_segments == null)
                {
                    _segments = new Dictionary<string, SegmentDefinition>(StringComparer.InvariantCultureIgnoreCase);
                }
                return _segments;
            }
            set
            {
                _segments = value;
            }
        }

        /// <summary>
        /// Get or set the fields dictionnary identifid by the data type
        /// </summary>
        public Dictionary<string, FieldDefinition> Fields
        {
            get
            {
                if (_fields == null)
                {
                    _fields = new Dictionary<string, FieldDefinition>(StringComparer.InvariantCultureIgnoreCase);
                }
                return _fields;
            }
            set
            {
                _fields = value;
            }
        }

        /// <summary>
        /// Get or set the tables
        /// </summary>
        public Dictionary<string, TableMetadata> Tables
        {
            get
            {
                if (TableLibrary == null)
                {
                    TableLibrary = new TableLibrary();
                }
                return TableLibrary.TableEntries;
            }
            set
            {
                TableLibrary.TableEntries = value;
            }
        }

        /// <summary>
        /// Get or set the message flow
        /// </summary>
        public List<MessageFlow> MessageFlows
        {
            get
            {
                if (_messageFlows == null)
                {
                    _messageFlows = new List<MessageFlow>();
                }
                return _messageFlows;
            }
            set
            {
                _messageFlows = value;
            }
        }

        /// <summary>
        /// Indicates whether if the MessageFlow property contains any data
        /// </summary>
        public bool ContainsMessageFlow
        {
            get
            {
                return _messageFlows != null && _messageFlows.Count > 0;
            }
        }

        /// <summary>
        /// Get or set the Sample Message Manager
        /// </summary>
        public SampleMessageManager SampleMessageManager
        {
            get
            {
                if (_sampleMessageManager == null)
                {
                    _sampleMessageManager = new SampleMessageManager();
                }
                return _sampleMessageManager;
            }
            set
            {
                _sampleMessageManager = value;
            }
        }

        /// <summary>
        /// Indicates whether if the SampleMessageManager property contains any data
        /// </summary>
        public bool ContainsSampleMessageManager
        {
            get
            {
                return _sampleMessageManager != null && SampleMessageManager.ContainsSampleMessage;
            }
        }
         public List<JsScript> JsScripts
        {
            get
            {
                if (_jsScripts == null)
                {
                    _jsScripts = new List<JsScript>();
                }
                return _jsScripts;
            }
        }

        /// <summary>
        /// Get or set the tables
        /// </summary>
        public TableLibrary TableLibrary
        {
            get
            {
                if (_tableLibrary == null)
                {
                    _tableLibrary = new TableLibrary();
                }
                return _tableLibrary;
            }
            set
            {
                _tableLibrary = value;
            }
        }

        /// <summary>
        /// Indicates whether if the properties contains any data
        /// </summary>
        public bool ContainsData
        {
            get
            {
                return ContainsCustomControlValuesData ||
                    Messages.Count > 0 ||
                    Segments.Count > 0 ||
                    Fields.Count > 0 ||
                    TableLibrary != null && TableLibrary.ContainsTableEntries;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Get the first table entry value for a given table id and field
        /// </summary>
        /// <param name="tableId"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        public string GetFirstTableEntryValue(string tableId, string field)
        {
            TableMetadata tableMetadata = GetTableMetadataById(tableId);
            Table.Table table = tableMetadata != null ? tableMetadata.Table : null;
            ReverseEngineeringTableValueStructure reverseEngineeringTableValueStructure = table != null && !string.IsNullOrEmpty(table.CountStructure) ? new ReverseEngineeringTableValueStructure(table.CountStructure) : null;
            if (table != null && table.Entries != null && reverseEngineeringTableValueStructure != null)
            {
                foreach (TableEntry entry in table.Entries)
                {
                    if (!string.IsNullOrEmpty(entry.Value) && !string.IsNullOrEmpty(entry.Count))
                    {
                        ReverseEngineeringTableValueCount reverseEngineeringTableValueCount = new ReverseEngineeringTableValueCount(reverseEngineeringTableValueStructure, entry.Count);
                        if (reverseEngineeringTableValueCount.HasFieldCount(field))
                        {
                            return entry.Value;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Reorder the message definition, segment definition and field definition
        /// according to the dictionnary keys
        /// </summary>
        public void ReorderElement()
        {
            if (Messages != null)
            {
                Messages = (from pair in Messages orderby pair.Key select pair).ToDictionary(p => p.Key, p => p.Value, StringComparer.InvariantCultureIgnoreCase);
                foreach (KeyValuePair<string, MessageDefinition> pair in Messages)
                {
                    if (string.IsNullOrEmpty(pair.Value.TriggerEvent))
                    {
                        pair.Value.TriggerEvent = pair.Key;
                    }
                }
            }
            if (Segments != null)
            {
                Segments = (from pair in Segments orderby pair.Key select pair).ToDictionary(p => p.Key, p => p.Value, StringComparer.InvariantCultureIgnoreCase);
                foreach (KeyValuePair<string, SegmentDefinition> pair in Segments)
                {
                    if (string.IsNullOrEmpty(pair.Value.SegmentId) && !string.IsNullOrEmpty(pair.Key))
                    {
                        pair.Value.SegmentId = pair.Key.Substring(0, pair.Key.Length >= 3 ? 3 : pair.Key.Length);
                    }
                }
            }
            if (Fields != null)
            {
                Fields = (from pair in Fields orderby pair.Key select pair).ToDictionary(p => p.Key, p => p.Value, StringComparer.InvariantCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Indicates whether if the specification definition contains the given message structure
        /// </summary>
        /// <param name="msgStructID">Message structure to be tested</param>
        public bool ContainsMessage(string msgStructID)
        {
            return ContainsMessage(msgStructID, true);
        }

        /// <summary>
        /// Indicates whether if the specification definition contains the given message structure
        /// </summary>
        /// <param name="msgStructID">Message structure ID or TriggerEvent used. It depends on the checkTriggerEvent parameter.</param>
        /// <param name="checkTriggerEvent">Indicate whether if the given message structure should be check has a MessageStructureID or has a TriggerEvent</param>
        /// <returns>Return a boolean that indicate whether if the specification definition contains the given message structure</returns>
        public bool ContainsMessage(string msgStructID, bool checkTriggerEvent)
        {
            if (!string.IsNullOrEmpty(msgStructID) && Messages != null)
            {
                if (Messages.ContainsKey(msgStructID))
                {
                    return true;
                }

                if (checkTriggerEvent)
                {
                    return Messages.Where((m) => { return m.Value.TriggerEvent == msgStructID; }).Any();
                }
            }
            return false;
        }

        /// <summary>
        /// Indicates whether if the specification definition contains the given segment name
        /// </summary>
        /// <param name="segmentName">Segment Name to be tested</param>
        /// <returns>Return a boolean that indicate whether if the specification definition contains the given segment name</returns>
        public bool ContainsSegment(string segmentName)
        {
            return !string.IsNullOrEmpty(segmentName) && Segments != null && Segments.ContainsKey(segmentName);
        }

        /// <summary>
        /// Indicates whether if the specification definition contains the given field data type
        /// </summary>
        /// <param name="fieldDataType">Field data type to be tested</param>
        /// <returns>Return a boolean that indicate whether if the specification definition contains the given field data type</returns>
        public bool ContainsField(string fieldDataType)
        {
            return !string.IsNullOrEmpty(fieldDataType) && Fields != null && Fields.ContainsKey(fieldDataType);
        }

        /// <summary>
        /// Indicates whether if the specification definition contains the given table id
        /// </summary>
        /// <param name="tableId">Table id to be tested</param>
        /// <returns>Return a boolean that indicate whether if the specification definition contains the given table id</returns>
        public bool ContainsTable(string tableId)
        {
            return !string.IsNullOrEmpty(tableId) && TableLibrary != null && GetTableMetadataById(tableId) != null;
        }

        /// <summary>
        /// Get the suffix number needed to identify a unique message structure
        /// </summary>
        /// <param name="msgStructID">Message structure used as base</param>
        /// <returns>Return a suffix number to identify a unique message structure</returns>
        public int GetCopyMessageSuffix(string msgStructID)
        {
            int suffix = 2;
            while (ContainsMessage(string.Format("{0}({1})", msgStructID, suffix)))
            {
                suffix++;
            }
            return suffix;
        }

        /// <summary>
        /// Get the suffix number needed to identify a unique segment name
        /// </summary>
        /// <param name="segmentName">Segment name used as base</param>
        /// <returns>Return a suffix number to identify a unique segment name</returns>
        public int GetCopySegmentSuffix(string segmentName)
        {
            int suffix = 2;
            while (ContainsSegment(string.Format("{0}({1})", segmentName, suffix)))
            {
                suffix++;
            }
            return suffix;
        }

        /// <summary>
        /// Get the suffix number needed to identify a unique field data type
        /// </summary>
        /// <param name="dataType">Data type used as base</param>
        /// <returns>Return a suffix number to identify a unique field data type</returns>
        public int GetCopyFieldSuffix(string dataType)
        {
            int suffix = 2;
            while (ContainsField(string.Format("{0}({1})", dataType, suffix)))
            {
                suffix++;
            }
            return suffix;
        }

        /// <summary>
        /// Get the suffix number needed to identify a table id that don't exist
        /// </summary>
        /// <param name="tableId">Table id used as base</param>
        /// <returns>Return a suffix number to identify a unique table id</returns>
        public int GetCopyTableSuffix(string tableId)
        {
            if (TableLibrary == null)
            {
                return 2;
            }
            return TableLibrary.GetCopyTableSuffix(tableId);
        }

        /// <summary>
        /// Indicate whether if the SegmentReference contains the segment in the Messages dictionary
        /// </summary>
        /// <param name="segmentName">Segment's name to be tested</param>
        /// <returns>Return a boolean that indicate whether if the SegmentReference contains the segment in the Messages dictionary</returns>
        public bool IsSegmentUsed(string segmentName)
        {
            if (!string.IsNullOrEmpty(segmentName) && Messages != null)
            {
                foreach (KeyValuePair<string, MessageDefinition> pair in Messages)
                {
                    List<SegmentGroupOrSegmentLink> links = new List<SegmentGroupOrSegmentLink>();
                    if (pair.Value.ContainsSegmentReference)
                    {
                        links.Add(new SegmentGroupOrSegmentLink() { SegmentReference = pair.Value.SegmentReference });
                    }
                    if (pair.Value.ContainsSegmentGroupOrSegmentReferences)
                    {
                        links.AddRange(pair.Value.SegmentGroupOrSegmentReferences);
                    }
                    if (IsSegmentUsed(links, segmentName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Indicate whether if list of segmentGroup or segments contains the segment in the list
        /// </summary>
        /// <param name="pairList">Pair list to be check utn</param>
        /// <param name="segmentName">Segment's name to be tested</param>
        /// <returns>Return a boolean that indicate whether if list of segmentGroup or segments contains the segment in the list</returns>
        private bool IsSegmentUsed(List<SegmentGroupOrSegmentLink> pairList, string segmentName)
        {
            if (pairList != null && !string.IsNullOrEmpty(segmentName))
            {
                foreach (SegmentGroupOrSegmentLink pair in pairList)
                {
                    if (pair.IsSegmentReference)
                    {
                        if (pair.SegmentReference.Name == segmentName)
                        {
                            return true;
                        }
                    }
                    else if (pair.IsSegmentGroupReference)
                    {
                        if (IsSegmentUsed(pair.SegmentGroupReference.SegmentGroupOrSegmentReferences, segmentName))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Indicate whether if the data type is used in a field
        /// </summary>
        /// <param name="dataType">Data type to be tested</param>
        /// <returns>Return a boolean that indicate whether if the data type is used in a field</returns>
        public bool IsFieldUsed(string dataType)
        {
            if (!string.IsNullOrEmpty(dataType))
            {
                if (Segments != null)
                {
                    foreach (KeyValuePair<string, SegmentDefinition> segmentPair in Segments)
                    {
                        if (segmentPair.Value.FieldReferences != null)
                        {
                            foreach (FieldLink fieldLink in segmentPair.Value.FieldReferences)
                            {
                                if (fieldLink.DataType == dataType)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }

                if (Fields != null)
                {
                    foreach (KeyValuePair<string, FieldDefinition> fieldDataTypePair in Fields)
                    {
                        if (fieldDataTypePair.Value.FieldReferences != null)
                        {
                            foreach (FieldLink fieldLink in fieldDataTypePair.Value.FieldReferences)
                            {
                                if (fieldLink.DataType == dataType)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Indicate whether if the table id is used in a data type
        /// </summary>
        /// <param name="tableId">Table id to be tested</param>
        /// <returns>Return a boolean that indicate whether if the table id is used in a data type</returns>
        public bool IsTableUsed(string tableId)
        {
            if (!string.IsNullOrEmpty(tableId))
            {
                if (Segments != null)
                {
                    foreach (KeyValuePair<string, SegmentDefinition> segmentPair in Segments)
                    {
                        if (segmentPair.Value.FieldReferences != null)
                        {
                            foreach (FieldLink fieldLink in segmentPair.Value.FieldReferences)
                            {
                                if (fieldLink.Table == tableId)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }

                if (Fields != null)
                {
                    foreach (KeyValuePair<string, FieldDefinition> fieldDataTypePair in Fields)
                    {
                        if (fieldDataTypePair.Value.FieldReferences != null)
                        {
                            foreach (FieldLink fieldLink in fieldDataTypePair.Value.FieldReferences)
                            {
                                if (fieldLink.Table == tableId)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Get the message definition identified by the message structure id
        /// </summary>
        /// <param name="msgStructID">Message structure to be tested</param>
        /// <returns>Return a ressage definition</returns>
        public MessageDefinition GetMessage(string msgStructID)
        {
            if (!string.IsNullOrEmpty(msgStructID) && Messages != null)
            {
                if (Messages.ContainsKey(msgStructID))
                {
                    return Messages[msgStructID];
                }

                return Messages.Where((m) => { return m.Value.TriggerEvent == msgStructID; }).Select((m) => { return m.Value; }).FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Get a list of message definition identified by the message structure id and the option considering using the similar message
        /// </summary>
        /// <param name="msgStructID">Message structure to be tested</param>
        /// <returns>Return a list of ressage definition</returns>
        public List<MessageDefinition> GetMessage(string msgStructID, bool considerSimilar)
        {
            List<MessageDefinition> messageDefinitions = new List<MessageDefinition>();

            if (!string.IsNullOrEmpty(msgStructID) && Messages != null)
            {
                string baseMsgStructID = msgStructID;

                if (considerSimilar)
                {
                    baseMsgStructID = System.Text.RegularExpressions.Regex.Replace(baseMsgStructID, @"\(.*\)", string.Empty);
                }

                MessageDefinition definition = GetMessage(baseMsgStructID);
                if (definition != null)
                {
                    messageDefinitions.Add(definition);
                }

                if (considerSimilar)
                {
                    messageDefinitions.AddRange(Messages.Where((f) => { return System.Text.RegularExpressions.Regex.Match(f.Key, "^" + baseMsgStructID + @"\(.*\)$").Success ||
                                    System.Text.RegularExpressions.Regex.Match(f.Value.TriggerEvent, "^" + baseMsgStructID + @"\(.*\)$").Success; }).Select((f) => { return f.Value; }));
                }
            }
            return messageDefinitions;
        }

        /// <summary>
        /// Return a segment definition that match a given segment name
        /// </summary>
        /// <param name="segmentName">Segment name to be tested</param>
        /// <returns>Return a segment definition that match the given segment name</returns>
        public SegmentDefinition GetSegment(string segmentName)
        {
            if (!string.IsNullOrEmpty(segmentName) && Segments != null && Segments.ContainsKey(segmentName))
            {
                return Segments[segmentName];
            }
            return null;
        }

        /// <summary>
        /// Get a list of segment definition identified by the segment name and the option considering using the similar segment
        /// </summary>
        /// <param name="segmentName">Segment name to be tested</param>
        /// <returns>Return a list of segment definition</returns>
        public List<SegmentDefinition> GetSegment(string segmentName, bool considerSimilar)
        {
            List<SegmentDefinition> segmentDefinitions = new List<SegmentDefinition>();

            if (!string.IsNullOrEmpty(segmentName) && Segments != null)
            {
                string baseSegmentName = segmentName;

                if (considerSimilar)
                {
                    baseSegmentName = System.Text.RegularExpressions.Regex.Replace(baseSegmentName, @"\(.*\)", string.Empty);
                }

                SegmentDefinition definition = GetSegment(baseSegmentName);
                if (definition != null)
                {
                    segmentDefinitions.Add(definition);
                }

                if (considerSimilar)
                {
                    segmentDefinitions.AddRange(Segments.Where((f) => { return System.Text.RegularExpressions.Regex.Match(f.Key, "^" + baseSegmentName + @"\(.*\)$").Success; }).Select((f) => { return f.Value; }));
                }
            }
            return segmentDefinitions;
        }

        /// <summary>
        /// Return a segment definition that match a given segment identifier
        /// </summary>
        /// <param name="segmentId">Segment identifier to be tested</param>
        /// <returns>Return a segment definition that match the given segment identifier</returns>
        public SegmentDefinition GetSegmentBySegmentId(string segmentId)
        {
            if (!string.IsNullOrEmpty(segmentId) && Segments != null)
            {
                if (Segments.ContainsKey(segmentId))
                {
                    return Segments[segmentId];
                }

                IEnumerable<KeyValuePair<string, SegmentDefinition>> enumList = Segments.Where((s) => { return !string.IsNullOrEmpty(s.Value.SegmentId) && s.Value.SegmentId.Equals(segmentId); });
                if (enumList.Count() > 0)
                {
                    return enumList.First().Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Return a segment identifier that match the given segment link
        /// </summary>
        /// <param name="segmentLink">Segment link to be test</param>
        /// <returns>Return a segment identifier that match the segment link</returns>
        public string GetSegmentId(SegmentLink segmentLink)
        {
            if (segmentLink != null && ContainsSegment(segmentLink.Name) && !string.IsNullOrEmpty(Segments[segmentLink.Name].SegmentId))
            {
                return Segments[segmentLink.Name].SegmentId;
            }

            return segmentLink.Name;
        }

        /// <summary>
        /// Return a field definition that match a given field data type
        /// </summary>
        /// <param name="fieldDataType">Field data type to be tested</param>
        /// <returns>Return a field definition that match the given field data type</returns>
        public FieldDefinition GetField(string fieldDataType)
        {
            if (!string.IsNullOrEmpty(fieldDataType) && Fields != null && Fields.ContainsKey(fieldDataType))
            {
                return Fields[fieldDataType];
            }
            return null;
        }

        /// <summary>
        /// Get a list of field definition identified by the field data type and the option considering using the similar field
        /// </summary>
        /// <param name="fieldDataType">Field data type to be tested</param>
        /// <returns>Return a list of field definition</returns>
        public List<FieldDefinition> GetField(string fieldDataType, bool considerSimilar)
        {
            List<FieldDefinition> fieldDefinitions = new List<FieldDefinition>();

            if (!string.IsNullOrEmpty(fieldDataType) && Fields != null)
            {
                string baseDataType = fieldDataType;

                if (considerSimilar)
                {
                    baseDataType = System.Text.RegularExpressions.Regex.Replace(baseDataType, @"\(.*\)", string.Empty);
                }

                FieldDefinition definition = GetField(baseDataType);
                if (definition != null)
                {
                    fieldDefinitions.Add(definition);
                }

                if (considerSimilar)
                {
                    fieldDefinitions.AddRange(Fields.Where((f) => { return System.Text.RegularExpressions.Regex.Match(f.Key, "^" + baseDataType + @"\(.*\)$").Success; }).Select((f) => { return f.Value; }));
                }
            }
            return fieldDefinitions;
        }
        /// <summary>
        /// Indicate whether if the message definition contains missing segment
        /// </summary>
        /// <param name="messageDefinition">Message Definition to be tested</param>
        /// <returns>Return a boolean that indicate whether if the message definition contains missing segment</returns>
        public bool ContainsMissingSegment(MessageDefinition messageDefinition)
        {
            if (messageDefinition != null)
            {
                List<SegmentLink> links = messageDefinition.GetAllSegmentLink();
                foreach (SegmentLink link in links)
                {
                    if (!ContainsSegment(link.Name))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Add a given message definition
        /// </summary>
        /// <param name="messageDefinition">Message definition to be added</param>
        /// <param name="sourceSpecificationDefinition">Source Specification Definition used when creating messages to copy segments and fields from the source messages</param>
        public void AddMessage(MessageDefinition messageDefinition, SpecificationDefinition sourceSpecificationDefinition)
        {
            AddMessage(messageDefinition);
            if (sourceSpecificationDefinition != null)
            {
                List<SegmentLink> links = messageDefinition.GetAllSegmentLink();
                foreach (SegmentLink link in links)
                {
                    if (!ContainsSegment(link.Name) && sourceSpecificationDefinition.ContainsSegment(link.Name))
                    {
                        SegmentDefinition segmentDefinition = new SegmentDefinition(sourceSpecificationDefinition.GetSegment(link.Name));
                        AddSegment(segmentDefinition, sourceSpecificationDefinition);
                    }
                }
            }
        }

        /// <summary>
        /// Add a given message definition
        /// </summary>
        /// <param name="messageDefinition">Message definition to be added</param>
        public void AddMessage(MessageDefinition messageDefinition)
        {
            if (messageDefinition != null && !ContainsMessage(messageDefinition.MsgStructID))
            {
                Messages.Add(messageDefinition.MsgStructID, messageDefinition);
            }
        }

        /// <summary>
        /// Add a given segment definition
        /// </summary>
        /// <param name="segmentDefinition">Segment definition to be added</param>
        /// <param name="sourceSpecificationDefinition">Source Specification Definition used when creating segments to copy fields from the source segments</param>
        public void AddSegment(SegmentDefinition segmentDefinition, SpecificationDefinition sourceSpecificationDefinition)
        {
            AddSegment(segmentDefinition);

            if (sourceSpecificationDefinition != null && segmentDefinition.FieldReferences != null)
            {
                foreach (FieldLink fieldLink in segmentDefinition.FieldReferences)
                {
                    if (!ContainsField(fieldLink.DataType) && sourceSpecificationDefinition.ContainsField(fieldLink.DataType))
                    {
                        FieldDefinition fieldDefinition = new FieldDefinition(sourceSpecificationDefinition.GetField(fieldLink.DataType));
                        AddField(fieldDefinition, sourceSpecificationDefinition);
                    }
                    if (!string.IsNullOrEmpty(fieldLink.Table) && !ContainsTable(fieldLink.Table) && sourceSpecificationDefinition.ContainsTable(fieldLink.Table))
                    {
                        TableMetadata tableMetadata = sourceSpecificationDefinition.GetTableMetadataById(fieldLink.Table);
                        var table = new Table.Table(tableMetadata?.Table);
                        AddTable(table);
                    }
                }
            }
        }

        /// <summary>
        /// Add a given segment definition
        /// </summary>
        /// <param name="segmentDefinition">Segment definition to be added</param>
        public void AddSegment(SegmentDefinition segmentDefinition)
        {
            if (segmentDefinition != null && !ContainsSegment(segmentDefinition.Name))
            {
                Segments.Add(segmentDefinition.Name, segmentDefinition);
            }
        }

        /// <summary>
        /// Add a given field definition
        /// </summary>
        /// <param name="fieldDefinition">Field definition to be added</param>
        /// <param name="sourceSpecificationDefinition">Source Specification Definition used when creating fields to copy data types from the source fields</param>
        public void AddField(FieldDefinition fieldDefinition, SpecificationDefinition sourceSpecificationDefinition)
        {
            AddField(fieldDefinition);
            if (sourceSpecificationDefinition != null && fieldDefinition.FieldReferences != null)
            {
                foreach (FieldLink fieldLink in fieldDefinition.FieldReferences)
                {
                    if (!ContainsField(fieldLink.DataType) && sourceSpecificationDefinition.ContainsField(fieldLink.DataType))
                    {
                        FieldDefinition subFieldDefinition = new FieldDefinition(sourceSpecificationDefinition.GetField(fieldLink.DataType));
                        AddField(subFieldDefinition, sourceSpecificationDefinition);
                    }
                    if (!string.IsNullOrEmpty(fieldLink.Table) && !ContainsTable(fieldLink.Table) && sourceSpecificationDefinition.ContainsTable(fieldLink.Table))
                    {
                        TableMetadata tableMetadata = sourceSpecificationDefinition.GetTableMetadataById(fieldLink.Table);
                        var table = new Table.Table(tableMetadata?.Table);
                        AddTable(table);
                    }
                }
            }
        }

        /// <summary>
        /// Add a given field definition
        /// </summary>
        /// <param name="fieldDefinition">Field definition to be added</param>
        public void AddField(FieldDefinition fieldDefinition)
        {
            if (fieldDefinition != null && !ContainsField(fieldDefinition.DataType))
            {
                Fields.Add(fieldDefinition.DataType, fieldDefinition);
            }
        }

        /// <summary>
        /// Add a given table to the Tables
        /// </summary>
        /// <param name="table">Table to be added</param>
        public void AddTable(Table.Table table)
        {
            if (TableLibrary != null && !ContainsTable(table.Id))
            {
                var tableMetadata = new TableMetadata
                {
                    Id = table.Id,
                    Name = table.Name,
                    Type = table.Type,
                    Table = table
                };
                TableLibrary.TableEntries.Add(table.Id, tableMetadata);
            }
        }

        /// <summary>
        /// Remove a message definition identified by the message structure id
        /// </summary>
        /// <param name="msgStructID">Message structure of message definition to be removed</param>
        public void RemoveMessage(string msgStructID)
        {
            if (!string.IsNullOrEmpty(msgStructID) && Messages != null && Messages.ContainsKey(msgStructID))
            {
                Messages.Remove(msgStructID);
            }
        }

        /// <summary>
        /// Remove a segment definition identified by the segment name
        /// </summary>
        /// <param name="segmentName">Segment name of segment definition to be removed</param>
        public void RemoveSegment(string segmentName)
        {
            if (!string.IsNullOrEmpty(segmentName) && Segments != null && Segments.ContainsKey(segmentName))
            {
                Segments.Remove(segmentName);
            }
        }

        /// <summary>
        /// Remove a field definition identified by the field data type
        /// </summary>
        /// <param name="fieldDataType">Field data type of field definition to be removed</param>
        public void RemoveField(string fieldDataType)
        {
            if (!string.IsNullOrEmpty(fieldDataType) && Fields != null && Fields.ContainsKey(fieldDataType))
            {
                Fields.Remove(fieldDataType);
            }
        }

        /// <summary>
        /// Return the table metadata
        /// </summary>
        /// <returns>Return the table metadata</returns>
        public Dictionary<string, TableMetadata> GetAllTableMetadata()
        {
            if (TableLibrary != null)
            {
                return TableLibrary.TableEntries;
            }
            return new Dictionary<string, TableMetadata>();
        }

        /// <summary>
        /// Return all the table metadata entries by grouping them by table type
        /// </summary>
        /// <returns>Return a grouping of table metadata entries by table type</returns>
        public Dictionary<TableType, Dictionary<string, TableMetadata>> GetAllTableMetadataByType()
        {
            Dictionary<TableType, Dictionary<string, TableMetadata>> result = new Dictionary<TableType, Dictionary<string, TableMetadata>>();
            foreach (KeyValuePair<string, TableMetadata> pair in GetAllTableMetadata())
            {
                if (!result.ContainsKey(pair.Value.Type))
                {
                    result.Add(pair.Value.Type, new Dictionary<string, TableMetadata>());
                }
                result[pair.Value.Type].Add(pair.Key, pair.Value);
            }
            return result;
        }

        /// <summary>
        /// Return the table metadata entries of a given table type
        /// </summary>
        /// <param name="tableType">Table type of the table metadata entries to get</param>
        /// <returns>Return the table metadata entries having the table type</returns>
        public Dictionary<string, TableMetadata> GetTableMetadataByType(TableType tableType)
        {
            Dictionary<TableType, Dictionary<string, TableMetadata>> dict = GetAllTableMetadataByType();
            if (dict.ContainsKey(tableType))
            {
                return dict[tableType];
            }
            return new Dictionary<string, TableMetadata>();
        }

        /// <summary>
        /// Return the table metadata entry having the given id
        /// </summary>
        /// <param name="tableId">Id of the table metadata entry to get</param>
        /// <returns>Return the table metadata entry having the given id</returns>
        public TableMetadata GetTableMetadataById(string tableId)
        {
            if (TableLibrary != null)
            {
                return TableLibrary.GetTableMetadataById(tableId);
            }
            return null;
        }

        /// <summary>
        /// Returns the table metadata having the given id. If it's missing, it's created
        /// </summary>
        /// <param name="tableId">Id of the table metadata entry to get or create</param>
        /// <returns>Return the table metadata entry having the given id. Otherwise, returns a new instance of TableMetadata created with the Id of the path parameter.</returns>
        public TableMetadata GetOrCreateTableMetadataById(string tableId)
        {
            TableMetadata tableMetadata = null;
            if (TableLibrary != null)
            {
                tableMetadata = TableLibrary.GetTableMetadataById(tableId);
                if (tableMetadata == null)
                {
                    tableMetadata = TableLibrary.CreateTableIfMissing(tableId);
                }
            }

            return tableMetadata;
        }

        /// <summary>
        /// Return a list of table metadata entries that match a given table's id and the option considering using the similar table's id
        /// </summary>
        /// <param name="tableId">Table id to be tested</param>
        /// <returns>Return a list of table metadata entries</returns>
        public List<TableMetadata> GetTableMetadataById(string tableId, bool considerSimilar)
        {
            if (TableLibrary != null)
            {
                return TableLibrary.GetTableMetadataById(tableId, considerSimilar);
            }
            return new List<TableMetadata>();
        }

        /// <summary>
        /// Remove all the not used custom controles values
        /// </summary>
        public void RemoveNotUsedCustomControlValues(CustomTemplate template)
        {
            if (template.CustomControls.ContainsKey(SpecificationDefinitionCustomControlType.SpecificationDefinitionCustomControls.ToString()) && CustomControlValues != null)
            {
                CustomControl customControl = template.CustomControls[SpecificationDefinitionCustomControlType.SpecificationDefinitionCustomControls.ToString()];
                if (customControl.ContainsControl)
                {
                    foreach (KeyValuePair<string, ICustomControlValue> value in new Dictionary<string, ICustomControlValue>(CustomControlValues.Values))
                    {
                        bool canContinue = false;
                        foreach (ICustomControl control in customControl.Controls)
                        {
                            if (control.Name == value.Key)
                            {
                                canContinue = true;
                                break;
                            }
                        }
                        if (!canContinue)
                        {
                            CustomControlValues.Values.Remove(value.Key);
                        }
                    }
                }
            }
            if (template.CustomControls.ContainsKey(SpecificationDefinitionCustomControlType.MessageCustomControls.ToString()) && Messages != null)
            {
                List<string> names = template.CustomControls[SpecificationDefinitionCustomControlType.MessageCustomControls.ToString()].GetCustomColumn(string.Empty).Select((p) => { return p.Name; }).ToList();

                foreach (KeyValuePair<string, MessageDefinition> pair in Messages)
                {
                    List<SegmentGroupOrSegmentLink> links = new List<SegmentGroupOrSegmentLink>();
                    if (pair.Value.ContainsSegmentReference)
                    {
                        links.Add(new SegmentGroupOrSegmentLink() { SegmentReference = pair.Value.SegmentReference });
                    }
                    if (pair.Value.ContainsSegmentGroupOrSegmentReferences)
                    {
                        links.AddRange(pair.Value.SegmentGroupOrSegmentReferences);
                    }
                    RemoveNotUsedCustomControlValues(links, names);
                }
            }
            if (template.CustomControls.ContainsKey(SpecificationDefinitionCustomControlType.FieldCustomControls.ToString()))
            {
                List<string> names = template.CustomControls[SpecificationDefinitionCustomControlType.FieldCustomControls.ToString()].GetCustomColumn(string.Empty).Select((p) => { return p.Name; }).ToList();

                if (Segments != null)
                {
                    foreach (KeyValuePair<string, SegmentDefinition> segmentPair in Segments)
                    {
                        if (segmentPair.Value.FieldReferences != null)
                        {
                            foreach (FieldLink fieldLink in segmentPair.Value.FieldReferences)
                            {
                                foreach (string key in new List<string>(fieldLink.CustomPropertyValues.Keys))
                                {
                                    if (!names.Contains(key))
                                    {
                                        fieldLink.CustomPropertyValues.Remove(key);
                                    }
                                }
                            }
                        }
                    }
                }
                if (Fields != null)
                {
                    foreach (KeyValuePair<string, FieldDefinition> fieldPair in Fields)
                    {
                        if (fieldPair.Value.FieldReferences != null)
                        {
                            foreach (FieldLink fieldLink in fieldPair.Value.FieldReferences)
                            {
                                foreach (string key in new List<string>(fieldLink.CustomPropertyValues.Keys))
                                {
                                    if (!names.Contains(key))
                                    {
                                        fieldLink.CustomPropertyValues.Remove(key);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (TableLibrary != null)
            {
                TableLibrary.RemoveNotUsedCustomControlValues(template);
            }
        }

        /// <summary>
        /// Remove all the custom controls values that aren't in the custom column names given
        /// </summary>
        /// <param name="pairList">segment group references</param>
        /// <param name="customColumnNames">Custom column names that should be in the segment, segment group and field link</param>
        private void RemoveNotUsedCustomControlValues(List<SegmentGroupOrSegmentLink> pairList, List<string> customColumnNames)
        {
            if (pairList != null && customColumnNames != null)
            {
                foreach (SegmentGroupOrSegmentLink pair in pairList)
                {
                    if (pair.IsSegmentReference)
                    {
                        foreach (string name in new List<string>(pair.SegmentReference.CustomPropertyValues.Keys))
                        {
                            if (!customColumnNames.Contains(name))
                            {
                                pair.SegmentReference.CustomPropertyValues.Remove(name);
                            }
                        }
                    }
                    else if (pair.IsSegmentGroupReference)
                    {
                        foreach (string name in new List<string>(pair.SegmentGroupReference.CustomPropertyValues.Keys))
                        {
                            if (!customColumnNames.Contains(name))
                            {
                                pair.SegmentGroupReference.CustomPropertyValues.Remove(name);
                            }
                        }
                        if (pair.SegmentGroupReference.ContainsSegmentGroupOrSegmentReferences)
                        {
                            RemoveNotUsedCustomControlValues(pair.SegmentGroupReference.SegmentGroupOrSegmentReferences, customColumnNames);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Return a new message structure ID not used by the Messages
        /// </summary>
        /// <param name="defaultPrefixName">Default prefix name used as base</param>
        /// <returns></returns>
        public string GetNewMessageMsgStructID(string defaultPrefixName)
        {
            string suffixFormat = ResourceUtil.GetResource(Resource.ResourceManager, "namNewMessageSuffixName");
            string result = defaultPrefixName + suffixFormat;
            if (Messages != null && Messages.Count > 0)
            {
                int i = 1;
                IEnumerable<string> sameNames = (from m in Messages.Keys.ToList() where m.Equals(result) select m);
                while (sameNames.Count() > 0)
                {
                    result = defaultPrefixName + i.ToString(suffixFormat);
                    i++;
                    sameNames = (from m in Messages.Keys.ToList() where m.Equals(result) select m);
                }
            }
            return result;
        }

        /// <summary>
        /// Return a new segment name not used by the Segments
        /// </summary>
        /// <param name="defaultPrefixName">Default prefix name used as base</param>
        /// <returns></returns>
        public string GetNewSegmentName(string defaultPrefixName)
        {
            string suffixFormat = ResourceUtil.GetResource(Resource.ResourceManager, "namNewSegmentSuffixName");
            string result = defaultPrefixName + suffixFormat;
            if (Segments != null && Segments.Count > 0)
            {
                int i = 1;
                IEnumerable<string> sameNames = (from s in Segments.Keys.ToList() where s.Equals(result) select s);
                while (sameNames.Count() > 0)
                {
                    result = defaultPrefixName + i.ToString(suffixFormat);
                    i++;
                    sameNames = (from s in Segments.Keys.ToList() where s.Equals(result) select s);
                }
            }
            return result;
        }

        /// <summary>
        /// Return a new field data type not used by the Fields
        /// </summary>
        /// <param name="defaultPrefixName">Default prefix name used as base</param>
        /// <returns></returns>
        public string GetNewFieldDataType(string defaultPrefixName)
        {
            return GetNewFieldDataType(Fields != null ? Fields.Values.ToList() : new List<FieldDefinition>(), defaultPrefixName);
        }

        /// <summary>
        /// Return a new field data type not used by the given field list
        /// </summary>
        /// <param name="fieldList">Field list</param>
        /// <param name="defaultPrefixName">Default prefix name used as base</param>
        /// <returns></returns>
        public static string GetNewFieldDataType(List<FieldDefinition> fieldList, string defaultPrefixName)
        {
            string suffixFormat = ResourceUtil.GetResource(Resource.ResourceManager, "namNewFieldSuffixName");
            string result = defaultPrefixName + suffixFormat;
            if (fieldList.Count > 0)
            {
                int i = 1;
                IEnumerable<FieldDefinition> sameNames = (from f in fieldList where f.DataType.Equals(result) select f);
                while (sameNames.Count() > 0)
                {
                    result = defaultPrefixName + i.ToString(suffixFormat);
                    i++;
                    sameNames = (from f in fieldList where f.DataType.Equals(result) select f);
                }
            }
            return result;
        }

        /// <summary>
        /// Update the message definition keys inside the Messages attribute (MsgStructID or TriggerEvent)
        /// </summary>
        /// <param name="oldName">Message Structure id or trigger event to be replace</param>
        /// <param name="messageDefinition">Message definition to be updated</param>
        public void UpdateMessageDefinition(string oldName, MessageDefinition messageDefinition)
        {
            if (ContainsMessage(oldName))
            {
                RemoveMessage(oldName);
                Messages.Add(messageDefinition.MsgStructID, messageDefinition);
            }
        }

        /// <summary>
        /// Update the segment definition keys inside the Segments attribute
        /// </summary>
        /// <param name="oldName">Segment name to be replace</param>
        /// <param name="segmentDefinition">Segment definition to be updated</param>
        public void UpdateSegmentDefinition(string oldName, SegmentDefinition segmentDefinition)
        {
            if (ContainsSegment(oldName))
            {
                RemoveSegment(oldName);
                Segments.Add(segmentDefinition.Name, segmentDefinition);
            }
        }

        /// <summary>
        /// Update the field definition keys inside the Fields attribute
        /// </summary>
        /// <param name="oldName">Field data type to be replace</param>
        /// <param name="fieldDefinition">Field definition to be updated</param>
        public void UpdateFieldDefinition(string oldName, FieldDefinition fieldDefinition)
        {
            if (ContainsField(oldName))
            {
                RemoveField(oldName);
                Fields.Add(fieldDefinition.DataType, fieldDefinition);
            }
        }

        /// <summary>
        /// Update the table metadata keys inside the Tables attribute
        /// </summary>
        /// <param name="oldName">Table id to be replace</param>
        /// <param name="tableMetadata">Table metadata to be updated</param>
        public void UpdateTableDefinition(string oldName, TableMetadata tableMetadata)
        {
            if (ContainsTable(oldName))
            {
                Tables.Remove(oldName);
                Tables.Add(tableMetadata.Id, tableMetadata);
            }
        }

        /// <summary>
        /// Update the Message definitions which have reference to a given segment definition name
        /// </summary>
        /// <param name="oldName">Segment definition name to be replace</param>
        /// <param name="newName">New segment definition name</param>
        public void UpdateSegmentReferenceName(string oldName, string newName)
        {
            foreach (KeyValuePair<string, MessageDefinition> pair in Messages)
            {
                if (pair.Value.ContainsSegmentReference && pair.Value.SegmentReference.Name.Equals(oldName))
                {
                    pair.Value.SegmentReference.Name = newName;
                }

                if (pair.Value.ContainsSegmentGroupOrSegmentReferences)
                {
                    foreach (SegmentGroupOrSegmentLink link in pair.Value.SegmentGroupOrSegmentReferences)
                    {
                        if (link.IsSegmentReference && link.SegmentReference.Name.Equals(oldName))
                        {
                            link.SegmentReference.Name = newName;
                        }
                        else if (link.IsSegmentGroupReference)
                        {
                            ProcessSegmentGroupOrSegmentForNameReplacement(link.SegmentGroupReference.SegmentGroupOrSegmentReferences, oldName, newName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Update the data type inside the field references of both segment definition and field definition dictionaries
        /// </summary>
        /// <param name="oldDataType">Data type to be replace</param>
        /// <param name="newDataType">New data type</param>
        public void UpdateFieldReferenceDataType(string oldDataType, string newDataType)
        {
            foreach (KeyValuePair<string, SegmentDefinition> segmentPair in Segments)
            {
                if (segmentPair.Value.FieldReferences != null)
                {
                    foreach (FieldLink fieldLink in segmentPair.Value.FieldReferences)
                    {
                        if (fieldLink.DataType.Equals(oldDataType))
                        {
                            fieldLink.DataType = newDataType;
                        }
                    }
                }
            }
            foreach (KeyValuePair<string, FieldDefinition> fieldPair in Fields)
            {
                if (fieldPair.Value.FieldReferences != null)
                {
                    foreach (FieldLink fieldLink in fieldPair.Value.FieldReferences)
                    {
                        if (fieldLink.DataType.Equals(oldDataType))
                        {
                            fieldLink.DataType = newDataType;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Update the table id inside the field references of both segment definition and field definition dictionaries
        /// </summary>
        /// <param name="oldId">Table id to be replace</param>
        /// <param name="newId">New table id</param>
        public void UpdateTableReferenceId(string oldId, string newId)
        {
            foreach (KeyValuePair<string, SegmentDefinition> segmentPair in Segments)
            {
                if (segmentPair.Value.FieldReferences != null)
                {
                    foreach (FieldLink fieldLink in segmentPair.Value.FieldReferences)
                    {
                        if (fieldLink.Table.Equals(oldId))
                        {
                            fieldLink.Table = newId;
                        }
                    }
                }
            }
            foreach (KeyValuePair<string, FieldDefinition> fieldPair in Fields)
            {
                if (fieldPair.Value.FieldReferences != null)
                {
                    foreach (FieldLink fieldLink in fieldPair.Value.FieldReferences)
                    {
                        if (fieldLink.Table.Equals(oldId))
                        {
                            fieldLink.Table = newId;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Indicaet if there is an infinite loop between 2 data type
        /// </summary>
        /// <param name="parentDataType">Parent Data Type to be tested</param>
        /// <param name="childDataType">Child Data Type to be tested</param>
        /// <returns>Return a boolean that indicate if there is an infinite loop between 2 data type</returns>
        public bool CheckInfiniteReference(string parentDataType, string childDataType)
        {
            return CheckInfiniteReference(parentDataType, childDataType, true);
        }

        /// <summary>
        /// Remove the missing table id inside the field references of both segment definition and field definition dictionaries
        /// </summary>
        public void RemoveMissingTableReferenceId()
        {
            if (TableLibrary != null)
            {
                if (Segments != null)
                {
                    foreach (KeyValuePair<string, SegmentDefinition> segmentPair in Segments)
                    {
                        if (segmentPair.Value.FieldReferences != null)
                        {
                            foreach (FieldLink fieldLink in segmentPair.Value.FieldReferences)
                            {
                                if (!string.IsNullOrEmpty(fieldLink.Table) && TableLibrary.GetTableById(fieldLink.Table) == null)
                                {
                                    fieldLink.Table = string.Empty;
                                }
                            }
                        }
                    }
                }
                if (Fields != null)
                {
                    foreach (KeyValuePair<string, FieldDefinition> fieldPair in Fields)
                    {
                        if (fieldPair.Value.FieldReferences != null)
                        {
                            foreach (FieldLink fieldLink in fieldPair.Value.FieldReferences)
                            {
                                if (!string.IsNullOrEmpty(fieldLink.Table) && TableLibrary.GetTableById(fieldLink.Table) == null)
                                {
                                    fieldLink.Table = string.Empty;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remove the Message definitions which have reference to a given segment definition name
        /// </summary>
        /// <param name="segmentName">Segment definition name to be removed</param>
        public void RemoveSegmentReferenceName(string segmentName)
        {
            if (!string.IsNullOrEmpty(segmentName) && Messages != null)
            {
                foreach (KeyValuePair<string, MessageDefinition> pair in Messages)
                {
                    List<SegmentGroupOrSegmentLink> links = new List<SegmentGroupOrSegmentLink>();
                    if (pair.Value.ContainsSegmentReference)
                    {
                        links.Add(new SegmentGroupOrSegmentLink() { SegmentReference = pair.Value.SegmentReference });
                    }
                    if (pair.Value.ContainsSegmentGroupOrSegmentReferences)
                    {
                        links.AddRange(pair.Value.SegmentGroupOrSegmentReferences);
                    }

                    List<SegmentGroupOrSegmentLink> result = RemoveSegmentReferenceName(segmentName, links);

                    pair.Value.SegmentReference = null;
                    pair.Value.SegmentGroupOrSegmentReferences = null;
                    if (result != null && result.Count > 0)
                    {
                        int i = 0;
                        if (result[0].IsSegmentReference)
                        {
                            pair.Value.SegmentReference = result[0].SegmentReference;
                            i = 1;
                        }
                        if (result.Count > i)
                        {
                            pair.Value.SegmentGroupOrSegmentReferences = result.GetRange(i, result.Count - i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remove the message definitions which have reference to a given segment definition name
        /// </summary>
        /// <param name="segmentName">Segment definition name to be removed</param>
        /// <param name="pairList">Pair list to be transform</param>
        private List<SegmentGroupOrSegmentLink> RemoveSegmentReferenceName(string segmentName, List<SegmentGroupOrSegmentLink> pairList)
        {
            List<SegmentGroupOrSegmentLink> result = new List<SegmentGroupOrSegmentLink>(pairList);
            if (!string.IsNullOrEmpty(segmentName) && pairList != null)
            {
                foreach (SegmentGroupOrSegmentLink pair in pairList)
                {
                    if (pair.IsSegmentReference)
                    {
                        if (pair.SegmentReference.Name == segmentName)
                        {
                            result.Remove(pair);
                        }
                    }
                    else if (pair.IsSegmentGroupReference)
                    {
                        pair.SegmentGroupReference.SegmentGroupOrSegmentReferences = RemoveSegmentReferenceName(segmentName, pair.SegmentGroupReference.SegmentGroupOrSegmentReferences);
                        if (pair.SegmentGroupReference.SegmentGroupOrSegmentReferences == null || pair.SegmentGroupReference.SegmentGroupOrSegmentReferences.Count == 0)
                        {
                            result.Remove(pair);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Remove the field link inside the field references of both segment definition and field definition dictionaries
        /// </summary>
        /// <param name="dataType">Data type to be removed</param>
        public void RemoveFieldReferenceDataType(string dataType)
        {
            if (!string.IsNullOrEmpty(dataType))
            {
                if (Segments != null)
                {
                    foreach (KeyValuePair<string, SegmentDefinition> pair in Segments)
                    {
                        if (pair.Value.FieldReferences != null)
                        {
                            List<FieldLink> value = new List<FieldLink>(pair.Value.FieldReferences);
                            foreach (FieldLink fieldLink in pair.Value.FieldReferences)
                            {
                                if (fieldLink.DataType == dataType)
                                {
                                    value.Remove(fieldLink);
                                }
                            }
                            pair.Value.FieldReferences = value;
                        }
                    }
                }
                if (Fields != null)
                {
                    foreach (KeyValuePair<string, FieldDefinition> pair in Fields)
                    {
                        if (pair.Value.FieldReferences != null)
                        {
                            List<FieldLink> value = new List<FieldLink>(pair.Value.FieldReferences);
                            foreach (FieldLink fieldLink in pair.Value.FieldReferences)
                            {
                                if (fieldLink.DataType == dataType)
                                {
                                    value.Remove(fieldLink);
                                }
                            }
                            pair.Value.FieldReferences = value;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Get the field link based on the field's position
        /// </summary>
        /// <param name="segment">Segment to be tested</param>
        /// <param name="field">Field to be tested</param>
        /// <param name="component">Component to be tested</param>
        /// <param name="subComponent">Sub Component to be tested</param>
        /// <returns>Return a field link</returns>
        public FieldLink GetFieldLink(string segment, int field, int? component, int? subComponent)
        {
            FieldLink fieldLink = null;
            SegmentDefinition segmentDefinition = GetSegment(segment);
            int position = field - 1;
            int dataTypecomponent = (component ?? 0) - 1;
            int dataTypeSubComponent = (subComponent ?? 0) - 1;
            if (segmentDefinition != null && segmentDefinition.FieldReferences != null && position >= 0 && position < segmentDefinition.FieldReferences.Count)
            {
                fieldLink = segmentDefinition.FieldReferences[position];
                if (component != null)
                {
                    FieldDefinition fieldDefinition = GetField(fieldLink.DataType);
                    if (fieldDefinition != null && fieldDefinition.FieldReferences != null && dataTypecomponent >= 0 && dataTypecomponent < fieldDefinition.FieldReferences.Count)
                    {
                        fieldLink = fieldDefinition.FieldReferences[dataTypecomponent];
                        if (subComponent != null)
                        {
                            FieldDefinition fieldSubDefinition = GetField(fieldLink.DataType);
                            if (fieldSubDefinition != null && fieldSubDefinition.FieldReferences != null && dataTypeSubComponent >= 0 && dataTypeSubComponent < fieldSubDefinition.FieldReferences.Count)
                            {
                                fieldLink = fieldSubDefinition.FieldReferences[dataTypeSubComponent];
                            }
                        }
                    }
                }
            }
            return fieldLink;
        }

        public FieldLink GetExactFieldIfExist(HL7Field position)
        {
            SegmentDefinition segmentDefinition = GetSegment(position.Segment);
            if (segmentDefinition == null || !position.Field.HasValue)
            {
                return null;
            }

            FieldLink fieldLink = segmentDefinition.GetFieldLinkByPosition(position.Field.Value - 1);
            if (fieldLink == null || !position.Component.HasValue)
            {
                return fieldLink;
            }

            FieldDefinition fieldDefinition = GetField(fieldLink.DataType);
            if (fieldDefinition != null)
            {
                fieldLink = fieldDefinition.GetFieldLinkByPosition(position.Component.Value - 1);
            }

            if (fieldLink == null || !position.SubComponent.HasValue)
            {
                return fieldLink;
            }

            fieldDefinition = GetField(fieldLink.DataType);
            if (fieldDefinition == null)
            {
                return null;
            }

            return fieldDefinition.GetFieldLinkByPosition(position.SubComponent.Value - 1);
        }

        public FieldLink GetDataTypeComponent(string dataType, int component)
        {
            FieldDefinition fieldDefinition = GetField(dataType);
            int position = component - 1;
            if (fieldDefinition == null)
            {
                return null;
            }

            return fieldDefinition.GetFieldLinkByPosition(position);
        }

        /// <summary>
        /// Order dataTypes by usage
        /// </summary>
        public List<SimpleDataTypeFilter> OrderDataTypeByUsage(List<SimpleDataTypeFilter> dataTypeFilters)
        {
            List<SimpleDataTypeFilter> result = new List<SimpleDataTypeFilter>();
            if (dataTypeFilters != null)
            {
                IEnumerable<SimpleDataTypeFilter> finalDataTypes = dataTypeFilters.Where((d) => ContainsField(d.DataType) && GetField(d.DataType).IsFinal);
                HashSet<string> finalDataTypeNames = new HashSet<string>(finalDataTypes.Select((p) => p.DataType));
                IEnumerable<SimpleDataTypeFilter> onlyUseFinals = dataTypeFilters.Where
                    (
                        (d) => !finalDataTypes.Contains(d) && ContainsField(d.DataType) && !GetField(d.DataType).FieldReferences.Where((f) => !finalDataTypeNames.Contains(f.DataType)).Any()
                    );
                IEnumerable<SimpleDataTypeFilter> nonFinalDataTypes = dataTypeFilters.Where((d) => !finalDataTypes.Contains(d) && !onlyUseFinals.Contains(d));

                result.AddRange(finalDataTypes);
                result.AddRange(onlyUseFinals);
                result.AddRange(nonFinalDataTypes);
            }
            return result;
        }

        /// <summary>
        /// Imports the tables contained in the SimpleSpecificationFilter into the current specification
        /// </summary>
        public Dictionary<string, string> ImportTables(LibraryDocument currentLibraryDocument, SimpleSpecificationFilter specificationFilter)
        {
            return ImportTables(currentLibraryDocument, specificationFilter, specificationFilter.SpecificationDefinition.TableLibrary);
        }

        /// <summary>
        /// Imports the tables contained in the SimpleSpecificationFilter into the current specification
        /// </summary>
        public Dictionary<string, string> ImportTables(LibraryDocument currentLibraryDocument, SimpleSpecificationFilter specificationFilter, TableLibrary sourceTableLibrary)
        {
            Dictionary<string, string> renamedTables = new Dictionary<string, string>();
            ImportElementMode importMode = specificationFilter.ImportMode;
            SpecificationDefinitionComparator comparator = new SpecificationDefinitionComparator(currentLibraryDocument, this, specificationFilter.LibraryDocument, specificationFilter.SpecificationDefinition, null);

            foreach (KeyValuePair<string, SimpleTableFilter> pair in specificationFilter.Tables)
            {
                SimpleTableFilter tableFilter = pair.Value;
                if (tableFilter.Selected)
                {
                    // If ImportMisssing and the current SD already contains this table, don't do anything.
                    if (importMode == ImportElementMode.ImportMissing && ContainsTable(tableFilter.Id))
                    {
                        continue;
                    }

                    TableMetadata sourceTableMetadata = new TableMetadata(sourceTableLibrary.GetTableMetadataById(tableFilter.Id));
                    if (sourceTableMetadata?.Table != null)
                    {
                        if (importMode != ImportElementMode.KeepAll)
                        {
                            // Simply replace the existing (or not) table.
                            Tables[sourceTableMetadata.Id] = sourceTableMetadata;
                        }
                        else
                        {
                            // Get the list of current tables matching this table's id (we'll be searching through them to see if one of them might be the same as this table)
                            TableMetadata similarTableMetaddata = GetTableMetadataById(tableFilter.Id, true).FirstOrDefault(
                                p => p.Table != null &&
                                    !comparator.CompareTable(p.Table, sourceTableMetadata.Table).AnyDifferenceExists);

                            if (similarTableMetaddata == null)
                            {
                                // There are no similar tables, but we must still check if the current table's id exist.
                                // If it does, then we must create a new table (suffixed version).
                                // If not, simply add it.
                                if (ContainsTable(tableFilter.Id))
                                {
                                    int suffix = GetCopyTableSuffix(tableFilter.Id);
                                    sourceTableMetadata.Id = string.Format("{0}({1})", tableFilter.Id, suffix);
                                    sourceTableMetadata.Table.Id = sourceTableMetadata.Id;
                                    Tables[sourceTableMetadata.Id] = sourceTableMetadata;
                                    renamedTables.Add(tableFilter.Id, sourceTableMetadata.Id);
                                }
                                else
                                {
                                    Tables[sourceTableMetadata.Id] = sourceTableMetadata;
                                }
                            }
                            else if (similarTableMetaddata.Id != tableFilter.Id)
                            {
                                renamedTables.Add(tableFilter.Id, similarTableMetaddata.Id);
                            }
                        }
                    }
                }
            }

            return renamedTables;
        }

        /// <summary>
        /// Imports the dataTypes contained in the SimpleSpecificationFilter into the current specification
        /// </summary>
        public Dictionary<string, string> ImportDataTypes(LibraryDocument currentLibraryDocument, SimpleSpecificationFilter specificationFilter, HashSet<string> originalTables, HashSet<string> originalDataTypes, Dictionary<string, string> renamedTables)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            SpecificationDefinition sourceSpecification = specificationFilter.SpecificationDefinition;
            ImportElementMode importMode = specificationFilter.ImportMode;
            SpecificationDefinitionComparator comparator = new SpecificationDefinitionComparator(currentLibraryDocument, this, specificationFilter.LibraryDocument, sourceSpecification, null);

            // Order by usage so that dependencies are processed first.
            // Technically, we need to process finals, then non finals.
            // But finals may contain references to non-finals, so we must order by usage to handle that case where a Final takes a non-final
            // that comes later in the list.
            List<SimpleDataTypeFilter> orderedFilters = OrderDataTypeByUsage(specificationFilter.DataTypes.Values.ToList());
            foreach (var dataTypeFilter in orderedFilters)
            {
                if (dataTypeFilter.Selected)
                {
                    // If ImportMisssing and the current SD already contains this field, don't do anything.
                    if (importMode == ImportElementMode.ImportMissing && ContainsField(dataTypeFilter.DataType))
                    {
                        continue;
                    }

                    FieldDefinition sourceDataType = new FieldDefinition(sourceSpecification.GetField(dataTypeFilter.DataType));
                    if (sourceDataType != null)
                    {
                        if (importMode != ImportElementMode.KeepAll)
                        {
                            // Simply replace the existing data type (if there is one).
                            Fields[sourceDataType.DataType] = sourceDataType;
                        }
                        else
                        {
                            // Get the list of current data types matching this data type's id (we'll be searching through them to see if one of them might be the same as this data type)
                            // NOTE: This is only needed to handle rename conflicts within the same import operation.
                            List<FieldDefinition> similarDataTypes = GetField(sourceDataType.DataType, true);

                            bool differenceImpactedByRename = !sourceDataType.IsFinal && sourceDataType.FieldReferences.Any(p => !string.IsNullOrEmpty(p.Table) && renamedTables.ContainsKey(p.Table) && !originalTables.Contains(renamedTables[p.Table]));
                            bool differenceImpactedByReimport = !sourceDataType.IsFinal && sourceDataType.FieldReferences.Any(p => result.ContainsKey(p.DataType) && !originalDataTypes.Contains(result[p.DataType]));
                            FieldDefinition matchingtDataType = similarDataTypes.FirstOrDefault(p =>
                                (sourceDataType.IsFinal && p.IsFinal && sourceDataType.BasicType == p.BasicType) ||
                                (!comparator.CompareDataType(p, sourceDataType, true).AnyDifferenceExists));

                            if (matchingtDataType == null || differenceImpactedByRename || differenceImpactedByReimport)
                            {
                                // There are no matching data types, but we must still check if the current data type's id exist.
                                // If it does, then we must create a new datatype (suffixed version).
                                // If not, simply add it.
                                if (ContainsField(dataTypeFilter.DataType))
                                {
                                    int suffix = GetCopyFieldSuffix(dataTypeFilter.DataType);
                                    sourceDataType.DataType = string.Format("{0}({1})", dataTypeFilter.DataType, suffix);
                                    Fields[sourceDataType.DataType] = sourceDataType;
                                    result.Add(dataTypeFilter.DataType, sourceDataType.DataType);
                                }
                                else
                                {
                                    Fields[sourceDataType.DataType] = sourceDataType;
                                }

                                if (!sourceDataType.IsFinal)
                                {
                                    // Update each field's datatype / table if they were modified earlier.
                                    foreach (FieldLink link in sourceDataType.FieldReferences)
                                    {
                                        link.DataType = result.ContainsKey(link.DataType) ? result[link.DataType] : link.DataType;
                                        link.Table = !string.IsNullOrEmpty(link.Table) && renamedTables.ContainsKey(link.Table) ? renamedTables[link.Table] : link.Table;
                                    }
                                }
                            }
                            else if (matchingtDataType.DataType != dataTypeFilter.DataType)
                            {
                                result.Add(dataTypeFilter.DataType, matchingtDataType.DataType);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Imports the segments contained in the SimpleSpecificationFilter into the current specification
        /// </summary>
        public Dictionary<string, string> ImportSegments(LibraryDocument currentLibraryDocument, SimpleSpecificationFilter specificationFilter, HashSet<string> originalTables, HashSet<string> originalDataTypes, Dictionary<string, string> renamedTables, Dictionary<string, string> renamedDataTypes)
        {
            Dictionary<string, string> renamedSegments = new Dictionary<string, string>();
            SpecificationDefinition sourceSpecification = specificationFilter.SpecificationDefinition;
            ImportElementMode importMode = specificationFilter.ImportMode;
            SpecificationDefinitionComparator comparator = new SpecificationDefinitionComparator(currentLibraryDocument, this, specificationFilter.LibraryDocument, sourceSpecification, null);

            foreach (KeyValuePair<string, SimpleSegmentFilter> pair in specificationFilter.Segments)
            {
                SimpleSegmentFilter segmentFilter = pair.Value;
                if (segmentFilter.Selected)
                {
                    // If ImportMisssing and the current SD already contains this segment, don't do anything.
                    if (importMode == ImportElementMode.ImportMissing && ContainsSegment(segmentFilter.Name))
                    {
                        continue;
                    }

                    SegmentDefinition sourceSegment = new SegmentDefinition(sourceSpecification.GetSegment(segmentFilter.Name));
                    if (sourceSegment != null)
                    {
                        if (importMode != ImportElementMode.KeepAll)
                        {
                            // Simply replace the existing segment (if there is one).
                            Segments[sourceSegment.Name] = sourceSegment;
                        }
                        else
                        {
                            // Get the list of current segments matching this segment's name (we'll be searching through them to see if one of them might be the same as this segment)
                            // NOTE: This is only needed to handle rename conflicts within the same import operation.
                            List<SegmentDefinition> similarSegments = GetSegment(sourceSegment.Name, true);

                            bool differenceImpactedByRename = sourceSegment.FieldReferences != null && sourceSegment.FieldReferences.Any(p => !string.IsNullOrEmpty(p.Table) && renamedTables.ContainsKey(p.Table) && !originalTables.Contains(renamedTables[p.Table]));
                            bool differenceImpactedByReimport = sourceSegment.FieldReferences != null && sourceSegment.FieldReferences.Any(p => renamedDataTypes != null && renamedDataTypes.ContainsKey(p.DataType) && !originalDataTypes.Contains(renamedDataTypes[p.DataType]));
                            SegmentDefinition matchingSegment = similarSegments.FirstOrDefault(p =>
                                !comparator.CompareSegment(p, sourceSegment, true).AnyDifferenceExists);

                            if (matchingSegment == null || differenceImpactedByRename || differenceImpactedByReimport)
                            {
                                // There are no matching segments, but we must still check if the current segment's name exist.
                                // If it does, then we must create a new segment (suffixed version).
                                // If not, simply add it.
                                if (ContainsSegment(segmentFilter.Name))
                                {
                                    int suffix = GetCopySegmentSuffix(segmentFilter.Name);
                                    sourceSegment.Name = string.Format("{0}({1})", segmentFilter.Name, suffix);
                                    Segments[sourceSegment.Name] = sourceSegment;
                                    renamedSegments.Add(segmentFilter.Name, sourceSegment.Name);
                                }
                                else
                                {
                                    Segments[sourceSegment.Name] = sourceSegment;
                                }

                                if (sourceSegment.FieldReferences != null)
                                {
                                    // Update each field's datatype / table if they were modified earlier.
                                    foreach (FieldLink link in sourceSegment.FieldReferences)
                                    {
                                        link.DataType = renamedDataTypes.ContainsKey(link.DataType) ? renamedDataTypes[link.DataType] : link.DataType;
                                        link.Table = !string.IsNullOrEmpty(link.Table) && renamedTables.ContainsKey(link.Table) ? renamedTables[link.Table] : link.Table;
                                    }
                                }
                            }
                            else if (matchingSegment.Name != segmentFilter.Name)
                            {
                                renamedSegments.Add(segmentFilter.Name, matchingSegment.Name);
                            }
                        }
                    }
                }
            }

            return renamedSegments;
        }

        /// <summary>
        /// Imports the messages contained in the SimpleSpecificationFilter into the current specification
        /// </summary>
        public Dictionary<string, string> ImportMessages(LibraryDocument currentLibraryDocument, SimpleSpecificationFilter specificationFilter, HashSet<string> originalSegments, Dictionary<string, string> renamedSegments)
        {
            Dictionary<string, string> renamedMessages = new Dictionary<string, string>();
            SpecificationDefinition sourceSpecification = specificationFilter.SpecificationDefinition;
            ImportElementMode importMode = specificationFilter.ImportMode;
            SpecificationDefinitionComparator comparator = new SpecificationDefinitionComparator(currentLibraryDocument, this, specificationFilter.LibraryDocument, sourceSpecification, null);

            // Now that the segments's names are updated, it's safe to process the message since they only contain references to segments (and not name).

            foreach (KeyValuePair<string, SimpleMessageFilter> pair in specificationFilter.Messages)
            {
                SimpleMessageFilter messageFilter = pair.Value;
                if (messageFilter.Selected)
                {
                    // If ImportMisssing and the current SD already contains this message, don't do anything.
                    if (importMode == ImportElementMode.ImportMissing && ContainsMessage(messageFilter.MsgStructID))
                    {
                        continue;
                    }

                    MessageDefinition sourceMessage = new MessageDefinition(sourceSpecification.GetMessage(messageFilter.MsgStructID));
                    if (sourceMessage != null)
                    {
                        if (importMode != ImportElementMode.KeepAll)
                        {
                            // Simply replace the existing message (if there is one).
                            Messages[sourceMessage.MsgStructID] = sourceMessage;
                        }
                        else
                        {
                            // Get the list of current messages matching this message's id (we'll be searching through them to see if one of them might be the same as this message)
                            // NOTE: This is only needed to handle rename conflicts within the same import operation.
                            List<MessageDefinition> similarMessages = GetMessage(sourceMessage.MsgStructID, true);

                            bool differenceImpactedByRename = sourceMessage.GetAllSegmentLink().Any(p => renamedSegments.ContainsKey(p.Name) && !originalSegments.Contains(renamedSegments[p.Name]));
                            MessageDefinition matchingSegment = similarMessages.FirstOrDefault(p =>
                                    !comparator.CompareMessage(p, sourceMessage, true).AnyDifferenceExists);

                            if (matchingSegment == null || differenceImpactedByRename)
                            {
                                // There are no matching messages, but we must still check if the current message's id exist.
                                // If it does, then we must create a new message (suffixed version).
                                // If not, simply add it.
                                if (ContainsMessage(messageFilter.MsgStructID))
                                {
                                    int suffix = GetCopyMessageSuffix(messageFilter.MsgStructID);
                                    sourceMessage.MsgStructID = string.Format("{0}({1})", messageFilter.MsgStructID, suffix);
                                    if (!string.IsNullOrEmpty(sourceMessage.EventType))
                                    {
                                        sourceMessage.EventType = string.Format("{0}({1})", sourceMessage.EventType, suffix);
                                    }
                                    else
                                    {
                                        sourceMessage.MsgType = string.Format("{0}({1})", sourceMessage.MsgType, suffix);
                                    }
                                    Messages[sourceMessage.MsgStructID] = sourceMessage;
                                    renamedMessages.Add(messageFilter.MsgStructID, sourceMessage.MsgStructID);
                                }
                                else
                                {
                                    Messages[sourceMessage.MsgStructID] = sourceMessage;
                                }

                                List<SegmentGroupOrSegmentLink> links = new List<SegmentGroupOrSegmentLink>();
                                if (sourceMessage.ContainsSegmentReference)
                                {
                                    links.Add(new SegmentGroupOrSegmentLink() { SegmentReference = sourceMessage.SegmentReference });
                                }
                                if (sourceMessage.ContainsSegmentGroupOrSegmentReferences)
                                {
                                    links.AddRange(sourceMessage.SegmentGroupOrSegmentReferences);
                                }
                                UpdateSegmentLinkName(links, renamedSegments);
                            }
                            else if (matchingSegment.MsgStructID != messageFilter.MsgStructID)
                            {
                                renamedMessages.Add(messageFilter.MsgStructID, matchingSegment.MsgStructID);
                            }
                        }
                    }
                }
            }

            return renamedMessages;
        }
        /// <summary>
        /// Update the segment name inside a list of segment group or segments
        /// </summary>
        /// <param name="pairList">Pair list to be checked</param>
        /// <param name="renamedSegments">Segments to be renamed</param>
        private static void UpdateSegmentLinkName(List<SegmentGroupOrSegmentLink> pairList, Dictionary<string, string> renamedSegments)
        {
            if (pairList != null && renamedSegments != null)
            {
                foreach (SegmentGroupOrSegmentLink pair in pairList)
                {
                    if (pair.IsSegmentReference)
                    {
                        pair.SegmentReference.Name = renamedSegments.ContainsKey(pair.SegmentReference.Name) ? renamedSegments[pair.SegmentReference.Name] : pair.SegmentReference.Name;
                    }
                    else if (pair.IsSegmentGroupReference)
                    {
                        UpdateSegmentLinkName(pair.SegmentGroupReference.SegmentGroupOrSegmentReferences, renamedSegments);
                    }
                }
            }
        }

        /// <summary>
        /// Get the leaf number used for reverse engineering purposes
        /// </summary>
        /// <returns>Returns the leaf number used for reverse engineering purposes</returns>
        public int GetLeafNumber()
        {
            int leaves = 0;
            if (Messages != null)
            {
                foreach (KeyValuePair<string, MessageDefinition> message in Messages)
                {
                    leaves += message.Value.GetLeafNumber(this);
                }
            }
            return leaves;
        }

        /// <summary>
        /// Returns the list of data types used without including the hierarchy
        /// </summary>
        /// <returns>Returns the list of data types used</returns>
        public List<string> GetUsedDataType()
        {
            List<string> used = new List<string>();
            if (Segments != null)
            {
                foreach (KeyValuePair<string, SegmentDefinition> segment in Segments)
                {
                    if (segment.Value.FieldReferences != null)
                    {
                        foreach (FieldLink link in segment.Value.FieldReferences)
                        {
                            if (!used.Contains(link.DataType))
                            {
                                used.Add(link.DataType);
                            }
                        }
                    }
                }
            }
            if (used.Count > 0)
            {
                IEnumerable<string> subUsed = Fields == null ? new List<string>() : (from f in Fields where used.Contains(f.Key) && !f.Value.IsFinal select from l in f.Value.FieldReferences where !used.Contains(l.DataType) select l.DataType).SelectMany(p => p);
                used.AddRange(subUsed);
                subUsed = Fields == null ? new List<string>() : (from f in Fields where used.Contains(f.Key) && !f.Value.IsFinal select from l in f.Value.FieldReferences where !used.Contains(l.DataType) select l.DataType).SelectMany(p => p);
                used.AddRange(subUsed);
            }
            return used;
        }

        /// <summary>
        /// Return an element name based on a given element position
        /// </summary>
        /// <param name="elementPosition"></param>
        /// <returns>Return an element name</returns>
        public string GetElementName(string elementPosition)
        {
            HL7Field hl7Field = HL7Util.GetHL7FieldFromPosition(elementPosition);

            if (hl7Field.HL7Type == HL7Type.Segment)
            {
                return GetSegmentName(hl7Field.Segment);
            }
            else if (hl7Field.HL7Type == HL7Type.Field)
            {
                return GetFieldName(hl7Field.Segment, hl7Field.Field.GetValueOrDefault());
            }
            else if (hl7Field.HL7Type == HL7Type.Component)
            {
                return GetComponentName(hl7Field.Segment, hl7Field.Field.GetValueOrDefault(), hl7Field.Component.GetValueOrDefault());
            }
            else if (hl7Field.HL7Type == HL7Type.SubComponent)
            {
                return GetSubComponentName(hl7Field.Segment, hl7Field.Field.GetValueOrDefault(), hl7Field.Component.GetValueOrDefault(), hl7Field.SubComponent.GetValueOrDefault());
            }
            return string.Empty;
        }

        /// <summary>
        /// Return a segment name based on a given segment
        /// </summary>
        /// <param name="segment"></param>
        /// <returns>Return a segment name</returns>
        public string GetSegmentName(string segment)
        {
            if (!string.IsNullOrEmpty(segment))
            {
                SegmentDefinition segmentDefinition = GetSegment(segment);
                if (segmentDefinition != null)
                {
                    return segmentDefinition.LongName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Return a field name based on a given segment and field
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="field"></param>
        /// <returns>Return a field name</returns>
        public string GetFieldName(string segment, int field)
        {
            if (!string.IsNullOrEmpty(segment) && field > 0)
            {
                SegmentDefinition segmentDefinition = GetSegment(segment);
                if (segmentDefinition != null && segmentDefinition.FieldReferences != null && segmentDefinition.FieldReferences.Count > field - 1)
                {
                    return segmentDefinition.FieldReferences[field - 1].Name;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Return a component name based on a given segment, field and component
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="field"></param>
        /// <param name="component"></param>
        /// <returns>Return a component name</returns>
        public string GetComponentName(string segment, int field, int component)
        {
            if (!string.IsNullOrEmpty(segment) && field > 0 && component > 0)
            {
                SegmentDefinition segmentDefinition = GetSegment(segment);
                if (segmentDefinition != null && segmentDefinition.FieldReferences != null && segmentDefinition.FieldReferences.Count > field - 1)
                {
                    FieldDefinition fieldDefinition = GetField(segmentDefinition.FieldReferences[field - 1].DataType);
                    if (fieldDefinition != null && fieldDefinition.FieldReferences != null && fieldDefinition.FieldReferences.Count > component - 1)
                    {
                        return fieldDefinition.FieldReferences[component - 1].Name;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Return a sub component name based on a given segment, field, component and sub component 
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="field"></param>
        /// <param name="component"></param>
        /// <param name="subComponent"></param>
        /// <returns>Return a sub component name</returns>
        public string GetSubComponentName(string segment, int field, int component, int subComponent)
        {
            if (!string.IsNullOrEmpty(segment) && field > 0 && component > 0 && subComponent > 0)
            {
                SegmentDefinition segmentDefinition = GetSegment(segment);
                if (segmentDefinition != null && segmentDefinition.FieldReferences != null && segmentDefinition.FieldReferences.Count > field - 1)
                {
                    FieldDefinition fieldDefinition = GetField(segmentDefinition.FieldReferences[field - 1].DataType);
                    if (fieldDefinition != null && fieldDefinition.FieldReferences != null && fieldDefinition.FieldReferences.Count > component - 1)
                    {
                        FieldDefinition fieldSubDefinition = GetField(fieldDefinition.FieldReferences[component - 1].DataType);
                        if (fieldSubDefinition != null && fieldSubDefinition.FieldReferences != null && fieldSubDefinition.FieldReferences.Count > subComponent - 1)
                        {
                            return fieldSubDefinition.FieldReferences[subComponent - 1].Name;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Return a data type name based on a given data type
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns>Return a data type name</returns>
        public string GetDataTypeName(string dataType)
        {
            if (!string.IsNullOrEmpty(dataType))
            {
                FieldDefinition fieldDefinition = GetField(dataType);
                if (fieldDefinition != null)
                {
                    return fieldDefinition.Name;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Return a data type's element name based on a given data type and a component value
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="componentValue"></param>
        /// <returns>Return a data type's element name</returns>
        public string GetDataTypeElementComponentName(string dataType, int componentValue)
        {
            if (!string.IsNullOrEmpty(dataType) && componentValue > 0)
            {
                FieldDefinition fieldDefinition = GetField(dataType);
                if (fieldDefinition != null && fieldDefinition.FieldReferences != null && fieldDefinition.FieldReferences.Count > componentValue - 1)
                {
                    return fieldDefinition.FieldReferences[componentValue - 1].Name;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Return the custom columns based on the custom control type
        /// </summary>
        /// <param name="customControlType">Custom control type</param>
        /// <returns>Returns the custom columns</returns>
        public List<CustomColumn> GetCustomColumns(SpecificationDefinitionCustomControlType customControlType)
        {
            CustomTemplate customTemplate = ApplicationContext.Instance.CommonSettings.GetCustomTemplateById(CustomTemplateId, CustomTemplateType.SpecificationDefinition);
            if (customTemplate != null && customTemplate.CustomControls.ContainsKey(customControlType.ToString()))
            {
                return customTemplate.CustomControls[customControlType.ToString()].GetCustomColumn(string.Empty);
            }
            return new List<CustomColumn>();
        }

        /// <summary>
        /// Indicate whether if a file is a specification definition file
        /// </summary>
        /// <param name="pathSource">File to be tested</param>
        /// <returns>Return a boolean that indicate whether if a file is a Specification Definition File</returns>
        public static bool IsSpecificationDefinitionFile(string pathSource)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(pathSource) && File.Exists(pathSource))
            {
                try
                {
                    using (XmlTextReader reader = new XmlTextReader(pathSource))
                    {
                        reader.XmlResolver = null;
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == typeof(SpecificationDefinition).Name)
                        {
                            result = true;
                        }
                    }
                }
                catch
                {
                }
            }
            return result;
        }

        /// <summary>
        /// Get the message structure name of the response message available in the specification
        /// </summary>
        /// <returns></returns>
        public List<string> GetResponseMessages()
        {
            return Messages.Where(m => m.Value.IsResponse).Select(m => m.Key).ToList();
        }

        /// <summary>
        /// Return a sorted list of the data types by data type id
        /// </summary>
        /// <param name="valueOnly"></param>
        /// <returns></returns>
        public List<KeyValuePair<string, string>> GetDataTypes(bool valueOnly)
        {
            if (Fields != null)
            {
                return Fields.Values.Select((entry) => { return new KeyValuePair<string, string>(valueOnly ? entry.DataType : string.Format("{0} - {1}", entry.DataType, entry.Name), entry.DataType); }).ToList();
            }
            return new List<KeyValuePair<string, string>>();
        }

        /// <summary>
        /// Return a sorted list of the tables by table id
        /// </summary>
        /// <param name="valueOnly"></param>
        /// <returns></returns>
        public List<KeyValuePair<string, string>> GetTables(bool valueOnly)
        {
            List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
            pairs.Add(new KeyValuePair<string, string>(string.Empty, string.Empty));
            if (TableLibrary != null && Tables != null)
            {
                IEnumerable<TableMetadata> list = from t in (from t in Tables orderby t.Key select t) select t.Value;
                pairs.AddRange(list.Select((entry) => { return new KeyValuePair<string, string>(valueOnly ? entry.Id : string.Format("{0} - {1}", entry.Id, entry.Name), entry.Id); }));
            }
            return pairs;
        }

        /// <summary>
        /// Get a chapter based on its id
        /// </summary>
        /// <param name="id">Chapter id</param>
        /// <returns>A chapter</returns>
        public Chapter GetChapter(string id)
        {
            return DictionaryUtil.GetValueOrDefault(Chapters, id);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Indicate if there is an infinite loop between 2 data type
        /// </summary>
        /// <param name="parentDataType">Parent Data Type to be tested</param>
        /// <param name="childDataType">Child Data Type to be tested</param>
        /// <param name="checkSubLevel">Indicate whether if the child data type will be use for nested data type</param>
        /// <returns>Return a boolean that indicate if there is an infinite loop between 2 data type</returns>
        private bool CheckInfiniteReference(string parentDataType, string childDataType, bool checkSubLevel)
        {
            if (parentDataType == childDataType)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(parentDataType) && !string.IsNullOrEmpty(childDataType))
            {
                FieldDefinition fieldDefinition = GetField(childDataType);
                if (fieldDefinition != null && !fieldDefinition.IsFinal)
                {
                    foreach (FieldLink link in fieldDefinition.FieldReferences)
                    {
                        if (link.DataType == parentDataType || link.DataType == childDataType)
                        {
                            return true;
                        }
                        if (checkSubLevel && CheckInfiniteReference(parentDataType, link.DataType, false))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Replace the segment reference name by a new name if the old name is found
        /// </summary>
        /// <param name="links"></param>
        /// <param name="oldName">Old name to search</param>
        /// <param name="newName">New name to be replaced</param>
        private void ProcessSegmentGroupOrSegmentForNameReplacement(List<SegmentGroupOrSegmentLink> links, string oldName, string newName)
        {
            if (links != null)
            {
                foreach (SegmentGroupOrSegmentLink link in links)
                {
                    if (link.IsSegmentReference && link.SegmentReference.Name.Equals(oldName))
                    {
                        link.SegmentReference.Name = newName;
                    }
                    else if (link.IsSegmentGroupReference)
                    {
                        ProcessSegmentGroupOrSegmentForNameReplacement(link.SegmentGroupReference.SegmentGroupOrSegmentReferences, oldName, newName);
                    }
                }
            }
        }

        #endregion

        #region Interface Extension

        /// <summary>
        /// Return a list of all the possible custom control type 
        /// </summary>
        public List<PossibleCustomControlType> AllCustomControlTypes => GetAllCustomControlTypes();

        /// <summary>
        /// Return a list of all the possible custom control type 
        /// </summary>
        public static List<PossibleCustomControlType> GetAllCustomControlTypes()
        {
            List<PossibleCustomControlType> controlTypes = new List<PossibleCustomControlType>();
            foreach (SpecificationDefinitionCustomControlType type in Enum.GetValues(typeof(SpecificationDefinitionCustomControlType)))
            {
                string name = ResourceUtil.GetResource(Resource.ResourceManager, "namSpecificationDefinitionCustomControlType_" + type.ToString());
                CustomControlType controlType = new CustomControlType();
                CustomControl existingControl = null;
                switch (type)
                {
                    case SpecificationDefinitionCustomControlType.SpecificationDefinitionCustomControls:
                        controlType = CustomControlType.List;
                        break;
                    case SpecificationDefinitionCustomControlType.MessageCustomControls:
                        controlType = CustomControlType.Grid;
                        List<CustomColumn> customColumnsMessage = new List<CustomColumn>();
                        customColumnsMessage.Add(new CustomColumn(0, "Sequence", "SEQ", CustomColumnType.Text, true, true));
                        customColumnsMessage.Add(new CustomColumn(1, "Ignore", "IGNORE", CustomColumnType.CheckBox, true, true));
                        customColumnsMessage.Add(new CustomColumn(2, "Usage", "OPT", CustomColumnType.Text, true, true));
                        customColumnsMessage.Add(new CustomColumn(3, "Max", "RPT / #", CustomColumnType.Text, true, true));
                        customColumnsMessage.Add(new CustomColumn(4, "IsGroup", "GROUP", CustomColumnType.Text, true, true));
                        customColumnsMessage.Add(new CustomColumn(5, "SegmentId", "ID", CustomColumnType.Text, true, true));
                        customColumnsMessage.Add(new CustomColumn(6, "Name", "NAME", CustomColumnType.Text, true, true));
                        existingControl = new CustomControl(string.Empty, CustomControlType.Grid);
                        existingControl.Controls.Add(new CustomControlGrid(string.Empty, customColumnsMessage));
                        break;
                    case SpecificationDefinitionCustomControlType.FieldCustomControls:
                        controlType = CustomControlType.Grid;
                        List<CustomColumn> customColumnsField = new List<CustomColumn>();
                        customColumnsField.Add(new CustomColumn(0, "Sequence", "SEQ", CustomColumnType.Text, true, true));
                        customColumnsField.Add(new CustomColumn(1, "Ignore", "IGNORE", CustomColumnType.CheckBox, true, true));
                        customColumnsField.Add(new CustomColumn(2, "Length", "LENGTH", CustomColumnType.Text, true, true));
                        customColumnsField.Add(new CustomColumn(3, "DataType", "DT", CustomColumnType.Text, true, true));
                        customColumnsField.Add(new CustomColumn(4, "Usage", "OPT", CustomColumnType.Text, true, true));
                        customColumnsField.Add(new CustomColumn(5, "Max", "RPT / #", CustomColumnType.Text, true, true));
                        customColumnsField.Add(new CustomColumn(6, "Table", "TBL #", CustomColumnType.Text, true, true));
                        customColumnsField.Add(new CustomColumn(7, "Name", "NAME", CustomColumnType.Text, true, true));
                        existingControl = new CustomControl(string.Empty, CustomControlType.Grid);
                        existingControl.Controls.Add(new CustomControlGrid(string.Empty, customColumnsField));
                        break;
                    case SpecificationDefinitionCustomControlType.TableCustomControls:
                        controlType = CustomControlType.Grid;
                        existingControl = TableLibrary.GetExistingControl(TableCustomControlType.TableCustomControls);
                        break;
                    default:
                        controlType = CustomControlType.Grid;
                        break;
                }
                PossibleCustomControlType possibleControlType = new PossibleCustomControlType(type.ToString(), name, controlType);
                possibleControlType.ExistingControl = existingControl;
                controlTypes.Add(possibleControlType);
            }
            return controlTypes;
        }

        /// <summary>
        /// Get the kind of custom template type
        /// </summary>
        public CustomTemplateType CustomTemplateType => CustomTemplateType.SpecificationDefinition;

        /// <summary>
        /// Update a part in the package (appropriate custom template type might appear)
        /// </summary>
        /// <param name="part">Package part to update filled appropriately depending on its type</param>
        public void UpdatePart(Object part)
        {
            if (part is TableLibrary)
            {
                TableLibrary = part as TableLibrary;
            }
        }

        /// <summary>
        /// Save the library document associated with this element
        /// </summary>
        /// <returns>Indicates how is saved</returns>
        public void SavePackage(LibraryDocument libraryDocument)
        {
            if (libraryDocument != null)
            {
                LibraryUtil.SaveLibraryDocument(libraryDocument, this);
            }
        }

        #endregion
        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                Version = reader[XML_ATTRIBUTE_VERSION];
                HL7Version = reader[XML_ATTRIBUTE_HL7_VERSION];
                CustomTemplateId = reader[XML_ATTRIBUTE_CUSTOM_TEMPLATE_ID];

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                        {
                            Description = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_CHAPTER)
                        {
                            Chapter chapter = new Chapter();
                            chapter.ReadXml(reader);
                            if (!string.IsNullOrEmpty(chapter.Id) && !Chapters.ContainsKey(chapter.Id))
                            {
                                Chapters.Add(chapter.Id, chapter);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_MESSAGE_DEFINITION)
                        {
                            MessageDefinition message = new MessageDefinition();
                            message.ReadXml(reader);
                            if (!string.IsNullOrEmpty(message.MsgStructID) && !Messages.ContainsKey(message.MsgStructID))
                            {
                                Messages.Add(message.MsgStructID, message);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEGMENT_DEFINITION)
                        {
                            SegmentDefinition segment = new SegmentDefinition();
                            segment.ReadXml(reader);
                            if (!string.IsNullOrEmpty(segment.Name) && !Segments.ContainsKey(segment.Name))
                            {
                                Segments.Add(segment.Name, segment);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_FIELD_DEFINITION)
                        {
                            FieldDefinition field = new FieldDefinition();
                            field.ReadXml(reader);
                            if (!string.IsNullOrEmpty(field.DataType) && !Fields.ContainsKey(field.DataType))
                            {
                                Fields.Add(field.DataType, field);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_REVERSE_ENGINEERING_SOURCE_FILES)
                        {
                            ReadReverseEngineeringSourceFiles(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_MESSAGE_FLOW)
                        {
                            MessageFlow messageFlow = new MessageFlow();
                            messageFlow.ReadXml(reader);
                            if (messageFlow.MessageTypes != null && messageFlow.MessageTypes.Count > 0)
                            {
                                MessageFlows.Add(messageFlow);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_JS_SCRIPT)
                        {
                            JsScripts.Add(JsScriptReaderUtil.ReadJsScript(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
                ReorderElement();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            Version = VERSION;
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            if (!string.IsNullOrEmpty(HL7Version))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_HL7_VERSION, HL7Version);
            }
            if (!string.IsNullOrEmpty(CustomTemplateId))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_CUSTOM_TEMPLATE_ID, CustomTemplateId);
            }

            if (!string.IsNullOrEmpty(Description))
            {
                writer.WriteElementString(XML_ELEMENT_DESCRIPTION, Description);
            }
            foreach (KeyValuePair<string, Chapter> pair in Chapters)
            {
                writer.WriteStartElement(XML_ELEMENT_CHAPTER);
                {
                    pair.Value.WriteXml(writer);
                }
                writer.WriteEndElement();
            }
            foreach (KeyValuePair<string, MessageDefinition> pair in Messages)
            {
                writer.WriteStartElement(XML_ELEMENT_MESSAGE_DEFINITION);
                {
                    pair.Value.WriteXml(writer);
                }
                writer.WriteEndElement();
            }
            foreach (KeyValuePair<string, SegmentDefinition> pair in Segments)
            {
                writer.WriteStartElement(XML_ELEMENT_SEGMENT_DEFINITION);
                {
                    pair.Value.WriteXml(writer);
                }
                writer.WriteEndElement();
            }
            foreach (KeyValuePair<string, FieldDefinition> pair in Fields)
            {
                writer.WriteStartElement(XML_ELEMENT_FIELD_DEFINITION);
                {
                    pair.Value.WriteXml(writer);
                }
                writer.WriteEndElement();
            }
            writer.WriteXmlSerializableEnumerable(XML_ELEMENT_MESSAGE_FLOW, MessageFlows);
            writer.WriteXmlSerializableEnumerable(XML_ELEMENT_JS_SCRIPT, JsScripts);

            if (ReverseEngineeringSourceFiles.Count > 0)
            {
                writer.WriteStartElement(XML_ELEMENT_REVERSE_ENGINEERING_SOURCE_FILES);
                {
                    foreach (OpenSaveEntry entry in ReverseEngineeringSourceFiles)
                    {
                        writer.WriteStartElement(XML_ELEMENT_FILE);
                        {
                            writer.WriteAttributeString(XML_ATTRIBUTE_USE_LIBRARY, entry.UseLibrary.ToString());
                            writer.WriteString(entry.UseLibrary ? entry.LibraryFile.LibraryDocument.Id : entry.LocalFullName);
                        }
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
            }
        }

        private void ReadReverseEngineeringSourceFiles(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_FILE)
                        {
                            bool useLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
                            string path = reader.ReadElementString();
                            if (useLibrary)
                            {
                                try
                                {
                                    GetLibraryDocumentResult libraryDocumentResult = LibraryUtil.GetLibraryDocument(path, null);
                                    if (libraryDocumentResult != null && libraryDocumentResult.Found)
                                    {
                                        ReverseEngineeringSourceFiles.Add(libraryDocumentResult.OpenSaveEntry);
                                    }
                                }
                                catch (Exception exception)
                                {
                                    ErrorUtil.LogError(exception);
                                }
                            }
                            else
                            {
                                ReverseEngineeringSourceFiles.Add(new OpenSaveEntry(new FileInfo(path)));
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
        }

        #endregion
    }
}
