/*
 * Provides a WinForms control that edits one HL7FieldCriteriaTypeModel. The task path box and the
 * ACK check box are data-bound to the model. The seven combo boxes are written to the model by
 * hand in handlers that run on both Validated and SelectionChangeCommitted, and each handler then
 * calls UpdateCurrentSelections to re-select the items that match the model. The presenter is
 * given in the constructor, supplies the segment, field, component and sub-component lists through
 * the Available* setters, and is unregistered on disposal. Model property changes and browse
 * clicks are passed on as this control's own events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI;
using Almevan.Test.Shared.Presentation;

namespace Almevan.Test.Shared
{
	public class HL7FieldCriteriaTypeControl : BaseControl, IHL7FieldCriteriaTypeControlView
	{
		#region Fields
		/// <summary>
		/// Registered with this view once the controls exist, and unregistered in Dispose.
		/// </summary>
		private HL7FieldCriteriaTypeControlPresenter _presenter;
		/// <summary>
		/// Change this only through the HL7FieldCriteriaType setter, so the PropertyChanged
		/// subscription and the bindings follow the current instance.
		/// </summary>
		private HL7FieldCriteriaTypeModel _hl7FieldCriteriaType;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblTaskPath;
		private System.Windows.Forms.TextBox txtTaskPath;
		private System.Windows.Forms.Label lblMessageIndex;
		private Almevan.Shared.UI.CxComboBox cbxMessageIndex;
		private System.Windows.Forms.TableLayoutPanel tlpHL7FieldSelection;
		private System.Windows.Forms.Label lblFieldRepetition;
		private Almevan.Shared.UI.CxComboBox cbxFieldRepetition;
		private Almevan.Shared.UI.CxComboBox cbxSegmentRepetition;
		private System.Windows.Forms.Label lblSegment;
		private System.Windows.Forms.Label lblSubComponent;
		private Almevan.Shared.UI.CxComboBox cbxComponent;
		private System.Windows.Forms.Label lblComponent;
		private System.Windows.Forms.Label lblSegmentRepetition;
		private System.Windows.Forms.Label lblField;
		private Almevan.Shared.UI.CxComboBox cbxSubComponent;
		private Almevan.Shared.UI.CxComboBox cbxField;
		private Almevan.Shared.UI.CxCheckBox chkUseAck;
		private Almevan.Shared.UI.CommonActionButton btnBrowse;
		private System.Windows.Forms.ComboBox cbxSegment;
		#endregion

		#region Events
		/// <summary>
		/// Raised with the model, not this control, as sender, because the model's PropertyChanged
		/// is passed on unchanged.
		/// </summary>
		public event EventHandler<PropertyChangedEventArgs> HL7FieldCriteriaType_PropertyChanged;
		public event EventHandler<EventArgs> BrowseTask_Clicked;
		#endregion

		#region Constructors
		public HL7FieldCriteriaTypeControl(HL7FieldCriteriaTypeControlPresenter presenter)
		{
			this._presenter = presenter;
			// Controls must exist before InitializeDisplay sets their data sources and before the
			// presenter receives the view.
			InitializeComponent();
			// The model is still null here, so the field, component and sub-component boxes also
			// get the 1–100 list until the presenter replaces it.
			InitializeDisplay();
			this._presenter.RegisterView(this, Almevan.Shared.HL7.UI.Resources.Resource.ResourceManager);
		}
		#endregion
		#region Event handler

		private void hl7FieldCriteriaType_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnHL7FieldCriteriaType_PropertyChanged(sender, e);
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			OnBrowseTask_Clicked(EventArgs.Empty);
		}

		/// <summary>
		/// Shared by Validated and SelectionChangeCommitted. A selected pair supplies its int
		/// Value, so "not specified" stores -1. With no selection, the text is parsed and falls
		/// back to 0. Any exception, including one from a null model, is logged and not rethrown.
		/// </summary>
		private void cbxMessageIndex_Validated(object sender, EventArgs e)
		{
			try
			{
				this.HL7FieldCriteriaType.MessageIndex = this.cbxMessageIndex.SelectedItem != null ? ((KeyValuePair<String, int>)this.cbxMessageIndex.SelectedItem).Value : FormatUtil.TryParseInt(this.cbxMessageIndex.Text, 0);
				this.UpdateCurrentSelections();
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void cbxSegment_Validated(object sender, EventArgs e)
		{
			try
			{
				// cbxSegment is an editable ComboBox rather than a DropDownList. A segment that is
				// not in the list is therefore stored as the typed text, while a listed one stores
				// its SegmentDefinition's Name.
				this.HL7FieldCriteriaType.Segment = this.cbxSegment.SelectedItem is KeyValuePair<string, SegmentDefinition> keyvalue ? keyvalue.Value.Name : this.cbxSegment.Text;
				this.UpdateCurrentSelections();
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void cbxSegmentRepetition_Validated(object sender, EventArgs e)
		{
			try
			{
				// Follows the same select-or-parse pattern as the message index; the re-sync
				// afterwards redraws every box from the model.
				this.HL7FieldCriteriaType.SegmentRepetition = this.cbxSegmentRepetition.SelectedItem != null ? ((KeyValuePair<String, int>)this.cbxSegmentRepetition.SelectedItem).Value : FormatUtil.TryParseInt(this.cbxSegmentRepetition.Text, 0);
				this.UpdateCurrentSelections();
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void cbxField_Validated(object sender, EventArgs e)
		{
			try
			{
				this.HL7FieldCriteriaType.Field = this.cbxField.SelectedItem != null ? ((KeyValuePair<String, int>)this.cbxField.SelectedItem).Value : FormatUtil.TryParseInt(this.cbxField.Text, 0);
				this.UpdateCurrentSelections();
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void cbxFieldRepetition_Validated(object sender, EventArgs e)
		{
			try
			{
				this.HL7FieldCriteriaType.FieldRepetition = this.cbxFieldRepetition.SelectedItem != null ? ((KeyValuePair<String, int>)this.cbxFieldRepetition.SelectedItem).Value : FormatUtil.TryParseInt(this.cbxFieldRepetition.Text, 0);
				this.UpdateCurrentSelections();
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void cbxComponent_Validated(object sender, EventArgs e)
		{
			try
			{
				this.HL7FieldCriteriaType.Component = this.cbxComponent.SelectedItem != null ? ((KeyValuePair<String, int>)this.cbxComponent.SelectedItem).Value : FormatUtil.TryParseInt(this.cbxComponent.Text, 0);
				this.UpdateCurrentSelections();
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void cbxSubComponent_Validated(object sender, EventArgs e)
		{
			try
			{
				this.HL7FieldCriteriaType.SubComponent = this.cbxSubComponent.SelectedItem != null ? ((KeyValuePair<String, int>)this.cbxSubComponent.SelectedItem).Value : FormatUtil.TryParseInt(this.cbxSubComponent.Text, 0);
				this.UpdateCurrentSelections();
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}
		#endregion

		#region Properties
		public HL7FieldCriteriaTypeModel HL7FieldCriteriaType {
			get { return this._hl7FieldCriteriaType; }
			// Unsubscribing before the swap keeps a re-assigned instance from being subscribed
			// twice. A null value only clears the bindings.
			set
			{
				if (this._hl7FieldCriteriaType != null)
					this._hl7FieldCriteriaType.PropertyChanged -= new PropertyChangedEventHandler(this.hl7FieldCriteriaType_PropertyChanged);
				this._hl7FieldCriteriaType = value;
				this.ResetHL7FieldCriteriaTypeBindings();
				if (this._hl7FieldCriteriaType != null)
					this._hl7FieldCriteriaType.PropertyChanged += new PropertyChangedEventHandler(this.hl7FieldCriteriaType_PropertyChanged);
			}
		}

		/// <summary>
		/// These setters accept only lists. UpdateCurrentSelections and UpdateSelection cast
		/// DataSource back to these exact list types.
		/// </summary>
		public List<KeyValuePair<string, SegmentDefinition>> AvailableSegments { set { this.cbxSegment.DataSource = value; } }
		public List<KeyValuePair<string, int>> AvailableFields { set { this.cbxField.DataSource = value; } }
		public List<KeyValuePair<string, int>> AvailableComponents { set { this.cbxComponent.DataSource = value; } }
		public List<KeyValuePair<string, int>> AvailableSubComponents { set { this.cbxSubComponent.DataSource = value; } }		
		#endregion

		#region Methods
		/// <summary>
		/// Pushes model values back into the boxes after any edit. The segment is matched on
		/// SegmentDefinition.Name; the numeric boxes are matched on the pair Value.
		/// </summary>
		public void UpdateCurrentSelections()
		{
			if (this._hl7FieldCriteriaType != null)
			{
				if (this.cbxSegment.DataSource != null)
				{
					var kvpSelectedSegment = (this.cbxSegment.DataSource as List<KeyValuePair<string, SegmentDefinition>>).FirstOrDefault(kvp => kvp.Value != null && kvp.Value.Name == this._hl7FieldCriteriaType.Segment);
					// FirstOrDefault returns a default pair with a null Value when no Name
					// matches, and that is how a miss is detected. On a miss, the raw model text
					// is shown instead, for example a typed custom segment.
					if (kvpSelectedSegment.Value != null)
					{
						this.cbxSegment.SelectedItem = kvpSelectedSegment;
					}
					else
					{
						this.cbxSegment.Text = this._hl7FieldCriteriaType.Segment;
					}
				}
				this.UpdateSelection(this.cbxMessageIndex, this._hl7FieldCriteriaType.MessageIndex);
				this.UpdateSelection(this.cbxSegmentRepetition, this._hl7FieldCriteriaType.SegmentRepetition);
				this.UpdateSelection(this.cbxField, this._hl7FieldCriteriaType.Field);
				this.UpdateSelection(this.cbxFieldRepetition, this._hl7FieldCriteriaType.FieldRepetition);
				this.UpdateSelection(this.cbxComponent, this._hl7FieldCriteriaType.Component);
				this.UpdateSelection(this.cbxSubComponent, this._hl7FieldCriteriaType.SubComponent);
			}
		}
		#endregion

		#region Presentation stuffs

		public SelectTaskPresenter ShowSelectTask(SelectTaskModel data)
		{
			// The dialog is owned by this control's top form; the caller gets back the dialog's
			// presenter.
			return NavigationManager.Instance.ShowSelectTask(this.TopForm, data);
		}

		protected void OnHL7FieldCriteriaType_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (this.HL7FieldCriteriaType_PropertyChanged != null)
				this.HL7FieldCriteriaType_PropertyChanged(sender, e);
		}

		protected void OnBrowseTask_Clicked(EventArgs e)
		{
			if (this.BrowseTask_Clicked != null)
				this.BrowseTask_Clicked(this, e);
		}
		#endregion


		#region Private methods
		private void InitializeDisplay()
		{
			if (this._hl7FieldCriteriaType == null)
			{
				this.FillCombobox(this.cbxField);
				this.FillCombobox(this.cbxComponent);
				this.FillCombobox(this.cbxSubComponent);
			}
			// These three boxes have no Available* setter, so they always keep the generated 1–100
			// list.
			this.FillCombobox(this.cbxMessageIndex);
			this.FillCombobox(this.cbxSegmentRepetition);
			this.FillCombobox(this.cbxFieldRepetition);
		}

		private void ClearHL7FieldCriteriaTypeBindings()
		{
			this.txtTaskPath.DataBindings.Clear();
			this.chkUseAck.DataBindings.Clear();
		}

		private void ResetHL7FieldCriteriaTypeBindings()
		{
			// Clearing first is required because WinForms throws when a control property that is
			// already bound is bound again.
			this.ClearHL7FieldCriteriaTypeBindings();
			if (this.HL7FieldCriteriaType != null)
			{

				// OnPropertyChanged writes to the model on every keystroke or check change, not
				// only when the control is validated.
				this.txtTaskPath.DataBindings.Add("Text", this.HL7FieldCriteriaType, HL7FieldCriteriaTypeModel.PROPERTY_TASK_PATH, false, DataSourceUpdateMode.OnPropertyChanged);
				this.chkUseAck.DataBindings.Add("Checked", this.HL7FieldCriteriaType, HL7FieldCriteriaTypeModel.PROPERTY_USE_ACK, false, DataSourceUpdateMode.OnPropertyChanged);
			}
		}

		/// <summary>
		/// On a miss, FirstOrDefault yields a default pair with a null key and value 0, which
		/// matches no entry that FillCombobox builds. For example, a model Field of 0 (the parse
		/// fallback) finds no item, because the list holds only -1 and 1..100.
		/// </summary>
		private void UpdateSelection(ComboBox combobox, int modelElement)
		{
			if (combobox.DataSource != null)
			{
				KeyValuePair<string, int> kvp = (combobox.DataSource as List<KeyValuePair<String, int>>).FirstOrDefault(kvp2 => kvp2.Value == modelElement);
				combobox.SelectedItem = kvp;
			}
		}

		private void FillCombobox(ComboBox combobox)
		{
			// The list has 101 entries: the not-specified entry mapped to -1, then "1".."100"
			// mapped to 1..100. Zero is never offered, so positions are 1-based.
			var list = new List<KeyValuePair<string, int>>(101);
			list.Add(new KeyValuePair<string, int>(HL7FieldCriteriaTypeModel.DISPLAYVALUE_NOT_SPECIFIED, -1));
			for (int i = 1; i <= 100; i++)
			{
				list.Add(new KeyValuePair<string, int>(i.ToString(), i));
			}
			combobox.DataSource = list;
		}
		#endregion

		#region Disposal
		protected override void Dispose(bool disposing)
		{
			// Detaches every handler that InitializeComponent attached, on both events, then the
			// model subscription and the presenter. Any error there is swallowed so that the
			// components and the base control are still disposed.
			if (disposing)
			{
				try
				{
					this.ClearHL7FieldCriteriaTypeBindings();
					this.btnBrowse.Click -= this.btnBrowse_Click;
					this.cbxMessageIndex.Validated -= new System.EventHandler(this.cbxMessageIndex_Validated);
					this.cbxSegment.Validated -= new System.EventHandler(this.cbxSegment_Validated);
					this.cbxSegmentRepetition.Validated -= new System.EventHandler(this.cbxSegmentRepetition_Validated);
					this.cbxField.Validated -= new System.EventHandler(this.cbxField_Validated);
					this.cbxFieldRepetition.Validated -= new System.EventHandler(this.cbxFieldRepetition_Validated);
					this.cbxComponent.Validated -= new System.EventHandler(this.cbxComponent_Validated);
					this.cbxSubComponent.Validated -= new System.EventHandler(this.cbxSubComponent_Validated);
                    // The _Validated methods are removed here as well, because InitializeComponent
                    // attached each one to SelectionChangeCommitted too.
                    this.cbxMessageIndex.SelectionChangeCommitted -= new System.EventHandler(this.cbxMessageIndex_Validated);
                    this.cbxSegment.SelectionChangeCommitted -= new System.EventHandler(this.cbxSegment_Validated);
                    this.cbxSegmentRepetition.SelectionChangeCommitted -= new System.EventHandler(this.cbxSegmentRepetition_Validated);
                    this.cbxField.SelectionChangeCommitted -= new System.EventHandler(this.cbxField_Validated);
                    this.cbxFieldRepetition.SelectionChangeCommitted -= new System.EventHandler(this.cbxFieldRepetition_Validated);
                    this.cbxComponent.SelectionChangeCommitted -= new System.EventHandler(this.cbxComponent_Validated);
                    this.cbxSubComponent.SelectionChangeCommitted -= new System.EventHandler(this.cbxSubComponent_Validated);

					if (this._hl7FieldCriteriaType != null)
						this._hl7FieldCriteriaType.PropertyChanged -= new PropertyChangedEventHandler(this.hl7FieldCriteriaType_PropertyChanged);
					if (this._presenter != null)
						this._presenter.UnregisterView();
				}
				catch { }

				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Builds the layout. Each combo box uses DisplayMember "Key" and ValueMember "Value" to
		/// match the KeyValuePair lists. Every combo box except cbxSegment is a DropDownList, and
		/// each one routes both Validated and SelectionChangeCommitted to the same handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblTaskPath = new System.Windows.Forms.Label();
			this.txtTaskPath = new System.Windows.Forms.TextBox();
			this.lblMessageIndex = new System.Windows.Forms.Label();
			this.cbxMessageIndex = new Almevan.Shared.UI.CxComboBox();
			this.tlpHL7FieldSelection = new System.Windows.Forms.TableLayoutPanel();
			this.lblFieldRepetition = new System.Windows.Forms.Label();
			this.cbxFieldRepetition = new Almevan.Shared.UI.CxComboBox();
			this.cbxSegmentRepetition = new Almevan.Shared.UI.CxComboBox();
			this.lblSegment = new System.Windows.Forms.Label();
			this.lblSubComponent = new System.Windows.Forms.Label();
			this.cbxComponent = new Almevan.Shared.UI.CxComboBox();
			this.lblComponent = new System.Windows.Forms.Label();
			this.lblSegmentRepetition = new System.Windows.Forms.Label();
			this.lblField = new System.Windows.Forms.Label();
			this.cbxSubComponent = new Almevan.Shared.UI.CxComboBox();
			this.cbxField = new Almevan.Shared.UI.CxComboBox();
			this.cbxSegment = new System.Windows.Forms.ComboBox();
			this.chkUseAck = new Almevan.Shared.UI.CxCheckBox();
			this.btnBrowse = new Almevan.Shared.UI.CommonActionButton();
			this.tlpHL7FieldSelection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).BeginInit();
			this.SuspendLayout();
			// 
			// lblTaskPath
			// 
			this.lblTaskPath.AccessibleName = "lblTaskPath";
			this.lblTaskPath.AutoSize = true;
			this.lblTaskPath.Location = new System.Drawing.Point(3, 9);
			this.lblTaskPath.Name = "lblTaskPath";
			this.lblTaskPath.Size = new System.Drawing.Size(58, 13);
			this.lblTaskPath.TabIndex = 0;
			this.lblTaskPath.Text = "Task path:";
			// 
			// txtTaskPath
			// 
			this.txtTaskPath.AccessibleName = "txtTaskPath";
			this.txtTaskPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtTaskPath.Location = new System.Drawing.Point(68, 5);
			this.txtTaskPath.Name = "txtTaskPath";
			this.txtTaskPath.Size = new System.Drawing.Size(561, 20);
			this.txtTaskPath.TabIndex = 0;
			// 
			// lblMessageIndex
			// 
			this.lblMessageIndex.AccessibleName = "lblMessageIndex";
			this.lblMessageIndex.AutoSize = true;
			this.lblMessageIndex.Location = new System.Drawing.Point(3, 67);
			this.lblMessageIndex.Name = "lblMessageIndex";
			this.lblMessageIndex.Size = new System.Drawing.Size(81, 13);
			this.lblMessageIndex.TabIndex = 4;
			this.lblMessageIndex.Text = "Message index:";
			// 
			// cbxMessageIndex
			// 
			this.cbxMessageIndex.AccessibleName = "cbxMessageIndex";
			this.cbxMessageIndex.DisplayMember = "Key";
			this.cbxMessageIndex.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbxMessageIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxMessageIndex.FormattingEnabled = true;
			this.cbxMessageIndex.Location = new System.Drawing.Point(91, 64);
			this.cbxMessageIndex.Name = "cbxMessageIndex";
			this.cbxMessageIndex.Size = new System.Drawing.Size(93, 21);
			this.cbxMessageIndex.TabIndex = 2;
			this.cbxMessageIndex.ValueMember = "Value";
			this.cbxMessageIndex.SelectionChangeCommitted += new System.EventHandler(this.cbxMessageIndex_Validated);
			this.cbxMessageIndex.Validated += new System.EventHandler(this.cbxMessageIndex_Validated);
			// 
			// tlpHL7FieldSelection
			// 
			this.tlpHL7FieldSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tlpHL7FieldSelection.AccessibleName = "tlpHL7FieldSelection";
			this.tlpHL7FieldSelection.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpHL7FieldSelection.ColumnCount = 6;
			this.tlpHL7FieldSelection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 11F));
			this.tlpHL7FieldSelection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7F));
			this.tlpHL7FieldSelection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpHL7FieldSelection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7F));
			this.tlpHL7FieldSelection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpHL7FieldSelection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpHL7FieldSelection.Controls.Add(this.lblFieldRepetition, 3, 0);
			this.tlpHL7FieldSelection.Controls.Add(this.cbxFieldRepetition, 3, 1);
			this.tlpHL7FieldSelection.Controls.Add(this.cbxSegmentRepetition, 1, 1);
			this.tlpHL7FieldSelection.Controls.Add(this.lblSegment, 0, 0);
			this.tlpHL7FieldSelection.Controls.Add(this.lblSubComponent, 5, 0);
			this.tlpHL7FieldSelection.Controls.Add(this.cbxComponent, 4, 1);
			this.tlpHL7FieldSelection.Controls.Add(this.lblComponent, 4, 0);
			this.tlpHL7FieldSelection.Controls.Add(this.lblSegmentRepetition, 1, 0);
			this.tlpHL7FieldSelection.Controls.Add(this.lblField, 2, 0);
			this.tlpHL7FieldSelection.Controls.Add(this.cbxSubComponent, 5, 1);
			this.tlpHL7FieldSelection.Controls.Add(this.cbxField, 2, 1);
			this.tlpHL7FieldSelection.Controls.Add(this.cbxSegment, 0, 1);
			this.tlpHL7FieldSelection.Location = new System.Drawing.Point(6, 98);
			this.tlpHL7FieldSelection.Name = "tlpHL7FieldSelection";
			this.tlpHL7FieldSelection.RowCount = 2;
			this.tlpHL7FieldSelection.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpHL7FieldSelection.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpHL7FieldSelection.Size = new System.Drawing.Size(654, 40);
			this.tlpHL7FieldSelection.TabIndex = 3;
			// 
			// lblFieldRepetition
			// 
			this.lblFieldRepetition.AccessibleName = "lblField";
			this.lblFieldRepetition.AutoSize = true;
			this.lblFieldRepetition.Location = new System.Drawing.Point(282, 0);
			this.lblFieldRepetition.Name = "lblFieldRepetition";
			this.lblFieldRepetition.Size = new System.Drawing.Size(39, 13);
			this.lblFieldRepetition.TabIndex = 6;
			this.lblFieldRepetition.Text = "Field #";
			// 
			// cbxFieldRepetition
			// 
			this.cbxFieldRepetition.AccessibleName = "cbxField";
			this.cbxFieldRepetition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbxFieldRepetition.DisplayMember = "Key";
			this.cbxFieldRepetition.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbxFieldRepetition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxFieldRepetition.FormattingEnabled = true;
			this.cbxFieldRepetition.Location = new System.Drawing.Point(282, 16);
			this.cbxFieldRepetition.Name = "cbxFieldRepetition";
			this.cbxFieldRepetition.Size = new System.Drawing.Size(39, 21);
			this.cbxFieldRepetition.TabIndex = 3;
			this.cbxFieldRepetition.ValueMember = "Value";
			this.cbxFieldRepetition.SelectionChangeCommitted += new System.EventHandler(this.cbxFieldRepetition_Validated);
			this.cbxFieldRepetition.Validated += new System.EventHandler(this.cbxFieldRepetition_Validated);
			// 
			// cbxSegmentRepetition
			// 
			this.cbxSegmentRepetition.AccessibleName = "cbxSegment";
			this.cbxSegmentRepetition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbxSegmentRepetition.DisplayMember = "Key";
			this.cbxSegmentRepetition.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbxSegmentRepetition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSegmentRepetition.FormattingEnabled = true;
			this.cbxSegmentRepetition.Location = new System.Drawing.Point(74, 16);
			this.cbxSegmentRepetition.Name = "cbxSegmentRepetition";
			this.cbxSegmentRepetition.Size = new System.Drawing.Size(39, 21);
			this.cbxSegmentRepetition.TabIndex = 1;
			this.cbxSegmentRepetition.ValueMember = "Value";
			this.cbxSegmentRepetition.SelectionChangeCommitted += new System.EventHandler(this.cbxSegmentRepetition_Validated);
			this.cbxSegmentRepetition.Validated += new System.EventHandler(this.cbxSegmentRepetition_Validated);
			// 
			// lblSegment
			// 
			this.lblSegment.AccessibleName = "lblSegment";
			this.lblSegment.AutoSize = true;
			this.lblSegment.Location = new System.Drawing.Point(3, 0);
			this.lblSegment.Name = "lblSegment";
			this.lblSegment.Size = new System.Drawing.Size(49, 13);
			this.lblSegment.TabIndex = 0;
			this.lblSegment.Text = "Segment";
			// 
			// lblSubComponent
			// 
			this.lblSubComponent.AccessibleName = "lblSubComponent";
			this.lblSubComponent.AutoSize = true;
			this.lblSubComponent.Location = new System.Drawing.Point(490, 0);
			this.lblSubComponent.Name = "lblSubComponent";
			this.lblSubComponent.Size = new System.Drawing.Size(83, 13);
			this.lblSubComponent.TabIndex = 10;
			this.lblSubComponent.Text = "Sub-Component";
			// 
			// cbxComponent
			// 
			this.cbxComponent.AccessibleName = "cbxComponent";
			this.cbxComponent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbxComponent.DisplayMember = "Key";
			this.cbxComponent.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbxComponent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxComponent.FormattingEnabled = true;
			this.cbxComponent.Location = new System.Drawing.Point(327, 16);
			this.cbxComponent.Name = "cbxComponent";
			this.cbxComponent.Size = new System.Drawing.Size(157, 21);
			this.cbxComponent.TabIndex = 4;
			this.cbxComponent.ValueMember = "Value";
			this.cbxComponent.SelectionChangeCommitted += new System.EventHandler(this.cbxComponent_Validated);
			this.cbxComponent.Validated += new System.EventHandler(this.cbxComponent_Validated);
			// 
			// lblComponent
			// 
			this.lblComponent.AccessibleName = "lblComponent";
			this.lblComponent.AutoSize = true;
			this.lblComponent.Location = new System.Drawing.Point(327, 0);
			this.lblComponent.Name = "lblComponent";
			this.lblComponent.Size = new System.Drawing.Size(61, 13);
			this.lblComponent.TabIndex = 8;
			this.lblComponent.Text = "Component";
			// 
			// lblSegmentRepetition
			// 
			this.lblSegmentRepetition.AccessibleName = "lblSegment";
			this.lblSegmentRepetition.AutoSize = true;
			this.lblSegmentRepetition.Location = new System.Drawing.Point(74, 0);
			this.lblSegmentRepetition.Name = "lblSegmentRepetition";
			this.lblSegmentRepetition.Size = new System.Drawing.Size(36, 13);
			this.lblSegmentRepetition.TabIndex = 2;
			this.lblSegmentRepetition.Text = "Seg #";
			// 
			// lblField
			// 
			this.lblField.AccessibleName = "lblField";
			this.lblField.AutoSize = true;
			this.lblField.Location = new System.Drawing.Point(119, 0);
			this.lblField.Name = "lblField";
			this.lblField.Size = new System.Drawing.Size(29, 13);
			this.lblField.TabIndex = 4;
			this.lblField.Text = "Field";
			// 
			// cbxSubComponent
			// 
			this.cbxSubComponent.AccessibleName = "cbxSubComponent";
			this.cbxSubComponent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbxSubComponent.DisplayMember = "Key";
			this.cbxSubComponent.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbxSubComponent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSubComponent.FormattingEnabled = true;
			this.cbxSubComponent.Location = new System.Drawing.Point(490, 16);
			this.cbxSubComponent.Name = "cbxSubComponent";
			this.cbxSubComponent.Size = new System.Drawing.Size(161, 21);
			this.cbxSubComponent.TabIndex = 5;
			this.cbxSubComponent.ValueMember = "Value";
			this.cbxSubComponent.SelectionChangeCommitted += new System.EventHandler(this.cbxSubComponent_Validated);
			this.cbxSubComponent.Validated += new System.EventHandler(this.cbxSubComponent_Validated);
			// 
			// cbxField
			// 
			this.cbxField.AccessibleName = "cbxField";
			this.cbxField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbxField.DisplayMember = "Key";
			this.cbxField.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbxField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxField.FormattingEnabled = true;
			this.cbxField.Location = new System.Drawing.Point(119, 16);
			this.cbxField.Name = "cbxField";
			this.cbxField.Size = new System.Drawing.Size(157, 21);
			this.cbxField.TabIndex = 2;
			this.cbxField.ValueMember = "Value";
			this.cbxField.SelectionChangeCommitted += new System.EventHandler(this.cbxField_Validated);
			this.cbxField.Validated += new System.EventHandler(this.cbxField_Validated);
			// 
			// cbxSegment
			// 
			this.cbxSegment.AccessibleName = "cbxSegment";
			this.cbxSegment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbxSegment.DisplayMember = "Key";
			this.cbxSegment.FormattingEnabled = true;
			this.cbxSegment.Location = new System.Drawing.Point(3, 16);
			this.cbxSegment.Name = "cbxSegment";
			this.cbxSegment.Size = new System.Drawing.Size(65, 21);
			this.cbxSegment.TabIndex = 0;
			this.cbxSegment.ValueMember = "Value";
			this.cbxSegment.SelectionChangeCommitted += new System.EventHandler(this.cbxSegment_Validated);
			this.cbxSegment.Validated += new System.EventHandler(this.cbxSegment_Validated);
			// 
			// chkUseAck
			// 
			this.chkUseAck.AccessibleName = "chkUseAck";
			this.chkUseAck.AutoSize = true;
			this.chkUseAck.Location = new System.Drawing.Point(6, 38);
			this.chkUseAck.Name = "chkUseAck";
			this.chkUseAck.Size = new System.Drawing.Size(112, 17);
			this.chkUseAck.TabIndex = 1;
			this.chkUseAck.Text = "Get field from ACK";
			this.chkUseAck.UseVisualStyleBackColor = true;
			// 
			// btnBrowse
			// 
			this.btnBrowse.AccessibleName = "btnBrowse";
			this.btnBrowse.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.MoreHorizontal;
			this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBrowse.Location = new System.Drawing.Point(635, 5);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Padding = new System.Windows.Forms.Padding(3);
			this.btnBrowse.Size = new System.Drawing.Size(22, 20);
			this.btnBrowse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.btnBrowse.TabIndex = 12;
			this.btnBrowse.TabStop = false;
			this.btnBrowse.ToolTipDuration = 1500;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// HL7FieldCriteriaTypeControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.chkUseAck);
			this.Controls.Add(this.lblTaskPath);
			this.Controls.Add(this.txtTaskPath);
			this.Controls.Add(this.tlpHL7FieldSelection);
			this.Controls.Add(this.lblMessageIndex);
			this.Controls.Add(this.cbxMessageIndex);
			this.Name = "HL7FieldCriteriaTypeControl";
			this.Size = new System.Drawing.Size(667, 154);
			this.tlpHL7FieldSelection.ResumeLayout(false);
			this.tlpHL7FieldSelection.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
