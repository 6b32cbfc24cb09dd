/*
 * Reads one collaboration service record from a comma-separated line into named properties by
 * position; the two flag values go through FormatUtil.TryParseInt.
 */
using Almevan.Shared.Util;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryCollaborationService
	{
		public RegistryCollaborationService()
		{

		}

		public RegistryCollaborationService(string line)
		{
			ParseLine(line);
		}

		public string LogicalName { get; set; }
		public string FileReaderDllDirectory { get; set; }
		public string FileReaderDllFile { get; set; }
		public string FileReaderDllFileType { get; set; }
		public int FileReaderDllFlags { get; set; }
		public string FunctionInitialize { get; set; }
		public string FunctionTranslate { get; set; }
		public string FunctionTerminate { get; set; }
		public string FileReaderEditorDirectory { get; set; }
		public string FileReaderEditorFile { get; set; }
		public string FileReaderEditorFileType { get; set; }
		public int FileREaderEditorFlags { get; set; }
		public string EditorCommandLine { get; set; }
		public string FunctionControl { get; set; }

		private void ParseLine(string line)
		{
			if (!string.IsNullOrEmpty(line))
			{
				string[] assignments = line.Split(',');
				// At least 14 parts are needed, otherwise nothing is set. Part 0 is the logical
				// name; parts 1 to 4 are the DLL directory, file, file type and flags; 5 to 7 are
				// the initialize, translate and terminate function names; 8 to 11 are the editor
				// file group; 12 is the command line; 13 is the control function.
				if (assignments.Length > 13)
				{
					LogicalName = assignments[0];
					FileReaderDllDirectory = assignments[1];
					FileReaderDllFile = assignments[2];
					FileReaderDllFileType = assignments[3];
					FileReaderDllFlags = FormatUtil.TryParseInt(assignments[4]);
					FunctionInitialize = assignments[5];
					FunctionTranslate = assignments[6];
					FunctionTerminate = assignments[7];
					FileReaderEditorDirectory = assignments[8];
					FileReaderEditorFile = assignments[9];
					FileReaderEditorFileType = assignments[10];
					FileREaderEditorFlags = FormatUtil.TryParseInt(assignments[11]);
					EditorCommandLine = assignments[12];
					FunctionControl = assignments[13];
				}
			}
		}
	}
}
