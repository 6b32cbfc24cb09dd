/*
 * Closes a login help dialog when its OK button is clicked: RegisterView stores the view and
 * subscribes the handler, UnregisterView detaches it, and failures while closing go to
 * ManageException.
 */
using System;
using System.Resources;

namespace Almevan.Shared.UI.Presentation
{
    public class ServerLoginHelpPresenter : PresenterBase
    {
        private IServerLoginHelpView _view;
        private ResourceManager _resourceManager;

        public void RegisterView(IServerLoginHelpView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;

                _view.Ok_Clicked += View_Ok_Clicked;
            }
            catch (Exception Ex)
            {
                ManageException(ErrorType.Operation, Ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    // Removal matches the handler added in RegisterView; exceptions here are
                    // discarded rather than reported.
                    _view.Ok_Clicked -= View_Ok_Clicked;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Closing is the only action on OK, and any failure goes to ManageException rather than
        /// the caller.
        /// </summary>
        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseServerLoginHelp();
            }
            catch (Exception Ex)
            {
                ManageException(ErrorType.Operation, Ex);
            }
        }
    }
}
