/*
 * Describes a server error as a ServiceFault with extra detail: the error type, the ECM provider
 * type and URL, the username and an optional exception value. ReadXml lets the base class read its
 * part first, then takes the extra fields from attributes of the same element and skips any
 * children. WriteXml writes the base part and then the same attributes. The exception value
 * travels as text and comes back as a DateTime when it parses in the standard date format, and as
 * a string otherwise.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    public class ServerFault : ServiceFault, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ERROR_TYPE = "ErrorType";
        public const string XML_ATTRIBUTE_PROVIDER_TYPE = "ProviderType";
        public const string XML_ATTRIBUTE_PROVIDER_URL = "ProviderUrl";
        public const string XML_ATTRIBUTE_USERNAME = "Username";
        public const string XML_ATTRIBUTE_EXCEPTION_VALUE = "ExceptionValue";

        #region Constructor

        public ServerFault()
        {
        }

        public ServerFault(string message, ServerExceptionType errorType)
            : base(message)
        {
            ErrorType = errorType;
        }

        public ServerFault(string message, ServerExceptionType errorType, ECMProviderType providerType, string providerUrl, string username)
            : base(message)
        {
            ErrorType = errorType;
            ProviderType = providerType;
            ProviderUrl = providerUrl;
            Username = username;
        }
        public ServerFault(string message, string stackTrace, ServerExceptionType errorType, ECMProviderType providerType, string providerUrl, string username, object exceptionValue)
            : base(message, stackTrace)
        {
            ErrorType = errorType;
            ProviderType = providerType;
            ProviderUrl = providerUrl;
            Username = username;
            ExceptionValue = exceptionValue;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the error type
        /// </summary>
        public ServerExceptionType ErrorType { get; set; }

        /// <summary>
        /// Gets or sets the ECM provider type
        /// </summary>
        public ECMProviderType ProviderType { get; set; }

        /// <summary>
        /// Gets or sets the ECM provider URL
        /// </summary>
        public string ProviderUrl { get; set; }

        /// <summary>
        /// Gets or sets the username
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the exception value
        /// </summary>
        public object ExceptionValue { get; set; }

        #endregion

        #region IXmlSerializable Method

        public override XmlSchema GetSchema()
        {
            return null;
        }
        /// <summary>
        /// Reads the value from an Xml document
        /// </summary>
        /// <param name="reader">Xml reader</param>
        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Taken before the reader moves, so a self-closing fault skips the child loop and
                // the end tag.
                var isEmpty = reader.IsEmptyElement;

                // Called before ReadStartElement; the attribute reads below expect the reader to
                // still be on this start element when it returns.
                base.ReadXml(reader);

                // Other and Nuxeo are passed to EnumUtil.TryParse as the values to use for a
                // missing or unrecognised attribute.
                ErrorType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_ERROR_TYPE], ServerExceptionType.Other);
                ProviderType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_PROVIDER_TYPE], ECMProviderType.Nuxeo);
                ProviderUrl = reader[XML_ATTRIBUTE_PROVIDER_URL];
                Username = reader[XML_ATTRIBUTE_USERNAME];
                // A missing or empty ExceptionValue attribute leaves ExceptionValue as it was,
                // null on a new instance.
                if (!string.IsNullOrEmpty(reader[XML_ATTRIBUTE_EXCEPTION_VALUE]))
                {
                    var valueAsDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_EXCEPTION_VALUE]);
                    // A parse result of DateTime.MinValue counts as not a date, so the raw text is
                    // kept; for example "42" written from an int comes back as the string "42".
                    ExceptionValue = valueAsDate != DateTime.MinValue ? valueAsDate : (object)reader[XML_ATTRIBUTE_EXCEPTION_VALUE];
                }


                // Read open document tag
                reader.ReadStartElement();

                if (!isEmpty)
                {

                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Child elements carry nothing for this type and are skipped, so
                        // ReadEndElement lands on this element's end tag.
                        reader.Skip();
                    }
                    // Read end
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes the value in an XML document.
        /// </summary>
        /// <param name="writer">XML writer</param>
        public override void WriteXml(XmlWriter writer)
        {
            // The base part is written first, onto the same element as the attributes below.
            base.WriteXml(writer);

            writer.WriteAttributeString(XML_ATTRIBUTE_ERROR_TYPE, ErrorType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_PROVIDER_TYPE, ProviderType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_PROVIDER_URL, ProviderUrl);
            writer.WriteAttributeString(XML_ATTRIBUTE_USERNAME, Username);
            if (ExceptionValue != null)
            {
                // Dates use DateUtil.StandardFormat so ReadXml can recognise them; every other
                // value is written through ToString.
                if (ExceptionValue is DateTime)
                {
                    writer.WriteAttributeString(XML_ATTRIBUTE_EXCEPTION_VALUE, ((DateTime)ExceptionValue).ToString(DateUtil.StandardFormat));
                }
                else
                {
                    writer.WriteAttributeString(XML_ATTRIBUTE_EXCEPTION_VALUE, ExceptionValue.ToString());
                }
            }
        }

        #endregion

    }
}
