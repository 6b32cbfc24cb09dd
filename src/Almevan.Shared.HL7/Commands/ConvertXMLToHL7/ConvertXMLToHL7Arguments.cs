/*
 * Holds the parsed Convert-XML-To-HL7 options: source files, result path, split mode and its
 * numeric argument.
 */
using System.Collections.Generic;

namespace Almevan.Shared.HL7.Commands.ConvertXMLToHL7
{
	public class ConvertXMLToHL7Arguments
	{
		public List<string> SourceFiles { get; } = new List<string>();
		public string ResultPath { get; set; } = ".\\result.txt";

		public SplitResultsOptions SplitResultType { get; set; } = SplitResultsOptions.NoSplit;
		/// <summary>
		/// Defaults to 1 and is passed as both numeric arguments to
		/// FileWriterFactory.GetFileWriter.
		/// </summary>
		public int SplitResultTypeArgument { get; set; } = 1;
	}
}
