/*
 * Presents a JavaScript editor view: it pushes a script model into the view, relays the view's
 * action-request and property-change events to its own subscribers, and on request inserts text in
 * place of the current selection. RegisterView stores the view and hooks both view events only
 * when the base class registers it, and UnregisterView unhooks them. Failures in relaying, display
 * and insertion are handed to ManageException as critical.
 */
using System;
using System.Resources;

namespace Almevan.Shared.UI.Presentation
{
    public class JavascriptEditorControlPresenter : PresenterBase
    {
        #region Events
        public event EventHandler<TextSelectionActionsNeededEventArgs> Actions_Needed;
        /// <summary>
        /// Carries the view's JavascriptEditor_PropertyChanged notifications under a different
        /// name, with the view's sender and arguments.
        /// </summary>
        public event EventHandler<System.ComponentModel.PropertyChangedEventArgs> JavascriptEditor_DataChanged;
        #endregion

        #region Fields
        private IJavascriptEditorControlView _view;
        private ResourceManager _resourceManager;
        #endregion

        #region public methods
        #region RegisterView
        public void RegisterView(IJavascriptEditorControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    // These two subscriptions must match the two removals in UnregisterView, or
                    // the view keeps calling this presenter after unregistering.
                    _view.Actions_Needed += View_Actions_Needed;
                    _view.JavascriptEditor_PropertyChanged += OnJavascriptEditor_PropertyChanged;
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
                    _view.Actions_Needed -= View_Actions_Needed;
                    _view.JavascriptEditor_PropertyChanged -= OnJavascriptEditor_PropertyChanged;
                }
            }
            catch
            {
            }
        }
        #endregion
        #endregion

        #region private methods
        #region View_Actions_Needed
        private void View_Actions_Needed(object sender, TextSelectionActionsNeededEventArgs e)
        {
            try
            {
                // Forwarded with the view's own sender, so subscribers see the view rather than
                // the presenter as the source.
                Actions_Needed?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region OnJavascriptEditor_PropertyChanged
        private void OnJavascriptEditor_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                JavascriptEditor_DataChanged?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region DisplayData
        public void DisplayData(JavascriptEditorControlModel data)
        {
            try
            {
                // Assigning the model replaces whatever the editor showed before.
                _view.JavascriptEditor = data;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region ReplaceJsScriptSelectionWithValue
        public void ReplaceJsScriptSelectionWithValue(string value, bool surroundWithQuotes)
        {
            try
            {

                // Null or empty input leaves the editor selection untouched.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }


                // Backticks make a JavaScript template literal; for the value abc the view
                // receives `abc`.
                if (surroundWithQuotes)
                {
                    value = string.Concat("`", value, "`");
                }

                _view.ReplaceJsScriptSelectionWithValue(value);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion
        #endregion
    }
}
