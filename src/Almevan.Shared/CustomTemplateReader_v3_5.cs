/*
 * Builds template definitions and control values from XML in a single forward pass over an
 * XmlReader, one method per element kind. The definition tree runs from template to controls, from
 * controls to grid, text and image parts, from grids to columns, and from columns to possible
 * values. The value tree runs from the value container to grid, text and image values, and from
 * grid values to entries. Each method reads its attributes, consumes the start tag, hands known
 * child elements to the matching method, skips the rest, and consumes the end tag. The reader is
 * left just past the element, so each parent's loop carries on with the next sibling.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    public class CustomTemplateReader_v3_5 : ICustomTemplateReader
    {
        #region Constants

        // XML Attributes.
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_LAST_UPDATED_DATE = "LastUpdatedDate";
        public const string XML_ATTRIBUTE_SEQUENCE = "Sequence";
        public const string XML_ATTRIBUTE_GROUP = "Group";
        public const string XML_ATTRIBUTE_VISIBLE = "Visible";
        public const string XML_ATTRIBUTE_PRINTED = "Printed";
        public const string XML_ATTRIBUTE_DISPLAY_NAME = "DisplayName";
        public const string XML_ATTRIBUTE_TABLE_ID = "TableId";
        public const string XML_ATTRIBUTE_KEY = "Key";
        /// <summary>
        /// Key and Value are attribute names on PossibleValue elements. Grid, Text and Image are
        /// not attribute names: they are compared against the value of the Type attribute on
        /// CustomControlValue elements.
        /// </summary>
        public const string XML_ATTRIBUTE_VALUE = "Value";
        public const string XML_ATTRIBUTE_GRID = "Grid";
        public const string XML_ATTRIBUTE_TEXT = "Text";
        public const string XML_ATTRIBUTE_IMAGE = "Image";

        // XML Element.
        public const string XML_ELEMENT_CUSTOM_CONTROL = "CustomControl";
        public const string XML_ELEMENT_CUSTOM_COLUMN = "CustomColumn";
        public const string XML_ELEMENT_MESSAGE_CUSTOM_CONTROLS = "MessageCustomControls";
        public const string XML_ELEMENT_MESSAGE_CUSTOM_COLUMNS = "MessageCustomColumns";
        public const string XML_ELEMENT_SEGMENT_CUSTOM_CONTROLS = "SegmentCustomControls";
        public const string XML_ELEMENT_SEGMENT_CUSTOM_COLUMNS = "SegmentCustomColumns";
        public const string XML_ELEMENT_FIELD_CUSTOM_CONTROLS = "FieldCustomControls";
        public const string XML_ELEMENT_FIELD_CUSTOM_COLUMNS = "FieldCustomColumns";
        public const string XML_ELEMENT_TABLE_CUSTOM_CONTROLS = "TableCustomControls";
        public const string XML_ELEMENT_TABLE_CUSTOM_COLUMNS = "TableCustomColumns";
        public const string XML_ELEMENT_CUSTOM_CONTROL_GRID = "CustomControlGrid";
        public const string XML_ELEMENT_CUSTOM_CONTROL_TEXT = "CustomControlText";
        public const string XML_ELEMENT_CUSTOM_CONTROL_IMAGE = "CustomControlImage";
        public const string XML_ELEMENT_POSSIBLE_VALUE = "PossibleValue";
        public const string XML_ELEMENT_CUSTOM_CONTROL_VALUE = "CustomControlValue";
        public const string XML_ELEMENT_ENTRY = "Entry";
        public const string XML_ELEMENT_IMPORT_EXTRA_CONTENT_INFOS = "ImportExtraContentInfos";
        #endregion

        #region Reading

        // Note that the XMLReader must be positioned at the start of the element characters to read
        // XmlReader::MoveToContent() allows to skip any XML declarations, processing instructions, comments, or whitespace. eg.: <![CDATA[
        public CustomTemplate ReadCustomTemplate(XmlReader reader)
        {
            // The object is created before the position check. If MoveToContent finds no element,
            // an empty template comes back and nothing is consumed.
            CustomTemplate customTemplate = new CustomTemplate();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // IsEmptyElement has to be captured now, because ReadStartElement moves off the
                // element. A self-closing <CustomTemplate/> has no end tag, so calling
                // ReadEndElement for it would throw.
                bool isEmptyElement = reader.IsEmptyElement;

                customTemplate.Id = reader[XML_ATTRIBUTE_ID];
                customTemplate.Name = reader[XML_ATTRIBUTE_NAME];
                customTemplate.Type = EnumUtil.TryParse<CustomTemplateType>(reader[XML_ATTRIBUTE_TYPE], CustomTemplateType.NA);
                customTemplate.LastUpdatedDate = FormatUtil.TryParseDateTime(reader[XML_ATTRIBUTE_LAST_UPDATED_DATE], DateUtil.StandardFormat);

                // A missing or empty Id is replaced with a newly generated one. Reading the same
                // Id-less XML twice therefore gives two different Ids.
                if (String.IsNullOrEmpty(customTemplate.Id))
                {
                    customTemplate.Id = RandomUtil.GetGUID();
                }

                // Attributes can only be read while the reader is on the start tag. Every
                // attribute is collected above, before this call consumes the tag.
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // MoveToContent skips whitespace and comments between children. The loop ends
                    // at the first node that is not an element, which is normally this element's
                    // end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CUSTOM_CONTROL)
                        {
                            CustomControl customControl = this.ReadCustomControl(reader);

                            // Make sure to not overwrite existing controls.
                            if (!String.IsNullOrEmpty(customControl.Name) && !customTemplate.CustomControls.ContainsKey(customControl.Name))
                            {
                                // Control names act as dictionary keys. A control with a null or
                                // empty name is parsed and then dropped. If two CustomControl
                                // children are both named "A", the first is kept and the second is
                                // parsed and discarded.
                                customTemplate.CustomControls.Add(customControl.Name, customControl);
                            }
                        }
                        else
                        {
                            // Skip consumes the unknown element together with its whole subtree.
                            // This moves the reader forward, so the loop cannot get stuck on the
                            // same node.
                            reader.Skip();
                        }
                    }

                    // Consumes this element's end tag, leaving the reader on the caller's next
                    // sibling.
                    reader.ReadEndElement();
                }
            }

            return customTemplate;
        }

        // Note that the XMLReader must be positioned at the start of the element characters to read
        // XmlReader::MoveToContent() allows to skip any XML declarations, processing instructions, comments, or whitespace. eg.: <![CDATA[
        public CustomControl ReadCustomControl(XmlReader reader)
        {
            CustomControl customControl = new CustomControl();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                customControl.Name = reader[XML_ATTRIBUTE_NAME];
                // Only the element's own attributes are read here. The child elements below decide
                // which parts the control holds.
                customControl.Type = EnumUtil.TryParse<CustomControlType>(reader[XML_ATTRIBUTE_TYPE], CustomControlType.Text);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Grid, text and image parts are appended to Controls in document order. A
                        // single control can hold several parts of mixed kinds.
                        if (reader.LocalName == XML_ELEMENT_CUSTOM_CONTROL_GRID)
                        {
                            CustomControlGrid customControlGrid = this.ReadCustomControlGrid(reader);
                            customControl.Controls.Add(customControlGrid);
                        }
                        else if (reader.LocalName == XML_ELEMENT_CUSTOM_CONTROL_TEXT)
                        {
                            CustomControlText customControlText = this.ReadCustomControlText(reader);
                            customControl.Controls.Add(customControlText);
                        }
                        else if (reader.LocalName == XML_ELEMENT_CUSTOM_CONTROL_IMAGE)
                        {
                            CustomControlImage customControlImage = this.ReadCustomControlImage(reader);
                            customControl.Controls.Add(customControlImage);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return customControl;
        }

        // Note that the XMLReader must be positioned at the start of the element characters to read
        // XmlReader::MoveToContent() allows to skip any XML declarations, processing instructions, comments, or whitespace. eg.: <![CDATA[
        public CustomControlGrid ReadCustomControlGrid(XmlReader reader)
        {
            CustomControlGrid customControlGrid = new CustomControlGrid();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Sequence goes through FormatUtil.TryParseInt. Visible and Printed pass true as
                // the fallback, so an absent attribute does not turn them off.
                customControlGrid.Sequence = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SEQUENCE]);
                customControlGrid.Group = reader[XML_ATTRIBUTE_GROUP];
                customControlGrid.Visible = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_VISIBLE], true);
                customControlGrid.Printed = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PRINTED], true);
                customControlGrid.Name = reader[XML_ATTRIBUTE_NAME];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // CustomColumns gets a new list only when the element has content. For a
                    // self-closing <CustomControlGrid/> it keeps whatever value the constructor
                    // gave it.
                    customControlGrid.CustomColumns = new List<CustomColumn>();

                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CUSTOM_COLUMN)
                        {
                            CustomColumn customColumn = this.ReadCustomColumn(reader);
                            // Columns are kept as a list in document order. Duplicate names are
                            // not filtered out, unlike the dictionary of controls.
                            customControlGrid.CustomColumns.Add(customColumn);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return customControlGrid;
        }

        // Note that the XMLReader must be positioned at the start of the element characters to read
        // XmlReader::MoveToContent() allows to skip any XML declarations, processing instructions, comments, or whitespace. eg.: <![CDATA[
        public CustomColumn ReadCustomColumn(XmlReader reader)
        {
            CustomColumn customColumn = new CustomColumn();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                customColumn.Sequence = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SEQUENCE]);
                customColumn.Visible = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_VISIBLE], true);
                customColumn.Printed = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PRINTED], true);
                customColumn.Name = reader[XML_ATTRIBUTE_NAME];
                customColumn.DisplayName = reader[XML_ATTRIBUTE_DISPLAY_NAME];
                // CustomColumnType.Text is passed as the fallback for the Type attribute.
                customColumn.Type = EnumUtil.TryParse<CustomColumnType>(reader[XML_ATTRIBUTE_TYPE], CustomColumnType.Text);
                customColumn.TableId = reader[XML_ATTRIBUTE_TABLE_ID];

                // An empty or missing DisplayName is filled from Name. For example, Name="Qty"
                // with no DisplayName gives DisplayName "Qty".
                if (String.IsNullOrEmpty(customColumn.DisplayName))
                {
                    customColumn.DisplayName = customColumn.Name;
                }

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // As with grid columns, PossibleValues is only replaced when the element has
                    // children to read. A self-closing column leaves it as constructed.
                    customColumn.PossibleValues = new List<KeyValuePair<string, string>>();

                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_POSSIBLE_VALUE)
                        {
                            // The helper returns null for an entry with a missing or empty Key,
                            // and such entries are left out. Duplicate keys are kept because the
                            // target is a list.
                            KeyValuePair<string, string>? possibleValue = this.ReadCustomColumnPossibleValue(reader);

                            if (possibleValue != null)
                            {
                                customColumn.PossibleValues.Add(possibleValue.Value);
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

            return customColumn;
        }

        // Note that the XMLReader must be positioned at the start of the element characters to read
        // XmlReader::MoveToContent() allows to skip any XML declarations, processing instructions, comments, or whitespace. eg.: <![CDATA[
        public CustomControlText ReadCustomControlText(XmlReader reader)
        {
            CustomControlText customControlText = new CustomControlText();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                customControlText.Sequence = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SEQUENCE]);
                customControlText.Group = reader[XML_ATTRIBUTE_GROUP];
                customControlText.Visible = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_VISIBLE], true);
                customControlText.Printed = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PRINTED], true);
                customControlText.Name = reader[XML_ATTRIBUTE_NAME];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // A text control has no child data. Any nested elements are skipped, and only
                    // the attributes above are kept.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }

            return customControlText;
        }

        // Note that the XMLReader must be positioned at the start of the element characters to read
        // XmlReader::MoveToContent() allows to skip any XML declarations, processing instructions, comments, or whitespace. eg.: <![CDATA[
        public CustomControlImage ReadCustomControlImage(XmlReader reader)
        {
            CustomControlImage customControlImage = new CustomControlImage();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                customControlImage.Sequence = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SEQUENCE]);
                customControlImage.Group = reader[XML_ATTRIBUTE_GROUP];
                customControlImage.Visible = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_VISIBLE], true);
                customControlImage.Printed = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PRINTED], true);
                customControlImage.Name = reader[XML_ATTRIBUTE_NAME];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // An image control works the same way: nested elements are skipped and only
                    // the attributes above are kept.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }

            return customControlImage;
        }

        // Note that the XMLReader must be positioned at the start of the element characters to read
        // XmlReader::MoveToContent() allows to skip any XML declarations, processing instructions, comments, or whitespace. eg.: <![CDATA[
        public CustomControlValues ReadCustomControlValues(XmlReader reader)
        {
            CustomControlValues customControlValues = new CustomControlValues();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // The container element carries no attributes that are read here. Only its
                // CustomControlValue children are processed.
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CUSTOM_CONTROL_VALUE)
                        {
                            // Type must be read before dispatching, because each sub-reader
                            // consumes the element. Dispatch depends on this attribute, not on the
                            // element name, which is CustomControlValue in every case.
                            string valueType = reader[XML_ATTRIBUTE_TYPE];
                            ICustomControlValue customControlValue = null;

                            switch (valueType)
                            {
                                case XML_ATTRIBUTE_GRID:
                                    customControlValue = this.ReadCustomControlValueGrid(reader);
                                    break;

                                case XML_ATTRIBUTE_TEXT:
                                    customControlValue = this.ReadCustomControlValueText(reader);
                                    break;

                                case XML_ATTRIBUTE_IMAGE:
                                    customControlValue = this.ReadCustomControlValueImage(reader);
                                    break;

                                default:
                                    // For an unknown or missing Type the element is skipped.
                                    // customControlValue stays null, so nothing is added.
                                    reader.Skip();
                                    break;
                            }

                            // Values are keyed by Name, and the first one wins. A second value
                            // named "A" is read from the XML but not stored.
                            if (customControlValue != null && !customControlValues.Values.ContainsKey(customControlValue.Name))
                            {
                                customControlValues.Values.Add(customControlValue.Name, customControlValue);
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

            return customControlValues;
        }

        // Note that the XMLReader must be positioned at the start of the element characters to read
        // XmlReader::MoveToContent() allows to skip any XML declarations, processing instructions, comments, or whitespace. eg.: <![CDATA[
        public CustomControlValueGrid ReadCustomControlValueGrid(XmlReader reader)
        {
            CustomControlValueGrid customControlValueGrid = new CustomControlValueGrid();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                customControlValueGrid.Name = reader[XML_ATTRIBUTE_NAME];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ENTRY)
                        {
                            // Each Entry child becomes one grid row and is appended in document
                            // order.
                            customControlValueGrid.Entries.Add(this.ReadCustomControlValueGridCustomProperties(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_IMPORT_EXTRA_CONTENT_INFOS)
                        {
                            // A new instance is assigned for each ImportExtraContentInfos element.
                            // If several appear, the one read last is kept.
                            customControlValueGrid.ImportExtraContentInfos = new ImportExtraContentInfos();
                            customControlValueGrid.ImportExtraContentInfos.ReadXml(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return customControlValueGrid;
        }

        // Note that the XMLReader must be positioned at the start of the element characters to read
        // XmlReader::MoveToContent() allows to skip any XML declarations, processing instructions, comments, or whitespace. eg.: <![CDATA[
        public CustomControlValueText ReadCustomControlValueText(XmlReader reader)
        {
            CustomControlValueText customControlValueText = new CustomControlValueText();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                customControlValueText.Name = reader[XML_ATTRIBUTE_NAME];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // ReadString returns the element's text content. For example,
                    // <CustomControlValue>abc</CustomControlValue> gives Text "abc", and an
                    // element with an empty body gives "". A self-closing element never reaches
                    // this line, so Text keeps its constructed value.
                    customControlValueText.Text = reader.ReadString();

                    reader.ReadEndElement();
                }
            }

            return customControlValueText;
        }

        /// Note that the XMLReader must be positioned at the start of the element characters to read
        // XmlReader::MoveToContent() allows to skip any XML declarations, processing instructions, comments, or whitespace. eg.: <![CDATA[
        public CustomControlValueImage ReadCustomControlValueImage(XmlReader reader)
        {
            CustomControlValueImage customControlValueImage = new CustomControlValueImage();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                customControlValueImage.Name = reader[XML_ATTRIBUTE_NAME];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Handled the same way as Text: the element's text content becomes FileName.
                    customControlValueImage.FileName = reader.ReadString();

                    reader.ReadEndElement();
                }
            }

            return customControlValueImage;
        }

        #endregion

        #region Helper Methods

        // Note that the XMLReader must be positioned at the start of the element characters to read
        // XmlReader::MoveToContent() allows to skip any XML declarations, processing instructions, comments, or whitespace. eg.: <![CDATA[
        private KeyValuePair<string, string>? ReadCustomColumnPossibleValue(XmlReader reader)
        {
            // When the reader is not on an element, null is returned and nothing is consumed, so
            // the caller adds nothing.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Key and Value are read before ReadStartElement moves off the element. An absent
                // Value attribute yields null.
                string key = reader[XML_ATTRIBUTE_KEY];
                string value = reader[XML_ATTRIBUTE_VALUE];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Any nested elements inside PossibleValue are skipped. Only the two
                        // attributes matter.
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }

                // The pair is returned only for a non-empty key. For example, Key="1" with no
                // Value gives ("1", null), while a missing or empty Key gives null after the
                // element has still been fully consumed.
                if (!String.IsNullOrEmpty(key))
                {
                    return new KeyValuePair<string, string>(key, value);
                }
            }

            return null;
        }

        // Note that the XMLReader must be positioned at the start of the element characters to read
        // XmlReader::MoveToContent() allows to skip any XML declarations, processing instructions, comments, or whitespace. eg.: <![CDATA[
        private CustomControlValueGridEntry ReadCustomControlValueGridCustomProperties(XmlReader reader)
        {
            CustomControlValueGridEntry customEntry = new CustomControlValueGridEntry();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // Called while the reader is still on the Entry start tag, before ReadStartElement
                // moves past it. A new empty set is passed on every call.
                customEntry.CustomPropertyValues = XmlUtil.GetCustomProperties(reader, new HashSet<String>());

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // The Entry's nested elements are skipped. Everything the entry keeps comes
                    // from the call above.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }

            return customEntry;
        }

        #endregion
    }
}
