using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Presenter of the table detail of the element selected in the profile editor or the comparison report:
    /// the entries of the element's table, edited in place, and the data distribution mode.
    /// </summary>
    public class ElementTableDetailControlPresenter : PresenterBase
    {
        #region Fields

        private IElementTableDetailControlView _view;
        private ResourceManager _resourceManager;
        private TableEntryControlPresenter _tableEntryControlPresenter;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the entries of the displayed table were changed.
        /// </summary>
        public event EventHandler<TableDataChangedEventArgs> Table_DataChanged;

        #endregion

        #region Public methods

        public void RegisterView(IElementTableDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.ShowForAllTriggerEvent_Clicked += View_ShowForAllTriggerEvent_Clicked;
                    _view.ShowForTriggerEventOnly_Clicked += View_ShowForTriggerEventOnly_Clicked;
                }
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.UnexpectedError, exception);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.ShowForAllTriggerEvent_Clicked -= View_ShowForAllTriggerEvent_Clicked;
                    _view.ShowForTriggerEventOnly_Clicked -= View_ShowForTriggerEventOnly_Clicked;
                }
                UnregisterTableEntryControl();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Displays the entries of the element's table (none when the element has no table).
        /// </summary>
        public void DisplayData(ElementTableDetailModel data)
        {
            try
            {
                _view.ElementTableDetail = data;

                var tableMetadata = data != null && data.SpecificationDefinition != null && !string.IsNullOrEmpty(data.TableId)
                    ? data.SpecificationDefinition.GetTableMetadataById(data.TableId)
                    : null;

                UnregisterTableEntryControl();
                if (tableMetadata != null)
                {
                    if (_tableEntryControlPresenter == null)
                    {
                        _tableEntryControlPresenter = _view.ShowTableEntryControl();
                    }
                    _tableEntryControlPresenter.DisplayData(new TableModel(tableMetadata, data.SpecificationDefinition.TableLibrary, data.IsReadOnly));
                    _tableEntryControlPresenter.Table_DataChanged += TableEntryControlPresenter_Table_DataChanged;
                }
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.UnexpectedError, exception);
            }
        }

        #endregion

        #region Event handlers

        private void TableEntryControlPresenter_Table_DataChanged(object sender, TableDataChangedEventArgs e)
        {
            Table_DataChanged?.Invoke(this, e);
        }

        private void View_ShowForAllTriggerEvent_Clicked(object sender, EventArgs e)
        {
            _view.FieldDataDistributionMode = FieldDataDistributionMode.AllTriggerEvent;
        }

        private void View_ShowForTriggerEventOnly_Clicked(object sender, EventArgs e)
        {
            _view.FieldDataDistributionMode = FieldDataDistributionMode.SpecificTriggerEvent;
        }

        #endregion

        #region Private methods

        private void UnregisterTableEntryControl()
        {
            if (_tableEntryControlPresenter != null)
            {
                _tableEntryControlPresenter.Table_DataChanged -= TableEntryControlPresenter_Table_DataChanged;
            }
        }

        #endregion
    }
}
