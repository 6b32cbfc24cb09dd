/*
 * Compares two sets of HL7 messages and writes the differences to a PDF or Excel report. Execute
 * parses the arguments, loads the comparison configuration from an XML file or from defaults, and
 * reads every message from each path into memory. It then builds the report arguments and picks a
 * report writer. The comparator adapter streams each comparison result back through a progress
 * handler, which updates statistics, records unmatched messages and adds difference entries to the
 * open report before the report is finalized.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using Almevan.Conformance.Shared.Presentation.Resources;
using Almevan.Report.MessageComparison;
using Almevan.Shared;
using Almevan.Shared.Adapters;
using Almevan.Shared.Commands;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Adapters;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation.Command.MessageComparisonHL7 {
	public class MessageComparisonHL7Command : IMessageComparisonHL7Command {
		#region Constructors
		/// <summary>
		/// Wires concrete adapters into the main constructor; the parser and the command each get
		/// their own FileAdapter instance.
		/// </summary>
		public MessageComparisonHL7Command () :
			this (
				new MessageComparisonHL7ArgumentsParser (new FileAdapter ()),
				new FileAdapter (),
				new MessageComparisonConfigurationReader_v3_7 (),
				new HL7MessageReaderAdapter (),
				new HL7MessageComparatorAdapter ()) {
		}

		/// <summary>
		/// Takes every collaborator as an interface, so any of them can be replaced with another
		/// implementation.
		/// </summary>
		public MessageComparisonHL7Command (
			IMessageComparisonHL7ArgumentsParser argumentsParser,
			IFileAdapter fileAdapter,
			IMessageComparisonConfigurationReader messageComparisonConfigurationReader,
			IHL7MessageReaderAdapter hl7MessageReader,
			IHL7MessageComparatorAdapter hl7MessageComparatorAdapter) {
			_argumentsParser = argumentsParser;
			_fileAdapter = fileAdapter;
			_messageComparisonConfigurationReader = messageComparisonConfigurationReader;
			_hl7MessageReader = hl7MessageReader;
			_hl7MessageComparatorAdapter = hl7MessageComparatorAdapter;
		}
		#endregion

		#region Properties
		private readonly IMessageComparisonHL7ArgumentsParser _argumentsParser;
		private readonly IFileAdapter _fileAdapter;
		private readonly IMessageComparisonConfigurationReader _messageComparisonConfigurationReader;
		private readonly IHL7MessageReaderAdapter _hl7MessageReader;
		private readonly IHL7MessageComparatorAdapter _hl7MessageComparatorAdapter;
		#endregion

		#region ICommand Methods
		public string Name {
			get { return "Message-Comparison-HL7"; }
		}

		/// <summary>
		/// Configuration must load before the report arguments are built, because the specification
		/// definition package is read from the configuration's reference specification path. Both
		/// message lists are fully loaded before any comparison starts.
		/// </summary>
		public void Execute (string[] args) {
			MessageComparisonHL7Arguments arguments = _argumentsParser.ParseArguments (args);
			MessageComparisonConfiguration messageComparisonConfiguration = LoadConfiguration (arguments.MessageComparisonConfigurationPath);
			List<IMessage> messages1 = LoadMessagesList (arguments.MessagePath1);
			List<IMessage> messages2 = LoadMessagesList (arguments.MessagePath2);
			MessageComparisonReportArgs messageComparisonReportArgs = GetReportArguments (arguments, messageComparisonConfiguration);
			CompareMessagesAndCreateReport (
				messages1,
				messages2,
				arguments,
				messageComparisonConfiguration,
				messageComparisonReportArgs);
		}

		public string GetHelp () {
			return @"
** " + Name + @" **

e.g. " + Name +
					  @" C:\first-document.hl7 C:\second-document.hl7 [-cfg <or> -Configuration ""C:\Message Comparison Configuration.xml""] [-r <or> -Report ""C:\report.pdf""] [-rc <or> -ReportComments """"] [-or <or> -OpenReport] [-lp <or> -LogsFilePath ""C:\logs.txt""]

Source files     : The documents to Convert (can also be folders).
-cfg [optional]  : Message Comparison Configuration file path
-r   [optional]  : Report file path (.pdf or .xlsx)
-rc  [optional]  : Report comments
-or  [optional]  : Open the report after the generation is completed
-lp  [optional]  : Logs file path.

";
		}
		#endregion

		/// <summary>
		/// A null or empty path falls back to the default configuration rather than reading a file.
		/// </summary>
		private MessageComparisonConfiguration LoadConfiguration (string messageComparisonConfigurationPath) {
			if (string.IsNullOrEmpty (messageComparisonConfigurationPath)) {
				return CreateDefaultMessageComparisonConfiguration ();
			}

			// The reader is disposed when the using block exits, after the configuration reader
			// has consumed it.
			using (XmlReader xmlReader = XmlReader.Create (messageComparisonConfigurationPath)) {
				return _messageComparisonConfigurationReader.ReadMessageComparisonConfiguration (xmlReader);
			}
		}

		/// <summary>
		/// Messages from all files under the path are concatenated in the order the file list
		/// returns them, so list positions run across file boundaries.
		/// </summary>
		private List<IMessage> LoadMessagesList (string messagePath) {
			List<IMessage> hl7Messages = new List<IMessage>();
			string[] fileNames = LoadFilesFromDirectory(messagePath);

			foreach (string fileName in fileNames) {
				hl7Messages.AddRange (_hl7MessageReader.LoadMessagePointersFromFile (fileName));
			}

			return hl7Messages;
		}

		/// <summary>
		/// A path that is not an existing directory is returned as a one-element array and treated
		/// as a single file, without checking that the file exists. A directory is searched
		/// recursively with the "*" pattern, so every file in every subfolder is included.
		/// </summary>
		private string[] LoadFilesFromDirectory (string path) {
			return _fileAdapter.DirectoryExists (path) == false ? 
					new[] { path } : 
					_fileAdapter.GetFiles (path, "*", System.IO.SearchOption.AllDirectories);
		}

		/// <summary>
		/// These values serve as the fallback handed to the application settings lookup, so a
		/// stored MessageComparisonConfiguration entry takes their place when one exists.
		/// </summary>
		private MessageComparisonConfiguration CreateDefaultMessageComparisonConfiguration () {
			MessageComparisonConfiguration messageComparisonConfiguration = new MessageComparisonConfiguration {
				CompareMessageBy = CompareMessageByType.Position,
				IgnoreEmptyFields = false,
				CaseSensitiveComparison = true,
				CompareSegmentPosition = true,
				MessageComparisonFilter = new HL7MessageComparisonFilter (),
				MessageComparisonIdentification = new HL7MessageComparisonIdentification ()
			};
			return  ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<MessageComparisonConfiguration> (AppSettingType.MessageComparisonConfiguration, messageComparisonConfiguration, false);
		}

		/// <summary>
		/// The file lists are enumerated again here, separately from LoadMessagesList. Reference
		/// names come from the first path and compared names from the second, matching the order of
		/// messages1 and messages2.
		/// </summary>
		private MessageComparisonReportArgs GetReportArguments (MessageComparisonHL7Arguments arguments, MessageComparisonConfiguration messageComparisonConfiguration) {
			MessageComparisonReportArgs messageComparisonReportArgs = new MessageComparisonReportArgs {
				ReportFilename = arguments.ReportPath,
				Comment = arguments.ReportComments,
				Configuration = messageComparisonConfiguration,
				SpecificationDefinition = SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(messageComparisonConfiguration.ReferenceSpecificationPath)
			};
			messageComparisonReportArgs.ReferenceFilenames.AddRange(LoadFilesFromDirectory(arguments.MessagePath1));
			messageComparisonReportArgs.ComparedFilenames.AddRange(LoadFilesFromDirectory(arguments.MessagePath2));
			return messageComparisonReportArgs;
		}

		private void CompareMessagesAndCreateReport(List<IMessage> messages1, List<IMessage> messages2, MessageComparisonHL7Arguments arguments, MessageComparisonConfiguration messageComparisonConfiguration, MessageComparisonReportArgs messageComparisonReportArgs) {
			// The report type selects both the output format and whether comparison runs at all,
			// since comparison happens only inside the Excel and Pdf branches.
			switch (arguments.ReportType) {
				case DocumentPackageType.Excel:
					CompareMessagesAndCreateExcelReport(messages1, messages2, messageComparisonConfiguration, messageComparisonReportArgs);
					break;

				case DocumentPackageType.Pdf:
					CompareMessagesAndCreatePdfReport(messages1, messages2, messageComparisonConfiguration, messageComparisonReportArgs);
					break;
			}

			// Runs after the using block inside the chosen branch has disposed the report, so the
			// file is written before it is opened with the shell's default handler.
			if (arguments.OpenReport) {
				Process.Start (arguments.ReportPath);
			}
		}

		private void CompareMessagesAndCreatePdfReport(List<IMessage> messages1, List<IMessage> messages2, MessageComparisonConfiguration messageComparisonConfiguration, MessageComparisonReportArgs messageComparisonReportArgs) {
			// The lambda captures the report, so each difference entry is written into the report
			// as results stream in. FinalizeReport runs only after every result has been handled.
			using (MessageComparisonReportPDF report = MessageComparisonReportPDF.InitializeReport (messageComparisonReportArgs)) {
				CompareMessages (messages1, messages2, messageComparisonConfiguration, messageComparisonReportArgs, x =>
					CompareMessagesListsProgressHandler (
						x,
						messageComparisonConfiguration,
						messageComparisonReportArgs,
						c => report.CreateResultsTable (c, messageComparisonConfiguration.CompareMessageBy)));

				report.FinalizeReport (messageComparisonReportArgs);
			}
		}

		private void CompareMessagesAndCreateExcelReport(List<IMessage> messages1, List<IMessage> messages2, MessageComparisonConfiguration messageComparisonConfiguration, MessageComparisonReportArgs messageComparisonReportArgs) {
			// Same flow as the PDF path, except that the Excel results table also receives the
			// report arguments.
			using (MessageComparisonReportExcel report = MessageComparisonReportExcel.InitializeReport (messageComparisonReportArgs)) {
				CompareMessages (messages1, messages2, messageComparisonConfiguration, messageComparisonReportArgs, x =>
					CompareMessagesListsProgressHandler (
						x,
						messageComparisonConfiguration,
						messageComparisonReportArgs,
						c => report.CreateResultsTable(messageComparisonReportArgs, messageComparisonConfiguration.CompareMessageBy, c)));

				report.FinalizeReport (messageComparisonReportArgs);
			}
		}

		private void CompareMessages(List<IMessage> messages1, List<IMessage> messages2, MessageComparisonConfiguration messageComparisonConfiguration, MessageComparisonReportArgs messageComparisonReportArgs, Action<MessageComparisonResult> compareMessagesListsProgressHandler) {
			// Position and Field are the only modes with a branch; any other CompareMessageBy
			// value performs no comparison. Both branches share the same progress and limit
			// handlers.
			if (messageComparisonConfiguration.CompareMessageBy == CompareMessageByType.Position) {
				_hl7MessageComparatorAdapter.CompareMessagesListsByPosition (
					messages1,
					messages2,
					messageComparisonConfiguration,
					compareMessagesListsProgressHandler,
					x => LimitReachedHandler (x, messageComparisonConfiguration, messageComparisonReportArgs));
			} else if (messageComparisonConfiguration.CompareMessageBy == CompareMessageByType.Field) {
				_hl7MessageComparatorAdapter.CompareMessagesListsByFields (
					messages1,
					messages2,
					messageComparisonConfiguration,
					compareMessagesListsProgressHandler,
					x => LimitReachedHandler (x,
						messageComparisonConfiguration,
						messageComparisonReportArgs));
			}
		}

		/// <summary>
		/// Called once per comparison result. Statistics are updated for every result, including
		/// results with no differences.
		/// </summary>
		private void CompareMessagesListsProgressHandler(MessageComparisonResult messageComparisonResult, MessageComparisonConfiguration messageComparisonConfiguration, MessageComparisonReportArgs messageComparisonReportArgs, Action<MessageComparisonReportEntry> addDifferentMessagesToReportAction) {
			messageComparisonReportArgs.Statistics.UpdateStatistics (messageComparisonResult);

			// A missing first message means the message exists only in the second list, so it is
			// recorded on the right side; a missing second message is recorded on the left side.
			if (messageComparisonResult.Message1 == null) {
				MessageComparisonReportUtil.AddUnmatchedMessagesEntry (
					messageComparisonResult,
					messageComparisonReportArgs.RightUnmatchedMessageIdentifiers);
			} else if (messageComparisonResult.Message2 == null) {
				MessageComparisonReportUtil.AddUnmatchedMessagesEntry (
					messageComparisonResult,
					messageComparisonReportArgs.LeftUnmatchedMessageIdentifiers);
			}

			if (messageComparisonResult.Differences.IsNotEmpty()) {
				// In Field mode the entry is keyed by the message identifier. In Position mode it
				// is keyed by the progression index, because messages are paired by their place in
				// the lists.
				MessageComparisonReportEntry entry = messageComparisonConfiguration.CompareMessageBy == CompareMessageByType.Field ?
						new MessageComparisonReportEntry (messageComparisonResult.MessageIdentifier, messageComparisonResult.Differences) :
						new MessageComparisonReportEntry (messageComparisonResult.ProgessionIndex, messageComparisonResult.Differences);
				addDifferentMessagesToReportAction(entry);
			}

			// Progress is logged at every multiple of 5000 and at the final index. For example,
			// with MessageCount 12000 it logs at indices 0, 5000, 10000 and 11999.
			if (messageComparisonResult.ProgessionIndex % 5000 == 0 || messageComparisonResult.ProgessionIndex == messageComparisonResult.MessageCount - 1) {
				int progress = MathUtil.GetPercent (messageComparisonResult.ProgessionIndex, messageComparisonResult.MessageCount);
				ErrorUtil.Info (string.Format (" - {0}%", progress));
			}
		}

		private void LimitReachedHandler (LimitReachedArguments args, MessageComparisonConfiguration messageComparisonConfiguration, MessageComparisonReportArgs messageComparisonReportArgs) {
			// The arguments are stored on the report arguments that FinalizeReport later receives,
			// and a warning is logged with the configured maximum difference count, the current
			// message and the total message count.
			messageComparisonReportArgs.LimitReachedArguments = args;

			ErrorUtil.Warn (string.Format (
										Resource.lblMessageComparisonHL7Command_LimitReachedWarning,
											messageComparisonConfiguration.MaximumDifferencesCount,
											args.CurrentMessage,
											args.MessageCount));
		}
	}
}
