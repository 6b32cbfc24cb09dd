using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Handles the business parts of a view that shows one model of a channel (summary, source, destination, translator):
    /// registers the view and hands it the model.
    /// </summary>
    public abstract class ModelControlPresenter<TView, TModel> : PresenterBase
        where TView : class, IBaseView
    {
        #region Members

        private TView _view = null;

        #endregion

        #region View

        /// <summary>
        /// Registers a view for this presenter.
        /// </summary>
        /// <param name="view">The view to be registered with this presenter.</param>
        /// <param name="resourceManager">The resource manager used by the view.</param>
        public void RegisterView(TView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of this presenter.
        /// </summary>
        public void UnregisterView()
        {
            _view = null;
        }

        /// <summary>
        /// Shows the data of the model in the view.
        /// </summary>
        public void DisplayData(TModel data)
        {
            try
            {
                ShowData(_view, data);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Hands the model to the view.
        /// </summary>
        protected abstract void ShowData(TView view, TModel data);

        #endregion
    }
}
