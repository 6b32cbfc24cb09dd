/*
 * Runs one message comparison from the command line. It parses the arguments, then loads the
 * comparison configuration and reads both message sets. It then prepares the report arguments and
 * streams each comparison result into a PDF or Excel report before finalizing it. These steps
 * share state through private properties, so their order matters: report arguments need the loaded
 * configuration, and the progress handler writes into the report arguments' statistics. Every
 * exception is logged, printed and sent to the error server through ManageException. Ctrl+C sets a
 * flag that stops further message files from being loaded.
 */
using Almevan.MessageComparison.Console.Resources;
using Almevan.Report.MessageComparison;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Message;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Almevan.MessageComparison.Console
{
    public class MessageComparisonConsole
    {
        /// <summary>
        /// Set from the Ctrl+C handler, which can run on another thread. It is checked only between
        /// message files in ReadMessagesFromPath.
        /// </summary>
        private volatile bool _stopProcess;
        private MessageComparisonArguments Arguments { get; set; }

        private MessageComparisonConfiguration MessageComparisonConfiguration { get; set; }

        private List<IMessage> Messages1 { get; set; }

        private List<IMessage> Messages2 { get; set; }

        private MessageComparisonReportArgs MessageComparisonReportArgs { get; set; }

        public void Process(string[] args)
        {
            try
            {
                System.Console.CancelKeyPress += Console_CancelKeyPress;

                // False when the user asked for help and also when parsing threw. In the second
                // case the error is already reported and the help text follows it.
                if (HandleArguments(args))
                {
                   WriteInfo(Resource.ProcessStarted);

                    // The order is required: configuration feeds the report arguments, and the
                    // report arguments must exist before comparison results reach
                    // CompareMessagesListsProgressHandler.
                    LoadConfiguration();
                    LoadMessagesLists();
                    LoadMessageComparisonReportArgs();
                    ProcessComparisonAndCreateReport();

                    WriteInfo(Resource.ProcessCompleted);
                }
                else
                {
                   ShowHelp();
                   // Waits for input before returning, which keeps the help text on screen.
                   System.Console.Read();
                }
            }
            catch(Exception e)
            {
                ManageException(e);
            }
            finally
            {
                // Unsubscribing in finally keeps a reused instance from registering the handler
                // twice.
                System.Console.CancelKeyPress -= Console_CancelKeyPress;
            }
        }

        private bool HandleArguments(string[] args)
        {
            try
            {
                Arguments = MessageComparisonArguments.ParseArguments(args);
                return Arguments != null;
            }
            catch (Exception e)
            {
                ManageException(e);
                return false;
            }
        }

        private void LoadConfiguration()
        {
            if (string.IsNullOrEmpty(Arguments.MessageComparisonConfigurationPath))
            {
                WriteInfo(Resource.LoadingDefaultConfiguration);
                MessageComparisonConfiguration = CreateDefaultMessageComparisonConfiguration();
            }
            else
            {
                WriteInfo(string.Format(Resource.LoadingConfigurationFile, Arguments.MessageComparisonConfigurationPath));
                MessageComparisonConfiguration = MessageComparisonConfigurationUtil.LoadMessageComparisonConfiguration(Arguments.MessageComparisonConfigurationPath, 
                    args => WriteWarning(Resource.UnknownMessageComparisonConfigurationVerison));
            }
        }

        private void LoadMessagesLists()
        {
            Messages1 = ReadMessagesFromPath(Arguments.MessagePath1);
            Messages2 = ReadMessagesFromPath(Arguments.MessagePath2);
        }

        private void ProcessComparisonAndCreateReport()
        {
            WriteInfo(string.Format(Resource.GeneratingReport, Arguments.ReportPath));

            // Only PDF and Excel are handled, which matches the only types ParseArguments accepts.
            switch (Arguments.ReportType)
            {
                case DocumentPackageType.PDF:
                    ProcessComparisonAndCreatePdfReport();
                    break;

                case DocumentPackageType.Excel:
                    ProcessComparisonAndCreateExcelReport();
                    break;
            }

            if (Arguments.OpenReport)
            {
                // Runs after the using block of the report method has disposed the report.
                System.Diagnostics.Process.Start(Arguments.ReportPath);
            }
        }

        private void ProcessComparisonAndCreatePdfReport()
        {
            using (var report = MessageComparisonReportPDF.InitializeReport(MessageComparisonReportArgs))
            {
                // The PDF and Excel writers take their arguments in a different order, so each
                // method wraps its writer in the same action shape for the shared progress
                // handler.
                Action<MessageComparisonReportEntry> AddDifferentMessagesToReportAction = 
                    messageComparisonResult => report.CreateResultsTable(messageComparisonResult, MessageComparisonConfiguration.CompareMessageBy);

                ProcessComparison(messageComparisonResult => CompareMessagesListsProgressHandler(messageComparisonResult, AddDifferentMessagesToReportAction));

                WriteInfo(string.Format(Resource.FinalizingReport, Arguments.ReportPath));
                report.FinalizeReport(MessageComparisonReportArgs);
            }
        }

        private void ProcessComparisonAndCreateExcelReport()
        {
            using (var report = MessageComparisonReportExcel.InitializeReport(MessageComparisonReportArgs))
            {
                Action<MessageComparisonReportEntry> AddDifferentMessagesToReportAction =
                    messageComparisonResult => report.CreateResultsTable(MessageComparisonReportArgs, MessageComparisonConfiguration.CompareMessageBy, messageComparisonResult);

                ProcessComparison(messageComparisonResult => CompareMessagesListsProgressHandler(messageComparisonResult, AddDifferentMessagesToReportAction));
                WriteInfo(string.Format(Resource.FinalizingReport, Arguments.ReportPath));
                report.FinalizeReport(MessageComparisonReportArgs);
            }
        }

        private void ProcessComparison(Action<MessageComparisonResult> compareMessagesListsProgressHandler)
        {
            WriteInfo(Resource.ComparingMessages);

            // A CompareMessageBy value other than Position or Field makes no comparison, but the
            // empty report is still finalized.
            if (MessageComparisonConfiguration.CompareMessageBy == CompareMessageByType.Position)
            {
                HL7MessageComparator.CompareMessagesListsByPosition(
                    Messages1,
                    Messages2,
                    MessageComparisonConfiguration,
                    compareMessagesListsProgressHandler,
                    LimitReachedHandler);
            }
            else if (MessageComparisonConfiguration.CompareMessageBy == CompareMessageByType.Field)
            {
                HL7MessageComparator.CompareMessagesListsByFields(
                    Messages1, 
                    Messages2, 
                    MessageComparisonConfiguration, 
                    compareMessagesListsProgressHandler,
                    LimitReachedHandler);
            }
        }

        private void LoadMessageComparisonReportArgs()
        {
            MessageComparisonReportArgs = new MessageComparisonReportArgs();
            MessageComparisonReportArgs.ReportFilename = Arguments.ReportPath;
            MessageComparisonReportArgs.Comment = Arguments.ReportComments;
            // A directory argument lists every file it directly contains, the same list
            // ReadMessagesFromPath loaded messages from.
            MessageComparisonReportArgs.ReferenceFilenames.AddRange(LoadFilesPath(Arguments.MessagePath1));
            MessageComparisonReportArgs.ComparedFilenames.AddRange(LoadFilesPath(Arguments.MessagePath2));
            MessageComparisonReportArgs.Configuration = MessageComparisonConfiguration;
            // Depends on LoadConfiguration having run, because the specification path comes from
            // the configuration.
            MessageComparisonReportArgs.SpecificationDefinition = SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(MessageComparisonConfiguration.ReferenceSpecificationPath);
        }

        private void ShowHelp()
        {
            System.Console.WriteLine(Resource.Help);
        }

        private List<IMessage> ReadMessagesFromPath(string path)
        {
            var messages = new List<IMessage>();
            var filenames = LoadFilesPath(path);

            foreach (var filename in filenames)
            {
                WriteInfo(string.Format(Resource.LoadingMessagesFile, filename));

                // After Ctrl+C the loop still logs each remaining file name but loads no more
                // messages, so the comparison runs on a partial list.
                if (!_stopProcess)
                {
                    // Only the loaded items that implement IMessage are kept.
                    messages.AddRange(HL7MessageReader.LoadMessagePointersFromFile(filename).OfType<IMessage>());
                }
            }

            return messages;
        }

        /// <summary>
        /// Directory.GetFiles without a search option returns only the top-level files, so
        /// subdirectories are not searched. A path that is not a directory is returned as is, as a
        /// single entry.
        /// </summary>
        private string[] LoadFilesPath(string path)
        {
            if (Directory.Exists(path))
            {
                return Directory.GetFiles(path);
            }
            else
            {
                return new[] { path };
            }
        }

        /// <summary>
        /// Called for each comparison result. Statistics are always updated, but only results with
        /// differences reach the report.
        /// </summary>
        private void CompareMessagesListsProgressHandler(MessageComparisonResult messageComparisonResult, Action<MessageComparisonReportEntry> addDifferentMessagesToReportAction)
        {
            MessageComparisonReportArgs.Statistics.UpdateStatistics(messageComparisonResult);

            // In field mode a missing side means no counterpart was matched. A null Message1 goes
            // to the right-unmatched list and a null Message2 to the left-unmatched list.
            if (MessageComparisonConfiguration.CompareMessageBy == CompareMessageByType.Field)
            {
                if(messageComparisonResult.Message1 == null)
                {
                    MessageComparisonReportUtil.AddUnmatchedMessagesEntry(messageComparisonResult, MessageComparisonReportArgs.RightUnmatchedMessageIdentifiers);
                }
                else if(messageComparisonResult.Message2 == null)
                {
                    MessageComparisonReportUtil.AddUnmatchedMessagesEntry(messageComparisonResult, MessageComparisonReportArgs.LeftUnmatchedMessageIdentifiers);
                }
            }

            if (messageComparisonResult.Differences.IsNotEmpty())
            {
                // Field mode keys the entry by message identifier, while position mode keys it by
                // the message's index in the list.
                var messageComparisonReportEntry = MessageComparisonConfiguration.CompareMessageBy == CompareMessageByType.Field ?
                    new MessageComparisonReportEntry(messageComparisonResult.MessageIdentifier, messageComparisonResult.Differences) :
                    new MessageComparisonReportEntry(messageComparisonResult.ProgessionIndex, messageComparisonResult.Differences);

                addDifferentMessagesToReportAction(messageComparisonReportEntry);
            }

            // Prints progress at index 0, at every multiple of 5000, and at the last index. For
            // example, with 12000 messages it prints at 0, 5000, 10000 and 11999.
            if (messageComparisonResult.ProgessionIndex % 5000 == 0 || messageComparisonResult.ProgessionIndex == messageComparisonResult.MessageCount - 1)
            {
                var percent = MathUtil.GetPercent(messageComparisonResult.ProgessionIndex, messageComparisonResult.MessageCount);
                System.Console.WriteLine(string.Format(" - {0}%", percent));
            }
        }

        private void LimitReachedHandler(LimitReachedArguments args)
        {
            // Kept in the report arguments so the finalized report can record where the difference
            // limit stopped the comparison.
            MessageComparisonReportArgs.LimitReachedArguments = args;
            WriteWarning(string.Format(Resource.LimitReachedWarning, MessageComparisonConfiguration.MaximumDifferencesCount, args.CurrentMessage, args.MessageCount));
        }

        void Console_CancelKeyPress(object sender, ConsoleCancelEventArgs e)
        {
            this._stopProcess = true;
        }

        private void ManageException(Exception exception)
        {
            ErrorUtil.LogError(exception);
            ConsoleUtil.WriteError(exception.Message);
            ErrorUtil.SendErrorToServer(exception);
        }

        private void WriteWarning(string message)
        {
            ErrorUtil.LogWarn(message);
            ConsoleUtil.WriteWarn(message);
        }

        private void WriteInfo(string message)
        {
            ErrorUtil.LogInfo(message);
            System.Console.WriteLine(message);
        }

        /// <summary>
        /// Builds position-based, case-sensitive defaults with empty filter and identification
        /// objects. These are passed to the application-settings lookup under the
        /// MessageComparisonConfiguration key, and that lookup's result is what gets used.
        /// </summary>
        private MessageComparisonConfiguration CreateDefaultMessageComparisonConfiguration()
        {
            var defaultMessageComparisonConfiguration = new MessageComparisonConfiguration
            {
                CompareMessageBy = CompareMessageByType.Position,
                IgnoreEmptyFields = false,
                CaseSensitiveComparison = true,
                CompareSegmentPosition = true,
                MessageComparisonFilter = new HL7MessageComparisonFilter(),
                MessageComparisonIdentification = new HL7MessageComparisonIdentification(),
            };

            return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<MessageComparisonConfiguration>(AppSettingType.MessageComparisonConfiguration, defaultMessageComparisonConfiguration, false);
        }
    }
}
