/*
 * Event data carrying one data import result entry as a single string.
 */
namespace Almevan.Connectors
{
	using System;

	public class DataImporterResultEntryEventArgs :
		EventArgs
	{
		public DataImporterResultEntryEventArgs()
		{
		}

		public DataImporterResultEntryEventArgs(string resultEntry)
		{
			this.ResultEntry = resultEntry;
		}

		public string ResultEntry { get; set; }
	}
}
