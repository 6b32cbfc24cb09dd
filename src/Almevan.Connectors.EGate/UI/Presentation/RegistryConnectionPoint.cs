/*
 * Reads one connection point record from a comma-separated line into named properties by position.
 */
using Almevan.Shared.Util;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryConnectionPoint
	{
		public RegistryConnectionPoint()
		{

		}

		public RegistryConnectionPoint(string line)
		{
			ParseLine(line);
		}

		public string LogicalName { get; set; }
		public string FileReaderDirectory { get; set; }
		public string FileReaderFile { get; set; }
		public string FileReaderFileType { get; set; }
		public int FileReaderFlags { get; set; }
		public string Type { get; set; }
		public int Interval { get; set; }

		private void ParseLine(string line)
		{
			if (!string.IsNullOrEmpty(line))
			{
				string[] assignments = line.Split(',');
				// At least seven parts are needed: name, then the directory, file, file type and
				// flags group, then type and interval, with flags and interval parsed as integers.
				if (assignments.Length > 6)
				{
					LogicalName = assignments[0];
					FileReaderDirectory = assignments[1];
					FileReaderFile = assignments[2];
					FileReaderFileType = assignments[3];
					FileReaderFlags = FormatUtil.TryParseInt(assignments[4]);
					Type = assignments[5];
					Interval = FormatUtil.TryParseInt(assignments[6]);
				}
			}
		}
	}
}
