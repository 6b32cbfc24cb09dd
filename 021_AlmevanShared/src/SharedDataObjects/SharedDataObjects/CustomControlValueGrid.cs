using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Almevan.Shared.Util;
using Newtonsoft.Json;

namespace Almevan.Shared
{
    /// <summary>
    /// Value of a custom control grid: its rows, and how they were imported.
    /// </summary>
    public class CustomControlValueGrid : ICustomControlValue
    {
        #region Constants

        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_GRID = "Grid";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ELEMENT_ENTRY = "Entry";
        public const string XML_ELEMENT_IMPORT_EXTRA_CONTENT_INFOS = "ImportExtraContentInfos";

        #endregion

        #region Fields

        private List<CustomControlValueGridEntry> _entries;

        #endregion

        #region Constructors

        public CustomControlValueGrid() { }

        public CustomControlValueGrid(string name)
        {
            Name = name;
        }

        public CustomControlValueGrid(CustomControlValueGrid copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                if (copy.ContainsEntry)
                {
                    Entries = copy.Entries.Select(p => new CustomControlValueGridEntry(p)).ToList();
                }
                if (copy.ImportExtraContentInfos != null)
                {
                    ImportExtraContentInfos = new ImportExtraContentInfos(copy.ImportExtraContentInfos);
                }
            }
        }

        #endregion

        #region Properties

        [JsonProperty]
        public string Name { get; set; }

        public CustomControlType Type
        {
            get { return CustomControlType.Grid; }
        }

        [JsonProperty]
        public List<CustomControlValueGridEntry> Entries
        {
            get
            {
                if (_entries == null)
                {
                    _entries = new List<CustomControlValueGridEntry>();
                }
                return _entries;
            }
            set { _entries = value; }
        }

        public bool ContainsEntry
        {
            get { return _entries != null && _entries.Count > 0; }
        }

        [JsonProperty]
        public ImportExtraContentInfos ImportExtraContentInfos { get; set; }

        public bool ContainsImportExtraContentInfos
        {
            get { return ImportExtraContentInfos != null; }
        }

        public object Value
        {
            get { return Entries; }
            set { Entries = value as List<CustomControlValueGridEntry>; }
        }

        public bool ContainsData
        {
            get { return ContainsEntry; }
        }

        #endregion

        #region Methods

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, XML_ATTRIBUTE_GRID);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            if (ContainsEntry)
            {
                foreach (CustomControlValueGridEntry entry in Entries)
                {
                    writer.WriteStartElement(XML_ELEMENT_ENTRY);
                    XmlUtil.SetCustomProperties(writer, entry.CustomPropertyValues, new HashSet<string>());
                    writer.WriteEndElement();
                }
            }
            if (ContainsImportExtraContentInfos)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_IMPORT_EXTRA_CONTENT_INFOS, ImportExtraContentInfos);
            }
        }

        #endregion
    }
}
