/*
 * Runs the de-identification command: it parses the arguments, loads the optional conformance
 * profile and the required settings file, and checks that any settings needing a profile have one.
 * It then streams every message of every source file through the de-identifier into a result
 * writer. The settings and profile must be loaded before the context is built, and the output
 * folder must exist before the writer is opened. A persistent dictionary stays attached to the
 * context for the whole run and carries the values already processed from one message and file to
 * the next.
 */
using System;
using Almevan.Shared.Adapters;
using Almevan.Shared.Commands;
using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.HL7.Adapters;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Util;
using System.IO;
using System.Linq;

namespace Almevan.Shared.HL7.Commands.DeIdentifyHL7
{
	public class DeIdentifyHL7Command : IDeIdentifyHL7Command
	{
		private readonly IDeIdentifyHL7ArgumentsParser _argumentsParser;
		private readonly IHL7MessageReaderAdapter _hl7MessageReader;
		private readonly IHL7MessageDeIdentifier _hl7MessageDeIdentifier;
		private readonly IFileAdapter _fileAdapter;
		private readonly IHL7MessageWriterAdapter _hl7MessageWriter;

		/// <summary>
		/// Wires up the concrete adapters; the parser and the command each receive their own
		/// FileAdapter instance.
		/// </summary>
		public DeIdentifyHL7Command() : this(new DeIdentifyHL7ArgumentsParser(new FileAdapter()), new HL7MessageReaderAdapter(), new HL7MessageDeIdentifier(), new HL7MessageWriterAdapter(), new FileAdapter())
		{
		}
		public DeIdentifyHL7Command(IDeIdentifyHL7ArgumentsParser argumentsParser, IHL7MessageReaderAdapter hl7MessageReader,
			IHL7MessageDeIdentifier hl7MessageDeIdentifier, IHL7MessageWriterAdapter hl7MessageWriter, IFileAdapter fileAdapter)
		{
			_argumentsParser = argumentsParser;
			_hl7MessageReader = hl7MessageReader;
			_hl7MessageDeIdentifier = hl7MessageDeIdentifier;
			_hl7MessageWriter = hl7MessageWriter;
			_fileAdapter = fileAdapter;
		}

		public string Name => "De-Identify-HL7";

		/// <summary>
		/// Any ArgumentException from parsing or validation is thrown before any output directory
		/// or file is created.
		/// </summary>
		public void Execute(string[] args)
		{
			var arguments = _argumentsParser.ParseArguments(args);
			var specificationDefinition = GetSpecificationDefinition(arguments);
			var deIdentificationSettings = GetDeIdentificationSettings(arguments, specificationDefinition);
			var context = GetDeIdentificationContext(deIdentificationSettings);

			// Runs before the writer is created so that the folder it writes into already exists.
			CreateResultPathDirectory(arguments);
			using (var fileWriter = GetFileWriter(arguments))
			{
				// The dictionary is assigned inside the using statement, so it is disposed after
				// the last file while the writer is still open.
				using (context.ProcessedElements = GetPersistentDictionary(arguments))
				{
					var i = 0;
					foreach (var fileName in arguments.Files)
					{
						ErrorUtil.Info($"Processing file {++i} of {arguments.Files.Count}, filename: {fileName}");
						// Tells the writer that a new source file begins before any of that file's
						// messages are written.
						fileWriter.IncrementFile(new OpenSaveEntry(fileName));
						_hl7MessageReader.ReadMessagesFromFile(fileName,
							arguments.MessageBeginningDelimiterRegex,
							arguments.MessageEndingDelimiterRegex,
							arguments.SegmentEndingDelimiterRegex, true, (sender, e) =>
						{
							// Called for each message the reader raises, so each message is
							// de-identified and written as it arrives, all with the same context.
							DeIdentifyMessageAndSaveResult(e.Message, deIdentificationSettings.Fields, arguments.DeIdentificationOptions, context, fileWriter);
						});
					}
				}
			}
			ErrorUtil.Info("De-identification completed!");
		}

		public string GetHelp() => $@"
** {Name} **

e.g. {Name} C:\first-document.hl7 D:\second-document.hl7 -de <or> -DeIdentificationRules ""C:\My DeIdentification settings.cxd"" [-cp <or> -ConformanceProfile ""C:\HL7Reference\HL7 v2.5.1.cxp""] [-pi <or> -PersistedIdentities ""D:\persistence-xml.dic""] [-r <or> -Results ""D:\results.hl7""] [-rt MessageCount 100] [-opt <or> -Options GenerateValueOnEmptyField|IgnoreQuote] [-mbd <or> -MessageBeginningDelimiter ""regex""] [-med <or> -MessageEndingDelimiter ""regex""] [-sed <or> -SegmentEndingDelimiter ""regex""] [-lp <or> -LogsFilePath ""C:\logs.txt""]

Source files     : The documents to De-Identify (can also be folders).
-de  required    : De-identification settings file path.
-cp  [optional]  : Conformance Profile file path. Required if your de-identification file contains data-type settings, or if any de-identification settings have a precondition.
-pi  [optional]  : Persisted identities file path (if the file already exists, the context will be loaded from it).
-r   [optional]  : Result file path. [default: .\results.txt].
-rt  [optional]  : Result format type: 'InitialFileStructure' to reflect the initial file structure (-r is required for InitialFileStructure. The -r value has to be a folder)
                                       'CustomizedSize' to split by file size, in MB, followed by the size amount (The -r value has to be a file)
                                       'MessageCount' to split by message count, followed by the amount (The -r value has to be a file)
                                       'NoSplit' to save the result to a single file (default value) (The -r value has to be a file)
-opt [optional]  : Set de-identification options: 'ConsiderIdAsNumeric' to consider 001234 and 1234 as equivalent
                                                  'GenerateValueOnEmptyField' to populate empty field with generated values if applicable
                                                  'IgnoreQuote' to consider '1234', ""1234"" and 1234 as equivalent
                                          remark: GenerateValueOnEmptyField|IgnoreQuote will enable both options.
-mbd [optional]  : Message beginning delimiter (in regex format)
-med [optional]  : Message ending delimiter (in regex format)
-sed [optional]  : Segment ending delimiter (in regex format)
-lp  [optional]  : Logs file path.

";

		/// <summary>
		/// For InitialFileStructure the result path is itself a folder. For the other types it
		/// names a file, so only its parent is created; for example, D:\out\results.hl7 creates
		/// D:\out.
		/// </summary>
		private void CreateResultPathDirectory(DeIdentifyHL7Arguments arguments)
		{
			if(arguments.DeIdentificationResultType == SplitResultsOptions.InitialFileStructure)
			{
				Directory.CreateDirectory(arguments.DeIdentificationResultPath);
			}
			else
			{
				(Directory.GetParent(arguments.DeIdentificationResultPath)).Create();
			}
		}
		private IFileWriter GetFileWriter(DeIdentifyHL7Arguments arguments)
		{
			return FileWriterFactory.GetFileWriter(arguments.DeIdentificationResultType, new OpenSaveEntry(arguments.DeIdentificationResultPath), arguments.DeIdentificationResultTypeArgument, arguments.DeIdentificationResultTypeArgument);
		}
		/// <summary>
		/// A missing profile path is allowed and passed on to the loader; only a path that is set
		/// but points to no file is rejected. Later checks treat a null definition as no profile.
		/// </summary>
		private SpecificationDefinition GetSpecificationDefinition(DeIdentifyHL7Arguments arguments)
		{
			if (!String.IsNullOrEmpty(arguments.ConformanceProfilePath) && !_fileAdapter.FileExists(arguments.ConformanceProfilePath))
			{
				throw new ArgumentException($"The provided conformance profile file does not exist. Please set a valid file.");
			}

			return SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(arguments.ConformanceProfilePath);
		}

		/// <summary>
		/// The checks run in this order: the settings file must exist, and after deserialising,
		/// data-type settings and any generator precondition each require a profile. Only then are
		/// generated fields added using the profile, which may be null.
		/// </summary>
		private DeIdentificationSettings GetDeIdentificationSettings(DeIdentifyHL7Arguments arguments, SpecificationDefinition specificationDefinition)
		{
			if (!_fileAdapter.FileExists(arguments.DeIdentificationSettingsPath))
			{
				throw new ArgumentException("The provided de-identification settings file does not exist. Please set a valid file.");
			}

			var deIdentificationSettings = XmlUtil.Deserialize<DeIdentificationSettings>(arguments.DeIdentificationSettingsPath);

			if (deIdentificationSettings.ContainsDataType && specificationDefinition == null)
			{
				throw new ArgumentException(
					"The provided de-identification settings defines data-type settings, but the required conformance profile is not set. Please set a valid conformance profile [-cp].");
			}

			// The empty property pattern matches any non-null precondition, in both the field
			// settings and the data-type settings.
			if (deIdentificationSettings.Fields.Any(x => x.Generator.Precondition is { }) ||
				deIdentificationSettings.DataTypes.Any(x => x.Generator.Precondition is { }))
			{
				if (specificationDefinition == null)
				{
					throw new ArgumentException(
						"The provided de-identification settings defines settings that have a precondition, but the required conformance profile is not set. Please set a valid conformance profile [-cp].");
				}
			}

			deIdentificationSettings.AddGeneratedField(specificationDefinition);

			return deIdentificationSettings;
		}
		private DeIdentificationContext GetDeIdentificationContext(DeIdentificationSettings deIdentificationSettings)
		{
			var context = new DeIdentificationContext();
			foreach (var field in deIdentificationSettings.Fields)
			{
				// Only field generators register recycling sequence variables here; data-type
				// settings are not walked.
				context.VariableContext.AddRecyclingSequenceVariables(field.Generator);
			}

			return context;
		}
		private GenericPersistentDictionary GetPersistentDictionary(DeIdentifyHL7Arguments arguments)
		{
			var persistenceFilePath = arguments.PersistentDictionaryPath;
			// Without a persistence path the dictionary is never saved; with one it is saved
			// periodically to that file.
			return new GenericPersistentDictionary(persistenceFilePath, !String.IsNullOrEmpty(persistenceFilePath) ? PersistentDictionarySaveFrequency.Periodically : PersistentDictionarySaveFrequency.Never, new DeIdentificationValueDictionaryProvider());
		}
		private void DeIdentifyMessageAndSaveResult(Message.Message message, System.Collections.Generic.List<DeIdentificationField> fields, DeIdentificationOptions options, DeIdentificationContext context, IFileWriter fileWriter)
		{
			var deIdentifiedMessage = _hl7MessageDeIdentifier.DeIdentifySingleMessage(fields, message, options, context);
			var messageStr = _hl7MessageWriter.WriteHL7Message(deIdentifiedMessage);
			// Each message is serialised and written with Environment.NewLine appended, which
			// separates the entries.
			fileWriter.WriteEntry(messageStr + Environment.NewLine);
		}
	}
}
