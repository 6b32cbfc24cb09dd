/*
 * A WinForms view built from Telerik controls that drives a reverse engineering wizard for its
 * presenter, which receives this view through RegisterView. Button, checkbox and text box actions
 * become public events. The presenter drives the view back through setters that pick which panel
 * is visible, fill the progress area and bind text boxes and the identifier grid to the models it
 * hands over. The data type selector is shown inside panDataTypeSelector. A background caller
 * blocks on a semaphore in Context until a result is stored there, then reads that result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Util;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared.Xml.UI;
using Almevan.Conformance.Shared.Properties;
using Context = Almevan.Conformance.Shared.Presentation.Context;

namespace Almevan.Conformance.Shared
{
    public partial class ReverseEngineeringProcessControl : BaseControl, IReverseEngineeringProcessControlView
    {

        #region Members

        /// <summary>
        /// Matched against e.Column.Name in grdMessageFlowIdentification_CellEditorInitialized to
        /// choose which list fills a grid cell's drop-down, so they must equal the grid's column
        /// names.
        /// </summary>
        private const string COLUMN_SEGMENT = "Segment";
        private const string COLUMN_FIELD = "Field";
        private const string COLUMN_COMPONENT = "Component";
        private const string COLUMN_SUBCOMPONENT = "SubComponent";

        /// <summary>
        /// Presenter passed in by the constructor. Dispose unregisters it and sets this field to
        /// null.
        /// </summary>
        private ReverseEngineeringProcessControlPresenter _presenter;
        private ReverseEngineeringModel _reverseEngineering;
        private MessageFlowIdentificationModel _messageFlowIdentification;
        /// <summary>
        /// Created when the data type selector is shown on the UI thread. It is set back to null by
        /// the Previous button and at both ends of the background wait in ShowQuestion.
        /// </summary>
        private ReverseEngineeringDataTypeSelectorControlPresenter _reverseEngineeringDataTypeSelectorControlPresenter;

        #endregion

        #region Delegates

        /// <summary>
        /// Signatures that let ShowQuestion and HideQuestion hand themselves to InvokeMethod when
        /// called off the UI thread.
        /// </summary>
        protected delegate DialogResult DelegateShowQuestion(ref ReverseEngineeringDataTypeSelectionModel reverseEngineeringDataTypeSelection);
        protected delegate void DelegateHideQuestion();
        #endregion

        #region Events

        public event EventHandler<EventArgs> SpecificationName_Changed;
        public event EventHandler<EventArgs> Browse_Clicked;
        public event EventHandler<EventArgs> Previous_Clicked;
        public event EventHandler<EventArgs> Next_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<EventArgs> Options_Changed;
        public event EventHandler<EventArgs> AddMessageFlowIdentificationField_Clicked;
        public event EventHandler<ObjectEventArgs> DeleteMessageIdentificationField_Clicked;
        public event EventHandler<EventArgs> DeleteMessageIdentificationFields_Clicked;

        #endregion

        #region Constructors

        /// <summary>
        /// The designer controls are created and the advanced identification table is hidden before
        /// the presenter is given this view and the resource manager.
        /// </summary>
        public ReverseEngineeringProcessControl(ReverseEngineeringProcessControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
            InitializeDisplay();
            _presenter.RegisterView(this, Resource.ResourceManager);

            // Tabulation key
            txtSpecificationName.KeyDown += new KeyEventHandler(TextBox_KeyDown);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// SendKeys moves focus to the next control, so Enter in the specification name box acts
        /// like Tab and the box loses focus the same way.
        /// </summary>
        void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SendKeys.Send("{TAB}");
            }
        }

        private void txtSpecificationName_Leave(object sender, EventArgs e)
        {
            OnSpecificationName_Changed(sender, e);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OnBrowse_Clicked(sender, e);
        }

        /// <summary>
        /// The selector presenter reference is dropped before Previous_Clicked is raised, so a
        /// later step does not keep the old selector's presenter.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            _reverseEngineeringDataTypeSelectorControlPresenter = null;
            OnPrevious_Clicked(sender, e);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            OnNext_Clicked(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancel_Clicked(sender, e);
        }

        private void chkCollectMessageFlows_CheckedChanged(object sender, EventArgs e)
        {
            OnOptions_Changed(sender, e);
        }

        private void btnMessageFlowAdvancedMode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            tlpMessageFlowIdentification.Visible = true;
        }

        /// <summary>
        /// Fills the drop-down of the cell being edited from the row's
        /// MessageFlowIdentificationFieldModel. The Field, Component and SubComponent lists cascade
        /// from the row's Segment, FieldValue and ComponentValue, so each list depends on the cells
        /// to its left. Any exception is logged and not rethrown.
        /// </summary>
        private void grdMessageFlowIdentification_CellEditorInitialized(Object sender, GridViewCellEventArgs e)
        {
            try
            {
                RadDropDownListEditor editor = e.ActiveEditor as RadDropDownListEditor;
                // Only drop-down editors on rows bound to an identifier model get a list. Other
                // editors and rows are left untouched.
                if (editor != null && editor.EditorElement is RadDropDownListEditorElement && e.Row.DataBoundItem is MessageFlowIdentificationFieldModel)
                {
                    RadDropDownListEditorElement dropDownListEditorElement = (RadDropDownListEditorElement)editor.EditorElement;
                    MessageFlowIdentificationFieldModel identifier = (MessageFlowIdentificationFieldModel)e.Row.DataBoundItem;

                    List<string> elements = new List<string>();

                    switch (e.Column.Name)
                    {
                        // The segment list starts from the specification's segment keys, or empty
                        // when there is no specification.
                        case COLUMN_SEGMENT:
                            if (identifier.SpecificationDefinition == null)
                                elements = new List<string>();
                            else
                                elements = new List<string>(identifier.SpecificationDefinition.Segments.Keys);
                            // Segments typed in any identifier row are added once, upper-cased,
                            // and only if HL7Util accepts them. For example, with spec keys MSH
                            // and PID and rows "pid" and "zpd", PID is skipped as a duplicate and
                            // ZPD is added if valid, giving MSH, PID, ZPD after sorting. A row
                            // with a null Segment makes ToUpper throw, and the catch below logs it
                            // before any list is assigned.
                            foreach (MessageFlowIdentificationFieldModel value in MessageFlowIdentification.Identifiers)
                            {
                                String segment = value.Segment.ToUpper();
                                if (!elements.Contains(segment) && HL7Util.IsValidSegment(segment))
                                    elements.Add(segment);
                            }
                            elements.Sort();
                            dropDownListEditorElement.DataSource = elements;
                            break;
                        case COLUMN_FIELD:
                            // The list from SpecificationDefinitionUtil is shown by its Key and
                            // stored in the cell by its Value. The component and subcomponent
                            // cases bind the same way.
                            dropDownListEditorElement.DisplayMember = "Key";
                            dropDownListEditorElement.ValueMember = "Value";
                            dropDownListEditorElement.DataSource = SpecificationDefinitionUtil.GetPossibleField(identifier.SpecificationDefinition, identifier.Segment);
                            break;
                        case COLUMN_COMPONENT:
                            dropDownListEditorElement.DisplayMember = "Key";
                            dropDownListEditorElement.ValueMember = "Value";
                            dropDownListEditorElement.DataSource = SpecificationDefinitionUtil.GetPossibleComponent(identifier.SpecificationDefinition, identifier.Segment, identifier.FieldValue);
                            break;
                        case COLUMN_SUBCOMPONENT:
                            dropDownListEditorElement.DisplayMember = "Key";
                            dropDownListEditorElement.ValueMember = "Value";
                            dropDownListEditorElement.DataSource = SpecificationDefinitionUtil.GetPossibleSubComponent(identifier.SpecificationDefinition, identifier.Segment, identifier.FieldValue, identifier.ComponentValue);
                            break;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdMessageFlowIdentification_AddClick(object sender, EventArgs e)
        {
            OnAddMessageFlowIdentificationField_Clicked(EventArgs.Empty);
        }

        /// <summary>
        /// The delete event carries the row's bound identifier model, so handlers get the item to
        /// remove and not a grid row.
        /// </summary>
        private void grdMessageFlowIdentification_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            OnDeleteMessageIdentificationField_Clicked(new ObjectEventArgs(e.Row.DataBoundItem));
        }

        private void grdMessageFlowIdentification_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnDeleteMessageIdentificationFields_Clicked(EventArgs.Empty);
        }

        #endregion

        #region Properties

        public bool CancelEnabled
        {
            set { btnCancel.Visible = value; }
        }

        public bool PreviousEnabled
        {
            set { btnPrevious.Visible = value; }
        }

        /// <summary>
        /// Focus moves to Next only when it becomes enabled. Disabling it leaves focus where it is.
        /// </summary>
        public bool NextEnabled
        {
            set
            {
                btnNext.Enabled = value;
                if (value)
                    btnNext.Focus();
            }
        }

        /// <summary>
        /// ProcessEnabled, OptionsChoiceEnabled and SaveSpecificationEnabled each hide the other
        /// panels and the data type selector when set to true. Setting one to false only hides that
        /// panel, which can leave no panel visible. This setter also moves panProcess to child
        /// index 0, the front of the z-order.
        /// </summary>
        public bool ProcessEnabled
        {
            set
            {
                panProcess.Visible = value;
                if (value)
                {
                    this.Controls.SetChildIndex(panProcess, 0);
                    panOptionsChoice.Visible = false;
                    panSaveSpecificationDefinition.Visible = false;
                    panDataTypeSelector.Visible = false;
                }
            }
            get { return panProcess.Visible; }
        }

        public bool OptionsChoiceEnabled
        {
            set
            {
                panOptionsChoice.Visible = value;
                if(value)
                {
                    panProcess.Visible = false;
                    panSaveSpecificationDefinition.Visible = false;
                    panDataTypeSelector.Visible = false;
                }
            }
            get { return panOptionsChoice.Visible; }
        }

        /// <summary>
        /// Setting this to true also focuses the specification name box, ready for typing.
        /// </summary>
        public bool SaveSpecificationEnabled
        {
            set
            {
                panSaveSpecificationDefinition.Visible = value;
                if (value)
                {
                    panProcess.Visible = false;
                    panOptionsChoice.Visible = false;
                    panDataTypeSelector.Visible = false;
                    txtSpecificationName.Focus();
                }
            }
            get { return panSaveSpecificationDefinition.Visible; }
        }

        public string NextText
        {
            set { btnNext.Text = value; }
        }

        public string ProcessText
        {
            set { lblProcess.Text = value; }
        }

        /// <summary>
        /// Any value other than ReadMessages checks the advanced option. The getter returns
        /// ReadAndAnalyzeMessages whenever the basic option is unchecked, so only these two steps
        /// round-trip.
        /// </summary>
        public ReverseEngineeringStep FieldAnalysisType
        {
            set 
            {
                if (value == ReverseEngineeringStep.ReadMessages)
                    radFieldAnalysisTypeBasic.Checked = true;
                else
                    radFieldAnalysisTypeAdvanced.Checked = true;
            }
            get
            {
                if (!radFieldAnalysisTypeBasic.Checked)
                    return ReverseEngineeringStep.ReadAndAnalyzeMessages;
                else
                    return ReverseEngineeringStep.ReadMessages;
            }
        }

        public bool GenerateNewTableWithContent
        {
            set { chkGenerateNewTableWithContent.Checked = value; }
            get { return chkGenerateNewTableWithContent.Checked; }
        }

        public bool OverrideFieldLength
        {
            set { chkOverrideFieldLength.Checked = value; }
            get { return chkOverrideFieldLength.Checked; }
        }

        public bool OverrideFieldUsage
        {
            set { chkOverrideFieldUsage.Checked = value; }
            get { return chkOverrideFieldUsage.Checked; }
        }

        public bool OverrideFieldMax
        {
            set { chkOverrideFieldMax.Checked = value; }
            get { return chkOverrideFieldMax.Checked; }
        }

        public bool CollectMessageFlows
        {
            set { chkCollectMessageFlows.Checked = value; }
            get { return chkCollectMessageFlows.Checked; }
        }

        /// <summary>
        /// Assigning the model rebinds the name, description and folder text boxes to it. Null
        /// leaves them unbound.
        /// </summary>
        public ReverseEngineeringModel ReverseEngineering
        {
            get { return _reverseEngineering; }
            set
            {
                _reverseEngineering = value;
                ResetReverseEngineeringBindings();
            }
        }

        public bool ProgressEnabled
        {
            set { panProgress.Visible = value;  }
        }

        public string Progress
        {
            set { lblProgress.Text = value; }
            get { return lblProgress.Text; }
        }

        public List<string> ProgressStepNames
        {
            set { prgProgress.StepName = value; }
        }

        /// <summary>
        /// Assigning the model rebinds the identifier grid and the numeric checkbox. Null clears
        /// both.
        /// </summary>
        public MessageFlowIdentificationModel MessageFlowIdentification
        {
            get { return _messageFlowIdentification; }
            set
            {
                _messageFlowIdentification = value;
                ResetMessageFlowIdentificationBindings();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the data type selector and returns the passed selection when the result is OK or
        /// Ignore, otherwise null. Called on the UI thread, ShowQuestion only builds the panel and
        /// returns None, so this then hides it again and returns null. The usable path is a
        /// background caller. Exceptions from HideQuestion are swallowed and give null.
        /// </summary>
        public ReverseEngineeringDataTypeSelectionModel ShowReverseEngineeringDataTypeSelector(ReverseEngineeringDataTypeSelectionModel reverseEngineeringDataTypeSelection)
        {
            DialogResult dialogResult = ShowQuestion(ref reverseEngineeringDataTypeSelection);
            try
            {
                HideQuestion();
                if (dialogResult == DialogResult.OK || dialogResult == DialogResult.Ignore)
                    return reverseEngineeringDataTypeSelection;
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Virtual so a derived view can open the library dialog another way. The top form is
        /// passed as the dialog's owner.
        /// </summary>
        public virtual OpenSaveLibraryItemPresenter ShowOpenSaveLibraryItem(String title)
        {
            return NavigationManager.Instance.ShowOpenSaveLibraryItemDialog(this.TopForm, title);
        }

        /// <summary>
        /// Replaces the header text with two parts: the step in normal style and the total in the
        /// Special2 style.
        /// </summary>
        public void UpdateProgressHeader(string step, string total)
        {
            lblProgressHeader.StringParts.Clear();
            lblProgressHeader.StringParts.Add(new StringPart(step, StringPartType.Normal));
            lblProgressHeader.StringParts.Add(new StringPart(total, StringPartType.Special2));
        }

        /// <summary>
        /// A null description passes null to the tracker. A non-null description with both strings
        /// empty passes an empty list. Otherwise the step gets two parts. For example, ("", "3/10")
        /// still yields an empty Special2 part followed by "3/10" in normal style, because only one
        /// string needs content.
        /// </summary>
        public void UpdateProgressStep(int stepIndex, ProgressTrackerStepStatus status, string description, string descriptionPosition)
        {
            List<StringPart> stepDescription = null;
            if (description != null)
            {
                stepDescription = new List<StringPart>();
                if (!String.IsNullOrEmpty(description) || !String.IsNullOrEmpty(descriptionPosition))
                {
                    stepDescription.Add(new StringPart(description, StringPartType.Special2));
                    stepDescription.Add(new StringPart(descriptionPosition, StringPartType.Normal));
                }
            }
            prgProgress.UpdateStepStatus(stepIndex, status, stepDescription);
        }

        /// <summary>
        /// Like UpdateProgressHeader, but the element name gets the Special2 style and the position
        /// the normal style.
        /// </summary>
        public void UpdateProgressElement(string element, string position)
        {
            lblProgressElement.StringParts.Clear();
            lblProgressElement.StringParts.Add(new StringPart(element, StringPartType.Special2));
            lblProgressElement.StringParts.Add(new StringPart(position, StringPartType.Normal));
        }

        public void AddStep(ProgressTrackerStepStatus status, string name)
        {
            prgProgress.AddStep(status, name);
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// These raisers forward the original sender. The Add and Delete raisers further down pass
        /// this control as the sender.
        /// </summary>
        protected void OnSpecificationName_Changed(object sender, EventArgs e)
        {
            if (SpecificationName_Changed != null)
                SpecificationName_Changed(sender, e);
        }

        protected void OnBrowse_Clicked(object sender, EventArgs e)
        {
            if (Browse_Clicked != null)
                Browse_Clicked(sender, e);
        }
        
        protected void OnPrevious_Clicked(object sender, EventArgs e)
        {
            if (Previous_Clicked != null)
                Previous_Clicked(sender, e);
        }
        
        protected void OnNext_Clicked(object sender, EventArgs e)
        {
            if (Next_Clicked != null)
                Next_Clicked(sender, e);
        }

        protected void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (Cancel_Clicked != null)
                Cancel_Clicked(sender, e);
        }

        protected void OnOptions_Changed(object sender, EventArgs e)
        {
            if (Options_Changed != null)
                Options_Changed(sender, e);
        }

        protected void OnAddMessageFlowIdentificationField_Clicked(EventArgs e)
        {
            if (AddMessageFlowIdentificationField_Clicked != null)
                AddMessageFlowIdentificationField_Clicked(this, e);
        }

        protected void OnDeleteMessageIdentificationField_Clicked(ObjectEventArgs e)
        {
            if (DeleteMessageIdentificationField_Clicked != null)
                DeleteMessageIdentificationField_Clicked(this, e);
        }

        protected void OnDeleteMessageIdentificationFields_Clicked(EventArgs e)
        {
            if (DeleteMessageIdentificationFields_Clicked != null)
                DeleteMessageIdentificationFields_Clicked(this, e);
        }

        #endregion

        #region Private Methods

        private void InitializeDisplay()
        {
            tlpMessageFlowIdentification.Visible = false;
        }

        /// <summary>
        /// Removes every binding on the three text boxes and the filename constraint. The reset
        /// path calls this first, because WinForms rejects a second binding on the same property.
        /// </summary>
        private void ClearReverseEngineeringBindings()
        {
            txtSpecificationName.DataBindings.Clear();
            txtSpecificationDescription.DataBindings.Clear();
            txtFolder.DataBindings.Clear();
            txtSpecificationName.ValidationConstraint = null;
        }

        private void ResetReverseEngineeringBindings()
        {
            ClearReverseEngineeringBindings();

            // OnPropertyChanged writes each edit back to the model as it happens, not only when
            // the box loses focus. The filename constraint is applied only while a model is bound.
            if (ReverseEngineering != null)
            {
                txtSpecificationName.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, ReverseEngineering, "SpecificationName", false, DataSourceUpdateMode.OnPropertyChanged);
                txtSpecificationDescription.DataBindings.Add("Text", ReverseEngineering, "SpecificationDescription", false, DataSourceUpdateMode.OnPropertyChanged);
                txtFolder.DataBindings.Add("Text", ReverseEngineering, "FolderPath", false, DataSourceUpdateMode.OnPropertyChanged);
                txtSpecificationName.ValidationConstraint = OpenSaveEntry.FilenameValidation;
            }
        }

        private void ClearMessageFlowIdentificationBindings()
        {
            grdMessageFlowIdentification.DataSource = null;
            ckConsiderAsNumeric.DataBindings.Clear();
        }

        /// <summary>
        /// The grid gets a new BindingSource over Identifiers on every reset. ckConsiderAsNumeric
        /// binds to ConsiderIdAsNumeric through NegateBinding.
        /// </summary>
        private void ResetMessageFlowIdentificationBindings()
        {
            ClearMessageFlowIdentificationBindings();
            if (MessageFlowIdentification != null)
            {
                grdMessageFlowIdentification.DataSource = new BindingSource() { DataSource = MessageFlowIdentification.Identifiers };
                ckConsiderAsNumeric.DataBindings.Add(new NegateBinding("Checked", MessageFlowIdentification, "ConsiderIdAsNumeric", DataSourceUpdateMode.OnPropertyChanged));
            }
        }

        /// <summary>
        /// Off the UI thread, it clears the stored result to None, asks the UI thread to run this
        /// method, then creates Context's semaphore and waits on it. The calling thread stays
        /// blocked until the semaphore is signalled, and then returns whatever result Context
        /// holds. On the UI thread it builds a new selector control with its own presenter,
        /// replaces the panel's contents with it, and returns None at once. Errors while building
        /// are swallowed.
        /// </summary>
        private DialogResult ShowQuestion(ref ReverseEngineeringDataTypeSelectionModel reverseEngineeringDataTypeSelection)
        {
            if (InvokeMethodRequired)
            {
                _reverseEngineeringDataTypeSelectorControlPresenter = null;
                Context.Instance.ReverseEngineeringDataTypeSelectorResult = DialogResult.None;
                InvokeMethod(new DelegateShowQuestion(ShowQuestion), new object[] { reverseEngineeringDataTypeSelection });
                Context.Instance.InitializeSemaphore();
                Context.Instance.Semaphore.WaitOne();
                _reverseEngineeringDataTypeSelectorControlPresenter = null;
                return Context.Instance.ReverseEngineeringDataTypeSelectorResult;
            }
            else
            {
                try
                {
                    _reverseEngineeringDataTypeSelectorControlPresenter = new ReverseEngineeringDataTypeSelectorControlPresenter();
                    ReverseEngineeringDataTypeSelectorControl reverseEngineeringDataTypeSelectorControl = new ReverseEngineeringDataTypeSelectorControl(_reverseEngineeringDataTypeSelectorControlPresenter, reverseEngineeringDataTypeSelection);
                    reverseEngineeringDataTypeSelectorControl.Dock = DockStyle.Fill;
                    // Disposing a child removes it from panDataTypeSelector.Controls, so the loop
                    // walks a List built from the enumerator instead of the live collection.
                    foreach(System.Windows.Forms.Control child in CollectionUtil.GetListFromEnumerator<System.Windows.Forms.Control>(panDataTypeSelector.Controls.GetEnumerator()))
                    {
                        child.Dispose();
                    }
                    panDataTypeSelector.Visible = true;
                    panDataTypeSelector.Controls.Clear();
                    panDataTypeSelector.Controls.Add(reverseEngineeringDataTypeSelectorControl);                    
                }
                catch { }
            }
            return DialogResult.None;
        }

        /// <summary>
        /// Off the UI thread it first asks the UI thread to run this method, then disposes the
        /// panel's children, hides the panel and empties it. Any exception is swallowed.
        /// </summary>
        private void HideQuestion()
        {
            if (InvokeRequired)
                InvokeMethod(new DelegateHideQuestion(HideQuestion), new object[0]);
            try
            {
                foreach (System.Windows.Forms.Control child in CollectionUtil.GetListFromEnumerator<System.Windows.Forms.Control>(panDataTypeSelector.Controls.GetEnumerator()))
                {
                    child.Dispose();
                }
                panDataTypeSelector.Visible = false;
                panDataTypeSelector.Controls.Clear();
            }
            catch { }
        }

        #endregion


        #region Dispose

        /// <summary>
        /// Clears the bindings and unhooks the handlers. The new delegate instances match the
        /// attached ones by target and method, so -= removes them. It then disposes the hosted
        /// selector, unregisters the presenter and sets the model's log filter and order properties
        /// to null. Exceptions in that block are swallowed so components and the base class are
        /// still disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
          
            if (disposing)
            {
                try
                {
                    ClearReverseEngineeringBindings();
                    ClearMessageFlowIdentificationBindings();
                    
                    txtSpecificationName.KeyDown -= new KeyEventHandler(TextBox_KeyDown);
                    txtSpecificationName.Leave -= new EventHandler(txtSpecificationName_Leave);
                    btnBrowse.Click -= new EventHandler(btnBrowse_Click);
                    btnPrevious.Click -= new EventHandler(btnPrevious_Click);
                    btnNext.Click -= new EventHandler(btnNext_Click);
                    btnCancel.Click -= new EventHandler(btnCancel_Click);
                    chkCollectMessageFlows.CheckedChanged -= new EventHandler(chkCollectMessageFlows_CheckedChanged);
                    btnMessageFlowAdvancedMode.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnMessageFlowAdvancedMode_LinkClicked);
                    grdMessageFlowIdentification.CellEditorInitialized -= new GridViewCellEventHandler(grdMessageFlowIdentification_CellEditorInitialized);
                    grdMessageFlowIdentification.AddClick -= new EventHandler<EventArgs>(grdMessageFlowIdentification_AddClick);
                    grdMessageFlowIdentification.DeleteClick -= new EventHandler<GridViewCellEventArgs>(grdMessageFlowIdentification_DeleteClick);
                    grdMessageFlowIdentification.DeleteAll_Clicked -= new EventHandler<EventArgs>(grdMessageFlowIdentification_DeleteAll_Clicked);

                    foreach (System.Windows.Forms.Control child in CollectionUtil.GetListFromEnumerator<System.Windows.Forms.Control>(panDataTypeSelector.Controls.GetEnumerator()))
                    {
                        child.Dispose();
                    }


                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                        _presenter = null;
                    }
                    if (_reverseEngineering != null)
                    {
                        _reverseEngineering.LogMessageSegmentFilter = null;
                        _reverseEngineering.LogDataFilter = null;
                        _reverseEngineering.LogDataOrder = null;
                        _reverseEngineering = null;
                    }

                }
                catch
                {
                }
              
                // components holds the designer's non-visual components and is null when the
                // designer created none.
                if (components != null)
                {
                    components.Dispose();
                }
              
            }
              
            base.Dispose(disposing);

        }

        #endregion
    }
}
