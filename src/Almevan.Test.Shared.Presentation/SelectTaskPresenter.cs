/*
 * Runs a task-selection dialog: it binds a SelectTaskModel to the view and reacts to the view's
 * property-change, selection, OK and Cancel events. Selecting a task rebuilds the model's task
 * path from the task's scenario and action parents, and a non-empty path enables OK. OK raises
 * Closed with the model and Cancel raises it with null; in both cases the view is closed
 * afterwards. RegisterView must run before the handlers can fire, and UnregisterView detaches
 * them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Test.BusinessObject;
using System.Resources;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared.Util;

namespace Almevan.Test.Shared.Presentation {
    public class SelectTaskPresenter : PresenterBase {
        #region Events

        /// <summary>
        /// Subscribers receive the selected model in Object, or null when the dialog was cancelled.
        /// </summary>
        public event EventHandler<ObjectEventArgs> Closed;

        #endregion // Events


        #region Data Members

        private ISelectTaskView _view;
        private ResourceManager _resourceManager;
        private SelectTaskModel _data;

        #endregion // Data Members

        #region Constructors

        public SelectTaskPresenter(SelectTaskModel model) {
            _data = model;
        }

        #endregion // Constructors

        #region Methodes

        /// <summary>
        /// Registers the view with the presenter. This method registers the events of the view for the class.
        /// </summary>
        /// <param name="view">View instance.</param>
        /// <param name="resourceManager">ResourceManager instance.</param>
        public void RegisterView(ISelectTaskView view, ResourceManager resourceManager) {
            try {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered) {
                    // The view is stored and hooked only when base registration reports success.
                    // If the constructor was given a null model, a new empty model is bound
                    // instead, so SelectTaskData is not null afterwards.
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.SelectTaskData_PropertyChanged += View_SelectTaskData_PropertyChanged;
                    _view.Task_SelectionChanged += View_Task_SelectionChanged;
                    _view.Ok_Clicked += View_Ok_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;

                    // Bind Select Task data to the view
                    _view.SelectTaskData = _data ?? new SelectTaskModel(null);
                }
            }
            catch (Exception ex) {
                // Failures are passed to ManageException instead of reaching the caller.
                ManageException(ErrorType.View, ex);
            }
        }

        /// <summary>
        /// Unregisters the view from the presenter. This method unregisters the events of the view from the class.
        /// </summary>
        public void UnregisterView() {
            try {
                // If RegisterView never stored a view, nothing is detached; any exception while
                // detaching is swallowed.
                if (_view != null) {
                    _view.SelectTaskData_PropertyChanged -= View_SelectTaskData_PropertyChanged;
                    _view.Task_SelectionChanged -= View_Task_SelectionChanged;
                    _view.Ok_Clicked -= View_Ok_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                }
            }
            catch (Exception) { // Ignore inner exception
            }
        }

        private void View_SelectTaskData_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            try {
                if (e.PropertyName == SelectTaskModel.PROPERTY_TASK_PATH) {
                    // OK is enabled only while TaskPath is neither null nor empty, so the reset in
                    // the selection handler disables it.
                    _view.OkEnabled = !String.IsNullOrEmpty(_view.SelectTaskData.TaskPath);
                }
            }
            catch (Exception ex) {
                ManageException(ErrorType.View, ex);
            }
        }

        private void View_Task_SelectionChanged(object sender, ObjectEventArgs e) {
            try {
                // The path is cleared first, so a selection that yields no full path leaves OK
                // disabled instead of keeping the previous path.
                _view.SelectTaskData.TaskPath = String.Empty;

                // A selected object that is not a BaseTaskDefinition becomes null here, and no
                // path is built.
                _view.SelectTaskData.SelectedTask = e.Object as BaseTaskDefinition;
                if (_view.SelectTaskData.SelectedTask != null) {
                    BaseTaskDefinition.FindTaskParent(_view.SelectTaskData.SelectedTask, out var actionParent, out var scenarioParent, _view.SelectTaskData.ScenarioSuite);
                    // A path is built only when both the scenario parent and the action parent
                    // were found in the model's scenario suite.
                    if (scenarioParent != null && actionParent != null) {
                        _view.SelectTaskData.TaskPath = new FunctionCallerTaskPath(scenarioParent.Name, actionParent.Name, _view.SelectTaskData.SelectedTask.Name).ToString();
                    }
                }
            }
            catch (Exception ex) {
                ManageException(ErrorType.View, ex);
            }
        }

        private void View_Ok_Clicked(object sender, EventArgs e) {
            try {
                Close(_view.SelectTaskData);
            }
            catch (Exception ex) {
                ManageException(ErrorType.View, ex);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e) {
            try {
                Close(null);
            }
            catch (Exception ex) {
                ManageException(ErrorType.View, ex);
            }
        }

        protected void OnClosed(ObjectEventArgs e) {
            // With no subscribers, closing still proceeds without raising anything.
            if (Closed != null) {
                Closed(this, e);
            }
        }

        private void Close(SelectTaskModel data) {
            // Closed is raised before the view is closed, so subscribers run while the view is
            // still open.
            OnClosed(new ObjectEventArgs(data));
            _view.CloseSelectTask();
        }

        #endregion // Methodes
    }
}
