/*
 * Parses a version 2.8 de-identification rules XML document into a DeIdentificationRules object.
 * ReadDeIdentificationRules walks the children of the root element. It hands each DataElement to
 * ReadDeIdentificationField and each DataTypeElement to ReadDeIdentificationDataType, and skips
 * any other child. Those two methods copy the element's attributes into the rule, then add its
 * nested Variable elements to the rule's Generator. The Generator's format is built from each
 * Variable's Prefix and Suffix attributes. Each method consumes the element it starts on, so the
 * caller's loop can go on to the next sibling.
 */
using System.Xml;
using Almevan.Shared.Util;
using System;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Defines a reader for the De-Identifications V2.8 files
    /// </summary>
    public class DeIdentificationRulesReader_v2_8 : IDeIdentificationRulesReader
    {
        #region Constants

        /// <summary>
        /// Attribute names: Segment, Field, SubComponent and IsId are read only from DataElement
        /// tags, DataType only from DataTypeElement tags, and Enabled and Component from both.
        /// </summary>
        public static String XML_ATTRIBUTE_ENABLED = "Enabled";
        public static String XML_ATTRIBUTE_DATA_TYPE = "DataType";
        public static String XML_ATTRIBUTE_SEGMENT = "Segment";
        public static String XML_ATTRIBUTE_FIELD = "Field";
        public static String XML_ATTRIBUTE_COMPONENT = "Component";
        public static String XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
        public static String XML_ATTRIBUTE_IS_ID = "IsId";

        /// <summary>
        /// Element names compared with LocalName: DataElement and DataTypeElement are the rule
        /// children of the root, and Variable is a child of each rule; any other name is skipped.
        /// </summary>
        public static String XML_ELEMENT_DATA_ELEMENT = "DataElement";
        public static String XML_ELEMENT_DATA_TYPE_ELEMENT = "DataTypeElement";
        public static String XML_ELEMENT_VARIABLE = "Variable";

        #endregion

        #region IDeIdentificationReader Members

        /// <summary>
        /// Reads the Deserializes a <see cref="DeIdentificationRules"/>
        /// </summary>
        /// <param name="reader">The reader to use to deserializes the instance.</param>
        public DeIdentificationRules ReadDeIdentificationRules(XmlReader reader)
        {
            // If the document holds no element, for example only whitespace or comments, this
            // empty instance is returned as is.
            DeIdentificationRules results = new DeIdentificationRules();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Must be captured before ReadStartElement moves off the tag; a self-closing root
                // such as <Rules/> has no end tag, so ReadEndElement must not run for it.
                bool isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Reads the Data-Elements
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Each branch relies on the called reader consuming the whole child
                        // element, so the next MoveToContent lands on the following sibling or on
                        // the root's end tag, which ends the loop.
                        if (reader.LocalName == XML_ELEMENT_DATA_ELEMENT)
                        {
                            results.Fields.Add(this.ReadDeIdentificationField(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATA_TYPE_ELEMENT)
                        {
                            results.DataTypes.Add(this.ReadDeIdentificationDataType(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    // The loop also stops on text between the children, and ReadEndElement throws
                    // an XmlException when the reader is not on an end tag.
                    reader.ReadEndElement();
                }
            }

            return results;
        }

        /// <summary>
        /// Deserializes a <see cref="DeIdentificationField"/>
        /// </summary>
        /// <param name="reader">The reader to use to deserializes the instance.</param>
        public DeIdentificationField ReadDeIdentificationField(XmlReader reader)
        {
            DeIdentificationField deIdentificationField = new DeIdentificationField();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Attributes are read through the indexer while the reader is still on the start
                // tag; a missing attribute yields null, and the numeric ones pass -1 to
                // TryParseInt as the fallback.
                deIdentificationField.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                deIdentificationField.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                deIdentificationField.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], -1);
                deIdentificationField.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
                deIdentificationField.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);
                deIdentificationField.IsId = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_ID]);
                
                // Checks for variables
                bool isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();

                // A self-closing DataElement was fully consumed by ReadStartElement, so it has no
                // variables and no end tag to read.
                if (!isEmptyElement)
                {
                    // Reads the Variables
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_VARIABLE)
                        {
                            // Prefix and Suffix are taken while the reader is still on the
                            // Variable start tag, before the reader is handed to ReadVariable.
                            string prefix = reader["Prefix"];
                            string suffix = reader["Suffix"];

                            // Checks for a format to set in the generator
                            string format = String.Format("{0}{{0}}{1}", prefix, suffix);
                            // String.Format writes null arguments as empty text and {{0}} as a
                            // literal {0}: Prefix "ID-" with no Suffix gives "ID-{0}", and neither
                            // gives exactly "{0}", which leaves the Generator's format unchanged.
                            // With several Variables, the last one that has a Prefix or Suffix
                            // sets the format.
                            if(format != "{0}")
                            {
                                deIdentificationField.Generator.Format = format; 
                            }

                            // BUG #819 : First read the variable so that the field DataType does not overide the var's value
                            var var = GeneratorReaderUtil.ReadVariable(reader);

                            // The loop depends on ReadVariable moving the reader past the Variable
                            // element; otherwise MoveToContent would stop on the same element
                            // again.
                            deIdentificationField.Generator.Variables.Add(var);                               
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return deIdentificationField;
        }

        /// <summary>
        /// Deserializes a <see cref="DeIdentificationDataType"/>
        /// </summary>
        /// <param name="reader">The reader to use to deserializes the instance.</param>
        public DeIdentificationDataType ReadDeIdentificationDataType(XmlReader reader)
        {
            // Same steps as ReadDeIdentificationField, but the element carries only the Enabled,
            // DataType and Component attributes.
            DeIdentificationDataType deIdentificationDataType = new DeIdentificationDataType();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                deIdentificationDataType.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                deIdentificationDataType.DataType = reader[XML_ATTRIBUTE_DATA_TYPE];
                deIdentificationDataType.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);

                // Checks for variables
                bool isEmptyElement = reader.IsEmptyElement;
                // Must come after the attribute reads, because once ReadStartElement runs the
                // indexer no longer refers to this element's attributes.
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_VARIABLE)
                        {
                            string prefix = reader["Prefix"];
                            string suffix = reader["Suffix"];

                            // Checks for a format to set in the generator
                            string format = String.Format("{0}{{0}}{1}", prefix, suffix);
                            // Same rule as for fields: a Suffix of "-X" alone gives "{0}-X", and
                            // only a Variable with neither attribute leaves the format as it was.
                            if (format != "{0}")
                            {
                                deIdentificationDataType.Generator.Format = format;
                            }
                            
                            // BUG #819 : First read the variable so that the dataType does not overide the var's value
                            var var = GeneratorReaderUtil.ReadVariable(reader);

                            deIdentificationDataType.Generator.Variables.Add(var);                               
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the DataTypeElement end tag so the caller continues at the next
                    // sibling.
                    reader.ReadEndElement();
                }
            }

            return deIdentificationDataType;
        }

        #endregion
    }
}
