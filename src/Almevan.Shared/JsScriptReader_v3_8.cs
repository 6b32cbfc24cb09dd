/*
 * Builds a JsScript from one XML element. The Enabled, Name, Description, IsReadOnly and GroupName
 * attributes are read first. Then the Script and TestData child elements are read as text, and any
 * other child is skipped. On return the reader sits after the element's end tag, ready for the
 * next sibling.
 */
using Almevan.Shared.Util;
using System.Xml;

namespace Almevan.Shared
{
    public class JsScriptReader_v3_8 : IJsScriptReader
    {
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        public const string XML_ATTRIBUTE_IS_READ_ONLY = "IsReadOnly";
        public const string XML_ATTRIBUTE_GROUP_NAME = "GroupName";
        public const string XML_ELEMENT_SCRIPT = "Script";
        public const string XML_ELEMENT_TEST_DATA = "TestData";

        public JsScript ReadJsScript(XmlReader reader)
        {
            var jsScript = new JsScript();

            // MoveToContent skips whitespace, comments and processing instructions; if no element
            // follows, a JsScript with default values is returned.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves off the start tag; a self-closing element
                // has no end tag, so ReadEndElement must not be called for it.
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes are read while the reader is still on the start tag; the indexer
                // gives null for a missing attribute.
                jsScript.Enabled = reader[XML_ATTRIBUTE_ENABLED].TryParseBool();
                jsScript.Name = reader[XML_ATTRIBUTE_NAME];
                jsScript.Description = reader[XML_ATTRIBUTE_DESCRIPTION];
                jsScript.IsReadOnly = reader[XML_ATTRIBUTE_IS_READ_ONLY].TryParseBool();
                jsScript.GroupName = reader[XML_ATTRIBUTE_GROUP_NAME];

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // Loops while the next content node is an element, so it stops at the closing
                    // tag; a repeated Script or TestData child overwrites the earlier value.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SCRIPT)
                        {
                            jsScript.Script = reader.ReadElementString(XML_ELEMENT_SCRIPT);
                        }
                        else if (reader.LocalName == XML_ELEMENT_TEST_DATA)
                        {
                            jsScript.TestData = reader.ReadElementString(XML_ELEMENT_TEST_DATA);
                        }
                        else
                        {
                            // Skip consumes the unknown element with its whole subtree so the loop
                            // advances.
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return jsScript;
        }
    }
}
