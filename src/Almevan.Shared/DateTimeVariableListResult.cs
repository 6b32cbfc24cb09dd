/*
 * Collects DateTime values for a variable's list of possible values and renders them as text. If
 * DateOutputFormat is set, every entry is formatted with it; otherwise the default DateTime string
 * is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared
{
	public class DateTimeVariableListResult : IVariableListResult
	{
		#region Constructors
		public DateTimeVariableListResult() { }

		public DateTimeVariableListResult(string dateOutputFormat) { DateOutputFormat = dateOutputFormat; }
		#endregion

		#region Properties
		public string DateOutputFormat { get; set; }

		private List<DateTime> _entries;
		public List<DateTime> Entries { get { if (_entries == null) { _entries = new List<DateTime>(); } return _entries; } set { _entries = value; } }
		public bool ContainsEntry { get { return _entries != null && Entries.Count > 0; } }
		public int Count { get { if (!ContainsEntry) { return 0; } return Entries.Count; } }
		#endregion

		#region Methods
		public void AddEntry(DateTime entry) {
			Entries.Add(entry);
		}

		public string GetEntryValue(int index) {
			if (ContainsEntry && Count > index) {
				// With DateOutputFormat "yyyy-MM-dd", an entry for 5 March 2021 renders as
				// "2021-03-05"; with a null or empty format, DateTime.ToString() produces
				// culture-dependent output.
				return (!string.IsNullOrEmpty(DateOutputFormat) ? Entries[index].ToString(DateOutputFormat) : Entries[index].ToString());
			}
			return string.Empty;
		}

		public override string ToString() {
			if (ContainsEntry) {
				// Applies the same format rule as GetEntryValue and joins the entries with commas
				// and no spaces.
				return string.Join(",", Entries.Select(p => !string.IsNullOrEmpty(DateOutputFormat) ? p.ToString(DateOutputFormat) : p.ToString()).ToArray());
			}
			return string.Empty;
		}
		#endregion
	}
}
