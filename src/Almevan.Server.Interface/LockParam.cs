using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    /// <summary>
    /// Represents the arguments of the Lock method.
    /// </summary>
    public class LockParam : CallParam
    {
        public const string XML_ELEMENT_LOCK_ENTRIES = "LockEntries";
        public const string XML_ELEMENT_LOCK_ENTRY = "LockEntry";

        private List<LockEntry> _lockEntries;

        /// <summary>
        /// Initializes a new instance of the LockParam class.
        /// </summary>
        public LockParam()
        {
        }
        /// <summary>
        /// Initializes a new instance of the LockParam class.
        /// </summary>
        /// <param name="context">The call context</param>
        /// <param name="lockEntries">The lock entries</param>
        public LockParam(CallContext context, List<LockEntry> lockEntries)
            : base(context)
        {
            LockEntries = lockEntries;
        }

        /// <summary>
        /// Gets the lock entries.
        /// </summary>
        public List<LockEntry> LockEntries
        {
            get
            {
                if (_lockEntries == null)
                {
                    _lockEntries = new List<LockEntry>();
                }
                return _lockEntries;
            }
            set
            {
                _lockEntries = value;
            }
        }

        /// <summary>
        /// Gets a value indicating if the lock entries set contains at least one entry.
        /// </summary>
        public bool ContainsLockEntry
        {
            get
            {
                return _lockEntries != null && LockEntries.Count > 0;
            }
        }

        /// <summary>
        /// Gets the name of the method.
        /// </summary>
        public override string GetName()
        {
            return "Lock";
        }

        /// <summary>
        /// Gets the parameter of the method.
        /// </summary>
        public override string GetParameters()
        {
            return string.Format("LockEntries=[{0}]",
                LockEntries != null ? string.Join(",", LockEntries.Select(p => string.Format("{0}/{1}/{2}", p.LibraryPath, p.RootName, p.LibraryDocument != null ? p.LibraryDocument.Name : string.Empty)).ToArray()) : "null");
        }

        /// <summary>
        /// Gets the path of the library.
        /// </summary>
        public override string GetLibraryPath()
        {
            if (ContainsLockEntry)
            {
                return LockEntries[0].LibraryPath;
            }
            return base.GetLibraryPath();
        }

        /// <summary>
        ///This method is reserved and should not be used.
        /// </summary>
        public override XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the item from an XmlReader.
        /// </summary>
        /// <param name="reader">The XmlReader from which to read.</param>
        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool wasEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!wasEmpty)
                {
                    base.ReadXml(reader);

                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_LOCK_ENTRIES)
                        {
                            ReadLockEntries(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_LOCK_ENTRY)
                        {
                            var itemToAdd = new LockEntry();
                            itemToAdd.ReadXml(reader);

                            var uniqueKey = string.Format("{0}/{1}/{2}", itemToAdd.LibraryPath, itemToAdd.RootName,itemToAdd.LibraryDocument != null ? itemToAdd.LibraryDocument.Name : string.Empty);
                            if (!LockEntries.Any(p => (string.Format("{0}/{1}/{2}", p.LibraryPath, p.RootName, p.LibraryDocument != null ? p.LibraryDocument.Name : string.Empty)) == uniqueKey))
                            {
                                LockEntries.Add(itemToAdd);
                            }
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

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The XmlWriter stream to which the object is serialized. </param>
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            
            if (ContainsLockEntry)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_LOCK_ENTRY, LockEntries);
            }
        }

        private void ReadLockEntries(XmlReader reader)
        {
            bool wasEmpty = reader.IsEmptyElement;

            reader.ReadStartElement();

            if (!wasEmpty)
            {
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (reader.LocalName == XML_ELEMENT_LOCK_ENTRY)
                    {
                        var itemToAdd = new LockEntry();
                        itemToAdd.ReadXml(reader);
                        LockEntries.Add(itemToAdd);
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
}
