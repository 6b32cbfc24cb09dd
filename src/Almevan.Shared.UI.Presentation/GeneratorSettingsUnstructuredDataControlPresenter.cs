/*
 * Backs the unstructured-data generator settings control. It binds a settings model into the view,
 * relays the view's property changes and runs two sub-editors. Clicking the
 * variable-filter-pattern or date-time-format button builds an editor model from the current
 * settings, has the view open the editor and subscribes to the editor presenter's Closed event.
 * When an editor closes, the handler detaches itself and, if a result came back, writes it into
 * the settings held by the view. Both buttons read the view's GeneratorSettings, so DisplayData
 * has to have supplied a model first.
 */
using System;
using System.Resources;
using System.ComponentModel;

using Almevan.Server.Interface;
using Almevan.ServerAdapter;

namespace Almevan.Shared.UI.Presentation
{
    public class GeneratorSettingsUnstructuredDataControlPresenter : PresenterBase
    {
        #region Events

        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

        #endregion // Events
        #region Private members

        private IGeneratorSettingsUnstructuredDataControlView _view;
        private ResourceManager _resourceManager;
        
        #endregion // Private members

        #region Public methods

        /// <summary>
        /// Register the unstructured data generator settings view
        /// </summary>
        /// <param name="view">The unstructured data generator settings view</param>
        public void RegisterView(IGeneratorSettingsUnstructuredDataControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView((IBaseView)view, resourceManager);

                // Handlers are attached only for a view the base class accepted; otherwise _view
                // stays null and later calls end in ManageException.
                if (this.IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;
                    this._view.GeneratorSettings_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(View_GeneratorSettings_PropertyChanged);
                    this._view.VariableFilterPatternEditor_Clicked += new EventHandler<EventArgs>(View_VariableFilterPatternEditor_Clicked);
                    this._view.DateTimeFormatEditor_Clicked += new EventHandler<EventArgs>(View_DateTimeFormatEditor_Clicked);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Unregister the unstructured data generator settings view
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (this._view != null)
                {
                    // Each fresh delegate matches the registered one by target and method, and
                    // errors here are swallowed. Editor Closed subscriptions are not touched here;
                    // each handler removes its own when its editor closes.
                    this._view.GeneratorSettings_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(View_GeneratorSettings_PropertyChanged);
                    this._view.VariableFilterPatternEditor_Clicked -= new EventHandler<EventArgs>(View_VariableFilterPatternEditor_Clicked);
                    this._view.DateTimeFormatEditor_Clicked -= new EventHandler<EventArgs>(View_DateTimeFormatEditor_Clicked);
                }
            }
            catch { }
        }

        /// <summary>
        /// Display the specified generator settings data
        /// </summary>
        public void DisplayData(GeneratorSettingsUnstructuredDataModel data)
        {
            try
            {
                this._view.GeneratorSettings = data;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        public void RefreshDisplay()
        {
            try
            {
                this._view.ResetBinding();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }
        #endregion // Public methods

        #region View events

        private void View_GeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Passes the view's sender through unchanged. Having no try/catch, it lets subscriber
            // exceptions reach the view.
            this.OnGeneratorSettings_PropertyChanged(sender, e);
        }

        private void View_VariableFilterPatternEditor_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The editor model is built from the current settings before the editor opens. The
                // view returns the editor's presenter, whose Closed event later delivers the
                // result.
                VariableFilterPatternEditorModel data = this._view.GeneratorSettings.CreateVariableFilterPatternEditorModel();
                VariableFilterPatternEditorControlPresenter editor = this._view.ShowVariableFilterPatternEditor(data);
                editor.Closed += new EventHandler<ObjectEventArgs>(VariableFilterPatternEditorPresenter_Closed);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        private void View_DateTimeFormatEditor_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Here the editor is shown first and gets its data afterwards through DisplayData,
                // the reverse of the variable filter pattern editor, which receives its model when
                // shown.
                DateTimeFormatEditorControlPresenter editor = this._view.ShowDateTimeFormatEditor();
                DateTimeFormatEditorModel data = this._view.GeneratorSettings.CreateDateTimeFormatEditorModel();
                editor.DisplayData(data);
                editor.Closed += new EventHandler<ObjectEventArgs<DateTimeFormatEditorModel>>(DateTimeFormatEditorPresenter_Closed);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }
        #endregion // View events
        #region Event handling

        /// <summary>
        /// Detaches itself first, so each opened editor reaches this handler at most once through
        /// this subscription.
        /// </summary>
        private void VariableFilterPatternEditorPresenter_Closed(object sender, ObjectEventArgs e)
        {
            try
            {
                VariableFilterPatternEditorControlPresenter presenter = sender as VariableFilterPatternEditorControlPresenter;
                if (presenter != null)
                {
                    presenter.Closed -= new EventHandler<ObjectEventArgs>(VariableFilterPatternEditorPresenter_Closed);
                }
                // e.Object may be null or of another type; only a VariableFilterPattern is written
                // back into the settings.
                VariableFilterPattern pattern = e.Object as VariableFilterPattern;
                if (pattern != null)
                {
                    this._view.GeneratorSettings.UpdateVariableFilterPattern(pattern);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Detaches itself, then converts the returned editor model with GetObjectFromModel and
        /// passes it to the settings; a null e.Object leaves the custom format unchanged.
        /// </summary>
        private void DateTimeFormatEditorPresenter_Closed(object sender, ObjectEventArgs<DateTimeFormatEditorModel> e)
        {
            try
            {
                DateTimeFormatEditorControlPresenter presenter = sender as DateTimeFormatEditorControlPresenter;
                if (presenter != null)
                {
                    presenter.Closed -= new EventHandler<ObjectEventArgs<DateTimeFormatEditorModel>>(DateTimeFormatEditorPresenter_Closed);
                }
                if (e.Object != null)
                {
                    this._view.GeneratorSettings.UpdateCustomDateTimeFormat(e.Object.GetObjectFromModel());
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }
        #endregion // Event handling
        #region Protected methods

        protected void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.GeneratorSettings_PropertyChanged != null)
            {
                this.GeneratorSettings_PropertyChanged(sender, e);
            }
        }

        #endregion // Protected methods
    }
}
