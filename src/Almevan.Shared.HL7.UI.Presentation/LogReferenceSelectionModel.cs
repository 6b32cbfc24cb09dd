using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model of a log reference selection: the reference (and query) specification, the message files or
    /// data access connection of the log, and the messages loaded from them.
    /// </summary>
    public class LogReferenceSelectionModel
    {
        #region Constants

        /// <summary>
        /// Name of the <see cref="LowMemoryUsageModeEnabled"/> property, for bindings.
        /// </summary>
        public const string PROPERTY_LOW_MEMORY_USAGE_MODE_ENABLED = "LowMemoryUsageModeEnabled";

        #endregion

        #region Members

        private BackgroundWorker _loadingWorker;

        /// <summary>
        /// Display names of the files whose messages were loaded last, or null when none are loaded.
        /// </summary>
        private HashSet<string> _loadedFileNames;

        #endregion

        #region Events

        /// <summary>
        /// Occurs before the loading of the messages starts.
        /// </summary>
        public event EventHandler<EventArgs> PreLoading_Start;

        /// <summary>
        /// Occurs when the messages are about to be read, once the files are counted.
        /// </summary>
        public event EventHandler<EventArgs> PreLoading_End;

        /// <summary>
        /// Occurs for each message loaded, and once more when the loading is finished.
        /// </summary>
        public event EventHandler<LoadingProgressEventArgs> Loading_Progress;

        /// <summary>
        /// Occurs when the loading fails.
        /// </summary>
        public event EventHandler<LoadingErrorEventArgs> Loading_Error;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty selection.
        /// </summary>
        public LogReferenceSelectionModel()
            : this(LogReferenceSelectionType.FileOrDatabase)
        {
        }

        /// <summary>
        /// Creates an empty selection of the given type.
        /// </summary>
        /// <param name="selectionType">What the user may select.</param>
        public LogReferenceSelectionModel(LogReferenceSelectionType selectionType)
        {
            SelectionType = selectionType;
            FileMessages = new Dictionary<OpenSaveEntry, List<string>>();
            MessageQuantityPerFile = new Dictionary<string, int>();
            PreviousEnabled = true;
        }

        /// <summary>
        /// Creates a copy of a selection (the loaded messages are shared).
        /// </summary>
        /// <param name="copy">Selection to copy.</param>
        public LogReferenceSelectionModel(LogReferenceSelectionModel copy)
            : this(copy != null ? copy.SelectionType : LogReferenceSelectionType.FileOrDatabase)
        {
            if (copy != null)
            {
                Title = copy.Title;
                HL7Version = copy.HL7Version;
                ReferenceLibraryDocument = copy.ReferenceLibraryDocument;
                ReferenceSpecificationDefinition = copy.ReferenceSpecificationDefinition;
                QueryLibraryDocument = copy.QueryLibraryDocument;
                QuerySpecificationDefinition = copy.QuerySpecificationDefinition;
                FileMessages = copy.FileMessages != null ? new Dictionary<OpenSaveEntry, List<string>>(copy.FileMessages) : new Dictionary<OpenSaveEntry, List<string>>();
                MessageQuantityPerFile = copy.MessageQuantityPerFile != null ? new Dictionary<string, int>(copy.MessageQuantityPerFile) : new Dictionary<string, int>();
                DataAccessConnection = copy.DataAccessConnection;
                ProcessedDataAccessConnection = copy.ProcessedDataAccessConnection;
                MessageBeginningDelimiterRegex = copy.MessageBeginningDelimiterRegex;
                MessageEndingDelimiterRegex = copy.MessageEndingDelimiterRegex;
                SegmentEndingDelimiterRegex = copy.SegmentEndingDelimiterRegex;
                LowMemoryUsageModeEnabled = copy.LowMemoryUsageModeEnabled;
                LowMemoryUsageModeVisible = copy.LowMemoryUsageModeVisible;
                OnlyLoadPreview = copy.OnlyLoadPreview;
                PreviousEnabled = copy.PreviousEnabled;
                MessageEditionEnabled = copy.MessageEditionEnabled;
                DeIdentificationOptions = copy.DeIdentificationOptions;
                Messages = copy.Messages;
                MessagePointers = copy.MessagePointers;
                Segments = copy.Segments;
                SegmentPointers = copy.SegmentPointers;
                IsEmptySource = copy.IsEmptySource;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the title of the selector.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets what the user may select.
        /// </summary>
        public LogReferenceSelectionType SelectionType { get; set; }

        /// <summary>
        /// Gets or sets the HL7 version of the messages when no reference specification is selected.
        /// </summary>
        public string HL7Version { get; set; }

        public LibraryDocument ReferenceLibraryDocument { get; set; }

        public SpecificationDefinition ReferenceSpecificationDefinition { get; set; }

        public LibraryDocument QueryLibraryDocument { get; set; }

        public SpecificationDefinition QuerySpecificationDefinition { get; set; }

        /// <summary>
        /// Gets or sets the message files of the log with, once split, the text of their messages.
        /// </summary>
        public Dictionary<OpenSaveEntry, List<string>> FileMessages { get; set; }

        /// <summary>
        /// Gets or sets the number of messages of each file, by its display name.
        /// </summary>
        public Dictionary<string, int> MessageQuantityPerFile { get; set; }

        /// <summary>
        /// Gets the number of messages of all the files.
        /// </summary>
        public int TotalMessageQuantityInFiles
        {
            get
            {
                int total = 0;
                if (FileMessages != null)
                {
                    foreach (var pair in FileMessages)
                    {
                        int count;
                        if (MessageQuantityPerFile != null && MessageQuantityPerFile.TryGetValue(pair.Key.DisplayFullName, out count))
                        {
                            total += count;
                        }
                        else if (pair.Value != null)
                        {
                            total += pair.Value.Count;
                        }
                    }
                }
                return total;
            }
        }

        public DataAccessConnection DataAccessConnection { get; set; }

        /// <summary>
        /// Gets or sets the data access connection the loaded messages come from.
        /// </summary>
        public DataAccessConnection ProcessedDataAccessConnection { get; set; }

        public string MessageBeginningDelimiterRegex { get; set; }

        public string MessageEndingDelimiterRegex { get; set; }

        public string SegmentEndingDelimiterRegex { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether messages are loaded as pointers into their file.
        /// </summary>
        public bool LowMemoryUsageModeEnabled { get; set; }

        public bool LowMemoryUsageModeVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether only the files are selected, without loading their messages.
        /// </summary>
        public bool OnlyLoadPreview { get; set; }

        public bool PreviousEnabled { get; set; }

        public bool MessageEditionEnabled { get; set; }

        public DeIdentificationOptions DeIdentificationOptions { get; set; }

        /// <summary>
        /// Gets or sets the loaded messages.
        /// </summary>
        public List<Message.Message> Messages { get; set; }

        /// <summary>
        /// Gets or sets the loaded message pointers (low memory usage mode).
        /// </summary>
        public List<MessagePointer> MessagePointers { get; set; }

        /// <summary>
        /// Gets or sets the messages by segment name.
        /// </summary>
        public Dictionary<string, List<MessageSegmentPair>> Segments { get; set; }

        /// <summary>
        /// Gets or sets the message pointers by segment name.
        /// </summary>
        public Dictionary<string, List<MessageSegmentPointerPair>> SegmentPointers { get; set; }

        /// <summary>
        /// Gets the names of the segments of the loaded messages.
        /// </summary>
        public HashSet<string> SegmentNames
        {
            get
            {
                if (LowMemoryUsageModeEnabled)
                {
                    return SegmentPointers != null ? new HashSet<string>(SegmentPointers.Keys) : new HashSet<string>();
                }
                return Segments != null ? new HashSet<string>(Segments.Keys) : new HashSet<string>();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the source gave nothing (data access error).
        /// </summary>
        public bool IsEmptySource { get; set; }

        /// <summary>
        /// Gets a value indicating whether the messages are being loaded.
        /// </summary>
        public bool IsLoading
        {
            get { return _loadingWorker != null && _loadingWorker.IsBusy; }
        }

        /// <summary>
        /// Gets a value indicating whether the messages of the current files are loaded.
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                return _loadedFileNames != null && !IsLoading && FileMessages != null
                    && _loadedFileNames.SetEquals(FileMessages.Keys.Select(file => file.DisplayFullName)) && ProcessedDataAccessConnection == DataAccessConnection;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the message files of the log; their messages are read by the next loading.
        /// </summary>
        /// <param name="files">Files of the log.</param>
        public void SetFileMessages(List<OpenSaveEntry> files)
        {
            FileMessages = new Dictionary<OpenSaveEntry, List<string>>();
            if (files != null)
            {
                foreach (var file in files)
                {
                    if (file != null && !FileMessages.Keys.Any(k => k.DisplayFullName == file.DisplayFullName))
                    {
                        FileMessages.Add(file, null);
                    }
                }
            }
        }

        /// <summary>
        /// Forgets the loaded messages.
        /// </summary>
        public void ResetMessagesAndMessagePointers()
        {
            Messages = null;
            MessagePointers = null;
            Segments = null;
            SegmentPointers = null;
            _loadedFileNames = null;
        }

        /// <summary>
        /// Loads the messages of the files in the background; progress, end and errors are raised as events.
        /// </summary>
        public void StartLoading()
        {
            StopLoading();
            ResetMessagesAndMessagePointers();

            _loadingWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _loadingWorker.DoWork += LoadingWorker_DoWork;
            _loadingWorker.ProgressChanged += LoadingWorker_ProgressChanged;
            _loadingWorker.RunWorkerCompleted += LoadingWorker_RunWorkerCompleted;

            OnPreLoadingStart();
            _loadingWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Stops the loading in progress.
        /// </summary>
        public void StopLoading()
        {
            if (_loadingWorker != null && _loadingWorker.IsBusy)
            {
                _loadingWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Loads the messages of the files in the calling thread.
        /// </summary>
        public void LoadMessages()
        {
            StopLoading();
            _loadingWorker = null;
            ResetMessagesAndMessagePointers();
            LoadMessages(null);
        }

        /// <summary>
        /// Reads the messages of the files (text, or pointers in low memory usage mode).
        /// </summary>
        /// <param name="worker">Worker reporting the progress, or null.</param>
        private void LoadMessages(BackgroundWorker worker)
        {
            var messages = new List<Message.Message>();
            var messagePointers = new List<MessagePointer>();
            var files = FileMessages != null ? FileMessages.Keys.ToList() : new List<OpenSaveEntry>();

            // Each file is counted as it is read now (it may have grown since it was last loaded).
            foreach (var file in files)
            {
                MessageQuantityPerFile[file.DisplayFullName] = HL7MessageReader.CountMessageInFile(file.UsableFullName, MessageBeginningDelimiterRegex);
            }
            if (worker != null)
            {
                // Raised on the thread that started the loading.
                worker.ReportProgress(0, EventArgs.Empty);
            }
            else
            {
                OnPreLoadingEnd();
            }

            int total = TotalMessageQuantityInFiles;
            int index = 0;
            foreach (var file in files)
            {
                if (worker != null && worker.CancellationPending)
                {
                    break;
                }

                if (LowMemoryUsageModeEnabled)
                {
                    var pointers = HL7MessageReader.ReadMessagePointersFromPath(file.UsableFullName, ApplicationContext.Instance.GetHL7ReaderDefaultEncoding());
                    pointers.ForEach(p => p.OpenSourceEntry = file);
                    messagePointers.AddRange(pointers);
                    index += pointers.Count;
                }
                else
                {
                    // The reader hands each message as it is read, and stops at the next one once the loading is cancelled.
                    var fileMessages = new List<Message.Message>();
                    var readerHandler = new HL7MessageReaderHandler();
                    readerHandler.LoadMessage_Read += (sender, e) =>
                    {
                        e.Message.OpenSourceEntry = file;
                        fileMessages.Add(e.Message);
                        messages.Add(e.Message);
                        index++;
                        if (worker != null)
                        {
                            worker.ReportProgress(0, new LoadingProgressEventArgs(e.Message, index, total));
                            if (worker.CancellationPending)
                            {
                                readerHandler.RequestStop();
                            }
                        }
                    };
                    HL7MessageReader.LoadMessagesFromFile(file.UsableFullName, MessageBeginningDelimiterRegex, MessageEndingDelimiterRegex, SegmentEndingDelimiterRegex, true, readerHandler);
                    FileMessages[file] = fileMessages.Select(m => m.ToString()).ToList();
                }
            }

            if (SelectionType == LogReferenceSelectionType.DatabaseOrFile && DataAccessConnection != null && Almevan.Connectors.Util.DataImporterUtil.ConnectorExists(DataAccessConnection.Type))
            {
                // The messages of the data access connection (a query on a database, or an engine), as its connector reads them.
                using (var finished = new System.Threading.ManualResetEvent(false))
                {
                    EventHandler<Almevan.Connectors.DataImporterResultEntryEventArgs> entryRead = (sender, e) =>
                    {
                        Message.Message message = Message.Message.CreateMessageFromString(e.ResultEntry);
                        if (message != null)
                        {
                            if (LowMemoryUsageModeEnabled)
                            {
                                messagePointers.Add(new MessagePointerExtension(message));
                            }
                            else
                            {
                                messages.Add(message);
                            }
                            worker?.ReportProgress(0, new LoadingProgressEventArgs(message, ++index, int.MaxValue));
                        }
                    };
                    EventHandler<EventArgs> importFinished = (sender, e) => finished.Set();
                    Almevan.Connectors.Util.DataImporterUtil.ImportDataAsync_EntryRead += entryRead;
                    Almevan.Connectors.Util.DataImporterUtil.ImportDataAsync_Finished += importFinished;
                    try
                    {
                        Almevan.Connectors.Util.DataImporterUtil.ImportDataAsync(null, DataAccessConnection);
                        finished.WaitOne();
                    }
                    finally
                    {
                        Almevan.Connectors.Util.DataImporterUtil.ImportDataAsync_EntryRead -= entryRead;
                        Almevan.Connectors.Util.DataImporterUtil.ImportDataAsync_Finished -= importFinished;
                    }
                }
            }

            if (worker != null && worker != _loadingWorker)
            {
                // A newer loading replaced this one.
                return;
            }

            if (LowMemoryUsageModeEnabled)
            {
                MessagePointers = messagePointers;
                SegmentPointers = MessageSegmentPointerPair.ExtractSegmentFromMessage(messagePointers);
            }
            else
            {
                Messages = messages;
                Segments = MessageSegmentPair.ExtractSegmentFromMessage(messages);
            }
            IsEmptySource = files.Count == 0 && DataAccessConnection == null;
            _loadedFileNames = new HashSet<string>(files.Select(file => file.DisplayFullName));
            ProcessedDataAccessConnection = DataAccessConnection;
        }

        private void LoadingWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            LoadMessages(sender as BackgroundWorker);
        }

        private void LoadingWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (sender != _loadingWorker)
            {
                return;
            }
            if (e.UserState == EventArgs.Empty)
            {
                OnPreLoadingEnd();
                return;
            }
            OnLoadingProgress(e.UserState as LoadingProgressEventArgs);
        }

        private void LoadingWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (sender != _loadingWorker)
            {
                return;
            }
            if (e.Error != null)
            {
                OnLoadingError(new LoadingErrorEventArgs(e.Error));
            }
            else
            {
                int count = LowMemoryUsageModeEnabled ? (MessagePointers != null ? MessagePointers.Count : 0) : (Messages != null ? Messages.Count : 0);
                OnLoadingProgress(new LoadingProgressEventArgs(count, count, true));
            }
        }

        protected virtual void OnPreLoadingStart()
        {
            PreLoading_Start?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnPreLoadingEnd()
        {
            PreLoading_End?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnLoadingProgress(LoadingProgressEventArgs e)
        {
            if (e != null)
            {
                Loading_Progress?.Invoke(this, e);
            }
        }

        protected virtual void OnLoadingError(LoadingErrorEventArgs e)
        {
            Loading_Error?.Invoke(this, e);
        }

        #endregion
    }
}
