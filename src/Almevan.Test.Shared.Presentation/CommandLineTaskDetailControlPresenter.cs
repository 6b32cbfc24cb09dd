/*
 * Connects a command line task detail view to the rest of the tool. RegisterView subscribes to the
 * view's events and UnregisterView removes the same subscriptions. DisplayData hands a model to
 * the view, and the view's change notifications are passed on as this presenter's own event,
 * carrying the view's current model. The browse buttons open dialogs and write the chosen path
 * into that model. Text selected in the parameters box gets two menu entries, each opening an
 * editor; when the editor answers, its value replaces the selection remembered in
 * _textSelectionArgs, which is shared state between the menu click and the editor's later
 * callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Presenter of the command line task detail.
    /// </summary>
    public class CommandLineTaskDetailControlPresenter : PresenterBase
    {
        #region Private Fields

        private ICommandLineTaskDetailControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// The selection captured when a menu entry is chosen. The editor callbacks read it later
        /// to know which range of Parameters to replace. Each new menu choice overwrites it, and it
        /// is never cleared.
        /// </summary>
        private NumeredTextBoxSelectionEventArgs _textSelectionArgs;
        /// <summary>
        /// The criteria editor that is currently open, kept so its handlers can be detached when it
        /// closes; null when none is open.
        /// </summary>
        private TestCriteriaEditorPresenter _criteriaEditorPresenter;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the task detail changed.
        /// </summary>
        public event EventHandler<CommandLineTaskDetailDataChangedEventArgs> CommandLineTaskDetail_DataChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Registers the view shown by this presenter.
        /// </summary>
        public void RegisterView(ICommandLineTaskDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;
                // Each subscription here has a matching removal in UnregisterView; calling
                // RegisterView again without unregistering would attach every handler a second
                // time.
                _view.CommandLineTaskDetail_DataChanged += View_CommandLineTaskDetail_DataChanged;
                _view.Browse_Clicked += View_Browse_Clicked;
                _view.Actions_Needed += View_Actions_Needed;
                _view.BrowseLogsFilePath_Clicked += View_BrowseLogsFilePath_Clicked;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        /// <summary>
        /// Stops listening to the view.
        /// </summary>
        public void UnregisterView()
        {
            // Covers a presenter whose RegisterView was never called or failed before _view was
            // set.
            if (_view != null)
            {
                _view.CommandLineTaskDetail_DataChanged -= View_CommandLineTaskDetail_DataChanged;
                _view.Browse_Clicked -= View_Browse_Clicked;
                _view.Actions_Needed -= View_Actions_Needed;
                _view.BrowseLogsFilePath_Clicked -= View_BrowseLogsFilePath_Clicked;
            }
        }

        /// <summary>
        /// Shows the detail of a task.
        /// </summary>
        public void DisplayData(CommandLineTaskDetailModel data)
        {
            try
            {
                // After this, edits made in the view come back through
                // View_CommandLineTaskDetail_DataChanged.
                _view.CommandLineTaskDetail = data;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_CommandLineTaskDetail_DataChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (CommandLineTaskDetail_DataChanged != null)
                {
                    // Subscribers receive the whole current task detail model, not the name of the
                    // property that changed.
                    CommandLineTaskDetail_DataChanged(this, new CommandLineTaskDetailDataChangedEventArgs(_view.CommandLineTaskDetail));
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_Browse_Clicked(object sender, EventArgs e)
        {
            try
            {
                // For a read-only model no dialog is shown at all.
                if (!_view.CommandLineTaskDetail.IsReadOnly)
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlCommandLineTaskDetailControl_BrowseFile");
                    var result = _view.ShowOpenDialog(title, new HashSet<DocumentPackageType>() { DocumentPackageType.All }, OpenDialogType.File);

                    // If the dialog returns null or no OpenEntry, FilePath is left unchanged.
                    if (result != null && result.OpenEntry != null)
                    {
                        // The program path stores the entry's LocalFullName.
                        _view.CommandLineTaskDetail.FilePath = result.LocalFullName;
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_Actions_Needed(object sender, TextSelectionActionsNeededEventArgs e)
        {
            try
            {
                // Both menu entries share this single args object, so whichever one is chosen
                // carries the same start, end and selected text.
                NumeredTextBoxSelectionEventArgs value = new NumeredTextBoxSelectionEventArgs(e.StartPosition, e.EndPosition, e.SelectedText);

                string name = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertVariable");
                e.Actions.Add(new MenuEntry() { DisplayName = name, Value = value, EventHandler = InsertVariable });

                name = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertCriteria");
                e.Actions.Add(new MenuEntry() { DisplayName = name, Value = value, EventHandler = InsertCriteria });
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_BrowseLogsFilePath_Clicked(object sender, EventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlCommandLineTaskDetailControl_BrowseLogsFilePathFile");
                string filter = ResourceUtil.GetResource(_resourceManager, "fltCommandLineTaskDetailControl_BrowseLogsFilePathFile");
                string defaultExtension = ResourceUtil.GetResource(_resourceManager, "ffrCommandLineTaskDetailControl_BrowseLogsFilePathFile");
                // The title, filter and default extension all come from resources; the dialog
                // returns null or no SaveEntry when nothing is chosen.
                SaveDialogResult saveResult = _view.ShowLocalSaveDialog(title, filter, defaultExtension);

                if (saveResult != null && saveResult.SaveEntry != null)
                {
                    // Unlike the program path, the log path stores the entry's DisplayFullName,
                    // and this handler does not check IsReadOnly.
                    _view.CommandLineTaskDetail.LogsFilePath = saveResult.SaveEntry.DisplayFullName;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void InsertVariable(MenuEntryEventArgs e)
        {
            try
            {
                // The selection is kept in the field because the generator editor answers later,
                // through its Closed event, after this method has returned.
                _textSelectionArgs = e.MenuEntry.Value as NumeredTextBoxSelectionEventArgs;

                if (_textSelectionArgs != null)
                {
                    GeneratorsDetailModel data = new GeneratorsDetailModel(_view.CommandLineTaskDetail.ScenarioSuite, _view.CommandLineTaskDetail.IsReadOnly);
                    // The selected text is used as a name to look up a generator to preselect in
                    // the editor.
                    GeneratorModel selectedGenerator = data.GetGeneratorFromName(_textSelectionArgs.SelectedText);
                    GeneratorsDetailPresenter presenter = _view.ShowGeneratorsDetail(data, selectedGenerator, string.Empty);
                    // This subscription is made for each opening and is removed in
                    // GeneratorsDetailPresenter_Closed.
                    presenter.Closed += GeneratorsDetailPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void InsertCriteria(MenuEntryEventArgs e)
        {
            try
            {
                _textSelectionArgs = e.MenuEntry.Value as NumeredTextBoxSelectionEventArgs;

                if (_textSelectionArgs != null)
                {
                    // The editor gets the suite and the task's specification id so it can build
                    // criteria against them.
                    TestCriteriaEditorModel data = new TestCriteriaEditorModel(_view.CommandLineTaskDetail.IsReadOnly)
                    {
                        ScenarioSuiteDefinition = _view.CommandLineTaskDetail.ScenarioSuite,
                        ReferenceSpecificationId = _view.CommandLineTaskDetail.Task.SpecificationId
                    };

                    // The presenter is stored so CriteriaEditorPresenter_Closed can detach from
                    // it; opening a second editor before the first closes overwrites this field.
                    _criteriaEditorPresenter = _view.ShowCriteriaEditor(data);
                    _criteriaEditorPresenter.Apply_Clicked += CriteriaEditorPresenter_Apply_Clicked;
                    _criteriaEditorPresenter.Closed += CriteriaEditorPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void GeneratorsDetailPresenter_Closed(object sender, GeneratorsDetailClosedEventArgs e)
        {
            try
            {
                GeneratorsDetailPresenter presenter = sender as GeneratorsDetailPresenter;
                if (presenter != null)
                {
                    // The handler detaches through sender, so each generator editor unsubscribes
                    // itself without a stored field.
                    presenter.Closed -= GeneratorsDetailPresenter_Closed;
                }

                // Closing without choosing a generator leaves Parameters untouched. Otherwise the
                // generator's name is written into the remembered selection's range.
                if (e.SelectedGenerator != null && _textSelectionArgs != null)
                {
                    _view.CommandLineTaskDetail.Parameters = NumeredTextBoxSelectionEventArgs.AddOrReplaceSelection(_view.CommandLineTaskDetail.Parameters, e.SelectedGenerator.Name, _textSelectionArgs);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void CriteriaEditorPresenter_Apply_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // Apply can be clicked several times while the editor stays open. Each click
                // writes the current criteria using the same remembered selection, which is not
                // updated between clicks.
                if (!e.IsNullOrEmpty() && e.Object is CriteriaEditorModel && _textSelectionArgs != null)
                {
                    _view.CommandLineTaskDetail.Parameters = NumeredTextBoxSelectionEventArgs.AddOrReplaceSelection(_view.CommandLineTaskDetail.Parameters, ((CriteriaEditorModel)e.Object).Criteria, _textSelectionArgs);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void CriteriaEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // The field is reset to null so a later opening starts without the old presenter.
                if (_criteriaEditorPresenter != null)
                {
                    _criteriaEditorPresenter.Apply_Clicked -= CriteriaEditorPresenter_Apply_Clicked;
                    _criteriaEditorPresenter.Closed -= CriteriaEditorPresenter_Closed;
                    _criteriaEditorPresenter = null;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        #endregion
    }
}
