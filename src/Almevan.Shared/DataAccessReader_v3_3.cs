/*
 * Reads a connection element whose parameters appear as nested Parameter elements, each with Name,
 * Value, IsRequired and ContainsSensibleInformation attributes. ReadDataAccessConnection reads the
 * connection attributes, then hands each Parameter child to ReadDataAccessConnectionParameter and
 * appends the result in document order; other children are skipped. Argument reading returns an
 * empty object without moving the reader.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;

namespace Almevan.Shared
{
    /// <summary>
    /// Reader for Data Access 3.3
    /// </summary>
    public class DataAccessReader_v3_3 : IDataAccessReader
    {

        #region Constants

        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_VALUE = "Value";
        public const string XML_ATTRIBUTE_IS_REQUIRED = "IsRequired";
        public const string XML_ATTRIBUTE_CONTAINS_SENSIBLE_INFORMATION = "ContainsSensibleInformation";

        public const string XML_ELEMENT_PARAMETER = "Parameter";


        #endregion

        #region Database Connection Reader

        /// <summary>
        /// Reads a  Data Access Connection
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public DataAccessConnection ReadDataAccessConnection(XmlReader reader)
        {
            var connection = new DataAccessConnection();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read empty element flag before advancing the cursor.
                var isEmpty = reader.IsEmptyElement;

                connection.Version = reader[XML_ATTRIBUTE_VERSION];
                connection.Id = reader[XML_ATTRIBUTE_ID];
                connection.Name = reader[XML_ATTRIBUTE_NAME];
                connection.Type = reader[XML_ATTRIBUTE_TYPE];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Parameters are appended without checking Name, so duplicate or unnamed
                        // parameters are all kept.
                        if (reader.LocalName == XML_ELEMENT_PARAMETER)
                        {
                            var parameter = ReadDataAccessConnectionParameter(reader);

                            connection.Parameters.Add(parameter);

                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return connection;
        }

        /// <summary>
        /// Reads a  Data Access Connection Parameter
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public DataAccessConnectionParameter ReadDataAccessConnectionParameter(XmlReader reader)
        {
            var parameter = new DataAccessConnectionParameter();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read empty element flag before advancing the cursor.
                var isEmpty = reader.IsEmptyElement;

                parameter.Name = reader[XML_ATTRIBUTE_NAME];
                parameter.Value = reader[XML_ATTRIBUTE_VALUE];
                parameter.IsRequired = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_REQUIRED]);
                parameter.ContainsSensibleInformation = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_CONTAINS_SENSIBLE_INFORMATION]);

                // Children of a Parameter carry no data here; they are consumed only so that
                // ReadEndElement lands on this element's end tag and the caller's loop resumes at
                // the next sibling.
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

            return parameter;
        }

        /// <summary>
        /// Reads a  Data Access Connection Argument
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public DataAccessConnectionArgument ReadDataAccessConnectionArgument(XmlReader reader)
        {
            // Neither reads nor moves the reader; the caller gets a default argument and must move
            // past the element itself.
            return new DataAccessConnectionArgument();
        }

        #endregion
    }
}
