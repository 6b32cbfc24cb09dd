using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.ComponentModel;
using System.Resources;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// SQLQueryTaskDetail TaskDetail presenter
    /// </summary>
    public class SQLQueryTaskDetailControlPresenter : PresenterBase
    {
        #region Fields

        /// <summary>
        /// View
        /// </summary>
        private ISQLQueryTaskDetailControlView _view;

        /// <summary>
        /// Resource manager
        /// </summary>
        private ResourceManager _resourceManager;

        /// <summary>
        /// SQLQueryControlPresenter
        /// </summary>
        private SQLQueryControlPresenter _sQLQueryControlPresenter;

        /// <summary>
        /// Selection used to know where and what was selected 
        /// </summary>
        private NumeredTextBoxSelectionEventArgs _textSelectionArgs;

        /// <summary>
        /// Criteria editor presenter used for Condition action
        /// </summary>
        private TestCriteriaEditorPresenter _criteriaEditorPresenter;

        #endregion

        #region Event

        /// <summary>
        /// Occurs when data change.
        /// </summary>
        public event EventHandler<SQLQueryTaskDetailDataChangedEventArgs> SQLQueryTaskDetail_DataChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Registers the view.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="resourceManager">The resource manager.</param>
        public void RegisterView(ISQLQueryTaskDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (base.IsViewRegistered)
                {
                    // Init
                    _view = view;
                    _resourceManager = resourceManager;

                    // Link events
                    _view.SQLQueryTaskDetail_PropertyChanged += View_SQLQueryTaskDetail_PropertyChanged;
                    _view.BrowseLogsFilePath_Clicked += View_BrowseLogsFilePath_Clicked;

                    // SQLQueryControl
                    _sQLQueryControlPresenter = _view.ShowSQLQueryControl();

                    // Link presenter custom events action
                    _sQLQueryControlPresenter.Query_Actions_Needed += SQLQueryControlPresenter_Query_Actions_Needed;
                }
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.Error, exception);
            }
        }

        /// <summary>
        /// Unregisters the view.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                // Unlink events
                if (_view != null)
                {
                    _view.SQLQueryTaskDetail_PropertyChanged -= View_SQLQueryTaskDetail_PropertyChanged;
                    _view.BrowseLogsFilePath_Clicked -= View_BrowseLogsFilePath_Clicked;
                }

                // Unlink presenter custom events action
                if (_sQLQueryControlPresenter != null)
                {
                    _sQLQueryControlPresenter.Query_Actions_Needed -= SQLQueryControlPresenter_Query_Actions_Needed;
                }
            }
            catch
            {
                // Do nothing, just make sure that no error will be thrown
            }
        }

        /// <summary>
        /// Displays the data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void DisplayData(SQLQueryTaskDetailModel data)
        {
            try
            {
                if (data.UseDefaultConnection)
                {
                    // get default configuration
                    data.DatabaseConnectionName = Context.Instance.Config.DefaultDatabaseConnectionName;
                }

                _view.SQLQueryTaskDetail = data;
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.Error, exception);
            }
        }

        /// <summary>
        /// Handles the SQLQueryTaskDetail_PropertyChanged event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void View_SQLQueryTaskDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "UseDefaultConnection" && _view.SQLQueryTaskDetail.UseDefaultConnection)
                {
                    // get default configuration
                    _view.SQLQueryTaskDetail.DatabaseConnectionName = Context.Instance.Config.DefaultDatabaseConnectionName;
                }

                // create event
                SQLQueryTaskDetailDataChangedEventArgs newEvent = new SQLQueryTaskDetailDataChangedEventArgs(_view.SQLQueryTaskDetail);
                OnSQLQueryTaskDetail_DataChanged(sender, newEvent);
            }
            catch (Exception exception)
            {
                base.ManageException(exception);
            }
        }

        /// <summary>
        /// Handles the BrowseLogsFilePath_Clicked event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void View_BrowseLogsFilePath_Clicked(object sender, EventArgs e)
        {
            try
            {
                // save file dialog
                string txtFilter = ResourceUtil.GetResource(_resourceManager, "ttlSQLQueryTaskDetailControl_BrowseLogsFilePathFile");
                SaveDialogResult saveDialogResult = this._view.ShowLocalSaveDialog(txtFilter, DocumentPackageType.CSV, DocumentPackageTypeUtil.GetNewFileName(DocumentPackageType.CSV));
                if (saveDialogResult != null && saveDialogResult.SaveEntry != null)
                {
                    // set log file path
                    _view.SQLQueryTaskDetail.LogsFilePath = saveDialogResult.SaveEntry.DisplayFullName;
                }
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.Error, exception);
            }
        }

        #region Methods - Presenter custom events action

        /// <summary>
        /// Handles the Query_Actions_Needed event of the SQLQueryControlPresenter.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TextSelectionActionsNeededEventArgs" /> instance containing the event data.</param>
        private void SQLQueryControlPresenter_Query_Actions_Needed(object sender, TextSelectionActionsNeededEventArgs e)
        {
            try
            {
                // Create new property for use in custom actions
                var selectedTextEvent = new NumeredTextBoxSelectionEventArgs(e.StartPosition, e.EndPosition, e.SelectedText);
                // Fetch and add Insert Variable Action
                string insertVariableActionName = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertVariable");
                e.Actions.Add(new MenuEntry { DisplayName = insertVariableActionName, Value = selectedTextEvent, EventHandler = InsertVariable });

                // Fetch and add Insert Criteria Action
                insertVariableActionName = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertCriteria");
                e.Actions.Add(new MenuEntry { DisplayName = insertVariableActionName, Value = selectedTextEvent, EventHandler = InsertCriteria });
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.Error, exception);
            }
        }

        /// <summary>
        /// Used to Open Generator Detail Panel
        /// </summary>
        /// <param name="e">The <see cref="MenuEntryEventArgs" /> instance containing the event data.</param>
        private void InsertVariable(MenuEntryEventArgs e)
        {
            try
            {
                _textSelectionArgs = e.MenuEntry.Value as NumeredTextBoxSelectionEventArgs;

                if (_textSelectionArgs != null)
                {
                    string GeneratorsDetailTitle = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_GeneratorsDetailTitle");

                    // Get all generators and the one selected
                    GeneratorsDetailModel generatorsData = new GeneratorsDetailModel(_view.SQLQueryTaskDetail.ScenarioSuite, _view.SQLQueryTaskDetail.IsReadOnly);
                    GeneratorModel selectedGenerator = generatorsData.GetGeneratorFromName(_textSelectionArgs.SelectedText);

                    // Launch panel
                    var generatorsDetailPresenter = _view.ShowGeneratorsDetail(generatorsData, selectedGenerator, string.Empty);
                    generatorsDetailPresenter.Closed += GeneratorsDetailPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Used to Open Criteria Editor Panel
        /// </summary>
        /// <param name="e">The <see cref="MenuEntryEventArgs" /> instance containing the event data.</param>
        private void InsertCriteria(MenuEntryEventArgs e)
        {
            try
            {
                _textSelectionArgs = e.MenuEntry.Value as NumeredTextBoxSelectionEventArgs;

                if (_textSelectionArgs != null)
                {
                    // Create context needed by the criteria editor
                    TestCriteriaEditorModel contextualData = new TestCriteriaEditorModel(this._view.SQLQueryTaskDetail.IsReadOnly)
                    {
                        ScenarioSuiteDefinition = this._view.SQLQueryTaskDetail.ScenarioSuite,
                        ReferenceSpecificationId = this._view.SQLQueryTaskDetail.SpecificationId,
                    };

                    _criteriaEditorPresenter = this._view.ShowCriteriaEditor(contextualData);
                    _criteriaEditorPresenter.Apply_Clicked += CriteriaEditorPresenter_Apply_Clicked;
                    _criteriaEditorPresenter.Closed += CriteriaEditorPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the Closed event of the GeneratorsDetailPresenter.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GeneratorsDetailClosedEventArgs"/> instance containing the event data.</param>
        private void GeneratorsDetailPresenter_Closed(object sender, GeneratorsDetailClosedEventArgs e)
        {
            try
            {
                // Unlink events
                GeneratorsDetailPresenter presenter = sender as GeneratorsDetailPresenter;
                if (presenter != null)
                {
                    presenter.Closed -= GeneratorsDetailPresenter_Closed;
                }

                // Replace selected value with Generator
                if (_textSelectionArgs != null && e.SelectedGenerator != null)
                {
                    _view.SQLQueryTaskDetail.Query = NumeredTextBoxSelectionEventArgs.AddOrReplaceSelection
                                           (_view.SQLQueryTaskDetail.Query, e.SelectedGenerator.Name, _textSelectionArgs);
                }
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.Error, exception);
            }
        }

        /// <summary>
        /// Handles the Apply_Clicked event of the criteria editor presenter.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ObjectEventArgs"/> instance containing the event data.</param>
        private void CriteriaEditorPresenter_Apply_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                if (_textSelectionArgs != null && !ObjectEventArgsUtil.IsNullOrEmpty(e) && e.Object is CriteriaEditorModel)
                {
                    CriteriaEditorModel criteria = (CriteriaEditorModel)e.Object;
                    _view.SQLQueryTaskDetail.Query = NumeredTextBoxSelectionEventArgs.AddOrReplaceSelection(
                        _view.SQLQueryTaskDetail.Query, criteria.Criteria, _textSelectionArgs);
                }
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.Error, exception);
            }
        }

        /// <summary>
        /// Handles the Closed event of the criteria editor presenter.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void CriteriaEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // Unlink events
                if (_criteriaEditorPresenter != null)
                {
                    _criteriaEditorPresenter.Apply_Clicked -= CriteriaEditorPresenter_Apply_Clicked;
                    _criteriaEditorPresenter.Closed -= CriteriaEditorPresenter_Closed;
                }

                _criteriaEditorPresenter = null;
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.Error, exception);
            }
        }

        #endregion

        /// <summary>
        /// Occurs when data change.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SQLQueryTaskDetailDataChangedEventArgs"/> instance containing the event data.</param>
        private void OnSQLQueryTaskDetail_DataChanged(object sender, SQLQueryTaskDetailDataChangedEventArgs e)
        {
            if (SQLQueryTaskDetail_DataChanged != null)
            {
                SQLQueryTaskDetail_DataChanged(sender, e);
            }
        }

        #endregion Methods
    }
}
