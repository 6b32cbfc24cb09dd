using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Almevan.Shared.HL7.Message;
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

        private ILogFilterSelectorControlView _view;
        private ResourceManager _resourceManager;
        private LogMessageListControlPresenter _messageListPresenter;
        private LogMessageSegmentFilterControlPresenter _segmentFilterPresenter;
        private LogDataFilterControlPresenter _dataFilterPresenter;
        private LogDataOrderControlPresenter _dataOrderPresenter;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the messages kept by the filters change.
        /// </summary>
        public event EventHandler<LogFilterSelectionEventArgs> FilterSelection_Changed;

        public event EventHandler<EventArgs> Previous_Clicked;

        public event EventHandler<EventArgs> Next_Clicked;

        public event EventHandler<EventArgs> Cancel_Clicked;

        public event EventHandler<LibraryDragDropEventArgs> Messages_DragDrop;

        public event EventHandler<EventArgs> LoadMessage_Clicked;

        public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;

        public event EventHandler<EventArgs> SaveResult_Done;

        #endregion

        #region Methods

        public void RegisterView(ILogFilterSelectorControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _messageListPresenter = _view.ShowLogMessageListControl();
                    _segmentFilterPresenter = _view.ShowLogMessageSegmentFilterControl();
                    _dataFilterPresenter = _view.ShowLogDataFilterControl();
                    _dataOrderPresenter = _view.ShowLogDataOrderControl();

                    _segmentFilterPresenter.Filter_SelectionChanged += SegmentFilterPresenter_Filter_SelectionChanged;
                    _dataFilterPresenter.Filter_SelectionChanged += DataFilterPresenter_Filter_SelectionChanged;
                    _dataOrderPresenter.Order_SelectionChanged += DataOrderPresenter_Order_SelectionChanged;
                    _messageListPresenter.Messages_DragDrop += MessageListPresenter_Messages_DragDrop;
                    _messageListPresenter.LoadMessage_Clicked += MessageListPresenter_LoadMessage_Clicked;
                    _messageListPresenter.ShowProfileDefinition_Clicked += MessageListPresenter_ShowProfileDefinition_Clicked;
                    _messageListPresenter.SaveResult_Done += MessageListPresenter_SaveResult_Done;

                    _view.ApplyChanges_Clicked += View_ApplyChanges_Clicked;
                    _view.Previous_Clicked += View_Previous_Clicked;
                    _view.Next_Clicked += View_Next_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;
                    _view.BasicFilteringMode_Clicked += View_BasicFilteringMode_Clicked;
                    _view.AdvancedFilteringMode_Clicked += View_AdvancedFilteringMode_Clicked;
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
            if (_view != null)
            {
                _view.ApplyChanges_Clicked -= View_ApplyChanges_Clicked;
                _view.Previous_Clicked -= View_Previous_Clicked;
                _view.Next_Clicked -= View_Next_Clicked;
                _view.Cancel_Clicked -= View_Cancel_Clicked;
                _view.BasicFilteringMode_Clicked -= View_BasicFilteringMode_Clicked;
                _view.AdvancedFilteringMode_Clicked -= View_AdvancedFilteringMode_Clicked;
            }
            if (_segmentFilterPresenter != null)
            {
                _segmentFilterPresenter.Filter_SelectionChanged -= SegmentFilterPresenter_Filter_SelectionChanged;
                if (unregisterPanels)
                {
                    _segmentFilterPresenter.UnregisterView();
                }
            }
            if (_dataFilterPresenter != null)
            {
                _dataFilterPresenter.Filter_SelectionChanged -= DataFilterPresenter_Filter_SelectionChanged;
                if (unregisterPanels)
                {
                    _dataFilterPresenter.UnregisterView();
                }
            }
            if (_dataOrderPresenter != null)
            {
                _dataOrderPresenter.Order_SelectionChanged -= DataOrderPresenter_Order_SelectionChanged;
                if (unregisterPanels)
                {
                    _dataOrderPresenter.UnregisterView();
                }
            }
            if (_messageListPresenter != null)
            {
                _messageListPresenter.Messages_DragDrop -= MessageListPresenter_Messages_DragDrop;
                _messageListPresenter.LoadMessage_Clicked -= MessageListPresenter_LoadMessage_Clicked;
                _messageListPresenter.ShowProfileDefinition_Clicked -= MessageListPresenter_ShowProfileDefinition_Clicked;
                _messageListPresenter.SaveResult_Done -= MessageListPresenter_SaveResult_Done;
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
                if (logFilterSelection.OriginalMessages == null)
                {
                    logFilterSelection.OriginalMessages = logFilterSelection.Messages;
                }
                if (logFilterSelection.OriginalMessagePointers == null)
                {
                    logFilterSelection.OriginalMessagePointers = logFilterSelection.MessagePointers;
                }
                if (logFilterSelection.LogDataFilter == null)
                {
                    logFilterSelection.LogDataFilter = new LogDataFilterModel();
                }
                logFilterSelection.LogDataFilter.SpecificationDefinition = logFilterSelection.ReferenceSpecificationDefinition;
                logFilterSelection.LogDataFilter.LowMemoryUsageModeEnabled = logFilterSelection.LowMemoryUsageModeEnabled;

                _view.LogFilterSelection = logFilterSelection;
                _view.NavigationEnabled = true;
                _view.LogOrderEnabled = !logFilterSelection.LowMemoryUsageModeEnabled;

                _dataFilterPresenter.DisplayData(logFilterSelection.LogDataFilter);
                _dataOrderPresenter.DisplayData(new LogDataOrderModel
                {
                    SpecificationDefinition = logFilterSelection.ReferenceSpecificationDefinition,
                    LowMemoryUsageModeEnabled = logFilterSelection.LowMemoryUsageModeEnabled
                });
                _segmentFilterPresenter.DisplayData(new LogMessageSegmentFilterModel { SpecificationDefinition = logFilterSelection.ReferenceSpecificationDefinition }, logFilterSelection);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Saves the messages kept by the filters to a file chosen by the user.
        /// </summary>
        public void SaveResult()
        {
            _messageListPresenter.SaveResult();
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
                var selection = _view.LogFilterSelection;
                var segmentFilter = e.LogMessageSegmentFilter;
                if (selection == null || segmentFilter == null)
                {
                    return;
                }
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
                if (selection == null || dataFilter == null)
                {
                    return;
                }
                selection.LogDataFilter = dataFilter;
                LogDataOrderModel order = _dataOrderPresenter.GetData() ?? new LogDataOrderModel();
                order.SpecificationDefinition = dataFilter.SpecificationDefinition;
                order.SegmentNames = dataFilter.SegmentNames;
                order.LowMemoryUsageModeEnabled = dataFilter.LowMemoryUsageModeEnabled;
                order.Messages = dataFilter.SelectedMessages;
                order.MessagePointers = dataFilter.SelectedMessagePointers;
                order.RefElements = dataFilter.Elements;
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
                if (selection == null || order == null)
                {
                    return;
                }
                var partTypes = new List<StringPartType> { StringPartType.Message, StringPartType.Unknown, StringPartType.Header, StringPartType.Footer };
                int total = selection.SelectionType == LogReferenceSelectionType.DatabaseOrFile ? int.MaxValue : selection.TotalMessageQuantityInFiles;
                if (!order.LowMemoryUsageModeEnabled)
                {
                    var messages = order.SelectedMessages ?? new List<Message.Message>();
                    _messageListPresenter.DisplayData(new LogMessageListModel(selection.ReferenceLibraryDocument, selection.ReferenceSpecificationDefinition, messages,
                        HL7MessageReader.GetSegmentsInMessageList(messages), order.Elements, partTypes, true, selection.IsEmptySource));
                    _view.UpdateSelectedMessageNumber(messages.Count, total);
                }
                else
                {
                    var pointers = order.SelectedMessagePointers ?? new List<MessagePointer>();
                    _messageListPresenter.DisplayData(new LogMessageListModel(selection.ReferenceLibraryDocument, selection.ReferenceSpecificationDefinition, pointers,
                        HL7MessageReader.GetSegmentsInMessageList(pointers), order.Elements, partTypes, selection.IsEmptySource));
                    _view.UpdateSelectedMessageNumber(pointers.Count, total);
                }
                FilterSelection_Changed?.Invoke(this, new LogFilterSelectionEventArgs(selection));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        #endregion

        #region View and message list events

        private void View_ApplyChanges_Clicked(object sender, EventArgs e)
        {
            try
            {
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
            Previous_Clicked?.Invoke(this, e);
        }

        private void View_Next_Clicked(object sender, EventArgs e)
        {
            Next_Clicked?.Invoke(this, e);
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(this, e);
        }

        private void View_BasicFilteringMode_Clicked(object sender, EventArgs e)
        {
            _view.DataFilteringMode = DataFilteringMode.Basic;
            _dataFilterPresenter.ChangeFilteringMode(DataFilteringMode.Basic);
        }

        private void View_AdvancedFilteringMode_Clicked(object sender, EventArgs e)
        {
            _view.DataFilteringMode = DataFilteringMode.Advanced;
            _dataFilterPresenter.ChangeFilteringMode(DataFilteringMode.Advanced);
        }

        private void MessageListPresenter_Messages_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            Messages_DragDrop?.Invoke(this, e);
        }

        private void MessageListPresenter_LoadMessage_Clicked(object sender, EventArgs e)
        {
            LoadMessage_Clicked?.Invoke(this, e);
        }

        private void MessageListPresenter_ShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            ShowProfileDefinition_Clicked?.Invoke(this, e);
        }

        private void MessageListPresenter_SaveResult_Done(object sender, EventArgs e)
        {
            SaveResult_Done?.Invoke(this, e);
        }

        #endregion
    }
}
