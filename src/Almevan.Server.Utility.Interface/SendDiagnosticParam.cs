/*
 * Diagnostic upload request: a call context, a list of ApplicationVersion entries and one
 * DiagnosticPackage, written as child elements in that order. ReadXml reads the Context first,
 * then accepts version and package elements in any order and skips anything else.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Utility.Interface
{
    public class SendDiagnosticParam : CallParam, IXmlSerializable
    {
        public const string XML_ELEMENT_APPLICATION_VERSION = "ApplicationVersion";
        public const string XML_ELEMENT_DIAGNOSTIC_PACKAGE = "DiagnosticPackage";

        public SendDiagnosticParam() : base() { }

        /// <summary>
        /// The list is stored by reference, not copied. Null is allowed, and the getter then
        /// replaces it with an empty list on first access.
        /// </summary>
        public SendDiagnosticParam(CallContext context, List<ApplicationVersion> applicationVersions, DiagnosticPackage diagnosticPackage) : base(context)
        {
            ApplicationVersions = applicationVersions;
            DiagnosticPackage = diagnosticPackage;
        }

        private List<ApplicationVersion> _applicationVersions;
        public List<ApplicationVersion> ApplicationVersions
        {
            get
            {
                if (_applicationVersions == null)
                {
                    _applicationVersions = new List<ApplicationVersion>();
                }
                return _applicationVersions;
            }
            set
            {
                _applicationVersions = value;
            }
        }

        /// <summary>
        /// Checks the field first so the question never allocates. It is true only with at least
        /// one version.
        /// </summary>
        public bool ContainsApplicationVersion { get { return _applicationVersions != null && ApplicationVersions.Count > 0; } }

        public DiagnosticPackage DiagnosticPackage { get; set; }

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
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    base.ReadXml(reader);

                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Each ApplicationVersion element is appended, so several entries
                        // accumulate in document order.
                        if (reader.LocalName == XML_ELEMENT_APPLICATION_VERSION)
                        {
                            ApplicationVersion applicationVersion = new ApplicationVersion();
                            applicationVersion.ReadXml(reader);
                            ApplicationVersions.Add(applicationVersion);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DIAGNOSTIC_PACKAGE)
                        {
                            // A new package replaces the property each time, so if the element
                            // repeats, the last one wins.
                            DiagnosticPackage = new DiagnosticPackage();
                            DiagnosticPackage.ReadXml(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            // An empty or null list writes no ApplicationVersion elements.
            if (ContainsApplicationVersion)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_APPLICATION_VERSION, ApplicationVersions);
            }

            // Written after the versions. ReadXml does not depend on this order, only on Context
            // coming first.
            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_DIAGNOSTIC_PACKAGE, DiagnosticPackage);
        }

        #endregion
    }
}
