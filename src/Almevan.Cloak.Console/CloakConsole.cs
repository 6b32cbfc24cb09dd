/*
 * Runs a command-line de-identification pass over HL7 message files. Process first parses the
 * arguments into the shared Context.Instance settings and a list of source paths. It then loads
 * the conformance profile and the de-identification rules, and ProcessLogs streams each source
 * file through an HL7 message reader. The reader raises an event per message, and the handler
 * rewrites that message and appends it through the shared file writer. The Ctrl+C handler and the
 * per-message handler communicate through the volatile _stopProcess and _fileWriter fields. The
 * private properties build their objects lazily on first access, so they also work as a fallback
 * when the explicit loading order is skipped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared;
using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Util;

namespace Almevan.Cloak.Console
{
    using Console = System.Console;

    public class CloakConsole
    {
        #region Members
        /// <summary>
        /// Source file paths gathered from the arguments; a folder argument is replaced by the full
        /// names of the files listed under it.
        /// </summary>
        private List<string> _fileMessages;
        /// <summary>
        /// Filled once on first access of Fields; a later reload of the rules does not refresh it.
        /// </summary>
        private List<DeIdentificationField> _fields;
        private HL7MessageDeIdentifier _hl7MessageDeIdentifier;
        private DeIdentificationContext _context;
        /// <summary>
        /// Volatile because Ctrl+C is handled on a different thread from the processing loop;
        /// ProcessLogs assigns this writer and the message handlers read it.
        /// </summary>
        private volatile IFileWriter _fileWriter;
        private volatile int _messageCount;
        /// <summary>
        /// Set only by CancelKeyPress; it is checked before each message and before each file.
        /// </summary>
        private volatile bool _stopProcess;
        private SpecificationDefinition _referenceSpecificationDefinition;
        private DeIdentificationRules _deIdentificationRules;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CloakConsole"/> class.
        /// </summary>
        public CloakConsole()
        {
            // Subscribing here means Ctrl+C reaches CancelKeyPress for the whole lifetime of the
            // instance, including during processing.
            Console.CancelKeyPress += CancelKeyPress;
        }
        #endregion

        #region Properties

        private List<string> FileMessages
        {
            get
            {
                if (_fileMessages == null)
                {
                    _fileMessages = new List<string>();
                }

                return _fileMessages;
            }
        }

        /// <summary>
        /// Reading DeIdentificationRules here can itself trigger LoadDeIdentificationRules, so
        /// without -de the fields come from the default rules; an empty list is used only if the
        /// rules are still null.
        /// </summary>
        private List<DeIdentificationField> Fields
        {
            get
            {
                if (_fields == null)
                {
                    _fields = DeIdentificationRules == null ? new List<DeIdentificationField>() : DeIdentificationRules.Fields;
                }

                return _fields;
            }
        }

        /// <summary>
        /// Built on the first processed message with whatever profile was loaded, which is null
        /// when no -cp path was given or loading failed.
        /// </summary>
        private HL7MessageDeIdentifier HL7MessageDeIdentifier
        {
            get
            {
                if (_hl7MessageDeIdentifier == null)
                {
                    _hl7MessageDeIdentifier = new HL7MessageDeIdentifier(ReferenceSpecificationDefinition);
                }
                return _hl7MessageDeIdentifier;
            }
        }

        /// <summary>
        /// A single context is reused for every message of every file; ProcessLogs attaches the
        /// persistent dictionary to it, so replacement values are shared across the whole run.
        /// </summary>
        private DeIdentificationContext DeIdentificationContext
        {
            get
            {
                if (_context == null)
                {
                    _context = new DeIdentificationContext();
                }
                return _context;
            }
        }

        /// <summary>
        /// While the load keeps failing the field stays null, so each access calls
        /// LoadReferenceSpecificationDefinition again and logs again.
        /// </summary>
        private SpecificationDefinition ReferenceSpecificationDefinition
        {
            get
            {
                if (_referenceSpecificationDefinition == null)
                {
                    LoadReferenceSpecificationDefinition();
                }

                return _referenceSpecificationDefinition;
            }
        }

        /// <summary>
        /// LoadDeIdentificationRules falls back to default rules, so after a load this is null only
        /// if creating the defaults fails.
        /// </summary>
        private DeIdentificationRules DeIdentificationRules
        {
            get
            {
                if (_deIdentificationRules == null)
                {
                    LoadDeIdentificationRules();
                }

                return _deIdentificationRules;
            }
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Processes the logs.
        /// </summary>
        /// <param name="args">The arguments.</param>
        public void Process(string[] args)
        {
            // Arguments must be parsed first because they fill the Context paths that the loaders
            // and ProcessLogs read.
            if (HandleArguments(args))
            {
                // The profile is loaded before the rules: rule loading reads it for the default
                // HL7 version and for AddGeneratedField.
                LoadReferenceSpecificationDefinition();
                LoadDeIdentificationRules();
                ProcessLogs();
            }
            else
            {
                // Reached for no arguments, a lone help flag, or an exception during parsing.
                ShowHelp();
            }
        }

        private void CancelKeyPress(object sender, ConsoleCancelEventArgs e)
        {
            // Cancelling the event keeps the process alive so the using blocks in ProcessLogs can
            // dispose the writer and the dictionary. Messages still raised for the current file
            // are skipped by the handler, and the file loop stops at the next file.
            e.Cancel = true;
            _stopProcess = true;
        }

        #region Events definition

        /// <summary>
        /// Handles one message raised by the reader. It builds a second Message from the original
        /// and flattens the fields of both segment by segment. It passes both to
        /// DeIdentifySingleMessage, serializes the result and appends it with a newline. The
        /// redactions output is not used. An exception is caught here, so one failing message is
        /// reported and the reader goes on with the next.
        /// </summary>
        private void HL7MessageReader_LoadMessage_Read(object sender, HL7MessageEventArgs e)
        {
            try
            {
                if (e != null && e.Message != null && _fileWriter != null && !_stopProcess)
                {
                    _messageCount++;

                    var messageOrg = e.Message;

                    var messageDeIdentified = new Message(messageOrg);

                    var messageOrgFields = messageOrg.Segments.SelectMany(p => p.Fields).ToList();
                    var messageDeIdentifiedFields = messageDeIdentified.Segments.SelectMany(p => p.Fields).ToList();

                    List<object> redactions;
                    var messageText = HL7MessageWriter.WriteHL7Message(HL7MessageDeIdentifier.DeIdentifySingleMessage(Fields, messageOrg, messageDeIdentified, messageOrgFields, messageDeIdentifiedFields, DeIdentificationOptions.None, out redactions, DeIdentificationContext));
                    
                    _fileWriter.WriteEntry(messageText + Environment.NewLine);

                    // e.Index is zero-based, so the first message of a file is logged as "Message
                    // #1".
                    ErrorUtil.LogInfo(string.Format("Message #{0} processed", e.Index + 1));
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void HL7MessageReader_LoadMessage_Finished(object sender, EventArgs e)
        {
            try
            {
                // Reports the writer's current output file name when the reader signals the end of
                // its messages.
                ErrorUtil.LogInfo(string.Format("File processed. Results saved in {0}", _fileWriter.CurrentLogFileName));
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        private void DeIdentificationRulesUtil_UnknownVersionReading(object sender, CancelEventArgs e)
        {
            try
            {
                // Only warns: e.Cancel is left untouched, so loading of the newer-format rules
                // file continues.
                ErrorUtil.LogWarn("More recent version of De-identification Rules used. Some generator may not load properly.");
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }
        #endregion

        /// <summary>
        /// Walks the arguments with a hand-moved index. Each recognized option consumes itself and
        /// its value and stores the value in Context.Instance. Any other token starts a run of
        /// source paths. Returns true unless there are no arguments, there is a lone help flag, or
        /// an exception occurs.
        /// </summary>
        private bool HandleArguments(string[] args)
        {
            try
            {

                //Check null arguments
                if (args == null || args.Length == 0 || (args.Length == 1 && (args[0].Equals("-help") || args[0].Equals("-h") || args[0].Equals("/?"))))
                {
                    return false;
                }

                // There is no increment in the loop header; each case advances i, and the check
                // after the switch covers the cases that do not.
                for (int i = 0; i < args.Length;)
                {
                    int previousIndex = i;
                    switch (args[i])
                    {
                        //Conformance Profile
                        case "-cp":
                            if (args.Length > i + 1)
                            {
                                string conformanceProfileValue = args[i + 1];
                                Context.Instance.ReferenceSpecificationDefinitionPath = conformanceProfileValue;

                                i = i + 2;
                            }
                            break;

                        //DeIdentification rules
                        case "-de":
                            if (args.Length > i + 1)
                            {
                                string deIdentificationRulesValue = args[i + 1];
                                Context.Instance.DeIdentificationRulesPath = deIdentificationRulesValue;

                                i = i + 2;
                            }
                            break;

                        //Persistent information dictionary
                        case "-pi":
                            if (args.Length > i + 1)
                            {
                                string persistentDictionaryValue = args[i + 1];
                                Context.Instance.PersistentDictionaryPath = persistentDictionaryValue;

                                i = i + 2;
                            }
                            break;
                        //Resultat file
                        case "-r":
                            if (args.Length > i + 1)
                            {
                                string resultFileValue = args[i + 1];
                                Context.Instance.DeIdentificationResultPath = resultFileValue;

                                i = i + 2;
                            }
                            break;
                        //Resultat file type
                        case "-rt":
                            if (args.Length > i + 1)
                            {
                                switch (args[i + 1])
                                {
                                    case "Initial":
                                        Context.Instance.DeIdentificationResultType = SplitResultsOptions.InitialFileStructure;
                                        break;
                                    case "Size":
                                        Context.Instance.DeIdentificationResultType = SplitResultsOptions.CustomizedSize;
                                        break;
                                    case "Count":
                                        Context.Instance.DeIdentificationResultType = SplitResultsOptions.MessageCount;
                                        break;
                                    case "NoSplit":
                                    // An unrecognized value such as "Lines" also selects NoSplit.
                                    default:
                                        Context.Instance.DeIdentificationResultType = SplitResultsOptions.NoSplit;
                                        break;
                                }

                                // Only Size and Count take an extra numeric token. With "-rt Count
                                // 50" the value 50 parses, i++ plus i + 2 consumes three tokens,
                                // and the parameter becomes 50. With "-rt Count a.txt" only two
                                // tokens are consumed and a.txt is then read as a source path.
                                if (Context.Instance.DeIdentificationResultType == SplitResultsOptions.CustomizedSize || Context.Instance.DeIdentificationResultType == SplitResultsOptions.MessageCount)
                                {
                                    if (args.Length > i + 2 && int.TryParse(args[i + 2], out _))
                                    {
                                        Context.Instance.DeIdentificationResultParameter = FormatUtil.TryParseInt(args[i + 2], 1);
                                        i++;
                                    }
                                }

                                i = i + 2;
                            }
                            break;
                        //MessageBeginningDelimiterRegex
                        case "-mbd":
                            if (args.Length > i + 1)
                            {
                                string messageBeginningDelimiterRegex = args[i + 1];
                                Context.Instance.MessageBeginningDelimiterRegex = messageBeginningDelimiterRegex;

                                i = i + 2;
                            }
                            break;

                        //MessageEndingDelimiterRegex
                        case "-med":
                            if (args.Length > i + 1)
                            {
                                string messageEndingDelimiterRegex = args[i + 1];
                                Context.Instance.MessageEndingDelimiterRegex = messageEndingDelimiterRegex;

                                i = i + 2;
                            }
                            break;

                        //SegmentEndingDelimiterRegex
                        case "-sed":
                            if (args.Length > i + 1)
                            {
                                string segmentEndingDelimiterRegex = args[i + 1];
                                Context.Instance.SegmentEndingDelimiterRegex = segmentEndingDelimiterRegex;

                                i = i + 2;
                            }
                            break;
                        //Logs file
                        case "-lp":
                            if (args.Length > i + 1)
                            {
                                string logsPathValue = args[i + 1];
                                // Applied immediately, so log output written later during parsing
                                // and loading goes to this path.
                                ErrorUtil.SetFileAppenderFilePath(logsPathValue);

                                i = i + 2;
                            }
                            break;
                        default:
                            // Adds the current token and then keeps consuming tokens until the
                            // next one is an option keyword. The condition stops before the final
                            // token, which the outer loop then handles through this same branch.
                            // For example, with ["a.txt", "-r", "x"] it adds a.txt and exits at
                            // "-r".
                            do
                            {
                                try
                                {
                                    if (FileUtil.IsFolder(args[i]))
                                    {
                                        var files = FileUtil.ListFileInDirectory(args[i], true);
                                        foreach (var fileInfo in files)
                                        {
                                            FileMessages.Add(fileInfo.FullName);
                                        }
                                    }
                                    else
                                    {
                                        FileMessages.Add(args[i]);
                                    }
                                }
                                catch
                                {
                                    // A path that cannot be inspected or listed is reported and
                                    // skipped, and parsing continues with the next token.
                                    ManageException(string.Format("Invalid file format: {0}", args[i]));
                                }

                                i++;
                            }
                            while (args.Length > i + 1 && !args[i].Equals("-cp") && !args[i].Equals("-de") && !args[i].Equals("-pi") && !args[i].Equals("-r") && !args[i].Equals("-rt") && !args[i].Equals("-mbd") && !args[i].Equals("-med") && !args[i].Equals("-sed") && !args[i].Equals("-lp"));
                            break;
                    }

                    // An option given as the last argument without its value leaves i unchanged;
                    // stepping past it here prevents an endless loop, and the option is ignored.
                    if (i == previousIndex)
                    {
                        i++;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ManageException(ex);
                // Returning false makes Process show the help instead of processing.
                return false;
            }
        }

        /// <summary>
        /// Loads the reference specification definition.
        /// </summary>
        private void LoadReferenceSpecificationDefinition()
        {
            try
            {
                if (!string.IsNullOrEmpty(Context.Instance.ReferenceSpecificationDefinitionPath))
                {
                    ErrorUtil.LogInfo(string.Format("Loading Conformance Profile ({0})", Context.Instance.ReferenceSpecificationDefinitionPath));

                    try
                    {
                        // A failure is reported by the inner catch and leaves the field null,
                        // which produces the "not loaded" message below instead of stopping the
                        // run.
                        _referenceSpecificationDefinition = DocumentLibraryHL7Util.ImportSpecificationDefinition(new FileInfo(Context.Instance.ReferenceSpecificationDefinitionPath));
                    }
                    catch (Exception ex)
                    {
                        ManageException(string.Format("Unable to load Conformance Profile file: {0}", ex.Message));
                    }

                    if (_referenceSpecificationDefinition != null)
                    {
                        ErrorUtil.LogInfo(string.Format("Conformance Profile file loaded ({0})", Context.Instance.ReferenceSpecificationDefinitionPath));
                    }
                    else
                    {
                        ErrorUtil.LogInfo(string.Format("Conformance Profile file not loaded ({0})", Context.Instance.ReferenceSpecificationDefinitionPath));
                    }
                }
                else
                {
                    ErrorUtil.LogInfo("No Conformance Profile provided");
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        /// <summary>
        /// Loads the DeIdentification rules.
        /// </summary>
        private void LoadDeIdentificationRules()
        {
            try
            {
                //Check if a value was defined and the file exists
                if (!string.IsNullOrEmpty(Context.Instance.DeIdentificationRulesPath) && File.Exists(Context.Instance.DeIdentificationRulesPath))
                {
                    ErrorUtil.LogInfo(string.Format("Loading DeIdentification rules ({0})", Context.Instance.DeIdentificationRulesPath));

                    try
                    {
                        // The handler is attached only for the duration of this load and removed
                        // in finally, so repeated calls do not stack subscriptions.
                        DeIdentificationRulesUtil.UnknownVersionReading += DeIdentificationRulesUtil_UnknownVersionReading;
                        _deIdentificationRules = DeIdentificationRulesUtil.LoadDeIdentificatinRules(Context.Instance.DeIdentificationRulesPath);
                    }
                    catch (Exception ex)
                    {
                        ManageException(string.Format("Unable to load DeIdentification rules file: {0}", ex.Message));
                    }
                    finally
                    {
                        DeIdentificationRulesUtil.UnknownVersionReading -= DeIdentificationRulesUtil_UnknownVersionReading;
                    }
                }

                if (_deIdentificationRules != null)
                {
                    ErrorUtil.LogInfo(string.Format("DeIdentification rules loaded ({0})", Context.Instance.DeIdentificationRulesPath));
                }
                else
                {
                    ErrorUtil.LogInfo("Using default DeIdentification rules");

                    // Without a loaded profile the version is null, and the default rules are
                    // built from that null. Reading the property here retries loading the profile
                    // if it is still null.
                    var hl7Version = ReferenceSpecificationDefinition == null ? null : ReferenceSpecificationDefinition.HL7Version;
                    _deIdentificationRules = DeIdentificationRules.CreateDefaultDeIdentificationRules(hl7Version);
                }

                if (_deIdentificationRules != null)
                {
                    // These rules carry no names (each got a new GUID): name them by position, as persisted identities are kept by rule name.
                    _deIdentificationRules.Fields.ForEach(field => field.Name = string.Format(DeIdentificationFieldBase.GENERATED_NAME_FORMAT, field.Position));
                    // Runs after the renaming above, so any field this call adds does not get the
                    // position-based name.
                    _deIdentificationRules.AddGeneratedField(ReferenceSpecificationDefinition);
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        /// <summary>
        /// Processes the logs.
        /// </summary>
        private void ProcessLogs()
        {
            // Created outside the try so the finally block can always detach the handlers.
            HL7MessageReaderHandler hl7MessageReaderHandler = new HL7MessageReaderHandler();

            try
            {
                if (Fields != null && FileMessages != null)
                {
                    hl7MessageReaderHandler.LoadMessage_Read += HL7MessageReader_LoadMessage_Read;
                    hl7MessageReaderHandler.LoadMessage_Finished += HL7MessageReader_LoadMessage_Finished;

                    var persistentInformationDictionaryFilePath = !string.IsNullOrEmpty(Context.Instance.PersistentDictionaryPath) ? Context.Instance.PersistentDictionaryPath : string.Empty;
                    // Persistence is on, with the Close save frequency, only when a -pi path was
                    // given; otherwise the dictionary is built with an empty path and Disabled.
                    var persistentInformationDictionarySaveFrequency = !string.IsNullOrEmpty(persistentInformationDictionaryFilePath) ? PersistentDictionarySaveFrequency.Close : PersistentDictionarySaveFrequency.Disabled;

                    // Falls back to 1 when no positive parameter was parsed, e.g. "-rt Size" alone
                    // gives 1, while "-rt Count 50" gives 50. The same value is passed as both the
                    // size and the count argument.
                    var splitByCount = Context.Instance.DeIdentificationResultParameter > 0 ? Context.Instance.DeIdentificationResultParameter : 1;
                    // Assigned to _fileWriter as well so the event handlers can reach the writer;
                    // the using block disposes it after all files.
                    using (var fileWriter = _fileWriter = FileWriterFactory.GetFileWriter(Context.Instance.DeIdentificationResultType, new OpenSaveEntry(Context.Instance.DeIdentificationResultPath), splitByCount, splitByCount))
                    {
                        // Only logs that a dictionary file is present; no loading happens in this
                        // statement.
                        if (PersistentDictionarySaveFrequencyUtil.PersistDeIdentificationContextEnabled(persistentInformationDictionarySaveFrequency) && File.Exists(persistentInformationDictionaryFilePath))
                        {
                            ErrorUtil.LogInfo(string.Format("Loading Persistent information dictionary ({0})", persistentInformationDictionaryFilePath));
                        }

                        var deIdentificationContext = DeIdentificationContext;
                        // The dictionary becomes the context's ProcessedElements and lives across
                        // all files, so a value met in several files is handled through the same
                        // dictionary until it is disposed here.
                        using (var persistentDictionary = deIdentificationContext.ProcessedElements = new GenericPersistentDictionary(persistentInformationDictionaryFilePath, persistentInformationDictionarySaveFrequency, new DeIdentificationValueDictionaryProvider()))
                        {

                            foreach (var fileMessage in FileMessages)
                            {
                                if (_stopProcess)
                                {
                                    break;
                                }

                                // Called for every entry, including an empty path, before that
                                // path is checked.
                                _fileWriter.IncrementFile(new OpenSaveEntry(fileMessage));

                                if (!string.IsNullOrEmpty(fileMessage))
                                {
                                    // The count is used only for the log line; the reader below
                                    // makes its own pass over the file.
                                    var messagesNumber = HL7MessageReader.CountMessageInFile(fileMessage, Context.Instance.MessageBeginningDelimiterRegex);
                                    ErrorUtil.LogInfo(string.Format("Loading {0} messages from file '{1}'", messagesNumber, fileMessage));

                                    // Raises LoadMessage_Read for each message and
                                    // LoadMessage_Finished at the end, both handled above, which
                                    // is why _fileWriter must already be set.
                                    HL7MessageReader.LoadMessagesFromFile(fileMessage, Context.Instance.MessageBeginningDelimiterRegex, Context.Instance.MessageEndingDelimiterRegex, Context.Instance.SegmentEndingDelimiterRegex, true, hl7MessageReaderHandler);
                                }
                            }
                        }
                        // Logged also when Ctrl+C stopped the loop early.
                        ErrorUtil.LogInfo(string.Format("Process completed!"));
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(exception);
            }
            finally
            {
                // Detached in every case so this handler object does not keep referencing this
                // instance's methods.
                hl7MessageReaderHandler.LoadMessage_Read -= HL7MessageReader_LoadMessage_Read;
                hl7MessageReaderHandler.LoadMessage_Finished -= HL7MessageReader_LoadMessage_Finished;
            }
        }

        /// <summary>
        /// Shows the help.
        /// </summary>
        private void ShowHelp()
        {
            // Describes each option that HandleArguments recognizes; the -rt words listed here
            // match its case labels exactly.
            Console.WriteLine("Almevan Cloak");
            Console.WriteLine("Use to De-Identify HL7 log files");
            Console.WriteLine();
            Console.WriteLine("e.g. CloakConsole.exe C:\\firstHL7Log.txt D:\\secondHL7Log.txt [-cp \"C:\\ProgramData\\Almevan\\Common\\Library\\HL7Reference\\HL7 v2.5.cxp\"] [-de \"C:\\My DeIdentification rules.cxd\"] [-pi \"D:\\persistence.dic\"] [-r \"D:\\result.txt\"] [-rt Count 50] [-mbd \"'^.*foo'\"]");
            Console.WriteLine("Source files     : The files to De-Identify (can also be folders)");
            Console.WriteLine("-cp  [optional]  : Conformance Profile file path");
            Console.WriteLine("-de  [optional]  : DeIdentification rules file path (default rules will be used if not provided)");
            Console.WriteLine("-pi  [optional]  : Persisted information file path (if the file already exists, the context will be loaded from it)");
            Console.WriteLine("-r   [optional]  : Result file path (default is 'result.txt'. In case of Initial result format type, use a folder)");
            Console.WriteLine("-rt  [optional]  : Result format type: 'Initial' to reflect the initial file structure");
            Console.WriteLine("                                       'Size' to split by file size, in MB, followed by the size amount");
            Console.WriteLine("                                       'Count' to split by message count, followed by the amount");
            Console.WriteLine("                                       'NoSplit' to save the result to a single file (default value)");
            Console.WriteLine("-lp  [optional]  : Logs file path (default is 'CloakConsole.log')");
            Console.WriteLine("-mbd [optional]  : Message beginning delimiter (in regex format)");
            Console.WriteLine("-med [optional]  : Message ending delimiter (in regex format)");
            Console.WriteLine("-sed [optional]  : Segment ending delimiter (in regex format)");
            Console.WriteLine();
            Console.WriteLine("/?, -help, -h    : Help");
        }

        /// <summary>
        /// Manages the exception.
        /// </summary>
        /// <param name="message">The message.</param>
        private void ManageException(string message)
        {
            // Logs the message and echoes it to the console, so errors are visible without opening
            // the log file.
            ErrorUtil.LogError(message);
            Console.WriteLine(message);
        }

        /// <summary>
        /// Manages the exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        private void ManageException(Exception exception)
        {
            // The full exception goes to the log, but only its message is printed on the console.
            ErrorUtil.LogError(exception);
            Console.WriteLine(exception.Message);
        }
        #endregion

        
    }
}
