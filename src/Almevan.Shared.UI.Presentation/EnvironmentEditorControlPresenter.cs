/*
 * Presenter for an environment editor control: after RegisterView stores the view and wires its
 * handlers, DisplayData hands the view a model, and the handlers then edit that model's
 * Environments collection in place. Deleting one environment removes it directly, while clearing
 * all asks for confirmation when more than one exists. Quitting converts the model back to
 * DevelopmentEnvironment entities only when the dialog result is OK, closes the control and raises
 * Closed with that result, or with null for any other result. Generator setting changes are
 * relayed unchanged through GeneratorSettings_PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

using Almevan.Shared.Util;
using Almevan.Shared.Entity;

namespace Almevan.Shared.UI.Presentation
{
    public class EnvironmentEditorControlPresenter : PresenterBase
    {
        #region Events
        public EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        /// <summary>
        /// The payload's Object is null when the editor closed with anything other than
        /// DialogResult.OK, so null means the edits were not accepted.
        /// </summary>
        public EventHandler<ObjectEventArgs<IEnumerable<DevelopmentEnvironment>>> Closed;
        #endregion

        #region Fields
        private IEnvironmentEditorControlView _view;
        private ResourceManager _resourceManager;
        #endregion

        #region public methods
        #region RegisterView
        public void RegisterView(IEnvironmentEditorControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _resourceManager = resourceManager;
                    _view = view;

                    // events sub
                    _view.GeneratorSettings_PropertyChanged += View_GeneratorSettings_PropertyChanged;
                    _view.Quit_Clicked += View_Quit_Clicked;
                    _view.DeleteEnvironment_Clicked += View_DeleteEnvironment_Clicked;
                    _view.DeleteEnvironments_Clicked += View_DeleteEnvironments_Clicked;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region UnregisterView
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    // events unsub
                    _view.GeneratorSettings_PropertyChanged -= View_GeneratorSettings_PropertyChanged;
                    _view.Quit_Clicked -= View_Quit_Clicked;
                    _view.DeleteEnvironment_Clicked -= View_DeleteEnvironment_Clicked;
                    _view.DeleteEnvironments_Clicked -= View_DeleteEnvironments_Clicked;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region DisplayData
        /// <summary>
        /// Must follow a successful RegisterView; while _view is still null the assignment throws,
        /// and the exception goes to ManageException.
        /// </summary>
        public void DisplayData(EnvironmentEditorControlModel environmentEditor)
        {
            try
            {
                _view.EnvironmentEditor = environmentEditor;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion
        #endregion

        #region private methods
        #region View_GeneratorSettings_PropertyChanged
        private void View_GeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                OnGeneratorSettings_PropertyChanged(sender, e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region View_Quit_Clicked
        private void View_Quit_Clicked(object sender, QuitClickedEventArgs e)
        {
            try
            {
                // The result is built from the model first, then the control is closed, then
                // Closed is raised; any result other than OK, such as Cancel, yields a null
                // payload without calling GetObjectFromModel.
                var data = new ObjectEventArgs<IEnumerable<DevelopmentEnvironment>>(e.DialogResult == DialogResult.OK ? _view.EnvironmentEditor.GetObjectFromModel() : null);
                _view.CloseEnvironmentEditorControl();
                OnClosed(data);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region View_DeleteEnvironments_Clicked
        private void View_DeleteEnvironments_Clicked(object sender, EventArgs e)
        {
            try
            {
                // An empty list is left as it is, with no prompt.
                if (_view.EnvironmentEditor.Environments.Count > 0)
                {
                    var delete = true;
                    // A single environment is cleared without a question; only two or more trigger
                    // the yes/no prompt, so with three environments and a No answer the list stays
                    // at three.
                    if (_view.EnvironmentEditor.Environments.Count > 1)
                    {
                        // Title and message come from resource keys through the ResourceManager
                        // stored by RegisterView.
                        string title = _resourceManager.GetResource("ttlEnvironmentEditorEditorDeleteAllEnvironment");
                        string message = _resourceManager.GetResource("lblEnvironmentEditorDeleteAllEnvironment");
                        delete = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes;
                    }
                    if (delete)
                    {
                        _view.EnvironmentEditor.Environments.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region View_DeleteEnvironment_Clicked
        private void View_DeleteEnvironment_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // The as cast yields null when the payload is not a DevelopmentEnvironmentModel,
                // and that null is what gets passed to Remove.
                _view.EnvironmentEditor.Environments.Remove(e.Object as DevelopmentEnvironmentModel);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region Event raising
        #region OnClosed
        private void OnClosed(ObjectEventArgs<IEnumerable<DevelopmentEnvironment>> environments)
        {
            // The presenter itself is the sender here, unlike the relayed property-change event.
            Closed?.Invoke(this, environments);
        }
        #endregion

        #region OnGeneratorSettings_PropertyChanged
        private void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Passes on the sender received from the view rather than this presenter.
            GeneratorSettings_PropertyChanged?.Invoke(sender, e);
        }
        #endregion
        #endregion
        #endregion
    }
}
