/*
 * Hosts a JavaScript editor for a fake execution detail model and turns changes from two sources
 * into one Data_Changed event. RegisterView asks the view for the editor's presenter and
 * subscribes to its context-menu and data-changed events. DisplayData swaps the model in the view,
 * loads the editor with the model's FakeExecution and moves the PropertyChanged subscription to
 * the new model. The editor's context menu offers five insert actions, each opening a picker
 * through the view and writing the chosen value over the editor's current selection. RegisterView
 * must run before DisplayData, because DisplayData uses the editor presenter that RegisterView
 * sets.
 */
using System;
using System.Resources;

using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Represents the presenter of a fake execution detail control.
    /// </summary>
    public class FakeExecutionDetailControlPresenter : PresenterBase
    {
        /// <summary>
        /// Data changed.
        /// </summary>
        public event EventHandler<ObjectEventArgs<FakeExecutionDetailModel>> Data_Changed;

        #region Members

        #region Variables

        // Private members

        /// <summary>
        /// View itself.
        /// </summary>
        private IFakeExecutionDetailControlView _view;

        /// <summary>
        /// Resource manager.
        /// </summary>
        private ResourceManager _resourceManager;

        /// <summary>
        /// Javascript editor control presenter.
        /// </summary>
        private JavascriptEditorControlPresenter _javascriptEditorControlPresenter;

        #endregion

        #region Public Methods

        /// <summary>
        /// Register view.
        /// </summary>
        /// <param name="view">View.</param>
        /// <param name="resourceManager">Resource manager.</param>
        public void RegisterView(IFakeExecutionDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // The editor presenter is supplied by the view rather than created here, and
                    // DisplayData and every insert action depend on this field being set.
                    _javascriptEditorControlPresenter = _view.ShowJavascriptEditorControl();

                    // Actions_Needed fills the editor's context menu, and
                    // JavascriptEditor_DataChanged forwards script edits to listeners as
                    // Data_Changed.
                    _javascriptEditorControlPresenter.Actions_Needed += JavascriptEditorControlPresenter_Actions_Needed;
                    _javascriptEditorControlPresenter.JavascriptEditor_DataChanged += JavascriptEditorControlPresenter_JavascriptEditor_DataChanged;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Unregister view.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                // This detaches from the model that DisplayData last subscribed to and then from
                // the editor; any exception here is swallowed silently.
                if (_view.Data != null)
                {
                    _view.Data.PropertyChanged -= Data_PropertyChanged;
                }

                if (_javascriptEditorControlPresenter != null)
                {
                    _javascriptEditorControlPresenter.Actions_Needed -= JavascriptEditorControlPresenter_Actions_Needed;
                    _javascriptEditorControlPresenter.JavascriptEditor_DataChanged -= JavascriptEditorControlPresenter_JavascriptEditor_DataChanged;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Display data.
        /// </summary>
        /// <param name="data">Fake execution detail model.</param>
        public void DisplayData(FakeExecutionDetailModel data)
        {
            try
            {
                // The old model is unsubscribed before it is replaced, so its later property
                // changes no longer raise Data_Changed.
                if (_view.Data != null)
                {
                    _view.Data.PropertyChanged -= Data_PropertyChanged;
                }

                _view.Data = data;

                // The editor gets its own model, built from FakeExecution on the object returned
                // by GetObjectFromModel. A null data is set on the view first and then throws
                // here, which leaves no PropertyChanged subscription.
                _javascriptEditorControlPresenter.DisplayData(new JavascriptEditorControlModel(data.GetObjectFromModel().FakeExecution));

                // Subscribing last means the model's PropertyChanged reaches Data_Changed only for
                // changes made after the new model and the editor content are in place.
                _view.Data.PropertyChanged += Data_PropertyChanged;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Update display.
        /// </summary>
        public void UpdateDisplay()
        {
            // Unlike the other public methods, this one has no try/catch, so exceptions from the
            // view reach the caller.
            _view.UpdateDisplay();
        }

        #endregion

        #region Private Methods

        // Events

        /// <summary>
        /// Data_PropertyChanged event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event data.</param>
        void Data_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Both this handler and the editor handler raise Data_Changed with the whole current
            // model rather than the changed property; only the sender tells them apart.
            Data_Changed?.Invoke(sender, new ObjectEventArgs<FakeExecutionDetailModel>(_view.Data));
        }

        /// <summary>
        /// Method called when the Javascript editor control presenter needs actions.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        private void JavascriptEditorControlPresenter_Actions_Needed(object sender, TextSelectionActionsNeededEventArgs e)
        {
            try
            {
                // The entries are added to e.Actions each time the editor asks. All five are
                // enabled, ignore their menu arguments and take their labels from resource keys.
                e.Actions.Add(new MenuEntry()
                {
                     Enabled = true,
                     EventHandler = new MenuEntryEventHandler((args) =>
                     {
                         InsertVariable();
                     }),
                     DisplayName = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "lblJavascriptTaskDetailControl_MenuEntry_InsertVariable")
                });

                e.Actions.Add(new MenuEntry()
                {
                     Enabled = true,
                     EventHandler = new MenuEntryEventHandler((args) =>
                     {
                         InsertCriteria();
                     }),
                     DisplayName = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "lblJavascriptTaskDetailControl_MenuEntry_InsertCriteria")
                });

                e.Actions.Add(new MenuEntry()
                {
                    Enabled = true,
                    EventHandler = new MenuEntryEventHandler((args) =>
                    {
                        InsertNetworkConnection();
                    }),
                    DisplayName = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "lblJavascriptTaskDetailControl_MenuEntry_InsertNetworkConnection")
                });

                e.Actions.Add(new MenuEntry()
                {
                    Enabled = true,
                    EventHandler = new MenuEntryEventHandler((args) =>
                    {
                        InsertProfile();
                    }),
                    DisplayName = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "lblJavascriptTaskDetailControl_MenuEntry_InsertProfile")
                });

                e.Actions.Add(new MenuEntry()
                {
                    Enabled = true,
                    EventHandler = new MenuEntryEventHandler((args) =>
                    {
                        InsertCodeSnippet();
                    }),
                    DisplayName = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "lblJavascriptTaskDetailControl_MenuEntry_InsertCodeSnippet")
                });
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// JavascriptEditorControlPresenter_JavascriptEditor_DataChanged event.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void JavascriptEditorControlPresenter_JavascriptEditor_DataChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Script edits do not update _view.Data here; listeners receive the same model object
            // as for property changes, with the editor's sender.
            Data_Changed?.Invoke(sender, new ObjectEventArgs<FakeExecutionDetailModel>(_view.Data));
        }


        /// <summary>
        /// Insert variable from.
        /// </summary>
        private void InsertVariable()
        {
            try
            {
                // The picker is built from the current model's ScenarioSuite and the global
                // read-only flag; the insertion happens later, when the picker's Closed event
                // fires.
                var generatorsDetailModel = new GeneratorsDetailModel(_view.Data.ScenarioSuite, Context.Instance.IsReadOnly);

                var generatorsDetailPresenter = _view.ShowGeneratorsDetail(generatorsDetailModel);

                generatorsDetailPresenter.Closed += (object sender, GeneratorsDetailClosedEventArgs args) =>
                {
                    // A null args or no selected generator passes null as the replacement value.
                    _javascriptEditorControlPresenter.ReplaceJsScriptSelectionWithValue(args?.SelectedGenerator?.Name, true);
                };
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }


        /// <summary>
        /// Insert criteria from.
        /// </summary>
        private void InsertCriteria()
        {
            try
            {
                // The criteria editor works on the same ScenarioSuite as the model being edited,
                // under the global read-only flag.
                var criteriaModel = new TestCriteriaEditorModel(Context.Instance.IsReadOnly)
                {
                    ScenarioSuiteDefinition = _view.Data.ScenarioSuite
                };

                var criteriaPresenter = _view.ShowCriteriaEditor(criteriaModel);

                // This is hooked to Apply_Clicked rather than a close event, so each apply
                // replaces the selection again; an object that isn't a CriteriaEditorModel passes
                // null.
                criteriaPresenter.Apply_Clicked += (object sender, ObjectEventArgs args) => _javascriptEditorControlPresenter.ReplaceJsScriptSelectionWithValue((args.Object as CriteriaEditorModel)?.Criteria, true);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }


        /// <summary>
        /// Insert network connection.
        /// </summary>
        private void InsertNetworkConnection()
        {
            try
            {
                // The editor opens with an empty string argument, and the selected connection's
                // name is inserted when it closes.
                var presenter = _view.ShowNetworkConnectionEditor(string.Empty);

                presenter.Closed += (object sender, NetworkConnectionEditorClosedEventArgs args) =>
                {
                    _javascriptEditorControlPresenter.ReplaceJsScriptSelectionWithValue(args.SelectedConnection?.Name, true);
                };
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Insert profile.
        /// </summary>
        private void InsertProfile()
        {
            try
            {
                var resource = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "ttlOutboundHL7TaskDetailControl_BrowseProfile");
                // This dialog is synchronous and limited to profile packages and single files, so
                // the result is available at once instead of through an event.
                var results = _view.ShowLibraryOpenDialog(resource, DocumentPackageType.Profile, OpenDialogType.File);

                if (results != null && results.OpenEntry != null && results.OpenEntry.LibraryExists)
                {
                    // The library name is inserted only when an entry was chosen and its library
                    // exists; otherwise the editor is left unchanged.
                    _javascriptEditorControlPresenter.ReplaceJsScriptSelectionWithValue(results.LibraryFullName, true);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Insert code snippet.
        /// </summary>
        private void InsertCodeSnippet()
        {
            try
            {
                var presenter = _view.ShowJavascriptSnippetManagerControl();

                presenter.Closed += (object sender, ObjectEventArgs<JsScript> args) =>
                {
                    // The snippet's Script is inserted when the manager closes; this is the only
                    // insert action that passes false as the second argument.
                    _javascriptEditorControlPresenter.ReplaceJsScriptSelectionWithValue(args.Object?.Script, false);
                };
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        #endregion

        #endregion
    }
}
