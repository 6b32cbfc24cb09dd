/*
 * Holds raw objects read from a query as possible values and turns them into text through each
 * object's ToString.
 */
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared
{
	public class SQLQueryVariableListResult : IVariableListResult
	{
		#region Serialized Fields
		#endregion

		#region Constructors
		#endregion

		#region Properties
		private List<object> _entries;
		public List<object> Entries { get { if (_entries == null) { _entries = new List<object>(); } return _entries; } set { _entries = value; } }
		public bool ContainsEntry { get { return _entries != null && Entries.Count > 0; } }
		public int Count { get { if (!ContainsEntry) { return 0; } return Entries.Count; } }
		#endregion

		#region Methods
		public void AddEntry(object entry) {
			Entries.Add(entry);
		}

		public string GetEntryValue(int index) {
			// A null entry, an index at or beyond Count, and an empty list all return an empty
			// string, so a database value read as null shows up as blank.
			if (ContainsEntry && Count > index && Entries[index] != null) {
				return Entries[index].ToString();
			}
			return string.Empty;
		}

		public override string ToString() {
			if (ContainsEntry) {
				// Entries are joined with commas and no spaces, and each one is converted through
				// its own ToString.
				return string.Join(",", Entries.Select(p => p.ToString()).ToArray());
			}
			return string.Empty;
		}
		#endregion
	}	
}
