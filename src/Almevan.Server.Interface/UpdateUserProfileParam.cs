using System.Xml;

namespace Almevan.Server.Interface
{
    /// <summary>
    /// Represents the arguments of the UpdateUserProfile method.
    /// </summary>
    public class UpdateUserProfileParam : CallParam
    {
        public const string XML_ATTRIBUTE_USERNAME = "Username";
        public const string XML_ATTRIBUTE_FIRST_NAME = "FirstName";
        public const string XML_ATTRIBUTE_LAST_NAME = "LastName";
        public const string XML_ATTRIBUTE_ORGANIZATION = "Organization";

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UpdateUserProfileParam class.
        /// </summary>
        public UpdateUserProfileParam()
        {
        }

        /// <summary>
        /// Initializes a new instance of the UpdateUserProfileParam class.
        /// </summary>
        /// <param name="context">The call context</param>
        /// <param name="username">The user whose profile is updated</param>
        /// <param name="firstName">The user first name</param>
        /// <param name="lastName">The user last name</param>
        /// <param name="organization">The user organization</param>
        public UpdateUserProfileParam(CallContext context, string username, string firstName, string lastName, string organization)
            : base(context)
        {
            Username = username;
            FirstName = firstName;
            LastName = lastName;
            Organization = organization;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the user whose profile is updated.
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Gets the user first name.
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets the user last name.
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Gets the user organization.
        /// </summary>
        public string Organization { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the name of the method.
        /// </summary>
        public override string GetName()
        {
            return "UpdateUserProfile";
        }

        /// <summary>
        /// Gets the parameter of the method.
        /// </summary>
        public override string GetParameters()
        {
            return string.Format("Username={0};FirstName={1};LastName={2};Organization={3}", Username, FirstName, LastName, Organization);
        }

        /// <summary>
        /// Reads the item from an XmlReader.
        /// </summary>
        /// <param name="reader">The XmlReader from which to read.</param>
        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool wasEmpty = reader.IsEmptyElement;

                Username = reader[XML_ATTRIBUTE_USERNAME];
                FirstName = reader[XML_ATTRIBUTE_FIRST_NAME];
                LastName = reader[XML_ATTRIBUTE_LAST_NAME];
                Organization = reader[XML_ATTRIBUTE_ORGANIZATION];

                reader.ReadStartElement();

                if (!wasEmpty)
                {
                    base.ReadXml(reader);

                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The XmlWriter stream to which the object is serialized. </param>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_USERNAME, Username);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIRST_NAME, FirstName);
            writer.WriteAttributeString(XML_ATTRIBUTE_LAST_NAME, LastName);
            writer.WriteAttributeString(XML_ATTRIBUTE_ORGANIZATION, Organization);

            base.WriteXml(writer);
        }

        #endregion
    }
}
