/*
 * Presents a log as a chain of filtering panels: the segment filter picks messages and segments,
 * the data filter narrows them, the data order sorts them, and the message list and the data
 * distribution show the result. RegisterView must run first, because it asks the view to create
 * every panel presenter and every other member uses them. Each handler reads the log from
 * _view.LogFilterSelection and writes its step's result back into it, so the view's selection is
 * the shared state of the chain. DisplayData(selection, useSelectionFilters) either loads the
 * log's messages first, in the background with progress events or at once, or shows the log
 * directly. _displaying stops the segment filter from asking for a reload while a log is being
 * shown.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Presenter of the search-and-filter panel of a log: the messages and segments kept, then the data filter, then
    /// the data order, each working on the result of the one before, and the message list showing the result.
    /// </summary>
    public class LogFilterSelectorControlPresenter : PresenterBase
    {
        #region Members

        /// <summary>
        /// Holds the current log in its LogFilterSelection property, which every handler reads
        /// instead of keeping its own copy.
        /// </summary>
        private ILogFilterSelectorControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// The panel presenters below are created by the view in RegisterView and stay null until
        /// then, which is why UnregisterView checks each one.
        /// </summary>
        private LogMessageListControlPresenter _messageListPresenter;
        private LogMessageSegmentFilterControlPresenter _segmentFilterPresenter;
        private LogDataFilterControlPresenter _dataFilterPresenter;
        private LogDataOrderControlPresenter _dataOrderPresenter;
        private DataDistributionFieldsControlPresenter _dataDistributionFieldsPresenter;
        private LogDataDistributionControlPresenter _dataDistributionPresenter;
        /// <summary>
        /// Replaced as a whole by each Fields_Changed of the fields panel. It starts empty, so a
        /// distribution counted before any change has no fields.
        /// </summary>
        private IList<DataDistributionFieldModel> _dataDistributionFields = new List<DataDistributionFieldModel>();

        /// <summary>
        /// True while a log is being shown in the panels: the files it adds to the file list need no reload.
        /// </summary>
        private bool _displaying;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the messages kept by the filters change.
        /// </summary>
        public event EventHandler<LogFilterSelectionEventArgs> FilterSelection_Changed;

        /// <summary>
        /// Raised with the log currently in the view when the view's previous button is clicked.
        /// </summary>
        public event EventHandler<LogFilterSelectionEventArgs> Previous_Clicked;

        /// <summary>
        /// Raised with the log currently in the view when the view's next button is clicked.
        /// </summary>
        public event EventHandler<LogFilterSelectionEventArgs> Next_Clicked;

        /// <summary>
        /// Forwards the view's cancel click with its original arguments.
        /// </summary>
        public event EventHandler<EventArgs> Cancel_Clicked;

        /// <summary>
        /// Occurs when the form holding the selector closes.
        /// </summary>
        public event EventHandler<EventArgs> Closed;

        /// <summary>
        /// Forwards drag and drop on the message list, with this presenter as sender.
        /// </summary>
        public event EventHandler<LibraryDragDropEventArgs> Messages_DragDrop;

        /// <summary>
        /// Forwards the message list's load request.
        /// </summary>
        public event EventHandler<EventArgs> LoadMessage_Clicked;

        /// <summary>
        /// Forwards the message list's request to show a profile definition, with the selection it
        /// carries.
        /// </summary>
        public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;

        /// <summary>
        /// Forwards the end of a save from the message list.
        /// </summary>
        public event EventHandler<EventArgs> SaveResult_Done;

        /// <summary>
        /// Occurs at each step of the loading of the messages of the log.
        /// </summary>
        public event EventHandler<LoadingProgressEventArgs> Loading_Step;

        /// <summary>
        /// Occurs when the result of the filters can be saved, or no longer.
        /// </summary>
        public event EventHandler<EnabledChangedEventArgs> SaveResultEnabled_Changed;

        /// <summary>
        /// Occurs when the user adds a data filter.
        /// </summary>
        public event EventHandler<EventArgs> AddFilter_Clicked;

        /// <summary>
        /// Occurs when the user adds a data order.
        /// </summary>
        public event EventHandler<EventArgs> AddOrder_Clicked;

        /// <summary>
        /// Occurs when the user adds a data distribution field.
        /// </summary>
        public event EventHandler<EventArgs> AddField_Clicked;

        #endregion

        #region Methods

        public void RegisterView(ILogFilterSelectorControlView view, ResourceManager resourceManager)
        {
            // Every exception is handed to ManageException as a functional error, so the caller
            // never sees it thrown.
            try
            {
                base.RegisterView(view, resourceManager);
                // Nothing is kept or subscribed when the base class refused the view.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // Each call asks the view to show a panel and returns that panel's presenter.
                    // These references are used for the whole life of the presenter.
                    _messageListPresenter = _view.ShowLogMessageListControl();
                    _segmentFilterPresenter = _view.ShowLogMessageSegmentFilterControl();
                    _dataFilterPresenter = _view.ShowLogDataFilterControl();
                    _dataOrderPresenter = _view.ShowLogDataOrderControl();
                    _dataDistributionFieldsPresenter = _view.ShowDataDistributionFieldsControl();
                    _dataDistributionPresenter = _view.ShowLogDataDistribution();

                    // These three subscriptions build the chain: a segment change feeds the data
                    // filter, a data filter change feeds the data order, and an order change fills
                    // the message list.
                    _segmentFilterPresenter.Filter_SelectionChanged += SegmentFilterPresenter_Filter_SelectionChanged;
                    _dataFilterPresenter.Filter_SelectionChanged += DataFilterPresenter_Filter_SelectionChanged;
                    _dataOrderPresenter.Order_SelectionChanged += DataOrderPresenter_Order_SelectionChanged;
                    _messageListPresenter.Messages_DragDrop += MessageListPresenter_Messages_DragDrop;
                    _messageListPresenter.LoadMessage_Clicked += MessageListPresenter_LoadMessage_Clicked;
                    _messageListPresenter.ShowProfileDefinition_Clicked += MessageListPresenter_ShowProfileDefinition_Clicked;
                    _messageListPresenter.SaveResult_Done += MessageListPresenter_SaveResult_Done;
                    _messageListPresenter.Actions_Needed += MessageListPresenter_Actions_Needed;
                    // Used when the files of the log change. It is ignored while _displaying is
                    // true.
                    _segmentFilterPresenter.ReloadLog_Required += SegmentFilterPresenter_ReloadLog_Required;
                    _dataFilterPresenter.AddFilter_Clicked += DataFilterPresenter_AddFilter_Clicked;
                    _dataOrderPresenter.AddOrder_Clicked += DataOrderPresenter_AddOrder_Clicked;
                    _dataDistributionFieldsPresenter.Fields_Changed += DataDistributionFieldsPresenter_Fields_Changed;
                    _dataDistributionFieldsPresenter.AddField_Clicked += DataDistributionFieldsPresenter_AddField_Clicked;

                    // View events, removed again one by one in UnregisterView.
                    _view.ApplyChanges_Clicked += View_ApplyChanges_Clicked;
                    _view.Previous_Clicked += View_Previous_Clicked;
                    _view.Next_Clicked += View_Next_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;
                    _view.ParentForm_Closing += View_ParentForm_Closing;
                    _view.BasicFilteringMode_Clicked += View_BasicFilteringMode_Clicked;
                    _view.AdvancedFilteringMode_Clicked += View_AdvancedFilteringMode_Clicked;
                    _view.ImportSearchAndFilterRules_Clicked += View_ImportSearchAndFilterRules_Clicked;
                    _view.ExportSearchAndFilterRules_Clicked += View_ExportSearchAndFilterRules_Clicked;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Stops listening to the view and to the panels.
        /// </summary>
        /// <param name="unregisterPanels">True to also unregister the panels from their views.</param>
        public void UnregisterView(bool unregisterPanels)
        {
            // Each block checks for null, so this can be called before RegisterView or after a
            // registration that failed partway.
            if (_view != null)
            {
                _view.ApplyChanges_Clicked -= View_ApplyChanges_Clicked;
                _view.Previous_Clicked -= View_Previous_Clicked;
                _view.Next_Clicked -= View_Next_Clicked;
                _view.Cancel_Clicked -= View_Cancel_Clicked;
                _view.ParentForm_Closing -= View_ParentForm_Closing;
                _view.BasicFilteringMode_Clicked -= View_BasicFilteringMode_Clicked;
                _view.AdvancedFilteringMode_Clicked -= View_AdvancedFilteringMode_Clicked;
                _view.ImportSearchAndFilterRules_Clicked -= View_ImportSearchAndFilterRules_Clicked;
                _view.ExportSearchAndFilterRules_Clicked -= View_ExportSearchAndFilterRules_Clicked;
                // Detaches the loading handlers from the log shown and stops its loading, so a
                // background load that ends later cannot call back into an unregistered presenter.
                StopLoading(_view.LogFilterSelection);
            }
            if (_segmentFilterPresenter != null)
            {
                _segmentFilterPresenter.Filter_SelectionChanged -= SegmentFilterPresenter_Filter_SelectionChanged;
                _segmentFilterPresenter.ReloadLog_Required -= SegmentFilterPresenter_ReloadLog_Required;
                // Only the segment filter, data filter and data order panels are unregistered from
                // their views here. The other panels only lose this presenter's handlers.
                if (unregisterPanels)
                {
                    _segmentFilterPresenter.UnregisterView();
                }
            }
            if (_dataFilterPresenter != null)
            {
                _dataFilterPresenter.Filter_SelectionChanged -= DataFilterPresenter_Filter_SelectionChanged;
                _dataFilterPresenter.AddFilter_Clicked -= DataFilterPresenter_AddFilter_Clicked;
                if (unregisterPanels)
                {
                    _dataFilterPresenter.UnregisterView();
                }
            }
            if (_dataOrderPresenter != null)
            {
                _dataOrderPresenter.Order_SelectionChanged -= DataOrderPresenter_Order_SelectionChanged;
                _dataOrderPresenter.AddOrder_Clicked -= DataOrderPresenter_AddOrder_Clicked;
                if (unregisterPanels)
                {
                    _dataOrderPresenter.UnregisterView();
                }
            }
            // The distribution panel itself had no handlers attached in RegisterView, so there is
            // nothing to remove for it.
            if (_dataDistributionFieldsPresenter != null)
            {
                _dataDistributionFieldsPresenter.Fields_Changed -= DataDistributionFieldsPresenter_Fields_Changed;
                _dataDistributionFieldsPresenter.AddField_Clicked -= DataDistributionFieldsPresenter_AddField_Clicked;
            }
            if (_messageListPresenter != null)
            {
                _messageListPresenter.Messages_DragDrop -= MessageListPresenter_Messages_DragDrop;
                _messageListPresenter.LoadMessage_Clicked -= MessageListPresenter_LoadMessage_Clicked;
                _messageListPresenter.ShowProfileDefinition_Clicked -= MessageListPresenter_ShowProfileDefinition_Clicked;
                _messageListPresenter.SaveResult_Done -= MessageListPresenter_SaveResult_Done;
                _messageListPresenter.Actions_Needed -= MessageListPresenter_Actions_Needed;
            }
        }

        /// <summary>
        /// Shows a loaded log in the panels and filters it.
        /// </summary>
        /// <param name="logFilterSelection">Loaded log.</param>
        public void DisplayData(LogFilterSelectionModel logFilterSelection)
        {
            try
            {
                // Kept true for the whole display and reset in finally, even on an exception, so a
                // ReloadLog_Required raised while the segment filter shows the log's files does
                // not start a new load.
                _displaying = true;
                // On the first display after a load, the lists just loaded become the originals.
                // Later displays leave them alone, because the segment filter replaces Messages
                // with its selection. LoadMessages sets both originals back to null so the next
                // display takes the fresh lists.
                if (logFilterSelection.OriginalMessages == null)
                {
                    logFilterSelection.OriginalMessages = logFilterSelection.Messages;
                }
                if (logFilterSelection.OriginalMessagePointers == null)
                {
                    logFilterSelection.OriginalMessagePointers = logFilterSelection.MessagePointers;
                }
                // The rest of the chain, including the segment filter handler, expects
                // LogDataFilter to be non-null once a log has been shown.
                if (logFilterSelection.LogDataFilter == null)
                {
                    logFilterSelection.LogDataFilter = new LogDataFilterModel();
                }
                // The specification and the memory mode are copied on every display, so the filter
                // follows a change of either in the selection.
                logFilterSelection.LogDataFilter.SpecificationDefinition = logFilterSelection.ReferenceSpecificationDefinition;
                logFilterSelection.LogDataFilter.LowMemoryUsageModeEnabled = logFilterSelection.LowMemoryUsageModeEnabled;

                _view.LogFilterSelection = logFilterSelection;
                _view.NavigationEnabled = true;
                // In low memory mode the log is handled through pointers and ordering is turned
                // off. Actions_Needed likewise offers no data order in that mode.
                _view.LogOrderEnabled = !logFilterSelection.LowMemoryUsageModeEnabled;

                // Uses the log's saved order when it has one, otherwise a new empty order.
                LogDataOrderModel order = logFilterSelection.LogDataOrder ?? new LogDataOrderModel();
                order.SpecificationDefinition = logFilterSelection.ReferenceSpecificationDefinition;
                order.LowMemoryUsageModeEnabled = logFilterSelection.LowMemoryUsageModeEnabled;
                // The order and the data filter panels get their models first. The segment filter
                // panel goes last, with a new model that holds only the specification, together
                // with the log itself.
                _dataOrderPresenter.DisplayData(order);
                _dataFilterPresenter.DisplayData(logFilterSelection.LogDataFilter);
                _segmentFilterPresenter.DisplayData(new LogMessageSegmentFilterModel { SpecificationDefinition = logFilterSelection.ReferenceSpecificationDefinition }, logFilterSelection);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
            finally
            {
                _displaying = false;
            }
        }

        /// <summary>
        /// Saves the messages kept by the filters to a file chosen by the user.
        /// </summary>
        public void SaveResult()
        {
            // Delegates the whole save, including the choice of file, to the message list
            // presenter.
            _messageListPresenter.SaveResult();
        }

        /// <summary>
        /// Shows a log in the panels; its messages are loaded first when they are not loaded yet.
        /// </summary>
        /// <param name="logFilterSelection">Log to show.</param>
        /// <param name="useSelectionFilters">True to filter with the data filter and order of the log; false to keep
        /// the data filter and order of the panels and apply them to the log.</param>
        public void DisplayData(LogFilterSelectionModel logFilterSelection, bool useSelectionFilters)
        {
            try
            {
                // With false, the filter and order in the panels win over the log's own. The ??
                // keeps the log's filter or order when a panel has none, for example before
                // anything has been shown.
                if (!useSelectionFilters)
                {
                    logFilterSelection.LogDataFilter = _dataFilterPresenter.GetData() ?? logFilterSelection.LogDataFilter;
                    logFilterSelection.LogDataOrder = _dataOrderPresenter.GetData() ?? logFilterSelection.LogDataOrder;
                }
                _view.LogFilterSelection = logFilterSelection;
                // Whether the distribution tab is shown follows the log's own setting.
                _view.ShowDataDistribution = logFilterSelection.DisplayRetrieveSelectionDataDistribution;

                // && binds tighter than ||, so loading happens only for a log not yet loaded that
                // has either at least one file entry or a data access connection. Example:
                // IsLoaded false, FileMessages empty, connection null gives a direct display of
                // what the log already holds.
                if (!logFilterSelection.IsLoaded && (logFilterSelection.FileMessages != null && logFilterSelection.FileMessages.Count > 0 || logFilterSelection.DataAccessConnection != null))
                {
                    LoadMessages(logFilterSelection);
                }
                else
                {
                    DisplayData(logFilterSelection);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Shows the files of a log in the file list without loading their messages; the user loads them with Refresh.
        /// </summary>
        /// <param name="logFilterSelection">Log whose files are shown.</param>
        public void RefreshFileList(LogFilterSelectionModel logFilterSelection)
        {
            try
            {
                // Stops any loading of the log shown until now and detaches from it before the
                // view switches to the new log.
                StopLoading(_view.LogFilterSelection);
                // The panels' current filter and order are carried over to the new log, as in
                // DisplayData with useSelectionFilters false.
                logFilterSelection.LogDataFilter = _dataFilterPresenter.GetData() ?? logFilterSelection.LogDataFilter;
                logFilterSelection.LogDataOrder = _dataOrderPresenter.GetData() ?? logFilterSelection.LogDataOrder;
                _view.LogFilterSelection = logFilterSelection;
                // Set just before UpdateFileList, so the reload request it may raise is ignored.
                // The messages stay unloaded until the user asks for them.
                _displaying = true;
                _segmentFilterPresenter.UpdateFileList(logFilterSelection);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
            finally
            {
                _displaying = false;
            }
        }

        /// <summary>
        /// Shows or hides the navigation buttons of the selector.
        /// </summary>
        /// <param name="cancelVisible">True to show the cancel button.</param>
        /// <param name="previousVisible">True to show the previous button.</param>
        /// <param name="nextVisible">True to show the next button.</param>
        public void SetNavigationVisibility(bool cancelVisible, bool previousVisible, bool nextVisible)
        {
            // Only the visibility changes; enabling is set in DisplayData through
            // NavigationEnabled.
            _view.CancelVisible = cancelVisible;
            _view.PreviousVisible = previousVisible;
            _view.NextVisible = nextVisible;
        }

        /// <summary>
        /// Filters the log shown again with the data filter of the given selection, without reloading it.
        /// </summary>
        /// <param name="logFilterSelection">Log shown, holding the new data filter.</param>
        public void UpdateDataFilter(LogFilterSelectionModel logFilterSelection)
        {
            try
            {
                _view.LogFilterSelection = logFilterSelection;
                // The segment selection is left as it is; the chain reruns from the data filter
                // with the filter now in the log.
                _dataFilterPresenter.UpdateFilter(logFilterSelection, true);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Stops the loading of the messages; the messages read so far are shown.
        /// </summary>
        public void CancelLoading()
        {
            // Unlike the private StopLoading, this leaves the loading handlers attached, so any
            // progress event the log still raises reaches Selection_Loading_Progress.
            if (_view != null && _view.LogFilterSelection != null)
            {
                _view.LogFilterSelection.StopLoading();
            }
        }

        /// <summary>
        /// Forgets the messages of the log, and its files if asked, and empties the panels.
        /// </summary>
        /// <param name="clearFiles">True to also forget the files of the log.</param>
        public void ClearMessages(bool clearFiles)
        {
            try
            {
                var selection = _view.LogFilterSelection;
                if (selection == null)
                {
                    // Does nothing when no log is shown.
                    return;
                }
                StopLoading(selection);
                selection.ResetMessagesAndMessagePointers();
                // The originals become empty lists rather than null, so the DisplayData call below
                // keeps them empty instead of copying the current lists into them.
                selection.OriginalMessages = new List<Message.Message>();
                selection.OriginalMessagePointers = new List<MessagePointer>();
                if (clearFiles)
                {
                    // The per-file message counts are forgotten together with the files they
                    // describe.
                    selection.FileMessages = new Dictionary<OpenSaveEntry, List<string>>();
                    selection.MessageQuantityPerFile = new Dictionary<string, int>();
                }
                // Redisplays the emptied log, which reruns the chain and empties the list and the
                // counts shown.
                DisplayData(selection);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Removes the data filters and the data orders of the panels.
        /// </summary>
        public void ClearDataFilterDataSortDataDistributionField()
        {
            try
            {
                // The order entries are emptied in the panel's own model. Only the filter panel is
                // shown again here, and the distribution fields are left as they are.
                var order = _dataOrderPresenter.GetData();
                if (order != null)
                {
                    // An empty list passed to ResetDataOrders removes every order entry.
                    order.ResetDataOrders(new List<LogDataOrderEntryModel>());
                }
                var filter = _dataFilterPresenter.GetData();
                if (filter != null)
                {
                    filter.DataFilters.Clear();
                    _dataFilterPresenter.DisplayData(filter);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Asks the user for a search-and-filter settings file and applies it.
        /// </summary>
        public void OpenSearchAndFilterSettings()
        {
            try
            {
                // The dialog title comes from the resources. Only the first file chosen is used,
                // even if several come back.
                string title = ResourceUtil.GetResource(_resourceManager, "ttlLogFilterSelectorControlOpenSearchAndFilterSettings");
                OpenDialogResult result = _view.ShowOpenDialog(title, DocumentPackageType.SearchAndFilterSettings, OpenDialogType.OpenFile);
                if (result != null && result.OpenEntries != null && result.OpenEntries.Count > 0)
                {
                    OpenSearchAndFilterSettings(result.OpenEntries[0]);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Applies the data filters and orders of a search-and-filter settings file to the log.
        /// </summary>
        /// <param name="openEntry">Settings file.</param>
        public void OpenSearchAndFilterSettings(OpenSaveEntry openEntry)
        {
            try
            {
                // Listens for the unknown-version warning only while this one file is read. The
                // finally block removes the handler again, also after the early return or an
                // exception.
                LogFilterSelectorPreferenceUtil.UnknownVersionReading += LogFilterSelectorPreferenceUtil_UnknownVersionReading;
                LogFilterSelectorPreference preference = LogFilterSelectorPreferenceUtil.LoadLogFilterSelectorPreference(openEntry.UsableFullName);
                if (preference == null)
                {
                    // A file that yields no preference changes nothing and is not added to the
                    // recent files.
                    return;
                }

                // The file joins the recent files only after it was read successfully.
                RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.SearchAndFilterSettings, openEntry, ServerAdapter.Adapter.Instance.CurrentLibraryPath);

                // Filters and orders from the file replace those of the panels instead of being
                // added to them. A new model is used when a panel has none yet.
                var order = _dataOrderPresenter.GetData() ?? new LogDataOrderModel();
                // Each stored order becomes a new entry model before the list is swapped in.
                order.ResetDataOrders(preference.DataOrders.Select(dataOrder => new LogDataOrderEntryModel(dataOrder)).ToList());
                var filter = _dataFilterPresenter.GetData() ?? new LogDataFilterModel();
                filter.DataFilters.Clear();
                foreach (var dataFilter in preference.DataFilters)
                {
                    filter.DataFilters.Add(new LogDataFilterEntryModel(dataFilter));
                }

                // With a log shown, the new filter and order are stored in it and the chain reruns
                // from the data filter. With no log, only the filter panel shows the new filter
                // and the order panel is not given the new order here.
                var selection = _view.LogFilterSelection;
                if (selection != null)
                {
                    selection.LogDataOrder = order;
                    selection.LogDataFilter = filter;
                    _dataFilterPresenter.UpdateFilter(selection, true);
                }
                else
                {
                    _dataFilterPresenter.DisplayData(filter);
                }
            }
            catch (Exception ex)
            {
                // Reading or applying a settings file is reported as a user error, unlike the
                // functional errors of the rest of the presenter.
                ManageException(ErrorType.User, ex);
            }
            finally
            {
                LogFilterSelectorPreferenceUtil.UnknownVersionReading -= LogFilterSelectorPreferenceUtil_UnknownVersionReading;
            }
        }

        /// <summary>
        /// Saves the message and segment selection, the data filters and the data orders in a search-and-filter
        /// settings file chosen by the user.
        /// </summary>
        public void SaveSearchAndFilterSettings()
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlLogFilterSelectorControlSaveSearchAndFilterSettings");
                SaveDialogResult result = _view.ShowSaveDialog(title, DocumentPackageType.SearchAndFilterSettings);
                // Cancelling the dialog returns before anything is written.
                if (result == null || result.SaveEntry == null)
                {
                    return;
                }

                var preference = new LogFilterSelectorPreference();
                // The keys of the segment filter's selected message and segment dictionaries are
                // saved, not the messages themselves.
                var segmentFilter = _segmentFilterPresenter.GetData();
                if (segmentFilter != null)
                {
                    if (segmentFilter.SelectedMessages != null)
                    {
                        preference.SelectedMessages.AddRange(segmentFilter.SelectedMessages.Keys);
                    }
                    if (segmentFilter.SelectedSegments != null)
                    {
                        preference.SelectedSegments.AddRange(segmentFilter.SelectedSegments.Keys);
                    }
                }
                var filter = _dataFilterPresenter.GetData();
                if (filter != null)
                {
                    // Filter and order entries are turned back into their stored form with
                    // GetObjectFromModel, the reverse of the constructors used when opening a
                    // file.
                    preference.DataFilters.AddRange(filter.DataFilters.Select(entry => entry.GetObjectFromModel()));
                }
                var order = _dataOrderPresenter.GetData();
                if (order != null)
                {
                    preference.DataOrders.AddRange(order.DataOrders.Select(entry => entry.GetObjectFromModel()));
                }

                LogFilterSelectorPreferenceUtil.SaveLogFilterSelectorPreference(result.SaveEntry.UsableFullName, preference);
                // The saved file joins the recent files only after the save returned without an
                // exception.
                RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.SearchAndFilterSettings, result.SaveEntry, ServerAdapter.Adapter.Instance.CurrentLibraryPath);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.User, ex);
            }
        }

        /// <summary>
        /// Shows the find dialog over the messages of the list.
        /// </summary>
        /// <param name="focus">True to bring the message list forward first.</param>
        public void ShowFind(bool focus)
        {
            if (focus)
            {
                // Brings the message tab forward so the dialog works on a visible list.
                _view.ShowTabMessagePage();
            }
            // false asks the message list for find only, while ShowReplace passes true for find
            // and replace.
            _messageListPresenter.ShowFindReplace(false);
        }

        /// <summary>
        /// Shows the replace dialog over the messages of the list.
        /// </summary>
        /// <param name="focus">True to bring the message list forward first.</param>
        public void ShowReplace(bool focus)
        {
            if (focus)
            {
                _view.ShowTabMessagePage();
            }
            _messageListPresenter.ShowFindReplace(true);
        }

        #endregion

        #region Loading

        /// <summary>
        /// Loads the messages of the files of a log, in the background with progress steps when the log asks for
        /// it, then shows them.
        /// </summary>
        private void LoadMessages(LogFilterSelectionModel selection)
        {
            // Stops an earlier loading of the same log and detaches its handlers first, so
            // handlers are never attached twice and two loads never run at once.
            StopLoading(selection);
            // Null originals make the next DisplayData take the freshly loaded lists as the
            // unfiltered ones.
            selection.OriginalMessages = null;
            selection.OriginalMessagePointers = null;
            // In lazy mode the display happens later, in Selection_Loading_Progress, when the log
            // reports that loading has finished.
            if (selection.LazyLoad)
            {
                selection.Loading_Progress += Selection_Loading_Progress;
                selection.Loading_Error += Selection_Loading_Error;
                selection.StartLoading();
            }
            else
            {
                selection.LoadMessages();
                // The count follows the memory mode. For 250 messages a single finished step (250,
                // 250, true) is raised, then the log is shown.
                int count = selection.LowMemoryUsageModeEnabled ? selection.MessagePointers.Count : selection.Messages.Count;
                Loading_Step?.Invoke(this, new LoadingProgressEventArgs(count, count, true));
                DisplayData(selection);
            }
        }

        /// <summary>
        /// Stops the loading of a log and no longer listens to it.
        /// </summary>
        private void StopLoading(LogFilterSelectionModel selection)
        {
            if (selection != null)
            {
                // Removing a handler that is not attached leaves the event as it was, so this can
                // run on any log, whether it is loading or not.
                selection.Loading_Progress -= Selection_Loading_Progress;
                selection.Loading_Error -= Selection_Loading_Error;
                selection.StopLoading();
            }
        }

        private void Selection_Loading_Progress(object sender, LoadingProgressEventArgs e)
        {
            try
            {
                // Every step is forwarded, the last one included.
                Loading_Step?.Invoke(this, e);
                var selection = sender as LogFilterSelectionModel;
                // On the last step the handlers are detached, and the log is shown only if it is
                // still the one in the view. A log replaced while it loaded is never shown.
                if (e.Finished && selection != null)
                {
                    selection.Loading_Progress -= Selection_Loading_Progress;
                    selection.Loading_Error -= Selection_Loading_Error;
                    if (_view != null && _view.LogFilterSelection == selection)
                    {
                        DisplayData(selection);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        private void Selection_Loading_Error(object sender, LoadingErrorEventArgs e)
        {
            // Detaches from the failed log so no further step or error from it reaches this
            // presenter.
            var selection = sender as LogFilterSelectionModel;
            if (selection != null)
            {
                selection.Loading_Progress -= Selection_Loading_Progress;
                selection.Loading_Error -= Selection_Loading_Error;
            }
            // A finished step of (0, 0) lets the listeners end their progress display.
            Loading_Step?.Invoke(this, new LoadingProgressEventArgs(0, 0, true));
            string title = ResourceUtil.GetResource(_resourceManager, "ttlLogFilterSelectorControl_LogReferenceSelection_Loading_Error");
            // Shows the exception's message, or the title again when the error carries no
            // exception.
            _view.ShowError(new ErrorMessage(ErrorType.Error, title, e.Exception != null ? e.Exception.Message : title));
        }

        /// <summary>
        /// Only warns the user. e.Cancel is left as it is.
        /// </summary>
        private void LogFilterSelectorPreferenceUtil_UnknownVersionReading(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string title = ResourceUtil.GetResource(_resourceManager, "ttlLogFilterSelectorControlLogFilterSelectorPreferenceUnknownVersionReading");
            string message = ResourceUtil.GetResource(_resourceManager, "lblLogFilterSelectorControlLogFilterSelectorPreferenceUnknownVersionReading");
            _view.ShowWarning(new WarningMessage(title, message));
        }

        private void OnSaveResultEnabled_Changed(bool enabled)
        {
            // Raised on every change of the list, even when the enabled state is the same as
            // before.
            SaveResultEnabled_Changed?.Invoke(this, new EnabledChangedEventArgs(enabled));
        }

        #endregion

        #region Filter chain

        /// <summary>
        /// The messages and segments kept go to the data filter.
        /// </summary>
        private void SegmentFilterPresenter_Filter_SelectionChanged(object sender, LogMessageSegmentFilterEventArgs e)
        {
            try
            {
                // Does nothing when no log is shown or the event carries no filter.
                var selection = _view.LogFilterSelection;
                var segmentFilter = e.LogMessageSegmentFilter;
                if (selection == null || segmentFilter == null)
                {
                    return;
                }
                selection.LogMessageSegmentFilter = segmentFilter;
                // In full mode the selected messages and segments are copied into the log. In low
                // memory mode the pointer lists of the dictionary values are flattened and
                // de-duplicated. Example: values [p1, p2] and [p2, p3] give [p1, p2, p3]. A null
                // dictionary gives an empty list.
                if (!selection.LowMemoryUsageModeEnabled)
                {
                    selection.Messages = segmentFilter.SelectedMessagesList;
                    selection.Segments = segmentFilter.SelectedSegments;
                }
                else
                {
                    selection.MessagePointers = segmentFilter.SelectedMessagePointers != null ? segmentFilter.SelectedMessagePointers.Values.SelectMany(pointers => pointers).Distinct().ToList() : new List<MessagePointer>();
                    selection.SegmentPointers = segmentFilter.SelectedSegmentPointers;
                }
                // Relies on LogDataFilter having been set, which DisplayData guarantees. The data
                // filter gets the log's segment names before it runs.
                selection.LogDataFilter.SegmentNames = selection.SegmentNames;
                // The data filter reruns on the new segment selection, and its change event
                // carries the result on to the order.
                _dataFilterPresenter.UpdateFilter(selection, false);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// The messages kept by the data filter go to the data order, which keeps its orders.
        /// </summary>
        private void DataFilterPresenter_Filter_SelectionChanged(object sender, LogDataFilterEventArgs e)
        {
            try
            {
                var selection = _view.LogFilterSelection;
                var dataFilter = e.LogDataFilter;
                // Does nothing when no log is shown or the event carries no filter.
                if (selection == null || dataFilter == null)
                {
                    return;
                }
                selection.LogDataFilter = dataFilter;
                // Reusing the panel's model keeps the order entries the user set. Only its input
                // is replaced by the messages, pointers and elements kept by the filter, along
                // with the filter's specification, segment names and memory mode.
                LogDataOrderModel order = _dataOrderPresenter.GetData() ?? new LogDataOrderModel();
                order.SpecificationDefinition = dataFilter.SpecificationDefinition;
                order.SegmentNames = dataFilter.SegmentNames;
                order.LowMemoryUsageModeEnabled = dataFilter.LowMemoryUsageModeEnabled;
                order.Messages = dataFilter.SelectedMessages;
                order.MessagePointers = dataFilter.SelectedMessagePointers;
                order.RefElements = dataFilter.Elements;
                // Showing the order in its panel leads to Order_SelectionChanged, the last step of
                // the chain.
                _dataOrderPresenter.DisplayData(order);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// The ordered messages are shown in the message list.
        /// </summary>
        private void DataOrderPresenter_Order_SelectionChanged(object sender, LogDataOrderEventArgs e)
        {
            try
            {
                var selection = _view.LogFilterSelection;
                var order = e.LogDataOrder;
                // Does nothing when no log is shown or the event carries no order.
                if (selection == null || order == null)
                {
                    return;
                }
                selection.LogDataOrder = order;
                // The kinds of string parts the message list is given to show.
                var partTypes = new List<StringPartType> { StringPartType.Message, StringPartType.Unknown, StringPartType.Header, StringPartType.Footer };
                // A DatabaseOrFile log passes int.MaxValue as its total. Any other log passes the
                // sum of the message quantities of its files. The total goes to the view next to
                // the count listed.
                int total = selection.SelectionType == LogReferenceSelectionType.DatabaseOrFile ? int.MaxValue : selection.TotalMessageQuantityInFiles;
                // The full mode passes messages and an extra true to the list model, while the low
                // memory mode passes pointers. A null result shows an empty list.
                if (!order.LowMemoryUsageModeEnabled)
                {
                    var messages = order.SelectedMessages ?? new List<Message.Message>();
                    _messageListPresenter.DisplayData(new LogMessageListModel(selection.ReferenceLibraryDocument, selection.ReferenceSpecificationDefinition, messages,
                        HL7MessageReader.GetSegmentsInMessageList(messages), order.Elements, partTypes, true, selection.IsEmptySource));
                    _view.UpdateSelectedMessageNumber(messages.Count, total);
                    // Saving the result is enabled only when at least one message is listed.
                    OnSaveResultEnabled_Changed(messages.Count > 0);
                }
                else
                {
                    var pointers = order.SelectedMessagePointers ?? new List<MessagePointer>();
                    _messageListPresenter.DisplayData(new LogMessageListModel(selection.ReferenceLibraryDocument, selection.ReferenceSpecificationDefinition, pointers,
                        HL7MessageReader.GetSegmentsInMessageList(pointers), order.Elements, partTypes, selection.IsEmptySource));
                    _view.UpdateSelectedMessageNumber(pointers.Count, total);
                    OnSaveResultEnabled_Changed(pointers.Count > 0);
                }
                // After the list, the distribution fields panel is refreshed with the log's
                // segment names and the distribution is counted again. FilterSelection_Changed
                // comes last, so its listeners see a list that is already updated.
                _dataDistributionFieldsPresenter.DisplayData(selection.SegmentNames, selection.ReferenceSpecificationDefinition);
                DisplayDataDistribution();
                FilterSelection_Changed?.Invoke(this, new LogFilterSelectionEventArgs(selection));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// The chosen elements changed: their values are counted again.
        /// </summary>
        private void DataDistributionFieldsPresenter_Fields_Changed(object sender, DataDistributionFieldsChangedEventArgs e)
        {
            try
            {
                // The whole field list from the event replaces the previous one before the
                // recount.
                _dataDistributionFields = e.Fields;
                DisplayDataDistribution();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Shows in the data distribution tab how often each combination of values of the chosen elements occurs in the
        /// messages listed: one combination per message, or per occurrence of the segments of the elements.
        /// </summary>
        private void DisplayDataDistribution()
        {
            LogDataOrderModel order = _dataOrderPresenter.GetData();
            // ToList gives the distribution model its own copy of the fields.
            var distribution = new LogDataDistributionModel { Fields = _dataDistributionFields.ToList() };
            // Counts the order's selected messages. When there is no order or no message list, an
            // empty list is counted.
            distribution.Count(order != null && order.SelectedMessages != null ? order.SelectedMessages : new List<Message.Message>());
            _dataDistributionPresenter.DisplayData(distribution);
        }

        #endregion

        #region View and message list events

        /// <summary>
        /// The files of the log changed, or the user asked to reload them: the messages are loaded again.
        /// </summary>
        private void SegmentFilterPresenter_ReloadLog_Required(object sender, EventArgs e)
        {
            try
            {
                var selection = _view.LogFilterSelection;
                // Skipped while DisplayData or RefreshFileList runs, so showing a log never
                // reloads it.
                if (selection != null && !_displaying)
                {
                    // The current lists are reset before LoadMessages stops any running load and
                    // starts again.
                    selection.ResetMessagesAndMessagePointers();
                    LoadMessages(selection);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        private void DataFilterPresenter_AddFilter_Clicked(object sender, ObjectEventArgs e)
        {
            // The panel's add-filter click is passed on with its arguments.
            AddFilter_Clicked?.Invoke(this, e);
        }

        private void DataOrderPresenter_AddOrder_Clicked(object sender, EventArgs e)
        {
            // The panel's add-order click is passed on with its arguments.
            AddOrder_Clicked?.Invoke(this, e);
        }

        private void DataDistributionFieldsPresenter_AddField_Clicked(object sender, EventArgs e)
        {
            // The panel's add-field click is passed on with its arguments.
            AddField_Clicked?.Invoke(this, e);
        }

        private void View_ImportSearchAndFilterRules_Clicked(object sender, EventArgs e)
        {
            // The view's import button runs the same path as a call from outside.
            OpenSearchAndFilterSettings();
        }

        private void View_ExportSearchAndFilterRules_Clicked(object sender, EventArgs e)
        {
            // The view's export button runs the same path as a call from outside.
            SaveSearchAndFilterSettings();
        }

        private void View_ApplyChanges_Clicked(object sender, EventArgs e)
        {
            try
            {
                // With no log shown, the click does nothing. Otherwise the chain reruns from the
                // data filter, with the segment selection unchanged.
                if (_view.LogFilterSelection != null)
                {
                    _dataFilterPresenter.UpdateFilter(_view.LogFilterSelection, false);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        private void View_Previous_Clicked(object sender, EventArgs e)
        {
            // Passes the log currently in the view, which may be null.
            Previous_Clicked?.Invoke(this, new LogFilterSelectionEventArgs(_view.LogFilterSelection));
        }

        private void View_Next_Clicked(object sender, EventArgs e)
        {
            // Passes the log currently in the view, which may be null.
            Next_Clicked?.Invoke(this, new LogFilterSelectionEventArgs(_view.LogFilterSelection));
        }

        private void View_ParentForm_Closing(object sender, CancelEventArgs e)
        {
            // Closed is raised only when the closing was not cancelled. Null arguments count as
            // not cancelled.
            if (e == null || !e.Cancel)
            {
                Closed?.Invoke(this, EventArgs.Empty);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            // The view's cancel click is passed on with its arguments.
            Cancel_Clicked?.Invoke(this, e);
        }

        private void View_BasicFilteringMode_Clicked(object sender, EventArgs e)
        {
            // The view and the data filter panel are switched together, so they show the same
            // mode.
            _view.DataFilteringMode = DataFilteringMode.Basic;
            _dataFilterPresenter.ChangeFilteringMode(DataFilteringMode.Basic);
        }

        private void View_AdvancedFilteringMode_Clicked(object sender, EventArgs e)
        {
            // The view and the data filter panel are switched together, so they show the same
            // mode.
            _view.DataFilteringMode = DataFilteringMode.Advanced;
            _dataFilterPresenter.ChangeFilteringMode(DataFilteringMode.Advanced);
        }

        private void MessageListPresenter_Messages_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            // Forwards the message list's drag and drop with its arguments.
            Messages_DragDrop?.Invoke(this, e);
        }

        private void MessageListPresenter_LoadMessage_Clicked(object sender, EventArgs e)
        {
            // Forwards the message list's load request with its arguments.
            LoadMessage_Clicked?.Invoke(this, e);
        }

        private void MessageListPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            // Forwards the message list's profile request with its arguments.
            ShowProfileDefinition_Clicked?.Invoke(this, e);
        }

        private void MessageListPresenter_SaveResult_Done(object sender, EventArgs e)
        {
            // Forwards the end of a save with its arguments.
            SaveResult_Done?.Invoke(this, e);
        }

        /// <summary>
        /// A right click on an element of a message offers to add it to the data filters, the data order and the data
        /// distribution, as the tabs shown allow.
        /// </summary>
        private void MessageListPresenter_Actions_Needed(object sender, MessageSelectionActionsNeededEventArgs e)
        {
            try
            {
                // Only a click on an element with a segment gets actions. Add to data filter is
                // always offered, add to data order only outside low memory mode, and add to
                // distribution only when that tab is shown. Relies on a log being shown.
                if (e.MessageSelection != null && !string.IsNullOrEmpty(e.MessageSelection.Segment))
                {
                    string displayName = ResourceUtil.GetResource(_resourceManager, "lblLogFilterSelectorControl_MenuEntry_AddDataFilter");
                    // Each entry stores the clicked selection as its Value, which its handler
                    // casts back.
                    e.Actions.Add(new MenuEntry { DisplayName = displayName, Value = e.MessageSelection, EventHandler = AddDataFilter });
                    if (!_view.LogFilterSelection.LowMemoryUsageModeEnabled)
                    {
                        displayName = ResourceUtil.GetResource(_resourceManager, "lblLogFilterSelectorControl_MenuEntry_AddDataOrder");
                        e.Actions.Add(new MenuEntry { DisplayName = displayName, Value = e.MessageSelection, EventHandler = AddDataOrder });
                    }
                    if (_view.ShowDataDistribution)
                    {
                        displayName = ResourceUtil.GetResource(_resourceManager, "lblLogFilterSelectorControl_MenuEntry_AddDataDistribution");
                        e.Actions.Add(new MenuEntry { DisplayName = displayName, Value = e.MessageSelection, EventHandler = AddDataDistribution });
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Adds the element right-clicked to the data filters (not empty), as the HL7 message editor does.
        /// </summary>
        private void AddDataFilter(MenuEntryEventArgs e)
        {
            try
            {
                // The Value stored in Actions_Needed is always a MessageSelectionArgs.
                var messageSelection = (MessageSelectionArgs)e.MenuEntry.Value;
                // Switches to the filter tab before adding, so the new filter is in view.
                _view.SelectedTabLogData = TabLogData.LogDataFilter;
                // A missing field becomes 0, while a missing component or subcomponent becomes -1.
                // Empty content gives an "is not empty" filter; other content gives an "is like"
                // filter on that content. Example: field 5, no component, content "X" gives field
                // 5, component -1, Is, Like "X".
                _dataFilterPresenter.AddFilter(new LogDataFilterEntryModel(new DataFilter
                {
                    Enabled = true,
                    Segment = messageSelection.Segment,
                    Field = messageSelection.Field.GetValueOrDefault(),
                    Component = messageSelection.Component.GetValueOrDefault(-1),
                    SubComponent = messageSelection.SubComponent.GetValueOrDefault(-1),
                    IsType = string.IsNullOrEmpty(messageSelection.Content) ? FilterIsType.IsNot : FilterIsType.Is,
                    OperationType = string.IsNullOrEmpty(messageSelection.Content) ? FilterOperationType.Empty : FilterOperationType.Like,
                    Criteria = messageSelection.Content
                }));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Adds the element right-clicked to the data order, as the HL7 message editor does.
        /// </summary>
        private void AddDataOrder(MenuEntryEventArgs e)
        {
            try
            {
                // The Value stored in Actions_Needed is always a MessageSelectionArgs.
                var messageSelection = (MessageSelectionArgs)e.MenuEntry.Value;
                // Switches to the order tab before adding, so the new order is in view.
                _view.SelectedTabLogData = TabLogData.LogDataOrder;
                // Missing numbers are mapped as for the data filter: field 0, component and
                // subcomponent -1.
                _dataOrderPresenter.AddOrder(new LogDataOrderEntryModel(new DataOrder
                {
                    Enabled = true,
                    Segment = messageSelection.Segment,
                    Field = messageSelection.Field.GetValueOrDefault(),
                    Component = messageSelection.Component.GetValueOrDefault(-1),
                    SubComponent = messageSelection.SubComponent.GetValueOrDefault(-1)
                }));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Adds the element right-clicked to the fields of the data distribution, whose values are then counted.
        /// </summary>
        private void AddDataDistribution(MenuEntryEventArgs e)
        {
            try
            {
                // The Value stored in Actions_Needed is always a MessageSelectionArgs.
                var messageSelection = (MessageSelectionArgs)e.MenuEntry.Value;
                _view.SelectedTabLogData = TabLogData.DataDistribution;
                // Unlike the filter and the order, a missing field becomes -1 here, like a missing
                // component or subcomponent. The fields panel then reports the change through
                // Fields_Changed, which recounts.
                _dataDistributionFieldsPresenter.AddField(new DataDistributionFieldModel
                {
                    Segment = messageSelection.Segment,
                    Field = messageSelection.Field.GetValueOrDefault(-1),
                    Component = messageSelection.Component.GetValueOrDefault(-1),
                    SubComponent = messageSelection.SubComponent.GetValueOrDefault(-1)
                });
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        #endregion
    }
}
