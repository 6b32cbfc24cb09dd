/*
 * Presenter for a gap settings dialog: DisplayData sets the given gap analysis options on the
 * view, and the view's Ok and Cancel clicks are raised again as this presenter's own events.
 * RegisterView attaches the two view handlers only once the base registration reports the view as
 * registered, and UnregisterView removes them again. Subscribers see this presenter as the sender
 * and receive the view's event arguments unchanged, so an Ok subscriber reads the result from the
 * object the view placed in ObjectEventArgs.
 */
using System;
using System.Resources;
using Almevan.CloakXml.Shared.Presentation;
using Almevan.Connectors.HL7.Util;
using Almevan.PinpointXml.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Test.Shared.Presentation;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    public class ConfigureGapSettingsPresenter : PresenterBase
    {
        private IConfigureGapSettingsView _view;
        private ResourceManager _resourceManager;


        public void RegisterView(IConfigureGapSettingsView view, ResourceManager resource)
        {
            try
            {
                base.RegisterView(view, resource);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resource;

                    _view.Cancel_Clicked += View_Cancel_Clicked;
                    _view.Ok_Clicked += View_Ok_Clicked;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presentation, ex);
            }
        }

        /// <summary>
        /// A view that was never stored is skipped, and any exception while detaching is swallowed.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                    _view.Ok_Clicked -= View_Ok_Clicked;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Needs a registered view; without one, the resulting exception goes to ManageException.
        /// </summary>
        public void DisplayData(GapAnalysisOptions gapAnalysisOptions)
        {
            try
            {
                _view.GapAnalysisOptions = gapAnalysisOptions;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presentation, ex);
            }
        }

        #region Handlers

        private void View_Ok_Clicked(object sender, ObjectEventArgs e)
        {
            OnOk_Clicked(this, e);
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            OnCancel_Clicked(this, e);
        }
        #endregion

        #region Events
        public event EventHandler<ObjectEventArgs> Ok_Clicked;
        /// <summary>
        /// Raises with the sender it is given. The view handlers above pass this presenter, so
        /// subscribers see the presenter as sender.
        /// </summary>
        protected void OnOk_Clicked(object sender, ObjectEventArgs e)
        {
            if (Ok_Clicked != null)
            {
                Ok_Clicked(sender, e);
            }
        }

        public event EventHandler<EventArgs> Cancel_Clicked;
        /// <summary>
        /// Passes the given sender on as well, which the Cancel handler above sets to this
        /// presenter.
        /// </summary>
        protected void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (Cancel_Clicked != null)
            {
                Cancel_Clicked(sender, e);
            }
        }
        #endregion
    }
}
