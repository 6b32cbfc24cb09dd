/*
 * Holds the gap analysis filter being edited and keeps it in step with two trees of selection
 * nodes, one of message types and one of table types. The caller fills AllMessages and AllTables
 * with what both specifications offer, and optionally the Saved lists read from a saved gap
 * analysis. LoadSavedFilters then rebuilds both trees, copies the saved selection onto them, and
 * pushes the selected messages and tables into GapAnalysisFilter through UpdateSelectedMessages
 * and UpdateSelectedTables, each of which raises DataChanged. The attribute sets and element
 * dictionaries pass straight through to that same filter, and WriteXml writes the selected nodes
 * and attribute sets back out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// The filter of a gap analysis as the user edits it: the message types and tables offered (trees of
    /// nodes whose selection builds the <see cref="GapAnalysisFilter"/> used for the comparison), the attributes
    /// compared, and the selection read from a saved gap analysis until the offered elements are known.
    /// </summary>
    public class GapAnalysisFilterModel
    {
        #region Constants

        /// <summary>
        /// These element names make up the saved format written by WriteXml, so renaming any of
        /// them changes what is written.
        /// </summary>
        public const string XML_ELEMENT_GAP_ANALYSIS_ELEMENTS = "GapAnalysisElements";
        public const string XML_ELEMENT_GAP_ANALYSIS_DATA = "GapAnalysisData";
        public const string XML_ELEMENT_GAP_ANALYSIS_ATTRIBUTES = "GapAnalysisAttributes";
        public const string XML_ELEMENT_MESSAGE_ATTRIBUTES = "MessageAttributes";
        public const string XML_ELEMENT_SEGMENT_GROUP_LINK_ATTRIBUTES = "SegmentGroupLinkAttributes";
        public const string XML_ELEMENT_SEGMENT_ATTRIBUTES = "SegmentAttributes";
        public const string XML_ELEMENT_SEGMENT_LINK_ATTRIBUTES = "SegmentLinkAttributes";
        public const string XML_ELEMENT_DATA_TYPE_ATTRIBUTES = "DataTypeAttributes";
        public const string XML_ELEMENT_FIELD_LINK_ATTRIBUTES = "FieldLinkAttributes";
        public const string XML_ELEMENT_TABLE_ATTRIBUTES = "TableAttributes";
        public const string XML_ELEMENT_TABLE_ENTRY_ATTRIBUTES = "TableEntryAttributes";
        /// <summary>
        /// One element is written per attribute, holding that attribute's EnumValue.
        /// </summary>
        public const string XML_ELEMENT_DIFFERENCE_ATTRIBUTE_TYPE = "DifferenceAttributeType";

        #endregion

        #region Fields

        /// <summary>
        /// Both trees are created on first access by their properties, so MsgTypeNodes and
        /// TableTypeNodes never return null.
        /// </summary>
        private List<MsgTypeNode> _msgTypeNodes;
        private List<TableTypeNode> _tableTypeNodes;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the selected messages or tables changed.
        /// </summary>
        public event EventHandler<EventArgs> DataChanged;

        #endregion

        #region Constructors

        public GapAnalysisFilterModel()
        {
            // This is the only place the filter is assigned, because the setter is private. The
            // pass-through properties therefore always reach this same instance.
            GapAnalysisFilter = new GapAnalysisFilter();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The filter applied when the specifications are compared.
        /// </summary>
        public GapAnalysisFilter GapAnalysisFilter { get; private set; }

        public GapAnalysisOptions GapAnalysisOptions { get; set; }

        /// <summary>
        /// The custom template shared by both specifications (null when they differ).
        /// </summary>
        public CustomTemplate CustomTemplate { get; set; }

        /// <summary>
        /// Reading returns the filter's own set, so the Add methods and WriteXml act on the filter
        /// directly. Assigning replaces the set, and it must not be null before
        /// AddMessageAttributes or WriteXml is used.
        /// </summary>
        public HashSet<DifferenceAttributeType> MessageAttributes
        {
            get { return GapAnalysisFilter.MessageAttributes; }
            set { GapAnalysisFilter.MessageAttributes = value; }
        }

        public HashSet<DifferenceAttributeType> SegmentGroupLinkAttributes
        {
            get { return GapAnalysisFilter.SegmentGroupLinkAttributes; }
            set { GapAnalysisFilter.SegmentGroupLinkAttributes = value; }
        }

        public HashSet<DifferenceAttributeType> SegmentAttributes
        {
            get { return GapAnalysisFilter.SegmentAttributes; }
            set { GapAnalysisFilter.SegmentAttributes = value; }
        }

        public HashSet<DifferenceAttributeType> SegmentLinkAttributes
        {
            get { return GapAnalysisFilter.SegmentLinkAttributes; }
            set { GapAnalysisFilter.SegmentLinkAttributes = value; }
        }

        public HashSet<DifferenceAttributeType> DataTypeAttributes
        {
            get { return GapAnalysisFilter.DataTypeAttributes; }
            set { GapAnalysisFilter.DataTypeAttributes = value; }
        }

        public HashSet<DifferenceAttributeType> FieldLinkAttributes
        {
            get { return GapAnalysisFilter.FieldLinkAttributes; }
            set { GapAnalysisFilter.FieldLinkAttributes = value; }
        }

        public HashSet<DifferenceAttributeType> TableAttributes
        {
            get { return GapAnalysisFilter.TableAttributes; }
            set { GapAnalysisFilter.TableAttributes = value; }
        }

        public HashSet<DifferenceAttributeType> TableEntryAttributes
        {
            get { return GapAnalysisFilter.TableEntryAttributes; }
            set { GapAnalysisFilter.TableEntryAttributes = value; }
        }

        /// <summary>
        /// The selected messages, by message structure.
        /// </summary>
        public Dictionary<string, MessageFilter> Messages
        {
            // UpdateSelectedMessages replaces this dictionary with a new one, so a reference taken
            // earlier no longer reflects the current selection.
            get { return GapAnalysisFilter.Messages; }
            set { GapAnalysisFilter.Messages = value; }
        }

        public Dictionary<string, SegmentFilter> Segments
        {
            // Unlike Messages and Tables, this dictionary and the next two are changed in this
            // class only through their setters; the node trees never touch them.
            get { return GapAnalysisFilter.Segments; }
            set { GapAnalysisFilter.Segments = value; }
        }

        public Dictionary<string, DataTypeFilter> DataTypes
        {
            get { return GapAnalysisFilter.DataTypes; }
            set { GapAnalysisFilter.DataTypes = value; }
        }

        public Dictionary<string, FieldTableFilter> FieldTables
        {
            get { return GapAnalysisFilter.FieldTables; }
            set { GapAnalysisFilter.FieldTables = value; }
        }

        /// <summary>
        /// Every message of both specifications, by message type.
        /// </summary>
        public Dictionary<string, List<MessageFilter>> AllMessages { get; set; }

        public List<SegmentFilter> AllSegments { get; set; }

        public List<DataTypeFilter> AllDataTypes { get; set; }

        /// <summary>
        /// Every table of both specifications, by table type.
        /// </summary>
        public Dictionary<string, List<TableFilter>> AllTables { get; set; }

        /// <summary>
        /// The message types offered, with their messages.
        /// </summary>
        public List<MsgTypeNode> MsgTypeNodes
        {
            get
            {
                // Created on first access so that callers can call Clear and Add without a null
                // check.
                if (_msgTypeNodes == null)
                {
                    _msgTypeNodes = new List<MsgTypeNode>();
                }
                return _msgTypeNodes;
            }
        }

        /// <summary>
        /// The table types offered, with their tables.
        /// </summary>
        public List<TableTypeNode> TableTypeNodes
        {
            get
            {
                if (_tableTypeNodes == null)
                {
                    _tableTypeNodes = new List<TableTypeNode>();
                }
                return _tableTypeNodes;
            }
        }

        /// <summary>
        /// The message selection read from a saved gap analysis.
        /// </summary>
        public List<MsgTypeNode> SavedMsgTypeNodes { get; set; }

        /// <summary>
        /// The table selection read from a saved gap analysis.
        /// </summary>
        public List<TableTypeNode> SavedTableTypeNodes { get; set; }

        /// <summary>
        /// The table selection read from a saved gap analysis of the first versions (tables without types).
        /// </summary>
        public List<TableFilterNode> SavedTableFilterNodes { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Each method adds into the live set of GapAnalysisFilter. Duplicates are absorbed by the
        /// HashSet, and a null sequence is ignored.
        /// </summary>
        public void AddMessageAttributes(IEnumerable<DifferenceAttributeType> attributes) => AddAttributes(MessageAttributes, attributes);
        public void AddSegmentGroupLinkAttributes(IEnumerable<DifferenceAttributeType> attributes) => AddAttributes(SegmentGroupLinkAttributes, attributes);
        public void AddSegmentAttributes(IEnumerable<DifferenceAttributeType> attributes) => AddAttributes(SegmentAttributes, attributes);
        public void AddSegmentLinkAttributes(IEnumerable<DifferenceAttributeType> attributes) => AddAttributes(SegmentLinkAttributes, attributes);
        public void AddDataTypeAttributes(IEnumerable<DifferenceAttributeType> attributes) => AddAttributes(DataTypeAttributes, attributes);
        public void AddFieldLinkAttributes(IEnumerable<DifferenceAttributeType> attributes) => AddAttributes(FieldLinkAttributes, attributes);
        public void AddTableAttributes(IEnumerable<DifferenceAttributeType> attributes) => AddAttributes(TableAttributes, attributes);
        public void AddTableEntryAttributes(IEnumerable<DifferenceAttributeType> attributes) => AddAttributes(TableEntryAttributes, attributes);

        /// <summary>
        /// The custom columns of the shared custom template for a control.
        /// </summary>
        public List<CustomColumn> GetCustomColumns(SpecificationDefinitionCustomControlType customControlType)
        {
            // The control is looked up by its enum name. When there is no shared template, or the
            // template has no such control, an empty list is returned rather than null.
            if (CustomTemplate != null && CustomTemplate.CustomControls.ContainsKey(customControlType.ToString()))
            {
                return CustomTemplate.CustomControls[customControlType.ToString()].GetCustomColumn(string.Empty);
            }
            return new List<CustomColumn>();
        }

        /// <summary>
        /// The attributes comparing the custom columns of a control.
        /// </summary>
        public List<DifferenceAttributeType> GetCustomColumnDifferenceAttributeList(SpecificationDefinitionCustomControlType customControlType)
        {
            // Produces one custom attribute type per column name, in column order; for example,
            // two columns give two attribute types built from their names.
            return GetCustomColumns(customControlType).Select(customColumn => DifferenceAttributeType.CreateCustomAttributeType(customColumn.Name)).ToList();
        }

        /// <summary>
        /// Builds the message and table nodes from every message and table offered, selected as saved,
        /// and selects their filters.
        /// </summary>
        public void LoadSavedFilters()
        {
            // Both trees are rebuilt from scratch on every call, so a selection made in the old
            // nodes survives only if it is also in the saved lists.
            MsgTypeNodes.Clear();
            if (AllMessages != null)
            {
                foreach (var messageType in AllMessages)
                {
                    // Each message type starts as NotSelected, and only a saved node with the same
                    // name changes that.
                    var node = new MsgTypeNode(messageType.Key, SelectionType.NotSelected, messageType.Value);
                    // Saved nodes are matched by name. A type missing from the save stays
                    // NotSelected, and saved types that are no longer offered are ignored.
                    var saved = SavedMsgTypeNodes != null ? SavedMsgTypeNodes.FirstOrDefault(entry => entry.Name == messageType.Key) : null;
                    if (saved != null)
                    {
                        node.SelectionType = saved.SelectionType;
                        foreach (var messageFilterNode in node.MessageFilterNodes)
                        {
                            // When the saved parent is Partial, a child becomes Selected only if
                            // the saved parent has a same-named child that is not NotSelected;
                            // otherwise every child copies the parent's state. For example, with
                            // saved ADT Partial holding A01 Selected and A04 NotSelected, the
                            // rebuilt A01 is Selected, A04 is NotSelected, and an unsaved A08 is
                            // NotSelected. A saved Selected parent also selects children added
                            // since the save.
                            messageFilterNode.SelectionType = saved.SelectionType == SelectionType.Partial
                                ? (saved.MessageFilterNodes.Any(entry => entry.Name == messageFilterNode.Name && entry.SelectionType != SelectionType.NotSelected) ? SelectionType.Selected : SelectionType.NotSelected)
                                : saved.SelectionType;
                        }
                    }
                    MsgTypeNodes.Add(node);
                }
            }

            TableTypeNodes.Clear();
            if (AllTables != null)
            {
                foreach (var tableType in AllTables)
                {
                    var node = new TableTypeNode(tableType.Key, tableType.Key, tableType.Value);
                    var saved = SavedTableTypeNodes != null ? SavedTableTypeNodes.FirstOrDefault(entry => entry.Name == tableType.Key) : null;
                    if (saved != null)
                    {
                        node.SelectionType = saved.SelectionType;
                        foreach (var tableFilterNode in node.TableFilterNodes)
                        {
                            // Applies the same rule as for messages: under a Partial saved parent
                            // only same-named, not-NotSelected saved tables are selected.
                            tableFilterNode.SelectionType = saved.SelectionType == SelectionType.Partial
                                ? (saved.TableFilterNodes.Any(entry => entry.Name == tableFilterNode.Name && entry.SelectionType != SelectionType.NotSelected) ? SelectionType.Selected : SelectionType.NotSelected)
                                : saved.SelectionType;
                        }
                    }
                    else if (SavedTableFilterNodes != null)
                    {
                        // Old saves keep a flat list of tables with no types. A table is Selected
                        // when its name appears anywhere in that list, whatever its type.
                        foreach (var tableFilterNode in node.TableFilterNodes)
                        {
                            tableFilterNode.SelectionType = SavedTableFilterNodes.Any(entry => entry.Name == tableFilterNode.Name) ? SelectionType.Selected : SelectionType.NotSelected;
                        }
                        // The parent's state is derived from its children. If A and B are
                        // Selected, the parent is Selected; if only A is, it is Partial.
                        node.SelectionType = GetParentSelectionType(node.TableFilterNodes.Select(entry => entry.SelectionType));
                    }
                    TableTypeNodes.Add(node);
                }
            }

            // Both trees are built before updating, so this one call raises DataChanged twice,
            // once per update.
            UpdateSelectedMessages(MsgTypeNodes);
            UpdateSelectedTables(TableTypeNodes);
        }

        /// <summary>
        /// Forgets the selection read from the saved gap analysis (once applied).
        /// </summary>
        public void ClearSavedFilters()
        {
            SavedMsgTypeNodes = null;
            SavedTableTypeNodes = null;
            SavedTableFilterNodes = null;
        }

        /// <summary>
        /// Compares the messages selected in the nodes.
        /// </summary>
        public void UpdateSelectedMessages(IEnumerable<MsgTypeNode> msgTypeNodes)
        {
            var messages = new Dictionary<string, MessageFilter>();
            if (msgTypeNodes != null)
            {
                foreach (var messageFilterNode in msgTypeNodes.SelectMany(node => node.MessageFilterNodes))
                {
                    // A child counts when it or its parent is Selected, so a Selected parent also
                    // pulls in children marked NotSelected. Under a Partial parent, only the
                    // Selected children count. Children without a filter are skipped.
                    if ((messageFilterNode.SelectionType == SelectionType.Selected || messageFilterNode.Parent.SelectionType == SelectionType.Selected) && messageFilterNode.MessageFilter != null)
                    {
                        // The indexer is used instead of Add, so a later node with the same filter
                        // name overwrites the earlier one rather than throwing.
                        messages[messageFilterNode.MessageFilter.Name] = messageFilterNode.MessageFilter;
                    }
                }
            }
            // The filter always receives a fresh dictionary, which is empty rather than null when
            // nothing is selected or when the argument is null.
            GapAnalysisFilter.Messages = messages;
            OnDataChanged();
        }

        /// <summary>
        /// Compares the tables selected in the nodes.
        /// </summary>
        public void UpdateSelectedTables(IEnumerable<TableTypeNode> tableTypeNodes)
        {
            var tables = new Dictionary<string, TableFilter>();
            if (tableTypeNodes != null)
            {
                foreach (var tableFilterNode in tableTypeNodes.SelectMany(node => node.TableFilterNodes))
                {
                    // Applies the same rule as for messages: the child's own Selected state or its
                    // parent's Selected state includes it, and a null TableFilter is skipped.
                    if ((tableFilterNode.SelectionType == SelectionType.Selected || tableFilterNode.Parent.SelectionType == SelectionType.Selected) && tableFilterNode.TableFilter != null)
                    {
                        tables[tableFilterNode.TableFilter.Name] = tableFilterNode.TableFilter;
                    }
                }
            }
            // There is no Tables pass-through property in this class, so this method and
            // LoadSavedFilters are the only places the table selection is set here.
            GapAnalysisFilter.Tables = tables;
            OnDataChanged();
        }

        /// <summary>
        /// Writes the selected elements, tables and the attributes compared, as the gap analysis readers read them.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(XML_ELEMENT_GAP_ANALYSIS_ELEMENTS);
            // Only types that are not NotSelected are written, and each node writes its own
            // content. The current trees are what get written, so before LoadSavedFilters fills
            // them this element is written empty.
            foreach (var node in MsgTypeNodes.Where(entry => entry.SelectionType != SelectionType.NotSelected))
            {
                node.WriteXml(writer);
            }
            writer.WriteEndElement();

            writer.WriteStartElement(XML_ELEMENT_GAP_ANALYSIS_DATA);
            foreach (var node in TableTypeNodes.Where(entry => entry.SelectionType != SelectionType.NotSelected))
            {
                node.WriteXml(writer);
            }
            writer.WriteEndElement();

            // All eight sets are written in a fixed order, each as its own element even when
            // empty.
            writer.WriteStartElement(XML_ELEMENT_GAP_ANALYSIS_ATTRIBUTES);
            WriteAttributes(writer, XML_ELEMENT_MESSAGE_ATTRIBUTES, MessageAttributes);
            WriteAttributes(writer, XML_ELEMENT_SEGMENT_GROUP_LINK_ATTRIBUTES, SegmentGroupLinkAttributes);
            WriteAttributes(writer, XML_ELEMENT_SEGMENT_ATTRIBUTES, SegmentAttributes);
            WriteAttributes(writer, XML_ELEMENT_SEGMENT_LINK_ATTRIBUTES, SegmentLinkAttributes);
            WriteAttributes(writer, XML_ELEMENT_DATA_TYPE_ATTRIBUTES, DataTypeAttributes);
            WriteAttributes(writer, XML_ELEMENT_FIELD_LINK_ATTRIBUTES, FieldLinkAttributes);
            WriteAttributes(writer, XML_ELEMENT_TABLE_ATTRIBUTES, TableAttributes);
            WriteAttributes(writer, XML_ELEMENT_TABLE_ENTRY_ATTRIBUTES, TableEntryAttributes);
            writer.WriteEndElement();
        }

        protected void OnDataChanged()
        {
            // When no handler is attached, nothing is invoked.
            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        private static void AddAttributes(HashSet<DifferenceAttributeType> target, IEnumerable<DifferenceAttributeType> attributes)
        {
            // A null sequence adds nothing, and repeated attributes are kept only once by the
            // HashSet.
            if (attributes != null)
            {
                foreach (var attribute in attributes)
                {
                    target.Add(attribute);
                }
            }
        }

        private static SelectionType GetParentSelectionType(IEnumerable<SelectionType> childSelections)
        {
            // Duplicate states are collapsed, so three Selected children give a single state.
            var selections = childSelections.Distinct().ToList();
            if (selections.Count == 1)
            {
                // Every child shares one state, and the parent takes that same state.
                return selections[0];
            }
            // With no children the parent is NotSelected; two or more distinct states make it
            // Partial.
            return selections.Count == 0 ? SelectionType.NotSelected : SelectionType.Partial;
        }

        private static void WriteAttributes(XmlWriter writer, string xmlElement, HashSet<DifferenceAttributeType> attributes)
        {
            writer.WriteStartElement(xmlElement);
            foreach (var attribute in attributes)
            {
                // Each attribute is written by its EnumValue, and custom attribute types are
                // written the same way.
                writer.WriteElementString(XML_ELEMENT_DIFFERENCE_ATTRIBUTE_TYPE, attribute.EnumValue);
            }
            writer.WriteEndElement();
        }

        #endregion
    }
}
