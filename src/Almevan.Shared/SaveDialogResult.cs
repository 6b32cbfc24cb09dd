/*
 * Wraps the entry picked in a save dialog, and passes its local path and library flag straight
 * through from that entry.
 */
using System.IO;

namespace Almevan.Shared
{
	public class SaveDialogResult
	{
		public SaveDialogResult(string fileName)
		{
			SaveEntry = new OpenSaveEntry(new FileInfo(fileName));
		}

		public SaveDialogResult(OpenSaveEntry saveEntry)
		{
			SaveEntry = saveEntry;
		}

		public OpenSaveEntry SaveEntry { get; private set; }

		public string LocalFullName
		{
			get { return SaveEntry.LocalFullName; }
		}

		public bool UseLibrary
		{
			get { return SaveEntry.UseLibrary; }
		}
	}
}
