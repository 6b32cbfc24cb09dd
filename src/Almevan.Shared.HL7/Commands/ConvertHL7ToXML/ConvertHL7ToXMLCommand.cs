/*
 * Runs the Convert-HL7-To-XML command: parses the arguments, loads the conformance profile package
 * once, then reads every source file message by message. Each message is converted to XML with the
 * shared specification and written to its own numbered file in the result folder. The message
 * counter is shared across all files, so numbering runs continuously through the whole run.
 */
using System;
using System.IO;
using Almevan.Shared.Adapters;
using Almevan.Shared.Commands;
using Almevan.Shared.HL7.Adapters;
using Almevan.Shared.HL7.Service;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Commands.ConvertHL7ToXML
{
	public class ConvertHL7ToXMLCommand : IConvertHL7ToXMLCommand
	{
		private readonly IConvertHL7ToXMLArgumentsParser _argumentsParser;
		private readonly IConvertHL7ToXMLService _convertHL7ToXMLService;
		private readonly IHL7MessageReaderAdapter _HL7MessageReader;
		private readonly IFileAdapter _fileAdapter;

		/// <summary>
		/// Parameterless constructor wiring the concrete parser, service, reader and file adapter;
		/// the other constructor accepts substitutes.
		/// </summary>
		public ConvertHL7ToXMLCommand() : this(new ConvertHL7ToXMLArgumentsParser(new FileAdapter()), new ConvertHL7ToXMLService(new MessageTreeService()), new HL7MessageReaderAdapter(), new FileAdapter())
		{
		}
		public ConvertHL7ToXMLCommand(IConvertHL7ToXMLArgumentsParser argumentsParser, IConvertHL7ToXMLService convertHL7ToXMLService, IHL7MessageReaderAdapter HL7MessageReader, IFileAdapter fileAdapter)
		{
			_argumentsParser = argumentsParser;
			_convertHL7ToXMLService = convertHL7ToXMLService;
			_HL7MessageReader = HL7MessageReader;
			_fileAdapter = fileAdapter;
		}

		public string Name => "Convert-HL7-To-XML";

		public void Execute(string[] args)
		{
			var arguments = _argumentsParser.ParseArguments(args);
			var messageCount = 0;
			// Loaded once before the loop and reused for every message in every file.
			var specificationDefinition = SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(arguments.ConformanceProfilePath);

			var i = 0;
			// Created before any message is written, since WriteAllText needs the folder to exist;
			// an existing folder is left as is.
			Directory.CreateDirectory(arguments.ResultPath);
			foreach (var sourcePath in arguments.SourceFiles)
			{
				ErrorUtil.Info($"Processing file {++i} of {arguments.SourceFiles.Count}, filename: {sourcePath}");
				// Null patterns are passed for all three delimiters and true for loadSegment; each
				// message read invokes the handler synchronously.
				_HL7MessageReader.ReadMessagesFromFile(sourcePath, null,
					null, null, true, (sender, e) =>
					{
						// messageCount lives outside the file loop. For example, files with 3 and
						// 2 messages produce result_1.xml through result_5.xml, and a second run
						// into the same folder overwrites files with matching names.
						ConvertMessageAndSaveResult(e.Message, arguments, ++messageCount, specificationDefinition);
					});
			}

			ErrorUtil.Info("Conversion completed!");
		}

		public string GetHelp() => $@"
** {Name} **

e.g. {Name} C:\first-document.hl7 D:\second-document.hl7 [-cp <or> -ConformanceProfile ""C:\HL7Reference\HL7 v2.5.1.cxp""] [-r <or> -Results ""D:\results\""] [-lp <or> -LogsFilePath ""C:\logs.txt""]

Source files     : The documents to Convert (can also be folders).
-cp  [required]  : Conformance Profile file path. The value has to be a .cxp path.
-r   [optional]  : Result folder path. The value has to be a folder [default: .\Results].
-lp  [optional]  : Logs file path.

";
		private void ConvertMessageAndSaveResult(Message.Message message, ConvertHL7ToXMLArguments arguments, int messageCount, SpecificationDefinition specificationDefinition)
		{
			var result = _convertHL7ToXMLService.ConvertToXml(message, specificationDefinition);
			// Writes through System.IO.File directly rather than through _fileAdapter.
			File.WriteAllText(System.IO.Path.Combine(arguments.ResultPath, $"result_{messageCount}.xml"), result);
		}
	}
}
