/*
 * Holds a named, typed connection description with an identifier and two lazily created lists, one
 * of parameters and one of arguments, and converts it to and from XML. Each list is allocated only
 * when its property getter is first read, so the Contains checks test the backing field first to
 * avoid creating empty lists. Copying goes through CopyProperties, which builds new parameter and
 * argument objects, while Update only hands over the other connection's list references. Reading
 * XML passes parsing to DataAccessReaderUtil and copies the result in; writing emits attributes
 * and then the child lists, with arguments written only on request.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    public class DataAccessConnection : IXmlSerializable
    {
        /// <summary>
        /// Written as the Version attribute on every save, whatever the Version property holds.
        /// </summary>
        public const string VERSION = "3.3";

        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ELEMENT_PARAMETER = "Parameter";
        public const string XML_ELEMENT_ARGUMENT = "Argument";

        /// <summary>
        /// Stays null until the Parameters getter or setter runs; ContainsParameter relies on that
        /// null to report no parameters without allocating.
        /// </summary>
        private List<DataAccessConnectionParameter> _parameters = null;
        private List<DataAccessConnectionArgument> _arguments = null;

        public DataAccessConnection()
        {
            // Each new connection gets a fresh identifier; the copy constructor and ReadXml
            // overwrite it with the source's Id.
            Id = RandomUtil.GetGUID();
        }
        public DataAccessConnection(string name, string type) : this()
        {
            Name = name;
            Type = type;
        }
        public DataAccessConnection(DataAccessConnection copy)
        {
            // Does not chain to the default constructor, so with a null copy every property,
            // including Id, stays null.
            CopyProperties(copy);
        }

        public string Version { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public List<DataAccessConnectionParameter> Parameters
        {
            get
            {
                if (_parameters == null)
                {
                    _parameters = new List<DataAccessConnectionParameter>();
                }
                return _parameters;
            }
            set
            {
                _parameters = value;
            }
        }
        public bool ContainsParameter
        {
            get
            {
                // Checks the field before the getter so that asking never creates the list; a list
                // that was set to empty also reports false.
                return _parameters != null && Parameters.Count > 0;
            }
        }
        public List<DataAccessConnectionArgument> Arguments
        {
            get
            {
                if (_arguments == null)
                {
                    _arguments = new List<DataAccessConnectionArgument>();
                }
                return _arguments;
            }
            set
            {
                _arguments = value;
            }
        }
        public bool ContainsArgument
        {
            get
            {
                return _arguments != null && Arguments.Count > 0;
            }
        }
        public bool AllRequiredParameterAndArgumentPopulated
        {
            get
            {
                // False when any required parameter or argument has a null or empty Value. For
                // example, one required parameter with Value "" and no arguments gives false,
                // while the same parameter with IsRequired false gives true.
                return !(ContainsParameter && Parameters.Any(p => p.IsRequired && string.IsNullOrEmpty(p.Value)) ||
                    (ContainsArgument && Arguments.Any(p => p.IsRequired && string.IsNullOrEmpty(p.Value))));
            }
        }

        public string GetParameterValue(string name)
        {
            // An empty string comes back when no parameter matches; a matching parameter whose
            // Value is null returns null.
            string result = string.Empty;

            // Names are compared with case-sensitive ordinal equality, and the first match wins if
            // names repeat.
            var parameter = ContainsParameter ? Parameters.FirstOrDefault(p => p.Name == name) : null;
            if (parameter != null)
            {
                result = parameter.Value;
            }

            return result;
        }
        public void SetParameterValue(string name, string value, bool isRequired, bool containsSensibleInformation)
        {
            // Updates the first parameter with this name in place, otherwise appends a new one, so
            // two calls with the same name leave one entry.
            var parameter = ContainsParameter ? Parameters.FirstOrDefault(p => p.Name == name) : null;
            if (parameter != null)
            {
                parameter.Value = value;
                parameter.IsRequired = isRequired;
                parameter.ContainsSensibleInformation = containsSensibleInformation;
            }
            else
            {
                parameter = new DataAccessConnectionParameter(name, value, isRequired, containsSensibleInformation);
                Parameters.Add(parameter);
            }
        }
        public void UpdateParameters(DataAccessConnection other)
        {
            if (other != null)
            {
                // Takes the other connection's list object itself, so later changes made through
                // either connection show in both. Reading other.Parameters also creates an empty
                // list on other if it had none.
                Parameters = other.Parameters;
            }
        }
        public void UpdateArguments(DataAccessConnection other)
        {
            if (other != null)
            {
                Arguments = other.Arguments;
            }
        }
        public void Update(DataAccessConnection other)
        {
            UpdateParameters(other);
            UpdateArguments(other);
        }

        private void CopyProperties(DataAccessConnection copy)
        {
            if (copy != null)
            {
                Version = copy.Version;
                Id = copy.Id;
                Name = copy.Name;
                Type = copy.Type;

                // Parameters and arguments are appended to any already present rather than
                // replacing them, and each is a new object, so the two connections share no
                // entries.
                if (copy.ContainsParameter)
                {
                    foreach (var parameter in copy.Parameters)
                    {
                        Parameters.Add(new DataAccessConnectionParameter(parameter));
                    }
                }
                if (copy.ContainsArgument)
                {
                    foreach (var argument in copy.Arguments)
                    {
                        Arguments.Add(new DataAccessConnectionArgument(argument));
                    }
                }
            }
        }
        public XmlSchema GetSchema()
        {
            return null;
        }
        public void ReadXml(XmlReader reader)
        {
            // MoveToContent skips whitespace and declarations; if the reader is not then on an
            // element, nothing is read and the object keeps its current values.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var copy = DataAccessReaderUtil.ReadDataAccessConnection(reader);
                // Because CopyProperties appends, reading into an instance that already has
                // parameters or arguments keeps those and adds the ones read.
                CopyProperties(copy);
            }
        }
        public void WriteXml(XmlWriter writer)
        {
            // The plain IXmlSerializable path leaves arguments out; callers that need them use the
            // overload with true.
            WriteXml(writer, false);
        }
        public void WriteXml(XmlWriter writer, bool writeArguments)
        {
            // Only attributes and child elements are written here; the caller opens and closes the
            // enclosing element, as DiagramImportSource does.
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Type);

            if (ContainsParameter)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_PARAMETER, Parameters);
            }
            if (writeArguments && ContainsArgument)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_ARGUMENT, Arguments);
            }
        }
    }
}
