/*
 * Drives a dialog comparing a field's table values in two profiles. RegisterView hooks the view's
 * checkbox, close and example events. DisplayData has the model list either all entries or only
 * the differing ones, according to the checkbox, and then hands the model to the view. Toggling
 * the checkbox replays DisplayData with the model the view already holds, so the list is rebuilt
 * in place. Example requests are passed on to the owner through ViewExample_Clicked.
 */
using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Presenter of the dialog comparing the table values of a field in two profiles:
    /// all the values, or only those found on one side.
    /// </summary>
    public class FieldTableDifferencesPresenter : PresenterBase
    {
        #region Variables

        private IFieldTableDifferencesView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the user asks for the messages holding a value (the value is in the event argument).
        /// </summary>
        public event EventHandler<ObjectEventArgs> ViewExample_Clicked;

        #endregion

        #region Register

        public void RegisterView(IFieldTableDifferencesView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                // Handlers are attached only when the base class accepted the view; otherwise
                // _view stays null.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.ShowDataDifferencesOnly_CheckChanged += View_ShowDataDifferencesOnly_CheckChanged;
                    _view.Close_Clicked += View_Close_Clicked;
                    _view.ViewExample_Clicked += View_ViewExample_Clicked;
                }
            }
            catch (Exception exception)
            {
                // Registration errors are reported as major, as are display and close errors
                // below.
                ManageException(ErrorType.MajorReport, exception);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.ShowDataDifferencesOnly_CheckChanged -= View_ShowDataDifferencesOnly_CheckChanged;
                    _view.Close_Clicked -= View_Close_Clicked;
                    _view.ViewExample_Clicked -= View_ViewExample_Clicked;
                }
            }
            catch { }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the table values of the field, as the "show data differences only" box asks.
        /// </summary>
        /// <param name="data">The field compared.</param>
        public void DisplayData(FieldTableDifferencesModel data)
        {
            try
            {
                // The model is filtered before it is handed to the view, so the view receives the
                // list that matches the checkbox.
                ListEntries(data);
                _view.FieldTableDifferencesData = data;
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.MajorReport, exception);
            }
        }

        private void ListEntries(FieldTableDifferencesModel data)
        {
            // A null model leaves nothing to list; DisplayData still passes null on to the view.
            if (data == null)
            {
                return;
            }

            // The checkbox is read on each call, so every DisplayData follows its current state.
            if (_view.ShowDataDifferencesOnly)
            {
                data.ListDifferentEntries();
            }
            else
            {
                data.ListAllEntries();
            }
        }

        #endregion

        #region View events

        private void View_ShowDataDifferencesOnly_CheckChanged(object sender, EventArgs e)
        {
            // The model is read back from the view rather than kept here, so a toggle works on
            // whatever was last displayed.
            DisplayData(_view.FieldTableDifferencesData);
        }

        private void View_Close_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseFieldTableDifferences();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.MajorReport, exception);
            }
        }

        private void View_ViewExample_Clicked(object sender, ObjectEventArgs e)
        {
            // Passes the request on with this presenter as sender; the value travels unchanged in
            // the same arguments.
            ViewExample_Clicked?.Invoke(this, e);
        }

        #endregion
    }
}
