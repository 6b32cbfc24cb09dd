/*
 * Keeps the rows of the message editor's data filter panel in the view's DataFilterModel and
 * reports them to the owner as a list of DataFilter objects. The owner fills the rows with
 * AddDataFilters, reads them with GetDataFilters, and sets the specification whose segments new
 * rows start from with UpdateSpecificationDefinition. ChangeFilteringMode switches between basic
 * and advanced mode. Most of these work on the model the view receives in RegisterView. Grid
 * changes from the view become DataFilters_Changed, while drops and action requests are forwarded
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Presenter of the data filter panel of the message editor: keeps the filter rows and tells the editor the filters to apply.
    /// </summary>
    public class DataFilterControlPresenter : PresenterBase
    {
        #region Members

        private IDataFilterControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Events

        public event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;

        /// <summary>
        /// Occurs when the filters change; the value is the list of the filters.
        /// </summary>
        public event EventHandler<ObjectEventArgs> DataFilters_Changed;

        /// <summary>
        /// Occurs when the filter grid is right-clicked: the actions added are its menu.
        /// </summary>
        public event EventHandler<GridViewActionsNeededEventArgs> DataFilters_Actions_Needed;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the question asked before all the filters are deleted; null asks the log data filter's.
        /// </summary>
        public QuestionMessage DeleteAllQuestion { get; set; }

        #endregion

        #region Methods

        public void RegisterView(IDataFilterControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    // Each registration gives the view a new DataFilterModel, which every later
                    // method reads back through the view.
                    _view.DataFilter = new DataFilterModel();
                    _view.SearchAndFilterSettings_DragDrop += View_SearchAndFilterSettings_DragDrop;
                    _view.DataFilters_Changed += View_DataFilters_Changed;
                    _view.DataFilters_Actions_Needed += View_DataFilters_Actions_Needed;
                    _view.AddDataFilter_Clicked += View_AddDataFilter_Clicked;
                    _view.CheckAllDataFilters_Clicked += View_CheckAllDataFilters_Clicked;
                    _view.DeleteDataFilter_Clicked += View_DeleteDataFilter_Clicked;
                    _view.DeleteAllDataFilters_Clicked += View_DeleteAllDataFilters_Clicked;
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
                _view.DataFilters_Changed -= View_DataFilters_Changed;
                _view.DataFilters_Actions_Needed -= View_DataFilters_Actions_Needed;
                _view.AddDataFilter_Clicked -= View_AddDataFilter_Clicked;
                _view.CheckAllDataFilters_Clicked -= View_CheckAllDataFilters_Clicked;
                _view.DeleteDataFilter_Clicked -= View_DeleteDataFilter_Clicked;
                _view.DeleteAllDataFilters_Clicked -= View_DeleteAllDataFilters_Clicked;
            }
        }

        /// <summary>
        /// Adds filters to the panel.
        /// </summary>
        /// <param name="dataFilters">Filters to add, or null.</param>
        /// <param name="clear">True to remove the present filters first.</param>
        public void AddDataFilters(List<DataFilter> dataFilters, bool clear)
        {
            var entries = _view.DataFilter.Entries;
            // Events are off while rows are removed and added, so the grid and listeners are not
            // notified for each row. ResetBindings then raises one reset for the whole batch, so
            // adding five filters gives one notification instead of five.
            entries.RaiseListChangedEvents = false;
            if (clear)
            {
                entries.Clear();
            }
            // A null list adds nothing, so AddDataFilters(null, true) only empties the panel.
            if (dataFilters != null)
            {
                foreach (var dataFilter in dataFilters)
                {
                    entries.Add(new LogDataFilterEntryModel(dataFilter));
                }
            }
            entries.RaiseListChangedEvents = true;
            entries.ResetBindings();
        }

        /// <summary>
        /// Gets the filters of the panel.
        /// </summary>
        /// <returns>Filters.</returns>
        public List<DataFilter> GetDataFilters()
        {
            // Converts each row back with GetObjectFromModel, in grid order; without a view or a
            // model the result is an empty list, not null.
            return _view != null && _view.DataFilter != null ? _view.DataFilter.Entries.Select(entry => entry.GetObjectFromModel()).ToList() : new List<DataFilter>();
        }

        /// <summary>
        /// Changes the specification the filters refer to.
        /// </summary>
        /// <param name="specificationDefinition">Specification.</param>
        public void UpdateSpecificationDefinition(SpecificationDefinition specificationDefinition)
        {
            if (_view != null && _view.DataFilter != null)
            {
                _view.DataFilter.SpecificationDefinition = specificationDefinition;
                // The segment names follow the specification's segment keys, and an empty set
                // replaces them when the specification is null, so rows added afterwards start
                // with a null segment.
                _view.DataFilter.SegmentNames = specificationDefinition != null ? new HashSet<string>(specificationDefinition.Segments.Keys) : new HashSet<string>();
            }
        }

        /// <summary>
        /// Changes the filtering mode of the panel; the advanced mode is refused while a filter uses its settings.
        /// </summary>
        /// <param name="mode">New mode.</param>
        /// <returns>True if the mode changed.</returns>
        public bool ChangeFilteringMode(BasicAdvancedMode mode)
        {
            // Only a switch to Basic is checked, and it is refused while any filter reports
            // advanced settings; any other mode is applied without a check.
            if (mode == BasicAdvancedMode.Basic && GetDataFilters().Any(filter => filter.ContainsAdvancedSettings))
            {
                return false;
            }
            _view.Mode = mode;
            return true;
        }

        private void OnDataFilters_Changed()
        {
            // The event carries a newly built list of the filters, so listeners get DataFilter
            // objects rather than the grid rows.
            DataFilters_Changed?.Invoke(this, new ObjectEventArgs(GetDataFilters()));
        }

        #endregion

        #region View events

        private void View_SearchAndFilterSettings_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            SearchAndFilterSettings_DragDrop?.Invoke(this, e);
        }

        private void View_DataFilters_Changed(object sender, ListChangedEventArgs e)
        {
            try
            {
                // Exceptions thrown while building the filters or by listeners are reported as
                // functional errors instead of reaching the view.
                OnDataFilters_Changed();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        private void View_DataFilters_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            DataFilters_Actions_Needed?.Invoke(this, e);
        }

        private void View_AddDataFilter_Clicked(object sender, EventArgs e)
        {
            // The new row takes one of the known segment names, or an empty string when no names
            // were ever set; HashSet enumeration order is not defined, so which name comes first
            // is not fixed.
            _view.DataFilter.Entries.Add(new LogDataFilterEntryModel { Segment = _view.DataFilter.SegmentNames != null ? _view.DataFilter.SegmentNames.FirstOrDefault() : string.Empty });
        }

        private void View_CheckAllDataFilters_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            var entries = _view.DataFilter.Entries;
            // As in AddDataFilters, row events are suspended while Enabled changes on each row,
            // and one reset is raised at the end.
            entries.RaiseListChangedEvents = false;
            foreach (var entry in entries)
            {
                entry.Enabled = e.IsChecked;
            }
            entries.RaiseListChangedEvents = true;
            entries.ResetBindings();
        }

        private void View_DeleteDataFilter_Clicked(object sender, ObjectEventArgs e)
        {
            // Anything that is not a filter row is ignored.
            var entry = e.Object as LogDataFilterEntryModel;
            if (entry != null)
            {
                _view.DataFilter.Entries.Remove(entry);
            }
        }

        private void View_DeleteAllDataFilters_Clicked(object sender, EventArgs e)
        {
            // Confirmation is asked only when more than one row exists; with zero or one row the
            // list is cleared directly.
            if (_view.DataFilter.Entries.Count > 1)
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlLogDataFilterControlDeleteAllFilters");
                string message = ResourceUtil.GetResource(_resourceManager, "lblLogDataFilterControlDeleteAllFilters");
                // A DeleteAllQuestion set by the owner replaces the question built from the
                // resources; any answer other than Yes leaves the rows untouched.
                if (_view.ShowQuestion(DeleteAllQuestion ?? new QuestionMessage(title, message, MessageBoxButton.YesNo)) != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }
            }

            _view.DataFilter.Entries.Clear();
        }

        #endregion
    }
}
