/*
 * Presenter for a control that edits HL7 log data filters, keeping the filter model on the view's
 * LogDataFilter property and turning view events into refiltering and outward events. RegisterView
 * must come first: it attaches handlers to the view, and every other member except
 * SelectedDataFilters and GetData dereferences the view. DisplayData and UpdateFilter load new
 * message or pointer data, reconcile filter entries against the known segment names and run
 * HL7MessageFilter. They then raise Filter_SelectionChanged when OverrideAutoApplyChanges or the
 * UISyncOrderFilterTableSelection setting allows. Grid and button events from the view either edit
 * the filter list and refilter, or are forwarded to subscribers. Most failures are routed to the
 * base class's ManageException instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class LogDataFilterControlPresenter : PresenterBase
    {
        #region Events
        public event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;
        public event EventHandler<LogDataFilterEventArgs> Filter_SelectionChanged;
        public event EventHandler<ObjectEventArgs> AddFilter_Clicked;
        public event EventHandler<ObjectEventArgs> EditCriteria_Clicked;
        #endregion Events

        #region Members
        private ILogDataFilterControlView _view;
        private ResourceManager _resourceManager;
        #endregion Members

        /// <summary>
        /// When true, NotifyChanges and ManageDataFilterDataChanged act even if the
        /// UISyncOrderFilterTableSelection app setting is off.
        /// </summary>
        public bool OverrideAutoApplyChanges { get; set; }
        /// <summary>
        /// Never null while no view is registered: a fresh empty list is returned instead.
        /// </summary>
        public List<LogDataFilterEntryModel> SelectedDataFilters
        {
            get
            {
                if (_view == null)
                {
                    return new List<LogDataFilterEntryModel>();
                }
                else
                {
                    return _view.SelectedDataFilters;
                }
            }
        }

        #region Methods
        /// <summary>
        /// The base class decides registration; fields are set and handlers attached only when
        /// IsViewRegistered reports success. InitializeDisplay runs after the handlers are
        /// attached.
        /// </summary>
        public void RegisterView(ILogDataFilterControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (this.IsViewRegistered)
                {

                    this._view = view;
                    this._resourceManager = resourceManager;
                    this._view.SearchAndFilterSettings_DragDrop += new EventHandler<LibraryDragDropEventArgs>(View_SearchAndFilterSettings_DragDrop);
                    this._view.DataFilter_DataChanged += new EventHandler<EventArgs>(View_DataFilter_DataChanged);
                    this._view.GridDataFilter_SelectionChanged += new EventHandler<RowSelectionChangedEventArgs>(View_GridDataFilter_SelectionChanged);
                    this._view.AddFilter_Clicked += new EventHandler<EventArgs>(View_AddFilter_Clicked);
                    this._view.CheckAllFilters_Clicked += new EventHandler<CheckAllClickedEventArgs>(View_CheckAllFilters_Clicked);
                    this._view.DeleteAllFilters_Clicked += new EventHandler<EventArgs>(View_DeleteAllFilters_Clicked);
                    this._view.EditCriteria_Clicked += new EventHandler<ObjectEventArgs>(View_EditCriteria_Clicked);
                    this._view.InitializeDisplay();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Detaching with new delegate instances works because delegate removal matches on target
        /// and method. Any exception is swallowed. The view reference is kept, so GetData and
        /// SelectedDataFilters still read the last model afterwards.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    this._view.SearchAndFilterSettings_DragDrop -= new EventHandler<LibraryDragDropEventArgs>(View_SearchAndFilterSettings_DragDrop);
                    this._view.DataFilter_DataChanged -= new EventHandler<EventArgs>(View_DataFilter_DataChanged);
                    this._view.GridDataFilter_SelectionChanged -= new EventHandler<RowSelectionChangedEventArgs>(View_GridDataFilter_SelectionChanged);
                    this._view.AddFilter_Clicked -= new EventHandler<EventArgs>(View_AddFilter_Clicked);
                    this._view.CheckAllFilters_Clicked -= new EventHandler<CheckAllClickedEventArgs>(View_CheckAllFilters_Clicked);
                    this._view.DeleteAllFilters_Clicked -= new EventHandler<EventArgs>(View_DeleteAllFilters_Clicked);
                    this._view.EditCriteria_Clicked -= new EventHandler<ObjectEventArgs>(View_EditCriteria_Clicked);
                }
            }
            catch { }
        }

        /// <summary>
        /// The segment list is reconciled before the new model is assigned, so the enabled flags
        /// updated are those of the filters on the model currently in the view. Filtering and
        /// notification then run on the new model. A null argument throws inside the try and
        /// reaches ManageException.
        /// </summary>
        public void DisplayData(LogDataFilterModel data)
        {
            try
            {
                this.UpdateSegmentList(data.SegmentNames, data.SpecificationDefinition);
                this._view.LogDataFilter = data;
                this.FilterMessages();
                this.NotifyChanges();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Segment names come from the incoming selection, but the specification definition comes
        /// from the model already displayed.
        /// </summary>
        public void UpdateFilter(LogFilterSelectionModel logFilterSelection, bool forceRefresh)
        {
            try
            {
                UpdateSegmentList(logFilterSelection.SegmentNames, this._view.LogDataFilter != null ? this._view.LogDataFilter.SpecificationDefinition : null);

                // With no model displayed, the incoming selection is ignored entirely, yet
                // FilterMessages and NotifyChanges still run. FilterMessages returns early, and
                // the raised event carries a null model.
                if (this._view.LogDataFilter != null)
                {
                    // With forceRefresh the whole model is replaced by the selection's model
                    // before its message data is assigned below.
                    if (forceRefresh)
                    {
                        this._view.LogDataFilter = logFilterSelection.LogDataFilter;
                    }
                    // The incoming selection's flag picks which pair is copied: full Messages and
                    // Segments, or only MessagePointers and SegmentPointers in low memory mode.
                    if (!logFilterSelection.LowMemoryUsageModeEnabled)
                    {
                        this._view.LogDataFilter.Messages = logFilterSelection.Messages;
                        this._view.LogDataFilter.Segments = logFilterSelection.Segments;
                    }
                    else
                    {
                        this._view.LogDataFilter.MessagePointers = logFilterSelection.MessagePointers;
                        this._view.LogDataFilter.SegmentPointers = logFilterSelection.SegmentPointers;
                    }
                }
                FilterMessages();
                NotifyChanges();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Does nothing for a null entry or when no model is displayed. Filtering is not rerun
        /// here.
        /// </summary>
        public void AddFilter(LogDataFilterEntryModel filter)
        {
            try
            {
                if (filter != null && this._view.LogDataFilter != null)
                {
                    // Only entries added after the first are combined. For example, with two
                    // entries present, a third gets OperatorType.And and is wrapped as "(" ...
                    // ")"; the first entry keeps its defaults.
                    if (this._view.LogDataFilter.ContainsDataFilters)
                    {
                        filter.OperatorType = OperatorType.And;
                        filter.OpeningParentheses = "(";
                        filter.ClosingParentheses = ")";
                    }
                    this._view.LogDataFilter.DataFilters.Add(filter);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Unlike the other methods, this one uses the ManageException overload without an
        /// ErrorType.
        /// </summary>
        public void UpdateDisplayedElement()
        {
            try
            {
                this._view.UpdateDisplayedElement();
            }
            catch (Exception ex)
            {
                base.ManageException(ex);
            }
        }

        /// <summary>
        /// Null when no view is registered, otherwise whatever model the view currently holds,
        /// which may itself be null.
        /// </summary>
        public LogDataFilterModel GetData()
        {
            if (_view == null)
            {
                return null;
            }
            else
            {
                return _view.LogDataFilter;
            }
        }

        /// <summary>
        /// Only DataFilteringMode.Advanced turns advanced mode on; every other value turns it off.
        /// </summary>
        public void ChangeFilteringMode(DataFilteringMode dataFilteringMode)
        {
            this._view.AdvancedMode = dataFilteringMode == DataFilteringMode.Advanced;
        }

        #endregion Methods

        #region Events Handling
        /// <summary>
        /// Re-raised with the presenter as sender and without exception handling.
        /// </summary>
        private void View_SearchAndFilterSettings_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            this.OnSearchAndFilterSettings_DragDrop(e);
        }

        private void View_DataFilter_DataChanged(object sender, EventArgs e)
        {
            try
            {
                this.ManageDataFilterDataChanged();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Initialises an entry the first time it is selected, using CreationHandled as a one-time
        /// flag so later selections leave its criteria alone.
        /// </summary>
        private void View_GridDataFilter_SelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            try
            {
                if (e != null && this._view.LogDataFilter != null)
                {
                    // Called for the segment names, but it also re-runs the enable/disable
                    // reconciliation on all entries as a side effect.
                    var segmentNames = UpdateSegmentList(this._view.LogDataFilter.SegmentNames, this._view.LogDataFilter.SpecificationDefinition);
                    LogDataFilterEntryModel filter = e.SelectedItem as LogDataFilterEntryModel;
                    if (filter != null && !filter.CreationHandled)
                    {
                        // A HashSet has no defined enumeration order, so the default segment is
                        // whichever name enumerates first. An empty set gives null, and a null set
                        // (no segment names) gives an empty string.
                        filter.Segment = segmentNames != null ? segmentNames.FirstOrDefault() : string.Empty;
                        filter.IsType = FilterIsType.Is;
                        filter.OperationType = FilterOperationType.Exists;
                        filter.CreationHandled = true;
                        // The new entry starts disabled with an "is exists" criterion.
                        filter.Enabled = false;
                        this._view.UpdateDisplayedElement();
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// The event is raised with the new entry even when AddFilter skipped adding it because no
        /// model was displayed.
        /// </summary>
        private void View_AddFilter_Clicked(object sender, EventArgs e)
        {
            try
            {
                LogDataFilterEntryModel filter = new LogDataFilterEntryModel();
                this.AddFilter(filter);
                this.OnAddFilter_Clicked(this, new ObjectEventArgs(filter));
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Handles the check-all box by setting every entry's Enabled flag to the box's state.
        /// </summary>
        private void View_CheckAllFilters_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            try
            {
                if (this._view.LogDataFilter.ContainsDataFilters)
                {
                    // The DataChanged handler is detached while flags are toggled, so edits made
                    // in the loop cannot trigger one refilter per entry. A single
                    // ManageDataFilterDataChanged runs after it is reattached.
                    _view.DataFilter_DataChanged -= View_DataFilter_DataChanged;
                    foreach (LogDataFilterEntryModel filter in this._view.LogDataFilter.DataFilters)
                    {
                        filter.Enabled = e.IsChecked;
                    }
                    _view.DataFilter_DataChanged += View_DataFilter_DataChanged;
                    this.ManageDataFilterDataChanged();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Clears every filter entry after optional confirmation.
        /// </summary>
        private void View_DeleteAllFilters_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (this._view.LogDataFilter.ContainsDataFilters)
                {
                    bool deleteAll = true;
                    // Confirmation is asked only when there is more than one entry. With exactly
                    // one entry, deleteAll stays true and it is removed without a prompt.
                    if (_view.LogDataFilter.DataFilters.Count > 1)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlLogDataFilterControlDeleteAllFilters");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblLogDataFilterControlDeleteAllFilters");
                        deleteAll = this._view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes;
                    }
                    if (deleteAll)
                    {
                        // Same detach-and-reattach pattern as check-all, so clearing the list
                        // leads to exactly one refilter.
                        _view.DataFilter_DataChanged -= View_DataFilter_DataChanged;
                        this._view.LogDataFilter.DataFilters.Clear();
                        _view.DataFilter_DataChanged += View_DataFilter_DataChanged;
                        this.ManageDataFilterDataChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Unlike the drag-drop handler, this passes the view's original sender through unchanged.
        /// </summary>
        private void View_EditCriteria_Clicked(object sender, ObjectEventArgs e)
        {
            this.OnEditCriteria_Clicked(sender, e);
        }

        #endregion Events Handling

        #region OnEventRaising
        /// <summary>
        /// Each On* method raises its event only when at least one subscriber is attached.
        /// </summary>
        protected void OnSearchAndFilterSettings_DragDrop(LibraryDragDropEventArgs e)
        {
            if (this.SearchAndFilterSettings_DragDrop != null)
            {
                this.SearchAndFilterSettings_DragDrop(this, e);
            }
        }

        protected void OnFilter_SelectionChanged(object sender, LogDataFilterEventArgs e)
        {
            if (this.Filter_SelectionChanged != null)
            {
                this.Filter_SelectionChanged(sender, e);
            }
        }

        protected void OnAddFilter_Clicked(object sender, ObjectEventArgs e)
        {
            if (this.AddFilter_Clicked != null)
            {
                this.AddFilter_Clicked(sender, e);
            }
        }

        protected void OnEditCriteria_Clicked(object sender, ObjectEventArgs e)
        {
            if (this.EditCriteria_Clicked != null)
            {
                this.EditCriteria_Clicked(sender, e);
            }
        }
        #endregion OnEventRaising

        #region Private Methods
        /// <summary>
        /// Raises Filter_SelectionChanged with the current model under the same gate as
        /// ManageDataFilterDataChanged. When called from there, the condition is evaluated a second
        /// time.
        /// </summary>
        private void NotifyChanges()
        {
            if (OverrideAutoApplyChanges || ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.UISyncOrderFilterTableSelection, true, true))
            {
                OnFilter_SelectionChanged(this, new LogDataFilterEventArgs(this._view.LogDataFilter));
            }
        }

        /// <summary>
        /// Runs the current filter entries over the model's messages and stores the result and
        /// ordering data back on the model. The wait icon is shown only when the model reports
        /// messages. waitIconShown lets the catch block hide it if filtering throws.
        /// </summary>
        private void FilterMessages()
        {
            bool waitIconShown = false;
            try
            {
                // Every entry is converted, whether or not it is enabled. With no entries, the
                // filter receives an empty list.
                List<DataFilter> dataFilters = new List<DataFilter>();
                List<List<object>> orderingElements;
                if (this._view.LogDataFilter != null && this._view.LogDataFilter.ContainsDataFilters)
                {
                    foreach (LogDataFilterEntryModel entryModel in this._view.LogDataFilter.DataFilters)
                    {
                        dataFilters.Add(entryModel.GetObjectFromModel());
                    }
                }
                // A missing model stops here with no selection written and no wait icon shown.
                if (this._view.LogDataFilter == null)
                {
                    return;
                }
                if (this._view.LogDataFilter.ContainsMessages)
                {
                    string message = ResourceUtil.GetResource(this._resourceManager, "msgLogDataFilterControlFilterMessage");
                    this._view.ShowWaitIcon(message);
                    waitIconShown = true;
                }
                // The model's own low memory flag picks the generic overload: full Message objects
                // go to SelectedMessages, MessagePointer items go to SelectedMessagePointers. Case
                // sensitivity comes from Context.
                if (!this._view.LogDataFilter.LowMemoryUsageModeEnabled)
                {
                    this._view.LogDataFilter.SelectedMessages = HL7MessageFilter.FilterMessages<Almevan.Shared.HL7.Message.Message>(dataFilters, this._view.LogDataFilter.Messages, this._view.LogDataFilter.SpecificationDefinition, Context.Instance.CaseSensitiveDataFilter, out orderingElements);
                }
                else
                {
                    this._view.LogDataFilter.SelectedMessagePointers = HL7MessageFilter.FilterMessages<MessagePointer>(dataFilters, this._view.LogDataFilter.MessagePointers, this._view.LogDataFilter.SpecificationDefinition, Context.Instance.CaseSensitiveDataFilter, out orderingElements);
                }
                // Either branch assigns orderingElements, so Elements always receives the ordering
                // data from the filter call just made.
                this._view.LogDataFilter.Elements = orderingElements;
                if (this._view.LogDataFilter.ContainsMessages)
                {
                    this._view.HideWaitIcon();
                    waitIconShown = false;
                }
            }
            catch (Exception ex)
            {
                if (waitIconShown)
                {
                    this._view.HideWaitIcon();
                }
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Returns the union of the given segment names and the specification's segment keys,
        /// copied so the caller's set is not modified. It returns null when segmentList is null or
        /// an exception is handled.
        /// </summary>
        private HashSet<string> UpdateSegmentList(HashSet<string> segmentList, SpecificationDefinition specificationDefinition)
        {
            try
            {
                if (segmentList != null)
                {
                    HashSet<string> aggregatedSegmentList = new HashSet<string>(segmentList);
                    if (specificationDefinition != null && specificationDefinition.Segments != null)
                    {
                        foreach (var ss in specificationDefinition.Segments)
                        {
                            aggregatedSegmentList.Add(ss.Key);
                        }
                    }
                    // Entries whose segment is "-" are skipped. An enabled entry naming an unknown
                    // segment is disabled and marked EnabledDisabled. An entry so marked is
                    // re-enabled once its segment is known again. For example, an entry on "ZXY"
                    // with names {MSH, PID} becomes disabled, and a later call whose names include
                    // ZXY enables it again.
                    if (this._view.LogDataFilter != null && this._view.LogDataFilter.ContainsDataFilters)
                    {
                        foreach (LogDataFilterEntryModel entryModel in this._view.LogDataFilter.DataFilters)
                        {
                            if (entryModel != null && !entryModel.Segment.Equals("-"))
                            {
                                if (entryModel.Enabled && !aggregatedSegmentList.Contains(entryModel.Segment))
                                {
                                    entryModel.Enabled = false;
                                    entryModel.EnabledDisabled = true;
                                }
                                if (entryModel.EnabledDisabled && aggregatedSegmentList.Contains(entryModel.Segment))
                                {
                                    entryModel.Enabled = true;
                                    entryModel.EnabledDisabled = false;
                                }
                            }
                        }
                    }
                    return aggregatedSegmentList;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
            return null;
        }

        /// <summary>
        /// Refiltering and notification both sit behind the auto-apply gate: when
        /// OverrideAutoApplyChanges is false and the setting is off, filter edits change neither
        /// the selection nor subscribers until another call such as DisplayData or UpdateFilter.
        /// </summary>
        private void ManageDataFilterDataChanged()
        {
            if ( OverrideAutoApplyChanges || ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.UISyncOrderFilterTableSelection, true, true))
            {
                this.FilterMessages();
                this.NotifyChanges();
            }
        }
        #endregion Private Methods
    }
}
