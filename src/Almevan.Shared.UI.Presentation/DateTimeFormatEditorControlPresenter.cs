/*
 * Connects a date-time format editor view to its callers: DisplayData pushes a model into the
 * view, and when the view's parent form closes the presenter raises Closed with the edited model
 * or null. RegisterView must run first, since the other methods use the stored view, and
 * UnregisterView detaches the close handler. Exceptions in registration, display and the close
 * handler go to ManageException as critical rather than propagating to the caller.
 */
using System;
using System.Resources;
using System.Windows.Forms;


namespace Almevan.Shared.UI.Presentation
{
    public class DateTimeFormatEditorControlPresenter : PresenterBase
    {
        #region Events
        /// <summary>
        /// Raised once per parent-form close; the argument holds the view's data only when the
        /// dialog ended with OK.
        /// </summary>
        public event EventHandler<ObjectEventArgs<DateTimeFormatEditorModel>> Closed;
        #endregion

        #region Fields
        private IDateTimeFormatEditorControlView _view;
        private ResourceManager _resourceManager;
        #endregion

        #region public methods
        #region RegisterView
        public void RegisterView(IDateTimeFormatEditorControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                // The view is stored and hooked only when the base class accepted it, so after a
                // failed registration _view stays unset.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.ParentForm_Closed += View_ParentForm_Closed;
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
            // Any exception while detaching is swallowed, so unregistering does not throw; if
            // registration never succeeded, nothing is detached.
            try
            {
                if (_view != null)
                {
                    _view.ParentForm_Closed -= View_ParentForm_Closed;
                }
            }
            catch
            {
            }
        }
        #endregion

        #region DisplayData
        public void DisplayData(DateTimeFormatEditorModel data)
        {
            try
            {
                _view.Data = data;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }
        #endregion
        #endregion

        #region private methods
        #region View_ParentForm_Closed
        private void View_ParentForm_Closed(object sender, DialogResultEventArgs e)
        {
            try
            {
                // Any result other than OK, such as Cancel, reaches listeners as null.
                DateTimeFormatEditorModel d = e.DialogResult == DialogResult.OK ? _view.Data : null;
                Closed?.Invoke(this, new ObjectEventArgs<DateTimeFormatEditorModel>(d));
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
