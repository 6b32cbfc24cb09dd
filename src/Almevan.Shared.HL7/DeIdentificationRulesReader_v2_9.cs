/*
 * Parses a version 2.9 de-identification rules XML document into a DeIdentificationRules object.
 * The root's DataElement children become DeIdentificationField entries and its DataTypeElement
 * children become DeIdentificationDataType entries; other children are skipped. The Generator's
 * format comes straight from a Format attribute on each rule element rather than from Variable
 * Prefix and Suffix attributes. Each Variable child is passed whole to
 * GeneratorReaderUtil.ReadVariable.
 */
using System.Xml;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Defines a reader for the De-Identifications V2.9 files
    /// </summary>
    public class DeIdentificationRulesReader_v2_9 : IDeIdentificationRulesReader
    {
        #region Constants

        /// <summary>
        /// Attribute names: Format is read from both DataElement and DataTypeElement, and Segment,
        /// Field, SubComponent and IsId only from DataElement.
        /// </summary>
        public static string XML_ATTRIBUTE_ENABLED = "Enabled";
        public static string XML_ATTRIBUTE_DATA_TYPE = "DataType";
        public static string XML_ATTRIBUTE_SEGMENT = "Segment";
        public static string XML_ATTRIBUTE_FIELD = "Field";
        public static string XML_ATTRIBUTE_COMPONENT = "Component";
        public static string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
        public static string XML_ATTRIBUTE_IS_ID = "IsId";
        public static string XML_ATTRIBUTE_FORMAT = "Format";

        /// <summary>
        /// Matched against LocalName, so a namespace prefix on a tag does not affect matching.
        /// </summary>
        public static string XML_ELEMENT_DATA_ELEMENT = "DataElement";
        public static string XML_ELEMENT_DATA_TYPE_ELEMENT = "DataTypeElement";
        public static string XML_ELEMENT_VARIABLE = "Variable";

        #endregion

        #region IDeIdentificationReader Members
        
        /// <summary>
        /// Reads the Deserializes a <see cref="DeIdentificationRules"/>
        /// </summary>
        /// <param name="reader">The reader to use to deserializes the instance.</param>
        public DeIdentificationRules ReadDeIdentificationRules(XmlReader reader)
        {
            DeIdentificationRules results = new DeIdentificationRules();

            // With no element in the document the empty rules object is returned; a self-closing
            // root gives the same empty result once ReadStartElement consumes it.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, after which the reader has left the start tag.
                var isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Reads the Data-Elements
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // The sub-readers consume the entire child, so each pass of the loop
                        // starts on the next sibling, and the loop ends at the root's end tag,
                        // which is consumed below.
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

                    reader.ReadEndElement();
                }
            }

            return results;
        }

        /// <summary>
        /// Reads the Deserializes a <see cref="DeIdentificationField"/>
        /// </summary>
        /// <param name="reader">The reader to use to deserializes the instance.</param>
        public DeIdentificationField ReadDeIdentificationField(XmlReader reader)
        {
            DeIdentificationField deIdentificationField = new DeIdentificationField();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // All attributes, Format included, are read before ReadStartElement moves the
                // reader off the tag; absent ones come back null, and the integer ones pass -1 to
                // TryParseInt as the fallback.
                deIdentificationField.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                deIdentificationField.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                deIdentificationField.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], -1);
                deIdentificationField.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
                deIdentificationField.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);
                deIdentificationField.IsId = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_ID]);
                // Assigned even when the attribute is missing, so Generator.Format is then null
                // rather than any value it had before.
                deIdentificationField.Generator.Format = reader[XML_ATTRIBUTE_FORMAT];
                
                var isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();               

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_VARIABLE)
                        {
                            // ReadVariable must advance the reader past the Variable element for
                            // this loop to make progress; Prefix and Suffix are not read in this
                            // version.
                            var var = GeneratorReaderUtil.ReadVariable(reader);
                            deIdentificationField.Generator.Variables.Add(var);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    // Not reached for a self-closing DataElement, which has no end tag.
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
            DeIdentificationDataType deIdentificationDataType = new DeIdentificationDataType();

            // The element name is also checked here. On anything other than a DataTypeElement
            // nothing is consumed and a default instance is returned, so a direct caller must
            // advance the reader itself. Calls from ReadDeIdentificationRules always match.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_DATA_TYPE_ELEMENT)
            {
               deIdentificationDataType.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
               deIdentificationDataType.DataType = reader[XML_ATTRIBUTE_DATA_TYPE];
               deIdentificationDataType.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
               // Like the field's Format, this is null when the attribute is absent.
               deIdentificationDataType.Generator.Format = reader[XML_ATTRIBUTE_FORMAT];
               
               var isEmptyElement = reader.IsEmptyElement;
               reader.ReadStartElement();

               if (!isEmptyElement)
               {
                   while (reader.MoveToContent() == XmlNodeType.Element)
                   {
                       if (reader.LocalName == XML_ELEMENT_VARIABLE)
                       {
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
