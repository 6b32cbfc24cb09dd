/*
 * Drives a script debugging view: it edits a script, runs it against test data and shows the
 * results. RegisterView asks the view for an embedded editor presenter and adds three insert
 * commands to that editor's text-selection menu: network connection, profile and code snippet,
 * with profile offered only when ShowInsertProfileMenuEntry is set. Each command opens a picker
 * and writes the chosen value over the editor selection. Initialize wires the Execute button to a
 * script engine. The engine runs the script once for each context that the supplied factory builds
 * from the test data, and writes callback and log output into two panes of the view. RegisterView
 * must come before Initialize and DisplayData.
 */
using Almevan.Shared.Service;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation {
    public class JavascriptDebuggerControlPresenter : PresenterBase {

        private IJavascriptDebuggerControlView _view;
        private System.Resources.ResourceManager _resourceManager;

        /// <summary>
        /// Created by the view in RegisterView and used by every insert command and by DisplayData.
        /// </summary>
        private JavascriptEditorControlPresenter _javascriptEditorControlPresenter;

        public void RegisterView(IJavascriptDebuggerControlView view, System.Resources.ResourceManager resourceManager) {
            try {
                base.RegisterView(view, resourceManager);

                _view = view;
                _resourceManager = resourceManager;

                _javascriptEditorControlPresenter = _view.ShowJavascriptEditorControl();
                _javascriptEditorControlPresenter.Actions_Needed += JavascriptEditorControlPresenter_Actions_Needed;

            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        public void UnregisterView() {
            try {
                if (_javascriptEditorControlPresenter != null) {
                    _javascriptEditorControlPresenter.Actions_Needed -= JavascriptEditorControlPresenter_Actions_Needed;
                }
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        /// <summary>
        /// Called each time the editor builds its selection menu, so ShowInsertProfileMenuEntry is
        /// read at that moment and a change takes effect on the next menu.
        /// </summary>
        private void JavascriptEditorControlPresenter_Actions_Needed(object sender, TextSelectionActionsNeededEventArgs e) {
            try {
                e.Actions.Add(
                    new MenuEntry {
                        Enabled = true,
                        EventHandler = args => InsertNetworkConnection(),
                        DisplayName = ResourceUtil.GetResource(_resourceManager, "lblJavascriptDebuggerControl_MenuEntry_InsertNetworkConnection")
                    });

                if (ShowInsertProfileMenuEntry) {
                    e.Actions.Add(
                        new MenuEntry {
                            Enabled = true,
                            EventHandler = args => InsertProfile(),
                            DisplayName = ResourceUtil.GetResource(_resourceManager, "lblJavascriptDebuggerControl_MenuEntry_InsertProfile")
                        });
                }

                e.Actions.Add(
                    new MenuEntry {
                        Enabled = true,
                        EventHandler = args => InsertCodeSnippet(),
                        DisplayName = ResourceUtil.GetResource(_resourceManager, "lblJavascriptDebuggerControl_MenuEntry_InsertCodeSnippet")
                    });
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        /// <summary>
        /// When true, the profile entry appears between the network connection and code snippet
        /// entries.
        /// </summary>
        public bool ShowInsertProfileMenuEntry { get; set; }

        /// <summary>
        /// Attaches a new Execute handler each time it is called. Each click clears the previous
        /// output and runs the factory on the current test data. It then runs the script once per
        /// context. For example, two contexts produce the headers "Results #1" and "Results #2",
        /// each followed by its output and a dashed separator, in both panes.
        /// </summary>
        public void Initialize<T>(IJavascriptEngineService<T> javascriptEngineService, Func<string, IEnumerable<T>> contextFactory) {
            try {
                _view.Execute_Clicked += (sender, args) => {
                    try {
                        _view.ResetExecution();

                        IEnumerable<T> contexts = contextFactory.Invoke(args.Object.TestData);

                        int index = 1;
                        foreach (T context in contexts) {
                            _view.AppendCallback($"Results #{index}");
                            _view.AppendLog($"Results #{index}");

                            javascriptEngineService.Execute(
                                args.Object.Script,
                                context,
                                s => {
                                    _view.AppendCallback(s);
                                },
                                s => {
                                    _view.AppendLog(s);
                                }
                            );

                            _view.AppendCallback("----------");
                            _view.AppendLog("----------");

                            index++;
                        }
                    }
                    catch (Exception e) {
                        _view.AppendLog(e.Message);
                    }
                };
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        public void DisplayData(JsScript jsScript) {
            try {
                _view.JsScript = jsScript;

                // The editor receives a new model wrapping the same script object that the view
                // was given.
                _javascriptEditorControlPresenter.DisplayData(new JavascriptEditorControlModel(jsScript));
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        public void ShowGroupTextBox() {
            _view.ShowGroupTextBox();
        }

        /// <summary>
        /// The editor opens with an empty string, and the insertion happens later, when its Closed
        /// event fires. If no connection was chosen, the name passed on is null.
        /// </summary>
        private void InsertNetworkConnection() {
            try {
                var networkConnectionEditor = _view.ShowNetworkConnectionEditor(string.Empty);
                networkConnectionEditor.Closed += (sender, args) => {
                    _javascriptEditorControlPresenter.ReplaceJsScriptSelectionWithValue(args.SelectedConnection?.Name, true);
                }; 
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        private void InsertProfile() {
            try {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlJavascriptDebuggerControl_BrowseProfile");

                // The result is read as soon as this call returns, unlike the other two inserts,
                // which wait for a Closed event.
                var openDialogModel = _view.ShowLibraryOpenDialog(title, DocumentPackageType.Profile, OpenDialogType.SelectLibraryEntry);
                // Inserts only when a dialog result exists, it has an entry, and that entry's
                // library exists; any other outcome leaves the script unchanged.
                if ((openDialogModel != null) && (openDialogModel.OpenEntry != null) && openDialogModel.OpenEntry.LibraryExists) {
                    _javascriptEditorControlPresenter.ReplaceJsScriptSelectionWithValue(openDialogModel.LibraryFullName, true);
                }
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        /// <summary>
        /// The chosen snippet's script is written over the selection when the snippet manager
        /// closes, or null if none was chosen.
        /// </summary>
        private void InsertCodeSnippet() {
            try {
                var javascriptSnippetManagerControl = _view.ShowJavascriptSnippetManagerControl();
                javascriptSnippetManagerControl.Closed += (sender, args) => {
                    _javascriptEditorControlPresenter.ReplaceJsScriptSelectionWithValue(args.Object?.Script, false);
                }; 
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }
    }
}
