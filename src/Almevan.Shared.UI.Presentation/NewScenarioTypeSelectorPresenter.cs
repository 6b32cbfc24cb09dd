/*
 * Runs a small dialog for choosing the type of a new scenario and reports the outcome through the
 * Closed event. OK reads the chosen type from the view, closes the form and raises Closed carrying
 * that type. Cancel, or closing the parent form by any other means, raises Closed with null
 * arguments, so listeners must treat null as "no choice". The OK and Cancel paths unsubscribe from
 * the form's closing notification before closing the form, so Closed is raised only once per
 * dialog.
 */
using Almevan.Shared.Service;
using Almevan.Shared.Util;
using System;

namespace Almevan.Shared.UI.Presentation {
    public class NewScenarioTypeSelectorPresenter : PresenterBase {
        private INewScenarioTypeSelectorControlView _view;
        private System.Resources.ResourceManager _resourceManager;

        public event EventHandler<NewScenarioTypeEventArgs> Closed;

        public void RegisterView(INewScenarioTypeSelectorControlView view, System.Resources.ResourceManager resourceManager) {
            try {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered) {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.OK_Clicked += View_OK_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;
                    _view.ParentForm_Closing += View_ParentForm_Closing;
                }
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        public void UnregisterView() {
            try {
                if (_view != null) {
                    _view.ParentForm_Closing -= View_ParentForm_Closing;
                    _view.OK_Clicked -= View_OK_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                }
            }
            catch { }
        }

        /// <summary>
        /// The type is read before CloseForm, while the view still holds the selection.
        /// </summary>
        private void View_OK_Clicked(object sender, EventArgs e) {
            try {
                var newScenarioType = _view.NewScenarioType;

                // Detached first so that, if CloseForm raises ParentForm_Closing, Closed is not
                // raised a second time with null.
                _view.ParentForm_Closing -= View_ParentForm_Closing;
                _view.CloseForm();

                OnClosed(this, new NewScenarioTypeEventArgs(newScenarioType));
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e) {
            try {
                _view.ParentForm_Closing -= View_ParentForm_Closing;
                _view.CloseForm();

                // Null arguments signal that no type was chosen.
                OnClosed(this, null);
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        /// <summary>
        /// Covers closes that bypass OK and Cancel; it reports no choice.
        /// </summary>
        private void View_ParentForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                OnClosed(this, null);
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        protected void OnClosed(object sender, NewScenarioTypeEventArgs e) {
            if (Closed != null) {
                Closed(sender, e);
            }
        }
    }
}
