/*
 * Presents a criteria editor dialog: it wires the view's property-change, insert, apply and cancel
 * events to handlers, and keeps a sub-presenter for the control of the chosen criteria type.
 * RegisterView forces the model to the phone-number type, fills the type list, hands the model to
 * the view and shows that type's control. Changing the type in the view swaps the control. Insert
 * splices the control's value into the criteria text at the current selection. Apply raises
 * Apply_Clicked with the view's model and then closes, while Cancel only closes; closing raises
 * Closed before the view itself is told to close.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Criteria Editor Presenter
    /// </summary>
    public class CriteriaEditorPresenter : PresenterBase
    {
        #region Members

        /// <summary>
        /// Model this presenter edits; the constructor makes it non-null, so later code reads it
        /// without checks.
        /// </summary>
        protected CriteriaEditorModel _data;
        protected ICriteriaEditorView _view;
        protected System.Resources.ResourceManager _resourceManager;
        /// <summary>
        /// Presenter of the control shown for the current criteria type; Insert reads its value and
        /// skips the value when this is null.
        /// </summary>
        protected BaseCriteriaTypeControlPresenter _criteriaTypePresenter;

        #endregion 

        #region Events

        #region Apply_Clicked
        /// <summary>
        /// Ocuurs when the Apply button is clicked.
        /// </summary>
        public event EventHandler<ObjectEventArgs> Apply_Clicked;
        #endregion

        #region Closed
        /// <summary>
        /// Occurs when the CriteriaEditor is closed.
        /// </summary>
        public event EventHandler<EventArgs> Closed;
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public CriteriaEditorPresenter(CriteriaEditorModel data)
        {
            // A null model is replaced by a fresh one built with false, so RegisterView can set
            // its CriteriaType without a null check.
            _data = data ?? new CriteriaEditorModel(false);
        }
        #endregion

        #region Registration

        #region RegisterView
        /// <summary>
        /// Register the view
        /// </summary>
        /// <param name="view"></param>
        /// <param name="resourceManager"></param>
        public virtual void RegisterView(ICriteriaEditorView view, System.Resources.ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // The view fields and handlers are only set when the base registration reports
                // success; otherwise _view stays as it was.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    
                    _view.CriteriaEditor_PropertyChanged += View_CriteriaEditor_PropertyChanged;
                    _view.Insert_Clicked += View_Insert_Clicked;
                    _view.Apply_Clicked += View_Apply_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;
                    
                    // Any criteria type already in the model is overwritten, so the editor always
                    // opens on the phone-number type.
                    _data.CriteriaType = CriteriaType.PhoneNumberRegex;
                    InitializeDisplay();
                    
                    // This assignment must come before the next call, because
                    // ShowCriteriaTypeControl is passed the type read back from the view's model.
                    _view.CriteriaEditorData = _data;
                    ShowCriteriaTypeControl(_view.CriteriaEditorData.CriteriaType);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region UnregisterView
        /// <summary>
        /// UnRegister the view
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.CriteriaEditor_PropertyChanged -= View_CriteriaEditor_PropertyChanged;
                    _view.Insert_Clicked -= View_Insert_Clicked;
                    _view.Apply_Clicked -= View_Apply_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                }

                // Runs even when no view was ever registered; in this class it has an empty body.
                UnregisterCriteriaTypePresenter();
            }

            catch (Exception)
            {
            }
        }
        #endregion

        #endregion

        #region Event Consumers

        #region View_CriteriaEditor_PropertyChanged
        /// <summary>
        /// Manage the CriteriaEditor_PropertyChanged event from the view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_CriteriaEditor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Only a change of the criteria type swaps the control; every other property
                // change is ignored.
                if (e.PropertyName == CriteriaEditorModel.PROPERTY_CRITERIA_TYPE)
                {
                    ShowCriteriaTypeControl(_view.CriteriaEditorData.CriteriaType);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region View_Insert_Clicked
        /// <summary>
        /// Manage the Insert_Clicked event from the view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_Insert_Clicked(object sender, EventArgs e)
        {
            try
            {
                int start, length;

                StringBuilder inserted = new StringBuilder(3);

                // The selection is given as a start index and a length in the criteria text; the
                // text in that range is replaced by the control's value.
                _view.GetCriteriaSelection(out start, out length);

                if (start > 0)
                {
                    inserted.Append(_view.CriteriaEditorData.Criteria.Substring(0, start));
                }

                if (_criteriaTypePresenter != null)
                {
                    inserted.Append(_criteriaTypePresenter.GetValue());
                }

                // Worked example: Criteria "abcdef", start 2, length 2, value "XY" gives "ab" +
                // "XY" + "ef" = "abXYef"; with length 0 the value is inserted at the caret and
                // nothing is removed.
                int end = start + length;
                // When the selection reaches the end of the text, no tail is appended.
                if (_view.CriteriaEditorData.Criteria != null && end < _view.CriteriaEditorData.Criteria.Length)
                {
                    inserted.Append(_view.CriteriaEditorData.Criteria.Substring(end, _view.CriteriaEditorData.Criteria.Length - end));
                }

                // The criteria text is replaced by the rebuilt string.
                _view.CriteriaEditorData.Criteria = inserted.ToString();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region View_Apply_Clicked
        /// <summary>
        /// Manage the Apply_Clicked event from the view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_Apply_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Subscribers get the view's model object itself, not a copy, and see it before
                // the editor closes.
                OnApply_Clicked(new ObjectEventArgs(_view.CriteriaEditorData));
                CloseCriteriaEditor();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region View_Cancel_Clicked
        /// <summary>
        /// Manage the Cancel_Clicked event from the view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                CloseCriteriaEditor();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #endregion

        #region Event Publishers

        #region OnApply_Clicked
        /// <summary>
        /// Triggers the Apply_Clicked event
        /// </summary>
        /// <param name="e"></param>
        protected void OnApply_Clicked(ObjectEventArgs e)
        {
            if (Apply_Clicked != null)
            {
                Apply_Clicked(this, e);
            }
        }
        #endregion

        #region OnClosed
        /// <summary>
        /// Triggers the Closed event
        /// </summary>
        /// <param name="e"></param>
        protected void OnClosed(EventArgs e)
        {
            if (Closed != null)
            {
                Closed(this, e);
            }
        }
        #endregion

        #endregion

        #region Helpers

        /// <summary>
        /// Initialize display
        /// </summary>
        protected virtual void InitializeDisplay()
        {
            // Only these three types are offered, in this order; ShowCriteriaTypeControl handles
            // the same three.
            _view.CriteriaTypes = new List<CriteriaType>{ CriteriaType.PhoneNumberRegex, CriteriaType.DateTimeRegex, CriteriaType.CustomRegex };
        }

        /// <summary>
        /// Show the criteria type control
        /// </summary>
        /// <param name="type"></param>
        protected virtual void ShowCriteriaTypeControl(CriteriaType type)
        {
            // The previous control presenter is released before a new one is shown.
            UnregisterCriteriaTypePresenter();
            if (type == CriteriaType.PhoneNumberRegex)
            {
                _criteriaTypePresenter = _view.ShowRegexCriteriaControl(CriteriaType.PhoneNumberRegex);
            }
            else if(type == CriteriaType.DateTimeRegex)
            {
                _criteriaTypePresenter = _view.ShowRegexCriteriaControl(CriteriaType.DateTimeRegex);
            }

            if(type == CriteriaType.CustomRegex)
            {
                _criteriaTypePresenter = _view.ShowRegexCriteriaControl(CriteriaType.CustomRegex);
            }

        }

        /// <summary>
        /// Unregister the control of the current criteria type control
        /// </summary>
        protected virtual void UnregisterCriteriaTypePresenter()
        {
        }

        /// <summary>
        /// Close the criteria editor
        /// </summary>
        private void CloseCriteriaEditor()
        {
            // Closed is raised while the view is still open, then the view is asked to close.
            OnClosed(EventArgs.Empty);
            _view.CloseCriteriaEditor();
        }
        #endregion
    }
}
