/*
 * Fills an About box view from an AboutBoxModel and the names of the found modules, then answers
 * the view's two buttons by closing the box or opening registration. RegisterView subscribes the
 * handlers that UnregisterView detaches. Errors during registration and in the handlers are passed
 * to ManageException as dialog errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Presenter of the About box: shows the application's information and the licensed modules,
    /// and opens the registration to enter a licence key.
    /// </summary>
    public class AboutBoxPresenter : PresenterBase
    {
        #region Variables

        private readonly AboutBoxModel _data;
        /// <summary>
        /// Set in RegisterView and used by both handlers; UnregisterView does not clear it.
        /// </summary>
        private IAboutBoxView _view;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutBoxPresenter"/> class.
        /// </summary>
        /// <param name="data">The information shown.</param>
        public AboutBoxPresenter(AboutBoxModel data)
        {
            _data = data;
        }

        #endregion

        #region Methods

        public void RegisterView(IAboutBoxView view, ResourceManager resourceManager)
        {
            try
            {
                // If the base registration or any later step throws, the catch skips every
                // remaining step, so the view may end up with no handlers or no data.
                base.RegisterView(view, resourceManager);
                _view = view;

                _view.Ok_Clicked += View_Ok_Clicked;
                _view.EnterLicenseKey_Clicked += View_EnterLicenseKey_Clicked;

                _view.AboutInfo = _data;
                _view.EnterLicenseKeyEnabled = true;

                // The connector list is disabled when no module is found: zero modules give an
                // empty list, so ConnectorEnabled is false.
                List<string> connectors = RegistrationUtil.FindModules().Select(module => module.Name).ToList();
                _view.Connectors = connectors;
                _view.ConnectorEnabled = connectors.Count > 0;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        public void UnregisterView()
        {
            // Skips detaching when RegisterView was never called or threw before storing the view.
            if (_view != null)
            {
                _view.Ok_Clicked -= View_Ok_Clicked;
                _view.EnterLicenseKey_Clicked -= View_EnterLicenseKey_Clicked;
            }
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Closing goes through the view rather than the presenter, so the view decides how the box
        /// is dismissed.
        /// </summary>
        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseAboutBox();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_EnterLicenseKey_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.ShowRegistration();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        #endregion
    }
}
