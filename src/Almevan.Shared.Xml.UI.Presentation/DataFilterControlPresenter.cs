using System;
using System.Resources;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the XML data filter control: the XPath criteria messages are filtered with.
    /// </summary>
    public class DataFilterControlPresenter : PresenterBase
    {
        #region Members

        private IDataFilterControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IDataFilterControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.SearchAndFilterSettings_DragDrop += View_SearchAndFilterSettings_DragDrop;
                    _view.DataFilters_Changed += View_DataFilters_Changed;
                    _view.DataFilters_Actions_Needed += View_DataFilters_Actions_Needed;
                    _view.AddDataFilter_Clicked += View_AddDataFilter_Clicked;
                    _view.DeleteDataFilter_Clicked += View_DeleteDataFilter_Clicked;
                    _view.DeleteAllDataFilters_Clicked += View_DeleteAllDataFilters_Clicked;
                    _view.CheckAllDataFilters_Clicked += View_CheckAllDataFilters_Clicked;
                    _view.DataFilter = new DataFilterModel(null);
                    _view.AdvancedMode = false;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of the presenter.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.SearchAndFilterSettings_DragDrop -= View_SearchAndFilterSettings_DragDrop;
                _view.DataFilters_Changed -= View_DataFilters_Changed;
                _view.DataFilters_Actions_Needed -= View_DataFilters_Actions_Needed;
                _view.AddDataFilter_Clicked -= View_AddDataFilter_Clicked;
                _view.DeleteDataFilter_Clicked -= View_DeleteDataFilter_Clicked;
                _view.DeleteAllDataFilters_Clicked -= View_DeleteAllDataFilters_Clicked;
                _view.CheckAllDataFilters_Clicked -= View_CheckAllDataFilters_Clicked;
            }

            _view = null;
        }

        /// <summary>
        /// Raised when the data filters change, with the list of all the data filters.
        /// </summary>
        public event EventHandler<ObjectEventArgs> DataFilters_Changed;

        /// <summary>
        /// Raised when filter settings files are dropped on the control.
        /// </summary>
        public event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;

        /// <summary>
        /// Raised when the grid of the data filters needs the actions of its context menu.
        /// </summary>
        public event EventHandler<GridViewActionsNeededEventArgs> DataFilters_Actions_Needed;

        /// <summary>
        /// Raised when the user asks to add a data filter; when nobody handles it, an empty filter is added.
        /// </summary>
        public event EventHandler<EventArgs> AddDataFilter_Clicked;

        /// <summary>
        /// Raised when the user asks to delete all the data filters; when nobody handles it, they are deleted.
        /// </summary>
        public event EventHandler<EventArgs> DeleteAllDataFilter_Clicked;

        /// <summary>
        /// Adds data filters to the list, or replaces the list with them.
        /// </summary>
        public void AddDataFilters(List<DataFilter> dataFilters, bool replaceExisting)
        {
            if (replaceExisting)
            {
                _view.DataFilter.Entries.Clear();
            }

            if (dataFilters != null)
            {
                foreach (DataFilter dataFilter in dataFilters)
                {
                    _view.DataFilter.Entries.Add(new DataFilterEntryModel(dataFilter));
                }
            }

            DataFilters_Changed?.Invoke(this, new ObjectEventArgs(_view.DataFilter.GetDataFilters()));
        }

        /// <summary>
        /// Selects the entry of a data filter.
        /// </summary>
        public void SelectDataFilter(DataFilter dataFilter)
        {
            DataFilterEntryModel entry = _view.DataFilter.Entries.FirstOrDefault(item => item.DataFilter == dataFilter);

            if (entry != null)
            {
                _view.SelectedDataFilter = entry;
            }
        }

        /// <summary>
        /// Shows data filters, with the profile their XPaths come from.
        /// </summary>
        public void DisplayData(SpecificationDefinitionXml specificationDefinition, List<DataFilter> dataFilters)
        {
            _view.SpecificationDefinition = specificationDefinition;
            _view.DataFilter = new DataFilterModel(dataFilters);
        }

        /// <summary>
        /// Sets the profile the XPaths come from.
        /// </summary>
        public void UpdateSpecificationDefinition(SpecificationDefinitionXml specificationDefinition)
        {
            _view.SpecificationDefinition = specificationDefinition;
        }

        /// <summary>
        /// Returns the enabled data filters.
        /// </summary>
        public List<DataFilter> GetDataFilters()
        {
            return _view.DataFilter != null ? _view.DataFilter.GetDataFilters().Where(entry => entry.Enabled).ToList() : new List<DataFilter>();
        }

        /// <summary>
        /// Switches between the basic and the advanced (parentheses and operators) mode.
        /// </summary>
        public void ChangeDataFilterMode(bool advancedMode)
        {
            _view.AdvancedMode = advancedMode;
        }

        /// <summary>
        /// Whether the advanced mode is on.
        /// </summary>
        public BasicAdvancedMode GetDataFilterMode()
        {
            return _view.AdvancedMode ? BasicAdvancedMode.Advanced : BasicAdvancedMode.Basic;
        }

        private void View_DataFilters_Changed(object sender, EventArgs e)
        {
            DataFilters_Changed?.Invoke(this, new ObjectEventArgs(_view.DataFilter.GetDataFilters()));
        }

        private void View_SearchAndFilterSettings_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            SearchAndFilterSettings_DragDrop?.Invoke(this, e);
        }

        private void View_DataFilters_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            DataFilters_Actions_Needed?.Invoke(this, e);
        }

        private void View_AddDataFilter_Clicked(object sender, EventArgs e)
        {
            if (AddDataFilter_Clicked != null)
            {
                AddDataFilter_Clicked(this, e);
                return;
            }

            DataFilterEntryModel entry = new DataFilterEntryModel(new DataFilter { Enabled = true });
            _view.DataFilter.Entries.Add(entry);
            _view.SelectedDataFilter = entry;
        }

        private void View_DeleteDataFilter_Clicked(object sender, ObjectEventArgs e)
        {
            _view.DataFilter.Entries.Remove(e.Object as DataFilterEntryModel);
        }

        private void View_DeleteAllDataFilters_Clicked(object sender, EventArgs e)
        {
            if (DeleteAllDataFilter_Clicked != null)
            {
                DeleteAllDataFilter_Clicked(this, e);
                return;
            }

            _view.DataFilter.Entries.Clear();
        }

        private void View_CheckAllDataFilters_Clicked(object sender, ObjectEventArgs e)
        {
            foreach (DataFilterEntryModel entry in _view.DataFilter.Entries)
            {
                entry.Enabled = (bool)e.Object;
            }
        }
        #endregion
    }
}
