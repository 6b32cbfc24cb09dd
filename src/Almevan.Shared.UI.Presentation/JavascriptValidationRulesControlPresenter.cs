/*
 * Backs a view that lists JavaScript scripts in a BindingList-based model and exposes the
 * selection and the model to owners. Edit, new-script and data-change events from the view are
 * relayed outward, the last one carrying the current script list; delete and delete-all are
 * handled here after a Yes/No confirmation. DisplayData replaces the model, and SetReadOnly and
 * the two Enable methods pass settings straight to the view. RegisterView must run before any
 * other member, since each reaches the view through _view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using System.Linq;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    public class JavascriptValidationRulesControlPresenter : PresenterBase
    {
        #region Events
        /// <summary>
        /// Sent whenever the view reports a data change, with the model's current Scripts rather
        /// than only what changed.
        /// </summary>
        public event EventHandler<ObjectEventArgs<IEnumerable<JsScript>>> Data_Changed;
        public event EventHandler<ObjectEventArgs<JsScript>> NewScript_Added;
        public event EventHandler<ObjectEventArgs<JsScript>> EditScript_Clicked;
        #endregion

        #region Fields
        private IJavascriptValidationRulesControlView _view;
        private ResourceManager _resourceManager;
        #endregion

        #region public methods
        #region RegisterView
        public void RegisterView(IJavascriptValidationRulesControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // Unlike the other presenters here, the view is stored and its five events hooked
                // whether or not the base class marked it registered.
                _view = view;
                _resourceManager = resourceManager;
                _view.Data_Changed += View_Data_Changed;
                _view.NewScript_Added += View_NewScript_Added;
                _view.Edit_Clicked += View_Edit_Clicked;
                _view.DeleteAll_Clicked += View_DeleteAll_Clicked;
                _view.Delete_Clicked += View_Delete_Clicked;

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
                    _view.Data_Changed -= View_Data_Changed;
                    _view.NewScript_Added -= View_NewScript_Added;
                    _view.Edit_Clicked -= View_Edit_Clicked;
                    _view.DeleteAll_Clicked -= View_DeleteAll_Clicked;
                    _view.Delete_Clicked -= View_Delete_Clicked;
                }
            }
            catch
            {
            }
        }
        #endregion
        #endregion

        #region private methods
        #region View_Data_Changed
        /// <summary>
        /// There is no try block here, so an exception from a subscriber or from reading _view.Data
        /// propagates to the view.
        /// </summary>
        private void View_Data_Changed(object sender, EventArgs e)
        {
            Data_Changed?.Invoke(sender, new ObjectEventArgs<IEnumerable<JsScript>>(_view.Data.Scripts));
        }
        #endregion

        #region View_NewScript_Added
        private void View_NewScript_Added(object sender, ObjectEventArgs<JsScript> e)
        {
            NewScript_Added?.Invoke(sender, e);
        }
        #endregion

        #region View_Edit_Clicked
        private void View_Edit_Clicked(object sender, ObjectEventArgs<JsScript> e)
        {
            EditScript_Clicked?.Invoke(sender, e);
        }
        #endregion

        #region View_DeleteAll_Clicked
        private void View_DeleteAll_Clicked(object sender, EventArgs e)
        {
            try
            {
                var title = _resourceManager.GetResource("ttlJavascriptValidationRulesControl_DeleteAllScriptConfirmation");
                var msg = _resourceManager.GetResource("lblJavascriptValidationRulesControl_DeleteAllScriptConfirmation");

                if (ShowQuestion(new QuestionMessage(title, msg, MessageBoxButton.YesNo)) == DialogResult.Yes)
                {
                    // The filter keeps read-only scripts, and ToList copies the matches first so
                    // removing them does not alter the sequence being enumerated; with two
                    // editable scripts and one read-only script, one script remains.
                    _view.Data.Scripts.Where(x => !x.IsReadOnly).ToList().ForEach(x => _view.Data.Scripts.Remove(x));
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region View_Delete_Clicked
        private void View_Delete_Clicked(object sender, ObjectEventArgs<JsScript> e)
        {
            try
            {
                var title = _resourceManager.GetResource("ttlJavascriptValidationRulesControl_DeleteScriptConfirmation");
                var msg = _resourceManager.GetResource("lblJavascriptValidationRulesControl_DeleteScriptConfirmation");

                // ShowQuestion here is called on the presenter itself, not on the view; only Yes
                // removes the clicked script.
                if (ShowQuestion(new QuestionMessage(title, msg, MessageBoxButton.YesNo)) == DialogResult.Yes)
                {
                    _view.Data.Scripts.Remove(e.Object);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Read live from the view on each access, with no copy kept in the presenter.
        /// </summary>
        public JsScript SelectedScript
        {
            get { return _view.SelectedScript; }
        }
        public JavascriptValidationRulesModel Data
        {
            get { return _view.Data; }
        }
        #region DisplayData
        public void DisplayData(IList<JsScript> scripts)
        {
            try
            {
                // A new model is created on each call, with the given list wrapped in a
                // BindingList whose change notifications the view can bind to.
                _view.Data = new JavascriptValidationRulesModel { Scripts = new BindingList<JsScript>(scripts) };
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region SetReadOnly
        public void SetReadOnly(bool isReadOnly)
        {
            try
            {
                // Passed to the view unchanged; the delete handlers in this presenter do not check
                // it.
                _view.IsReadOnly = isReadOnly;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion

        #region EnableGroupingByJsScriptGroup
        /// <summary>
        /// Not wrapped in try, so a call before RegisterView fails on the null _view.
        /// </summary>
        public void EnableGroupingByJsScriptGroup()
        {
            _view.EnableGroupingByJsScriptGroup();
        }
        #endregion

        #region EnableJsScriptToggling
        public void EnableJsScriptToggling()
        {
            _view.EnableJsScriptToggling();
        }
        #endregion
    }
}
