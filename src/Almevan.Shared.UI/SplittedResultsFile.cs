/*
 * A Windows Forms dialog where the user picks how saved results are split: initial file structure,
 * no split, a custom size or a message count. The presenter given to the constructor registers
 * itself with the form on the first idle tick after load. Button clicks and the model's
 * DataChanged notifications are re-raised as this view's events. Assigning SplittedResultsFileData
 * moves the DataChanged subscription to the new model and rebuilds every control binding, which
 * also hides unlisted options and shrinks the form. Dispose undoes the handlers, the bindings and
 * the presenter registration.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Almevan.Shared.UI.Presentation;


namespace Almevan.Shared.UI
{
    /// <summary>
    /// The Splitted ResultsFile form class
    /// </summary>
    public class SplittedResultsFile : BaseForm, ISplittedResultsFileView
    {
        #region Members

        /// <summary>
        /// Kept so View_Load can register this view and Dispose can unregister it.
        /// </summary>
        private SplittedResultsFilePresenter _presenter;
        /// <summary>
        /// Model the controls are bound to; it stays null until SplittedResultsFileData is first
        /// assigned.
        /// </summary>
        private SplittedResultsFileModel _splittedResultsFileModel;
        #endregion

        #region Events

        /// <summary>
        ///     Occurs when the button "Save" is clicked
        /// </summary>
        public event EventHandler<EventArgs> Save_Clicked;

        /// <summary>
        ///     Occurs when the button "Cancel" is clicked
        /// </summary>
        public event EventHandler<EventArgs> Cancel_Clicked;

        /// <summary>
        /// Occurs when SplittedResultsFile data has changed 
        /// </summary>
        public event EventHandler<EventArgs> SplittedResultsFile_DataChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the presenter; registration waits until the form has loaded and the message
        /// loop goes idle.
        /// </summary>
        public SplittedResultsFile(SplittedResultsFilePresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Application.Idle fires after OnLoad returns and the form's startup messages are
            // processed, so RegisterView runs on a fully created form.
            Application.Idle +=View_Load;
        }

        #endregion

        #region Handlers

        private void View_Load(object sender, EventArgs e)
        {
            // Idle is raised repeatedly, so the handler unsubscribes first to register the view
            // exactly once.
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, UI.Resources.Resource.ResourceManager);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            OnSave_Clicked(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancel_Clicked(sender, e);
        }

        /// <summary>
        /// Forwards model changes with the model as sender, so presenter subscribers see which
        /// object changed.
        /// </summary>
        private void SplittedResultsFileModel_DataChanged(object sender, EventArgs e)
        {
            OnSplittedResultsFile_DataChanged(sender, e);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Represents the SplittedResultsFileModel used in the form
        /// </summary>
        public SplittedResultsFileModel SplittedResultsFileData
        {
            get { return _splittedResultsFileModel; }
            set
            {
                // The null check covers the first assignment; detaching the old model stops a
                // replaced model from still raising this view's event.
                if (null != _splittedResultsFileModel)
                {
                    _splittedResultsFileModel.DataChanged -= SplittedResultsFileModel_DataChanged;
                }
                _splittedResultsFileModel = value;

                // A null value throws NullReferenceException here, after the field has already
                // been replaced.
                _splittedResultsFileModel.DataChanged += SplittedResultsFileModel_DataChanged;

                // Clearing first matters because WinForms throws ArgumentException when a second
                // binding targets the same control property.
                ClearAllBinding();
                AddAllBinding();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lets the presenter close the dialog through the view interface.
        /// </summary>
        public void CloseSplittedResultsFile()
        {
            Close();
        }

        #endregion

        #region Event RaiseHandlers

        /// <summary>
        ///     Fires the <see cref="Save_Clicked" /> event.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">A <see cref="EventArgs" /> representing
        ///     the event.</param>
        private void OnSave_Clicked(object sender, EventArgs e)
        {
            // Checking for null avoids a NullReferenceException when nothing has subscribed.
            if (Save_Clicked != null)
            {
                Save_Clicked(sender, e);
            }
        }

        /// <summary>
        ///     Fires the <see cref="Cancel_Clicked" /> event.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">A <see cref="EventArgs" /> representing
        ///     the event.</param>
        private void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (Cancel_Clicked != null)
            {
                Cancel_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Fires the <see cref="SplittedResultsFile_DataChanged"/> event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">A <see cref="EventArgs"/> representing the event</param>
        private void OnSplittedResultsFile_DataChanged(object sender, EventArgs e)
        {
            if (SplittedResultsFile_DataChanged != null)
            {
                SplittedResultsFile_DataChanged(sender, e);
            }
        }

        #endregion

        /// <summary>
        /// Clears only the six controls bound in AddAllBinding, so the two methods must list the
        /// same controls.
        /// </summary>
        private void ClearAllBinding()
        {
            rbCustomizedSize.DataBindings.Clear();
            rbMessageCount.DataBindings.Clear();
            rbFileStructure.DataBindings.Clear();
            rbNoSplit.DataBindings.Clear();

            txtCustomizedSize.DataBindings.Clear();
            txtMessageCount.DataBindings.Clear();
        }

        private void AddAllBinding()
        {          
            // Binding between checkbox/Text and Field for saving options
            txtCustomizedSize.DataBindings.Add("Enabled", _splittedResultsFileModel, SplittedResultsFileModel.PROPERTY_IS_CUSTOMIZED_SIZE_SELECTED, false, DataSourceUpdateMode.OnPropertyChanged);
            // Each text box's Enabled follows its option flag, so it is editable only while its
            // radio button is selected; OnPropertyChanged writes to the model on every change
            // instead of on validation.
            txtMessageCount.DataBindings.Add("Enabled", _splittedResultsFileModel, SplittedResultsFileModel.PROPERTY_IS_MESSAGE_COUNT_SELECTED, false, DataSourceUpdateMode.OnPropertyChanged);

            txtCustomizedSize.DataBindings.Add("Text", _splittedResultsFileModel, SplittedResultsFileModel.PROPERTY_CUSTOMIZED_SIZE, false, DataSourceUpdateMode.OnPropertyChanged);
            txtMessageCount.DataBindings.Add("Text", _splittedResultsFileModel, SplittedResultsFileModel.PROPERTY_MESSAGE_COUNT, false, DataSourceUpdateMode.OnPropertyChanged);

            // Each radio button is bound two-way to its own boolean on the model, so a click
            // writes that flag directly.
            rbCustomizedSize.DataBindings.Add("Checked", _splittedResultsFileModel, SplittedResultsFileModel.PROPERTY_IS_CUSTOMIZED_SIZE_SELECTED, false, DataSourceUpdateMode.OnPropertyChanged);
            rbMessageCount.DataBindings.Add("Checked", _splittedResultsFileModel, SplittedResultsFileModel.PROPERTY_IS_MESSAGE_COUNT_SELECTED, false, DataSourceUpdateMode.OnPropertyChanged);
            rbFileStructure.DataBindings.Add("Checked", _splittedResultsFileModel, SplittedResultsFileModel.PROPERTY_IS_INITIAL_FILE_STRUCTURE_SELECTED, false, DataSourceUpdateMode.OnPropertyChanged);
            rbNoSplit.DataBindings.Add("Checked", _splittedResultsFileModel, SplittedResultsFileModel.PROPERTY_IS_NO_SPLIT_SELECTED, false, DataSourceUpdateMode.OnPropertyChanged);

            // Update options displayed
            if (SplittedResultsFileData.DisplayedOptions != null)
            {
                // Layout is suspended so the visibility changes below cause a single relayout.
                this.SuspendLayout();
                rbFileStructure.Visible        = SplittedResultsFileData.DisplayedOptions.Contains(SplitResultsOptions.InitialFileStructure);
                flpCustomizedSize.Visible      = SplittedResultsFileData.DisplayedOptions.Contains(SplitResultsOptions.CustomizedSize);
                flpMessageCount.Visible        = SplittedResultsFileData.DisplayedOptions.Contains(SplitResultsOptions.MessageCount);
                rbNoSplit.Visible              = SplittedResultsFileData.DisplayedOptions.Contains(SplitResultsOptions.NoSplit);
                // The designer checks rbFileStructure by default; when that option is hidden,
                // rbNoSplit is checked instead, and its binding pushes the selection into the
                // model.
                if (false == SplittedResultsFileData.DisplayedOptions.Contains(SplitResultsOptions.InitialFileStructure)) {
                    rbNoSplit.Checked = true;
                }
                // The designed form has room for all four option rows, and each missing row
                // removes 29 pixels; for example, two displayed options give (4 - 2) * 29 = 58
                // pixels less height. Count is the list's length, so a list with more than four
                // entries makes the form taller.
                this.Height -= ((4 - SplittedResultsFileData.DisplayedOptions.Count) * 29);
                this.ResumeLayout();
            }

            // A non-empty model label replaces the designer's "Message Count: " caption; null or
            // empty keeps it.
            if (false == string.IsNullOrEmpty(_splittedResultsFileModel.MessageCountLabel))
            {
                rbMessageCount.Text = _splittedResultsFileModel.MessageCountLabel;
            }
        }


        /// <summary>
        /// Teardown undoes the wiring made in InitializeComponent, the data setter and View_Load
        /// before the base class disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Detaching the click handlers stops Save_Clicked or Cancel_Clicked from being
                    // raised during disposal.
                    btnCancel.Click -= btnCancel_Click;
                    btnSave.Click -= btnSave_Click;
                    ClearAllBinding();
                    if (null != _splittedResultsFileModel)
                    {
                        _splittedResultsFileModel.DataChanged -=
                            SplittedResultsFileModel_DataChanged;
                    }
                    if (null != _presenter)
                    {
                        // Tells the presenter this view is going away so it can drop its hold on
                        // it.
                        _presenter.UnregisterView();
                    }
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                // The empty catch below swallows any exception from this teardown or from the base
                // Dispose.
                base.Dispose(disposing);
            }
            catch { }
        }

        #region Generated Code

        private System.Windows.Forms.RadioButton rbNoSplit;
        private System.Windows.Forms.RadioButton rbFileStructure;
        private System.Windows.Forms.RadioButton rbMessageCount;
        private System.Windows.Forms.RadioButton rbCustomizedSize;
        private System.Windows.Forms.TextBox txtCustomizedSize;
        private System.Windows.Forms.TextBox txtMessageCount;
        private System.Windows.Forms.Label labelMB;
        private System.Windows.Forms.SaveFileDialog fldSaveDialog;
        private Button btnCancel;
        private Button btnSave;
        private System.ComponentModel.IContainer components;
        private TabControl tabControl;
        private TabPage tabPage;
        private System.Windows.Forms.FlowLayoutPanel flpMessageCount;
        private System.Windows.Forms.FlowLayoutPanel flpCustomizedSize;
        private System.Windows.Forms.FlowLayoutPanel flpOptions;
        private System.Windows.Forms.FlowLayoutPanel flpActions;
        private System.Windows.Forms.Panel panFileStructure;
        private System.Windows.Forms.Panel panNoSplit;

        /// <summary>
        /// The explicit interface implementation sends IBaseView.Show to the form's modeless Show.
        /// </summary>
        void IBaseView.Show()
        {
            base.Show();
        }

        /// <summary>
        /// Designer layout: the four option rows stack top-down inside flpOptions on the single tab
        /// page, and the buttons sit in a bottom strip laid out right to left. Save is the
        /// AcceptButton with DialogResult OK and Cancel is the CancelButton with DialogResult
        /// Cancel, so when the form is shown with ShowDialog, Enter and Escape close it with those
        /// results after the Click events fire.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplittedResultsFile));
            this.labelMB = new System.Windows.Forms.Label();
            this.txtMessageCount = new System.Windows.Forms.TextBox();
            this.txtCustomizedSize = new System.Windows.Forms.TextBox();
            this.rbNoSplit = new System.Windows.Forms.RadioButton();
            this.rbFileStructure = new System.Windows.Forms.RadioButton();
            this.rbMessageCount = new System.Windows.Forms.RadioButton();
            this.rbCustomizedSize = new System.Windows.Forms.RadioButton();
            this.fldSaveDialog = new System.Windows.Forms.SaveFileDialog();
            this.btnCancel = new Button();
            this.btnSave = new Button();
            this.tabControl = new TabControl();
            this.tabPage = new TabPage();
            this.flpOptions = new System.Windows.Forms.FlowLayoutPanel();
            this.panFileStructure = new System.Windows.Forms.Panel();
            this.panNoSplit = new System.Windows.Forms.Panel();
            this.flpCustomizedSize = new System.Windows.Forms.FlowLayoutPanel();
            this.flpMessageCount = new System.Windows.Forms.FlowLayoutPanel();
            this.flpActions = new System.Windows.Forms.FlowLayoutPanel();
            this.tabControl.SuspendLayout();
            this.tabPage.SuspendLayout();
            this.flpOptions.SuspendLayout();
            this.panFileStructure.SuspendLayout();
            this.panNoSplit.SuspendLayout();
            this.flpCustomizedSize.SuspendLayout();
            this.flpMessageCount.SuspendLayout();
            this.flpActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelMB
            // 
            this.labelMB.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelMB.AutoSize = true;
            this.labelMB.Location = new System.Drawing.Point(107, 5);
            this.labelMB.Name = "labelMB";
            this.labelMB.Size = new System.Drawing.Size(23, 13);
            this.labelMB.TabIndex = 4;
            this.labelMB.Text = "MB";
            // 
            // txtMessageCount
            // 
            this.txtMessageCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtMessageCount.Location = new System.Drawing.Point(111, 1);
            this.txtMessageCount.Margin = new System.Windows.Forms.Padding(0);
            this.txtMessageCount.Name = "txtMessageCount";
            this.txtMessageCount.Size = new System.Drawing.Size(50, 20);
            this.txtMessageCount.TabIndex = 6;
            // 
            // txtCustomizedSize
            // 
            this.txtCustomizedSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtCustomizedSize.Location = new System.Drawing.Point(54, 1);
            this.txtCustomizedSize.Margin = new System.Windows.Forms.Padding(0);
            this.txtCustomizedSize.Name = "txtCustomizedSize";
            this.txtCustomizedSize.Size = new System.Drawing.Size(50, 20);
            this.txtCustomizedSize.TabIndex = 3;
            // 
            // rbNoSplit
            // 
            this.rbNoSplit.Location = new System.Drawing.Point(3, 0);
            this.rbNoSplit.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.rbNoSplit.Name = "rbNoSplit";
            this.rbNoSplit.Size = new System.Drawing.Size(130, 23);
            this.rbNoSplit.TabIndex = 8;
            this.rbNoSplit.Text = "No Split - All in one file";
            this.rbNoSplit.UseVisualStyleBackColor = true;
            // 
            // rbFileStructure
            // 
            this.rbFileStructure.Checked = true;
            this.rbFileStructure.Location = new System.Drawing.Point(3, 0);
            this.rbFileStructure.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.rbFileStructure.Name = "rbFileStructure";
            this.rbFileStructure.Size = new System.Drawing.Size(114, 23);
            this.rbFileStructure.TabIndex = 7;
            this.rbFileStructure.TabStop = true;
            this.rbFileStructure.Text = "Initial File Structure";
            this.rbFileStructure.UseVisualStyleBackColor = true;
            // 
            // rbMessageCount
            // 
            this.rbMessageCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbMessageCount.AutoSize = true;
            this.rbMessageCount.Location = new System.Drawing.Point(3, 3);
            this.rbMessageCount.Name = "rbMessageCount";
            this.rbMessageCount.Size = new System.Drawing.Size(105, 17);
            this.rbMessageCount.TabIndex = 5;
            this.rbMessageCount.Text = "Message Count: ";
            this.rbMessageCount.UseVisualStyleBackColor = true;
            // 
            // rbCustomizedSize
            // 
            this.rbCustomizedSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbCustomizedSize.AutoSize = true;
            this.rbCustomizedSize.Location = new System.Drawing.Point(3, 3);
            this.rbCustomizedSize.Name = "rbCustomizedSize";
            this.rbCustomizedSize.Size = new System.Drawing.Size(48, 17);
            this.rbCustomizedSize.TabIndex = 2;
            this.rbCustomizedSize.Text = "Size:";
            this.rbCustomizedSize.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(163, 3);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 24);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.AccessibleName = "btnSave";
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackColor = System.Drawing.Color.White;
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSave.ButtonStyle = ButtonStyle.Highlight;
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(240, 3);
            this.btnSave.Margin = new System.Windows.Forms.Padding(0, 3, 3, 8);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(74, 24);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 10);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedTab = this.tabPage;
            this.tabControl.Size = new System.Drawing.Size(317, 159);
            this.tabControl.TabIndex = 0;
            this.tabControl.Text = "tabControl";
            // 
            // tabPage
            // 
            this.tabPage.AccessibleName = "tabPage";
            this.tabPage.BackColor = System.Drawing.Color.White;
            this.tabPage.Controls.Add(this.flpOptions);
            this.tabPage.Displayed = true;
            this.tabPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPage.ImageIndex = -1;
            this.tabPage.IsHighlighted = false;
            this.tabPage.Location = new System.Drawing.Point(4, 30);
            this.tabPage.Name = "tabPage";
            this.tabPage.Size = new System.Drawing.Size(309, 125);
            this.tabPage.TabIndex = 1;
            this.tabPage.Text = "Split results on";
            // 
            // flpOptions
            // 
            this.flpOptions.AccessibleName = "flpOptions";
            this.flpOptions.Controls.Add(this.panFileStructure);
            this.flpOptions.Controls.Add(this.panNoSplit);
            this.flpOptions.Controls.Add(this.flpCustomizedSize);
            this.flpOptions.Controls.Add(this.flpMessageCount);
            this.flpOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpOptions.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpOptions.Location = new System.Drawing.Point(0, 0);
            this.flpOptions.Name = "flpOptions";
            this.flpOptions.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.flpOptions.Size = new System.Drawing.Size(309, 125);
            this.flpOptions.TabIndex = 11;
            this.flpOptions.WrapContents = false;
            // 
            // panFileStructure
            // 
            this.panFileStructure.AccessibleName = "panFileStructure";
            this.panFileStructure.AutoSize = true;
            this.panFileStructure.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panFileStructure.Controls.Add(this.rbFileStructure);
            this.panFileStructure.Location = new System.Drawing.Point(8, 3);
            this.panFileStructure.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.panFileStructure.Name = "panFileStructure";
            this.panFileStructure.Size = new System.Drawing.Size(117, 26);
            this.panFileStructure.TabIndex = 11;
            // 
            // panNoSplit
            // 
            this.panNoSplit.AccessibleName = "panNoSplit";
            this.panNoSplit.AutoSize = true;
            this.panNoSplit.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panNoSplit.Controls.Add(this.rbNoSplit);
            this.panNoSplit.Location = new System.Drawing.Point(8, 35);
            this.panNoSplit.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.panNoSplit.Name = "panNoSplit";
            this.panNoSplit.Size = new System.Drawing.Size(133, 26);
            this.panNoSplit.TabIndex = 12;
            // 
            // flpCustomizedSize
            // 
            this.flpCustomizedSize.AccessibleName = "flpCustomizedSize";
            this.flpCustomizedSize.AutoSize = true;
            this.flpCustomizedSize.Controls.Add(this.rbCustomizedSize);
            this.flpCustomizedSize.Controls.Add(this.txtCustomizedSize);
            this.flpCustomizedSize.Controls.Add(this.labelMB);
            this.flpCustomizedSize.Location = new System.Drawing.Point(8, 67);
            this.flpCustomizedSize.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.flpCustomizedSize.Name = "flpCustomizedSize";
            this.flpCustomizedSize.Size = new System.Drawing.Size(133, 23);
            this.flpCustomizedSize.TabIndex = 10;
            // 
            // flpMessageCount
            // 
            this.flpMessageCount.AccessibleName = "flpMessageCount";
            this.flpMessageCount.AutoSize = true;
            this.flpMessageCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpMessageCount.Controls.Add(this.rbMessageCount);
            this.flpMessageCount.Controls.Add(this.txtMessageCount);
            this.flpMessageCount.Location = new System.Drawing.Point(8, 96);
            this.flpMessageCount.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.flpMessageCount.Name = "flpMessageCount";
            this.flpMessageCount.Size = new System.Drawing.Size(161, 23);
            this.flpMessageCount.TabIndex = 10;
            // 
            // flpActions
            // 
            this.flpActions.AccessibleName = "flpActions";
            this.flpActions.AutoSize = true;
            this.flpActions.Controls.Add(this.btnSave);
            this.flpActions.Controls.Add(this.btnCancel);
            this.flpActions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flpActions.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpActions.Location = new System.Drawing.Point(0, 169);
            this.flpActions.Name = "flpActions";
            this.flpActions.Size = new System.Drawing.Size(317, 35);
            this.flpActions.TabIndex = 14;
            // 
            // SplittedResultsFile
            // 
            this.AcceptButton = this.btnSave;
            this.AccessibleName = "SplittedResultsFile";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(317, 204);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.flpActions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplittedResultsFile";
            this.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.Text = "Save Results";
            this.tabControl.ResumeLayout(false);
            this.tabPage.ResumeLayout(false);
            this.flpOptions.ResumeLayout(false);
            this.flpOptions.PerformLayout();
            this.panFileStructure.ResumeLayout(false);
            this.panNoSplit.ResumeLayout(false);
            this.flpCustomizedSize.ResumeLayout(false);
            this.flpCustomizedSize.PerformLayout();
            this.flpMessageCount.ResumeLayout(false);
            this.flpMessageCount.PerformLayout();
            this.flpActions.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
