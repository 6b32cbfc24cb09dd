using System;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    public class GeneratorPreprocessorEditorPresenter : PresenterBase
    {
        #region Events

        public event EventHandler<GeneratorPreprocessorEditorEventArgs> Close;

        #endregion

        #region Members

        /// <summary>
        ///  Contains the view used.
        /// </summary>
        private IGeneratorPreprocessorEditorView _view;

        /// <summary>
        /// Contains the resource manager.
        /// </summary>
        private System.Resources.ResourceManager _resourceManager;

        /// <summary>
        /// Contains the data model of the view. 
        /// </summary>
        private GeneratorModel _data;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorPreprocessorEditorPresenter"/> class.
        /// </summary>
        /// <param name="data">Contains the data.</param>
        public GeneratorPreprocessorEditorPresenter(GeneratorModel data)
        {
            this._data = data;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers the view to the presenter.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="resourceManger">The resource manager.</param>
        public void RegisterView(IGeneratorPreprocessorEditorView view, System.Resources.ResourceManager resourceManger)
        {
            try
            {
                base.RegisterView(view, resourceManger);

                if (this.IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManger;

                    this._view.DeletePreprocessors_Clicked += this.View_DeletePreprocessors_Clicked;
                    this._view.Ok_Clicked += this.View_Ok_Clicked;
                    this._view.Cancel_Clicked += this.View_Cancel_Clicked;

                    if (this._data != null)
                    {
                        this._view.GeneratorPreprocessorEditorData = new GeneratorPreprocessorEditorModel(this._data.GetObjectFromModel().Preprocessors);
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Unregisters the view.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (this._view != null)
                {
                    this._view.DeletePreprocessors_Clicked -= this.View_DeletePreprocessors_Clicked;
                    this._view.Ok_Clicked -= this.View_Ok_Clicked;
                    this._view.Cancel_Clicked -= this.View_Cancel_Clicked;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Handles the DeletePreprocessor_Clicked event of the view object.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_DeletePreprocessors_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (this._view.GeneratorPreprocessorEditorData.ContainsPreprocessor)
                {
                    if(this._view.GeneratorPreprocessorEditorData.Preprocessors.Count > 1)
                    {
                        string title = ResourceUtil.GetResource(this._resourceManager, "ttlGeneratorPreprocessorEditor_DeletePreprocessors");
                        string message = ResourceUtil.GetResource(this._resourceManager, "lblGeneratorPreprocessorEditor_DeletePreprocessors");

                        if (this._view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) != System.Windows.Forms.DialogResult.Yes) return;
                    }
                    
                    this._view.GeneratorPreprocessorEditorData.Preprocessors.Clear();
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Ok_Clicked event of the view object.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (this._view.GeneratorPreprocessorEditorData.ContainsPreprocessor)
                {
                    if (this._view.GeneratorPreprocessorEditorData.Preprocessors.Any(p => string.IsNullOrEmpty(p.FindWhat)))
                    {
                        string title = ResourceUtil.GetResource(this._resourceManager, "ttlGeneratorPreprocessorEditor_EmptyFindWhat");
                        string message = ResourceUtil.GetResource(this._resourceManager, "lblGeneratorPreprocessorEditor_EmptyFindWhat");
                        this._view.ShowWarning(new WarningMessage(title, message));
                        return;
                    }
                }

                this.OnClose(this, new GeneratorPreprocessorEditorEventArgs(this._view.GeneratorPreprocessorEditorData));

                this._view.CloseGeneratorPreprocessorEditor();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Cancel_Clicked event of the view object.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.OnClose(sender, new GeneratorPreprocessorEditorEventArgs());
                this._view.CloseGeneratorPreprocessorEditor();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Called when [close].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected void OnClose(object sender, GeneratorPreprocessorEditorEventArgs e)
        {
            if (Close != null)
            {
                Close(sender, e);
            }
        }

        #endregion
    }
}
