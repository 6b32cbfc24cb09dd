/*
 * Carries the modules returned for a contact call as Module child elements. It reads them in
 * document order and ignores any other child.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared;
using System.Xml.Schema;
using Almevan.Shared.Util;

namespace Almevan.Server.License.Interface
{
    public class ContactResult : CallResult, IXmlSerializable
    {
        #region Constructor

        public ContactResult()
        {
        }

        #endregion

        #region Constants

        public const string XML_ELEMENT_MODULE = "Module";

        #endregion

        #region Properties

        private List<Module> _modules;
        /// <summary>
        /// Created on first get, so the reader and callers can Add directly. ContainsModule checks
        /// the field, so it never forces that allocation.
        /// </summary>
        public List<Module> Modules
        {
            get
            {
                if (_modules == null)
                {
                    _modules = new List<Module>();
                }
                return _modules;
            }
            set
            {
                _modules = value;
            }
        }
        public bool ContainsModule => _modules != null && Modules.Count > 0;

        #endregion

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, because an empty element has no end tag to
                // consume.
                bool isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Module.ReadXml is handed the reader while it is positioned on the Module
                        // element. Other children are skipped, so the loop keeps moving.
                        if (reader.LocalName == XML_ELEMENT_MODULE)
                        {
                            Module module = new Module();
                            module.ReadXml(reader);
                            Modules.Add(module);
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

        public void WriteXml(XmlWriter writer)
        {
            // When there are no modules, nothing is written, and reading that back yields an empty
            // Modules list.
            if (ContainsModule)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_MODULE, Modules);
            }
        }

        #endregion
    }
}
