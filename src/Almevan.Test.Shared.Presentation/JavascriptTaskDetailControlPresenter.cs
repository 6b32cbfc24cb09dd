/*
 * Couples a JavaScript task detail view with an embedded script editor presenter that the view
 * creates. RegisterView hooks the view's property changes and the editor's data changes, and
 * re-raises either one as JavascriptTaskDetail_DataChanged with the view's current model. The
 * editor requests context-menu actions through Actions_Needed, and each of the five entries opens
 * a picker whose result replaces the editor's current selection. DisplayData pushes the model to
 * the view and its script text to the editor, so it depends on RegisterView having created the
 * editor presenter.
 */
using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Test.Shared.Presentation
{
    public class JavascriptTaskDetailControlPresenter : PresenterBase
    {
        #region Private Fields

        private IJavascriptTaskDetailControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Obtained from the view during registration and kept so that displayed data, menu
        /// requests and insertions can reach the embedded editor.
        /// </summary>
        private JavascriptEditorControlPresenter _javascriptEditorControlPresenter;

        #endregion Private Fields

        #region Events

        public event EventHandler<ObjectEventArgs<JavascriptTaskDetailModel>> JavascriptTaskDetail_DataChanged;

        #endregion Events

        #region Public Methods

        public void RegisterView(IJavascriptTaskDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (this.IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;
                    this._view.JavascriptTaskDetail_PropertyChanged += View_JavascriptTaskDetail_PropertyChanged;

                    // The editor presenter exists only after a successful registration, and
                    // DisplayData and every insert action use it.
                    this._javascriptEditorControlPresenter = this._view.ShowJavascriptEditorControl();
                    this._javascriptEditorControlPresenter.Actions_Needed += JavascriptEditorControlPresenter_Actions_Needed;
                    this._javascriptEditorControlPresenter.JavascriptEditor_DataChanged += JavascriptEditorControlPresenter_DataChanged;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                // The view and the editor are detached separately, so a registration that stored
                // the view but failed before creating the editor still unhooks the view handler.
                if (this._view != null)
                {
                    this._view.JavascriptTaskDetail_PropertyChanged -= View_JavascriptTaskDetail_PropertyChanged;
                }

                if (this._javascriptEditorControlPresenter != null)
                {
                    this._javascriptEditorControlPresenter.Actions_Needed -= JavascriptEditorControlPresenter_Actions_Needed;
                    this._javascriptEditorControlPresenter.JavascriptEditor_DataChanged -= JavascriptEditorControlPresenter_DataChanged;
                }
            }
            catch { }
        }

        public void DisplayData(JavascriptTaskDetailModel data)
        {
            try
            {
                this._view.JavascriptTaskDetail = data;
                // The view receives the model first, then the editor gets its own model built from
                // the task's JsScript text. A null data therefore fails on this line and ends in
                // the blocking-error path.
                this._javascriptEditorControlPresenter.DisplayData(new JavascriptEditorControlModel(data.GetObjectFromModel().JsScript));
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void View_JavascriptTaskDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // The null-conditional on _view passes a null model instead of throwing when no
                // view is stored.
                this.JavascriptTaskDetail_DataChanged?.Invoke(this, new ObjectEventArgs<JavascriptTaskDetailModel>(this._view?.JavascriptTaskDetail));
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void JavascriptEditorControlPresenter_Actions_Needed(object sender, ActionsNeededEventArgs e)
        {
            try
            {
                // Five entries are appended to the list the editor supplies. Each is enabled
                // regardless of read-only state, and each label is read from the resource manager.
                e.Actions.Add(new MenuEntry
                {
                    Enabled = true,
                    EventHandler = args => InsertVariable(),
                    DisplayName = ResourceUtil.GetResource(this._resourceManager, "lblJavascriptTaskDetailControl_MenuEntry_InsertVariable")
                });

                e.Actions.Add(new MenuEntry
                {
                    Enabled = true,
                    EventHandler = args => InsertCriteria(),
                    DisplayName = ResourceUtil.GetResource(this._resourceManager, "lblJavascriptTaskDetailControl_MenuEntry_InsertCriteria")
                });

                e.Actions.Add(new MenuEntry
                {
                    Enabled = true,
                    EventHandler = args => InsertNetworkConnection(),
                    DisplayName = ResourceUtil.GetResource(this._resourceManager, "lblJavascriptTaskDetailControl_MenuEntry_InsertNetworkConnection")
                });

                e.Actions.Add(new MenuEntry
                {
                    Enabled = true,
                    EventHandler = args => InsertProfile(),
                    DisplayName = ResourceUtil.GetResource(this._resourceManager, "lblJavascriptTaskDetailControl_MenuEntry_InsertProfile")
                });

                e.Actions.Add(new MenuEntry
                {
                    Enabled = true,
                    EventHandler = args => InsertCodeSnippet(),
                    DisplayName = ResourceUtil.GetResource(this._resourceManager, "lblJavascriptTaskDetailControl_MenuEntry_InsertCodeSnippet")
                });
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void JavascriptEditorControlPresenter_DataChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // The sender passed on here is the editor's event args, whereas the view-change
                // path passes this presenter.
                this.JavascriptTaskDetail_DataChanged?.Invoke(e, new ObjectEventArgs<JavascriptTaskDetailModel>(this._view?.JavascriptTaskDetail));
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void InsertVariable()
        {
            try
            {
                // The generator picker receives the task's scenario suite and the global read-only
                // flag. After it closes, the selected generator's name, or null when none was
                // selected, is passed on to replace the selection.
                var model = new GeneratorsDetailModel(this._view.JavascriptTaskDetail.ScenarioSuite, Context.Instance.IsReadOnly);
                this._view
                    .ShowGeneratorsDetail(model)
                    .Closed += (sender, args) =>
                    {
                        this._javascriptEditorControlPresenter.ReplaceJsScriptSelectionWithValue(args?.SelectedGenerator?.Name, true);
                    };
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void InsertCriteria()
        {
            try
            {
                var model = new TestCriteriaEditorModel(Context.Instance.IsReadOnly)
                {
                    ScenarioSuiteDefinition = this._view.JavascriptTaskDetail.ScenarioSuite
                };

                // The insertion happens on Apply_Clicked rather than on close. The value is the
                // Criteria text only when the event object is a CriteriaEditorModel; otherwise
                // null is passed.
                this._view
                    .ShowCriteriaEditor(model)
                    .Apply_Clicked += delegate (object sender, ObjectEventArgs args)
                    {
                        this._javascriptEditorControlPresenter.ReplaceJsScriptSelectionWithValue((args.Object as CriteriaEditorModel)?.Criteria, true);
                    };
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void InsertNetworkConnection()
        {
            try
            {
                // The connection editor is opened with an empty string, and when it closes the
                // selected connection's name, or null, goes into the script.
                this._view.ShowNetworkConnectionEditor(string.Empty)
                    .Closed += (sender, args) =>
                    {
                        this._javascriptEditorControlPresenter.ReplaceJsScriptSelectionWithValue(args.SelectedConnection?.Name, true);
                    };
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void InsertProfile()
        {
            try
            {
                // The dialog title reuses the resource key of the outbound HL7 task detail
                // control.
                string title = ResourceUtil.GetResource(this._resourceManager, "ttlOutboundHL7TaskDetailControl_BrowseProfile");
                var args = this._view.ShowLibraryOpenDialog(title, DocumentPackageType.Documents, OpenDialogType.Default);

                // Text is inserted only when the chosen entry's library exists, and the inserted
                // value is the library full name from the dialog result.
                if (args != null && args.OpenEntry != null && args.OpenEntry.LibraryExists)
                {
                    this._javascriptEditorControlPresenter.ReplaceJsScriptSelectionWithValue(args.LibraryFullName, true);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void InsertCodeSnippet()
        {
            try
            {
                this._view.ShowJavascriptSnippetManagerControl()
                    .Closed += (sender, args) =>
                    {
                        // The snippet's script body is inserted here, and this is the only
                        // insertion that passes false as the second argument.
                        this._javascriptEditorControlPresenter.ReplaceJsScriptSelectionWithValue(args.Object?.Script, false);
                    };
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        #endregion Private Methods
    }
}
