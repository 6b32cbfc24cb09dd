/*
 * Mediates between a view that lists the children of a selected specification element (message,
 * segment group, segment or field) and the code that hosts it. RegisterView subscribes handlers to
 * the view's events and UnregisterView detaches the same set, while DisplayData builds a title and
 * hands the model to the view. Add, import and open-editor clicks are re-raised outward unchanged.
 * Deletions, bulk property edits and segment renames are checked here, with questions asked
 * through the view, and then applied. Remembered answers live in Context.Instance and are shared
 * with other code. RegisterView must run first, because every other member reads _view.
 */
#region Using Directives

using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

#endregion

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Holds no state besides the registered view and resource manager, so the presenter becomes
    /// usable only after RegisterView succeeds.
    /// </summary>
    public class ElementChildrenControlPresenter : PresenterBase
    {
        #region Events

        /// <summary>
        /// Raised with the view's own sender and arguments when the view reports an add click;
        /// adding is left to subscribers.
        /// </summary>
        public event EventHandler<EventArgs> Add_Clicked;

        public event EventHandler<EventArgs> Import_Clicked;

        /// <summary>
        /// Raised before a bulk property change is applied; a subscriber that sets Cancel stops
        /// every selected entry from being modified.
        /// </summary>
        public event EventHandler<CancelEventArgs> LockSpecification_Required;

        /// <summary>
        /// Raised after edits and deletions with a property name, a value and the specification
        /// definition; after a deletion the name is "Sequence" and the value is -1.
        /// </summary>
        public event EventHandler<ElementChildrenEventArgs> ElementChildren_DataChanged;

        /// <summary>
        /// The three open-editor events pass the view's ObjectEventArgs through untouched, so
        /// subscribers receive whatever object the view put in them.
        /// </summary>
        public event EventHandler<ObjectEventArgs> OpenSegmentEditor_Clicked;

        public event EventHandler<ObjectEventArgs> OpenDataTypeEditor_Clicked;

        public event EventHandler<ObjectEventArgs> OpenTableEditor_Clicked;

        #endregion

        #region Methods - IElementChildrenControlView

        /// <summary>
        /// The base class decides whether registration succeeds; handlers are attached and _view
        /// and _resourceManager are stored only when it does, so a rejected view leaves the
        /// presenter unchanged.
        /// </summary>
        public void RegisterView(IElementChildrenControlView view, System.Resources.ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view as IBaseView, resourceManager);

                if (base.IsViewRegistered)
                {
                    this._view = view as IElementChildrenControlView;
                    this._resourceManager = resourceManager;

                    // Each subscription here has a matching removal in UnregisterView; adding a
                    // view event means adding it in both places, or the handler keeps the
                    // presenter reachable from the view.
                    _view.ElementChildren_Add_Clicked += View_ElementChildren_Add_Clicked;
                    _view.ElementChildren_Delete_Clicked += View_ElementChildren_Delete_Clicked;
                    _view.ElementChildren_DeleteAll_Clicked += View_ElementChildren_DeleteAll_Clicked;
                    _view.ElementChildren_Import_Clicked += View_ElementChildren_Import_Clicked;

                    _view.ElementChildren_EntryDataChanged += View_ElementChildren_EntryDataChanged;
                    _view.ElementChildren_DataChanged += View_ElementChildren_DataChanged;
                    _view.SelectedElementChildrenEntries_ValueChanged += View_SelectedElementChildrenEntries_ValueChanged;

                    _view.OpenSegmentEditor_Clicked += View_OpenSegmentEditor_Clicked;
                    _view.OpenDataTypeEditor_Clicked += View_OpenDataTypeEditor_Clicked;
                    _view.OpenTableEditor_Clicked += View_OpenTableEditor_Clicked;
                }
            }
            catch (Exception exc)
            {
                base.ManageException(Almevan.Shared.ErrorType.Critical, exc);
            }
        }

        /// <summary>
        /// Detaches every handler attached in RegisterView and swallows any exception; _view and
        /// _resourceManager stay assigned afterwards.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.ElementChildren_Add_Clicked -= View_ElementChildren_Add_Clicked;
                    _view.ElementChildren_Delete_Clicked -= View_ElementChildren_Delete_Clicked;
                    _view.ElementChildren_DeleteAll_Clicked -= View_ElementChildren_DeleteAll_Clicked;
                    _view.ElementChildren_Import_Clicked -= View_ElementChildren_Import_Clicked;

                    _view.ElementChildren_EntryDataChanged -= View_ElementChildren_EntryDataChanged;
                    _view.ElementChildren_DataChanged -= View_ElementChildren_DataChanged;
                    _view.SelectedElementChildrenEntries_ValueChanged -= View_SelectedElementChildrenEntries_ValueChanged;

                    _view.OpenSegmentEditor_Clicked -= View_OpenSegmentEditor_Clicked;
                    _view.OpenDataTypeEditor_Clicked -= View_OpenDataTypeEditor_Clicked;
                    _view.OpenTableEditor_Clicked -= View_OpenTableEditor_Clicked;
                }
            }
            catch { /*Nothing*/ }
        }

        /// <summary>
        /// Chooses a title format by the runtime type of data.Element and fills its placeholder
        /// with one identifier: the message structure ID, the segment group name, the segment short
        /// name or the field data type. For example, a segment tag with ShortName "PID" and a
        /// format holding {0} gives that format with "PID" in place of {0}.
        /// </summary>
        public void DisplayData(ElementChildrenModel data)
        {
            try
            {
                if (data != null)
                {
                    // An element of any other type keeps whatever ElementTitle it already had.
                    if (data.Element is MessageTreeTag)
                        data.ElementTitle = string.Format(ResourceUtil.GetResource(_resourceManager, "ttlElementChildrenElementTitle_Message"), (data.Element as MessageTreeTag).MsgStructID);
                    else if (data.Element is SegmentGroupTreeTag)
                        data.ElementTitle = string.Format(ResourceUtil.GetResource(_resourceManager, "ttlElementChildrenElementTitle_SegmentGroup"), (data.Element as SegmentGroupTreeTag).Name);
                    else if (data.Element is Almevan.Shared.HL7.UI.Presentation.SegmentTreeTag)
                        data.ElementTitle = string.Format(ResourceUtil.GetResource(_resourceManager, "ttlElementChildrenElementTitle_Segment"), (data.Element as Almevan.Shared.HL7.UI.Presentation.SegmentTreeTag).ShortName);
                    else if (data.Element is Almevan.Shared.HL7.UI.Presentation.FieldTreeTag)
                        data.ElementTitle = string.Format(ResourceUtil.GetResource(_resourceManager, "ttlElementChildrenElementTitle_Field"), (data.Element as Almevan.Shared.HL7.UI.Presentation.FieldTreeTag).DataType);
                }
                // Runs even when data is null, so a null model is passed to the view as well.
                _view.ElementChildren = data;
            }
            catch (Exception exc)
            {
                base.ManageException(Almevan.Shared.ErrorType.Critical, exc);
            }
        }

        #endregion

        #region Methods

        #region Event Handlers

        /// <summary>
        /// Exceptions thrown by Add_Clicked subscribers land in this catch and are reported as
        /// critical.
        /// </summary>
        private void View_ElementChildren_Add_Clicked(object sender, EventArgs e)
        {
            try
            {
                OnAdd_Clicked(sender, e);
            }
            catch (Exception exc)
            {
                base.ManageException(Almevan.Shared.ErrorType.Critical, exc);
            }
        }

        /// <summary>
        /// A single selected entry goes through CheckIfCanDelete, which may ask several questions.
        /// Two or more entries get one yes/no question instead, and none of the per-entry checks
        /// run. An empty selection deletes nothing and asks nothing.
        /// </summary>
        private void View_ElementChildren_Delete_Clicked(object sender, EventArgs e)
        {
            try
            {
                //Verifications
                var entriesToDelete = _view.SelectedElementChildrenEntries;

                //No multiple entries
                bool isAllowedToDelete = false;
                if (entriesToDelete.Count() == 1)
                {
                    // For one entry the result of CheckIfCanDelete alone decides; it returns false
                    // for a null entry, so nothing is deleted.
                    isAllowedToDelete = CheckIfCanDelete(entriesToDelete.First());
                }
                //Multiple entries
                else if (entriesToDelete.Count() > 1)
                {
                    string caption = ResourceUtil.GetResource(_resourceManager, "ttlElementChildrenControlDeleteSelectedElementChildren");
                    string message = ResourceUtil.GetResource(_resourceManager, "lblElementChildrenControlDeleteSelectedElementChildren");
                    isAllowedToDelete = (_view.ShowQuestion(new QuestionMessage(caption, message,Almevan.Shared.MessageBoxButton.YesNo)) == DialogResult.Yes);
                }

                //Delete Selected Element Children
                if (isAllowedToDelete)
                {
                    // A snapshot array is passed so the removal loop works on a fixed set, even if
                    // the view's selection changes during deletion.
                    DeleteElementChildren(entriesToDelete.ToArray());
                }
            }
            catch (Exception exc)
            {
                base.ManageException(Almevan.Shared.ErrorType.Critical, exc);
            }
        }

        /// <summary>
        /// Asks one confirmation and then deletes every listed entry, skipping the usage and
        /// affect-everywhere checks done for a single delete; nothing happens when the list is
        /// missing or empty.
        /// </summary>
        private void View_ElementChildren_DeleteAll_Clicked(object sender, EventArgs e)
        {
            try
            {
                if ((_view.ElementChildren != null) &&
                    (_view.ElementChildren.ElementChildrenEntries != null) &&
                    (_view.ElementChildren.ElementChildrenEntries.Count > 0))    
                {
                    string caption = ResourceUtil.GetResource(_resourceManager, "ttlElementChildrenControlDeleteAllElementChildren");
                    string message = ResourceUtil.GetResource(_resourceManager, "lblElementChildrenControlDeleteAllElementChildren");
                    if (_view.ShowQuestion(new QuestionMessage(caption, message,Almevan.Shared.MessageBoxButton.YesNo)) == DialogResult.Yes)
                    {
                        DeleteElementChildren(_view.ElementChildren.ElementChildrenEntries.ToArray());
                    }
                }
            }
            catch (Exception exc)
            {
                base.ManageException(Almevan.Shared.ErrorType.Critical, exc);
            }
        }

        /// <summary>
        /// Unlike the other handlers there is no try/catch here, so an exception from an
        /// Import_Clicked subscriber reaches the view.
        /// </summary>
        private void View_ElementChildren_Import_Clicked(object sender, EventArgs e)
        {
            OnImport_Clicked(sender, e);
        }

        /// <summary>
        /// Checks the view's per-entry edits before they are applied; only a rename of a segment
        /// entry to a non-empty name that differs from OldSegmentName is examined.
        /// </summary>
        private void View_ElementChildren_EntryDataChanged(object sender, DataChangedEventArgs e)
        {
            try
            {
                var entity = e.Entity as ElementChildrenEntryModel;

                //Key Changed
                if ((_view.ElementChildren != null) &&
                    (_view.ElementChildren.SpecificationDefinition != null) &&
                    (entity != null) && (e.PropertyName == "Name") &&
                    (entity.IsSegment) && (!string.IsNullOrEmpty(entity.SegmentName)) &&
                    (!entity.SegmentName.Equals(entity.OldSegmentName)))
                {

                    //Same key for an already existing element
                    if (_view.ElementChildren.SpecificationDefinition.ContainsSegment(entity.SegmentName))
                    {
                        string caption = ResourceUtil.GetResource(_resourceManager, "ttlChangingKeyForAlreadyExistingElement");
                        string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblChangingKeyForAlreadyExistingElement"), entity.SegmentName);
                        _view.ShowWarning(new WarningMessage(caption, message));
                        e.Cancelled = true;
                    }
                }
            }
            catch (Exception exc)
            {
                base.ManageException(Almevan.Shared.ErrorType.Critical, exc);
            }
        }

        /// <summary>
        /// Forwards a view-level change with the current specification definition attached; nothing
        /// is raised when no model is displayed or the arguments are null.
        /// </summary>
        private void View_ElementChildren_DataChanged(object sender, DataChangedEventArgs e)
        {
            try
            {
                if ((_view.ElementChildren != null) && 
                    (e != null))
                {
                    OnElementChildren_DataChanged(this, new ElementChildrenEventArgs(e.PropertyName, e.NewValue, _view.ElementChildren.SpecificationDefinition));
                }
            }
            catch (Exception exc)
            {
                base.ManageException(Almevan.Shared.ErrorType.Critical, exc);
            }
        }

        /// <summary>
        /// Applies one new property value to every selected row. The steps run in order: the
        /// infinite-reference check for DataType, the affect-everywhere question, the lock request,
        /// the per-entry table questions, and then the assignment with one outward notification.
        /// </summary>
        private void View_SelectedElementChildrenEntries_ValueChanged(object sender, ObjectEventArgs e)
        {
            try
            {
                _view.ElementChildren_DataChanged -= View_ElementChildren_DataChanged;

                // The view sends the property name as Key and the new value as Value; any other
                // payload does nothing apart from the re-subscription at the end.
                if ((e != null) && (e.Object is KeyValuePair<string, object>))
                {
                    //Init
                    var kvpNewValue = (KeyValuePair<string, object>)e.Object;
                    var selectedEntries = _view.SelectedElementChildrenEntries;

                    //If one of selected entries has the property propagable
                    bool isPropSharable = selectedEntries.Any(entry => entry.IsPropertyPropagable(kvpNewValue.Key));

                    //Check if change is ok
                    bool isChangeOk = true;
                    // Runs only when the displayed element is a field. The specification is asked
                    // whether using the new data type inside the field's own data type would form
                    // an infinite reference; if it would, an error is shown and the change is
                    // dropped.
                    if (kvpNewValue.Key == "DataType")
                    {
                        var fieldTag = _view.ElementChildren.Element as FieldTreeTag;
                        if ((fieldTag != null) && (_view.ElementChildren.SpecificationDefinition.CheckInfiniteReference(fieldTag.DataType, kvpNewValue.Value as string)))
                        {
                            string caption = ResourceUtil.GetResource(_resourceManager, "ttlChangeWouldCreateInfiniteReference");
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblChangeWouldCreateInfiniteReference"), kvpNewValue.Value);
                            _view.ShowError(new ErrorMessage(Almevan.Shared.ErrorType.Error, caption, message, null));
                            isChangeOk = false;
                        }
                    }

                    //Affect change to all selected entries ?
                    if (isChangeOk && isPropSharable && (!Context.Instance.RememberAnswerOnAffectChangeEverywhere))
                    {
                        string caption = ResourceUtil.GetResource(_resourceManager, "ttlAffectChangeEverywhereQuestion");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblAffectChangeEverywhereQuestion");
                        isChangeOk = _view.ShowQuestion(new QuestionMessage(caption, message, Almevan.Shared.MessageBoxButton.YesNo, false, true)) == DialogResult.Yes;
                        if (isChangeOk)
                        {
                            // The don't-ask-again choice is stored only after a Yes, so answering
                            // No keeps the question coming back next time.
                            Context.Instance.RememberAnswerOnAffectChangeEverywhere = _view.DontAskMeAgainQuestion;
                        }
                        if ((Context.Instance.RememberAnswerOnAffectChangeEverywhere) && (isChangeOk))
                        {
                            Context.Instance.AnswerOnAffectChangeEverywhere = true;
                        }
                    }

                    // When the change is refused, the else branch refreshes the selected rows so
                    // they show their previous values again.
                    if (isChangeOk)
                    {
                        // The lock is requested only after all questions have been answered. If a
                        // subscriber cancels, no entry is modified.
                        var eventArgs = new CancelEventArgs();
                        OnLockSpecification_Required(this, eventArgs);
                        if (!eventArgs.Cancel)
                        {
                            bool isTableChangeCancelled = false;
                            //Check for field table modification
                            if ((kvpNewValue.Key == "DataType") &&
                                (selectedEntries.Any(entry => entry.IsField && (!string.IsNullOrEmpty(entry.Table)) && (!string.IsNullOrEmpty(entry.DataType)) && (entry.DataType != (kvpNewValue.Value as string)))))
                            {
                                foreach (var entry in selectedEntries)
                                {
                                    //Get metadata

                                    var tableMetadata = _view.ElementChildren.SpecificationDefinition.GetTableMetadataById(entry.Table);
                                    var oldFieldDef = _view.ElementChildren.SpecificationDefinition.GetField(entry.DataType);
                                    var newFieldDef = _view.ElementChildren.SpecificationDefinition.GetField(kvpNewValue.Value as string);
                                    if ((tableMetadata != null) && (oldFieldDef != null) && (newFieldDef != null))
                                    {
                                        // The question is asked when the old and new definitions
                                        // have different basic types, or when either one is not
                                        // final. Yes resets that entry's table, No keeps it, and
                                        // Cancel stops the loop.
                                        if ((oldFieldDef.BasicType != newFieldDef.BasicType) || (!oldFieldDef.IsFinal) || (!newFieldDef.IsFinal))
                                        {
                                            string caption = ResourceUtil.GetResource(_resourceManager, "ttlFieldLinkInvalidTableContentQuestion");
                                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblFieldLinkInvalidTableContentQuestion"), entry.Name);
                                            var answer = _view.ShowQuestion(new QuestionMessage(caption, message, Almevan.Shared.MessageBoxButton.YesNoCancel));
                                            if (answer == DialogResult.Yes)
                                            {
                                                entry.ResetTable();
                                            }
                                            else if (answer == DialogResult.Cancel)
                                            {
                                                // Entries whose table was reset earlier in the loop
                                                // stay reset after a Cancel, but no entry receives
                                                // the new value.
                                                isTableChangeCancelled = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            //Set new value
                            if (isTableChangeCancelled)
                            {
                                _view.RefreshSelectedRows();
                            }
                            else
                            {
                                foreach (var entry in selectedEntries)
                                {
                                    // Each entry gets the same value by reflection, so the Key
                                    // must match a public property name on the entry model.
                                    SetPropertyValue(entry, kvpNewValue.Key, kvpNewValue.Value);
                                }

                                // Sent once for the whole selection, with the shared key and value
                                // rather than per entry.
                                OnElementChildren_DataChanged(this, new ElementChildrenEventArgs(kvpNewValue.Key, kvpNewValue.Value, _view.ElementChildren.SpecificationDefinition));
                            }
                        }
                    }
                    //Refresh entries previous value
                    else
                    {
                        _view.RefreshSelectedRows();
                    }
                }

                // Restores the subscription removed at the start of the handler.
                _view.ElementChildren_DataChanged += View_ElementChildren_DataChanged;
            }
            catch (Exception exc)
            {
                base.ManageException(Almevan.Shared.ErrorType.Critical, exc);
            }
        }

        /// <summary>
        /// The open-editor handlers have no try/catch, so exceptions from subscribers propagate
        /// back to the view.
        /// </summary>
        private void View_OpenSegmentEditor_Clicked(object sender, ObjectEventArgs e)
        {
            OnOpenSegmentEditor_Clicked(sender, e);
        }

        private void View_OpenDataTypeEditor_Clicked(object sender, ObjectEventArgs e)
        {
            OnOpenDataTypeEditor_Clicked(sender, e);
        }

        private void View_OpenTableEditor_Clicked(object sender, ObjectEventArgs e)
        {
            OnOpenTableEditor_Clicked(sender, e);
        }

        #endregion

        #region EventsMethods

        /// <summary>
        /// Each raiser checks for subscribers before invoking, because raising an event with no
        /// handlers would throw a NullReferenceException.
        /// </summary>
        protected void OnAdd_Clicked(object sender, EventArgs e)
        {
            if (Add_Clicked != null)
            {
                Add_Clicked(sender, e);
            }
        }
        private void OnImport_Clicked(object sender, EventArgs e)
        {
            if (Import_Clicked != null)
            {
                Import_Clicked(sender, e);
            }
        }

        protected void OnLockSpecification_Required(object sender, CancelEventArgs e)
        {
            if (LockSpecification_Required != null)
            {
                LockSpecification_Required(sender, e);
            }
        }

        protected void OnElementChildren_DataChanged(object sender, ElementChildrenEventArgs e)
        {
            if (ElementChildren_DataChanged != null)
            {
                ElementChildren_DataChanged(sender, e);
            }
        }

        protected void OnOpenSegmentEditor_Clicked(object sender, ObjectEventArgs e)
        {
            if (OpenSegmentEditor_Clicked != null)
            {
                OpenSegmentEditor_Clicked(sender, e);
            }
        }

        protected void OnOpenDataTypeEditor_Clicked(object sender, ObjectEventArgs e)
        {
            if (OpenDataTypeEditor_Clicked != null)
            {
                OpenDataTypeEditor_Clicked(sender, e);
            }
        }

        protected void OnOpenTableEditor_Clicked(object sender, ObjectEventArgs e)
        {
            if (OpenTableEditor_Clicked != null)
            {
                OpenTableEditor_Clicked(sender, e);
            }
        }

        #endregion

        /// <summary>
        /// Returns false for a null entry. A segment group, segment or field whose link reports
        /// IsUsageROrRE needs a delete confirmation. Fields then also go through the
        /// affect-everywhere question, whose answer becomes the result. Segments and segment groups
        /// return true once the confirmation passes.
        /// </summary>
        private bool CheckIfCanDelete(ElementChildrenEntryModel entry)
        {
            if (entry != null)
            {
                bool isDeleteConfirmationNeeded = false;
                string caption = ResourceUtil.GetResource(_resourceManager, "ttlDeleteConfirmation");
                string message = string.Empty;

                //Confirmation on delete
                #region Segment Group
                if ((entry.IsSegmentGroup) && (entry.GetElementLink() != null) &&
                    ((entry.GetElementLink() as SegmentGroupLink).IsUsageROrRE()))
                {
                    isDeleteConfirmationNeeded = true;
                    message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeleteConfirmation_SegmentGroup"), (entry.GetElementLink() as SegmentGroupLink).Name);
                }
                #endregion
                #region Segment
                else if ((entry.IsSegment) && (entry.GetElementLink() != null) &&
                        ((entry.GetElementLink() as SegmentLink).IsUsageROrRE()))
                {
                    isDeleteConfirmationNeeded = true;
                    message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeleteConfirmation_Segment"), (entry.GetElementLink() as SegmentLink).Name);
                }
                #endregion
                #region Field
                else if ((entry.IsField) && (entry.GetElementLink() != null) &&
                        ((entry.GetElementLink() as FieldLink).IsUsageROrRE()))
                {
                    isDeleteConfirmationNeeded = true;
                    message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeleteConfirmation_Field"), (entry.GetElementLink() as Almevan.Shared.HL7.Specification.FieldLink).Name);
                }
                #endregion
                if (isDeleteConfirmationNeeded)
                {
                    // Starts from the remembered answer, which is used unchanged only when
                    // RememberAnswerOnDelete is already set.
                    bool answerOnDelete = Almevan.Shared.UI.Presentation.Context.Instance.AnswerOnDelete;
                    //Ask user all the time?
                    if (!Almevan.Shared.UI.Presentation.Context.Instance.RememberAnswerOnDelete)
                    {
                        // Worked case: with nothing remembered, a required segment asks this
                        // question. Answering Yes with the don't-ask box ticked sets
                        // RememberAnswerOnDelete and then AnswerOnDelete to true, so later
                        // confirmations of this kind are skipped and those deletions proceed.
                        answerOnDelete = _view.ShowQuestion(new Almevan.Shared.QuestionMessage(caption, message, Almevan.Shared.MessageBoxButton.YesNo, false, true)) == DialogResult.Yes;
                        if (answerOnDelete)
                        {
                            Almevan.Shared.UI.Presentation.Context.Instance.RememberAnswerOnDelete = _view.DontAskMeAgainQuestion;
                        }
                        if (Almevan.Shared.UI.Presentation.Context.Instance.RememberAnswerOnDelete)
                            Almevan.Shared.UI.Presentation.Context.Instance.AnswerOnDelete = answerOnDelete;
                    }

                    if (!answerOnDelete)
                        return false;
                }


                // Every field entry reaches this question, even one that needed no delete
                // confirmation; No cancels the deletion.
                if (entry.IsField)
                {
                    //Affect change to all selected entries ?
                    bool answerAllInstances = Context.Instance.AnswerOnAffectChangeEverywhere;
                    if (!Context.Instance.RememberAnswerOnAffectChangeEverywhere)
                    {
                        string captionAffectAll = ResourceUtil.GetResource(_resourceManager, "ttlAffectChangeEverywhereQuestion");
                        string messageAffectAll = ResourceUtil.GetResource(_resourceManager, "lblAffectChangeEverywhereQuestion");
                        answerAllInstances = _view.ShowQuestion(new QuestionMessage(captionAffectAll, messageAffectAll, Almevan.Shared.MessageBoxButton.YesNo, false, true)) == DialogResult.Yes;
                        if (answerAllInstances)
                        {
                            Context.Instance.RememberAnswerOnAffectChangeEverywhere = _view.DontAskMeAgainQuestion;
                        }
                        // Only a Yes can set the remember flag above, so the stored answer written
                        // here is always true.
                        if (Context.Instance.RememberAnswerOnAffectChangeEverywhere)
                        {
                            Context.Instance.AnswerOnAffectChangeEverywhere = answerAllInstances;
                        }
                    }
                    return answerAllInstances;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks the property up by name on the entry's runtime type and does nothing when it is
        /// absent. A value of the wrong type, or a property without a setter, makes SetValue throw
        /// ArgumentException, which the calling handler's catch reports.
        /// </summary>
        private void SetPropertyValue(ElementChildrenEntryModel entity, string propertyName, object value)
        {
            var propInfo = entity.GetType().GetProperty(propertyName);
            if (propInfo != null)
            {
                propInfo.SetValue(entity, value, null);
            }
        }

        /// <summary>
        /// Edits the displayed element's definition rather than the view's list. It reads the
        /// children list, removes the link of each deleted entry, and writes the list back. It does
        /// nothing when there is no model, no specification or no entry to delete.
        /// </summary>
        private void DeleteElementChildren(params ElementChildrenEntryModel[] entriesToDelete)
        {
            if ((_view.ElementChildren != null) &&
                (_view.ElementChildren.SpecificationDefinition != null) &&
                (entriesToDelete.Count() > 0))
            {
                //Message
                if (_view.ElementChildren.Element is MessageTreeTag)
                {
                    var messageTag = _view.ElementChildren.Element as MessageTreeTag;
                    if ((messageTag != null) && (messageTag.MessageDefinition != null))
                    {
                        var children = messageTag.MessageDefinition.GetChildrenList();
                        foreach (var entryToDelete in entriesToDelete)
                        {
                            // Iterates over a copy so that Remove on children does not break the
                            // enumeration. The break removes only the first matching child for
                            // each entry.
                            foreach (var child in new List<SegmentGroupOrSegmentLink>(children))
                            {
                                // Matches by kind and by == against the entry's link; a segment
                                // entry never matches a group child, and the reverse holds too.
                                if ((entryToDelete.IsSegment && child.IsSegmentReference && child.SegmentReference == (entryToDelete.GetElementLink() as SegmentLink)) ||
                                    (entryToDelete.IsSegmentGroup && child.IsSegmentGroupReference && child.SegmentGroupReference == (entryToDelete.GetElementLink() as SegmentGroupLink)))
                                {
                                    children.Remove(child);
                                    break;
                                }
                            }
                        }
                        // The edited list is handed back through UpdateChildrenList, so removals
                        // take effect there and not through the loop alone.
                        messageTag.MessageDefinition.UpdateChildrenList(children);
                    }
                }
                //Segment Group
                else if (_view.ElementChildren.Element is SegmentGroupTreeTag)
                {
                    var segmentGroupTag = _view.ElementChildren.Element as SegmentGroupTreeTag;
                    if ((segmentGroupTag != null) && (segmentGroupTag.SegmentGroupLink != null))
                    {
                        var children = segmentGroupTag.SegmentGroupLink.GetChildrenList();
                        foreach (var entryToDelete in entriesToDelete)
                        {
                            foreach (var child in new List<SegmentGroupOrSegmentLink>(children))
                            {
                                if ((entryToDelete.IsSegment && child.IsSegmentReference && child.SegmentReference == (entryToDelete.GetElementLink() as SegmentLink)) ||
                                    (entryToDelete.IsSegmentGroup && child.IsSegmentGroupReference && child.SegmentGroupReference == (entryToDelete.GetElementLink() as SegmentGroupLink)))
                                {
                                    children.Remove(child);
                                    break;
                                }
                            }
                        }
                        segmentGroupTag.SegmentGroupLink.UpdateChildrenList(children);
                    }
                }
                //Segment
                else if (_view.ElementChildren.Element is SegmentTreeTag)
                {
                    var segmentTag = _view.ElementChildren.Element as SegmentTreeTag;
                    if ((segmentTag != null) && (segmentTag.SegmentDefinition != null))
                    {
                        var children = segmentTag.SegmentDefinition.GetChildrenList();
                        foreach (var entryToDelete in entriesToDelete)
                        {
                            foreach (var child in new List<FieldLink>(children))
                            {
                                if ((entryToDelete.IsField) && (entryToDelete.GetElementLink() as FieldLink) == child)
                                {
                                    children.Remove(child);
                                    break;
                                }
                            }
                        }
                        segmentTag.SegmentDefinition.UpdateChildrenList(children);
                        // Stores the updated definition under its Name in the specification's
                        // segment table, so later lookups by name see the removal.
                        _view.ElementChildren.SpecificationDefinition.Segments[segmentTag.SegmentDefinition.Name] = segmentTag.SegmentDefinition;
                    }
                }
                //Field
                else if (_view.ElementChildren.Element is FieldTreeTag)
                {
                    var fieldTag = _view.ElementChildren.Element as FieldTreeTag;
                    if ((fieldTag != null) && (fieldTag.FieldDefinition != null))
                    {
                        var children = fieldTag.FieldDefinition.GetChildrenList();
                        foreach (var entryToDelete in entriesToDelete)
                        {
                            foreach (var child in new List<FieldLink>(children))
                            {
                                if ((entryToDelete.IsField) && (entryToDelete.GetElementLink() as FieldLink) == child)
                                {
                                    children.Remove(child);
                                    break;
                                }
                            }
                        }
                        fieldTag.FieldDefinition.UpdateChildrenList(children);
                        // Stores the updated field definition in the specification's field table
                        // under its DataType, which serves as its key.
                        _view.ElementChildren.SpecificationDefinition.Fields[fieldTag.FieldDefinition.DataType] = fieldTag.FieldDefinition;
                    }
                }

                // Raised after any of the four branches, including one that removed nothing, with
                // "Sequence" and -1 as the property and value.
                OnElementChildren_DataChanged(this, new ElementChildrenEventArgs("Sequence", -1, _view.ElementChildren.SpecificationDefinition));
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Null until RegisterView succeeds; every handler and DisplayData read it without a null
        /// check, so calls made before registration end in the critical-error path.
        /// </summary>
        IElementChildrenControlView _view;
        /// <summary>
        /// Source of every caption, message and title format; the keys used across this class must
        /// exist in it.
        /// </summary>
        System.Resources.ResourceManager _resourceManager;

        #endregion
    }
}
