/*
 * Holds the rows of one custom grid value and tells listeners when they change. Rows live in a
 * CxBindingList created on first use; every ListChanged it raises becomes one PropertyChanged for
 * Entries, whether rows are added, removed or the whole list is replaced through Value. Columns
 * and the table library are set from outside; WriteXml writes only the name, the rows and the
 * import information.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using Almevan.Shared.Table;
using Almevan.Shared.Util;
using Newtonsoft.Json;

namespace Almevan.Shared
{
    /// <summary>
    /// Value of a custom control grid: its rows, and how they were imported; the columns come from the
    /// grid control of the template. A change of the rows raises PropertyChanged.
    /// </summary>
    public class CustomControlValueGrid : ICustomControlValue, ICustomColumnModel, INotifyPropertyChanged
    {
        #region Constants

        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_GRID = "Grid";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ELEMENT_ENTRY = "Entry";
        public const string XML_ELEMENT_IMPORT_EXTRA_CONTENT_INFOS = "ImportExtraContentInfos";

        #endregion

        #region Fields

        /// <summary>
        /// Created by the Entries getter together with its ListChanged subscription; ContainsEntry
        /// reads the field directly, so checking for rows does not create the list.
        /// </summary>
        private CxBindingList<CustomControlValueGridEntry> _entries;
        private List<CustomColumn> _customColumns;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public CustomControlValueGrid() { }

        public CustomControlValueGrid(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Rows are copied one by one, so editing a copied row leaves the source untouched;
        /// CustomColumns and TableLibrary are not carried over.
        /// </summary>
        public CustomControlValueGrid(CustomControlValueGrid copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                if (copy.ContainsEntry)
                {
                    Entries.AddRange(copy.Entries.Select(p => new CustomControlValueGridEntry(p)));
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
        public CxBindingList<CustomControlValueGridEntry> Entries
        {
            get
            {
                // The handler is attached only here, when the list is created, so it is attached
                // once per instance.
                if (_entries == null)
                {
                    _entries = new CxBindingList<CustomControlValueGridEntry>();
                    _entries.ListChanged += Entries_ListChanged;
                }
                return _entries;
            }
        }

        /// <summary>
        /// The columns of the grid (from the grid control of the template).
        /// </summary>
        public List<CustomColumn> CustomColumns
        {
            get
            {
                if (_customColumns == null)
                {
                    _customColumns = new List<CustomColumn>();
                }
                return _customColumns;
            }
            set { _customColumns = value; }
        }

        public List<CustomColumn> VisibleCustomColumns
        {
            // Builds a new list on each call: hidden columns are dropped and the rest sorted by
            // Sequence; OrderBy is stable, so columns with equal sequences keep their order in
            // CustomColumns.
            get { return CustomColumns.Where(c => c.Visible).OrderBy(c => c.Sequence).ToList(); }
        }

        public List<ICustomColumnEntryModel> CustomColumnsEntries
        {
            // A snapshot: rows added later do not appear in the returned list.
            get { return Entries.Cast<ICustomColumnEntryModel>().ToList(); }
        }

        /// <summary>
        /// The table library of the tables the columns refer to.
        /// </summary>
        public TableLibrary TableLibrary { get; set; }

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
            // Anything that is not a sequence of entries, null included, clears all rows.
            // ResetList raises one reset, so one PropertyChanged follows instead of one per row.
            set { Entries.ResetList(value as IEnumerable<CustomControlValueGridEntry> ?? new List<CustomControlValueGridEntry>()); }
        }

        public bool ContainsData
        {
            get { return ContainsEntry; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// All kinds of list change are reported under the single property name Entries, so
        /// listeners re-read the rows to learn what changed.
        /// </summary>
        private void Entries_ListChanged(object sender, ListChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Entries)));
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, XML_ATTRIBUTE_GRID);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            // An empty grid writes only the Type and Name attributes, with no Entry elements.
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
