/*
 * Name and value pair that XmlSerializer writes as an element with a name attribute and the value
 * as its text.
 */
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth3
{
    public class Property
    {
        public Property()
        {

        }

        public Property(string name, string value)
        {
            Name = name;
            Value = value;
        }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlText()]
        public string Value { get; set; }



    }

}
