/*
 * Wraps errors from XML schema validation, schema structure checks and Schematron validation into
 * one shape. Each holds the source event args, message, line number and XPath of the offending
 * node.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml {
    public class XmlMessageValidationError {
        public XmlMessageValidationError(ValidationEventArgs eventArgs) {
            EventArgs = eventArgs;
            Message = eventArgs.Message;

            // -1 marks an error that has no exception and so no known line.
            Line = eventArgs.Exception != null ? eventArgs.Exception.LineNumber : -1;

            // XPath is only filled for schema validation exceptions; for other exceptions it stays
            // null.
            if (eventArgs.Exception is XmlSchemaValidationException) {
                XPath = XPathUtil.GetXPath((eventArgs.Exception as XmlSchemaValidationException).SourceObject as XmlElement);
            }
        }

        public XmlMessageValidationError(SchemaStructureErrorEventArgs eventArgs) {
            EventArgs = eventArgs;
            Message = eventArgs.Message;

            Line = eventArgs.Exception != null ? eventArgs.Exception.LineNumber : -1;

            if (eventArgs.Exception != null) {
                // SourceObject is cast with as, so a source that is not an XmlElement is passed on
                // as null.
                XPath = XPathUtil.GetXPath(eventArgs.Exception.SourceObject as XmlElement);
            }
        }

        /// <summary>
        /// Line is not assigned here, so it keeps the int default 0 rather than -1.
        /// </summary>
        public XmlMessageValidationError(SchematronValidatorEventArgs eventArgs) {
            EventArgs = eventArgs;

            if (eventArgs.ContextNode != null) {
                XPath = XPathUtil.GetXPath(eventArgs.ContextNode);
            }

            Message = eventArgs.GetMessage();
        }

        #region "Properties"

        public EventArgs EventArgs { get; private set; }

        public string Message { get; private set; }

        public int Line { get; private set; }

        public string XPath { get; private set; }

        #endregion
    }

}
