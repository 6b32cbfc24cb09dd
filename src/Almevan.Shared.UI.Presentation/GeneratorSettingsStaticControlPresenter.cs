/*
 * Connects a static-value generator settings view to the rest of the application. Property changes
 * raised by the view are re-raised, with the same sender and arguments, as this presenter's
 * GeneratorSettings_PropertyChanged event. DisplayData assigns the model shown by the view and
 * RefreshDisplay asks the view to reset its binding. Call RegisterView before the other methods,
 * since each of them reads the stored view.
 */
using Almevan.Shared.Util;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation {
    public class GeneratorSettingsStaticControlPresenter : PresenterBase {
        private IGeneratorSettingsStaticControlView _view;
        private System.Resources.ResourceManager _resourceManager;

        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

        /// <summary>
        /// Keeps the view and subscribes to it only when the base registration succeeded, as
        /// reported by IsViewRegistered.
        /// </summary>
        public void RegisterView(IGeneratorSettingsStaticControlView view, System.Resources.ResourceManager resourceManager) {
            try {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered) {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.GeneratorSettings_PropertyChanged += View_GeneratorSettings_PropertyChanged;
                }
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        /// <summary>
        /// Removes the forwarding subscription and ignores any error, so teardown does not fail.
        /// </summary>
        public void UnregisterView() {
            try {
                if (_view != null) {
                    _view.GeneratorSettings_PropertyChanged -= View_GeneratorSettings_PropertyChanged;
                }
            }
            catch { }
        }

        public void DisplayData(GeneratorSettingsStaticModel data) {
            try {
                _view.GeneratorSettings = data;
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        public void RefreshDisplay() {
            try {
                _view.ResetBinding();
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        /// <summary>
        /// Forwards the view's own sender rather than this presenter.
        /// </summary>
        private void View_GeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            try {
                OnGeneratorSettings_PropertyChanged(sender, e);
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        protected void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (GeneratorSettings_PropertyChanged != null) {
                GeneratorSettings_PropertyChanged(sender, e);
            }
        }
    }
}
