/*
 * Mediates between a view that edits a list of environment values and the code that owns the
 * settings model. DisplayData hands the model to the view. The presenter then listens to the
 * view's property-change, delete-one and delete-all events, edits the model's Values collection
 * directly, and relays property changes outward through GeneratorSettings_PropertyChanged.
 * RegisterView must precede the other calls, and UnregisterView removes the same three handlers it
 * added. Handler exceptions are passed to ManageException as critical.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

using Almevan.Shared.Util;


namespace Almevan.Shared.UI.Presentation
{
    public class GeneratorSettingsEnvironmentVariableControlPresenter : PresenterBase
    {
        #region Events
        /// <summary>
        /// Re-raised for every property change the view reports, keeping the view's original
        /// sender.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        #endregion

        #region Fields
        private IGeneratorSettingsEnvironmentVariableControlView _view;
        private ResourceManager _resourceManager;
        #endregion

        #region public methods
        #region RegisterView
        public void RegisterView(IGeneratorSettingsEnvironmentVariableControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                // Handlers are attached only when base registration succeeded, leaving _view unset
                // otherwise.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.GeneratorSettings_PropertyChanged += View_GeneratorSettings_PropertyChanged;
                    _view.GeneratorSettings_DeleteAllEnvironmentValues_Clicked += View_GeneratorSettings_DeleteAllEnvironmentValues_Clicked;
                    _view.GeneratorSettings_DeleteEnvironmentValue_Clicked += View_GeneratorSettings_DeleteEnvironmentValue_Clicked;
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
            // Any exception while detaching is swallowed, so unregistering does not throw; if
            // RegisterView never succeeded, _view is null and nothing is detached.
            try
            {
                if (_view != null)
                {
                    _view.GeneratorSettings_PropertyChanged -= View_GeneratorSettings_PropertyChanged;
                    _view.GeneratorSettings_DeleteAllEnvironmentValues_Clicked -= View_GeneratorSettings_DeleteAllEnvironmentValues_Clicked;
                    _view.GeneratorSettings_DeleteEnvironmentValue_Clicked -= View_GeneratorSettings_DeleteEnvironmentValue_Clicked;
                }
            }
            catch
            {
            }
        }
        #endregion
        #endregion

        #region private methods
        #region View_GeneratorSettings_DeleteAllEnvironmentValues_Clicked
        private void View_GeneratorSettings_DeleteAllEnvironmentValues_Clicked(object sender, EventArgs e)
        {
            try
            {
                // An empty list needs no action and no prompt.
                if (_view.GeneratorSettings.Values.Count > 0)
                {
                    var delete = true;
                    // Confirmation is asked only for two or more values: with one value the list
                    // is cleared at once, while with three values a Yes/No question appears and
                    // only Yes clears them.
                    if (_view.GeneratorSettings.Values.Count > 1)
                    {
                        // Title and message text come from the resource manager passed to
                        // RegisterView.
                        string title = _resourceManager.GetResource("ttlGeneratorSettingsEnvironmentControl_DeleteAllValuesQuestion");
                        string message = _resourceManager.GetResource("lblGeneratorSettingsEnvironmentControl_DeleteAllValuesQuestion");
                        delete = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes;
                    }
                    if (delete)
                    {
                        _view.GeneratorSettings.Values.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region View_GeneratorSettings_DeleteEnvironmentValue_Clicked
        private void View_GeneratorSettings_DeleteEnvironmentValue_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // The clicked item arrives as an untyped object and is cast with as, so an
                // argument of another type reaches Remove as null.
                _view.GeneratorSettings.Values.Remove(e.Object as EnvironmentValueModel);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region DisplayData
        public void DisplayData(GeneratorSettingsEnvironmentVariableModel generatorSettings)
        {
            try
            {
                // Replaces the view's model; later delete clicks act on this model's Values.
                _view.GeneratorSettings = generatorSettings;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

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

        #region Event raising
        #region OnGeneratorSettings_PropertyChanged
        /// <summary>
        /// Invokes GeneratorSettings_PropertyChanged only when there are subscribers, passing the
        /// sender and arguments through unchanged.
        /// </summary>
        protected void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            GeneratorSettings_PropertyChanged?.Invoke(sender, e);
        }
        #endregion
        #endregion
        #endregion
    }
}
