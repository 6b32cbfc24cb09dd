/*
 * Turns a custom template XML element into a CustomTemplate object, and a separate values element
 * into a CustomControlValues map, by recursive descent over one XmlReader. ReadCustomTemplate
 * hands each CustomControl child to ReadCustomControl, which sends grid, text and image children
 * to their own readers; the grid reader in turn calls ReadCustomColumn and the possible-value
 * helper. Every reader keeps the same cursor contract: it reads attributes while on its start tag,
 * consumes its children, and leaves the reader just past its own end tag, so the caller's loop can
 * test the next sibling. Unknown elements are skipped whole at each level.
 */
using Almevan.Shared.Resources;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    /// <summary>
    /// Implements ICustomTemplateReader for one layout of the template XML; the constants below are
    /// the exact names compared, case-sensitively, with reader attributes and LocalName.
    /// </summary>
    public class CustomTemplateReader_v3_4 : ICustomTemplateReader
    {
        #region Constants

        // CustomTemplate
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_LAST_UPDATED_DATE = "LastUpdatedDate";

        // CustomControl
        public const string XML_ATTRIBUTE_SEQUENCE = "Sequence";
        public const string XML_ATTRIBUTE_GROUP = "Group";
        public const string XML_ATTRIBUTE_VISIBLE = "Visible";
        public const string XML_ATTRIBUTE_PRINTED = "Printed";

        // CustomColumn
        public const string XML_ATTRIBUTE_DISPLAY_NAME = "DisplayName";
        public const string XML_ATTRIBUTE_TABLE_ID = "TableId";
        public const string XML_ATTRIBUTE_KEY = "Key";
        public const string XML_ATTRIBUTE_VALUE = "Value";

        // Value type
        public const string XML_ATTRIBUTE_GRID = "Grid";
        public const string XML_ATTRIBUTE_TEXT = "Text";
        public const string XML_ATTRIBUTE_IMAGE = "Image";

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

        // Value type
        public const string XML_ELEMENT_CUSTOM_CONTROL_GRID = "CustomControlGrid";
        public const string XML_ELEMENT_CUSTOM_CONTROL_TEXT = "CustomControlText";
        public const string XML_ELEMENT_CUSTOM_CONTROL_IMAGE = "CustomControlImage";
        public const string XML_ELEMENT_POSSIBLE_VALUE = "PossibleValue";
        public const string XML_ELEMENT_CUSTOM_CONTROL_VALUE = "CustomControlValue";
        public const string XML_ELEMENT_ENTRY = "Entry";

        #endregion

        #region Custom Template

        /// <summary>
        /// If MoveToContent finds no element, for example at the end of input, an empty
        /// CustomTemplate is returned and nothing is consumed.
        /// </summary>
        public CustomTemplate ReadCustomTemplate(XmlReader reader)
        {
            var template = new CustomTemplate();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read empty element flag before advancing the cursor.
                var isEmpty = reader.IsEmptyElement;
                
                template.Id = reader[XML_ATTRIBUTE_ID];
                template.Name = reader[XML_ATTRIBUTE_NAME];
                template.Type = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], CustomTemplateType.NA);
                template.LastUpdatedDate = FormatUtil.TryParseDateTime(reader[XML_ATTRIBUTE_LAST_UPDATED_DATE], DateUtil.StandardFormat);

                // A missing or empty Id attribute is replaced with RandomUtil.GetGUID, so a
                // template read without an Id still gets one.
                if (string.IsNullOrEmpty(template.Id))
                    template.Id = RandomUtil.GetGUID();

                // For a self-closing element such as <CustomTemplate/>, ReadStartElement consumes
                // the whole element, so the body loop and ReadEndElement are guarded by isEmpty;
                // calling ReadEndElement there would hit the parent's end tag instead.
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // MoveToContent skips whitespace and comments; the loop ends at the first
                    // content node that is not an element, normally this element's end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CUSTOM_CONTROL)
                        {
                            var customControl = ReadCustomControl(reader);

                            // ReadCustomControl has already consumed the element, so continue just
                            // drops it: a control with no Name, or with a Name already in the
                            // dictionary, is discarded and the first occurrence wins. Example: two
                            // controls named "A" leave only the first.
                            if (string.IsNullOrEmpty(customControl.Name) || template.CustomControls.ContainsKey(customControl.Name))
                                continue;

                            template.CustomControls.Add(customControl.Name,customControl);
                        }
                        else
                        {
                            // Skip moves past the unrecognised element and all its descendants, so
                            // the cursor stays at sibling level.
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return template;
        }

        /// <summary>
        /// Reads a CustomControl element and its grid, text and image children in document order,
        /// then rewrites every child's Group label from a resource string; if no element is found,
        /// an empty CustomControl is returned.
        /// </summary>
        public CustomControl ReadCustomControl(XmlReader reader)
        {
            var customControl = new CustomControl();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read empty element flag before advancing the cursor.
                var isEmpty = reader.IsEmptyElement;
                
                customControl.Name = reader[XML_ATTRIBUTE_NAME];
                customControl.Type = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], CustomControlType.Text);

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CUSTOM_CONTROL_GRID)
                        {
                            var grid = ReadCustomControlGrid(reader);
                            customControl.Controls.Add(grid);
                        }
                        else if (reader.LocalName == XML_ELEMENT_CUSTOM_CONTROL_TEXT)
                        {
                            var text = ReadCustomControlText(reader);
                            customControl.Controls.Add(text);
                        }
                        else if (reader.LocalName == XML_ELEMENT_CUSTOM_CONTROL_IMAGE)
                        {
                            var image = ReadCustomControlImage(reader);
                            customControl.Controls.Add(image);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // The relabelling runs only after all children are read, because the choice
                // depends on how many distinct Group values the whole set has.
                if (customControl.ContainsControl)
                {
                    // More than one distinct Group: each child's group number is put into the
                    // lblCustomControlGroupName format. Example: children with Group "1", "1", "2"
                    // give two distinct values, so each gets the format applied to its own number.
                    // With one distinct value, every child gets the same
                    // lblCustomControlGroupDefaultName text and the number is overwritten.
                    if (customControl.Controls.Distinct(entry => entry.Group).Count() > 1)
                    {
                        foreach (var entry in customControl.Controls)
                        {
                            entry.Group = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblCustomControlGroupName"), entry.Group);
                        }
                    }
                    else
                    {
                        foreach (var entry in customControl.Controls)
                        {
                            entry.Group = ResourceUtil.GetResource(Resource.ResourceManager, "lblCustomControlGroupDefaultName");
                        }
                    }
                }
            }

            return customControl;
        }

        /// <summary>
        /// Reads a CustomControlGrid element's layout attributes and its CustomColumn children in
        /// document order.
        /// </summary>
        public CustomControlGrid ReadCustomControlGrid(XmlReader reader)
        {
            var grid = new CustomControlGrid();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read empty element flag before advancing the cursor.
                var isEmpty = reader.IsEmptyElement;
                grid.Sequence = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SEQUENCE]);
                // Group is passed through TryParseInt and stored as the text of the resulting
                // number; ReadCustomControl later compares these strings to count distinct groups.
                grid.Group = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_GROUP]).ToString();
                grid.Visible = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_VISIBLE], true);
                grid.Printed = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PRINTED], true);
                grid.Name = reader[XML_ATTRIBUTE_NAME];
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // CustomColumns is only replaced with a new list when the element has content;
                    // for <CustomControlGrid/> it keeps whatever the constructor set.
                    grid.CustomColumns = new List<CustomColumn>();
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CUSTOM_COLUMN)
                        {
                            var column = ReadCustomColumn(reader);
                            grid.CustomColumns.Add(column);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return grid;
        }

        /// <summary>
        /// Reads one CustomColumn element, with its display and type attributes and its
        /// PossibleValue children collected as key/value pairs.
        /// </summary>
        public CustomColumn ReadCustomColumn(XmlReader reader)
        {
            var column = new CustomColumn();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read empty element flag before advancing the cursor.
                var isEmpty = reader.IsEmptyElement;

                column.Sequence = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SEQUENCE]);
                column.Visible = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_VISIBLE], true);
                column.Printed = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PRINTED], true);
                column.Name = reader[XML_ATTRIBUTE_NAME];
                column.DisplayName= reader[XML_ATTRIBUTE_DISPLAY_NAME];
                column.Type = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], CustomColumnType.Text);
                column.TableId = reader[XML_ATTRIBUTE_TABLE_ID];

                // A missing or empty DisplayName falls back to Name, so a column declared only
                // with Name="Qty" has DisplayName "Qty".
                if (string.IsNullOrEmpty(column.DisplayName))
                {
                    column.DisplayName = column.Name;
                }

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // As with the grid's columns, PossibleValues is only freshly created for
                    // elements that have content.
                    column.PossibleValues = new List<KeyValuePair<string, string>>();
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_POSSIBLE_VALUE)
                        {
                            var possibleValue = ReadCustomColumnPossibleValue(reader);
                            // The helper returns null for a PossibleValue without a Key; such
                            // entries are consumed but not added. Duplicate keys are all kept,
                            // since this is a list rather than a dictionary.
                            if (possibleValue != null)
                            {
                                column.PossibleValues.Add(possibleValue.Value);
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

            return column;
        }

        /// <summary>
        /// Reads only the layout attributes of a CustomControlText element; any child elements are
        /// consumed and ignored.
        /// </summary>
        public CustomControlText ReadCustomControlText(XmlReader reader)
        {
            var text = new CustomControlText();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read empty element flag before advancing the cursor.
                var isEmpty = reader.IsEmptyElement;
                text.Sequence = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SEQUENCE]);
                text.Group = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_GROUP]).ToString();
                text.Visible = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_VISIBLE], true);
                text.Printed = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PRINTED], true);
                text.Name = reader[XML_ATTRIBUTE_NAME];
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }

            return text;
        }

        /// <summary>
        /// Works like ReadCustomControlText but builds a CustomControlImage; child elements are
        /// consumed and ignored.
        /// </summary>
        public CustomControlImage ReadCustomControlImage(XmlReader reader)
        {
            var image = new CustomControlImage();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read empty element flag before advancing the cursor.
                var isEmpty = reader.IsEmptyElement;
                
                image.Sequence = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SEQUENCE]);
                image.Group = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_GROUP]).ToString();
                image.Visible = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_VISIBLE], true);
                image.Printed = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_PRINTED], true);
                image.Name = reader[XML_ATTRIBUTE_NAME];
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }

            return image;
        }

        #endregion

        #region Custom Template Values

        /// <summary>
        /// Reads a values container whose CustomControlValue children are dispatched by their Type
        /// attribute and stored in values.Values keyed by Name.
        /// </summary>
        public CustomControlValues ReadCustomControlValues(XmlReader reader)
        {
            var values = new CustomControlValues();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read empty element flag before advancing the cursor.
                var isEmpty = reader.IsEmptyElement;
                
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CUSTOM_CONTROL_VALUE)
                        {
                            // Type is read while the cursor is still on the CustomControlValue
                            // start tag, before the chosen reader consumes it; an unknown or
                            // missing Type leaves value null and the element is skipped.
                            var type = reader[XML_ATTRIBUTE_TYPE];
                            ICustomControlValue value = null;
                            switch (type)
                            {
                                case XML_ATTRIBUTE_GRID:
                                    value = ReadCustomControlValueGrid(reader);
                                    break;
                                case XML_ATTRIBUTE_TEXT:
                                    value = ReadCustomControlValueText(reader);
                                    break;
                                case XML_ATTRIBUTE_IMAGE:
                                    value = ReadCustomControlValueImage(reader);
                                    break;
                                default:
                                    reader.Skip();
                                    break;
                            }

                            // The first value for a Name wins; a later value with the same Name
                            // has already been consumed by its reader and is dropped.
                            if ((value != null) && !values.Values.ContainsKey(value.Name))
                            {
                                values.Values.Add(value.Name, value);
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

            return values;
        }

        /// <summary>
        /// Reads a grid value as a list of Entry rows, each built by
        /// ReadCustomControlValueGridCustomProperties; rows are appended in document order and are
        /// not de-duplicated.
        /// </summary>
        public CustomControlValueGrid ReadCustomControlValueGrid(XmlReader reader)
        {
            var value = new CustomControlValueGrid();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read empty element flag before advancing the cursor.
                var isEmpty = reader.IsEmptyElement;
                value.Name = reader[XML_ATTRIBUTE_NAME];
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ENTRY)
                        {
                            value.Entries.Add(ReadCustomControlValueGridCustomProperties(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return value;
        }

        public CustomControlValueText ReadCustomControlValueText(XmlReader reader)
        {
            var value = new CustomControlValueText();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read empty element flag before advancing the cursor.
                var isEmpty = reader.IsEmptyElement;
                value.Name = reader[XML_ATTRIBUTE_NAME];
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // ReadString returns the text content and leaves the cursor on the end tag for
                    // ReadEndElement. An element written with separate start and end tags and no
                    // text gives empty Text, while a self-closing element leaves Text unset.
                    value.Text = reader.ReadString();
                    reader.ReadEndElement();
                }
            }

            return value;
        }

        /// <summary>
        /// Mirrors ReadCustomControlValueText, storing the element's text content as FileName.
        /// </summary>
        public CustomControlValueImage ReadCustomControlValueImage(XmlReader reader)
        {
            var value = new CustomControlValueImage();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read empty element flag before advancing the cursor.
                var isEmpty = reader.IsEmptyElement;
                value.Name = reader[XML_ATTRIBUTE_NAME];
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    value.FileName = reader.ReadString();
                    reader.ReadEndElement();
                }
            }

            return value;
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Reads a PossibleValue element's Key and Value attributes. It returns null when Key is
        /// missing or empty, but it consumes the element either way, so the caller's loop moves on.
        /// Value may be null when its attribute is absent.
        /// </summary>
        private KeyValuePair<string, string>? ReadCustomColumnPossibleValue(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read empty element flag before advancing the cursor.
                var isEmpty = reader.IsEmptyElement;

                var key = reader[XML_ATTRIBUTE_KEY];
                var value = reader[XML_ATTRIBUTE_VALUE];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }

                // Key is checked only after the element is consumed, so rejecting an entry never
                // leaves the cursor inside it.
                if (!string.IsNullOrEmpty(key))
                {
                    return new KeyValuePair<string, string>(key, value);
                }
            }

            return null;
        }

        /// <summary>
        /// Builds one grid row from the attributes of an Entry element; child elements are consumed
        /// and ignored.
        /// </summary>
        private CustomControlValueGridEntry ReadCustomControlValueGridCustomProperties(XmlReader reader)
        {
            var entry = new CustomControlValueGridEntry();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read empty element flag before advancing the cursor.
                var isEmpty = reader.IsEmptyElement;
                // GetCustomProperties is called while the cursor is on the start tag, where the
                // attributes can be read, and before ReadStartElement moves past them; an empty
                // set is passed as its second argument.
                entry.CustomPropertyValues = XmlUtil.GetCustomProperties(reader,new HashSet<string>());
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }

            return entry;
        }
        #endregion
    }
}
