/*
 * Exception naming a missing element, with its line and position in the message when the reader
 * can report them.
 */
using System;
using System.Xml;

namespace Almevan.Shared.Comparison
{
    /// <summary>
    /// Thrown by a reader when an element or attribute it needs is missing from the file.
    /// </summary>
    public class XmlElementNotFoundException : Exception
    {
        #region Constructors

        public XmlElementNotFoundException(string elementName, XmlReader reader)
            : base(GetMessage(elementName, reader))
        {
            ElementName = elementName;
        }

        #endregion

        #region Properties

        public string ElementName { get; private set; }

        #endregion

        #region Methods

        private static string GetMessage(string elementName, XmlReader reader)
        {
            IXmlLineInfo lineInfo = reader as IXmlLineInfo;
            return lineInfo != null && lineInfo.HasLineInfo()
                ? string.Format("The XML element '{0}' was not found (line {1}, position {2}).", elementName, lineInfo.LineNumber, lineInfo.LinePosition)
                : string.Format("The XML element '{0}' was not found.", elementName);
        }

        #endregion
    }
}
