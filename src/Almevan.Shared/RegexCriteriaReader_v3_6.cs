/*
 * Reads regex criteria in the 3.6 XML layout. ReadRegexCriteriaManager walks a container element;
 * for each RegexCriterion child it calls ReadRegexCriterion and appends the result to
 * CustomRegexCriteria, and it skips all other children. ReadRegexCriterion takes Type, Name and
 * Regex from attributes and discards any child content. Both methods leave the reader after the
 * element they read.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;

namespace Almevan.Shared
{
    public class RegexCriteriaReader_v3_6 : IRegexCriteriaReader
    {
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_REGEX = "Regex";

        public const string XML_ELEMENT_REGEX_CRITERION = "RegexCriterion";

        public RegexCriteriaManager ReadRegexCriteriaManager(XmlReader reader)
        {
            var regexCriteriaManager = new RegexCriteriaManager();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                // IsEmptyElement was captured first because ReadStartElement moves off the start
                // tag; a self-closing container has no end tag to read.
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_REGEX_CRITERION)
                        {
                            // Called on this instance rather than through RegexCriteriaReaderUtil,
                            // so a child's own Version attribute is not consulted.
                            var regexCriterion = ReadRegexCriterion(reader);
                            regexCriteriaManager.CustomRegexCriteria.Add(regexCriterion);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }

            return regexCriteriaManager;
        }

        public RegexCriterion ReadRegexCriterion(XmlReader reader)
        {
            var regexCriterion = new RegexCriterion();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                // CriteriaType.PhoneNumberRegex is given to EnumUtil.TryParse as the default for
                // the Type attribute.
                regexCriterion.Type = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], CriteriaType.PhoneNumberRegex);
                regexCriterion.Name = reader[XML_ATTRIBUTE_NAME];
                regexCriterion.Regex = reader[XML_ATTRIBUTE_REGEX];

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Everything inside a criterion is skipped; only its attributes carry data
                        // in this layout.
                        reader.Skip();
                    }
                    // Consumes the criterion's end tag so the manager's loop continues with the
                    // next sibling.
                    reader.ReadEndElement();
                }
            }

            return regexCriterion;
        }
    }
}
