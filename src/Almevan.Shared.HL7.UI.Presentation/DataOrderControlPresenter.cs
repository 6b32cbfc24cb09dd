/*
 * Connects the data order panel to the rest of the editor. RegisterView gives the view a new
 * DataOrderModel and subscribes to its events, and the click handlers then edit that model's
 * Entries list directly. List changes coming back from the view become DataOrders_Changed, which
 * carries a fresh copy of every order, while drag-drops are passed on unchanged. AddDataOrders and
 * the click handlers read the view's model without checks, so RegisterView must have run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Presenter of the data order panel of the message editor: keeps the order rows and tells the editor the orders to apply.
    /// </summary>
    public class DataOrderControlPresenter : PresenterBase
    {
        #region Members

        /// <summary>
        /// Set only once the base registration succeeds, and kept after UnregisterView, so
        /// GetDataOrders still reads the last view.
        /// </summary>
        private IDataOrderControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Events

        public event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;

        /// <summary>
        /// Occurs when the orders change; the value is the list of the orders.
        /// </summary>
        public event EventHandler<ObjectEventArgs> DataOrders_Changed;

        #endregion

        #region Methods

        public void RegisterView(IDataOrderControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base class decides whether the view is accepted; the fields and handlers
                // below are wired only when IsViewRegistered reports that it was.
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    // Each registration starts from a new, empty model, so rows from an earlier
                    // view are not carried over.
                    _view.DataOrder = new DataOrderModel();
                    _view.SearchAndFilterSettings_DragDrop += View_SearchAndFilterSettings_DragDrop;
                    _view.DataOrders_Changed += View_DataOrders_Changed;
                    _view.AddDataOrder_Clicked += View_AddDataOrder_Clicked;
                    _view.CheckAllDataOrders_Clicked += View_CheckAllDataOrders_Clicked;
                    _view.DeleteDataOrder_Clicked += View_DeleteDataOrder_Clicked;
                    _view.DeleteAllDataOrders_Clicked += View_DeleteAllDataOrders_Clicked;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Stops listening to the view.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.SearchAndFilterSettings_DragDrop -= View_SearchAndFilterSettings_DragDrop;
                _view.DataOrders_Changed -= View_DataOrders_Changed;
                _view.AddDataOrder_Clicked -= View_AddDataOrder_Clicked;
                _view.CheckAllDataOrders_Clicked -= View_CheckAllDataOrders_Clicked;
                _view.DeleteDataOrder_Clicked -= View_DeleteDataOrder_Clicked;
                _view.DeleteAllDataOrders_Clicked -= View_DeleteAllDataOrders_Clicked;
            }
        }

        /// <summary>
        /// Adds orders to the panel.
        /// </summary>
        /// <param name="dataOrders">Orders to add, or null.</param>
        /// <param name="clear">True to remove the present orders first.</param>
        public void AddDataOrders(List<DataOrder> dataOrders, bool clear)
        {
            var entries = _view.DataOrder.Entries;
            // Suspends per-row notifications so a bulk load raises one Reset through ResetBindings
            // below instead of one ListChanged per added row.
            entries.RaiseListChangedEvents = false;
            if (clear)
            {
                // Clear also runs with events suspended, so clearing and reloading show up as a
                // single change.
                entries.Clear();
            }
            if (dataOrders != null)
            {
                foreach (var dataOrder in dataOrders)
                {
                    entries.Add(new LogDataOrderEntryModel(dataOrder));
                }
            }
            entries.RaiseListChangedEvents = true;
            entries.ResetBindings();
        }

        /// <summary>
        /// Gets the orders of the panel.
        /// </summary>
        /// <returns>Orders.</returns>
        public List<DataOrder> GetDataOrders()
        {
            // Returns an empty list rather than null when no view or model is set; otherwise it
            // returns a new list built from each entry in display order, which callers can keep
            // while the rows change.
            return _view != null && _view.DataOrder != null ? _view.DataOrder.Entries.Select(entry => entry.GetObjectFromModel()).ToList() : new List<DataOrder>();
        }

        /// <summary>
        /// Changes the specification the orders refer to.
        /// </summary>
        /// <param name="specificationDefinition">Specification.</param>
        public void UpdateSpecificationDefinition(SpecificationDefinition specificationDefinition)
        {
            if (_view != null && _view.DataOrder != null)
            {
                _view.DataOrder.SpecificationDefinition = specificationDefinition;
                // Rebuilds the available segment names from the keys of the specification's
                // Segments; a null specification gives an empty set rather than null. Rows already
                // present keep their segment.
                _view.DataOrder.SegmentNames = specificationDefinition != null ? new HashSet<string>(specificationDefinition.Segments.Keys) : new HashSet<string>();
            }
        }

        private void OnDataOrders_Changed()
        {
            // Sends the whole current list instead of the ListChangedEventArgs, so listeners
            // replace their orders rather than apply a delta.
            DataOrders_Changed?.Invoke(this, new ObjectEventArgs(GetDataOrders()));
        }

        #endregion

        #region View events

        private void View_SearchAndFilterSettings_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            SearchAndFilterSettings_DragDrop?.Invoke(this, e);
        }

        private void View_DataOrders_Changed(object sender, ListChangedEventArgs e)
        {
            try
            {
                // Failures while building or handling the list go to ManageException so they do
                // not escape into the view's event.
                OnDataOrders_Changed();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        private void View_AddDataOrder_Clicked(object sender, EventArgs e)
        {
            // The new row takes whichever name the segment set enumerates first; an empty set
            // gives null and a missing set gives an empty string.
            _view.DataOrder.Entries.Add(new LogDataOrderEntryModel { Segment = _view.DataOrder.SegmentNames != null ? _view.DataOrder.SegmentNames.FirstOrDefault() : string.Empty });
        }

        private void View_CheckAllDataOrders_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            var entries = _view.DataOrder.Entries;
            entries.RaiseListChangedEvents = false;
            foreach (var entry in entries)
            {
                // Rows change with notifications suspended; the single ResetBindings afterwards
                // refreshes the bound list and raises one change.
                entry.Enabled = e.IsChecked;
            }
            entries.RaiseListChangedEvents = true;
            entries.ResetBindings();
        }

        private void View_DeleteDataOrder_Clicked(object sender, ObjectEventArgs e)
        {
            // Anything other than a LogDataOrderEntryModel, including null, is ignored.
            var entry = e.Object as LogDataOrderEntryModel;
            if (entry != null)
            {
                _view.DataOrder.Entries.Remove(entry);
            }
        }

        private void View_DeleteAllDataOrders_Clicked(object sender, EventArgs e)
        {
            _view.DataOrder.Entries.Clear();
        }

        #endregion
    }
}
