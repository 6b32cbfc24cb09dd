/*
 * Reads one collaboration record from a comma-separated line into named properties by position,
 * with four numeric flags parsed through FormatUtil.TryParseInt. A value that holds a comma shifts
 * every later position.
 */
using Almevan.Shared.Util;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryCollaboration
	{
		public RegistryCollaboration()
		{

		}

		public RegistryCollaboration(string line)
		{
			ParseLine(line);
		}

		public string LogicalName { get; set; }
		public string FileReaderDefinitionDirectory { get; set; }
		public string FileReaderDefinitionFile { get; set; }
		public string FileReaderDefinitionFileType { get; set; }
		public int FileReaderDefinitionFlags { get; set; }
		public string TransformationServiceLogicalName { get; set; }
		public string InitString { get; set; }
		public string FileReaderInitDirectory { get; set; }
		public string FileReaderInitFile { get; set; }
		public string FileReaderInitFileType { get; set; }
		public int FileReaderInitFlags { get; set; }
		public string ConfigurationDirectory { get; set; }
		public string ConfigurationFile { get; set; }
		public string ConfigurationFileType { get; set; }
		public int ConfigurationFlags { get; set; }

		private void ParseLine(string line)
		{
			if (!string.IsNullOrEmpty(line))
			{
				string[] assignments = line.Split(',');
				// At least 15 parts are needed, otherwise everything keeps its default value. Part
				// 0 is the logical name; parts 1 to 4 are the definition directory, file, file
				// type and flags; 5 is the transformation service; 6 is the init string; 7 to 10
				// are the init file group; 11 to 14 are the configuration file group. Extra parts
				// are ignored.
				if (assignments.Length > 14)
				{
					LogicalName = assignments[0];
					FileReaderDefinitionDirectory = assignments[1];
					FileReaderDefinitionFile = assignments[2];
					FileReaderDefinitionFileType = assignments[3];
					FileReaderDefinitionFlags = FormatUtil.TryParseInt(assignments[4]);
					TransformationServiceLogicalName = assignments[5];
					InitString = assignments[6];
					FileReaderInitDirectory = assignments[7];
					FileReaderInitFile = assignments[8];
					FileReaderInitFileType = assignments[9];
					FileReaderInitFlags = FormatUtil.TryParseInt(assignments[10]);
					ConfigurationDirectory = assignments[11];
					ConfigurationFile = assignments[12];
					ConfigurationFileType = assignments[13];
					ConfigurationFlags = FormatUtil.TryParseInt(assignments[14]);
				}
			}
		}
	}
}
