/*
 * Describes who is calling and from where: user identity, machine id, application code and
 * version, and operating system name, architecture and language. All of these are strings that
 * travel as attributes of one XML element. The parameterless constructor fills every field from
 * the local machine and application, and the other two constructors let callers swap in identity
 * values. ReadXml overwrites all ten fields from the attributes, so locally gathered values never
 * survive deserialization. Usernames read from XML are folded to lower case.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.License.Interface
{
    public class CallContext : IXmlSerializable
    {
        #region Constants

        public const string XML_ATTRIBUTE_USERNAME = "Username";
        public const string XML_ATTRIBUTE_FIRST_NAME = "FirstName";
        public const string XML_ATTRIBUTE_LAST_NAME = "LastName";
        public const string XML_ATTRIBUTE_ORGANIZATION = "Organization";
        public const string XML_ATTRIBUTE_MACHINE_ID = "MachineId";
        public const string XML_ATTRIBUTE_APPLICATION_CODE = "ApplicationCode";
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_OS_NAME = "OsName";
        public const string XML_ATTRIBUTE_OS_ARCHITECTURE = "OsArchitecture";
        public const string XML_ATTRIBUTE_OS_LANGUAGE = "OsLanguage";

        #endregion

        #region Constructor

        /// <summary>
        /// Fills every field from the running environment. It also runs whenever CallParam creates
        /// a context to deserialize into, before ReadXml replaces each value.
        /// </summary>
        public CallContext()
        {
            Username = RegistrationUtil.FindEmail();
            FirstName = RegistrationUtil.FindFirstName();
            LastName = RegistrationUtil.FindLastName();
            Organization = RegistrationUtil.FindOrganization();
            MachineId = RegistrationUtil.GetMachineIdWithDate();
            ApplicationCode = ApplicationContext.Instance.ApplicationCode.ToString();
            Version = ApplicationContext.Instance.ApplicationVersion;

            OsName = SystemUtil.GetOperatingSystemFullName();
            OsArchitecture = ProcessorArchitectureUtil.GetDisplayName(SystemUtil.GetProcessorArchitecture());
            OsLanguage = SystemUtil.GetOperatingSystemLanguage();
        }

        /// <summary>
        /// Chains to the environment-filling constructor, then overwrites the four identity fields
        /// unconditionally, so a null argument here clears the locally gathered value.
        /// </summary>
        public CallContext(string username, string firstName, string lastName, string organization) : this()
        {
            Username = username;
            FirstName = firstName;
            LastName = lastName;
            Organization = organization;
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so without a source context the six
        /// non-identity fields stay null.
        /// </summary>
        public CallContext(CallContext context, string username, string firstName, string lastName, string organization)
        {
            if (context != null)
            {
                Username = context.Username;
                FirstName = context.FirstName;
                LastName = context.LastName;
                Organization = context.Organization;
                MachineId = context.MachineId;
                ApplicationCode = context.ApplicationCode;
                Version = context.Version;
                OsName = context.OsName;
                OsArchitecture = context.OsArchitecture;
                OsLanguage = context.OsLanguage;
            }

            // Identity arguments win only when non-null. Example: with context Username "u1", a
            // null username keeps "u1", while "u2" replaces it.
            Username = username ?? Username;
            FirstName = firstName ?? FirstName;
            LastName = lastName ?? LastName;
            Organization = organization ?? Organization;
        }

        #endregion

        #region Properties

        public string Username { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Organization { get; set; }
        public string MachineId { get; set; }
        public string ApplicationCode { get; set; }
        public string Version { get; set; }
        public string OsName { get; set; }
        public string OsArchitecture { get; set; }
        public string OsLanguage { get; set; }

        #endregion

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                // The XmlReader indexer returns null for an absent attribute, so each missing
                // attribute nulls its field instead of keeping the earlier value.
                Username = reader[XML_ATTRIBUTE_USERNAME];
                FirstName = reader[XML_ATTRIBUTE_FIRST_NAME];
                LastName = reader[XML_ATTRIBUTE_LAST_NAME];
                Organization = reader[XML_ATTRIBUTE_ORGANIZATION];
                MachineId = reader[XML_ATTRIBUTE_MACHINE_ID];
                ApplicationCode = reader[XML_ATTRIBUTE_APPLICATION_CODE];
                Version = reader[XML_ATTRIBUTE_VERSION];
                OsName = reader[XML_ATTRIBUTE_OS_NAME];
                OsArchitecture = reader[XML_ATTRIBUTE_OS_ARCHITECTURE];
                OsLanguage = reader[XML_ATTRIBUTE_OS_LANGUAGE];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // Child elements are not part of this type and are skipped.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }

                // The username is converted to lower case, except for the legacy "Administrator" value
                if (!string.IsNullOrEmpty(Username) && Username != "Administrator")
                {
                    // Uses the current culture's ToLower. Only the exact spelling "Administrator"
                    // is spared, so "ADMINISTRATOR" becomes "administrator".
                    Username = Username.ToLower();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes every field as an attribute under the same constant names that ReadXml looks
            // up. A round trip therefore keeps each value, apart from the username case folding.
            writer.WriteAttributeString(XML_ATTRIBUTE_USERNAME, Username);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIRST_NAME, FirstName);
            writer.WriteAttributeString(XML_ATTRIBUTE_LAST_NAME, LastName);
            writer.WriteAttributeString(XML_ATTRIBUTE_ORGANIZATION, Organization);
            writer.WriteAttributeString(XML_ATTRIBUTE_MACHINE_ID, MachineId);
            writer.WriteAttributeString(XML_ATTRIBUTE_APPLICATION_CODE, ApplicationCode);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            writer.WriteAttributeString(XML_ATTRIBUTE_OS_NAME, OsName);
            writer.WriteAttributeString(XML_ATTRIBUTE_OS_ARCHITECTURE, OsArchitecture);
            writer.WriteAttributeString(XML_ATTRIBUTE_OS_LANGUAGE, OsLanguage);
        }

        #endregion
    }
}
