/*
 * Turns the console command line into a MessageComparisonArguments object, or into null when the
 * user asks for help or passes nothing. The first two arguments are always the two message
 * sources, and each must be an existing file or directory. The remaining tokens are read as
 * optional flags that may come in any order. The report is PDF at "./message-comparison
 * report.pdf" unless -r gives another path.
 */
using System;
using System.IO;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.MessageComparison
{
    public class MessageComparisonArguments
    {
        public string MessagePath1 { get; set; }

        public string MessagePath2 { get; set; }

        public string MessageComparisonConfigurationPath { get; set; }

        public string ReportPath { get; set; }

        public DocumentPackageType ReportType { get; set; }

        public string ReportComments { get; set; }

        public bool OpenReport { get; set; }

        /// <summary>
        /// A single help flag, or no arguments at all, returns null so the caller can show help
        /// instead. One argument that is not a help flag goes on to the path checks and fails
        /// because the second path is null.
        /// </summary>
        public static MessageComparisonArguments ParseArguments(string[] args)
        {
            if (args == null || args.Length == 0 || (args.Length == 1 && (args[0].Equals("-help") || args[0].Equals("-h") || args[0].Equals("/?"))))
            {
                return null;
            }

            var arguments = new MessageComparisonArguments
            {
                MessagePath1 = ValidateFilePath(args.ElementAtOrDefault(0), true),
                MessagePath2 = ValidateFilePath(args.ElementAtOrDefault(1), true),
                ReportPath = Path.Combine(".", "message-comparison report.pdf"),
                ReportType = DocumentPackageType.PDF
            };

            // Each case moves the index itself: two for a flag with a value, one for -or. A value
            // flag at the end of the array, or an unknown token, moves it by one and is ignored.
            for (var index = 2; index < args.Length;)
            {
                var argument = args[index];

                switch (argument)
                {
                    case "-cfg":
                        if (args.Length <= index + 1)
                        {
                            index += 1;
                            continue;
                        }

                        arguments.MessageComparisonConfigurationPath = ValidateFilePath(args[index + 1], false);
                        index += 2;
                        break;

                    case "-r":
                        if (args.Length <= index + 1)
                        {
                            index += 1;
                            continue;
                        }

                        arguments.ReportPath = args[index + 1];
                        // The report format comes from the extension of the given path rather than
                        // from a separate flag.
                        var documentPackageType = DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(arguments.ReportPath);
                        // The file name gives the library's type Spreadsheet for .xlsx; the report is built by Excel.
                        documentPackageType = documentPackageType == DocumentPackageType.Spreadsheet ? DocumentPackageType.Excel : documentPackageType;

                        if (documentPackageType != DocumentPackageType.PDF && documentPackageType != DocumentPackageType.Excel)
                        {
                            throw new ArgumentOutOfRangeException("The report type must be 'Excel' or 'PDF'");
                        }

                        arguments.ReportType = documentPackageType;
                        index += 2;
                        break;

                    case "-rc":
                        if (args.Length <= index + 1)
                        {
                            index += 1;
                            continue;
                        }

                        arguments.ReportComments = args[index + 1];
                        index += 2;
                        break;

                    case "-or":
                        arguments.OpenReport = true;
                        index += 1;
                        break;

                    case "-lp":
                        if (args.Length <= index + 1)
                        {
                            index += 1;
                            continue;
                        }
                        
                        // The log path is applied at once, while parsing, and not kept in the
                        // returned arguments.
                        ErrorUtil.SetFileAppenderFilePath(args[index + 1]);
                        index += 2;
                        break;
                    
                    default:
                        index += 1;
                        break;
                }
            }

            return arguments;
        }

        /// <summary>
        /// With validateDirectory set, an existing file or an existing directory passes. Otherwise
        /// only an existing file passes. A null path fails both checks, because File.Exists and
        /// Directory.Exists return false for null.
        /// </summary>
        private static string ValidateFilePath(string filePath, bool validateDirectory)
        {
            if (!File.Exists(filePath))
            {
                if (validateDirectory)
                {
                    if (!Directory.Exists(filePath))
                    {
                        throw new ArgumentException(string.Format("Directory {0} not found", filePath));
                    }
                }
                else
                {
                    throw new ArgumentException(string.Format("File {0} not found", filePath));
                }
            }

            return filePath;
        }
    }
}
