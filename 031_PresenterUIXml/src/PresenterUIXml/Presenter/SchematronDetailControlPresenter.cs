using System;
using System.Resources;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the Schematron detail control.
    /// </summary>
    public class SchematronDetailControlPresenter : PresenterBase
    {
        #region Members

        private ISchematronDetailControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(ISchematronDetailControlView view, ResourceManager resourceManager)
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
        /// Unregisters the view of the presenter.
        /// </summary>
        public void UnregisterView()
        {
            _view = null;
        }

        /// <summary>
        /// Shows a Schematron.
        /// </summary>
        public void DisplayData(SchematronDetailModel data, bool isReadOnly)
        {
            _view.SchematronDetail = data;
            _view.IsReadOnly = isReadOnly;
        }
        #endregion
    }
}
