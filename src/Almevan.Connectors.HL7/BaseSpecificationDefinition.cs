/*
 * Collects a whole specification: messages keyed by MsgStructID, segments keyed by Name, field
 * definitions keyed by DataType, and tables held in a table library. The Add methods keep at most
 * one entry per key and silently skip null items, empty keys and duplicates, so the first
 * definition added for a key wins. GetMessage, GetSegment and GetField return null for a missing
 * key instead of throwing.
 */
using System.Collections.Generic;

namespace Almevan.Connectors.HL7 
{
    public class BaseSpecificationDefinition
    {
        /// <summary>
        /// The constructor stamps this value into Version; HL7Version is a separate property that
        /// starts unset.
        /// </summary>
        public const string VERSION = "3.4";

        private Dictionary<string, BaseMessageDefinition> _messages;
        private Dictionary<string, BaseSegmentDefinition> _segments;
        private Dictionary<string, BaseFieldDefinition> _fields;

        public BaseSpecificationDefinition()
        {
            Version = VERSION;
        }

        public BaseCustomControlValues CustomControlValues { get; set; }

        public string HL7Version { get; set; }

        public string Version { get; set; }

        public string CustomTemplateId { get; set; }

        public string Description { get; set; }

        public BaseTableLibrary TableLibrary { get; set; }

        /// <summary>
        /// The dictionary is created empty on first read, so even the Contains and Get methods
        /// below create it. The ContainsMessageDefinition-style checks read the backing field and
        /// report false whether it is unset or empty.
        /// </summary>
        public Dictionary<string, BaseMessageDefinition> Messages
        {
            get
            {
                if (_messages == null)
                {
                    _messages = new Dictionary<string, BaseMessageDefinition>();
                }
                return _messages;
            }
            set { _messages = value; }
        }

        public bool ContainsMessageDefinition
        {
            get { return _messages != null && Messages.Count > 0; }
        }

        public Dictionary<string, BaseSegmentDefinition> Segments
        {
            get
            {
                if (_segments == null)
                {
                    _segments = new Dictionary<string, BaseSegmentDefinition>();
                }
                return _segments;
            }
            set { _segments = value; }
        }

        public bool ContainsSegmentDefinition
        {
            get { return _segments != null && Segments.Count > 0; }
        }

        public Dictionary<string, BaseFieldDefinition> Fields
        {
            get
            {
                if (_fields == null)
                {
                    _fields = new Dictionary<string, BaseFieldDefinition>();
                }
                return _fields;
            }
            set { _fields = value; }
        }

        public bool ContainsFieldDefinition
        {
            get { return _fields != null && Fields.Count > 0; }
        }

        /// <summary>
        /// The null test on Messages always passes, because the getter creates the dictionary. A
        /// null msgStructID makes ContainsKey throw ArgumentNullException, and GetMessage passes
        /// that exception on.
        /// </summary>
        public bool ContainsMessage(string msgStructID)
        {
            return Messages != null && Messages.ContainsKey(msgStructID);
        }

        public bool ContainsSegment(string segmentName)
        {
            return Segments != null && Segments.ContainsKey(segmentName);
        }

        public bool ContainsField(string dataType)
        {
            return Fields != null && Fields.ContainsKey(dataType);
        }

        public bool ContainsTable(string tableId)
        {
            return TableLibrary != null && TableLibrary.ContainsTable(tableId);
        }

        public BaseMessageDefinition GetMessage(string msgStructID)
        {
            if (!ContainsMessage(msgStructID))
            {
                return null;
            }

            return Messages[msgStructID];
        }

        public BaseSegmentDefinition GetSegment(string segmentName)
        {
            if (!ContainsSegment(segmentName))
            {
                return null;
            }

            return Segments[segmentName];
        }

        public BaseFieldDefinition GetField(string dataType)
        {
            if (!ContainsField(dataType))
            {
                return null;
            }

            return Fields[dataType];
        }

        /// <summary>
        /// Unlike the other getters, this one does no Contains check first; a missing id is left to
        /// the library's own lookup.
        /// </summary>
        public BaseTableMetadata GetTable(string tableId)
        {
            if (TableLibrary == null)
            {
                return null;
            }

            return TableLibrary.GetTableMetadataById(tableId);
        }

        /// <summary>
        /// A definition whose MsgStructID is already present is ignored, not replaced; to change
        /// it, edit the stored entry through Messages.
        /// </summary>
        public void AddMessage(BaseMessageDefinition messageDefinition)
        {
            if (messageDefinition != null && !string.IsNullOrEmpty(messageDefinition.MsgStructID) &&
                !ContainsMessage(messageDefinition.MsgStructID))
            {
                Messages.Add(messageDefinition.MsgStructID, messageDefinition);
            }
        }

        /// <summary>
        /// Keyed by Name, not by SegmentId; a segment with an empty Name is not added.
        /// </summary>
        public void AddSegment(BaseSegmentDefinition segmentDefinition)
        {
            if (segmentDefinition != null && !string.IsNullOrEmpty(segmentDefinition.Name) &&
                !ContainsSegment(segmentDefinition.Name))
            {
                Segments.Add(segmentDefinition.Name, segmentDefinition);
            }
        }

        /// <summary>
        /// Field definitions are keyed by DataType, so when two definitions share a data type only
        /// the first is kept.
        /// </summary>
        public void AddField(BaseFieldDefinition fieldDefinition)
        {
            if (fieldDefinition != null && !string.IsNullOrEmpty(fieldDefinition.DataType) &&
                !ContainsField(fieldDefinition.DataType))
            {
                Fields.Add(fieldDefinition.DataType, fieldDefinition);
            }
        }

        /// <summary>
        /// The library is created when the first table is added. ContainsTable is checked first, so
        /// a duplicate Id never reaches TableEntries.Add.
        /// </summary>
        public void AddTable(BaseTableMetadata tableMetadata)
        {
            if (tableMetadata != null && !string.IsNullOrEmpty(tableMetadata.Id) &&
                !ContainsTable(tableMetadata.Id))
            {
                if (TableLibrary == null)
                {
                    TableLibrary = new BaseTableLibrary();
                }

                TableLibrary.TableEntries.Add(tableMetadata.Id, tableMetadata);
            }
        }
    }
}
