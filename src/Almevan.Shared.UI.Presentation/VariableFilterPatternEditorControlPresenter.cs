/*
 * Presents an editor for a variable filter pattern: it holds the pattern model, hands it to the
 * view and reacts to the view's edit, delete and close events. RegisterView must run first, since
 * every handler works on the model through the view it stores. The handlers keep one rule between
 * pattern type and entries: an Include pattern must have at least one entry. Any property change
 * sets a flag, and when the parent form closes that flag decides whether the user is asked to keep
 * or discard edits. Each path that closes through the presenter raises Closed with the model's
 * object or null, and then closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared.Util;


namespace Almevan.Shared.UI.Presentation
{
    public class VariableFilterPatternEditorControlPresenter : PresenterBase
    {        
        #region Properties

        /// <summary>
        /// Stored only when the base registration succeeds, so it stays null if registration was
        /// refused.
        /// </summary>
        private IVariableFilterPatternEditorControlView _view = null;
        private ResourceManager _resourceManager = null;

        /// <summary>
        /// Never null after construction. After registration the handlers read and change it
        /// through _view.VariableFilterPattern, not through this field.
        /// </summary>
        private VariableFilterPatternEditorModel _data = null;

        /// <summary>
        /// Set by every property-changed notification and never cleared here, so once it is set,
        /// closing the form always asks the question.
        /// </summary>
        private bool _dataChanged = false;

        #endregion
        
        #region Events

        //Subscribable
        public event EventHandler<ObjectEventArgs> Closed;

        #endregion
        
        #region Constructors

        public VariableFilterPatternEditorControlPresenter(VariableFilterPatternEditorModel data)
        {
            // A null argument gives an empty model, so the view always receives an instance.
            _data = data ?? new VariableFilterPatternEditorModel();
        }

        #endregion
        
        #region "Methods for view members"

        public void RegisterView(IVariableFilterPatternEditorControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // If the base class declines the view, no handlers are attached and _view stays
                // null.
                if (this.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    
                    _view.VariableFilterPattern_PropertyChanging += View_VariableFilterPattern_PropertyChanging;
                    _view.VariableFilterPattern_PropertyChanged += View_VariableFilterPattern_PropertyChanged;

                    _view.AddVariableFilterPatternEntry_Clicked += View_AddVariableFilterPatternEntry_Clicked;
                    _view.DeleteVariableFilterPatternEntry_Clicked += View_DeleteVariableFilterPatternEntry_Clicked;
                    _view.DeleteAllVariableFilterPatternEntry_Clicked += View_DeleteAllVariableFilterPatternEntry_Clicked;

                    _view.ParentForm_Closing += View_ParentForm_Closing;
                    _view.OK_Clicked += View_OK_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;

                    // The model is handed to the view only after all handlers are attached.
                    _view.VariableFilterPattern = _data;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                // Guards the case where RegisterView never stored a view.
                if (_view != null)
                {
                    _view.VariableFilterPattern_PropertyChanging -= View_VariableFilterPattern_PropertyChanging;
                    _view.VariableFilterPattern_PropertyChanged -= View_VariableFilterPattern_PropertyChanged;

                    _view.AddVariableFilterPatternEntry_Clicked -= View_AddVariableFilterPatternEntry_Clicked;
                    _view.DeleteVariableFilterPatternEntry_Clicked -= View_DeleteVariableFilterPatternEntry_Clicked;
                    _view.DeleteAllVariableFilterPatternEntry_Clicked -= View_DeleteAllVariableFilterPatternEntry_Clicked;

                    _view.ParentForm_Closing -= View_ParentForm_Closing;
                    _view.OK_Clicked -= View_OK_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Vetoes a switch to Include while the pattern has no entries. For example, with zero
        /// entries and the user choosing Include, a warning is shown and e.Cancel is set, so the
        /// type is left unchanged.
        /// </summary>
        private void View_VariableFilterPattern_PropertyChanging(object sender, DataChangingEventArgs e)
        {
            try
            {
                if (e.PropertyName == "VariableFilterPatternType")
                {
                    // Equals is called on the enum constant, so a NewValue of any other type or
                    // value compares false and the change goes through.
                    if (VariableFilterPatternType.Include.Equals(e.NewValue) == true)
                    {
                        if (_view.VariableFilterPattern.ContainsEntry == false)
                        {
                            string warningTitle =
                                ResourceUtil.GetResource(_resourceManager, "ttlVariableFilterPatternEditorControl_IncludeNothingWarning");
                            string warningMessage =
                                ResourceUtil.GetResource(_resourceManager, "lblVariableFilterPatternEditorControl_IncludeNothingWarning");

                            _view.ShowWarning(new WarningMessage(
                                warningTitle, warningMessage));

                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Keeps the same rule from the other side: when a change to Entries leaves an Include
        /// pattern empty, the user is warned and the type is forced to Exclude.
        /// </summary>
        private void View_VariableFilterPattern_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "Entries")
                {
                    if (_view.VariableFilterPattern.ContainsEntry == false)
                    {
                        if (_view.VariableFilterPattern.VariableFilterPatternType == VariableFilterPatternType.Include)
                        {
                            string warningTitle =ResourceUtil.GetResource(_resourceManager, "ttlVariableFilterPatternEditorControl_IncludeNothingWarning");
                            string warningMessage = ResourceUtil.GetResource(_resourceManager, "lblVariableFilterPatternEditorControl_IncludeNothingWarning");

                            _view.ShowWarning(new WarningMessage(warningTitle, warningMessage));

                            _view.VariableFilterPattern.VariableFilterPatternType = VariableFilterPatternType.Exclude;
                        }
                    }
                }

                // Reached for every property name, not only Entries, as long as nothing above
                // threw.
                _dataChanged = true;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_AddVariableFilterPatternEntry_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Adds a blank entry to the model the view shows, not to a copy.
                _view.VariableFilterPattern.Entries.Add(new VariableFilterPatternEntryModel());
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_DeleteVariableFilterPatternEntry_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // The as cast makes anything that is not an entry, including null, a silent no-op.
                VariableFilterPatternEntryModel entry = e.Object as VariableFilterPatternEntryModel;
                if (entry != null)
                {
                    _view.VariableFilterPattern.Entries.Remove(entry);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void View_DeleteAllVariableFilterPatternEntry_Clicked(object sender, EventArgs e)
        {
            try
            {
                // With no entries there is nothing to clear and no question is asked.
                if (_view.VariableFilterPattern.ContainsEntry == true)
                {
                    // Only confirm deletion if there are at least two entries
                    if (_view.VariableFilterPattern.Entries.Count > 1)
                    {
                        string warningTitle =
                            ResourceUtil.GetResource(_resourceManager, "ttlVariableFilterPatternEditorControl_DeleteAllVariableFilterPatternEntry");
                        string warningMessage =
                            ResourceUtil.GetResource(_resourceManager, "lblVariableFilterPatternEditorControl_DeleteAllVariableFilterPatternEntry");

                        if (_view.ShowQuestion(new QuestionMessage(
                            warningTitle, warningMessage, MessageBoxButton.YesNo)) != DialogResult.Yes)
                        {
                            return;
                        }
                    }

                    // Reached with one entry without asking, or with two or more after a Yes. For
                    // example, with three entries and the answer No, the earlier return leaves all
                    // three.
                    _view.VariableFilterPattern.Entries.Clear();
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Runs only for closes that do not come through Close, because Close detaches this handler
        /// first. With no recorded change the close goes ahead untouched.
        /// </summary>
        private void View_ParentForm_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                if (_dataChanged == true)
                {
                    string warningTitle =
                        ResourceUtil.GetResource(_resourceManager, "ttlVariableFilterPatternEditorControl_CloseWithoutSaving");
                    string warningMessage =
                        ResourceUtil.GetResource(_resourceManager, "lblVariableFilterPatternEditorControl_CloseWithoutSaving");

                    switch (_view.ShowQuestion(new QuestionMessage(
                        warningTitle, warningMessage, MessageBoxButton.YesNoCancel)))
                    {
                        // Yes keeps the edits and No discards them. Cancel and any other result
                        // stop the form from closing.
                        case DialogResult.Yes:

                            this.Close(true);
                            break;
                        
                        case DialogResult.No:

                            this.Close(false);
                            break;

                        case DialogResult.Cancel:
                        default:

                            e.Cancel = true;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Closes straight away and keeps the edits, without the unsaved-changes question.
        /// </summary>
        private void View_OK_Clicked(object sender, EventArgs e)
        {
            this.Close(true);
        }

        /// <summary>
        /// Closes straight away and discards the edits, without asking.
        /// </summary>
        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            this.Close(false);
        }

        /// <summary>
        /// Closed is raised only when something has subscribed to it.
        /// </summary>
        private void OnClosed(ObjectEventArgs e)
        {
            if (Closed != null)
            {
                Closed(this, e);
            }
        }

        #endregion

        /// <summary>
        /// Detaches the closing handler before CloseForm, so the form's own closing event does not
        /// run View_ParentForm_Closing and ask a second time. Subscribers get the object from
        /// GetObjectFromModel when keepChanges is true and null when it is false, and they can tell
        /// the two cases apart by that null.
        /// </summary>
        private void Close(bool keepChanges)
        {
            _view.ParentForm_Closing -= View_ParentForm_Closing;

            this.OnClosed(new ObjectEventArgs(keepChanges ? _view.VariableFilterPattern.GetObjectFromModel() : null));

            _view.CloseForm();
        }
    }    
}
