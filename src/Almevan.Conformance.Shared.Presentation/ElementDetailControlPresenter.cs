/*
 * Drives the detail pane for the selected tree node, which may be a specification, message,
 * segment group, segment or field. It sets a title for the node and decides whether the element
 * editor, the HL7 field validation rules editor and the JavaScript rules editor appear.
 * DisplayData gets child presenters from the view once and keeps them, removing their handlers
 * before adding them again, so each handler stays attached once. The children's events are passed
 * outward as this presenter's own events. Before the view commits an edit, the entry-change
 * handler can cancel it. It does so when a renamed key clashes with an existing one, or when the
 * user declines a change that affects other data; that answer can be remembered in the shared
 * Context. For the debugger, the JavaScript part fills new scripts from per-kind samples and
 * builds engine contexts from test message text.
 */
namespace Almevan.Conformance.Shared.Presentation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Resources;
    using Almevan.Shared;
    using Almevan.Shared.Entity.JavascriptEngine;
    using Almevan.Shared.HL7;
    using Almevan.Shared.HL7.Entity.JavascriptEngine;
    using Almevan.Shared.HL7.Message;
    using Almevan.Shared.HL7.Specification;
    using Almevan.Shared.HL7.UI.Presentation;
    using Almevan.Shared.Service;
    using Almevan.Shared.Service.JavascriptEngine;
    using Almevan.Shared.UI.Presentation;
    using Almevan.Shared.Util;
    using Component = Almevan.Shared.HL7.Message.Component;
    using FieldTreeTag = Almevan.Shared.HL7.UI.Presentation.FieldTreeTag;

    using Specification = Almevan.Shared.HL7.Specification.SpecificationDefinition;


    public class ElementDetailControlPresenter : PresenterBase
    {
        /// <summary>
        /// Assigned only when base registration succeeds. Most methods dereference it without a
        /// null check, so RegisterView must run before DisplayData or any handler.
        /// </summary>
        private IElementDetailControlView _view;
        private ResourceManager _resourceManager;

        /// <summary>
        /// Obtained from the view the first time an enabled element is displayed, then reused.
        /// DisplayData sets it back to null when the element is disabled, so the next enabled
        /// display asks the view for the control again.
        /// </summary>
        private ElementControlPresenter _elementControlPresenter;
        /// <summary>
        /// Created the first time a final, enabled field is displayed, and set to null together
        /// with the element control when the element is disabled.
        /// </summary>
        private HL7FieldValidationRuleControlPresenter _validationRuleControlPresenter;
        /// <summary>
        /// Created the first time an element with JavaScript rules is displayed. Unlike the other
        /// two child presenters, it is never reset to null.
        /// </summary>
        private JavascriptValidationRulesControlPresenter _javascriptValidationRulesPresenter;

        /// <summary>
        /// Raised for edits made in the view, edits made in the element control and JavaScript rule
        /// changes, and also with empty arguments when a script is opened in the debugger.
        /// </summary>
        public event EventHandler<ElementDetailEventArgs> ElementDetail_DataChanged;
        public event EventHandler<EventArgs> OpenCustomTemplateSelector_Clicked;
        public event EventHandler<ObjectEventArgs> OpenSegmentEditor_Clicked;
        public event EventHandler<ObjectEventArgs> OpenDataTypeEditor_Clicked;
        public event EventHandler<ObjectEventArgs> OpenTableEditor_Clicked;


        /// <summary>
        /// Routes any exception to ManageException instead of throwing, so a failed registration
        /// leaves the presenter without view handlers.
        /// </summary>
        public void RegisterView(IElementDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base class decides IsViewRegistered. When it rejects the view, _view and
                // _resourceManager stay as they were and nothing is subscribed.
                base.RegisterView(view, resourceManager);

                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.ElementDetail_EntryDataChanged += View_ElementDetail_EntryDataChanged;
                    _view.ElementDetail_DataChanged += View_ElementDetail_DataChanged;
                    _view.OpenCustomTemplateEditor_Clicked += View_OpenCustomTemplateEditor_Clicked;
                    _view.BasicAdvancedMode_SelectionChanged += View_BasicAdvancedMode_SelectionChanged;
                }
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.UnexpectedError, exception);
            }
        }

        /// <summary>
        /// Teardown that never throws, because every exception is swallowed.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.ElementDetail_EntryDataChanged -= View_ElementDetail_EntryDataChanged;
                    _view.ElementDetail_DataChanged -= View_ElementDetail_DataChanged;
                    _view.OpenCustomTemplateEditor_Clicked -= View_OpenCustomTemplateEditor_Clicked;
                    _view.BasicAdvancedMode_SelectionChanged -= View_BasicAdvancedMode_SelectionChanged;
                }
                // Only the child presenters' handlers are removed here. The child presenter fields
                // keep their references.
                UnregisterElementControl();
                UnregisterJavascriptValidationRulesControl();
            }
            catch
            {
            }
        }

        /// <summary>
        /// A null model skips all setup, so both editor sections are hidden and the view receives
        /// null. Otherwise the node's type picks the title and the two visibility flags; the first
        /// matching type check wins.
        /// </summary>
        public void DisplayData(ElementDetailModel data)
        {
            try
            {
                bool showValidationRules = false;
                bool showJavascriptValidationRules = false;

                if (data != null)
                {
                    if (data.Element is SpecificationTreeTag)
                    {
                        // The specification tag is read through LibraryEntryTreeTag to get its
                        // Name. Each branch fills the same resource format string with a different
                        // identifying value.
                        data.ElementTitle = string.Format(ResourceUtil.GetResource(_resourceManager, "ttlElementDetailElementTitle"), ((LibraryEntryTreeTag)(data.Element as SpecificationTreeTag)).Name);
                        showJavascriptValidationRules = true;
                    }
                    else if (data.Element is MessageTreeTag)
                    {
                        data.ElementTitle = string.Format(ResourceUtil.GetResource(_resourceManager, "ttlElementDetailElementTitle"), (data.Element as MessageTreeTag).MsgStructID);
                        showJavascriptValidationRules = true;
                    }
                    else if (data.Element is SegmentGroupTreeTag)
                    {
                        data.ElementTitle = string.Format(ResourceUtil.GetResource(_resourceManager, "ttlElementDetailElementTitle"), (data.Element as SegmentGroupTreeTag).Name);
                    }
                    else if (data.Element is SegmentTreeTag)
                    {
                        data.ElementTitle = string.Format(ResourceUtil.GetResource(_resourceManager, "ttlElementDetailElementTitle"), (data.Element as SegmentTreeTag).ShortName);
                        // A linked segment (SegmentLink set) gets no JavaScript rules. This agrees
                        // with GetJsScriptsFromElement, which returns an empty list for such
                        // segments.
                        showJavascriptValidationRules = (data.Element as SegmentTreeTag).SegmentLink == null;
                    }
                    else if (data.Element is FieldTreeTag)
                    {
                        FieldTreeTag fieldTreeTag = data.Element as FieldTreeTag;
                        data.ElementTitle = string.Format(ResourceUtil.GetResource(_resourceManager, "ttlElementDetailElementTitle"), fieldTreeTag.DataType);
                        // Field validation rules need a final field and an enabled element. For
                        // example, a final field on a disabled element shows no rules, because the
                        // rules block only runs inside the ElementEnabled branch.
                        showValidationRules = fieldTreeTag.IsFinal && data.ElementEnabled;
                        showJavascriptValidationRules = fieldTreeTag.IsDataTypeDefinition;
                    }

                    // Handlers are removed before they are added again, so calling DisplayData
                    // repeatedly does not stack duplicate subscriptions. When JavaScript rules are
                    // hidden, the handlers stay removed and the hidden control's events reach
                    // nothing here.
                    UnregisterJavascriptValidationRulesControl();
                    if (showJavascriptValidationRules)
                    {
                        if (_javascriptValidationRulesPresenter == null)
                        {
                            _javascriptValidationRulesPresenter = _view.ShowJavascriptValidationRulesControl();
                            // Called only when the control is first created, not on each display.
                            _javascriptValidationRulesPresenter.EnableJsScriptToggling();
                        }

                        // The scripts are loaded before the handlers are attached, so a
                        // Data_Changed raised during loading is not relayed outward.
                        _javascriptValidationRulesPresenter.DisplayData(GetJsScriptsFromElement(data.Element));
                        _javascriptValidationRulesPresenter.Data_Changed += JavascriptValidationRulesPresenter_Data_Changed;
                        _javascriptValidationRulesPresenter.NewScript_Added += JavascriptValidationRulesPresenter_NewScript_Added;
                        _javascriptValidationRulesPresenter.EditScript_Clicked += JavascriptValidationRulesPresenter_EditScript_Clicked;
                    }

                    if (data.ElementEnabled)
                    {
                        // The element editor gets its own model built from the detail model's
                        // parts, including read-only state and custom columns.
                        ElementModel elementModel = new ElementModel(data.Parent, data.Element, data.Sequence, data.LibraryDocument, data.SpecificationDefinition, data.CustomColumns, data.IsReadOnly);

                        // Uses the same remove-then-add pattern as the JavaScript rules control,
                        // so handlers from the previous element are not kept twice.
                        UnregisterElementControl();
                        if (_elementControlPresenter == null)
                        {
                            _elementControlPresenter = _view.ShowElementControl();
                        }

                        _elementControlPresenter.DisplayData(elementModel);
                        _elementControlPresenter.Element_DataChanged += ElementControlPresenter_Element_DataChanged;
                        _elementControlPresenter.OpenSegmentEditor_Clicked += ElementControlPresenter_OpenSegmentEditor_Clicked;
                        _elementControlPresenter.OpenDataTypeEditor_Clicked += ElementControlPresenter_OpenDataTypeEditor_Clicked;
                        _elementControlPresenter.OpenTableEditor_Clicked += ElementControlPresenter_OpenTableEditor_Clicked;

                        // Runs whenever the element is enabled. Rules handlers are therefore
                        // detached even when the new element shows no validation rules.
                        UnregisterValidationRulesControl();
                        if (showValidationRules)
                        {
                            if (_validationRuleControlPresenter == null)
                            {
                                _validationRuleControlPresenter = _view.ShowHL7FieldValidationRuleControl();
                            }

                            // The specification is refreshed before rules are added, so the rules
                            // control works against the current specification definition.
                            _validationRuleControlPresenter.UpdateSpecificationDefinition(data.SpecificationDefinition);
                            if (elementModel.ContainsElementEntry)
                            {
                                // Only the first element entry's rules are loaded. The view's
                                // basic/advanced mode is then read back from the rules presenter
                                // so the two agree.
                                _validationRuleControlPresenter.AddValidationRules(elementModel.ElementEntries.First().ValidationRules, true);

                                _view.BasicAdvancedMode = _validationRuleControlPresenter.GetBasicAdvancedMode();
                            }

                            _validationRuleControlPresenter.ValidationRules_Changed += ValidationRuleControlPresenter_ValidationRules_Changed;
                        }
                    }
                    else
                    {
                        // For a disabled element, both child presenters are detached and
                        // forgotten. ChangeName then takes the branch that writes the name
                        // straight onto the detail model.
                        UnregisterElementControl();
                        _elementControlPresenter = null;

                        UnregisterValidationRulesControl();
                        _validationRuleControlPresenter = null;
                    }
                }

                // Set on every call, including for null data, where both flags are still false.
                _view.ValidationsDisplayed = showValidationRules;
                _view.JavascriptValidationDisplayed = showJavascriptValidationRules;
                _view.ElementDetail = data;
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.UnexpectedError, exception);
            }
        }

        /// <summary>
        /// When an element control exists and a field node is shown, the text up to and including
        /// the first dash is removed, along with leading spaces. For example, "A1- Name" becomes
        /// "Name". Without an element control, the name is written onto the detail model directly.
        /// A null name throws inside the try and goes to ManageException.
        /// </summary>
        public void ChangeName(string newName)
        {
            try
            {
                if (_elementControlPresenter != null)
                {
                    if (_view.ElementDetail.Element is Almevan.Shared.HL7.UI.Presentation.FieldTreeTag)
                    {
                        int dashIndex = newName.IndexOf('-');
                        if (dashIndex >= 0 && dashIndex < newName.Length)
                        {
                            newName = newName.Substring(dashIndex + 1).TrimStart(' ');
                        }
                    }
                    _elementControlPresenter.ChangeName(newName);
                }
                else if (_view.ElementDetail != null)
                {
                    _view.ElementDetail.Name = newName;
                }
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.UnexpectedError, exception);
            }
        }

        /// <summary>
        /// The new data type is ignored unless a detail model is shown and its data type is
        /// editable.
        /// </summary>
        public void ChangeDataType(string newDataType)
        {
            try
            {
                if (_view.ElementDetail != null && _view.ElementDetail.DataTypeEnabled)
                {
                    _view.ElementDetail.DataType = newDataType;
                }
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.UnexpectedError, exception);
            }
        }

        /// <summary>
        /// Runs before the view commits an edit, and setting e.Cancelled rejects that edit. The
        /// first stage looks for a renamed key that already exists. The second stage asks for
        /// confirmation when the change affects other data.
        /// </summary>
        private void View_ElementDetail_EntryDataChanged(object sender, DataChangedEventArgs e)
        {
            try
            {
                ElementDetailModel elementDetailModel = e.Entity as ElementDetailModel;

                // The key check is skipped when no detail model, no specification definition or no
                // detail entity is available. Such edits go straight to the confirmation stage.
                if (_view.ElementDetail != null && _view.ElementDetail.SpecificationDefinition != null && elementDetailModel != null)
                {
                    bool showKeyAlreadyExistingError = false;
                    string alreadyExistingKeyName = string.Empty;

                    // Every branch needs the old and new keys to be non-empty and different.
                    // Unchanged or cleared names are therefore never checked. Specification names
                    // are checked against OtherSpecificationNames; message, segment and field keys
                    // are checked against the specification definition.
                    if (e.PropertyName == "Name" && elementDetailModel.IsSpecification && 
                        _view.ElementDetail.OtherSpecificationNames != null && 
                        !string.IsNullOrEmpty(elementDetailModel.OldSpecificationName) && !string.IsNullOrEmpty(elementDetailModel.SpecificationName) &&
                        elementDetailModel.OldSpecificationName != elementDetailModel.SpecificationName)
                    {
                        if (_view.ElementDetail.OtherSpecificationNames.Contains(elementDetailModel.SpecificationName))
                        {
                            showKeyAlreadyExistingError = true;
                            alreadyExistingKeyName = elementDetailModel.SpecificationName;
                        }
                    }
                    else if (e.PropertyName == "Name" && elementDetailModel.IsMessage && 
                        !string.IsNullOrEmpty(elementDetailModel.OldMessageMsgStructID) && !string.IsNullOrEmpty(elementDetailModel.MessageMsgStructID) &&
                        elementDetailModel.OldMessageMsgStructID != elementDetailModel.MessageMsgStructID)
                    {
                        // Only a message key that changed is looked up. If the new structure ID
                        // matches a message already in the specification, the rename is refused.
                        if (_view.ElementDetail.SpecificationDefinition.ContainsMessage(elementDetailModel.MessageMsgStructID, false))
                        {
                            showKeyAlreadyExistingError = true;
                            alreadyExistingKeyName = elementDetailModel.MessageMsgStructID;
                        }
                    }
                    else if (e.PropertyName == "Name" && elementDetailModel.IsSegment &&
                        !string.IsNullOrEmpty(elementDetailModel.OldSegmentName) && !string.IsNullOrEmpty(elementDetailModel.SegmentName) &&
                        elementDetailModel.OldSegmentName != elementDetailModel.SegmentName)
                    {
                        // Segment names are compared with the segments already in the
                        // specification definition.
                        if (_view.ElementDetail.SpecificationDefinition.ContainsSegment(elementDetailModel.SegmentName))
                        {
                            showKeyAlreadyExistingError = true;
                            alreadyExistingKeyName = elementDetailModel.SegmentName;
                        }
                    }
                    else if (e.PropertyName == "DataType" && elementDetailModel.IsField && 
                        !string.IsNullOrEmpty(elementDetailModel.OldFieldDataType) && !string.IsNullOrEmpty(elementDetailModel.FieldDataType) &&
                        elementDetailModel.OldFieldDataType != elementDetailModel.FieldDataType)
                    {
                        // For fields, the data type acts as the key, which is why this branch
                        // reacts to the "DataType" property rather than "Name".
                        if (_view.ElementDetail.SpecificationDefinition.ContainsField(elementDetailModel.FieldDataType))
                        {
                            showKeyAlreadyExistingError = true;
                            alreadyExistingKeyName = elementDetailModel.FieldDataType;
                        }
                    }

                    // A clash shows a warning, cancels the edit and returns, so the
                    // affect-everywhere question is never asked for a rejected key.
                    if (showKeyAlreadyExistingError)
                    {
                        string warningTitle = ResourceUtil.GetResource(_resourceManager, "ttlChangingKeyForAlreadyExistingElement");
                        string warningMessage = string.Format(ResourceUtil.GetResource(_resourceManager, "lblChangingKeyForAlreadyExistingElement"), alreadyExistingKeyName);
                        _view.ShowWarning(new WarningMessage(warningTitle, warningMessage));
                        e.Cancelled = true;
                        return;
                    }
                }

                // A change that affects no other data passes as it is. A change that does affect
                // other data starts from the stored answer, which is used without asking when
                // remembering is on.
                bool validated = e.WillAffectOtherData ? Context.Instance.AnswerOnAffectChangeEverywhere : true;

                // The question is asked only while no answer is being remembered.
                if (e.WillAffectOtherData && !Context.Instance.RememberAnswerOnAffectChangeEverywhere)
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlAffectChangeEverywhereQuestion");
                    string question = ResourceUtil.GetResource(_resourceManager, "lblAffectChangeEverywhereQuestion");
                    validated = _view.ShowQuestion(new QuestionMessage(title, question, MessageBoxButton.YesNo, false, true)) == System.Windows.Forms.DialogResult.Yes;

                    // The don't-ask-again choice is stored only after a Yes. For example, a No
                    // with the box ticked leaves remembering off, so the question comes back on
                    // the next such edit.
                    if (validated)
                    {
                        Context.Instance.RememberAnswerOnAffectChangeEverywhere = _view.DontAskMeAgainQuestion;
                    }

                    // Once remembering is on, the current answer becomes the stored one. For
                    // example, Yes with the box ticked stores true, and later affecting edits pass
                    // without a prompt.
                    if (Context.Instance.RememberAnswerOnAffectChangeEverywhere)
                    {
                        Context.Instance.AnswerOnAffectChangeEverywhere = validated;
                    }
                }

                if (!validated)
                {
                    e.Cancelled = true;
                }
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.UnexpectedError, exception);
            }
        }

        /// <summary>
        /// Passes the view's edit outward with the detail model and its library document and
        /// specification. Nothing is raised when no detail model is shown.
        /// </summary>
        private void View_ElementDetail_DataChanged(object sender, DataChangedEventArgs e)
        {
            try
            {
                if (_view.ElementDetail != null)
                {
                    this.OnElementDetail_DataChanged(sender, new ElementDetailEventArgs(e.PropertyName, e.NewValue, _view.ElementDetail, _view.ElementDetail.LibraryDocument, _view.ElementDetail.SpecificationDefinition));
                }
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.UnexpectedError, exception);
            }
        }

        /// <summary>
        /// Relays the click with no try/catch, so an exception in a subscriber propagates to the
        /// view.
        /// </summary>
        private void View_OpenCustomTemplateEditor_Clicked(object sender, EventArgs e)
        {
            this.OnOpenCustomTemplateSelector_Clicked(sender, e);
        }

        /// <summary>
        /// The view's mode is synced back from the rules presenter only when ChangeFilteringMode
        /// returns true.
        /// </summary>
        private void View_BasicAdvancedMode_SelectionChanged(object sender, BasicAdvancedModeSelectionChangedEventArgs e)
        {
            try
            {
                if (_validationRuleControlPresenter.ChangeFilteringMode(e.BasicAdvancedMode))
                {
                    _view.BasicAdvancedMode = _validationRuleControlPresenter.GetBasicAdvancedMode();
                }
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.UnexpectedError, exception);
            }
        }

        /// <summary>
        /// Element edits without a specification definition are dropped. The outgoing event takes
        /// the library document and specification from the element event, and the detail model from
        /// the view.
        /// </summary>
        private void ElementControlPresenter_Element_DataChanged(object sender, ElementEventArgs e)
        {
            if (e != null && e.SpecificationDefinition != null)
            {
                this.OnElementDetail_DataChanged(sender, new ElementDetailEventArgs(e.Property, e.NewValue, _view.ElementDetail, e.LibraryDocument, e.SpecificationDefinition));
            }
        }

        private void ElementControlPresenter_OpenSegmentEditor_Clicked(object sender, ObjectEventArgs e)
        {
            this.OnOpenSegmentEditor_Clicked(sender, e);
        }

        private void ElementControlPresenter_OpenDataTypeEditor_Clicked(object sender, ObjectEventArgs e)
        {
            this.OnOpenDataTypeEditor_Clicked(sender, e);
        }

        private void ElementControlPresenter_OpenTableEditor_Clicked(object sender, ObjectEventArgs e)
        {
            this.OnOpenTableEditor_Clicked(sender, e);
        }

        /// <summary>
        /// Copies the edited rule list into the element control. The "as" cast gives null when the
        /// payload is not a List&lt;HL7FieldValidationRule&gt;.
        /// </summary>
        private void ValidationRuleControlPresenter_ValidationRules_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                if (_elementControlPresenter != null)
                {
                    _elementControlPresenter.SetValidationRules(e.Object as List<HL7FieldValidationRule>);
                }
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.UnexpectedError, exception);
            }
        }

        /// <summary>
        /// Only ElementDetail and SpecificationDefinition are set, so PropertyName and NewValue
        /// keep their default values for subscribers.
        /// </summary>
        private void JavascriptValidationRulesPresenter_Data_Changed(object sender, EventArgs e)
        {
            try
            {
                OnElementDetail_DataChanged(sender, new ElementDetailEventArgs()
                {
                    ElementDetail = _view.ElementDetail,
                    SpecificationDefinition = _view.ElementDetail.SpecificationDefinition
                });
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.UnexpectedError, exception);
            }
        }

        /// <summary>
        /// The script in the event arguments is filled in place from a sample chosen by the
        /// displayed element's kind. Every kind other than a segment or a data-type field, such as
        /// a specification or a message, gets the message sample. Only five properties are copied.
        /// </summary>
        private void JavascriptValidationRulesPresenter_NewScript_Added(object sender, ObjectEventArgs<JsScript> e)
        {
            try
            {
                JsScript defaultScript = null;
                if (_view.ElementDetail.Element is SegmentTreeTag)
                {
                    defaultScript = CreateSampleScriptForSegment();
                }
                else if (_view.ElementDetail.Element is FieldTreeTag && ((FieldTreeTag)_view.ElementDetail.Element).IsDataTypeDefinition)
                {
                    defaultScript = CreateSampleScriptForDataType();
                }
                else
                {
                    defaultScript = CreateSampleScriptForMessage();
                }

                e.Object.Enabled = defaultScript.Enabled;
                e.Object.Name = defaultScript.Name;
                e.Object.Description = defaultScript.Description;
                e.Object.Script = defaultScript.Script;
                e.Object.TestData = defaultScript.TestData;
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.UnexpectedError, exception);
            }
        }

        private void JavascriptValidationRulesPresenter_EditScript_Clicked(object sender, ObjectEventArgs<JsScript> e)
        {
            try
            {
                JavascriptDebuggerControlPresenter javascriptDebuggerControlPresenter = _view.ShowJavascriptDebuggerControl();
                // The context factory is passed as a method group, so contexts are built from the
                // debugger's test data when the debugger asks for them. They are not built here.
                javascriptDebuggerControlPresenter.Initialize(new JurassicJavascriptEngineService(), GetJavascriptEngineContext);
                javascriptDebuggerControlPresenter.DisplayData(e.Object);
                // The data-changed event is raised with empty arguments and this presenter as
                // sender, right after the debugger is shown.
                OnElementDetail_DataChanged(this, new ElementDetailEventArgs());
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.UnexpectedError, exception);
            }
        }

        /// <summary>
        /// Raises the event only when it has subscribers. The On methods below follow the same
        /// pattern for the relay events.
        /// </summary>
        protected void OnElementDetail_DataChanged(object sender, ElementDetailEventArgs e)
        {
            if (this.ElementDetail_DataChanged != null)
            {
                this.ElementDetail_DataChanged(sender, e);
            }
        }

        protected void OnOpenCustomTemplateSelector_Clicked(object sender, EventArgs e)
        {
            if (this.OpenCustomTemplateSelector_Clicked != null)
            {
                this.OpenCustomTemplateSelector_Clicked(sender, e);
            }
        }

        protected void OnOpenSegmentEditor_Clicked(object sender, ObjectEventArgs e)
        {
            if (this.OpenSegmentEditor_Clicked != null)
            {
                this.OpenSegmentEditor_Clicked(sender, e);
            }
        }

        protected void OnOpenDataTypeEditor_Clicked(object sender, ObjectEventArgs e)
        {
            if (this.OpenDataTypeEditor_Clicked != null)
            {
                this.OpenDataTypeEditor_Clicked(sender, e);
            }
        }

        protected void OnOpenTableEditor_Clicked(object sender, ObjectEventArgs e)
        {
            if (this.OpenTableEditor_Clicked != null)
            {
                this.OpenTableEditor_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Removes this presenter's four handlers from the element control but keeps the reference,
        /// so a later += leaves one subscription per event.
        /// </summary>
        private void UnregisterElementControl()
        {
            if (_elementControlPresenter != null)
            {
                _elementControlPresenter.Element_DataChanged -= ElementControlPresenter_Element_DataChanged;
                _elementControlPresenter.OpenSegmentEditor_Clicked -= ElementControlPresenter_OpenSegmentEditor_Clicked;
                _elementControlPresenter.OpenDataTypeEditor_Clicked -= ElementControlPresenter_OpenDataTypeEditor_Clicked;
                _elementControlPresenter.OpenTableEditor_Clicked -= ElementControlPresenter_OpenTableEditor_Clicked;
            }
        }

        /// <summary>
        /// Removes only the rules-changed handler; the presenter reference is kept.
        /// </summary>
        private void UnregisterValidationRulesControl()
        {
            if (_validationRuleControlPresenter != null)
            {
                _validationRuleControlPresenter.ValidationRules_Changed -= ValidationRuleControlPresenter_ValidationRules_Changed;
            }
        }

        /// <summary>
        /// Removes the three script handlers while keeping the presenter, which DisplayData reuses.
        /// </summary>
        private void UnregisterJavascriptValidationRulesControl()
        {
            if (_javascriptValidationRulesPresenter != null)
            {
                _javascriptValidationRulesPresenter.Data_Changed -= JavascriptValidationRulesPresenter_Data_Changed;
                _javascriptValidationRulesPresenter.NewScript_Added -= JavascriptValidationRulesPresenter_NewScript_Added;
                _javascriptValidationRulesPresenter.EditScript_Clicked -= JavascriptValidationRulesPresenter_EditScript_Clicked;
            }
        }

        /// <summary>
        /// Returns the script list held by the element's definition for specifications, messages,
        /// unlinked segments and data-type fields. Every other case, including a linked segment or
        /// a field that is not a data-type definition, gets a new empty list.
        /// </summary>
        private List<JsScript> GetJsScriptsFromElement(object element)
        {
            if (element is SpecificationTreeTag)
            {
                return ((SpecificationTreeTag)element).SpecificationDefinition.JsScripts;
            }
            else if (element is Almevan.Shared.HL7.UI.Presentation.MessageTreeTag)
            {
                return ((Almevan.Shared.HL7.UI.Presentation.MessageTreeTag)element).MessageDefinition.JsScripts;
            }
            else if (element is Almevan.Shared.HL7.UI.Presentation.SegmentTreeTag)
            {
                Almevan.Shared.HL7.UI.Presentation.SegmentTreeTag segmentTreeTag = (Almevan.Shared.HL7.UI.Presentation.SegmentTreeTag)element;
                if (segmentTreeTag.SegmentLink == null)
                {
                    return segmentTreeTag.SegmentDefinition.JsScripts;
                }
            }
            else if (element is Almevan.Shared.HL7.UI.Presentation.FieldTreeTag)
            {
                FieldTreeTag fieldTreeTag = (FieldTreeTag)element;
                if(fieldTreeTag.IsDataTypeDefinition)
                {
                    return fieldTreeTag.FieldDefinition.JsScripts;
                }
            }

            return new List<JsScript>();
        }

        /// <summary>
        /// Parses the test text into messages and returns one engine context for each validation
        /// target. For a specification or message node, each message is a target. For a segment
        /// node, each occurrence of that segment ID in each message is a target. For a data-type
        /// field, each value of that data type is a target. Other nodes get an empty list. The
        /// element kind is read from the view when this runs, not when the debugger was opened.
        /// </summary>
        private IEnumerable<IJurassicJavascriptEngineContext> GetJavascriptEngineContext(string data)
        {
            var messages = Message.CreateMessagesFromString(data);

            if (_view.ElementDetail.Element is SpecificationTreeTag || _view.ElementDetail.Element is MessageTreeTag)
            {
                // This LINQ query runs lazily, so the contexts are created, and
                // _view.ElementDetail is read again, only when the caller iterates the result.
                return messages.Select(x => new HL7MessageJavascriptEngineContext(_view.ElementDetail.SpecificationDefinition, x)).OfType<IJurassicJavascriptEngineContext>();
            }
            else if (_view.ElementDetail.Element is SegmentTreeTag)
            {
                List<IJurassicJavascriptEngineContext> results = new List<IJurassicJavascriptEngineContext>();

                SegmentTreeTag segmentTreeTag = _view.ElementDetail.Element as SegmentTreeTag;

                foreach(Message message in messages)
                {
                    // All occurrences of the segment are collected, so a message with two such
                    // segments yields two contexts.
                    List<Segment> segments = message.GetAllSegment(segmentTreeTag.SegmentId);
                    results.AddRange(segments.Select(x => new HL7MessageJavascriptEngineContext(_view.ElementDetail.SpecificationDefinition, message, x)).OfType<IJurassicJavascriptEngineContext>());
                }

                return results;
            }
            else if (_view.ElementDetail.Element is FieldTreeTag && ((FieldTreeTag)_view.ElementDetail.Element).IsDataTypeDefinition)
            {
                FieldTreeTag fieldTreeTag = ((FieldTreeTag)_view.ElementDetail.Element);
                string dataType = fieldTreeTag.DataType;
                Specification specificationDefinition = _view.ElementDetail.SpecificationDefinition;

                return GetDataTypeContextsForMessages(
                    dataType,
                    messages,
                    specificationDefinition);
            }

            return new List<IJurassicJavascriptEngineContext>();
        }

        /// <summary>
        /// Returns a new, enabled sample each call, so callers can copy or change it freely. The
        /// script calls log, callback and isPopulated and reads context.message, none of which it
        /// defines itself. Its test data holds several messages in one string, separated by comment
        /// lines.
        /// </summary>
        public static JsScript CreateSampleScriptForMessage()
        {
            return new JsScript()
            {
                Enabled = true,
                Name = "Medical Record Number Required",
                Description = "This script will validate that a valid medical record number exist in a message.",
                Script =
@"// Javascript reference https://www.w3schools.com/jsref/jsref_reference.asp

log('Processing message: ' + context.message.get('MSH.10'));

// Get all patient identifiers (PID.3)
var patientIdentifierList = context.message.getAll('PID.3');

// Raise a validation error if there isn't at least one valid medical record number in the patient identifier list
if (!patientIdentifierList.some(isValidMedicalRecordNumber)){
	callback('ERROR: PID.3 does not contain a valid MR - Medical Number for the patient');
}

// A valid medical record number should contain an Id Number and the Type Code should be MR
function isValidMedicalRecordNumber(patientIdentifier){
	var idNumber = patientIdentifier.get('1');
	var identifierTypeCode = patientIdentifier.get('5');

	return isPopulated(idNumber) && (identifierTypeCode == 'MR');
}",
                TestData =
@"
// Message without PID.3
MSH|^~\&|ADT1|GOOD HEALTH HOSPITAL|GHH LAB, INC.|GOOD HEALTH HOSPITAL|198808181126|SECURITY|ADT^A01^ADT_A01|MSG00001|T|2.5.1
EVN||200708181123||
PID|1||||EVERYMAN^ADAM^A^III||19610615|M||2106-3|2222 HOME STREET^^GREENSBORO^NC^27401-1020
NK1|1|JONES^BARBARA^K|SPO^Spouse^HL70063||||NK^NEXT OF KIN
PV1|1|I|2000^2012^01||||004777^ATTEND^AARON^A|||SUR||||7|A0|

// Message without Medical Record number repetition
MSH|^~\&|ADT1|GOOD HEALTH HOSPITAL|GHH LAB, INC.|GOOD HEALTH HOSPITAL|198808181126|SECURITY|ADT^A01^ADT_A01|MSG00003|T|2.5.1
EVN||200708181123||
PID|1||123456789^^^USSSA^SS||EVERYMAN^ADAM^A^III||19610615|M||2106-3|2222 HOME STREET^^GREENSBORO^NC^27401-1020
NK1|1|JONES^BARBARA^K|SPO^Spouse^HL70063||||NK^NEXT OF KIN
PV1|1|I|2000^2012^01||||004777^ATTEND^AARON^A|||SUR||||7|A0|

// Message with an invalid medical record number
MSH|^~\&|ADT1|GOOD HEALTH HOSPITAL|GHH LAB, INC.|GOOD HEALTH HOSPITAL|198808181126|SECURITY|ADT^A01^ADT_A01|MSG00002|T|2.5.1
EVN||200708181123||
PID|1||^5^M11^ADT1^MR^GOOD HEALTH HOSPITAL~123456789^^^USSSA^SS||EVERYMAN^ADAM^A^III||19610615|M||2106-3|2222 HOME STREET^^GREENSBORO^NC^27401-1020
NK1|1|JONES^BARBARA^K|SPO^Spouse^HL70063||||NK^NEXT OF KIN
PV1|1|I|2000^2012^01||||004777^ATTEND^AARON^A|||SUR||||7|A0|

// Message with a valid medical record number
MSH|^~\&|ADT1|GOOD HEALTH HOSPITAL|GHH LAB, INC.|GOOD HEALTH HOSPITAL|198808181126|SECURITY|ADT^A01^ADT_A01|MSG00004|T|2.5.1
EVN||200708181123||
PID|1||PATID1234^5^M11^ADT1^MR^GOOD HEALTH HOSPITAL~123456789^^^USSSA^SS||EVERYMAN^ADAM^A^III||19610615|M||2106-3|2222 HOME STREET^^GREENSBORO^NC^27401-1020
NK1|1|JONES^BARBARA^K|SPO^Spouse^HL70063||||NK^NEXT OF KIN
PV1|1|I|2000^2012^01||||004777^ATTEND^AARON^A|||SUR||||7|A0|"
            };
        }

        /// <summary>
        /// Segment sample, also new on each call. Its script reads context.segment and relies on
        /// the isNotPopulated helper. Its test data gives one message for each case it covers.
        /// </summary>
        public static JsScript CreateSampleScriptForSegment()
        {
            return new JsScript()
            {
                Enabled = true,
                Name = "Admit/Discharge Date/Time Validation",
                Description = "This script will validate that the admit date/time is before all discharge date/time repetitions.",
                Script =
@"// Javascript reference https://www.w3schools.com/jsref/jsref_reference.asp

log('Processing message: ' + context.message.get('MSH.10'));

// Get the patient admit date/time
var admitDateTime = context.segment.get('PV1.44');

// Get the patient discharge date/time repetitions
var dischargeDateTimeList = context.segment.getAll('PV1.45');

// Raise a validation error if the admit date time is not before every discharge date/time
if(!dischargeDateTimeList.every(isAdmitBeforeDischarge)){
	callback('ERROR : The admit date/time should be before every discharge date/times');
}

function isAdmitBeforeDischarge(dischargeDateTime){
	
	return isNotPopulated(admitDateTime) || isNotPopulated(dischargeDateTime) || (new Date(admitDateTime) < new Date(dischargeDateTime));
}",
                TestData =
@"// Admit date/time not populated
MSH|^~\&|ADT1|GOOD HEALTH HOSPITAL|GHH LAB, INC.|GOOD HEALTH HOSPITAL|198808181126|SECURITY|ADT^A01^ADT_A01|MSG00001|T|2.5.1
EVN||200708181123||
PID|1||||EVERYMAN^ADAM^A^III||19610615|M||2106-3|2222 HOME STREET^^GREENSBORO^NC^27401-1020
NK1|1|JONES^BARBARA^K|SPO^Spouse^HL70063||||NK^NEXT OF KIN
PV1|1|I|2000^2012^01||||004777^ATTEND^AARON^A|||SUR||||7|A0||||||||||||||||||||||||||||||20180501121100

// Discharge date/time not populated
MSH|^~\&|ADT1|GOOD HEALTH HOSPITAL|GHH LAB, INC.|GOOD HEALTH HOSPITAL|198808181126|SECURITY|ADT^A01^ADT_A01|MSG00002|T|2.5.1
EVN||200708181123||
PID|1||||EVERYMAN^ADAM^A^III||19610615|M||2106-3|2222 HOME STREET^^GREENSBORO^NC^27401-1020
NK1|1|JONES^BARBARA^K|SPO^Spouse^HL70063||||NK^NEXT OF KIN
PV1|1|I|2000^2012^01||||004777^ATTEND^AARON^A|||SUR||||7|A0|||||||||||||||||||||||||||||20180501121100|

// Admit date/time before discharge date/time
MSH|^~\&|ADT1|GOOD HEALTH HOSPITAL|GHH LAB, INC.|GOOD HEALTH HOSPITAL|198808181126|SECURITY|ADT^A01^ADT_A01|MSG00003|T|2.5.1
EVN||200708181123||
PID|1||||EVERYMAN^ADAM^A^III||19610615|M||2106-3|2222 HOME STREET^^GREENSBORO^NC^27401-1020
NK1|1|JONES^BARBARA^K|SPO^Spouse^HL70063||||NK^NEXT OF KIN
PV1|1|I|2000^2012^01||||004777^ATTEND^AARON^A|||SUR||||7|A0|||||||||||||||||||||||||||||20200603084500|20200604163000

// Admit date/time after discharge date/time
MSH|^~\&|ADT1|GOOD HEALTH HOSPITAL|GHH LAB, INC.|GOOD HEALTH HOSPITAL|198808181126|SECURITY|ADT^A01^ADT_A01|MSG00004|T|2.5.1
EVN||200708181123||
PID|1||||EVERYMAN^ADAM^A^III||19610615|M||2106-3|2222 HOME STREET^^GREENSBORO^NC^27401-1020
NK1|1|JONES^BARBARA^K|SPO^Spouse^HL70063||||NK^NEXT OF KIN
PV1|1|I|2000^2012^01||||004777^ATTEND^AARON^A|||SUR||||7|A0|||||||||||||||||||||||||||||20200603084500|19860604163000

// Admit date/time after a discharge date/time repetition
MSH|^~\&|ADT1|GOOD HEALTH HOSPITAL|GHH LAB, INC.|GOOD HEALTH HOSPITAL|198808181126|SECURITY|ADT^A01^ADT_A01|MSG00005|T|2.5.1
EVN||200708181123||
PID|1||||EVERYMAN^ADAM^A^III||19610615|M||2106-3|2222 HOME STREET^^GREENSBORO^NC^27401-1020
NK1|1|JONES^BARBARA^K|SPO^Spouse^HL70063||||NK^NEXT OF KIN
PV1|1|I|2000^2012^01||||004777^ATTEND^AARON^A|||SUR||||7|A0|||||||||||||||||||||||||||||20200603084500|20200604163000~19860604163000"
            };
        }

        /// <summary>
        /// Data-type sample, new on each call. Its script reads context.dataType, so it matches the
        /// contexts built by GetDataTypeContextsForMessages rather than message or segment
        /// contexts.
        /// </summary>
        public static JsScript CreateSampleScriptForDataType()
        {
            return new JsScript()
            {
                Enabled = true,
                Name = "Name of Coding System Required",
                Description = "When an CE.1 <identifier (ST)> component is specified, the CE.3 <name of the coding system> must also be specified.",
                Script =
@"// Javascript reference https://www.w3schools.com/jsref/jsref_reference.asp

log('Processing: ' + context.dataType.position);

// Get the CE.1 - Identifier component
var identifier = context.dataType.get('1');

// Get the CE.3 - Name of Coding System component
var nameOfCodingSystem = context.dataType.get('3');

if (isPopulated(identifier) && isNotPopulated(nameOfCodingSystem)) {
	callback('ERROR: When an <identifier (ST)> component is specified, the <name of the coding system> must also be specified.');
}",
                TestData =
@"///*******************
// Invalid Scenarios *
// *******************

// Scenario #1 - CE.3 - Name of Coding System is not populated
MSH|^~\&|||||||ORU^R01^ORU_R01|Scenario 1||
OBR||||11380

// Scenario #2 - CE.3 - Name of Coding System is empty
MSH|^~\&|||||||ORU^R01^ORU_R01|Scenario 2||
OBR||||11380^^^9876

///*******************
// Valid Scenario    *
// *******************

// Scenario #3 - CE.3 - Name of Coding System is populated
MSH|^~\&|||||||ORU^R01^ORU_R01|Scenario 2||
OBR||||11380^^I9^9876"
            };
        }

        /// <summary>
        /// Walks each field of each segment the specification knows. A field whose declared data
        /// type matches gives a field-level context and is not descended into. Otherwise the walk
        /// descends through components and then subcomponents, comparing each with the definition's
        /// link at the same position. Levels below subcomponents are not visited. Where a simple
        /// value should carry the data type but has no children, a child node holding the value is
        /// created and added to the parsed message.
        /// </summary>
        private List<IJurassicJavascriptEngineContext> GetDataTypeContextsForMessages(string dataType, List<Message> messages, Specification specificationDefinition)
        {
            List<IJurassicJavascriptEngineContext> results = new List<IJurassicJavascriptEngineContext>();
            foreach (Message message in messages)
            {
                foreach (Segment segment in message.Segments)
                {
                    // Segments with no fields, or with a name missing from the specification, are
                    // skipped entirely.
                    if (segment.ContainsField && specificationDefinition.ContainsSegment(segment.Name))
                    {
                        SegmentDefinition segmentDefinition = specificationDefinition.GetSegment(segment.Name);
                        foreach (Field field in segment.Fields)
                        {
                            // Field positions are 1-based while the definition's links are
                            // 0-based. For example, a field at Position 4 is looked up at link
                            // index 3. Component and subcomponent loops use their 0-based index
                            // directly.
                            FieldLink fieldLinkInSpec = segmentDefinition.GetFieldLinkByPosition(field.Position - 1);
                            if (fieldLinkInSpec != null)
                            {
                                // A direct match at the field level produces a field-level data
                                // type instance.
                                if (fieldLinkInSpec.DataType == dataType)
                                {
                                    results.Add(new HL7MessageJavascriptEngineContext(specificationDefinition, message, segment, field, new FieldDataTypeInstance(field)));
                                }
                                else if (specificationDefinition.ContainsField(fieldLinkInSpec.DataType))
                                {
                                    // The field's data type is itself defined in the
                                    // specification, so its components are checked against that
                                    // definition's links.
                                    FieldDefinition fieldDefinition = specificationDefinition.GetField(fieldLinkInSpec.DataType);
                                    if (field.HasChildren)
                                    {
                                        for (int componentIndex = 0; componentIndex < field.Components.Count; ++componentIndex)
                                        {
                                            Component componentComponent = field.Components[componentIndex];
                                            // Fields with more components than the definition has
                                            // links get a null link, and those extra components
                                            // are skipped.
                                            FieldLink componentFieldLinkInSpec = fieldDefinition.GetFieldLinkByPosition(componentIndex);
                                            if (componentFieldLinkInSpec != null)
                                            {
                                                if (componentFieldLinkInSpec.DataType == dataType)
                                                {
                                                    results.Add(new HL7MessageJavascriptEngineContext(specificationDefinition, message, segment, field, componentComponent, new ComponentDataTypeInstance(componentComponent)));
                                                }
                                                else if (specificationDefinition.ContainsField(componentFieldLinkInSpec.DataType))
                                                {
                                                    FieldDefinition componentFieldDefinition = specificationDefinition.GetField(componentFieldLinkInSpec.DataType);
                                                    // Subcomponents are matched one by one against the
                                                    // component type's links. Only exact data type
                                                    // matches are added.
                                                    if (componentComponent.HasChildren)
                                                    {
                                                        for (int subComponentIndex = 0; subComponentIndex < componentComponent.SubComponents.Count; ++subComponentIndex)
                                                        {
                                                            SubComponent subComponent = componentComponent.SubComponents[subComponentIndex];
                                                            FieldLink subComponentFieldLinkInSpec = componentFieldDefinition.GetFieldLinkByPosition(subComponentIndex);
                                                            if (subComponentFieldLinkInSpec != null && subComponentFieldLinkInSpec.DataType == dataType)
                                                            {
                                                                results.Add(new HL7MessageJavascriptEngineContext(specificationDefinition, message, segment, field, componentComponent, subComponent, new SubComponentDataTypeInstance(subComponent)));
                                                            }
                                                        }
                                                    }
                                                    else if (componentFieldDefinition.ContainsFieldReference && componentFieldDefinition.FieldReferences.First().DataType == dataType)
                                                    {
                                                        // A component with no subcomponents, whose type's
                                                        // first reference has the wanted data type, gets a
                                                        // synthetic first subcomponent holding its value.
                                                        // For example, component "X.2" gains "X.2.1". That
                                                        // subcomponent is attached to the message and then
                                                        // used as the context target.
                                                        SubComponent subComponent = new SubComponent($"{componentComponent.Name}.1", componentComponent.Value);
                                                        componentComponent.AddSubComponent(subComponent);
                                                        results.Add(new HL7MessageJavascriptEngineContext(specificationDefinition, message, segment, field, componentComponent, subComponent, new SubComponentDataTypeInstance(subComponent)));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (fieldDefinition.ContainsFieldReference && fieldDefinition.FieldReferences.First().DataType == dataType)
                                    {
                                        // Likewise, a field without components, whose first
                                        // reference has the wanted data type, gets a synthetic
                                        // component named after the field with ".1" appended,
                                        // holding the field's value. That component is added to
                                        // the field before the context is created.
                                        Component componentComponent = new Component($"{field.Name}.1", field.Value);
                                        field.AddComponent(componentComponent);
                                        results.Add(new HL7MessageJavascriptEngineContext(specificationDefinition, message, segment, field, componentComponent, new ComponentDataTypeInstance(componentComponent)));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return results;
        }

    }
}
