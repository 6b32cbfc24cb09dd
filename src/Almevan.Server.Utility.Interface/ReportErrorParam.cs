/*
 * Error report sent with a call context: the failing method name, line, column and IL offset, the
 * message and the stack trace. These are written as attributes on the parameter's element, with
 * the context as a child element, and ReadXml reads them back in that layout.
 */
using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Utility.Interface
{
    public class ReportErrorParam : CallParam, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_METHOD_NAME = "MethodName";
        public const string XML_ATTRIBUTE_LINE_ID = "LineId";
        public const string XML_ATTRIBUTE_COLUMN_ID = "ColumnId";
        public const string XML_ATTRIBUTE_ILOFFSET = "ILOffset";
        public const string XML_ATTRIBUTE_MESSAGE = "Message";
        public const string XML_ATTRIBUTE_STACK_TRACE = "StackTrace";

        public ReportErrorParam() : base() { }

        /// <summary>
        /// Stores the given values as is, with no check on the numbers or on null strings.
        /// </summary>
        public ReportErrorParam(CallContext context, string methodName, int lineId, int columnId, int ilOffset, string message, string stackTrace) : base(context)
        {
            MethodName = methodName;
            LineId = lineId;
            ColumnId = columnId;
            ILOffset = ilOffset;
            Message = message;
            StackTrace = stackTrace;
        }

        public string MethodName { get; set; }
        public int LineId { get; set; }
        public int ColumnId { get; set; }
        public int ILOffset { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }

        #region IXmlSerializable implementation

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                // Attributes are read before ReadStartElement moves past the start tag, because
                // after that only child elements remain.
                MethodName = reader[XML_ATTRIBUTE_METHOD_NAME];
                // The numeric attributes are parsed from the text that WriteXml produces with
                // int.ToString.
                LineId = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LINE_ID]);
                ColumnId = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COLUMN_ID]);
                ILOffset = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ILOFFSET]);
                Message = reader[XML_ATTRIBUTE_MESSAGE];
                StackTrace = reader[XML_ATTRIBUTE_STACK_TRACE];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // The context is expected as the first child, and any other children are
                    // skipped.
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
        /// All attributes must be written before base.WriteXml, because XmlWriter rejects
        /// attributes once a child element such as Context has been written.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_METHOD_NAME, MethodName);
            writer.WriteAttributeString(XML_ATTRIBUTE_LINE_ID, LineId.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_COLUMN_ID, ColumnId.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_ILOFFSET, ILOffset.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_MESSAGE, Message);
            writer.WriteAttributeString(XML_ATTRIBUTE_STACK_TRACE, StackTrace);
            
            base.WriteXml(writer);
        }

        #endregion
    }
}
