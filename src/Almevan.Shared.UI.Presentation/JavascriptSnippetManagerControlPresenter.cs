/*
 * Runs a snippet-manager dialog that lists built-in sample scripts together with user snippets
 * saved in the common application settings. On registration it creates a Jurassic engine service,
 * asks the view for an embedded validation-rules presenter, subscribes to that presenter's edit
 * and new-script events, and fills it through DisplayData. Editing a script opens a debugger
 * control wired to the same engine service, and adding one fills in a starter script. On quit, an
 * OK result writes every non-read-only script back to the settings and saves them; then the view
 * closes and Closed reports the selected script.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Entity.JavascriptEngine;
using Almevan.Shared.Service.JavascriptEngine;

namespace Almevan.Shared.UI.Presentation
{
    public class JavascriptSnippetManagerControlPresenter : PresenterBase
    {
        #region Events
        public event EventHandler<ObjectEventArgs<JsScript>> Closed;
        #endregion

        #region Fields
        private IJavascriptSnippetManagerControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Child presenter returned by the view; it holds the script list and the current selection
        /// that quitting reads.
        /// </summary>
        private JavascriptValidationRulesControlPresenter _javascriptValidationRulesPresenter;
        private JurassicJavascriptEngineService _jurassicJavascriptEngineService;
        #endregion

        #region public methods
        #region RegisterView
        public void RegisterView(IJavascriptSnippetManagerControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    // The service must exist before DisplayData below, which asks it for the
                    // sample scripts, and before any edit click, which hands it to the debugger.
                    _jurassicJavascriptEngineService = new JurassicJavascriptEngineService();
                    _javascriptValidationRulesPresenter = _view.ShowJavascriptValidationRulesControl();
                    _javascriptValidationRulesPresenter.EditScript_Clicked += JavascriptValidationRulesControlPresenter_EditScript_Clicked;
                    _javascriptValidationRulesPresenter.NewScript_Added += JavascriptValidationRulesPresenter_NewScript_Added;
                    // Turned on before the list is filled just below.
                    _javascriptValidationRulesPresenter.EnableGroupingByJsScriptGroup();
                    _view.Quit_Clicked += View_Quit_Clicked;
                    DisplayData();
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
                if (_javascriptValidationRulesPresenter != null)
                {
                    _javascriptValidationRulesPresenter.EditScript_Clicked -= JavascriptValidationRulesControlPresenter_EditScript_Clicked;
                    _javascriptValidationRulesPresenter.NewScript_Added -= JavascriptValidationRulesPresenter_NewScript_Added;
                }
                if (_view != null)
                {

                    _view.Quit_Clicked -= View_Quit_Clicked;
                }
                
            }
            catch
            {
            }
        }
        #endregion

        #region DisplayData
        public void DisplayData()
        {
            try
            {
                // Sample scripts form the start of the list, and saved snippets are appended after
                // them, each converted with the JsScript constructor.
                var scripts = _jurassicJavascriptEngineService.GetSampleScripts();
                scripts.AddRange(ApplicationContext.Instance.CommonSettings.JavascriptCodeSnippets.Select(entry => new JsScript(entry)).ToList());

                _javascriptValidationRulesPresenter.DisplayData(scripts);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion
        #endregion

        #region private methods

        #region JavascriptValidationRulesControlPresenter_EditScript_Clicked
        private void JavascriptValidationRulesControlPresenter_EditScript_Clicked(object sender, ObjectEventArgs<JsScript> e)
        {
            try
            {
                // The debugger is initialized with the engine service and the context factory
                // before DisplayData gives it the clicked script.
                var javascriptDebuggerControlPresenter = _view.ShowJavascriptDebuggerControl();
                javascriptDebuggerControlPresenter.Initialize(_jurassicJavascriptEngineService, GetJavascriptEngineContext);
                javascriptDebuggerControlPresenter.DisplayData(e.Object);
                javascriptDebuggerControlPresenter.ShowGroupTextBox();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }

        }
        #endregion

        #region JavascriptValidationRulesPresenter_NewScript_Added
        private void JavascriptValidationRulesPresenter_NewScript_Added(object sender, ObjectEventArgs<JsScript> e)
        {
            try
            {
                // The new script object from the child view is filled in place, giving it a
                // default name and a starter body with two reference comment lines and a
                // callback('result') call.
                e.Object.Name = "New custom snippet";
                e.Object.Script = "// Almevan JavaScript API reference https://vendor-help.example/help-center/v3/javascript-api/\r\n" +
                                  "// Javascript reference https://www.w3schools.com/jsref/jsref_reference.asp\r\n"+
                                    "callback('result');";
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
                // The selection is read before the view closes, so Closed carries it whatever the
                // dialog result.
                var data = new ObjectEventArgs<JsScript>(_javascriptValidationRulesPresenter.SelectedScript);
                if (e.DialogResult == DialogResult.OK)
                {

                    // Read-only entries are left out, so only editable scripts are written to the
                    // settings and saved; any other result leaves the saved settings as they were.
                    ApplicationContext.Instance.CommonSettings.JavascriptCodeSnippets = _javascriptValidationRulesPresenter.Data.Scripts.Where(x=>!x.IsReadOnly).ToList();
                    ApplicationContext.Instance.SaveCommonSettings();
                }
                _view.CloseJavascriptSnippetManagerControl();
                OnClosed(data);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region Event raising
        #region OnClosed
        /// <summary>
        /// Raised after the view has been closed, for OK and for any other result.
        /// </summary>
        protected void OnClosed(ObjectEventArgs<JsScript> e)
        {
            if (Closed != null)
            {
                Closed(this, e);
            }
        }
        #endregion
        #endregion
        #region GetJavascriptEngineContext
        /// <summary>
        /// Builds a fresh one-context list from the given test string each time the debugger asks.
        /// </summary>
        private IEnumerable<IJurassicJavascriptEngineContext> GetJavascriptEngineContext(string testData)
        {
            return new List<IJurassicJavascriptEngineContext>() { new JsDebuggerJavascriptEngineContext(testData) };
        }
        #endregion
        #endregion
    }
}
