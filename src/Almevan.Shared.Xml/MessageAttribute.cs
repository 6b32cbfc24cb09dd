/*
 * Holds one attribute of a message element as prefix, name and value together with its XPath. For
 * namespace declarations Message reads Prefix "xmlns" and the declared prefix from Name; a null
 * copy leaves all four values null.
 */
using System;

namespace Almevan.Shared.Xml
{
    public class MessageAttribute
    {
        public MessageAttribute()
        { 
        }

        public MessageAttribute(String prefix, String name, String value)
        {
            Prefix = prefix;
            Name = name;
            Value = value;
        }

        public MessageAttribute(MessageAttribute copy) 
        {
            if (copy != null)
            {
                XPath = copy.XPath;
                Prefix = copy.Prefix;
                Name = copy.Name;
                Value = copy.Value;
            }
        }

        public String XPath { get; set; }
        public String Prefix { get; set; }
        public String Name { get; set; }
        public String Value { get; set; }
    }
}
