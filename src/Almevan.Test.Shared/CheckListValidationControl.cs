/*
 * Shows the entries of a check-list validation model in a grid and re-raises the grid's clicks and
 * the model's property changes as this view's own events for its presenter. The constructor stores
 * the presenter, builds the designer grid, configures the Status column and then registers itself
 * with the presenter. Assigning CheckListValidation rebinds the grid to the model's Entries and
 * moves the PropertyChanged subscription to the new model. Assigning ValidationDetail switches the
 * grid between an editable definition layout and a read-only execution layout. Dispose in the
 * designer half unbinds the grid, unhooks these handlers and unregisters from the presenter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;
using Almevan.Test.Shared.Presentation;
using Telerik.WinControls.UI;

namespace Almevan.Test.Shared
{
    public partial class CheckListValidationControl : BaseControl, ICheckListValidationControlView
    {
        #region Events

        /// <summary>
        /// Each event below except this one is raised with this control as sender; this one passes
        /// along the sender that the check-list model used.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> CheckListValidation_PropertyChanged;
        public event EventHandler<GridViewActionsNeededEventArgs> Actions_Needed;
        public event EventHandler<EventArgs> AddValidation_Clicked;
        public event EventHandler<CheckAllClickedEventArgs> CheckAllValidations_Clicked;
        public event EventHandler<ObjectEventArgs> DeleteValidation_Clicked;
        public event EventHandler<EventArgs> DeleteValidations_Clicked;
        public event EventHandler<ObjectEventArgs> BrowseValidationDocument_Clicked;
        public event EventHandler<ObjectEventArgs> OpenValidationDocument_Clicked;

        #endregion

        #region Constants

        /// <summary>
        /// These must equal the Name values given to the columns in InitializeComponent, because
        /// the grid's columns are looked up by these strings. EditDocument and BrowseDocument both
        /// bind to DocumentName but are shown in different layouts.
        /// </summary>
        private const string COLUMN_ENABLED = "Enabled";
        private const string COLUMN_VALIDATION = "Validation";
        private const string COLUMN_EDIT_DOCUMENT = "EditDocument";
        private const string COLUMN_BROWSE_DOCUMENT = "BrowseDocument";
        private const string COLUMN_STATUS = "Status";
        private const string COLUMN_RESULT = "Result";

        #endregion

        #region Members

        /// <summary>
        /// Registered in the constructor and unregistered in Dispose.
        /// </summary>
        private CheckListValidationControlPresenter _presenter;
        private bool _checkListDialogMode;

        private BaseValidationDetailModel _validationDetail;
        private CheckListValidationModel _checkListValidation;

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run before InitializeDisplay, because InitializeDisplay looks
        /// up columns that InitializeComponent creates. RegisterView comes last, so the presenter
        /// receives a view whose grid is already configured.
        /// </summary>
        public CheckListValidationControl(CheckListValidationControlPresenter presenter)
        {
            this._presenter = presenter;

            this.InitializeComponent();

            this.InitializeDisplay();

            this._presenter.RegisterView(this, Almevan.Test.Shared.Resources.Resource.ResourceManager);
        }
        #endregion

        #region Event Handlers

        private void checkListValidation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnCheckListValidation_PropertyChanged(sender, e);
        }

        private void grdValidations_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            this.OnActions_Needed(e);
        }

        private void grdValidations_AddClick(object sender, EventArgs e)
        {
            this.OnAddValidation_Clicked(e);
        }

        /// <summary>
        /// Only a click in the hyperlink column raises OpenValidationDocument_Clicked; clicks in
        /// every other column are ignored here. When there is no row, the event still fires,
        /// carrying a null model.
        /// </summary>
        private void grdValidations_CellClick(object sender, GridViewCellEventArgs e)
        {
            if (e.Column.Name == COLUMN_BROWSE_DOCUMENT)
            {
                var model = e.Row != null ? e.Row.DataBoundItem : null;
                this.OnOpenValidationDocument_Clicked(new ObjectEventArgs(model));
            }
        }

        /// <summary>
        /// Only Status cells are changed: their text is replaced by a centred 16-pixel status icon
        /// with the status display name as tooltip. Any exception is logged rather than allowed to
        /// leave the grid's formatting pass.
        /// </summary>
        private void grdValidations_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            try
            {
                if (e.Column.Name == COLUMN_STATUS)
                {
                    CheckListValidationEntryModel entry = e.Row != null ? e.Row.DataBoundItem as CheckListValidationEntryModel : null;

                    if (entry != null)
                    {
                        // With no status value, the text is still blanked and both the image and
                        // the tooltip are set to null, so an empty cell shows.
                        ExecutionStatus? status = entry.Status;

                        e.CellElement.Text = string.Empty;
                        e.CellElement.ImageAlignment = ContentAlignment.MiddleCenter;
                        e.CellElement.Image = status.HasValue ? ExecutionStatusUtil.GetIcon16(status.Value) : null;
                        e.CellElement.ToolTipText = status.HasValue ? Almevan.Test.BusinessObject.ExecutionStatusUtil.GetDisplayName(status.Value) : null;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void grdValidations_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            this.OnCheckAllValidations_Clicked(e);
        }

        private void grdValidations_DeleteAll_Clicked(object sender, EventArgs e)
        {
            this.OnDeleteValidations_Clicked(e);
        }

        /// <summary>
        /// The row's bound item is passed on as is, or null when there is no row; the listener
        /// removes the entry.
        /// </summary>
        private void grdValidations_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            var model = e.Row != null ? e.Row.DataBoundItem : null;
            this.OnDeleteValidation_Clicked(new ObjectEventArgs(model));
        }

        /// <summary>
        /// The edit-column button raises BrowseValidationDocument_Clicked, while a hyperlink click
        /// in the browse column raises OpenValidationDocument_Clicked instead.
        /// </summary>
        private void grdValidations_EditCellClick(object sender, GridViewCellEventArgs e)
        {
            var model = e.Row != null ? e.Row.DataBoundItem : null;
            this.OnBrowseValidationDocument_Clicked(new ObjectEventArgs(model));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Every assignment reapplies the grid layout for the new detail type, even when the same
        /// object is assigned again.
        /// </summary>
        public BaseValidationDetailModel ValidationDetail
        {
            get { return this._validationDetail; }
            set
            {
                this._validationDetail = value;
                this.ResetValidationDetailBindings();
            }
        }

        /// <summary>
        /// The old model is unhooked before it is replaced, so only the current model's changes are
        /// forwarded. Null is accepted: the grid is left unbound and nothing is hooked.
        /// </summary>
        public CheckListValidationModel CheckListValidation
        {
            get { return this._checkListValidation; }
            set
            {
                if (this._checkListValidation != null)
                {
                    this._checkListValidation.PropertyChanged -= new PropertyChangedEventHandler(this.checkListValidation_PropertyChanged);
                }

                this._checkListValidation = value;
                this.ResetCheckListValidationBindings();

                if (this._checkListValidation != null)
                {
                    this._checkListValidation.PropertyChanged += new PropertyChangedEventHandler(this.checkListValidation_PropertyChanged);
                }
            }
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Setting true makes the grid view-only: adding and deleting are turned off, the checkbox
        /// and edit columns are hidden, and the text columns become read-only. Setting false
        /// changes only the flag; the columns keep whatever state an earlier true gave them. A
        /// later ValidationDetail assignment of a definition model turns adding, deleting and the
        /// edit column back on.
        /// </summary>
        internal bool CheckListDialogMode
        {
            get { return this._checkListDialogMode; }
            set
            {
                this._checkListDialogMode = value;
                if (this._checkListDialogMode)
                {
                    this.grdValidations.AllowUserToAddRows = false;
                    this.grdValidations.AllowUserToDeleteRows = false;

                    //HIDE CHECKBOX COLUMN
                    this.grdValidations.Columns[COLUMN_ENABLED].IsVisible = false;

                    //READ ONLY COLUMN FOR VALIDATION
                    this.grdValidations.Columns[COLUMN_VALIDATION].ReadOnly = true;

                    //HIDE COLUMN FOR EDIT VALIDATION DOC BUTTON
                    this.grdValidations.Columns[COLUMN_EDIT_DOCUMENT].IsVisible = false;

                    //READ ONLY COLUMN FOR HYPERLINK TO OPEN VALIDATION DOCS
                    this.grdValidations.Columns[COLUMN_BROWSE_DOCUMENT].ReadOnly = true;
                }
            }
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// The navigation dialogs are opened with this control's TopForm as owner, and the
        /// presenter of the opened dialog is returned.
        /// </summary>
        public GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, GeneratorModel selectedGenerator, string title)
        {
            return NavigationManager.Instance.ShowGeneratorsDetail(this.TopForm, data, selectedGenerator, title);
        }

        public TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data)
        {
            return NavigationManager.Instance.ShowCriteriaEditor(this.TopForm, data);
        }

        #endregion

        #region Protected Functions

        /// <summary>
        /// Each On method checks for subscribers first, so raising an event with no listeners does
        /// nothing.
        /// </summary>
        protected void OnCheckListValidation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.CheckListValidation_PropertyChanged != null)
            {
                this.CheckListValidation_PropertyChanged(sender, e);
            }
        }

        protected void OnActions_Needed(GridViewActionsNeededEventArgs e)
        {
            if (this.Actions_Needed != null)
            {
                this.Actions_Needed(this, e);
            }
        }

        protected void OnAddValidation_Clicked(EventArgs e)
        {
            if (this.AddValidation_Clicked != null)
            {
                this.AddValidation_Clicked(this, e);
            }
        }

        protected void OnCheckAllValidations_Clicked(CheckAllClickedEventArgs e)
        {
            if (this.CheckAllValidations_Clicked != null)
            {
                this.CheckAllValidations_Clicked(this, e);
            }
        }

        protected void OnDeleteValidation_Clicked(ObjectEventArgs e)
        {
            if (this.DeleteValidation_Clicked != null)
            {
                this.DeleteValidation_Clicked(this, e);
            }
        }

        protected void OnDeleteValidations_Clicked(EventArgs e)
        {
            if (this.DeleteValidations_Clicked != null)
            {
                this.DeleteValidations_Clicked(this, e);
            }
        }

        protected void OnBrowseValidationDocument_Clicked(ObjectEventArgs e)
        {
            if (this.BrowseValidationDocument_Clicked != null)
            {
                this.BrowseValidationDocument_Clicked(this, e);
            }
        }

        protected void OnOpenValidationDocument_Clicked(ObjectEventArgs e)
        {
            if (this.OpenValidationDocument_Clicked != null)
            {
                this.OpenValidationDocument_Clicked(this, e);
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Marks the edit column with GridViewColumnOptions(true). The status combo shows each
        /// pair's Key and stores its Value, with the choices limited to
        /// CheckListValidationEntryModel.AvailableStatus.
        /// </summary>
        private void InitializeDisplay()
        {
            this.grdValidations.Columns[COLUMN_EDIT_DOCUMENT].Tag = new GridViewColumnOptions(true);

            //*** STATUS ***

            GridViewComboBoxColumn statusColumn = this.grdValidations.Columns[COLUMN_STATUS] as GridViewComboBoxColumn;
            if (statusColumn != null)
            {
                statusColumn.DisplayMember = "Key";
                statusColumn.ValueMember = "Value";
                statusColumn.DataSource = Almevan.Test.BusinessObject.ExecutionStatusUtil.GetKeyValuePairs(CheckListValidationEntryModel.AvailableStatus.ToArray());
            }
        }

        private void ClearValidationDetailBindings()
        {

        }

        /// <summary>
        /// A definition model makes the grid editable with the edit-document button and no
        /// execution columns. An execution model makes it read-only with the document hyperlink
        /// plus Status and Result. For null or any other detail type, the grid keeps its previous
        /// layout.
        /// </summary>
        private void ResetValidationDetailBindings()
        {
            this.ClearValidationDetailBindings();

            if (this.ValidationDetail is ValidationDefinitionDetailModel)
            {
                this.grdValidations.ReadOnly = false;
                this.grdValidations.AllowUserToAddRows = true;
                this.grdValidations.AllowUserToDeleteRows = true;

                //SHOW COLUMN FOR EDIT VALIDATION DOC BUTTON
                this.grdValidations.Columns[COLUMN_EDIT_DOCUMENT].IsVisible = true;

                //HIDE COLUMN FOR HYPERLINK TO OPEN VALIDATION DOCS
                this.grdValidations.Columns[COLUMN_BROWSE_DOCUMENT].IsVisible = false;

                //HIDE COLUMNS FOR VALIDATION EXECUTION ONLY
                this.grdValidations.Columns[COLUMN_STATUS].IsVisible = false;
                this.grdValidations.Columns[COLUMN_RESULT].IsVisible = false;
            }
            else if (this.ValidationDetail is ValidationExecutionDetailModel)
            {
                this.grdValidations.ReadOnly = true;
                this.grdValidations.AllowUserToAddRows = false;
                this.grdValidations.AllowUserToDeleteRows = false;

                //HIDE COLUMN FOR EDIT VALIDATION DOC BUTTON
                this.grdValidations.Columns[COLUMN_EDIT_DOCUMENT].IsVisible = false;

                //SHOW COLUMN FOR HYPERLINK TO OPEN VALIDATION DOCS
                this.grdValidations.Columns[COLUMN_BROWSE_DOCUMENT].IsVisible = true;

                //SHOW COLUMNS FOR VALIDATION EXECUTION ONLY
                this.grdValidations.Columns[COLUMN_STATUS].IsVisible = true;
                this.grdValidations.Columns[COLUMN_RESULT].IsVisible = true;
            }
        }

        /// <summary>
        /// Unbinding the grid here lets Dispose and a rebind both drop the old entries first.
        /// </summary>
        private void ClearCheckListValidationBindings()
        {
            this.grdValidations.DataSource = null;
        }

        /// <summary>
        /// The old binding is always cleared first, then Entries is wrapped in a fresh
        /// BindingSource on every assignment. With a null model, the grid stays empty.
        /// </summary>
        private void ResetCheckListValidationBindings()
        {
            this.ClearCheckListValidationBindings();

            if (this.CheckListValidation != null)
            {
                this.grdValidations.DataSource = new BindingSource() { DataSource = this.CheckListValidation.Entries };
            }
        }

        #endregion
    }
}
