/*
 * Relays the data-set control's Actions_Needed event to this presenter's own subscribers, passing
 * the same argument object but naming the presenter as sender. RegisterView subscribes to the view
 * only when base registration succeeds, and DisplayData hands a data set to the view. DisplayData
 * needs RegisterView to have set the view first; otherwise the null view raises an exception that
 * reaches ManageException.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// DataSetControl Presenter
    /// </summary>
    public class DataSetControlPresenter : PresenterBase
    {
        #region Members

        private IDataSetControlView _view;
        private System.Resources.ResourceManager _resourceManager;

        #endregion

        #region Events

        #region Actions_Needed
        /// <summary>
        /// Occurs when some actions are needed.
        /// </summary>
        public event EventHandler<GridViewActionsNeededEventArgs> Actions_Needed;
        #endregion

        #endregion
        
        #region Registration

        #region RegisterView
        /// <summary>
        /// Register the view
        /// </summary>
        /// <param name="view"></param>
        /// <param name="resourceManager"></param>
        public void RegisterView(IDataSetControlView view, System.Resources.ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // This is the only view event consumed; it feeds View_Actions_Needed.
                    _view.Actions_Needed += View_Actions_Needed;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region UnregisterView
        /// <summary>
        /// UnRegister the view
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                }
            }

            catch (Exception)
            {
            }
        }
        #endregion

        #endregion

        #region Event Consumers

        #region View_Actions_Needed
        /// <summary>
        /// Manage the Actions_Needed event from the view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            // The view's argument object is passed on unchanged, so whatever subscribers put into
            // it is visible to the view that raised it.
            OnActions_Needed(e);
        }
        #endregion

        #endregion

        #region Event Publisher

        #region OnActions_Needed
        /// <summary>
        /// Triggers the Actions_Needed event
        /// </summary>
        /// <param name="e"></param>
        protected void OnActions_Needed(GridViewActionsNeededEventArgs e)
        {
            // With no subscribers the event is simply dropped.
            if (Actions_Needed != null)
            {
                Actions_Needed(this, e);
            }
        }
        #endregion

        #endregion

        #region Public Methods

        #region DataSetControl

        /// <summary>
        /// Display the data
        /// </summary>
        /// <param name="dataSet"></param>
        public void DisplayData(CxDataSet dataSet)
        {
            try
            {
                // The data set is passed to the view as-is; null is not filtered here.
                _view.DataSet = dataSet;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #endregion
    }
}
