/*
 * Presenter that sits between an order-editing view and the rest of the application. It keeps the
 * view's LogDataOrder model as the shared state and turns view events into model edits: reordering
 * rows, enabling or clearing all rows, and filling defaults on new rows. After an edit it re-sorts
 * the messages and raises Order_SelectionChanged, but only when the
 * UISyncOrderFilterTableSelection setting is on. RegisterView must come before any other call,
 * because every other method reads _view.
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
    public class LogDataOrderControlPresenter : PresenterBase
    {
        #region Events
        /// <summary>
        /// Raised with the view's own event arguments when the view reports a drag-drop of search
        /// and filter settings; this class does nothing else with that event.
        /// </summary>
        public event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;
        /// <summary>
        /// Carries the current LogDataOrder model to listeners after the messages have been
        /// re-sorted.
        /// </summary>
        public event EventHandler<LogDataOrderEventArgs> Order_SelectionChanged;
        public event EventHandler<EventArgs> AddOrder_Clicked;
        #endregion Events

        #region Members
        private ILogDataOrderControlView _view;
        private ResourceManager _resourceManager;
        #endregion Members

        #region Methods

        /// <summary>
        /// Wires the view only when the base class accepts it. InitializeDisplay runs after every
        /// handler is attached, so any event the view raises while it sets itself up already
        /// reaches this presenter.
        /// </summary>
        public void RegisterView(ILogDataOrderControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (this.IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;
                    this._view.SearchAndFilterSettings_DragDrop += new EventHandler<LibraryDragDropEventArgs>(View_SearchAndFilterSettings_DragDrop);
                    this._view.DataOrder_DataChanged += new EventHandler<EventArgs>(View_DataOrder_DataChanged);
                    this._view.GridDataOrder_SelectionChanged += new EventHandler<RowSelectionChangedEventArgs>(View_GridDataOrder_SelectionChanged);
                    this._view.GridDataOrder_MoveUp_Clicked += new EventHandler<EventArgs>(View_GridDataOrder_MoveUp_Clicked);
                    this._view.GridDataOrder_MoveDown_Clicked += new EventHandler<EventArgs>(View_GridDataOrder_MoveDown_Clicked);
                    this._view.AddOrder_Clicked += new EventHandler<EventArgs>(View_AddOrder_Clicked);
                    this._view.CheckAllOrders_Clicked += new EventHandler<CheckAllClickedEventArgs>(View_CheckAllOrders_Clicked);
                    this._view.DeleteAllOrders_Clicked += new EventHandler<EventArgs>(View_DeleteAllOrders_Clicked);
                    this._view.InitializeDisplay();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// A handler can be removed with a new delegate instance because delegates compare equal on
        /// target and method. Any exception here is swallowed, so teardown never throws.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    this._view.SearchAndFilterSettings_DragDrop -= new EventHandler<LibraryDragDropEventArgs>(View_SearchAndFilterSettings_DragDrop);
                    this._view.DataOrder_DataChanged -= new EventHandler<EventArgs>(View_DataOrder_DataChanged);
                    this._view.GridDataOrder_SelectionChanged -= new EventHandler<RowSelectionChangedEventArgs>(View_GridDataOrder_SelectionChanged);
                    this._view.GridDataOrder_MoveUp_Clicked -= new EventHandler<EventArgs>(View_GridDataOrder_MoveUp_Clicked);
                    this._view.GridDataOrder_MoveDown_Clicked -= new EventHandler<EventArgs>(View_GridDataOrder_MoveDown_Clicked);
                    this._view.AddOrder_Clicked -= new EventHandler<EventArgs>(View_AddOrder_Clicked);
                    this._view.CheckAllOrders_Clicked -= new EventHandler<CheckAllClickedEventArgs>(View_CheckAllOrders_Clicked);
                    this._view.DeleteAllOrders_Clicked -= new EventHandler<EventArgs>(View_DeleteAllOrders_Clicked);
                }
            }
            catch { }
        }

        /// <summary>
        /// Order matters here. The segment list is rebuilt before sorting because UpdateSegmentList
        /// may flip the Enabled flags of entries, and OrderMessages must see those flags. Listeners
        /// are notified only after the model holds the sorted result.
        /// </summary>
        public void DisplayData(LogDataOrderModel data)
        {
            try
            {
                this._view.LogDataOrder = data;
                this.UpdateSegmentList(data.SegmentNames, data.SpecificationDefinition);
                this.OrderMessages();
                this.NotifyChanges();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Position is read before the Add, so the new entry's Position equals its index at the end
        /// of the list. For example, with three orders it gets 2 and lands at index 2. This method
        /// does not re-sort messages or notify listeners.
        /// </summary>
        public void AddOrder(LogDataOrderEntryModel order)
        {
            try
            {
                if (order != null && this._view.LogDataOrder != null)
                {
                    order.Position = this._view.LogDataOrder.DataOrders.Count;
                    this._view.LogDataOrder.DataOrders.Add(order);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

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
        /// Returns null before RegisterView or after a failed registration. Otherwise it returns
        /// the model instance the view holds, not a copy.
        /// </summary>
        public LogDataOrderModel GetData()
        {
            if (_view == null)
            {
                return null;
            }
            else
            {
                return _view.LogDataOrder;
            }
        }
        #endregion Methods

        #region Events Handling

        private void View_SearchAndFilterSettings_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            this.OnSearchAndFilterSettings_DragDrop(e);
        }

        /// <summary>
        /// Passes the view's sender on to listeners rather than this presenter.
        /// </summary>
        private void View_AddOrder_Clicked(object sender, EventArgs e)
        {
            this.OnAddOrder_Clicked(sender, e);
        }

        private void View_DataOrder_DataChanged(object sender, EventArgs e)
        {
            try
            {
                this.ManageDataOrderDataChanged();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Rows whose CreationHandled flag is false are treated as newly created. They get defaults
        /// once, and the flag then stops them being reset on later selections.
        /// </summary>
        private void View_GridDataOrder_SelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            try
            {
                if (e != null && this._view.LogDataOrder != null)
                {
                    // Refreshed first so the SegmentList read below is current and sorted.
                    UpdateSegmentList(this._view.LogDataOrder.SegmentNames, this._view.LogDataOrder.SpecificationDefinition);
                    LogDataOrderEntryModel order = e.SelectedItem as LogDataOrderEntryModel;
                    if (order != null && !order.CreationHandled)
                    {
                        var segmentList = this._view.SegmentList;
                        // The first name in alphabetical order, or an empty string when no segment
                        // is known.
                        order.Segment = segmentList != null && segmentList.Count > 0 ? segmentList[0] : string.Empty;
                        order.Field = "1";
                        // Count already includes this row if the grid added it to DataOrders, so
                        // its Position may be one past its index. The next move renumbers
                        // positions from 0.
                        order.Position = this._view.LogDataOrder.DataOrders.Count;
                        order.OrderType = LogDataOrderType.Ascending;
                        order.CreationHandled = true;
                        // The new row starts disabled, so it takes no part in sorting until the
                        // user enables it.
                        order.Enabled = false;
                        this._view.UpdateDisplayedElement();
                        // Raises AddOrder_Clicked as if the add button had been pressed, with the
                        // grid as sender.
                        this.OnAddOrder_Clicked(sender, new EventArgs());
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Swaps the selected entry with the one above it by adjusting Position values, then sorts
        /// by Position and renumbers from 0. For example, with A=0, B=1, C=2 and C selected at
        /// index 2, B becomes 2 and C becomes 1. Sorting gives A, C, B, and renumbering gives 0, 1,
        /// 2.
        /// </summary>
        private void View_GridDataOrder_MoveUp_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (this._view.SelectedDataOrder != null && this._view.LogDataOrder != null)
                {
                    int index = this._view.LogDataOrder.DataOrders.IndexOf(this._view.SelectedDataOrder);
                    // Index 0 cannot move up, and -1 (selection not in the list) is rejected by
                    // the same test.
                    if (index >= 1)
                    {
                        // Detached so that setting Position and reassigning the model below do not
                        // re-run ordering through DataOrder_DataChanged. Ordering runs once at the
                        // end.
                        this._view.DataOrder_DataChanged -= View_DataOrder_DataChanged;
                        
                        this._view.LogDataOrder.DataOrders[index - 1].Position += 1;
                        this._view.LogDataOrder.DataOrders[index].Position -= 1;
                        // Renumbering after the sort keeps positions a gap-free 0..n-1 run even if
                        // they did not start that way.
                        var reorderItems = this._view.LogDataOrder.DataOrders.OrderBy(d => d.Position).ToList();
                        for (int i = 0; i < reorderItems.Count; i++)
                        {
                            reorderItems[i].Position = i;
                        }

                        this._view.LogDataOrder.ResetDataOrders(reorderItems);
                        // Assigning the same instance runs the view's LogDataOrder setter again,
                        // so whatever it does to show the model applies to the reordered list.
                        this._view.LogDataOrder = this._view.LogDataOrder;
                        this._view.DataOrder_DataChanged += View_DataOrder_DataChanged;
                        // Same condition that ManageDataOrderDataChanged checks.
                        if (ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.UISyncOrderFilterTableSelection, true, true))
                        {
                            this.OrderMessages();
                            this.NotifyChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Mirror of the move-up handler: the selected entry and the one below it trade places by
        /// Position, then positions are sorted and renumbered from 0.
        /// </summary>
        private void View_GridDataOrder_MoveDown_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (this._view.SelectedDataOrder != null && this._view.LogDataOrder != null)
                {
                    int index = this._view.LogDataOrder.DataOrders.IndexOf(this._view.SelectedDataOrder);
                    // Rejects the last row and a selection not found in the list.
                    if (index >= 0 && (index + 1) < this._view.LogDataOrder.DataOrders.Count)
                    {
                        this._view.DataOrder_DataChanged -= View_DataOrder_DataChanged;

                        this._view.LogDataOrder.DataOrders[index + 1].Position -= 1;
                        this._view.LogDataOrder.DataOrders[index].Position += 1;
                        var reorderItems = this._view.LogDataOrder.DataOrders.OrderBy(d => d.Position).ToList();
                        for (int i = 0; i < reorderItems.Count; i++)
                        {
                            reorderItems[i].Position = i;
                        }

                        this._view.LogDataOrder.ResetDataOrders(reorderItems);
                        this._view.LogDataOrder = this._view.LogDataOrder;
                        this._view.DataOrder_DataChanged += View_DataOrder_DataChanged;
                        if (ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.UISyncOrderFilterTableSelection, true, true))
                        {
                            this.OrderMessages();
                            this.NotifyChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// The data-changed handler is detached while every entry takes the check state. Any
        /// DataChanged the view raises during the loop therefore does not re-sort once per entry,
        /// and ordering runs a single time afterwards.
        /// </summary>
        private void View_CheckAllOrders_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            try
            {
                if (this._view.LogDataOrder.DataOrders.Count > 0)
                {
                    _view.DataOrder_DataChanged -= View_DataOrder_DataChanged;
                    foreach (LogDataOrderEntryModel dataOrder in this._view.LogDataOrder.DataOrders)
                    {
                        dataOrder.Enabled = e.IsChecked;
                    }
                    _view.DataOrder_DataChanged += View_DataOrder_DataChanged;
                    this.ManageDataOrderDataChanged();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// The Yes/No confirmation appears only when more than one order exists. A single order is
        /// deleted without asking.
        /// </summary>
        private void View_DeleteAllOrders_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (this._view.LogDataOrder.DataOrders.Count > 0)
                {
                    bool deleteAll = true;
                    if (_view.LogDataOrder.DataOrders.Count > 1)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlLogDataOrderControlDeleteAllOrders");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblLogDataOrderControlDeleteAllOrders");
                        deleteAll = this._view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes;
                    }
                    if (deleteAll)
                    {
                        // Detached during Clear so the view's change notification does not trigger
                        // ordering. ManageDataOrderDataChanged then runs it once on the empty
                        // list.
                        _view.DataOrder_DataChanged -= View_DataOrder_DataChanged;
                        this._view.LogDataOrder.DataOrders.Clear();
                        _view.DataOrder_DataChanged += View_DataOrder_DataChanged;
                        this.ManageDataOrderDataChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }
        #endregion Events Handling

        #region OnEventRaising
        /// <summary>
        /// Raising methods check for null so that nothing happens when no listener is attached.
        /// </summary>
        protected void OnSearchAndFilterSettings_DragDrop(LibraryDragDropEventArgs e)
        {
            if (this.SearchAndFilterSettings_DragDrop != null)
            {
                this.SearchAndFilterSettings_DragDrop(this, e);
            }
        }

        protected void OnAddOrder_Clicked(object sender, EventArgs e)
        {
            if (this.AddOrder_Clicked != null)
            {
                this.AddOrder_Clicked(sender, e);
            }
        }

        protected void OnOrder_SelectionChanged(object sender, LogDataOrderEventArgs e)
        {
            if (this.Order_SelectionChanged != null)
            {
                this.Order_SelectionChanged(sender, e);
            }
        }
        #endregion OnEventRaising

        #region Private Methods

        /// <summary>
        /// Sends the model in LogDataOrderEventArgs, with this presenter as sender, only when the
        /// sync setting is on.
        /// </summary>
        private void NotifyChanges()
        {
            if (ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.UISyncOrderFilterTableSelection, true, true))
            {
                this.OnOrder_SelectionChanged(this, new LogDataOrderEventArgs(this._view.LogDataOrder));
            }
        }

        /// <summary>
        /// Turns every entry into a DataOrder with GetObjectFromModel and stores the sort result
        /// back in the model. Disabled entries are converted as well, so
        /// HL7MessageOrder.OrderMessages receives them too.
        /// </summary>
        private void OrderMessages()
        {
            try
            {
                List<List<object>> orderingElements;
                List<DataOrder> dataOrders = new List<DataOrder>();
                if (this._view.LogDataOrder != null && this._view.LogDataOrder.ContainsDataOrders)
                {
                    foreach (LogDataOrderEntryModel entryModel in this._view.LogDataOrder.DataOrders)
                    {
                        dataOrders.Add(entryModel.GetObjectFromModel());
                    }
                }
                // The wait icon is shown only when there are messages to sort, and it is hidden
                // under the same condition at the end.
                if (this._view.LogDataOrder.ContainsMessages)
                {
                    string message = ResourceUtil.GetResource(this._resourceManager, "msgLogDataOrderControlOrderMessage");
                    this._view.ShowWaitIcon(message);
                }
                // In low-memory mode no sorting happens. The pointer list is copied over as the
                // selection and RefElements is used as the element table. In the other mode,
                // OrderMessages returns the selected messages and outputs the element table.
                if(!this._view.LogDataOrder.LowMemoryUsageModeEnabled)
                {
                    this._view.LogDataOrder.SelectedMessages = HL7MessageOrder.OrderMessages(dataOrders, this._view.LogDataOrder.Messages, this._view.LogDataOrder.RefElements, this._view.LogDataOrder.SpecificationDefinition, out orderingElements);
                }
                else
                {
                    orderingElements = this._view.LogDataOrder.RefElements;
                    this._view.LogDataOrder.SelectedMessagePointers = this._view.LogDataOrder.MessagePointers;
                }
                // Elements is replaced in both modes, so the view always gets the table that
                // belongs to the chosen mode.
                this._view.LogDataOrder.Elements = orderingElements;
                if (this._view.LogDataOrder.ContainsMessages)
                {
                    this._view.HideWaitIcon();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Builds the sorted union of the message segment names and the specification's segment
        /// keys. For example, names {PID, MSH} with spec keys {MSH, OBR} give MSH, OBR, PID. When
        /// segmentList is null, nothing changes, not even the view's list.
        /// </summary>
        private void UpdateSegmentList(HashSet<string> segmentList, SpecificationDefinition specificationDefinition)
        {
            try
            {
                if (segmentList != null)
                {
                    HashSet<string> aggregateSegmentList = new HashSet<string>(segmentList);
                    if (specificationDefinition != null && specificationDefinition.Segments != null)
                    {
                        foreach (var ss in specificationDefinition.Segments)
                        {
                            aggregateSegmentList.Add(ss.Key);
                        }
                    }
                    _view.SegmentList = aggregateSegmentList.OrderBy(p => p).ToList();
                    // An enabled entry whose segment is missing is disabled and marked
                    // EnabledDisabled, so this pass can re-enable it when the segment appears in a
                    // later list. Entries the user disabled themselves are not marked, so they
                    // stay disabled.
                    if (this._view.LogDataOrder != null && this._view.LogDataOrder.ContainsDataOrders)
                    {
                        foreach (LogDataOrderEntryModel entryModel in this._view.LogDataOrder.DataOrders)
                        {
                            if (entryModel.Enabled && !aggregateSegmentList.Contains(entryModel.Segment))
                            {
                                entryModel.Enabled = false;
                                entryModel.EnabledDisabled = true;
                            }
                            // Runs after the first test. An entry just disabled there still has a
                            // missing segment, so it is not re-enabled in the same pass.
                            if (entryModel.EnabledDisabled && aggregateSegmentList.Contains(entryModel.Segment))
                            {
                                entryModel.Enabled = true;
                                entryModel.EnabledDisabled = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Common path for any change to the orders. When the sync setting is off, the model is
        /// left unsorted and no one is notified.
        /// </summary>
        private void ManageDataOrderDataChanged()
        {
            if (ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.UISyncOrderFilterTableSelection, true, true))
            {
                this.OrderMessages();
                this.NotifyChanges();
            }
        }
        #endregion Private Methods
    }
}
