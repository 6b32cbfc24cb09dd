/*
 * Wraps one editor tree node and the HL7 element (field, component or subcomponent) it edits, so
 * an editor view can read and write that element's text, its table entries and its position. When
 * no element is supplied, reading Element or ElementType builds them from the node's runtime type
 * and sets ElementCreated. ContentText reads and writes the element's Value property through
 * reflection. Table and TableEntries resolve the node's TableId against the specification
 * definition. Position text comes either from the segment and index properties or from the node
 * name.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class HL7ContentEditorModel
    {
        /// <summary>
        /// Only the node's runtime type is recorded here; a null element leaves ElementType null,
        /// so the ElementType and Element getters later derive both from that node type.
        /// </summary>
        public HL7ContentEditorModel(BaseEditorNode editorNode, object element, List<Generator> generators, SpecificationDefinition specificationDefinition, bool isReadOnly)
        {
            EditorNode = editorNode;
            EditorNodeType = editorNode != null ? editorNode.GetType() : null;
            Element = element;
            ElementType = element != null ? element.GetType() : null;
            Generators = generators;
            SpecificationDefinition = specificationDefinition;
            IsReadOnly = isReadOnly;
        }

        public bool IsReadOnly { get; set; }
        public bool UseVariableEnabled { get; set; }
        public bool CreateVariableEnabled { get; set; }
        public string CreateVariableText { get; set; }

        public BaseEditorNode EditorNode { get; set; }

        public Type EditorNodeType { get; set; }

        public int MessageIndexStart { get; set; }

        public int IndexStart { get; set; }

        public int IndexEnd { get; set; }

        public string Segment { get; set; }

        public int Field { get; set; }

        public int Component { get; set; }

        public int SubComponent { get; set; }

        List<Generator> _generators;
        /// <summary>
        /// Never returns null: a null list from the constructor becomes an empty list on first
        /// read, and because the setter is private only the constructor assigns it.
        /// </summary>
        public List<Generator> Generators
        {
            get
            {
                if (_generators == null)
                {
                    _generators = new List<Generator>();
                }

                return _generators;
            }
            private set
            {
                _generators = value;
            }
        }

        public SpecificationDefinition SpecificationDefinition { get; set; }

        string _contentTextBefore = string.Empty;
        /// <summary>
        /// Setting the before-text also pushes the same value into ContentText, so the element
        /// starts out holding it; for read-only models that write is skipped, but the before-text
        /// is still stored.
        /// </summary>
        public string ContentTextBefore
        {
            get
            {
                return _contentTextBefore;
            }
            set
            {
                _contentTextBefore = value;
                ContentText = value;
            }
        }

        bool _elementCreated;
        /// <summary>
        /// Set by the ElementType and Element getters when they derive a type or element from the
        /// node type.
        /// </summary>
        public bool ElementCreated
        {
            get
            {
                return _elementCreated;
            }
            set
            {
                _elementCreated = value;
            }
        }

        /// <summary>
        /// Works only for Field, Component and SubComponent elements, reached through their Value
        /// property by reflection; any other element type reads as empty and ignores writes.
        /// </summary>
        public string ContentText
        {
            get
            {
                if (Element != null && ElementType != null)
                {
                    if (ElementType == typeof(Field) ||
                        ElementType == typeof(Component) || ElementType == typeof(SubComponent))
                    {
                        // A null Value is replaced by an empty string in the element itself, so
                        // reading this property can change the element.
                        if (ElementType.GetProperty("Value").GetValue(Element, null) == null)
                        {
                            ElementType.GetProperty("Value").SetValue(Element, string.Empty, null);
                        }

                        return ElementType.GetProperty("Value").GetValue(Element, null).ToString();
                    }
                }
                return string.Empty;
            }
            set
            {
                // Read-only models never change the element's Value.
                if (!IsReadOnly && Element != null && ElementType != null)
                {
                    if (ElementType == typeof(Field) ||
                        ElementType == typeof(Component) || ElementType == typeof(SubComponent))
                    {
                        ElementType.GetProperty("Value").SetValue(Element, value, null);
                    }
                }

            }
        }

        Type _elementType = null;
        public Type ElementType
        {
            get
            {
                // Derived once from the node type and cached; a node type outside the three
                // element node types leaves it null, which makes ContentText empty. Reading it
                // sets the created flag even if Element is never read.
                if (_elementType == null && EditorNodeType != null)
                {
                    if (EditorNodeType == typeof(EditorFieldTreeNode))
                    {
                        _elementType = typeof(Field);
                        _elementCreated = true;
                    }
                    else if (EditorNodeType == typeof(EditorComponentTreeNode))
                    {
                        _elementType = typeof(Component);
                        _elementCreated = true;
                    }
                    else if (EditorNodeType == typeof(EditorSubComponentTreeNode))
                    {
                        _elementType = typeof(SubComponent);
                        _elementCreated = true;
                    }
                }
                return _elementType;
            }
            set
            {
                _elementType = value;
            }
        }

        object _element;
        public object Element
        {
            get
            {
                // Built only when no element was given, named after the node, and kept for later
                // reads; for example an EditorComponentTreeNode yields a new Component carrying
                // the node's Name.
                if (_element == null && EditorNodeType != null)
                {
                    if (EditorNodeType == typeof(EditorFieldTreeNode))
                    {
                        _element = new Field
                        {
                            Name = EditorNode.Name
                        };
                        _elementCreated = true;
                    }
                    else if (EditorNodeType == typeof(EditorComponentTreeNode))
                    {
                        _element = new Component
                        {
                            Name = EditorNode.Name
                        };
                        _elementCreated = true;
                    }
                    else if (EditorNodeType == typeof(EditorSubComponentTreeNode))
                    {
                        _element = new SubComponent
                        {
                            Name = EditorNode.Name
                        };
                        _elementCreated = true;
                    }
                }

                return _element;
            }
            set
            {
                _element = value;
            }
        }

        public List<TableEntry> TableEntries
        {
            get
            {
                if (Table != null && Table.Entries != null)
                {
                    return Table.Entries;
                }

                // A fresh empty list is returned when no table resolves, so items added to it are
                // not kept anywhere.
                return new List<TableEntry>();
            }
        }

        public Almevan.Shared.Table.Table Table
        {
            get
            {
                // Null when there is no specification definition, the TableId is empty, or no
                // metadata matches the id.
                if (SpecificationDefinition != null && !string.IsNullOrEmpty(TableId))
                {
                    TableMetadata tableMetadata = SpecificationDefinition.GetTableMetadataById(TableId);

                    if (tableMetadata == null)
                    {
                        return null;
                    }

                    return tableMetadata.Table;
                }

                return null;
            }
        }

        public string TableId
        {
            get
            {
                // Read by reflection from the TableId property of the node's runtime type; other
                // node types give an empty id and so no table.
                if (EditorNodeType == typeof(EditorFieldTreeNode) || EditorNodeType == typeof(EditorComponentTreeNode) ||
                    EditorNodeType == typeof(EditorSubComponentTreeNode))
                {
                    return EditorNodeType.GetProperty("TableId").GetValue(EditorNode, null).ToString();
                }
                return string.Empty;
            }
        }

        public string AbsolutePosition
        {
            get
            {
                // When Segment is set, HL7Util builds the position from Segment, Field, Component
                // and SubComponent; otherwise it falls back to Position, which is the node name.
                if (!String.IsNullOrEmpty(Segment))
                {
                    return HL7Util.GetPositionFromSubComponent(Segment, Field, Component, SubComponent);
                }

                return Position;
            }
        }

        public string Position
        {
            get
            {
                // Both Position and LongName return empty for node types other than the three
                // element node types.
                if (EditorNodeType == typeof(EditorFieldTreeNode) || EditorNodeType == typeof(EditorComponentTreeNode) ||
                   EditorNodeType == typeof(EditorSubComponentTreeNode))
                {
                    return EditorNode.Name;
                }

                return string.Empty;
            }
        }

        public string LongName
        {
            get
            {
                if (EditorNodeType == typeof(EditorFieldTreeNode) || EditorNodeType == typeof(EditorComponentTreeNode) ||
                    EditorNodeType == typeof(EditorSubComponentTreeNode))
                {
                    return EditorNode.LongName;
                }

                return string.Empty;
            }
        }
    }
}
