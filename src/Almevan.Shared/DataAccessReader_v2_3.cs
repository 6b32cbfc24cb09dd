/*
 * Reads a connection element in an attribute-based layout and maps its fixed attributes onto the
 * generic parameter list of DataAccessConnection. ReadDataAccessConnection adds one parameter per
 * non-empty attribute, then scans the children for Query elements, which become a Query parameter
 * only when the type is Custom. The parameter and argument readers return empty objects and do not
 * touch the reader.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;

namespace Almevan.Shared
{
    public class DataAccessReader_v2_3 : IDataAccessReader
    {

        #region Constants

        /// <summary>
        /// The XML_ATTRIBUTE constants are the attribute names read from the element; the PARAMETER
        /// constants are the names given to the parameters built from them.
        /// </summary>
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
        public const string XML_ATTRIBUTE_SERVICE_URL = "ServierUrl";
        public const string XML_ATTRIBUTE_SERVICE_USERNAME = "ServerUsername";
        public const string XML_ATTRIBUTE_SERVICE_PASSWORD = "ServicePassword";

        public const string XML_ELEMENT_QUERY = "Query";

        public const string CUSTOM_DATA_SOURCE_PROVIDER = "Custom";
        public const string PARAMETER_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
        public const string PARAMETER_URL = "Url";
        public const string PARAMETER_USERNAME = "Username";
        public const string PARAMETER_PASSWORD = "Password";
        public const string PARAMETER_QUERY = "Query";

        #endregion

        #region Database Connection Reader

        /// <summary>
        /// Reads a Data Access Connection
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

                //Parameters initially supported
                if (!string.IsNullOrEmpty(reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME]))
                {
                    // An attribute becomes a parameter only when present and non-empty, so the
                    // list length varies. Example: a connection with only DatabaseConnectionName
                    // and ServierUrl set yields two parameters, in the order checked here.
                    connection.Parameters.Add(new DataAccessConnectionParameter(
                                                                                PARAMETER_DATABASE_CONNECTION_NAME,
                                                                                reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME]));
                }
                if (!string.IsNullOrEmpty(reader[XML_ATTRIBUTE_SERVICE_URL]))
                {
                    connection.Parameters.Add(new DataAccessConnectionParameter(
                                                                                PARAMETER_URL,
                                                                                reader[XML_ATTRIBUTE_SERVICE_URL]));
                }
                if (!string.IsNullOrEmpty(reader[XML_ATTRIBUTE_SERVICE_USERNAME]))
                {
                    connection.Parameters.Add(new DataAccessConnectionParameter(
                                                                                PARAMETER_USERNAME,
                                                                                reader[XML_ATTRIBUTE_SERVICE_USERNAME]));
                }
                if (!string.IsNullOrEmpty(reader[XML_ATTRIBUTE_SERVICE_PASSWORD]))
                {
                    // The password parameter is the only one built with the four-argument
                    // constructor, passing true for both extra arguments.
                    connection.Parameters.Add(new DataAccessConnectionParameter(
                                                                                PARAMETER_PASSWORD,
                                                                                reader[XML_ATTRIBUTE_SERVICE_PASSWORD],
                                                                                true,
                                                                                true));
                }


                // All attributes are read before ReadStartElement moves the cursor off the start
                // tag.
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_QUERY)
                        {
                            // ReadElementString consumes the whole Query element, end tag
                            // included, so the loop next sees the following sibling. The text is
                            // read even for non-Custom types and then discarded.
                            var query = reader.ReadElementString();
                            // Type is compared case-sensitively with "Custom"; under a Custom
                            // connection, each Query element adds its own parameter.
                            if (connection.Type == CUSTOM_DATA_SOURCE_PROVIDER)
                            {
                                connection.Parameters.Add(new DataAccessConnectionParameter(
                                                                                            PARAMETER_QUERY,
                                                                                            query));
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

            return connection;
        }

        /// <summary>
        /// Reads a Data Access Connection Parameter
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public DataAccessConnectionParameter ReadDataAccessConnectionParameter(XmlReader reader)
        {
            // Returns a new empty parameter and leaves the reader where it is, so the caller must
            // move past the element itself.
            return new DataAccessConnectionParameter();
        }

        /// <summary>
        /// Reads a Data Access Connection Argument
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public DataAccessConnectionArgument ReadDataAccessConnectionArgument(XmlReader reader)
        {
            // Like the parameter method, this neither reads nor moves the reader and returns a
            // default argument.
            return new DataAccessConnectionArgument();
        }


        #endregion
    }
}
