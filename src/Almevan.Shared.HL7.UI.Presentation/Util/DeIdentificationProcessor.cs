/*
 * Runs a de-identification pass over HL7 messages read either from a data connection or from a set
 * of log files, writes each result through a file writer, and reports progress, questions,
 * warnings, errors and completion through events. StartDeIdentification stores its three inputs,
 * builds the de-identifier and the shared context, and then takes one of two paths. The import
 * path starts an asynchronous import whose EntryRead and Finished handlers call DeIdentifyMessage
 * and EndProcessAllLogs. The file path reads each file through a reader handler whose
 * LoadMessage_Read handler calls DeIdentifyMessage, then calls EndProcessAllLogs itself.
 * StopProcess and the reader's RequestStop let StopDeIdentifying cut a run short.
 */
using Almevan.Connectors;
using Almevan.Connectors.Util;
using Almevan.ServerAdapter;
using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.UI.Presentation.Resources;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using ResourceUtil = Almevan.Shared.Util.ResourceUtil;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.Shared.HL7.UI.Presentation.Util
{
    public class DeIdentificationProcessor
    {
        /// <summary>
        /// Reader used only on the file path. It is volatile so that a read from another thread,
        /// such as the one in StopDeIdentifying, sees the latest assignment.
        /// </summary>
        private volatile HL7MessageReaderHandler _readerHandler;
        /// <summary>
        /// Messages counted per message name for the current run. It is recreated at every start
        /// and handed to the Finished event arguments.
        /// </summary>
        private Dictionary<string, int> DeIdentifiedMessageCountByMessageName;
        public event EventHandler<DeIdentificationMessageEventArgs> Message_DeIdentified;
        public event EventHandler<DeIdentificationFinishedEventArgs> Finished;
        public event EventHandler<ShowQuestionEventArgs> Question_Asked;
        public event EventHandler<ShowWaitIconEventArgs> ShowWaitIcon_Needed;
        public event EventHandler<EventArgs> HideWaitIcon_Needed;
        public event EventHandler<ShowErrorEventArgs> Error;
        public event EventHandler<ShowWarningEventArgs> Warning;

        private LogReferenceSelectionModel LogSelection { get; set; }

        private DeIdentificationSettingsModel DeIdentificationSettings { get; set; }

        private SplittedResultsFileModel SplitResult { get; set; }

        private DeIdentificationContext DeIdentificationContext { get; set; }

        private HL7MessageDeIdentifier DeIdentifier { get; set; }

        private IFileWriter FileWriter { get; set; }

        /// <summary>
        /// Fields to de-identify, regenerated from the settings at every start and passed to the
        /// de-identifier for each message.
        /// </summary>
        private List<DeIdentificationField> DeIdenficationFields { get; set; }

        private int DeIdentifiedMessageCount { get; set; }

        /// <summary>
        /// Set by StopDeIdentifying or by an abort answer. It is checked before each file on the
        /// file path and before each imported entry.
        /// </summary>
        private bool StopProcess { get; set; }

        /// <summary>
        /// Does nothing unless all three arguments are non-null. The file path runs to completion
        /// inside this call, while the import path returns once the asynchronous import has
        /// started.
        /// </summary>
        public void StartDeIdentification(LogReferenceSelectionModel logSelection, DeIdentificationSettingsModel deIdentificationSettings, SplittedResultsFileModel splitResult)
        {
            LogSelection = logSelection;
            this.DeIdentificationSettings = deIdentificationSettings;
            SplitResult = splitResult;
            if(LogSelection != null && this.DeIdentificationSettings != null && SplitResult != null)
            {
                DeIdentifier = new HL7MessageDeIdentifier(this.DeIdentificationSettings.SpecificationDefinition);
                DeIdenficationFields = this.DeIdentificationSettings.GetAllGeneratedDeIdentificationFields();
                // The context is created only on the first run of this instance, registering
                // recycling sequence variables for each field's generator. Later runs keep those
                // variables and only reset their sequences.
                if (DeIdentificationContext == null)
                {
                    DeIdentificationContext = new DeIdentificationContext();
                    foreach (DeIdentificationField field in DeIdenficationFields)
                        DeIdentificationContext.VariableContext.AddRecyclingSequenceVariables(field.Generator);
                }
                else
                    DeIdentificationContext.VariableContext.ResetRecyclingSequences();
                StopProcess = false;
                DeIdentifiedMessageCount = 0;
                DeIdentifiedMessageCountByMessageName = new Dictionary<string, int>();
                if(LogSelection != null)
                {
                    // Requires a connection for DatabaseOrFile and a file map otherwise. When the
                    // needed input is missing, nothing is written and Finished is never raised.
                    if ((LogSelection.SelectionType == LogReferenceSelectionType.DatabaseOrFile && LogSelection.DataAccessConnection != null) || (LogSelection.SelectionType != LogReferenceSelectionType.DatabaseOrFile && LogSelection.FileMessages != null))
                    {
                        // Removing each handler before adding it keeps one subscription per
                        // handler when StartDeIdentification is called again.
                        DataImporterUtil.ImportDataAsync_EntryRead -= DataImporterUtil_ImportData_EntryRead;
                        DataImporterUtil.ImportDataAsync_Finished -= DataImporterUtil_ImportData_Finished;
                        DataImporterUtil.ImportDataAsync_EntryRead += DataImporterUtil_ImportData_EntryRead;
                        DataImporterUtil.ImportDataAsync_Finished += DataImporterUtil_ImportData_Finished;
                        // Lowers process priority for the run. EndProcessAllLogs and
                        // StopDeIdentifying set it back to Normal.
                        Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.Idle;
                        // Writer chosen from the split option, target file name, size limit and
                        // message count. DeIdentifyMessage writes nothing while it is null.
                        FileWriter = FileWriterFactory.GetFileWriter(SplitResult.SplitResultsOption, SplitResult.FileName, SplitResult.CustomizedSize, SplitResult.MessageCount);
                        PersistentDictionarySaveFrequency persistentContextSaveFrequency = Context.Instance.PersistentDictionarySaveFrequency;
                        // Persistence of processed values is enabled only when the save frequency
                        // allows it; otherwise the dictionary is given an empty path.
                        string persistentContextFilePath = persistentContextSaveFrequency.PersistDeIdentificationContextEnabled() ? Context.Instance.PersistDeIdentificationContextPath : string.Empty;
                        // The load-error handler is attached only around the dictionary
                        // construction, so errors raised while loading become Warning events. It
                        // is detached right after.
                        PersistentDictionary.LoadDictionary_Error -= PersistentDictionary_LoadDictionary_Error;
                        PersistentDictionary.LoadDictionary_Error += PersistentDictionary_LoadDictionary_Error;
                        DeIdentificationContext.ProcessedElements = new GenericPersistentDictionary(persistentContextFilePath, persistentContextSaveFrequency, new DeIdentificationValueDictionaryProvider());
                        PersistentDictionary.LoadDictionary_Error -= PersistentDictionary_LoadDictionary_Error;
                        // Import path: the EntryRead and Finished handlers drive the rest of the
                        // run.
                        if (LogSelection.SelectionType == LogReferenceSelectionType.DatabaseOrFile)
                            DataImporterUtil.ImportDataAsync(null, LogSelection.DataAccessConnection);
                        else
                        {
                            // File path: a new reader handler is made for each run so that
                            // RequestStop applies to this run's reading only.
                            _readerHandler = new HL7MessageReaderHandler();
                            try
                            {
                                _readerHandler.LoadMessage_Read += HL7MessageReader_LoadMessage_Read;
                                foreach (OpenSaveEntry openSaveEntry in LogSelection.FileMessages.Keys)
                                {
                                    // Checked between files, so a stop or an abort takes effect
                                    // only once the current file is done.
                                    if (StopProcess)
                                        break;
                                    // Called for every entry, before its name or existence is
                                    // checked.
                                    FileWriter.IncrementFile(openSaveEntry);
                                    if (!string.IsNullOrEmpty(openSaveEntry.UsableFullName))
                                    {
                                        // Each message read is delivered through _readerHandler's
                                        // LoadMessage_Read event to
                                        // HL7MessageReader_LoadMessage_Read.
                                        if (openSaveEntry.LocalExists)
                                            HL7MessageReader.LoadMessagesFromFile(openSaveEntry.UsableFullName, LogSelection.MessageBeginningDelimiterRegex, LogSelection.MessageEndingDelimiterRegex, LogSelection.SegmentEndingDelimiterRegex, true, _readerHandler);
                                        else
                                        {
                                            //file was supposed to be local, but was not
                                            string title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlDeIdentificationProcessor_LogFileNotFound");
                                            string message = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDeIdentificationProcessor_LogFileNotFound"), openSaveEntry.DisplayFullName);
                                            string aborChoiceText = ResourceUtil.GetResource(Resource.ResourceManager, "lblDeIdentificationProcessor_LogFileNotFound_Abort");
                                            string continueChoiceText = ResourceUtil.GetResource(Resource.ResourceManager, "lblDeIdentificationProcessor_LogFileNotFound_Continue");
                                            // Button1 carries the abort text and maps to Yes. Any
                                            // other result skips the missing file and goes on to
                                            // the next.
                                            ShowQuestionEventArgs args = new ShowQuestionEventArgs(new QuestionMessage { MessageTitle = title, Message = message, Buttons = MessageBoxButton.YesNo, Button1Text = aborChoiceText, Button2Text = continueChoiceText });
                                            OnQuestion_Asked(this, args);
                                            if (args.Result == DialogResult.Yes) //abort
                                            {
                                                StopProcess = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                // Runs after a full, stopped or aborted loop. An exception thrown
                                // in the loop skips it, but the finally block still detaches the
                                // handler.
                                EndProcessAllLogs();
                            }
                            finally
                            {
                                // Detached so that a later run's reader handler does not share
                                // this subscription.
                                _readerHandler.LoadMessage_Read -= HL7MessageReader_LoadMessage_Read;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores priority, flags the stop and asks the reader to stop; all exceptions are
        /// swallowed. On the import path only the flag acts, making EntryRead skip later entries.
        /// </summary>
        public void StopDeIdentifying()
        {
            try
            {
                Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.Normal;
                StopProcess = true;
                if (_readerHandler != null)
                {
                    _readerHandler.RequestStop();
                }
            }
            catch { }
        }

        /// <summary>
        /// Any exception stops the reader and is reported as a generic Error event, so one failing
        /// message ends the file run.
        /// </summary>
        private void HL7MessageReader_LoadMessage_Read(object sender, HL7MessageEventArgs e)
        {
            try
            {
                if (e != null && e.Message != null)
                {
                    DeIdentifyMessage(e.Message);
                }
            }
            catch (Exception ex)
            {
                if (_readerHandler != null)
                {
                    _readerHandler.RequestStop();
                }
                ManageException(ex);
            }
        }

        private void DataImporterUtil_ImportData_EntryRead(object sender, DataImporterResultEntryEventArgs e)
        {
            try
            {
                // Entries that arrive after a stop, and empty entries, are skipped.
                if (!StopProcess && e != null && e.ResultEntry != null)
                {
                    // Parsed with the same delimiters the file path uses. A null result means the
                    // entry did not parse and is skipped.
                    Message.Message message = Message.Message.CreateMessageFromString(e.ResultEntry, LogSelection.MessageBeginningDelimiterRegex, LogSelection.MessageEndingDelimiterRegex, LogSelection.SegmentEndingDelimiterRegex);
                    if (message != null)
                        DeIdentifyMessage(message);
                }
            }
            catch (Exception ex)
            {
                // On the import path _readerHandler is set only if a file run happened earlier on
                // this instance. The error is reported in either case.
                if (_readerHandler != null)
                {
                    _readerHandler.RequestStop();
                }
                ManageException(ex);
            }
        }

        /// <summary>
        /// The end of the import ends the run; EndProcessAllLogs runs once, because it nulls
        /// FileWriter.
        /// </summary>
        private void DataImporterUtil_ImportData_Finished(object sender, EventArgs e)
        {
            EndProcessAllLogs();
        }

        /// <summary>
        /// Turns a dictionary load failure into a Warning event, using a title from the shared UI
        /// resources and the failure's own message.
        /// </summary>
        private void PersistentDictionary_LoadDictionary_Error(object sender, LoadPersistentDictionaryErrorEventArgs args)
        {
            try
            {
                string title = ResourceUtil.GetResource(Shared.UI.Resources.Resource.ResourceManager, "ttlPersistentDictionaryError");
                OnWarning(this, new ShowWarningEventArgs(new WarningMessage(title, args.Message)));
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }

        /// <summary>
        /// This and the other On* methods raise their event only when at least one handler is
        /// attached.
        /// </summary>
        protected void OnMessage_DeIdentified(object sender, DeIdentificationMessageEventArgs e)
        {
            if (Message_DeIdentified != null)
            {
                Message_DeIdentified(sender, e);
            }
        }

        protected void OnFinished(object sender, DeIdentificationFinishedEventArgs e)
        {
            if (Finished != null)
            {
                Finished(sender, e);
            }
        }

        protected void OnQuestion_Asked(object sender, ShowQuestionEventArgs e)
        {
            if (Question_Asked != null)
            {
                Question_Asked(sender, e);
            }
        }

        protected void OnShowWaitIcon_Needed(object sender, ShowWaitIconEventArgs e)
        {
            if (ShowWaitIcon_Needed != null)
            {
                ShowWaitIcon_Needed(sender, e);
            }
        }

        protected void OnHideWaitIcon_Needed(object sender, EventArgs e)
        {
            if (HideWaitIcon_Needed != null)
            {
                HideWaitIcon_Needed(sender, e);
            }
        }

        protected void OnError(object sender, ShowErrorEventArgs e)
        {
            if (Error != null)
            {
                Error(sender, e);
            }
        }

        protected void OnWarning(object sender, ShowWarningEventArgs e)
        {
            if (Warning != null)
            {
                Warning(sender, e);
            }
        }

        /// <summary>
        /// Does nothing once FileWriter is null, for example after EndProcessAllLogs has disposed
        /// it. The original and a copy are both passed to the de-identifier along with their
        /// flattened fields.
        /// </summary>
        private void DeIdentifyMessage(Message.Message message)
        {
            if(FileWriter != null)
            {
                Message.Message originalMessage = message;
                Message.Message clonedMessage = new Message.Message(originalMessage);
                // Both lists are flattened the same way, segment by segment and then field by
                // field, so the same index in each refers to the same field position.
                List<Field> originalFields = originalMessage.Segments.SelectMany(p => p.Fields).ToList();
                List<Field> clonedFields = clonedMessage.Segments.SelectMany(p => p.Fields).ToList();
                //count the usage of this message name
                if (!DeIdentifiedMessageCountByMessageName.ContainsKey(originalMessage.Name))
                    DeIdentifiedMessageCountByMessageName.Add(originalMessage.Name, 0);
                // For example, two messages named A followed by one named B give A = 2 and B = 1.
                DeIdentifiedMessageCountByMessageName[originalMessage.Name]++;
                
                List<object> valuesFromContext;
                Message.Message deIdentifiedMessage = DeIdentifier.DeIdentifySingleMessage(DeIdenficationFields, originalMessage, clonedMessage, originalFields, clonedFields, LogSelection.DeIdentificationOptions, out valuesFromContext, DeIdentificationContext);
                string deIdentifiedString = HL7MessageWriter.WriteHL7Message(deIdentifiedMessage);
                DeIdentifiedMessageCount++;
                // Each message becomes one entry followed by a line break.
                FileWriter.WriteEntry(deIdentifiedString + Environment.NewLine);
                //raise an event for the messages that are deidentified
                int totalMessageCount = LogSelection.SelectionType == LogReferenceSelectionType.DatabaseOrFile ? int.MaxValue : LogSelection.TotalMessageQuantityInFiles;//message maximal count unknown
                // Progress event with a null sender, the running count and the total. The total is
                // int.MaxValue for the import path, since its count is not known ahead.
                OnMessage_DeIdentified(null, new DeIdentificationMessageEventArgs(originalMessage, deIdentifiedMessage, DeIdentifiedMessageCount, totalMessageCount));
            }
        }

        /// <summary>
        /// Guarded on the context, writer and split result. Because FileWriter is nulled below, a
        /// second call in the same run does nothing, so Finished is raised once per run.
        /// </summary>
        private void EndProcessAllLogs()
        {
            if(DeIdentificationContext != null && FileWriter != null && SplitResult != null)
            {
                // Counts, result files and per-file quantities are read before the writer is
                // disposed.
                int distinctElementIdCount = DeIdentificationContext.GetDistinctIdCount();
                List<string> resultFiles = FileWriter.GetResultFiles();
                Dictionary<string, int> messageQuantityPerFile = FileWriter.MessageQuantityPerFile;
                // Detaches the import handlers on both paths, so a finished import no longer feeds
                // this instance.
                DataImporterUtil.ImportDataAsync_EntryRead -= DataImporterUtil_ImportData_EntryRead;
                DataImporterUtil.ImportDataAsync_Finished -= DataImporterUtil_ImportData_Finished;
                Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.Normal;
                // The library upload runs before the writer is disposed.
                if (SplitResult.FileName.UseLibrary)
                    ImportResultsToDocumentLibrary(SplitResult.FileName, resultFiles);
                FileWriter.Dispose();
                FileWriter = null;
                if (DeIdentificationContext.ProcessedElements != null)
                    DeIdentificationContext.ProcessedElements.Dispose();
                // The per-name dictionary is passed by reference; the next start replaces the
                // field with a new dictionary.
                DeIdentificationFinishedEventArgs args = new DeIdentificationFinishedEventArgs { LogSelection = LogSelection, DeIdentificationSettings = DeIdentificationSettings, SplitResult = SplitResult, ResultFiles = resultFiles, MessageQuantityPerFile = messageQuantityPerFile, DistinctIdCount = distinctElementIdCount, DeIdentifiedMessageCount = DeIdentifiedMessageCount, DeIdentifiedMessageCountByMessageName= DeIdentifiedMessageCountByMessageName };//send finished event
                OnFinished(this, args);
            }
        }

        /// <summary>
        /// Works in two passes over the result files. The first deletes library documents with the
        /// same file name in the target folder, only logging failures; the second imports each file
        /// and logs and reports each GenericException. Any other exception ends the method and is
        /// only logged.
        /// </summary>
        private void ImportResultsToDocumentLibrary(OpenSaveEntry openSaveEntry, List<string> resultFiles)
        {
            try
            {
                OnShowWaitIcon_Needed(this, new ShowWaitIconEventArgs(ShowWaitIconType.Generating));
                Library library = Adapter.Instance.GetLibrary();
                foreach (string fileName in resultFiles)
                {
                    string simpleFileName = Path.GetFileName(fileName);
                    // Existing documents are matched by file name only, within the target library
                    // folder.
                    LibraryDocument existingDocument = openSaveEntry.LibraryFile.LibraryFolder.GetDocumentByName(simpleFileName);
                    if (existingDocument != null)
                    {
                        try
                        {
                            DocumentLibraryUtil.Instance.DeleteDocument(library, existingDocument, false);
                        }
                        catch (GenericException ex)
                        {
                            ErrorUtil.LogError(ex);
                        }
                    }
                }
                OnHideWaitIcon_Needed(this, EventArgs.Empty);

                foreach (string fileName in resultFiles)
                {
                    string simpleFileName = Path.GetFileName(fileName);
                    string message = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDeIdentificationProcessor_ImportDocument"), simpleFileName);
                    OnShowWaitIcon_Needed(this, new ShowWaitIconEventArgs(message));
                    try
                    {
                        // Pairs the local result file with a library entry of the same name in the
                        // folder chosen for the results.
                        DocumentLibraryUtil.Instance.ImportOrReplaceDocument(new OpenSaveEntry(new FileInfo(fileName), new Shared.LibraryFileInfo(openSaveEntry.LibraryFile.LibraryFolder, simpleFileName)));
                    }
                    catch (GenericException ex)
                    {
                        ErrorUtil.LogError(ex);
                        OnError(this, new ShowErrorEventArgs(new ErrorMessage(ErrorType.MessageBox, ex.Title, ex.Message, null)));
                    }
                    // Hidden after each file, whether its import succeeded or not.
                    OnHideWaitIcon_Needed(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Reports any non-null exception as a generic Error event, with a fixed title and message
        /// and the exception attached; null is ignored.
        /// </summary>
        private void ManageException(Exception ex)
        {
            if (ex != null)
            {
                string title = ResourceUtil.GetResource(Shared.Resources.Resource.ResourceManager, "ttlGenericError");
                string message = ResourceUtil.GetResource(Shared.Resources.Resource.ResourceManager, "lblGenericError");
                OnError(this, new ShowErrorEventArgs(new ErrorMessage(ErrorType.Exception, title, message, ex)));
            }
        }
    }
}
