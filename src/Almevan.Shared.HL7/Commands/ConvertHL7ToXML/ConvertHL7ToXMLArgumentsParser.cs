/*
 * Turns a command-line token array into ConvertHL7ToXMLArguments by walking the tokens left to
 * right. Switches consume the following token as their value, and every other token is resolved
 * through the file adapter as a file or folder. After the walk, the conformance profile path is
 * checked for presence and then for existence.
 */
using System;
using System.IO;
using Almevan.Shared.Adapters;

namespace Almevan.Shared.HL7.Commands.ConvertHL7ToXML
{
	public class ConvertHL7ToXMLArgumentsParser :IConvertHL7ToXMLArgumentsParser
	{
		public const string CONFORMANCE_PROFILE_SWITCH = "-ConformanceProfile";
		public const string CONFORMANCE_PROFILE_SHORT_SWITCH = "-cp";
		public const string RESULT_SWITCH = "-Results";
		public const string RESULT_SHORT_SWITCH = "-r";
		/// <summary>
		/// Recognised only so that its value is skipped and not read as a source path; this parser
		/// stores nothing for it.
		/// </summary>
		public const string LOGS_FILE_SWITCH = "-LogsFilePath";
		public const string LOGS_FILE_SHORT_SWITCH = "-lp";

		private readonly IFileAdapter _fileAdapter;
		public ConvertHL7ToXMLArgumentsParser(IFileAdapter fileAdapter)
		{
			_fileAdapter = fileAdapter;
		}

		public ConvertHL7ToXMLArguments ParseArguments(string[] args)
		{
			var arguments = new ConvertHL7ToXMLArguments();
			var i = 0;
			// The index advances by 2 for a switch with a value and by 1 otherwise, so each token
			// is consumed exactly once.
			while (i < args.Length)
			{
				var value = args[i];
				switch (value)
				{
					case CONFORMANCE_PROFILE_SWITCH:
					case CONFORMANCE_PROFILE_SHORT_SWITCH:
						// When a switch is the last token it has no value and only the switch is
						// skipped. The option then keeps its default, so a trailing -cp leaves the
						// profile null and fails below.
						if (args.Length > i + 1)
						{
							var conformanceProfilePath = args[i + 1];
							arguments.ConformanceProfilePath = conformanceProfilePath;
							i += 2;
						}
						else
						{
							i++;
						}
						break;
					case RESULT_SWITCH:
					case RESULT_SHORT_SWITCH:
						if (args.Length > i + 1)
						{
							var resultPath = args[i + 1];
							arguments.ResultPath = resultPath;
							i += 2;
						}
						else
						{
							i++;
						}
						break;
					case LOGS_FILE_SWITCH:
					case LOGS_FILE_SHORT_SWITCH:
						if (args.Length > i + 1)
						{
							i += 2;
						}
						else
						{
							i++;
						}
						break;
					default:
						// A folder is expanded to every file beneath it, recursively. A token that
						// is neither a folder nor an existing file is dropped without an error.
						// For example, "-cp p.cxp in" with in a folder yields the profile p.cxp
						// and all files under in.
						if (_fileAdapter.IsDirectory(value))
						{
							arguments.SourceFiles.AddRange(_fileAdapter.GetFiles(value, "*", SearchOption.AllDirectories));
						}
						else if (_fileAdapter.FileExists(value))
						{
							arguments.SourceFiles.Add(value);
						}
						i++;
						break;
				}
			}

			// The empty check comes before the existence check, so a missing -cp reports
			// "required" rather than "does not exist".
			if (String.IsNullOrEmpty(arguments.ConformanceProfilePath))
			{
				throw new ArgumentException("The conformance Profile file path is required. Please set a valid file : -cp [Path]");
			}

			if (!_fileAdapter.FileExists(arguments.ConformanceProfilePath))
			{
				throw new ArgumentException("The provided conformance profile file does not exist. Please set a valid file : -cp [Path]");
			}
			return arguments;
		}
	}
}
