/*
 * Holds the parsed Convert-HL7-To-XML options: the source file list, the conformance profile path
 * and the output folder.
 */
using System.Collections.Generic;
namespace Almevan.Shared.HL7.Commands.ConvertHL7ToXML
{
	public class ConvertHL7ToXMLArguments
	{
		public List<string> SourceFiles { get; } = new List<string>();
		public string ConformanceProfilePath { get; set; }
		/// <summary>
		/// Relative to the working directory unless -r or -Results overrides it.
		/// </summary>
		public string ResultPath { get; set; } = ".\\Results\\";
	}
}
