/*
 * Holds the credentials and client identity sent with server calls: username, password, secure
 * code, application code, version and session id. The main constructor encrypts the password with
 * StringUtil.Encrypt and fills application code and version from ApplicationContext.Instance, and
 * DecryptPassword turns an encrypted value back to plain text. WriteXml puts every field into
 * attributes, while ReadXml accepts those attributes and also same-named child elements that
 * override them, then lower-cases the username. The copy constructor reuses an existing context
 * with a different username or password.
 */
using System.Xml.Schema;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    public class CallContext : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_USERNAME = "Username";
        public const string XML_ATTRIBUTE_PASSWORD = "Password";
        public const string XML_ATTRIBUTE_SECURE_CODE = "SecureCode";
        public const string XML_ATTRIBUTE_APPLICATION_CODE = "ApplicationCode";
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_SESSION_ID = "SessionId";
        public const string XML_ELEMENT_USERNAME = "Username";
        public const string XML_ELEMENT_PASSWORD = "Password";
        public const string XML_ELEMENT_SECURE_CODE = "SecureCode";
        public const string XML_ELEMENT_APPLICATION_CODE = "ApplicationCode";
        public const string XML_ELEMENT_VERSION = "Version";
        public const string XML_ELEMENT_SESSION_ID = "SessionId";

        #region Constructor

        public CallContext()
        {
        }

        public CallContext(string username, string password, string secureCode, int sessionId)
        {
            Username = username;
            // The password is held encrypted from construction on, so DecryptPassword must run
            // before the plain value can be used.
            Password = StringUtil.Encrypt(password);
            SecureCode = secureCode;
            SessionId = sessionId;
            // Application code and version come from the running application rather than from the
            // caller.
            ApplicationCode = ApplicationContext.Instance.ApplicationCode.ToString();
            Version = ApplicationContext.Instance.ApplicationVersion;
        }

        public CallContext(CallContext context, string username, string password)
        {
            // With a null context every copied field stays null, and only the given username and
            // password are set.
            if (context != null)
            {
                Username = context.Username;
                Password = context.Password;
                SecureCode = context.SecureCode;
                ApplicationCode = context.ApplicationCode;
                Version = context.Version;
            }
            // A null argument keeps the copied value; for example new CallContext(ctx, "bob",
            // null) keeps ctx.Password and replaces the username. The password argument is stored
            // as given, with no call to StringUtil.Encrypt.
            Username = username != null ? username : Username;
            Password = password != null ? password : Password;
        }

        #endregion

        #region properties
        /// <summary>
        /// Gets or sets the username
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Get or sets the secure code
        /// </summary>
        public string SecureCode { get; set; }

        /// <summary>
        /// Gets or sets the application code
        /// </summary>
        public string ApplicationCode { get; set; }

        /// <summary>
        /// Gets or sets the version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets and sets session ID
        /// </summary>
        public int SessionId { get; set; }

        #endregion

        #region Method

        public void DecryptPassword()
        {
            // Decrypt password
            if (!string.IsNullOrEmpty(Password) && Password.EndsWith("="))
            {
                Password = StringUtil.Decrypt(Password);
            }
        }
        #endregion

        #region IXmlSerializable Method

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the value from an Xml document
        /// </summary>
        /// <param name="reader">Xml reader</param>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Taken before ReadStartElement, because a self-closing element has no children or
                // end tag to read.
                var isEmpty = reader.IsEmptyElement;
                // Attributes are read first, and any matching child element further down
                // overwrites the value taken here. The element-name constants serve as attribute
                // names, and their strings match the attribute constants.
                Username = reader[XML_ELEMENT_USERNAME];
                Password = reader[XML_ELEMENT_PASSWORD];
                SecureCode = reader[XML_ELEMENT_SECURE_CODE];
                ApplicationCode = reader[XML_ELEMENT_APPLICATION_CODE];
                Version = reader[XML_ELEMENT_VERSION];
                SessionId = FormatUtil.TryParseInt(reader[XML_ELEMENT_SESSION_ID]);

                // Read open document tag
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_USERNAME)
                        {
                            var username = reader.ReadElementString();
                            // A Username element always leaves Username non-null, empty when the
                            // element has no text.
                            Username = !string.IsNullOrEmpty(username) ? username : string.Empty;
                        }
                        else if (reader.LocalName == XML_ELEMENT_PASSWORD)
                        {
                            Password = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_SECURE_CODE)
                        {
                            SecureCode = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_APPLICATION_CODE)
                        {
                            ApplicationCode = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_VERSION)
                        {
                            Version = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_SESSION_ID)
                        {
                            SessionId = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    // Read end
                    reader.ReadEndElement();
                }

                // Runs after both attributes and children are read, so a username from either
                // source is lower-cased. Only the exact value "Administrator" keeps its case, so
                // "Bob" becomes "bob" and "ADMINISTRATOR" becomes "administrator".
                if (!string.IsNullOrEmpty(Username) && Username != "Administrator")
                    Username = Username.ToLower();
            }
        }
        /// <summary>
        /// Writes the value in an XML document.
        /// </summary>
        /// <param name="writer">XML writer</param>
        public void WriteXml(XmlWriter writer)
        {
            // Only attributes are written, on the caller's element, so a round trip goes through
            // the attribute reads in ReadXml. The password is written as currently stored,
            // encrypted or not.
            writer.WriteAttributeString(XML_ATTRIBUTE_USERNAME, Username);
            writer.WriteAttributeString(XML_ATTRIBUTE_PASSWORD, Password);
            writer.WriteAttributeString(XML_ATTRIBUTE_SECURE_CODE, SecureCode);
            writer.WriteAttributeString(XML_ATTRIBUTE_APPLICATION_CODE, ApplicationCode);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            // Written as its decimal text and parsed back with FormatUtil.TryParseInt in ReadXml.
            writer.WriteAttributeString(XML_ATTRIBUTE_SESSION_ID, SessionId.ToString());
        }

        #endregion

    }
}
