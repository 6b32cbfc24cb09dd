/*
 * Mediates between an element-editing view and its host. RegisterView passes the view to the base
 * class and, only if registration succeeds, keeps the view and resource manager and subscribes to
 * five view events; UnregisterView removes those subscriptions. DisplayData, ChangeName and
 * SetValidationRules write into the view's element or its selected entry. Entry edits are checked
 * in View_Element_EntryDataChanged, which can veto a change by setting Cancelled on the event
 * args. Completed data changes and editor-open clicks are raised again as this presenter's own
 * events.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Holds no element state of its own; everything it reads or changes goes through the
    /// registered view's Element and SelectedElement.
    /// </summary>
    public class ElementControlPresenter : PresenterBase
    {
        // Private attributs.

        private IElementControlView _view;
        /// <summary>
        /// Source of the localized titles and message templates that the warnings and questions
        /// look up by key.
        /// </summary>
        private ResourceManager _resourceManager;

        // Public events.

        public event EventHandler<ElementEventArgs> Element_DataChanged;

        /// <summary>
        /// This and the two editor events below pass on the view's sender and arguments unchanged.
        /// </summary>
        public event EventHandler<Almevan.Shared.ObjectEventArgs> OpenSegmentEditor_Clicked;

        public event EventHandler<Almevan.Shared.ObjectEventArgs> OpenDataTypeEditor_Clicked;

        public event EventHandler<Almevan.Shared.ObjectEventArgs> OpenTableEditor_Clicked;

        // Public methods.

        public void RegisterView(IElementControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base class decides IsViewRegistered; if it refuses the view, no fields are
                // set and no handlers are attached.
                base.RegisterView(view, resourceManager);

                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // Entry changes arrive with a Cancelled flag that the handler can set to
                    // reject the edit; Element_DataChanged below carries no veto and is only
                    // forwarded.
                    _view.Element_EntryDataChanged += new EventHandler<DataChangedEventArgs>(View_Element_EntryDataChanged);
                    _view.Element_DataChanged += new EventHandler<DataChangedEventArgs>(View_Element_DataChanged);
                    _view.OpenSegmentEditor_Clicked += new EventHandler<Almevan.Shared.ObjectEventArgs>(View_OpenSegmentEditor_Clicked);
                    _view.OpenDataTypeEditor_Clicked += new EventHandler<Almevan.Shared.ObjectEventArgs>(View_OpenDataTypeEditor_Clicked);
                    _view.OpenTableEditor_Clicked += new EventHandler<Almevan.Shared.ObjectEventArgs>(View_OpenTableEditor_Clicked);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                // Does nothing if no view was ever stored. Each removal uses a new delegate for
                // the same method on this instance, which matches the one added at registration.
                // Any exception is ignored.
                if (_view != null)
                {
                    _view.Element_EntryDataChanged -= new EventHandler<DataChangedEventArgs>(View_Element_EntryDataChanged);
                    _view.Element_DataChanged -= new EventHandler<DataChangedEventArgs>(View_Element_DataChanged);
                    _view.OpenSegmentEditor_Clicked -= new EventHandler<Almevan.Shared.ObjectEventArgs>(View_OpenSegmentEditor_Clicked);
                    _view.OpenDataTypeEditor_Clicked -= new EventHandler<Almevan.Shared.ObjectEventArgs>(View_OpenDataTypeEditor_Clicked);
                    _view.OpenTableEditor_Clicked -= new EventHandler<Almevan.Shared.ObjectEventArgs>(View_OpenTableEditor_Clicked);
                }
            }
            catch
            {
            }
        }

        public void DisplayData(ElementModel data)
        {
            try
            {
                // Later calls read this model back through _view.Element, so it must be set before
                // ChangeName or before entry edits can be checked against its specification.
                _view.Element = data;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        public void ChangeName(string newName)
        {
            try
            {
                // Only the first entry is renamed. A missing element or an empty entry list leaves
                // everything unchanged without an error.
                if (_view.Element != null && _view.Element.ElementEntries != null && _view.Element.ElementEntries.Count > 0)
                {
                    _view.Element.ElementEntries[0].Name = newName;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        public void SetValidationRules(List<HL7FieldValidationRule> list)
        {
            try
            {
                // The rules go to whichever entry is currently selected; with no selection the
                // list is dropped.
                if (_view.SelectedElement != null)
                {
                    _view.SelectedElement.ValidationRules = list;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        // Event handler.

        private void View_Element_EntryDataChanged(object sender, DataChangedEventArgs e)
        {
            try
            {
                // Null when the entity is not an ElementEntryModel. The name and data type checks
                // are then skipped, but the affect-everywhere question and cancellation below
                // still run.
                ElementEntryModel element = e.Entity as ElementEntryModel;
                Boolean answer;

                if (_view.Element != null && _view.Element.SpecificationDefinition != null && element != null)
                {
                    if (e.PropertyName == "Name" && element.IsSegment)
                    {
                        // A segment rename is rejected only when the new name is non-empty,
                        // differs from the old one and already exists in the specification;
                        // renaming back to the old name or to an unused name passes.
                        if (!String.IsNullOrEmpty(element.SegmentName) && element.SegmentName != element.OldSegmentName && _view.Element.SpecificationDefinition.ContainsSegment(element.SegmentName))
                        {
                            string title = ResourceUtil.GetResource(_resourceManager, "ttlChangingKeyForAlreadyExistingElement");
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblChangingKeyForAlreadyExistingElement"), element.SegmentName);
                            _view.ShowWarning(new WarningMessage(title, message));
                            e.Cancelled = true;
                            return;
                        }
                    }
                    // Prevents circular reference in datatypes.
                    else if (e.PropertyName == "DataType" && element.IsField)
                    {
                        // Checks the old and new data type names for a reference loop. A hit is
                        // shown with ErrorType.Warning and the change is cancelled before any
                        // further question is asked.
                        if (_view.Element.SpecificationDefinition.CheckInfiniteReference(e.OldValue as string, e.NewValue as string))
                        {
                            string title = ResourceUtil.GetResource(_resourceManager, "ttlChangeWouldCreateInfiniteReference");
                            string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblChangeWouldCreateInfiniteReference"), e.NewValue);
                            _view.ShowError(new ErrorMessage(ErrorType.Warning, title, message));
                            e.Cancelled = true;
                            return;
                        }
                    }
                }

                // Changes that affect only this entry proceed by default. Wider changes start from
                // the stored answer, which only applies when the question below is not asked.
                answer = true;
                if (e.WillAffectOtherData)
                {
                    answer = Context.Instance.AnswerOnAffectChangeEverywhere;
                }

                // Asked only while no answer is remembered. A Yes stores the "don't ask again"
                // choice and, if that was ticked, stores Yes as the answer. A No leaves the
                // remember flag false, so a No is never remembered and the question returns next
                // time.
                if (e.WillAffectOtherData && !Context.Instance.RememberAnswerOnAffectChangeEverywhere)
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlAffectChangeEverywhereQuestion");
                    string message = ResourceUtil.GetResource(_resourceManager, "lblAffectChangeEverywhereQuestion");
                    answer = (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo, false, true)) == System.Windows.Forms.DialogResult.Yes);

                    if (answer)
                    {
                        Context.Instance.RememberAnswerOnAffectChangeEverywhere = _view.DontAskMeAgainQuestion;
                    }

                    if (Context.Instance.RememberAnswerOnAffectChangeEverywhere)
                    {
                        Context.Instance.AnswerOnAffectChangeEverywhere = answer;
                    }
                }

                // Runs only if the change is still accepted and a field's data type really changed
                // while a table is linked. For example, changing a field linked to a table from
                // one data type to another reaches the lookups below.
                if (answer && element != null && _view.Element != null && _view.Element.SpecificationDefinition != null &&
                    e.PropertyName == "DataType" && element.IsField &&
                    !String.IsNullOrEmpty(element.Table) && !String.IsNullOrEmpty(element.DataType) && !element.DataType.Equals(e.OldValue))
                {
                    TableMetadata tableMetadata = _view.Element.SpecificationDefinition.GetTableMetadataById(element.Table);
                    FieldDefinition firstDef = _view.Element.SpecificationDefinition.GetField(e.OldValue as string);
                    FieldDefinition secndDef = _view.Element.SpecificationDefinition.GetField(element.DataType);

                    // The table link is questioned when the two types have different basic types
                    // or when either of them is not final. If the table metadata or either
                    // definition is not found, the change goes through without asking.
                    if (tableMetadata != null && firstDef != null && secndDef != null &&
                        (firstDef.BasicType != secndDef.BasicType || !firstDef.IsFinal || !secndDef.IsFinal))
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlFieldLinkInvalidTableContentQuestion");
                        string message = String.Format(ResourceUtil.GetResource(_resourceManager, "lblFieldLinkInvalidTableContentQuestion"), e.OldValue);

                        System.Windows.Forms.DialogResult result = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNoCancel, false, true));

                        // Yes clears the table link and keeps the change; No keeps both the link
                        // and the change; Cancel rejects the change.
                        if (result == System.Windows.Forms.DialogResult.Yes)
                        {
                            element.ResetTable();
                        }

                        answer = (result != System.Windows.Forms.DialogResult.Cancel);
                    }
                }

                // Any refusal here, from either question, rejects the edit by setting Cancelled.
                if (!answer)
                {
                    e.Cancelled = true;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        private void View_Element_DataChanged(object sender, DataChangedEventArgs e)
        {
            try
            {
                // Uses presenter method.
                if (_view.Element != null)
                {
                    // Adds the element's library document and specification to the property name
                    // and new value. When the view has no element, nothing is raised.
                    OnElement_DataChanged(this, new ElementEventArgs(e.PropertyName, e.NewValue, _view.Element.LibraryDocument, _view.Element.SpecificationDefinition));
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        private void View_OpenSegmentEditor_Clicked(object sender, Almevan.Shared.ObjectEventArgs e)
        {
            // Unlike the data handlers, the three click relays have no try/catch, so an exception
            // thrown by a subscriber reaches the view's event raiser.
            OnOpenSegmentEditor_Clicked(sender, e);
        }

        private void View_OpenDataTypeEditor_Clicked(object sender, Almevan.Shared.ObjectEventArgs e)
        {
            OnOpenDataTypeEditor_Clicked(sender, e);
        }

        private void View_OpenTableEditor_Clicked(object sender, Almevan.Shared.ObjectEventArgs e)
        {
            OnOpenTableEditor_Clicked(sender, e);
        }

        // Events raiser.

        protected void OnElement_DataChanged(object sender, ElementEventArgs e)
        {
            // With no subscribers the change is dropped. The same null check is used by the three
            // raisers below.
            if (Element_DataChanged != null)
            {
                Element_DataChanged(sender, e);
            }
        }

        protected void OnOpenSegmentEditor_Clicked(object sender, Almevan.Shared.ObjectEventArgs e)
        {
            if (OpenSegmentEditor_Clicked != null)
            {
                OpenSegmentEditor_Clicked(sender, e);
            }
        }

        protected void OnOpenDataTypeEditor_Clicked(object sender, Almevan.Shared.ObjectEventArgs e)
        {
            if (OpenDataTypeEditor_Clicked != null)
            {
                OpenDataTypeEditor_Clicked(sender, e);
            }
        }

        protected void OnOpenTableEditor_Clicked(object sender, Almevan.Shared.ObjectEventArgs e)
        {
            if (OpenTableEditor_Clicked != null)
            {
                OpenTableEditor_Clicked(sender, e);
            }
        }
    }
}
