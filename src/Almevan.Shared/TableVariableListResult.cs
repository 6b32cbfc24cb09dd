/*
 * Stores string values taken from a table and returns them by index or as one comma-joined string.
 */
using System.Collections.Generic;

namespace Almevan.Shared
{
	public class TableVariableListResult : IVariableListResult
	{
		#region Serialized Fields
		#endregion

		#region Constructors
		#endregion

		#region Properties
		private List<string> _entries;
		public List<string> Entries { get { if (_entries == null) { _entries = new List<string>(); } return _entries; } set { _entries = value; } }
		public bool ContainsEntry { get { return _entries != null && Entries.Count > 0; } }
		public int Count { get { if (!ContainsEntry) { return 0; } return Entries.Count; } }
		#endregion

		#region Methods
		public void AddEntry(string entry) {
			Entries.Add(entry);
		}

		public string GetEntryValue(int index) {
			// A null entry, an index at or beyond Count, and an empty list all return an empty
			// string.
			if (ContainsEntry && Count > index && Entries[index] != null) {
				return Entries[index];
			}
			return string.Empty;
		}

		public override string ToString() {
			if (ContainsEntry) {
				// string.Join writes null entries as empty text, so commas inside the values
				// cannot be told apart from the separators.
				return string.Join(",", Entries.ToArray());
			}
			return string.Empty;
		}
		#endregion
	}
}
