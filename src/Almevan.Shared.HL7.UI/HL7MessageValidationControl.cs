/*
 * A WinForms user control that serves as the view for HL7MessageValidationControlPresenter. It
 * shows a message list in one tab, and validation results in a summary tab and a details grid of
 * validation errors. Clicks, grid selections and loading-cancel requests are re-raised as public
 * events, which the presenter handles after RegisterView in the constructor. The presenter pushes
 * data back through members such as HL7MessageValidation, ShowType, SetSelection and
 * FilterErrorDetails. Child controls for the message and summary tabs are created through
 * NavigationManager and inserted here. Dispose unhooks handlers, clears bindings and the model,
 * and unregisters from the presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

#region Using Telerik
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;

#endregion

using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7.UI.Resources;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Util;

namespace Almevan.Shared.HL7.UI
{
	/// <summary>
	/// Control that shows the messages to validate and the result of their validation.
	/// </summary>
	public class HL7MessageValidationControl : BaseControl, IHL7MessageValidationControlView
	{
		/// <summary>
		/// Except for ExportMessageConformanceSummaryReport_Clicked, these events are raised
		/// through the protected On... methods below. Each of those checks for subscribers first,
		/// so a click with no handler attached does nothing.
		/// </summary>
		public event EventHandler<EventArgs> MessageValidation_Validate_Clicked;
		public event EventHandler<EventArgs> ShowType_Clicked;
		public event EventHandler<EventArgs> LoadingCancel_Clicked;
		public event EventHandler<EventArgs> Validator_Clicked;
        /// <summary>
        /// Raised with this control as sender, not the grid, so subscribers always see the view
        /// itself.
        /// </summary>
        public event EventHandler<GridViewActionsNeededEventArgs> Validator_Actions_Needed;
        public event EventHandler<EventArgs> BrowseProfiles_Clicked;
        public event EventHandler<EventArgs> ExportMessageConformanceSummaryReport_Clicked;
		#region Constants

		/// <summary>
		/// Column Id name.
		/// </summary>
		private const string COLUMN_ID = "Id";
		/// <summary>
		/// Column position name.
		/// </summary>
		private const string COLUMN_POSITION = "Position";
		#endregion

		/// <summary>
		/// Set once in the constructor. Dispose calls UnregisterView on it and then sets it to
		/// null.
		/// </summary>
		private HL7MessageValidationControlPresenter _presenter = null;
		/// <summary>
		/// Backing store for HL7MessageValidation. Assign through the property, which also rebuilds
		/// the grid and label bindings.
		/// </summary>
		private HL7MessageValidationModel _hl7MessageValidation = null;

		#region Fields

		/// <summary>
		/// Message type displayed.
		/// </summary>
		private ShowType _showType;

		#endregion
		#region Windows Form

		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private Almevan.Shared.UI.TabControl tabControlMessage;
        private Almevan.Shared.UI.TabControl tabControlValidation;
        private Almevan.Shared.UI.TabPage tabPageDetails;
        private SplitContainer splitContainer1;
        private Almevan.Shared.UI.TabPage tabPageMessage;
        private Almevan.Shared.UI.LinkLabel btnShowAll;
        private Panel panValidate;
        private Almevan.Shared.UI.Button btnValidate;
        private Panel panValidation;
        private Label lblDisplayedWarning;
        private Almevan.Shared.UI.CxGridView grdValidator;
        private Label lblSelectedProfile;
        private FlowLayoutPanel flpBrowseProfile;
        private Label lblSpecificationName;
        private FlowLayoutPanel flpWarningCount;
        private Almevan.Shared.UI.CommonActionButton btnChangeProfile;
        private Almevan.Shared.UI.LinkLabel btnShow100;
        private Almevan.Shared.UI.LinkLabel saveReport;
        private Almevan.Shared.UI.TabPage tabPageSummary;

        #endregion
        #region Constructors - Destructor

        /// <summary>
        /// The order matters. InitializeComponent must create btnShow100 and btnShowAll before
        /// InitializeDisplay sets ShowType, whose setter touches those links. RegisterView comes
        /// last, so the presenter receives a view whose controls already exist.
        /// </summary>
        public HL7MessageValidationControl(HL7MessageValidationControlPresenter presenter)
		{
			_presenter = presenter;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InitializeDisplay();

			// Dispose removes this subscription again, so cancel clicks stop reaching a disposed
			// control.
			ProgressUtil.Cancel_Clicked += new EventHandler<EventArgs>(ProgressUtil_Cancel_Clicked);
			_presenter.RegisterView(this, Resource.ResourceManager);

			
		}
		#endregion
		#region Events Subscribers

		/// <summary>
		/// Cancel button of the loading animation.
		/// </summary>
		/// <param name="sender">Object that sent the event.</param>
		/// <param name="e">Event parameters.</param>
		private void ProgressUtil_Cancel_Clicked(object sender, EventArgs e)
		{
			OnLoadingCancel_Clicked(sender, e);
		}

		/// <summary>
		/// Fire the event MessageValidation_Validate_Clicked.
		/// </summary>
		/// <param name="sender">Object that sent the event.</param>
		/// <param name="e">Event parameters.</param>
		private void btnValidate_Click(object sender, EventArgs e)
		{
			OnMessageValidation_Validate_Clicked(sender, e);
		}

		/// <summary>
		/// Fire the event Validator_Clicked.
		/// </summary>
		/// <param name="sender">Object that sent the event.</param>
		/// <param name="e">Event parameters.</param>
		private void grdValidator_CellDoubleClick(object sender, GridViewCellEventArgs e)
		{
			// A double click and a row selection change both raise the same Validator_Clicked
			// event. The presenter cannot tell from the event alone which gesture occurred.
			OnValidator_Clicked(sender, e);
		}

		/// <summary>
		/// Fire the event Validator_Clicked.
		/// </summary>
		/// <param name="sender">Object that sent the event.</param>
		/// <param name="e">Event parameters.</param>
		private void grdValidator_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
		{
			OnValidator_Clicked(sender, e);
		}

		/// <summary>
		/// Fire event Validator_Actions_Needed.
		/// </summary>
		/// <param name="sender">Object that sent the event.</param>
		/// <param name="e">Event parameters.</param>
		private void grdValidator_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
		{
			OnValidator_Actions_Needed(e);
		}

		/// <summary>
		/// Fire the event ShowType_Clicked for 'Show All' click event.
		/// </summary>
		/// <param name="sender">Object that sent the event.</param>
		/// <param name="e">Event parameters.</param>
		private void btnShowAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Both links raise ShowType_Clicked. Only one link is visible at a time (see the
			// ShowType setter), so the visible link matches the current mode.
			OnShowType_Clicked(sender, e);
		}

		/// <summary>
		/// Fire the event ShowType_Clicked for 'Show First 100' click event.
		/// </summary>
		/// <param name="sender">Object that sent the event.</param>
		/// <param name="e">Event parameters.</param>
		private void btnShow100_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			OnShowType_Clicked(sender, e);
		}

        #region Region Events

        /// <summary>
        /// Occurs on Change button clicked.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Event parameters.</param>
        private void btnChangeProfile_Click(object sender, EventArgs e)
        {
            OnBrowseProfiles_Clicked(sender, e);
        }

        #endregion

        /// <summary>
        /// Handles click event of the "Save Report" link.
        /// </summary>
		/// <param name="sender">Object that sent the event.</param>
		/// <param name="e">Event parameters.</param>
		private void saveReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // With the summary tab selected, the export is delegated to the presenter.
                // Otherwise the details grid is exported under a fixed file name. Any exception is
                // logged and not rethrown.
                if (tabControlValidation.SelectedTab == tabPageSummary)
                {
                    ExportMessageConformanceSummaryReport_Clicked?.Invoke(sender, e);
                }
                else
                {
                    grdValidator.Export("Message Conformance Details.xls");
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Custom sorting handler.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Event parameters.</param>
        private void grdValidator_CustomSorting(object sender, GridViewCustomSortingEventArgs e)
        {
            try
            {
                // Custom comparison applies only when some sort descriptor targets the Position
                // column. If several columns are sorted and one of them is Position, every
                // comparison uses only Position.
                SortDescriptor descriptor = e.Template.SortDescriptors.FirstOrDefault(
                    x => x.PropertyName == COLUMN_POSITION);
                if (descriptor != null)
                {
                    // A row whose bound item is not an HL7MessageValidationError yields a null
                    // position. Any exception thrown while parsing or comparing is caught below
                    // and logged.
                    string position1 = (e.Row1.DataBoundItem as HL7MessageValidationError)?.Position;
                    string position2 = (e.Row2.DataBoundItem as HL7MessageValidationError)?.Position;
                    var hl7Field1 = HL7Field.CreateFieldFromPosition(position1);
                    var hl7Field2 = HL7Field.CreateFieldFromPosition(position2);
                    // Positions are parsed into HL7Field objects and compared with
                    // HL7Field.RelationalComparerInstance rather than as plain strings.
                    int result = HL7Field.RelationalComparerInstance.Compare(hl7Field1, hl7Field2);
                    // For a descending sort the comparer result is negated. For example, a
                    // comparer result of 1 becomes -1, which swaps the two rows.
                    e.SortResult = descriptor.Direction == ListSortDirection.Descending ? -result : result;
                }
                else
                {
                    // Leaving the event unhandled lets the grid apply its built-in sorting for
                    // every column other than Position.
                    e.Handled = false;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region IHL7MessageValidationControlView Membres

        /// <summary>
        /// Get or set Data show type.
        /// </summary>
        public ShowType ShowType
		{
			set
			{
				_showType = value;
				// SHOW_PARTIAL shows only "Show First 100", and SHOW_ALL shows only "Show All".
				// Any other value would hide both links.
				btnShow100.Visible = _showType == ShowType.SHOW_PARTIAL;
				btnShowAll.Visible = _showType == ShowType.SHOW_ALL;
			}
			get
			{
				return _showType;
			}
		}


		/// <summary>
		/// Get the selected validation error.
		/// </summary>
		public HL7MessageValidationError SelectedValidationError
		{
			get
			{
				// Returns null when there is no current row or its bound item is not an
				// HL7MessageValidationError.
				return grdValidator.GetCurrentDataBoundItem() as HL7MessageValidationError;
			}

		}

		
		/// <summary>
		/// Get or set the data to show.
		/// </summary>
		public HL7MessageValidationModel HL7MessageValidation
		{
			get
			{
				return _hl7MessageValidation;
			}
			set
			{
				_hl7MessageValidation = value;
				// Assigning null clears the grid data source and the specification name binding,
				// and leaves them empty.
				ResetHL7MessageValidationBindings();
			}
		}

		/// <summary>
		/// Enable or disable the Validate button.
		/// </summary>
		public bool EnableValidateButton
		{
			set
			{
				btnValidate.Enabled = value;
			}
		}

		/// <summary>
		/// Only stores the value. Nothing in this control reads it.
		/// </summary>
		public bool SaveResultVisible { get; set; }

        /// <summary>
        /// Set the number of warnings showed.
        /// </summary>
        public int DisplayedWarningNumber
		{
			set
			{
				// The resource string is a format whose placeholder receives the number of
				// displayed warnings.
				lblDisplayedWarning.Text = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblMessageValidationListDisplayedWarning"), value);
			}
		}


		/// <summary>
		/// Show HL7 message editor.
		/// </summary>
		/// <param name="data">Data to show.</param>
		public HL7MessageEditorPresenter ShowHL7MessageEditor(HL7MessageEditorModel data)
		{
			// TopForm is passed as the owner form of the editor.
			return NavigationManager.Instance.ShowHL7MessageEditor(TopForm, data);
		}

		/// <summary>
		/// Display the HL7 reference selector with the corresponding ITEM in dispatcher log.
		/// </summary>
		/// <param name="data">Data containing the HL7 reference to validated.</param>
		public HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(LogReferenceSelectionModel data)
		{
			return NavigationManager.Instance.ShowHL7ReferenceSelector(data, TopForm);
		}

		/// <summary>
		/// Show log message list.
		/// </summary>
		/// <returns>Log messages.</returns>
		public LogMessageListControlPresenter ShowLogMessageListControl()
		{
			return NavigationManager.Instance.ShowLogMessageListControl(this);
		}

        /// <summary>
        /// Creates and shows <see cref="MessageConformanceSummaryControl"/>.
        /// </summary>
        /// <returns><see cref="MessageConformanceSummaryControlPresenter"/></returns>
        public MessageConformanceSummaryControlPresenter ShowMessageConformanceSummaryControl()
        {
            // Passes AddMessageConformanceSummaryControl as a callback, so the summary control
            // that gets created is docked into the summary tab.
            return NavigationManager.Instance.ShowMessageConformanceSummaryControl(AddMessageConformanceSummaryControl);
        }

		/// <summary>
		/// Update number of item selected in the list.
		/// </summary>
		/// <param name="total">Total messages in the list.</param>
		public void UpdateSelectedMessageNumber(int total)
		{
            // The tab title is rebuilt from a format resource each time, with the total inserted
            // into it.
            tabPageMessage.Text = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageValidationMessageNumber"), total);
		}


		/// <summary>
		/// Set the view to show the selected validation error.
		/// </summary>
		/// <param name="error">Validation error to show.</param>
		public void SetSelection(HL7MessageValidationError error)
		{
			// A null error clears the selection and scrolls the grid back to the top, instead of
			// selecting a row.
			if(error != null)
			{
				grdValidator.SetCurrentDataboundItem(error);
			}
			else
			{
				grdValidator.ClearSelection();
				grdValidator.TableElement.VScrollBar.Value = 0;
			}
		}


		/// <summary>
		/// Filter grid with the errors of the selected message.
		/// </summary>
		/// <param name="errorIds">Ids of the errors to show.</param>
		public void FilterErrorDetails(IList<int> errorIds)
		{
			// Replaces all existing grid filters with one composite filter and then switches to
			// the details tab. Exceptions are logged and not rethrown.
			try
			{
				//Clear previous filtering
				grdValidator.FilterDescriptors.Clear();

				//Filter the grid with new filter
				CompositeFilterDescriptor compositeFilter = new CompositeFilterDescriptor();
				compositeFilter.IsFilterEditor = true;
				compositeFilter.Operator = FilterOperator.Contains;
				compositeFilter.PropertyName = COLUMN_ID;
				// Child conditions are combined with Or. For example, ids {3, 7} keep only the
				// rows whose Id is 3 or 7.
				compositeFilter.LogicalOperator = FilterLogicalOperator.Or;

				foreach(var id in errorIds)
				{                    
					// Adds one equality condition on the Id column per id, so a duplicate id adds
					// a redundant condition.
					compositeFilter.FilterDescriptors.Add(new FilterDescriptor(COLUMN_ID, FilterOperator.IsEqualTo, id));
				}
                
				grdValidator.FilterDescriptors.Add(compositeFilter);
				// Switching tabs means the filtered result is what the user sees immediately.
				tabControlValidation.SelectedTab = tabPageDetails;
			}
			catch (Exception ex)
			{
			   ErrorUtil.LogError(ex);
			}
		}

        /// <summary>
        /// Sets the visibility of the ValidateControl's panels.
        /// </summary>
        /// <param name="browseProfileAvailable">True if the user can browse the profiles, otherwise False</param>
        /// <param name="validateVisible">True if the user can start a validation, otherwise False.</param>
	    public void SetVisibility(bool browseProfileAvailable, bool validateVisible)
	    {
	        // Hides or shows the profile strip and the Validate panel independently of each other.
	        flpBrowseProfile.Visible = browseProfileAvailable;
            panValidate.Visible = validateVisible;
	    }

        /// <summary>
        /// Adds a message control to the Message tab page.
        /// </summary>
        /// <param name="control"><see cref="Control"/></param>
        public void AddControlToMessages(Control control)
        {
            // A null control is ignored and the tab is left unchanged.
            if (control != null)
            {
                control.Location = new Point(0, 0);
                // Sized to the tab page at insertion time. The four-side anchor keeps it filling
                // the page when the page resizes.
                control.Size = new Size(tabPageMessage.Size.Width, tabPageMessage.Size.Height);
                control.Anchor =
                    AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                // Copies the children into a separate list first, because removing controls from
                // tabPageMessage.Controls while enumerating that collection would break the
                // enumeration.
                var listControls = new List<Control>(CollectionUtil.GetListFromEnumerator<Control>(tabPageMessage.Controls.GetEnumerator()));
                foreach (var existingControl in listControls)
                {
                    // Only a control of exactly the same runtime type is replaced. For example,
                    // adding a second control of one type disposes the first, while a control of a
                    // different type stays beside the new one.
                    if (existingControl.GetType() == control.GetType())
                    {
                        existingControl.Dispose();
                        tabPageMessage.Controls.Remove(existingControl);
                    }
                }
                tabPageMessage.Controls.Add(control);
            }
        }

        /// <summary>
        /// Callback to dock MessageConformanceSummary instance to the tab control.
        /// </summary>
        /// <param name="control">MessageConformanceSummaryControl</param>
        private void AddMessageConformanceSummaryControl(MessageConformanceSummaryControl control)
        {
            // Fill docking makes the summary control track the summary tab's size.
            control.Dock = DockStyle.Fill;
            this.tabPageSummary.Controls.Add(control);
        }

        #endregion
        #region Protected Methods

        /// <summary>
        /// An event occured.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Event parameters.</param>
        protected void OnLoadingCancel_Clicked(object sender, EventArgs e)
		{
			if(LoadingCancel_Clicked != null)
			{
				LoadingCancel_Clicked(sender, e);
			}
		}


		/// <summary>
		/// An event occured.
		/// </summary>
		/// <param name="sender">Object that sent the event.</param>
		/// <param name="e">Event parameters.</param>
		protected void OnMessageValidation_Validate_Clicked(object sender, EventArgs e)
		{
			if(MessageValidation_Validate_Clicked != null)
			{
				MessageValidation_Validate_Clicked(sender, e);
			}
		}

		/// <summary>
		/// An event occured.
		/// </summary>
		/// <param name="sender">Object that sent the event.</param>
		/// <param name="e">Event parameters.</param>
		protected void OnValidator_Clicked(object sender, EventArgs e)
		{
			if(Validator_Clicked != null)
			{
				Validator_Clicked(sender, e);
			}
		}

		/// <summary>
		/// Fire event Validator_Actions_Needed.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected void OnValidator_Actions_Needed(GridViewActionsNeededEventArgs e)
		{
			if(Validator_Actions_Needed != null)
			{
				// Unlike the other On... methods, which pass the original sender, this one uses
				// the control itself as sender.
				Validator_Actions_Needed(this, e);
			}
		}

		/// <summary>
		/// An event occured. If 'All' then show all message in the list yelse show only 100 messages.
		/// </summary>
		/// <param name="sender">Object that sent the event.</param>
		/// <param name="e">Event parameters.</param>
		protected void OnShowType_Clicked(object sender, EventArgs e)
		{
			if(ShowType_Clicked != null)
			{
				ShowType_Clicked(sender, e);
			}
		}

        /// <summary>
        /// Handles OnBrowseProfiles_Clicked event and fires BrowseProfiles_Clicked event.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Event parameters.</param>
        protected void OnBrowseProfiles_Clicked(object sender, EventArgs e)
        {
            if (this.BrowseProfiles_Clicked != null)
            {
                this.BrowseProfiles_Clicked(sender, e);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the graphical elements.
        /// </summary>
        private void InitializeDisplay()
		{
			// Runs after InitializeComponent, so both links exist. Initially only "Show All" is
			// visible.
			this.ShowType = ShowType.SHOW_ALL;
		}                

		/// <summary>
		/// Resets the grid and the binding informations of the data to show.
		/// </summary>
		private void ClearHL7MessageValidationBindings()
		{
			// Grid
			grdValidator.DataSource = null;

            // Clearing is required before a new binding is added. WinForms throws when a second
            // binding targets the same Text property of one control.
            lblSpecificationName.DataBindings.Clear();
		}


		/// <summary>
		/// Resets the grid and the binding informations of the data to show.
		/// </summary>
		private void ResetHL7MessageValidationBindings()
		{
			// Clears first, so switching models never leaves an old binding behind. When the new
			// model is null, the view stays empty.
			ClearHL7MessageValidationBindings();

			// The grid binds to the model's ValidationErrors through a fresh BindingSource. The
			// label binding uses DataSourceUpdateMode.Never, so the label never writes back to the
			// model.
			if(this.HL7MessageValidation != null)
			{
				// Grid
				grdValidator.DataSource = new BindingSource(){DataSource = this.HL7MessageValidation.ValidationErrors};

				// Specification name
                lblSpecificationName.DataBindings.Add("Text", this.HL7MessageValidation,
                    nameof(this.HL7MessageValidation.ReferenceLibraryDocumentName), false, DataSourceUpdateMode.Never);
			}
		}

		#endregion
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Any exception during this cleanup is swallowed. The components container and
				// base.Dispose still run afterwards.
				try
				{
					// Removing a newly created delegate works because delegate equality compares
					// the target and the method, not the delegate instance.
					ProgressUtil.Cancel_Clicked -= new EventHandler<EventArgs>(ProgressUtil_Cancel_Clicked);
					btnValidate.Click -= new EventHandler(btnValidate_Click);
					grdValidator.CellDoubleClick -= new GridViewCellEventHandler(grdValidator_CellDoubleClick);
					grdValidator.RowSelectionChanged -= new EventHandler<RowSelectionChangedEventArgs>(grdValidator_RowSelectionChanged);
					grdValidator.Actions_Needed -= new EventHandler<GridViewActionsNeededEventArgs>(grdValidator_Actions_Needed);
					btnShowAll.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnShowAll_LinkClicked);
					btnShow100.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnShow100_LinkClicked);
                    btnChangeProfile.Click -= new EventHandler(btnChangeProfile_Click);

					// Detaches the grid data source and the label binding before the tab pages and
					// their children are disposed.
					ClearHL7MessageValidationBindings();

					//
                    // tabPageDetails
                    //
                    if (tabPageDetails != null)
					{
						// Children are copied to a list before disposal, because disposing a
						// control removes it from its parent's collection during enumeration.
						var listControls = new List<Control>(CollectionUtil.GetListFromEnumerator<Control>(tabPageDetails.Controls.GetEnumerator()));
						foreach( var control in listControls)
						{
							control.Dispose();
						}
                        tabPageDetails.Controls.Clear();
                        tabPageDetails.Dispose();
                        tabPageDetails = null;
					}

                    //
                    // tabControlValidation
                    //
                    if (tabControlValidation != null)
                    {
                        tabControlValidation.Controls.Clear();
                        tabControlValidation.Dispose();
                        tabControlValidation = null;
                    }
                    

					// The model is cleared and dropped here, so the view releases it on disposal.
					if(_hl7MessageValidation != null)
					{
						_hl7MessageValidation.Clear();
						_hl7MessageValidation = null;
					}

					if(_presenter != null)
					{
						// Lets the presenter drop its reference to this view. The presenter is
						// then released so a repeated Dispose skips this step.
						_presenter.UnregisterView();
						_presenter = null;
					}
				}
				catch
				{}

				//
				// components
				//
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Always called, whether or not disposing is true or the cleanup above failed.
			base.Dispose( disposing );
		}
                
		#region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn7 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn8 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn9 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            this.tabControlMessage = new Almevan.Shared.UI.TabControl();
            this.tabPageMessage = new Almevan.Shared.UI.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panValidation = new System.Windows.Forms.Panel();
            this.tabControlValidation = new Almevan.Shared.UI.TabControl();
            this.tabPageSummary = new Almevan.Shared.UI.TabPage();
            this.tabPageDetails = new Almevan.Shared.UI.TabPage();
            this.grdValidator = new Almevan.Shared.UI.CxGridView();
            this.flpWarningCount = new System.Windows.Forms.FlowLayoutPanel();
            this.saveReport = new Almevan.Shared.UI.LinkLabel();
            this.btnShowAll = new Almevan.Shared.UI.LinkLabel();
            this.btnShow100 = new Almevan.Shared.UI.LinkLabel();
            this.lblDisplayedWarning = new System.Windows.Forms.Label();
            this.panValidate = new System.Windows.Forms.Panel();
            this.btnValidate = new Almevan.Shared.UI.Button();
            this.lblSelectedProfile = new System.Windows.Forms.Label();
            this.flpBrowseProfile = new System.Windows.Forms.FlowLayoutPanel();
            this.lblSpecificationName = new System.Windows.Forms.Label();
            this.btnChangeProfile = new Almevan.Shared.UI.CommonActionButton();
            this.tabControlMessage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panValidation.SuspendLayout();
            this.tabControlValidation.SuspendLayout();
            this.tabPageDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidator.MasterTemplate)).BeginInit();
            this.flpWarningCount.SuspendLayout();
            this.panValidate.SuspendLayout();
            this.flpBrowseProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnChangeProfile)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlMessage
            // 
            this.tabControlMessage.AccessibleName = "tabControlMessage";
            this.tabControlMessage.Controls.Add(this.tabPageMessage);
            this.tabControlMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMessage.Location = new System.Drawing.Point(0, 0);
            this.tabControlMessage.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlMessage.Name = "tabControlMessage";
            this.tabControlMessage.SelectedIndex = 0;
            this.tabControlMessage.SelectedTab = this.tabPageMessage;
            this.tabControlMessage.Size = new System.Drawing.Size(784, 229);
            this.tabControlMessage.TabIndex = 12;
            this.tabControlMessage.Text = "tabControl1";
            // 
            // tabPageMessage
            // 
            this.tabPageMessage.AccessibleName = "tabPageMessage";
            this.tabPageMessage.BackColor = System.Drawing.Color.White;
            this.tabPageMessage.Displayed = true;
            this.tabPageMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageMessage.ForeColor = System.Drawing.Color.Black;
            this.tabPageMessage.ImageIndex = -1;
            this.tabPageMessage.IsHighlighted = false;
            this.tabPageMessage.Location = new System.Drawing.Point(4, 30);
            this.tabPageMessage.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageMessage.Name = "tabPageMessage";
            this.tabPageMessage.Size = new System.Drawing.Size(776, 194);
            this.tabPageMessage.TabIndex = 0;
            this.tabPageMessage.Text = "Messages";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 49);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControlMessage);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panValidation);
            this.splitContainer1.Panel2.Controls.Add(this.panValidate);
            this.splitContainer1.Size = new System.Drawing.Size(784, 473);
            this.splitContainer1.SplitterDistance = 229;
            this.splitContainer1.TabIndex = 13;
            // 
            // panValidation
            // 
            this.panValidation.AccessibleName = "panValidation";
            this.panValidation.Controls.Add(this.tabControlValidation);
            this.panValidation.Controls.Add(this.flpWarningCount);
            this.panValidation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panValidation.Location = new System.Drawing.Point(0, 24);
            this.panValidation.Margin = new System.Windows.Forms.Padding(0);
            this.panValidation.Name = "panValidation";
            this.panValidation.Size = new System.Drawing.Size(784, 216);
            this.panValidation.TabIndex = 11;
            // 
            // tabControlValidation
            // 
            this.tabControlValidation.AccessibleName = "tabControlValidation";
            this.tabControlValidation.Controls.Add(this.tabPageSummary);
            this.tabControlValidation.Controls.Add(this.tabPageDetails);
            this.tabControlValidation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlValidation.Location = new System.Drawing.Point(0, 0);
            this.tabControlValidation.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlValidation.Name = "tabControlValidation";
            this.tabControlValidation.SelectedIndex = 0;
            this.tabControlValidation.SelectedTab = this.tabPageSummary;
            this.tabControlValidation.Size = new System.Drawing.Size(784, 192);
            this.tabControlValidation.TabIndex = 13;
            // 
            // tabPageSummary
            // 
            this.tabPageSummary.AccessibleName = "tabPageSummary";
            this.tabPageSummary.BackColor = System.Drawing.Color.White;
            this.tabPageSummary.Displayed = true;
            this.tabPageSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageSummary.ImageIndex = -1;
            this.tabPageSummary.IsHighlighted = false;
            this.tabPageSummary.Location = new System.Drawing.Point(4, 30);
            this.tabPageSummary.Name = "tabPageSummary";
            this.tabPageSummary.Size = new System.Drawing.Size(776, 157);
            this.tabPageSummary.TabIndex = 1;
            this.tabPageSummary.Text = "Summary";
            // 
            // tabPageDetails
            // 
            this.tabPageDetails.AccessibleName = "tabPageDetails";
            this.tabPageDetails.BackColor = System.Drawing.Color.White;
            this.tabPageDetails.Controls.Add(this.grdValidator);
            this.tabPageDetails.Displayed = true;
            this.tabPageDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageDetails.ForeColor = System.Drawing.Color.Black;
            this.tabPageDetails.ImageIndex = -1;
            this.tabPageDetails.IsHighlighted = false;
            this.tabPageDetails.Location = new System.Drawing.Point(4, 30);
            this.tabPageDetails.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageDetails.Name = "tabPageDetails";
            this.tabPageDetails.Size = new System.Drawing.Size(776, 157);
            this.tabPageDetails.TabIndex = 0;
            this.tabPageDetails.Text = "Details";
            // 
            // grdValidator
            // 
            this.grdValidator.AccessibleName = "grdValidator";
            this.grdValidator.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdValidator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdValidator.EnableCustomSorting = true;
            this.grdValidator.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.grdValidator.MasterTemplate.AllowAddNewRow = false;
            this.grdValidator.MasterTemplate.AllowCellContextMenu = false;
            this.grdValidator.MasterTemplate.AllowEditRow = false;
            this.grdValidator.MasterTemplate.AllowRowResize = false;
            this.grdValidator.MasterTemplate.AutoGenerateColumns = false;
            gridViewTextBoxColumn1.FieldName = "Id";
            gridViewTextBoxColumn1.HeaderText = "#";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.MaxWidth = 50;
            gridViewTextBoxColumn1.MinWidth = 50;
            gridViewTextBoxColumn1.Name = "Id";
            gridViewTextBoxColumn2.FieldName = "MessageControlId";
            gridViewTextBoxColumn2.HeaderText = "MSG ID";
            gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn2.MinWidth = 80;
            gridViewTextBoxColumn2.Name = "MessageControlId";
            gridViewTextBoxColumn2.Width = 80;
            gridViewTextBoxColumn3.AllowResize = false;
            gridViewTextBoxColumn3.FieldName = "MessageCode";
            gridViewTextBoxColumn3.HeaderText = "MSG CODE";
            gridViewTextBoxColumn3.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn3.MinWidth = 90;
            gridViewTextBoxColumn3.Name = "MessageCode";
            gridViewTextBoxColumn3.Width = 90;
            gridViewTextBoxColumn4.AllowResize = false;
            gridViewTextBoxColumn4.FieldName = "TriggerEvent";
            gridViewTextBoxColumn4.HeaderText = "EVENT";
            gridViewTextBoxColumn4.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn4.MinWidth = 80;
            gridViewTextBoxColumn4.Name = "TriggerEvent";
            gridViewTextBoxColumn4.Width = 80;
            gridViewTextBoxColumn5.AllowResize = false;
            gridViewTextBoxColumn5.FieldName = "Position";
            gridViewTextBoxColumn5.HeaderText = "FIELD";
            gridViewTextBoxColumn5.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn5.MinWidth = 80;
            gridViewTextBoxColumn5.Name = "Position";
            gridViewTextBoxColumn5.Width = 80;
            gridViewTextBoxColumn6.FieldName = "ElementValue";
            gridViewTextBoxColumn6.HeaderText = "VALUE";
            gridViewTextBoxColumn6.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn6.MinWidth = 60;
            gridViewTextBoxColumn6.Name = "ElementValue";
            gridViewTextBoxColumn6.Width = 60;
            gridViewTextBoxColumn7.FieldName = "ErrorType";
            gridViewTextBoxColumn7.HeaderText = "ERROR TYPE";
            gridViewTextBoxColumn7.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn7.MinWidth = 125;
            gridViewTextBoxColumn7.Name = "ErrorType";
            gridViewTextBoxColumn7.Width = 125;
            gridViewTextBoxColumn8.FieldName = "Summary";
            gridViewTextBoxColumn8.HeaderText = "SUMMARY";
            gridViewTextBoxColumn8.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn8.MinWidth = 125;
            gridViewTextBoxColumn8.Name = "Summary";
            gridViewTextBoxColumn8.Width = 125;
            gridViewTextBoxColumn9.FieldName = "Description";
            gridViewTextBoxColumn9.HeaderText = "DESCRIPTION";
            gridViewTextBoxColumn9.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn9.MinWidth = 175;
            gridViewTextBoxColumn9.Name = "Description";
            gridViewTextBoxColumn9.Width = 175;
            this.grdValidator.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1,
            gridViewTextBoxColumn2,
            gridViewTextBoxColumn3,
            gridViewTextBoxColumn4,
            gridViewTextBoxColumn5,
            gridViewTextBoxColumn6,
            gridViewTextBoxColumn7,
            gridViewTextBoxColumn8,
            gridViewTextBoxColumn9});
            this.grdValidator.MasterTemplate.EnableCustomSorting = true;
            this.grdValidator.MasterTemplate.EnableFiltering = true;
            this.grdValidator.MasterTemplate.ShowFilteringRow = false;
            this.grdValidator.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdValidator.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdValidator.Name = "grdValidator";
            this.grdValidator.ReadOnly = true;
            this.grdValidator.ShowHeaderCellButtons = true;
            this.grdValidator.Size = new System.Drawing.Size(776, 157);
            this.grdValidator.TabIndex = 0;
            this.grdValidator.Text = "cxGridView1";
            this.grdValidator.ThemeName = "AlmevanTheme";
            this.grdValidator.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdValidator_RowSelectionChanged);
            this.grdValidator.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdValidator_Actions_Needed);
            this.grdValidator.CellDoubleClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdValidator_CellDoubleClick);
            this.grdValidator.CustomSorting += new Telerik.WinControls.UI.GridViewCustomSortingEventHandler(this.grdValidator_CustomSorting);
            // 
            // flpWarningCount
            // 
            this.flpWarningCount.AccessibleName = "flpWarningCount";
            this.flpWarningCount.AutoSize = true;
            this.flpWarningCount.Controls.Add(this.saveReport);
            this.flpWarningCount.Controls.Add(this.btnShowAll);
            this.flpWarningCount.Controls.Add(this.btnShow100);
            this.flpWarningCount.Controls.Add(this.lblDisplayedWarning);
            this.flpWarningCount.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flpWarningCount.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpWarningCount.Location = new System.Drawing.Point(0, 192);
            this.flpWarningCount.Name = "flpWarningCount";
            this.flpWarningCount.Size = new System.Drawing.Size(784, 24);
            this.flpWarningCount.TabIndex = 17;
            // 
            // saveReport
            // 
            this.saveReport.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.saveReport.AutoSize = true;
            this.saveReport.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.saveReport.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.saveReport.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.saveReport.Location = new System.Drawing.Point(714, 8);
            this.saveReport.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.saveReport.Name = "saveReport";
            this.saveReport.Size = new System.Drawing.Size(67, 13);
            this.saveReport.TabIndex = 18;
            this.saveReport.TabStop = true;
            this.saveReport.Text = "Save Report";
            this.saveReport.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.saveReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.saveReport_LinkClicked);
            // 
            // btnShowAll
            // 
            this.btnShowAll.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnShowAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowAll.AutoSize = true;
            this.btnShowAll.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnShowAll.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnShowAll.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnShowAll.Location = new System.Drawing.Point(655, 8);
            this.btnShowAll.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.btnShowAll.Name = "btnShowAll";
            this.btnShowAll.Size = new System.Drawing.Size(48, 13);
            this.btnShowAll.TabIndex = 15;
            this.btnShowAll.TabStop = true;
            this.btnShowAll.Text = "Show All";
            this.btnShowAll.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnShowAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShowAll_LinkClicked);
            // 
            // btnShow100
            // 
            this.btnShow100.AccessibleName = "btnShow100";
            this.btnShow100.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnShow100.AutoSize = true;
            this.btnShow100.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnShow100.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnShow100.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnShow100.Location = new System.Drawing.Point(572, 8);
            this.btnShow100.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.btnShow100.Name = "btnShow100";
            this.btnShow100.Size = new System.Drawing.Size(77, 13);
            this.btnShow100.TabIndex = 17;
            this.btnShow100.TabStop = true;
            this.btnShow100.Text = "Show First 100";
            this.btnShow100.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnShow100.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShow100_LinkClicked);
            // 
            // lblDisplayedWarning
            // 
            this.lblDisplayedWarning.AccessibleName = "lblDisplayedWarning";
            this.lblDisplayedWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDisplayedWarning.AutoSize = true;
            this.lblDisplayedWarning.Location = new System.Drawing.Point(506, 8);
            this.lblDisplayedWarning.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.lblDisplayedWarning.Name = "lblDisplayedWarning";
            this.lblDisplayedWarning.Size = new System.Drawing.Size(60, 13);
            this.lblDisplayedWarning.TabIndex = 16;
            this.lblDisplayedWarning.Text = "( displayed)";
            this.lblDisplayedWarning.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panValidate
            // 
            this.panValidate.AccessibleName = "panValidate";
            this.panValidate.Controls.Add(this.btnValidate);
            this.panValidate.Dock = System.Windows.Forms.DockStyle.Top;
            this.panValidate.Location = new System.Drawing.Point(0, 0);
            this.panValidate.Margin = new System.Windows.Forms.Padding(0);
            this.panValidate.Name = "panValidate";
            this.panValidate.Size = new System.Drawing.Size(784, 24);
            this.panValidate.TabIndex = 11;
            // 
            // btnValidate
            // 
            this.btnValidate.AccessibleName = "btnValidate";
            this.btnValidate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValidate.BackColor = System.Drawing.Color.White;
            this.btnValidate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnValidate.Enabled = false;
            this.btnValidate.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnValidate.FlatAppearance.BorderSize = 0;
            this.btnValidate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnValidate.Font = new System.Drawing.Font("Arial", 8.25F);
            this.btnValidate.ForeColor = System.Drawing.Color.White;
            this.btnValidate.Location = new System.Drawing.Point(706, 0);
            this.btnValidate.Margin = new System.Windows.Forms.Padding(3, 8, 8, 8);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(74, 24);
            this.btnValidate.TabIndex = 14;
            this.btnValidate.Text = "Validate";
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // lblSelectedProfile
            // 
            this.lblSelectedProfile.AccessibleName = "lblSelectedProfile";
            this.lblSelectedProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.lblSelectedProfile.AutoSize = true;
            this.lblSelectedProfile.Location = new System.Drawing.Point(3, 24);
            this.lblSelectedProfile.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblSelectedProfile.Name = "lblSelectedProfile";
            this.lblSelectedProfile.Size = new System.Drawing.Size(39, 13);
            this.lblSelectedProfile.TabIndex = 1;
            this.lblSelectedProfile.Text = "Profile:";
            // 
            // flpBrowseProfile
            // 
            this.flpBrowseProfile.AccessibleName = "flpBrowseProfile";
            this.flpBrowseProfile.AutoSize = true;
            this.flpBrowseProfile.Controls.Add(this.lblSelectedProfile);
            this.flpBrowseProfile.Controls.Add(this.lblSpecificationName);
            this.flpBrowseProfile.Controls.Add(this.btnChangeProfile);
            this.flpBrowseProfile.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpBrowseProfile.Location = new System.Drawing.Point(0, 0);
            this.flpBrowseProfile.Name = "flpBrowseProfile";
            this.flpBrowseProfile.Padding = new System.Windows.Forms.Padding(0, 20, 0, 8);
            this.flpBrowseProfile.Size = new System.Drawing.Size(784, 49);
            this.flpBrowseProfile.TabIndex = 14;
            // 
            // lblSpecificationName
            // 
            this.lblSpecificationName.AccessibleName = "lblSpecificationName";
            this.lblSpecificationName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.lblSpecificationName.AutoSize = true;
            this.lblSpecificationName.Location = new System.Drawing.Point(42, 24);
            this.lblSpecificationName.Margin = new System.Windows.Forms.Padding(0);
            this.lblSpecificationName.Name = "lblSpecificationName";
            this.lblSpecificationName.Size = new System.Drawing.Size(0, 13);
            this.lblSpecificationName.TabIndex = 2;
            // 
            // btnChangeProfile
            // 
            this.btnChangeProfile.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.EDIT;
            this.btnChangeProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.btnChangeProfile.Location = new System.Drawing.Point(45, 20);
            this.btnChangeProfile.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnChangeProfile.Name = "btnChangeProfile";
            this.btnChangeProfile.Padding = new System.Windows.Forms.Padding(3);
            this.btnChangeProfile.Size = new System.Drawing.Size(21, 21);
            this.btnChangeProfile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnChangeProfile.TabIndex = 13;
            this.btnChangeProfile.TabStop = false;
            this.btnChangeProfile.ToolTipDuration = 1500;
            this.btnChangeProfile.Click += new System.EventHandler(this.btnChangeProfile_Click);
            // 
            // HL7MessageValidationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.flpBrowseProfile);
            this.Name = "HL7MessageValidationControl";
            this.Size = new System.Drawing.Size(784, 522);
            this.tabControlMessage.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panValidation.ResumeLayout(false);
            this.panValidation.PerformLayout();
            this.tabControlValidation.ResumeLayout(false);
            this.tabPageDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdValidator.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidator)).EndInit();
            this.flpWarningCount.ResumeLayout(false);
            this.flpWarningCount.PerformLayout();
            this.panValidate.ResumeLayout(false);
            this.flpBrowseProfile.ResumeLayout(false);
            this.flpBrowseProfile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnChangeProfile)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

    }
}
