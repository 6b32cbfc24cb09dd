/*
 * Turns a command-line token array into a ConvertXMLToHL7Arguments object by scanning the tokens
 * from left to right. Each recognised switch consumes its value, and any other token is checked
 * through the file adapter as a folder or a file to convert. After the scan, one cross-check
 * rejects an existing file as the result path for the folder-based result type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Almevan.Shared.Adapters;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Commands.ConvertXMLToHL7
{
	public class ConvertXMLToHL7ArgumentsParser : IConvertXMLToHL7ArgumentsParser
	{
		public const string RESULT_SWITCH = "-Results";
		public const string RESULT_SHORT_SWITCH = "-r";
		public const string SPLIT_RESULT_TYPE_SWITCH = "-ResultType";
		public const string SPLIT_RESULT_TYPE_SHORT_SWITCH = "-rt";
		public const string LOGS_FILE_SWITCH = "-LogsFilePath";
		public const string LOGS_FILE_SHORT_SWITCH = "-lp";

		private readonly IFileAdapter _fileAdapter;

		public ConvertXMLToHL7ArgumentsParser(IFileAdapter fileAdapter)
		{
			_fileAdapter = fileAdapter;
		}
		/// <summary>
		/// Tokens that are neither a switch nor an existing folder or file are passed over without
		/// error. A switch given as the last token is stepped past with no value.
		/// </summary>
		public ConvertXMLToHL7Arguments ParseArguments(string[] args)
		{
			var arguments = new ConvertXMLToHL7Arguments();
			var i = 0;
			while (i < args.Length)
			{
				var value = args[i];
				switch (value)
				{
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
					case SPLIT_RESULT_TYPE_SWITCH:
					case SPLIT_RESULT_TYPE_SHORT_SWITCH:
						if (args.Length > i + 1)
						{
							var resultType = args[i + 1];
							arguments.SplitResultType = EnumUtil.TryParse<SplitResultsOptions>(resultType, SplitResultsOptions.NoSplit);
							if (arguments.SplitResultType == SplitResultsOptions.CustomizedSize || arguments.SplitResultType == SplitResultsOptions.MessageCount)
							{
								// A numeric third token is taken as the size or count, so "-rt
								// MessageCount 100" advances i by 3 in total. A non-numeric token
								// is left for the next pass of the loop.
								if (args.Length > i + 2 && int.TryParse(args[i + 2], out _))
								{
									arguments.SplitResultTypeArgument = args[i + 2].TryParseInt(1);
									i++;
								}
							}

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
							// The log path value is consumed here so that it is not mistaken for a
							// source file.
							i += 2;
						}
						else
						{
							i++;
						}
						break;
					default:
						if (_fileAdapter.IsDirectory(value))
						{
							// Folders are expanded recursively, adding every file beneath them
							// with no extension filter.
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

			if (arguments.SplitResultType == SplitResultsOptions.InitialFileStructure && _fileAdapter.FileExists(arguments.ResultPath))
			{
				throw new ArgumentException($"The result path for this result type has to be a folder: {RESULT_SHORT_SWITCH} [/Folder/] {SPLIT_RESULT_TYPE_SHORT_SWITCH} [{arguments.SplitResultType}]");
			}

			return arguments;
		}
	}
}
