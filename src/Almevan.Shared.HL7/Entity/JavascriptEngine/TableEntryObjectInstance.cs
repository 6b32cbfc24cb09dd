/*
 * Presents one code-table entry to scripts as an object with read-only label and value properties,
 * plus functions for extra columns and string conversion. The entry is set through the constructor
 * or WithTableEntry, and every member reads from it.
 */
using Jurassic;
using Jurassic.Library;
using Almevan.Shared.Table;

namespace Almevan.Shared.HL7.Entity.JavascriptEngine
{
    public class TableEntryObjectInstance : ObjectInstance
    {
        #region Properties

        private TableEntry TableEntry { get; set; }

        [JSPropertyAttribute(Name = "label")]
        public string Label
        {
            // label comes from the entry's Description, so scripts see the readable text here and
            // the code under value.
            get { return TableEntry.Description; }
        }

        [JSPropertyAttribute(Name = "value")]
        public string Value
        {
            get { return TableEntry.Value; }
        }

        #endregion

        #region Constructors

        public TableEntryObjectInstance(ScriptEngine engine) : base(engine)
        {
            // Registers getExtraContentValue and toString as functions callable from scripts.
            PopulateFunctions();
        }

        public TableEntryObjectInstance(ScriptEngine engine, TableEntry tableEntry) : this(engine)
        {
            WithTableEntry(tableEntry);
        }

        #endregion

        #region Methods

        public void WithTableEntry(TableEntry tableEntry)
        {
            TableEntry = tableEntry;
        }

        [JSFunctionAttribute(Name = "getExtraContentValue")]
        public string GetExtraContentValue(string columnName)
        {
            return TableEntry.GetCustomPropertyValue(columnName);
        }

        [JSFunctionAttribute(Name = "toString")]
        public override string ToString()
        {
            return TableEntry.Value;
        }

        #endregion
    }
}
