/*
 * Event report sent with a call context: an event name and parameter text, whether it started a
 * session, and its start and end times. It also carries a server URL and library path when the
 * event did not run locally. All values are attributes on the parameter's element and the context
 * is a child element. Dates are written and parsed with DateUtil.StandardFormat so they round-trip
 * through text.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Server.Utility.Interface
{
    public class ReportEventParam : CallParam, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_IS_LOCAL = "IsLocal";
        public const string XML_ATTRIBUTE_SERVER_URL = "ServerUrl";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_PARAMETERS = "Parameters";
        public const string XML_ATTRIBUTE_LIBRARY_PATH = "LibraryPath";
        public const string XML_ATTRIBUTE_IS_SESSION_START = "IsSessionStart";
        public const string XML_ATTRIBUTE_EXECUTION_START = "ExecutionStart";
        public const string XML_ATTRIBUTE_EXECUTION_END = "ExecutionEnd";

        public ReportEventParam() : base() { }

        /// <summary>
        /// Local form: IsLocal is true, and ServerUrl and LibraryPath stay null.
        /// </summary>
        public ReportEventParam(CallContext context, string name, string parameters, bool isSessionStart, DateTime executionStart, DateTime executionEnd) : base(context)
        {
            IsLocal = true;
            Name = name;
            Parameters = parameters;
            IsSessionStart = isSessionStart;
            ExecutionStart = executionStart;
            ExecutionEnd = executionEnd;
        }

        /// <summary>
        /// Remote form: chains to the local constructor for the shared fields, then sets IsLocal to
        /// false and fills ServerUrl and LibraryPath.
        /// </summary>
        public ReportEventParam(CallContext context, string serverUrl, string name, string parameters, string libraryPath, bool isSessionStart, DateTime executionStart, DateTime executionEnd) : this(context, name, parameters, isSessionStart, executionStart, executionEnd)
        {
            IsLocal = false;
            ServerUrl = serverUrl;
            LibraryPath = libraryPath;
        }

        public bool IsLocal { get; set; }
        public string ServerUrl { get; set; }
        public string Name { get; set; }
        public string Parameters { get; set; }
        public string LibraryPath { get; set; }
        public bool IsSessionStart { get; set; }
        public DateTime ExecutionStart { get; set; }
        public DateTime ExecutionEnd { get; set; }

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

                // Read before ReadStartElement, while the start tag and its attributes are
                // current. The booleans come from the "True" or "False" text that bool.ToString
                // writes.
                IsLocal = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_LOCAL]);
                ServerUrl = reader[XML_ATTRIBUTE_SERVER_URL];
                Name = reader[XML_ATTRIBUTE_NAME];
                Parameters = reader[XML_ATTRIBUTE_PARAMETERS];
                LibraryPath = reader[XML_ATTRIBUTE_LIBRARY_PATH];
                IsSessionStart = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SESSION_START]);
                // Parsed with DateUtil's standard format, the same one WriteXml formats with, so
                // the two must stay in step.
                ExecutionStart = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_EXECUTION_START]);
                ExecutionEnd = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_EXECUTION_END]);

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
        /// Attributes come first and base.WriteXml comes last, because once the Context child is
        /// written no more attributes can be added to this element.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_LOCAL, IsLocal.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_SERVER_URL, ServerUrl);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_PARAMETERS, Parameters);
            writer.WriteAttributeString(XML_ATTRIBUTE_LIBRARY_PATH, LibraryPath);
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_SESSION_START, IsSessionStart.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_EXECUTION_START, ExecutionStart.ToString(DateUtil.StandardFormat));
            writer.WriteAttributeString(XML_ATTRIBUTE_EXECUTION_END, ExecutionEnd.ToString(DateUtil.StandardFormat));

            base.WriteXml(writer);
        }

        #endregion
    }
}
