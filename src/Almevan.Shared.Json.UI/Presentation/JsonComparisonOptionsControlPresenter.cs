using System;
using System.Resources;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Json.UI.Presentation
{
    /// <summary>
    /// Presenter of the JSON comparison options dialog.
    /// </summary>
    public class JsonComparisonOptionsControlPresenter : PresenterBase
    {
        #region Members

        private IJsonComparisonOptionsControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the dialog is closed.
        /// </summary>
        public event EventHandler<EventArgs> Closed;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IJsonComparisonOptionsControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Unregisters the view when the dialog is closed.
        /// </summary>
        public void UnregisterView()
        {
            _view = null;
            Closed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows the options to edit.
        /// </summary>
        public void DisplayData(JsonComparisonOptionsModel data)
        {
            _view.Data = data;
        }

        #endregion
    }
}
