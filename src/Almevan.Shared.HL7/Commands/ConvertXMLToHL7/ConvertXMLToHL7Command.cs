/*
 * Runs the Convert-XML-To-HL7 command. It parses the arguments, prepares the output location, and
 * opens one file writer chosen by the split mode. Each source file is read as UTF-8 and converted
 * to HL7 text, which is written as one entry. IncrementFile is called with the source path before
 * each write so the writer knows which input the entry comes from.
 */
using System;
using System.IO;
using System.Text;
using Almevan.Shared.Adapters;
using Almevan.Shared.Commands;
using Almevan.Shared.HL7.Service;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Commands.ConvertXMLToHL7
{
	public class ConvertXMLToHL7Command : IConvertXMLToHL7Command
	{
		private readonly IConvertXMLToHL7ArgumentsParser _argumentsParser;
		private readonly IConvertXMLToHL7Service _convertXMLToHL7Service;
		private readonly IFileAdapter _fileAdapter;

		/// <summary>
		/// Parameterless constructor wiring the concrete parser, conversion service and file
		/// adapter.
		/// </summary>
		public ConvertXMLToHL7Command() : this(new ConvertXMLToHL7ArgumentsParser(new FileAdapter()), new ConvertXMLToHL7Service(),new
			FileAdapter())
		{
		}
		public ConvertXMLToHL7Command(IConvertXMLToHL7ArgumentsParser argumentsParser, IConvertXMLToHL7Service convertXMLToHL7Service, IFileAdapter fileAdapter)
		{
			_argumentsParser = argumentsParser;
			_convertXMLToHL7Service = convertXMLToHL7Service;
			_fileAdapter = fileAdapter;
		}

		public string Name => "Convert-XML-To-HL7";

		public void Execute(string[] args)
		{
			var arguments = _argumentsParser.ParseArguments(args);
			// Must run before GetFileWriter so that the target folder exists when the writer opens
			// its output.
			CreateResultPathDirectory(arguments);
			var i = 0;
			// The using block disposes the writer after the last entry, and also when a read or
			// conversion throws.
			using (var fileWriter = GetFileWriter(arguments))
			{
				foreach (var sourcePath in arguments.SourceFiles)
				{
					ErrorUtil.Info($"Processing file {++i} of {arguments.SourceFiles.Count}, filename: {sourcePath}");
					
					// Called before WriteEntry; the InitialFileStructure mode needs the current
					// source path to mirror the input layout.
					fileWriter.IncrementFile(new OpenSaveEntry(sourcePath));
					
					var documentSource = _fileAdapter.ReadAllText(sourcePath,Encoding.UTF8);
					var documentOutput = _convertXMLToHL7Service.ConvertToHL7(documentSource);

					fileWriter.WriteEntry(documentOutput);
				}
			}

			ErrorUtil.Info("Conversion completed!");
		}

		public string GetHelp() => $@"
** {Name} **

e.g. {Name} C:\first-document.xml D:\second-document.xml [-r <or> -Results ""D:\results\""] [-rt <or> -ResultType ""MessageCount 100""] [-lp <or> -LogsFilePath ""C:\logs.txt""]

Source files     : The documents to Convert (can also be folders).
-r   [optional]  : Result file path. The value has to be a file by default. [default: .\result.txt].
-rt  [optional]  : Result format type: 'InitialFileStructure' to reflect the initial file structure (-r is required for InitialFileStructure. The -r value has to be a folder)
                                       'CustomizedSize' to split by file size, in MB, followed by the size amount (The -r value has to be a file)
                                       'MessageCount' to split by message count, followed by the amount (The -r value has to be a file)
                                       'NoSplit' to save the result to a single file (default value) (The -r value has to be a file)
-lp  [optional]  : Logs file path.

";

		private void CreateResultPathDirectory(ConvertXMLToHL7Arguments arguments)
		{
			// In InitialFileStructure mode ResultPath is a folder, so the folder itself is
			// created. In the other modes ResultPath is a file, so only its parent is created; for
			// example, D:\out\result.txt creates D:\out.
			if (arguments.SplitResultType == SplitResultsOptions.InitialFileStructure)
			{
				Directory.CreateDirectory(arguments.ResultPath);
			}
			else
			{
				Directory.GetParent(arguments.ResultPath).Create();
			}
		}
		private IFileWriter GetFileWriter(ConvertXMLToHL7Arguments arguments)
		{
			// SplitResultTypeArgument is passed twice, once for each numeric parameter of the
			// factory.
			return FileWriterFactory.GetFileWriter(arguments.SplitResultType, new OpenSaveEntry(arguments.ResultPath), arguments.SplitResultTypeArgument, arguments.SplitResultTypeArgument);
		}
	}
}
