/*
 * Turns a command-line array into MessageComparisonHL7Arguments. The first two entries are the two
 * message paths, and each must exist as a file or a directory. The remaining entries are scanned
 * as switches. A switch that takes a value reads the next entry and skips past both. A
 * value-taking switch in last position, or any unrecognized entry, is skipped by one. A failed
 * path or report-type check throws, so parsing stops at the first bad value.
 */
using System;
using System.Linq;

using Almevan.Shared;
using Almevan.Shared.Adapters;
using Almevan.Conformance.Shared.Presentation.Resources;

namespace Almevan.Conformance.Shared.Presentation.Command.MessageComparisonHL7 {
    public class MessageComparisonHL7ArgumentsParser : IMessageComparisonHL7ArgumentsParser {
        public const string MESSAGE_COMPARISON_CONFIGURATION_SWITCH = "-Configuration";
        public const string MESSAGE_COMPARISON_CONFIGURATION_SHORT_SWITCH = "-cfg";

        public const string REPORT_SWITCH = "-Report";
        public const string REPORT_SHORT_SWITCH = "-r";

        public const string REPORT_COMMENTS_SHORT_SWITCH = "-ReportComments";
        public const string REPORT_COMMENTS_SWITCH = "-rc";

        public const string OPEN_REPORT_SWITCH = "-OpenReport";
        public const string OPEN_REPORT_SHORT_SWITCH = "-or";

        public const string LOGS_FILE_SWITCH = "-LogsFilePath";
        public const string LOGS_FILE_SHORT_SWITCH = "-lp";

        private readonly IFileAdapter _fileAdapter;

        public MessageComparisonHL7ArgumentsParser(IFileAdapter fileAdapter) {
            _fileAdapter = fileAdapter;
        }

        public MessageComparisonHL7Arguments ParseArguments(string[] args) {
            // ElementAtOrDefault gives null when fewer than two entries exist, so a missing
            // message path reaches ValidateMessage as null rather than throwing an index error
            // here.
            var messageComparisonHL7Arguments = new MessageComparisonHL7Arguments {
                MessagePath1 = ValidateMessage(args.ElementAtOrDefault(0)),
                MessagePath2 = ValidateMessage(args.ElementAtOrDefault(1)),
            };

            // Starts at 2 because positions 0 and 1 are the message paths, and each case advances
            // i itself. Example: {"a","b","-r","out.pdf","-or"} visits 2, then 4, and ends at 5.
            for (int i = 2; i < args.Length;) {
                string argument = args[i];

                switch (argument) {
                    case MESSAGE_COMPARISON_CONFIGURATION_SWITCH:
                    case MESSAGE_COMPARISON_CONFIGURATION_SHORT_SWITCH:
                        // With no value after the switch it is ignored, and the property keeps its
                        // default. Here i++ ends the loop, because this was the last entry.
                        if (args.Length <= i + 1) {
                            i++;
                            break;
                        }

                        messageComparisonHL7Arguments.MessageComparisonConfigurationPath = ValidateMessageConfigurationFilePath(
                            args[i + 1]);
                        i += 2;
                        break;
                    case REPORT_SWITCH:
                    case REPORT_SHORT_SWITCH:
                        if (args.Length <= i + 1) {
                            i++;
                            break;
                        }

                        messageComparisonHL7Arguments.ReportPath = args[i + 1];

                        var reportType = DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(
                            messageComparisonHL7Arguments.ReportPath);
                        // The file name gives the library's types (PDF, Spreadsheet); the report is built by Pdf and Excel.
                        reportType = reportType == DocumentPackageType.PDF ? DocumentPackageType.Pdf : reportType == DocumentPackageType.Spreadsheet ? DocumentPackageType.Excel : reportType;

                        // Only Pdf and Excel pass, so any other type the name yields throws here.
                        ValidateReportType(messageComparisonHL7Arguments.ReportPath, reportType);

                        messageComparisonHL7Arguments.ReportType = reportType;
                        
                        i += 2;
                        break;
                    case REPORT_COMMENTS_SWITCH:
                    case REPORT_COMMENTS_SHORT_SWITCH:
                        if (args.Length <= i + 1) {
                            i++;
                            break;
                        }

                        messageComparisonHL7Arguments.ReportComments = args[i + 1];
                        i += 2;
                        break;
                    case OPEN_REPORT_SWITCH:
                    case OPEN_REPORT_SHORT_SWITCH:
                        // A flag with no value, so only one entry is consumed.
                        messageComparisonHL7Arguments.OpenReport = true;
                        i++;
                        break;
                    case LOGS_FILE_SWITCH:
                    case LOGS_FILE_SHORT_SWITCH:
                        if (args.Length <= i + 1) {
                            i++;
                            break;
                        }

                        i += 2;
                        break;
                    // Unknown entries, including stray values, are passed over one at a time
                    // rather than rejected.
                    default:
                        i++;
                        break;
                }
            }

            return messageComparisonHL7Arguments;
        }

        private string ValidateMessage(string messagePath) {
            // Accepts either an existing file or an existing directory, and throws only when both
            // checks fail.
            if (!_fileAdapter.FileExists(messagePath) && !_fileAdapter.DirectoryExists(messagePath)) {
                throw new ArgumentException(string.Format(Resource.lblMessageComparisonHL7ArgumentParser_ValidateMessage,
                    messagePath));
            }

            return messagePath;
        }

        private string ValidateMessageConfigurationFilePath(string filePath) {
            // Unlike the message paths, this must be an existing file, so a directory throws.
            if (!_fileAdapter.FileExists(filePath)) {
                throw new ArgumentException(string.Format(Resource
                    .lblMessageComparisonHL7ArgumentParser_ValidateMessageConfigurationFilePath, filePath));
            }

            return filePath;
        }

        private void ValidateReportType(string reportPath, DocumentPackageType reportType) {
            if (reportType != DocumentPackageType.Pdf && reportType != DocumentPackageType.Excel) {
                // The report path is passed as the exception's parameter name, with the resource
                // text as its message.
                throw new ArgumentOutOfRangeException(
                    reportPath, Resource.lblMessageComparisonHL7ArgumentParser_ValidateReportType);
            }
        }
    }
}
