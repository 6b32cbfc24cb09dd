/*
 * Mediates between a log filter view and the log filter models. It keeps the view's file list in
 * step with a LogFilterSelectionModel, rebuilds the message and segment filter from the original
 * messages of the enabled files, and reports results through two events. RegisterView must run
 * first, because nearly every method reads the stored view without a null check. File edits go
 * through AddFileToList or UpdateFiles to NotifyFileChanges, which asks for a reload; selection
 * edits go through UpdateSelectedMessages or UpdateSelectedSegments to NotifyChanges, which
 * publishes the filter. Selection and filter steps work on Message lists or MessagePointer lists
 * depending on the low-memory flag.
 */
using Almevan.ServerAdapter;
using Almevan.Server.Interface;
using Almevan.Shared;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Each public entry point and view handler catches exceptions and passes them to the inherited
    /// ManageException as critical, so the view never sees them directly.
    /// </summary>
    public class LogMessageSegmentFilterControlPresenter : PresenterBase
    {
        /// <summary>
        /// Set by RegisterView and not cleared by UnregisterView, so the presenter keeps reading
        /// and writing the same view afterwards; GetData and UnregisterView are the only members
        /// that test it for null.
        /// </summary>
        private ILogMessageSegmentFilterControlView _view = null;
        /// <summary>
        /// Source of the dialog titles and question texts fetched through ResourceUtil; null until
        /// RegisterView runs.
        /// </summary>
        private ResourceManager _resourceManager = null;

        /// <summary>
        /// True after UpdateFileList, or after a file change made while auto-filtering is off,
        /// until the next DisplayData clears it; read through IsFileChanged.
        /// </summary>
        private bool _filesChanged = false;

        /// <summary>
        /// This event is raised when the file list has changed
        /// The files must be loaded to generated the message and segments list
        /// </summary>
        public event EventHandler<EventArgs> ReloadLog_Required;

        /// <summary>
        /// This event is raised when the user changes the filter selection
        /// </summary>
        public event EventHandler<LogMessageSegmentFilterEventArgs> Filter_SelectionChanged;

        /// <summary>
        /// This function must be called when the view is created to recieve notification from
        ///  the view and to set its presentation
        /// </summary>
        /// <param name="view">LogDatabaseConnectionControl</param>
        public void RegisterView(ILogMessageSegmentFilterControlView view, ResourceManager resourceManager)
        {
            // Attaches fourteen view handlers after base.RegisterView has run. Calling this again
            // on the same view without UnregisterView in between attaches each handler a second
            // time, so every view action would then be handled twice.
            try
            {
                //Register to View events
                base.RegisterView(view, resourceManager);

                _view = view;
                _resourceManager = resourceManager;

                _view.Log_AddFileClicked += View_Log_AddFileClicked;
                _view.Log_AddFileDrop += View_Log_AddFileDrop;
                _view.Log_DataChanged += View_Log_DataChanged;
                _view.Log_SelectAllClicked += View_Log_SelectAllClicked;
                _view.Log_UnselectAllClicked += View_Log_UnselectAllClicked;
                _view.Log_DeleteAllClicked += View_Log_DeleteAllClicked;
                _view.Log_LowMemoryUsageModeChanged += View_Log_LowMemoryUsageModeChanged;
                _view.Message_SelectionChanged += View_Message_SelectionChanged;
                _view.Segment_SelectionChanged += View_Segment_SelectionChanged;
                _view.Message_SelectAllClicked += View_Message_SelectAllClicked;
                _view.Message_UnselectAllClicked += View_Message_UnselectAllClicked;
                _view.Segment_SelectAllClicked += View_Segment_SelectAllClicked;
                _view.Segment_UnselectAllClicked += View_Segment_UnselectAllClicked;
                _view.Refresh_Clicked += View_Refresh_Clicked;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Detaches the same fourteen handlers that RegisterView attached; any exception is
        /// swallowed, and the stored view and resource manager are kept.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.Log_AddFileClicked -= View_Log_AddFileClicked;
                    _view.Log_AddFileDrop -= View_Log_AddFileDrop;
                    _view.Log_DataChanged -= View_Log_DataChanged;
                    _view.Log_SelectAllClicked -= View_Log_SelectAllClicked;
                    _view.Log_UnselectAllClicked -= View_Log_UnselectAllClicked;
                    _view.Log_DeleteAllClicked -= View_Log_DeleteAllClicked;
                    _view.Log_LowMemoryUsageModeChanged -= View_Log_LowMemoryUsageModeChanged;
                    _view.Message_SelectionChanged -= View_Message_SelectionChanged;
                    _view.Segment_SelectionChanged -= View_Segment_SelectionChanged;
                    _view.Message_SelectAllClicked -= View_Message_SelectAllClicked;
                    _view.Message_UnselectAllClicked -= View_Message_UnselectAllClicked;
                    _view.Segment_SelectAllClicked -= View_Segment_SelectAllClicked;
                    _view.Segment_UnselectAllClicked -= View_Segment_UnselectAllClicked;
                    _view.Refresh_Clicked -= View_Refresh_Clicked;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Call this function to set the data to display
        /// </summary>
        public void DisplayData(LogMessageSegmentFilterModel data, LogFilterSelectionModel logFilterSelection)
        {
            try
            {
                // Cleared first, so after a full display IsFileChanged reports false until
                // UpdateFileList, or a file change with auto-filtering off, sets it again.
                _filesChanged = false;

                // Passing true fills in the total message count of each newly listed FileModel;
                // UpdateFileList passes false and leaves the counts unset.
                UpdateLogFilterSelection(logFilterSelection, true);
                // Must come after UpdateLogFilterSelection, which sets LogEnabled to true for a
                // file selection; this check then overrides it. A null logFilterSelection fails
                // here and is handled below as a critical error.
                if (logFilterSelection.DisableLogTabSelection)
                {
                    _view.LogEnabled = false;
                }

                // After the event has been raised in the ProjectPresenter, the filter must match the current project
                _view.LogMessageSegmentFilter = FilterMessageAndSegment(data);
                // Only the lists of the active mode are pushed to the view: Message lists in
                // normal mode, MessagePointer lists in low-memory mode. The other pair is left as
                // it was.
                if (!_view.LogFilterSelection.LowMemoryUsageModeEnabled)
                {
                    _view.SelectedMessages = _view.LogMessageSegmentFilter.SelectedMessages;
                    _view.SelectedSegments = _view.LogMessageSegmentFilter.SelectedSegments;
                }
                else
                {
                    _view.SelectedMessagePointers = _view.LogMessageSegmentFilter.SelectedMessagePointers;
                    _view.SelectedSegmentPointers = _view.LogMessageSegmentFilter.SelectedSegmentPointers;
                }
                // Publishes the new filter through Filter_SelectionChanged, but only when the
                // auto-filter setting is on.
                this.NotifyChanges();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// The file list will be updated when the Test file change
        ///  
        /// This function Shouldn't call std the ReloadLog_Required event
        /// </summary>
        /// <param name="logFilterSelection"></param>
        public void UpdateFileList(LogFilterSelectionModel logFilterSelection)
        {
            try
            {
                // Unlike a file change made in the view, this never raises ReloadLog_Required. It
                // only marks the list as changed for IsFileChanged, and files added here get no
                // message count.
                UpdateLogFilterSelection(logFilterSelection, false);
                _filesChanged = true;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// The filter must be loaded if the file list isn't the same 
        /// than the previous one, the log view is opened without impact on the project log display, ...
        /// 
        /// It must be called before getting results
        /// </summary>
        /// <returns></returns>
        public bool IsFileChanged()
        {
            // Reading does not reset the flag; only DisplayData clears it, so repeated calls keep
            // returning true.
            return _filesChanged;
        }

        /// <summary>
        /// Returns the filter model that the view currently holds, which FilterMessageAndSegment
        /// and the selection handlers keep updating; null only when no view has been registered.
        /// </summary>
        public LogMessageSegmentFilterModel GetData()
        {
            if (_view == null)
            {
                return null;
            }

            return _view.LogMessageSegmentFilter;
        }

        /// <summary>
        /// Add a file to the log and the filter is automatically updated by the View_Log_DataChanged function
        /// </summary>
        private void View_Log_AddFileClicked(object sender, EventArgs e)
        {
            // Errors are handled inside ShowAddDialog, so this handler has no try block of its
            // own.
            ShowAddDialog();
        }

        /// <summary>
        /// Add a file to the log and the filter is automatically updated by the View_Log_DataChanged function
        /// </summary>
        private void View_Log_AddFileDrop(object sender, DataObjectEventArgs e)
        {
            try
            {
                // A null event or data object is ignored.
                if (e != null && e.DataObject != null)
                {
                    List<OpenSaveEntry> openSaveEntries = null;

                    // A single OpenSaveEntry payload is taken first; if the drop also carries file
                    // paths, the list built from those paths replaces it.
                    if (e.DataObject.GetDataPresent("OpenSaveEntry", false))
                    {
                        openSaveEntries = new List<OpenSaveEntry>() { e.DataObject.GetData("OpenSaveEntry") as OpenSaveEntry };
                    }
                    if (e.DataObject.GetDataPresent(DataFormats.FileDrop, false))
                    {
                        openSaveEntries = OpenSaveEntry.GetList(e.DataObject.GetData(DataFormats.FileDrop) as string[]);
                    }

                    // A missing or empty list ends here and leaves the file list untouched.
                    if (openSaveEntries != null && openSaveEntries.Count > 0)
                    {
                        AddFileToList(openSaveEntries);
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Update the select files and the filter is automatically updated by the View_Log_DataChanged function
        /// </summary>
        private void View_Log_DataChanged(object sender, EventArgs e)
        {
            try
            {
                // The sender carries the name of the changed property. Toggling a file's Enabled
                // flag only re-filters the messages already loaded. Any other change goes through
                // UpdateFiles, which rebuilds FileMessages and asks for a reload.
                if (sender as string == FileModel.PROPERTY_ENABLED)
                {
                    // Re-filters the view's own filter model, so message names the user had
                    // deselected stay deselected, while the segment selection resets to every
                    // segment of the selected messages.
                    _view.LogMessageSegmentFilter = FilterMessageAndSegment(_view.LogMessageSegmentFilter);
                    if (!_view.LogFilterSelection.LowMemoryUsageModeEnabled)
                    {
                        _view.SelectedMessages = _view.LogMessageSegmentFilter.SelectedMessages;
                        _view.SelectedSegments = _view.LogMessageSegmentFilter.SelectedSegments;
                    }
                    else
                    {
                        _view.SelectedMessagePointers = _view.LogMessageSegmentFilter.SelectedMessagePointers;
                        _view.SelectedSegmentPointers = _view.LogMessageSegmentFilter.SelectedSegmentPointers;
                    }

                    this.NotifyChanges();
                }
                else
                {
                    UpdateFiles();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Select all files and the filter is automatically updated by the View_Log_DataChanged function
        /// </summary>
        private void View_Log_SelectAllClicked(object sender, EventArgs e)
        {
            try
            {
                _view.Files.SelectAll();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Unselect all files and the filter is automatically updated by the View_Log_DataChanged function
        /// </summary>
        private void View_Log_UnselectAllClicked(object sender, EventArgs e)
        {
            try
            {
                _view.Files.UnselectAll();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Empty the files list and the filter is automatically updated by the View_Log_DataChanged function
        /// </summary>
        private void View_Log_DeleteAllClicked(object sender, EventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlLogMessageSegmentFilterControlDeleteAllFiles");
                string message = ResourceUtil.GetResource(_resourceManager, "lblLogMessageSegmentFilterControlDeleteAllFiles");

                // The list is cleared only on a Yes answer; any other result leaves it unchanged.
                if(_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes)
                {
                    _view.Files.Files.Clear();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Update the low memory usage selection
        /// It must do LogFilterSelection.LowMemoryUsageModeEnabled = view.LowMemoryUsageModeEnabled because a presenter is responsible of the model and the bindings are activated only when the presenter update the model
        /// </summary>
        private void View_Log_LowMemoryUsageModeChanged(object sender, EventArgs e)
        {
            try
            {
                // The model is updated before UpdateFiles, so the reload requested there already
                // sees the new mode.
                _view.LogFilterSelection.LowMemoryUsageModeEnabled = _view.LowMemoryUsageModeEnabled;
                this.UpdateFiles();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Called when a message selection is changed
        /// SelectedMessages is updated
        /// </summary>
        private void View_Message_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor covers the re-extraction of segments from every selected
                // message.
                Cursor.Current = Cursors.WaitCursor;
                // Order matters: the filter model has to be updated before NotifyChanges publishes
                // it.
                this.UpdateSelectedMessages();
                this.NotifyChanges();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Called when a segment selection is changed
        /// SelectedSegments is updated
        /// </summary>
        private void View_Segment_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Copies only the view's selections into the filter; unlike a message change, no
                // segments are extracted again.
                UpdateSelectedSegments();
                this.NotifyChanges();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Select all messages
        /// </summary>
        private void View_Message_SelectAllClicked(object sender, EventArgs e)
        {
            try
            {
                // Does nothing until a filter model has been displayed.
                if (_view.LogMessageSegmentFilter != null)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // The view marks every message first; UpdateSelectedMessages then copies that
                    // selection into the filter and selects any segment that appears for the first
                    // time.
                    _view.SelectAllMessages();
                    this.UpdateSelectedMessages();
                    this.NotifyChanges();
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Unselect all messages
        /// </summary>
        private void View_Message_UnselectAllClicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.LogMessageSegmentFilter != null)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Once the selection has been copied to the filter, the segment list and its
                    // selection are replaced with new empty dictionaries instead of being
                    // extracted again from the now unselected messages.
                    _view.UnselectAllMessages();

                    // Must update the filter instead of view.SelectedMessages/SelectedSegments because all selected messages and segment filer become obsolete when a log file changed. If a selected message was in the previous log file, it will not exist in the new log, so it must be removed from the filter.
                    if (!_view.LogFilterSelection.LowMemoryUsageModeEnabled)
                    {
                        _view.LogMessageSegmentFilter.SelectedMessages = _view.SelectedMessages;

                        _view.Segments = new Dictionary<string, List<MessageSegmentPair>>();
                        _view.SelectedSegments = new Dictionary<string, List<MessageSegmentPair>>();
                        _view.LogMessageSegmentFilter.SelectedSegments = _view.SelectedSegments;
                    }
                    else
                    {
                        _view.LogMessageSegmentFilter.SelectedMessagePointers = _view.SelectedMessagePointers;

                        _view.SegmentPointers = new Dictionary<string, List<MessageSegmentPointerPair>>();
                        _view.SelectedSegmentPointers = new Dictionary<string, List<MessageSegmentPointerPair>>();
                        _view.LogMessageSegmentFilter.SelectedSegmentPointers = _view.SelectedSegmentPointers;
                    }
                    this.NotifyChanges();
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// SelectAllSegments
        /// </summary>
        private void View_Segment_SelectAllClicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.LogMessageSegmentFilter != null)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    _view.SelectAllSegments();
                    this.UpdateSelectedSegments();
                    this.NotifyChanges();
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// UnselectAllSegments
        /// </summary>
        private void View_Segment_UnselectAllClicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.LogMessageSegmentFilter != null)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // The segment list itself is kept; UpdateSelectedSegments copies the view's
                    // message and segment selections into the filter unchanged.
                    _view.UnselectAllSegments();
                    this.UpdateSelectedSegments();
                    this.NotifyChanges();
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Critical, ex);
            }
        }

        private void View_Refresh_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Raises ReloadLog_Required directly, whatever the auto-filter setting, so a
                // manual refresh still requests a reload when automatic filtering is off.
                OnReloadLog_Required(this, new EventArgs());
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Raises ReloadLog_Required when at least one handler is attached, and forwards the given
        /// sender unchanged.
        /// </summary>
        protected void OnReloadLog_Required(object sender, EventArgs e)
        {
            if (this.ReloadLog_Required != null)
            {
                this.ReloadLog_Required(sender, e);
            }
        }

        /// <summary>
        /// Raises Filter_SelectionChanged when at least one handler is attached; the event
        /// arguments carry the view's current filter model.
        /// </summary>
        protected void OnFilter_SelectionChanged(object sender, LogMessageSegmentFilterEventArgs e)
        {
            if (this.Filter_SelectionChanged != null)
            {
                this.Filter_SelectionChanged(sender, e);
            }
        }

        private void NotifyChanges()
        {
            // The setting is read on every call, so switching auto-filtering takes effect at the
            // next selection change. When it is off, changes stay in the model and nothing is
            // published.
            bool autoFilterLog = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.LogMessageSegmentFilterAutoFilter_Enabled, true, true);

            if (autoFilterLog)
            {
                this.OnFilter_SelectionChanged(this, new LogMessageSegmentFilterEventArgs(_view.LogMessageSegmentFilter));
            }
        }

        private void NotifyFileChanges()
        {
            // With auto-filtering on, a file change requests an immediate reload; with it off,
            // only the flag is set, and IsFileChanged later reports the change.
            bool autoFilterLog = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.LogMessageSegmentFilterAutoFilter_Enabled, true, true);

            if (autoFilterLog)
            {
                this.OnReloadLog_Required(this, new EventArgs());
            }
            else
            {
                _filesChanged = true;
            }
        }

        #region Methods that should remain inside the presenter class, not to move elsewhere

        /// <summary>
        /// Display the file selection and if it's a server selection
        /// </summary>
        /// <param name="logFilterSelection"></param>
        private void UpdateLogFilterSelection(LogFilterSelectionModel logFilterSelection, bool setTotalMessageQuantity)
        {
            // Assigned even when null. A null selection or a database selection disables the log
            // tab and leaves the file list untouched.
            _view.LogFilterSelection = logFilterSelection; 

            if (_view.LogFilterSelection != null && !_view.LogFilterSelection.IsDatabaseSelection)
            {
                FilesModel files = _view.Files;
                // Read once: each change of the list below makes UpdateFiles give the selection a new FileMessages built from
                // the list as it then stands
                Dictionary<OpenSaveEntry, List<string>> fileMessages = _view.LogFilterSelection.FileMessages;

                // The files no longer in the log (File > New, another log opened) leave the list: a file opened again is listed
                // with the entry its messages now come from
                foreach (FileModel oldFile in files.Files.Where(p => !fileMessages.ContainsKey(p.File)).ToList())
                {
                    // The ToList above takes a copy, so removing items from the bound list here
                    // does not disturb the enumeration.
                    files.Files.Remove(oldFile);
                }

                foreach (KeyValuePair<OpenSaveEntry, List<string>> f in fileMessages)
                {
                    // A FileModel is built for every entry, but it is added only when no listed
                    // file has the same DisplayFullName, so an existing entry keeps its earlier
                    // model and count.
                    FileModel newFile = new FileModel(f.Key);
    
                    // Get MessageQuantityPerFile if message data isn't substituted with filename, null if there aren't message data in openEntry
                    if (setTotalMessageQuantity)
                    {
                        // Order of precedence: the quantity recorded under the file's
                        // DisplayFullName, then the number of message strings listed for it, then
                        // -1 when there is no list. Example: FileMessages maps A to three strings
                        // and B and C to null, and MessageQuantityPerFile holds 10 for B only; A
                        // gets 3, B gets 10 and C gets -1.
                        newFile.TotalMessageQuantityInFiles = _view.LogFilterSelection.MessageQuantityPerFile.ContainsKey(f.Key.DisplayFullName) ? _view.LogFilterSelection.MessageQuantityPerFile[f.Key.DisplayFullName] : (f.Value != null ? f.Value.Count : -1);
                    }

                    if (!files.Files.Any(p => p.DisplayFullName == newFile.DisplayFullName))
                    {
                        files.Files.Add(newFile);
                    }
                }
                // Assigns the same FilesModel it read back to the view, so the view's setter runs
                // after the list was changed in place.
                _view.Files = files;
                _view.LogEnabled = true;
            }
            else
            {
                _view.LogEnabled = false;
            }
        }

        /// <summary>
        /// Update existing SelectedMessages upon SelectedMessages change and create SelectedSegments list reflecting SelectedMessages
        /// </summary>
        private void UpdateSelectedMessages()
        {
            // Normal mode works on Message objects and segment pairs, low-memory mode on
            // MessagePointer objects and pointer pairs; both branches follow the same steps.
            if (!_view.LogFilterSelection.LowMemoryUsageModeEnabled)
            {
                _view.LogMessageSegmentFilter.SelectedMessages = _view.SelectedMessages;

                // Segments are extracted from the selected messages of every name, flattened into
                // one list.
                Dictionary<string, List<MessageSegmentPair>> segments = MessageSegmentPair.ExtractSegmentFromMessage(_view.LogMessageSegmentFilter.SelectedMessages.SelectMany(p => p.Value).ToList<Message.Message>());

                // Add only new segments to existing LogFilterSelection.LogMessageSegmentFilter.SelectedSegments.
                foreach (KeyValuePair<string, List<MessageSegmentPair>> s in segments)
                {
                    // Each segment is checked against the view's previous segment list, not
                    // against the selection. A segment seen for the first time starts selected;
                    // one already listed keeps its selection state. Example: the previous list is
                    // X and Y with only X selected, and the new messages yield X, Y and Z, so Z is
                    // added and the selection becomes X and Z.
                    if (!_view.Segments.ContainsKey(s.Key))
                    {
                        _view.LogMessageSegmentFilter.SelectedSegments.Add(s.Key, s.Value);
                    };
                }

                // The view's segment list is replaced only after the loop, which needs the
                // previous list for its comparison.
                _view.Segments = segments;
                // The filter's segment selection is handed to the view and then read back into the
                // filter, so both hold the view's resulting selection.
                _view.SelectedSegments = _view.LogMessageSegmentFilter.SelectedSegments;
                _view.LogMessageSegmentFilter.SelectedSegments = _view.SelectedSegments;
            }
            else
            {
                _view.LogMessageSegmentFilter.SelectedMessagePointers = _view.SelectedMessagePointers;

                Dictionary<string, List<MessageSegmentPointerPair>> segmentPointers = MessageSegmentPointerPair.ExtractSegmentFromMessage(_view.LogMessageSegmentFilter.SelectedMessagePointers.SelectMany(p => p.Value).ToList<MessagePointer>());

                // Add only new segments to existing LogFilterSelection.LogMessageSegmentFilter.SelectedSegments.
                foreach (KeyValuePair<string, List<MessageSegmentPointerPair>> p in segmentPointers)
                {
                     // Same rule as the normal branch, applied to pointer pairs keyed by segment
                     // name.
                     if (!_view.SegmentPointers.ContainsKey(p.Key))
                    {
                        _view.LogMessageSegmentFilter.SelectedSegmentPointers.Add(p.Key, p.Value);
                    };
                }

                _view.SegmentPointers = segmentPointers;
                _view.SelectedSegmentPointers = _view.LogMessageSegmentFilter.SelectedSegmentPointers;
                _view.LogMessageSegmentFilter.SelectedSegmentPointers = _view.SelectedSegmentPointers;
            }
        }

        /// <summary>
        /// Update existing SelectedSegments list upon SelectedSegments change
        /// </summary>
        private void UpdateSelectedSegments()
        {
            // Copies both selections from the view into the filter without extracting segments
            // again, so the segment list stays as it is.
            if (!_view.LogFilterSelection.LowMemoryUsageModeEnabled)
            {
                _view.LogMessageSegmentFilter.SelectedMessages = _view.SelectedMessages;
                _view.LogMessageSegmentFilter.SelectedSegments = _view.SelectedSegments;
            }
            else
            {
                _view.LogMessageSegmentFilter.SelectedMessagePointers = _view.SelectedMessagePointers;
                _view.LogMessageSegmentFilter.SelectedSegmentPointers = _view.SelectedSegmentPointers;
            }
        }

        /// <summary>
        /// Update filter function specific for LogMessageSegmentFilterControl, files management
        /// The log files list is set as a filter
        /// </summary>
        private LogMessageSegmentFilterModel FilterMessageAndSegment(LogMessageSegmentFilterModel data)
        {
            try
            {
                // With no selection, or no original messages for the active mode, data is returned
                // unchanged.
                if (_view.LogFilterSelection != null)
                {
                    if ((!_view.LogFilterSelection.LowMemoryUsageModeEnabled && _view.LogFilterSelection.OriginalMessages != null) || (_view.LogFilterSelection.LowMemoryUsageModeEnabled && _view.LogFilterSelection.OriginalMessagePointers != null))
                    {
                        // A view without a files model counts as an empty list, which leads to
                        // using every original message.
                        BindingList<FileModel> files = _view.Files != null ? _view.Files.Files : new BindingList<FileModel>();

                        Dictionary<string, List<Message.Message>> messages = new Dictionary<string, List<Message.Message>>();
                        Dictionary<string, List<Message.Message>> selectedMessages = new Dictionary<string, List<Message.Message>>();

                        Dictionary<string, List<MessagePointer>> messagePointers = new Dictionary<string, List<MessagePointer>>();
                        Dictionary<string, List<MessagePointer>> selectedMessagePointers = new Dictionary<string, List<MessagePointer>>();

                        // Retrieve the list of open entries
                        if (!_view.LogFilterSelection.IsDatabaseSelection && files.Count > 0)
                        {
                            // Only files whose Enabled flag is set contribute, and the HashSet
                            // gives a hashed lookup for each message's OpenSourceEntry.
                            HashSet<OpenSaveEntry> selectedOpenSourceEntries = new HashSet<OpenSaveEntry>(files
                                                                       .Where(f => f.Enabled)
                                                                       .Select(f => f.File));

                            if (!_view.LogFilterSelection.LowMemoryUsageModeEnabled)
                            {
                                // Null entries in the original list are dropped here; the
                                // unfiltered branch below uses the original list as it is.
                                data.MessageList = _view.LogFilterSelection.OriginalMessages.Where(p => p != null && selectedOpenSourceEntries.Contains(p.OpenSourceEntry)).ToList();
                            }
                            else
                            {
                                data.MessagePointerList = _view.LogFilterSelection.OriginalMessagePointers.Where(p => p != null && selectedOpenSourceEntries.Contains(p.OpenSourceEntry)).ToList();
                            }
                        }
                        else
                        {
                            // Database selections, and file selections with no listed file, use
                            // all original messages.
                            if (!_view.LogFilterSelection.LowMemoryUsageModeEnabled)
                            {
                                data.MessageList = _view.LogFilterSelection.OriginalMessages;
                            }
                            else
                            {
                                data.MessagePointerList = _view.LogFilterSelection.OriginalMessagePointers;
                            }
                        }

                        if (!_view.LogFilterSelection.LowMemoryUsageModeEnabled)
                        {
                            // Update the list of messages from those files
                            ILookup<string, Message.Message> groupedMessageLookup = data.MessageList.ToLookup(p => p.Name, p => p);
                            // Holds the previous selection. data.Messages also still holds the
                            // previous list until it is replaced below, and the selection rule
                            // needs both.
                            Dictionary<string, List<Message.Message>> selectedMessagesInput = data.SelectedMessages;

                            // Each distinct message Name becomes one entry, and Messages and
                            // SelectedMessages share the same list instances.
                            foreach (IGrouping<string, Message.Message> messageGroup in groupedMessageLookup)
                            {
                                List<Message.Message> messageList = messageGroup.ToList();
                                messages.Add(messageGroup.Key, messageList);

                                // add only if
                                // - the message is selected, or
                                // - the message is new (not already in the filter)
                                if ((selectedMessagesInput != null && selectedMessagesInput.ContainsKey(messageGroup.Key)) ||
                                    (data.Messages == null || !data.Messages.ContainsKey(messageGroup.Key)))
                                {
                                    // Example: the previous Messages hold the names A and B, with
                                    // only A selected, and the new log yields A, B and C. A stays
                                    // selected, B stays unselected and C, being new, is selected.
                                    // A name missing from the new log disappears from both
                                    // dictionaries.
                                    selectedMessages.Add(messageGroup.Key, messageList);
                                };
                            }

                            // Both dictionaries are replaced only after the loop, because the loop
                            // reads the previous ones.
                            data.Messages = messages;
                            data.SelectedMessages = selectedMessages;

                            // Update the segments list
                            List<Message.Message> selectedMessagesList = data.SelectedMessages.SelectMany(p => p.Value).ToList();
                            // Segments are rebuilt from the selected messages only, and unlike in
                            // UpdateSelectedMessages every segment starts selected, so earlier
                            // segment choices are not kept here.
                            data.Segments = MessageSegmentPair.ExtractSegmentFromMessage(selectedMessagesList);
                            // A new dictionary with the same keys and list instances, so adding or
                            // removing a selected segment does not change Segments.
                            data.SelectedSegments = new Dictionary<string, List<MessageSegmentPair>>(data.Segments);
                        }
                        else
                        {
                            // Update the list of messages from those files
                            ILookup<string, MessagePointer> groupedMessagePointerLookup = data.MessagePointerList.ToLookup(p => p.Name, p => p);
                            Dictionary<string, List<MessagePointer>> selectedMessagePointersInput = data.SelectedMessagePointers;

                            foreach (IGrouping<string, MessagePointer> messagePointerGroup in groupedMessagePointerLookup)
                            {
                                List<MessagePointer> messagePointerList = messagePointerGroup.ToList();
                                messagePointers.Add(messagePointerGroup.Key, messagePointerList);

                                // add only if
                                // - the message is selected, or
                                // - the message is new (not already in the filter)
                                if ((selectedMessagePointersInput != null && selectedMessagePointersInput.ContainsKey(messagePointerGroup.Key)) ||
                                    (data.MessagePointers == null || !data.MessagePointers.ContainsKey(messagePointerGroup.Key)))
                                {
                                    // Same rule as the Message branch, applied to MessagePointer
                                    // lists.
                                    selectedMessagePointers.Add(messagePointerGroup.Key, messagePointerList);
                                };
                            }

                            data.MessagePointers = messagePointers;
                            data.SelectedMessagePointers = selectedMessagePointers;

                            // Update the segments list
                            List<MessagePointer> selectedMessagePointersList = data.SelectedMessagePointers.SelectMany(p => p.Value).ToList();
                            data.SegmentPointers = MessageSegmentPointerPair.ExtractSegmentFromMessage(selectedMessagePointersList);
                            data.SelectedSegmentPointers = new Dictionary<string, List<MessageSegmentPointerPair>>(data.SegmentPointers);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are reported as critical, and data is still returned with whatever was
                // assigned before the failure.
                base.ManageException(ErrorType.Critical, ex);
            }

            return data;
        }

        /// <summary>
        /// Add a file using a full path name (allow having files with the same name in different folders)
        /// </summary>
        /// <param name="openEntries"></param>
        private void AddFileToList(List<OpenSaveEntry> openEntries)
        {
            // Lock the filelist and add the new file at the end
            List<FileModel> files = new List<FileModel>(_view.Files.Files);
            // Seeded with the current files, so a file that is already listed is not added again;
            // matching relies on FileModel's own equality.
            HashSet<FileModel> addedFiles = new HashSet<FileModel>(files);

            foreach(OpenSaveEntry f in openEntries)
            {
                // Merge existing db and file reference for simplicity, which also fix the model direction view not working for datbase-file selection
                OpenSaveEntry openEntry = f;
                // An entry with only a library path is resolved to a full entry first. If that
                // lookup yields null, the entry is skipped and the remaining entries are still
                // added.
                if (string.IsNullOrEmpty(f.LocalFullName) && !string.IsNullOrEmpty(f.LibraryFullName))
                {
                    openEntry = GetOpenEntryFromFilename(f.LibraryFullName);
                    if (openEntry == null)
                    {
                        continue;
                    }
                }

                FileModel newFile = new FileModel(openEntry);

                if (!addedFiles.Contains(newFile))
                {
                    files.Add(newFile);
                    addedFiles.Add(newFile);
                }
            }

            // The view gets a new BindingList instead of the old one edited in place, and the
            // FilesModel is then assigned back so the view's setter runs again.
            _view.Files.Files = new BindingList<FileModel>(files);

            _view.Files = _view.Files;

            // Large files switch both the model and the view to low-memory mode, and this check
            // never switches it off. It runs before UpdateFiles so that the reload request already
            // carries the new mode.
            if (HL7MessageReader.ShouldUseLargeFileModeForFiles(files.Select(x => x.LocalFullName).ToArray()))
            {
                _view.LogFilterSelection.LowMemoryUsageModeEnabled = true;
                _view.LowMemoryUsageModeEnabled = true;
            }

            // Rebuilds FileMessages from the new list, then requests a reload or sets the changed
            // flag.
            UpdateFiles();
        }

        /// <summary>
        /// The dialog is limited to the two document package types below; a null result, or one
        /// without entries, adds nothing.
        /// </summary>
        private void ShowAddDialog()
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlOpenHL7MessageLogDialog");
                OpenDialogResult logOpenDialogResult = _view.ShowOpenDialog(title, new HashSet<DocumentPackageType> { DocumentPackageType.HL7DataSetFile, DocumentPackageType.HL7LibraryTestCase }, OpenDialogType.OpenFile);

                if (logOpenDialogResult != null && logOpenDialogResult.OpenEntries != null)
                {
                    AddFileToList(logOpenDialogResult.OpenEntries);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Turns the current file list into the selection's FileMessages, with each file mapped to
        /// null rather than to message strings, then hands off to NotifyFileChanges.
        /// </summary>
        private void UpdateFiles()
        {
            // Update list of files for Log filter control
            if (_view.LogFilterSelection != null  && _view.Files != null)
            {
                // A DatabaseOrFile selection becomes FileOrDatabase and other selection types are
                // kept; the data access connection is cleared in either case.
                if (_view.LogFilterSelection.SelectionType == LogReferenceSelectionType.DatabaseOrFile)
                {
                    _view.LogFilterSelection.SelectionType = LogReferenceSelectionType.FileOrDatabase;
                }

                _view.LogFilterSelection.DataAccessConnection = null;
                _view.LogFilterSelection.FileMessages = new Dictionary<OpenSaveEntry, List<string>>();

                foreach (FileModel file in _view.Files.Files)
                {
                    _view.LogFilterSelection.FileMessages.Add(file.File, null);
                }
            }

            // Runs even when there is no selection or file model, so a reload request or the
            // changed flag still follows.
            this.NotifyFileChanges();
        }

        /// <summary>
        /// Shows the loading icon around the library lookup. A GenericException hides the icon,
        /// shows its title and message as an error and yields null, which AddFileToList treats as a
        /// skip; other exception types are not caught here and reach the caller's handler.
        /// </summary>
        private OpenSaveEntry GetOpenEntryFromFilename(string filename)
        {
            OpenSaveEntry openEntry = null;
            try
            {
                _view.ShowLoadingIcon();
                openEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(filename);
                _view.HideLoadingIcon();
            }
            catch (GenericException ex)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Error, ex.Title, ex.Message, null));
            }
            return openEntry;
        }
        #endregion
    }
}
