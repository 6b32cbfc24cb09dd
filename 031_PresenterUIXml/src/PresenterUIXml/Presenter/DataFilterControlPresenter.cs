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
                    _view.DataFilters_Changed += View_DataFilters_Changed;
                    _view.AddDataFilter_Clicked += View_AddDataFilter_Clicked;
                    _view.DeleteDataFilter_Clicked += View_DeleteDataFilter_Clicked;
                    _view.DeleteAllDataFilters_Clicked += View_DeleteAllDataFilters_Clicked;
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
                _view.DataFilters_Changed -= View_DataFilters_Changed;
                _view.AddDataFilter_Clicked -= View_AddDataFilter_Clicked;
                _view.DeleteDataFilter_Clicked -= View_DeleteDataFilter_Clicked;
                _view.DeleteAllDataFilters_Clicked -= View_DeleteAllDataFilters_Clicked;
            }

            _view = null;
        }

        /// <summary>
        /// Raised when the data filters change.
        /// </summary>
        public event EventHandler<EventArgs> DataFilters_Changed;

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
        public bool GetDataFilterMode()
        {
            return _view.AdvancedMode;
        }

        private void View_DataFilters_Changed(object sender, EventArgs e)
        {
            DataFilters_Changed?.Invoke(this, e);
        }

        private void View_AddDataFilter_Clicked(object sender, EventArgs e)
        {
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
            _view.DataFilter.Entries.Clear();
        }
        #endregion
    }
}
