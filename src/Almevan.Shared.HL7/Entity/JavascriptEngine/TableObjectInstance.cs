/*
 * Lets scripts inspect a lookup table. The name and values members read the wrapped table, and
 * contains and get search its entries by value, wrapping each match as an entry object. The table
 * must be attached, by the two-argument constructor or WithTable, before any member is used.
 */
using System.Linq;
using Jurassic;
using Jurassic.Library;
using Almevan.Shared.Table;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Entity.JavascriptEngine
{
    public class TableObjectInstance : ObjectInstance
    {
        #region Properties

        private Table.Table Table { get; set; }

        [JSPropertyAttribute(Name = "name")]
        public string Name
        {
            get { return Table.Name; }
        }

        [JSPropertyAttribute(Name = "values")]
        public ArrayInstance Values
        {
            get
            {
                // Entries is read only when ContainsEntry is true; otherwise an empty script array
                // is returned.
                var values = Table.ContainsEntry ? Table.Entries.Select(x => new TableEntryObjectInstance(Engine, x)).ToArray(): new TableEntryObjectInstance[] { };
                return Engine.Array.New(values);
            }
        }

        #endregion

        #region Constructors

        public TableObjectInstance(ScriptEngine engine) : base(engine)
        {
            PopulateFunctions();
        }

        public TableObjectInstance(ScriptEngine engine, Table.Table table) : this(engine)
        {
            WithTable(table);
        }

        #endregion

        #region Methods

        public void WithTable(Table.Table table)
        {
            Table = table;
        }

        [JSFunctionAttribute(Name = "contains")]
        public bool Contains(string value)
        {
            // The match itself is left to the table's own EntryExists.
            return Table.EntryExists(value, true);
        }

        [JSFunctionAttribute(Name = "get")]
        public TableEntryObjectInstance Get(string value)
        {
            // Returns the first matching entry, or null when none match.
            return GetValues(value).FirstOrDefault();
        }

        private TableEntryObjectInstance[] GetValues(string value)
        {
            var tableEntries = Table.GetTableEntry(value, true);
            // An empty lookup result short-circuits to an empty array, so FirstOrDefault in Get
            // yields null instead of failing.
            if (!tableEntries.IsNotEmpty())
            {
                return new TableEntryObjectInstance[] { };
            }

            return tableEntries.Select(x =>  new TableEntryObjectInstance(Engine, x)).ToArray();
        }

        #endregion
    }
}
