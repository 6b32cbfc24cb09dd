/*
 * Shows and edits the properties of one selected diagram object in a toolbox panel. A diagram item
 * gets name, display name, icon, vendor, IP address and description. A dataflow gets only name,
 * display name and description, and anything else leaves the panels hidden. Setting
 * DisplayedObject runs RefreshData, which removes the old data bindings, clears the fields and
 * binds the text boxes to the new model, so edits go into the model when a box is validated. The
 * icon combo box is rebound to the application-wide icon manager's list whenever an item is shown
 * or a new icon file is added, and its selection drives the type picture.
 */
namespace Almevan.AssetManagement.Shared
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Almevan.AssetManagement.Shared.Presentation;
    using Almevan.AssetManagement.Shared.Resources;
    using Almevan.Shared;
    using Almevan.Shared.UI;
    using ResourceBranding = Almevan.Shared.UI.Resources.ResourceBranding;
    using Almevan.Shared.UI.Presentation;
    using Almevan.Shared.Util;

    public class DiagramInformationControl : Toolbox
    {
        #region Constructor

        /// <summary>
        /// Panels take CenterColor in place of the designer's Transparent. RefreshData runs before
        /// any object is displayed, so it only hides the panels and empties the fields.
        /// Enter-to-Tab is wired to the single-line boxes; the multiline txtDescription is not
        /// hooked here.
        /// </summary>
        public DiagramInformationControl()
        {
            InitializeComponent();
            this.panGeneral.BackColor = CenterColor;
            this.panIcon.BackColor = CenterColor;
            this.panDevice.BackColor = CenterColor;
            this.panDescription.BackColor = CenterColor;
            this.RefreshData();
            this.txtName.KeyDown += TxtText_KeyDown;
            this.txtDisplayName.KeyDown += TxtText_KeyDown;
            this.txtVendor.KeyDown += TxtText_KeyDown;
            this.txtIPAddress.KeyDown += TxtText_KeyDown;
        }

        #endregion
        #region Event handlers

        private void DiagramItemModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Lets the user pick an image file, adds it to the shared icon manager and selects the new
        /// icon for the shown item. Failures while adding are logged and reported in a dialog;
        /// failures around the dialog itself are only logged.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                string filter =
                    ResourceUtil.GetResource(Resource.ResourceManager, "ttlDeviceInformation_BrowseIcon");

                OpenDialogResult result = this.ShowOpenDialog(filter, DocumentPackageType.None,
                    OpenDialogType.OpenFile);

                if (result != null && result.OpenEntry != null)
                {
                    try
                    {
                        DiagramItemIconManager iconManager = Almevan.Shared.ApplicationContext.Instance.DiagramItemIconManager;

                        bool isAdded;
                        DiagramItemIcon addedIcon = iconManager.AddIcon(result.OpenEntry, out isAdded);

                        // The manager is assigned back to the application context after adding;
                        // UpdateIconList below reads its icon list again.
                        Almevan.Shared.ApplicationContext.Instance.DiagramItemIconManager = iconManager;

                        // The combo box is rebuilt first, so the new icon's id is already one of
                        // its values when IconId is set below.
                        this.UpdateIconList(this._displayedObject as DiagramItemModel);

                        if (addedIcon != null && this._displayedObject is DiagramItemModel)
                        {
                            (this._displayedObject as DiagramItemModel).IconId = addedIcon.Id;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An OutOfMemoryException is shown with a fixed resource text instead of
                        // its own message; any other exception shows its message. The chosen text
                        // is passed to the message format after the file's local path.
                        string error = ex is OutOfMemoryException
                            ? ResourceUtil.GetResource(Resource.ResourceManager,
                                "lblDeviceInformation_LoadIconInvalidFileError")
                            : ex.Message;

                        ErrorUtil.LogError(ex);

                        string caption = ResourceUtil.GetResource(Resource.ResourceManager,
                            "ttlDeviceInformation_LoadIconError");
                        string message = string.Format(
                            ResourceUtil.GetResource(Resource.ResourceManager, "lblDeviceInformation_LoadIconError"),
                            result.LocalFullName, error);

                        this.ShowError(new ErrorMessage(ErrorType.Error, caption, message, null));
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Enter moves focus to the next control instead of being typed. Leaving the box validates
        /// it, and the OnValidation bindings then write the text into the model. SuppressKeyPress
        /// keeps the Enter key itself from reaching the box.
        /// </summary>
        private void TxtText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SendKeys.Send(@"{TAB}");
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Redraws the type picture after the icon choice changes. UpdateIconList detaches this
        /// handler while it replaces the combo's data source, so it runs only for selections made
        /// on a fully bound list.
        /// </summary>
        private void cbxIcon_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (this._displayedObject is DiagramItemModel)
                {
                    this.UpdateImage(this._displayedObject as DiagramItemModel);
                }
                else
                {
                    this.SetTypeImage(null);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion
        #region Properties

        /// <summary>
        /// Write-only and hidden from the designer and property grid. The old model is unsubscribed
        /// before the comparison and the current one subscribed after it. Assigning the same object
        /// again therefore leaves one subscription and skips the refresh. Null or an object of
        /// another type is stored and shown as hidden panels.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DisplayedObject
        {
            set
            {
                if (this._displayedObject is DiagramItemModel)
                {
                    (this._displayedObject as DiagramItemModel).PropertyChanged -= this.DiagramItemModel_PropertyChanged;
                }

                if (this._displayedObject != value)
                {
                    this._displayedObject = value;
                    this.RefreshData();
                }

                if (this._displayedObject is DiagramItemModel)
                {
                    (this._displayedObject as DiagramItemModel).PropertyChanged += this.DiagramItemModel_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Locks the edit controls without rebuilding anything. The combo box and browse button
        /// have no ReadOnly property, so they are disabled instead. The settings live on the
        /// controls and stay in force when the displayed object changes later.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return this._isReadOnly;
            }
            set
            {
                this._isReadOnly = value;
                this.txtName.ReadOnly = this._isReadOnly;
                this.txtDisplayName.ReadOnly = this._isReadOnly;
                this.cbxIcon.Enabled = !this._isReadOnly;
                this.btnBrowse.Enabled = !this._isReadOnly;
                this.txtVendor.ReadOnly = this._isReadOnly;
                this.txtIPAddress.ReadOnly = this._isReadOnly;
                this.txtDescription.ReadOnly = this._isReadOnly;
            }
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Layout is suspended while panels are hidden and shown, so the docked panels are laid out
        /// once at ResumeLayout. An object that is neither model stays in the reset state.
        /// </summary>
        private void RefreshData()
        {
            this.SuspendLayout();

            this.ResetInformations();

            if (this._displayedObject is DiagramItemModel)
            {
                this.SetInformations(this._displayedObject as DiagramItemModel);
            }
            else if (this._displayedObject is DataflowModel)
            {
                this.SetInformations(this._displayedObject as DataflowModel);
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Hides every panel, detaches the bindings of the six edit controls and empties the fields
        /// and the picture, so either SetInformations overload starts from the same blank state.
        /// </summary>
        private void ResetInformations()
        {
            this.panGeneral.Visible = false;
            this.panIcon.Visible = false;
            this.panDevice.Visible = false;
            this.panDescription.Visible = false;

            // Under Mono a binding cleared from its control would go on writing the control's next values into the item shown before.
            Almevan.Shared.UI.Util.FormUtil.StopBindings(new Control[] { txtName, txtDisplayName, cbxIcon, txtIPAddress, txtVendor, txtDescription });
            this.txtName.DataBindings.Clear();
            this.txtDisplayName.DataBindings.Clear();
            this.cbxIcon.DataBindings.Clear();
            this.txtIPAddress.DataBindings.Clear();
            this.txtVendor.DataBindings.Clear();
            this.txtDescription.DataBindings.Clear();

            // Texts are emptied only after the bindings are gone, so the blanks reach no model.
            this.lblTypeValue.Text = string.Empty;
            this.txtName.Text = string.Empty;
            this.txtDisplayName.Text = string.Empty;
            this.txtIPAddress.Text = string.Empty;
            this.txtVendor.Text = string.Empty;
            this.txtDescription.Text = string.Empty;

            this.SetTypeImage(null);
        }

        /// <summary>
        /// panIcon and lblTypeValue sit at nearly the same spot in panGeneral (x 34 and 36, y 19
        /// and 20), so bringing the icon panel to the front covers the empty type label. Each text
        /// binding is unformatted and writes back on validation.
        /// </summary>
        private void SetInformations(DiagramItemModel diagramItem)
        {
            this.panIcon.BringToFront();

            this.txtName.DataBindings.Add("Text", diagramItem, DiagramItemModel.PROPERTY_NAME, false,
                DataSourceUpdateMode.OnValidation);
            this.txtDisplayName.DataBindings.Add("Text", diagramItem, DiagramItemModel.PROPERTY_DISPLAY_NAME, false,
                DataSourceUpdateMode.OnValidation);
            this.txtIPAddress.DataBindings.Add("Text", diagramItem, DiagramItemModel.PROPERTY_IP_ADDRESS, false,
                DataSourceUpdateMode.OnValidation);
            this.txtVendor.DataBindings.Add("Text", diagramItem, DiagramItemModel.PROPERTY_VENDOR, false,
                DataSourceUpdateMode.OnValidation);
            this.txtDescription.DataBindings.Add("Text", diagramItem, DiagramItemModel.PROPERTY_DESCRIPTION, false,
                DataSourceUpdateMode.OnValidation);

            this.UpdateImage(diagramItem);

            this.panGeneral.Visible = true;
            this.panDescription.Visible = true;
            this.panDevice.Visible = true;
            this.panIcon.Visible = true;

            // Called last, once the panels are visible; it also binds cbxIcon to this item's
            // IconId.
            this.UpdateIconList(diagramItem);
        }

        /// <summary>
        /// A dataflow has no icon choice or device data. The type label is brought in front of the
        /// hidden icon panel and shows a resource text, only three boxes are bound, and panDevice
        /// and panIcon stay hidden.
        /// </summary>
        private void SetInformations(DataflowModel dataflow)
        {
            this.lblTypeValue.Text = ResourceUtil.GetResource(Almevan.Shared.Resources.Resource.ResourceManager,
                "lblDiagram_Dataflow");
            this.lblTypeValue.BringToFront();

            this.txtName.DataBindings.Add("Text", dataflow, DataflowModel.PROPERTY_NAME, false,
                DataSourceUpdateMode.OnValidation);
            this.txtDisplayName.DataBindings.Add("Text", dataflow, DataflowModel.PROPERTY_DISPLAY_NAME, false,
                DataSourceUpdateMode.OnValidation);
            this.txtDescription.DataBindings.Add("Text", dataflow, DataflowModel.PROPERTY_DESCRIPTION, false,
                DataSourceUpdateMode.OnValidation);

            this.UpdateImage(dataflow);

            this.panGeneral.Visible = true;
            this.panDescription.Visible = true;
        }

        private void UpdateImage(DataflowModel dataflow)
        {
            this.SetTypeImage(ResourceBranding.Dataflow);
        }

        /// <summary>
        /// A parent item shows the fixed parent picture whatever its IconId. For other items the
        /// icon id is read from the displayed object. An empty id, or one for which the manager
        /// returns no image, falls back to the unknown-device picture.
        /// </summary>
        private void UpdateImage(DiagramItemModel itemModel)
        {
            if (itemModel.IsParent)
            {
                this.SetTypeImage(ResourceBranding.DiagramItem_DeviceParent);
            }
            else
            {
                Image image = null;

                if (this._displayedObject is DiagramItemModel &&
                    !string.IsNullOrEmpty((this._displayedObject as DiagramItemModel).IconId))
                {
                    DiagramItemModel deviceInfo = this._displayedObject as DiagramItemModel;
                    image = Almevan.Shared.ApplicationContext.Instance.DiagramItemIconManager.GetIcon(deviceInfo.IconId);
                }

                this.SetTypeImage((image != null) ? image : ResourceBranding.DiagramItem_UnknownDevice);
            }
        }

        /// <summary>
        /// Compares references: assigning the same image again skips the repaint, and null clears
        /// the picture.
        /// </summary>
        private void SetTypeImage(Image image)
        {
            if (this.pbType.Image != image)
            {
                this.pbType.Image = image;
                this.pbType.Invalidate();
            }
        }

        /// <summary>
        /// Rebuilds the combo's entries from the icon manager: first a " - " entry with an empty
        /// value, then each icon's name paired with its key. An item whose IconId is empty
        /// therefore matches " - ". A null item leaves the combo untouched.
        /// </summary>
        private void UpdateIconList(DiagramItemModel diagramItem)
        {
            if (diagramItem != null)
            {
                List<KeyValuePair<string, string>> iconList = new List<KeyValuePair<string, string>>();

                iconList.Add(new KeyValuePair<string, string>(" - ", string.Empty));
                foreach (KeyValuePair<string, DiagramItemIcon> icon in Almevan.Shared.ApplicationContext.Instance
                    .DiagramItemIconManager.Icons)
                {
                    iconList.Add(new KeyValuePair<string, string>(icon.Value.Name, icon.Key));
                }

                // Detached so that replacing the data source and binding cannot run UpdateImage
                // partway through the rebuild; it is reattached at the end.
                this.cbxIcon.SelectedIndexChanged -= this.cbxIcon_SelectedIndexChanged;

                Almevan.Shared.UI.Util.FormUtil.StopBindings(new Control[] { cbxIcon });
                this.cbxIcon.DataBindings.Clear();
                this.cbxIcon.DisplayMember = "Key";
                this.cbxIcon.ValueMember = "Value";
                this.cbxIcon.DataSource = new BindingSource { DataSource = iconList };
                // SelectedValue writes into IconId as soon as the selection changes, unlike the
                // text boxes, which wait for validation.
                this.cbxIcon.DataBindings.Add("SelectedValue", diagramItem, DiagramItemModel.PROPERTY_ICON_ID, false,
                    DataSourceUpdateMode.OnPropertyChanged);

                this.cbxIcon.SelectedIndexChanged += this.cbxIcon_SelectedIndexChanged;
            }
        }

        #endregion
        #region IDisposable Members

        /// <summary>
        /// Event removal sits in a try with an empty catch so that a failure there cannot stop the
        /// designer components and the base class from being disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.btnBrowse.Click -= this.btnBrowse_Click;
                    this.txtDescription.KeyDown -= this.TxtText_KeyDown;
                    this.txtIPAddress.KeyDown -= this.TxtText_KeyDown;
                    this.txtName.KeyDown -= this.TxtText_KeyDown;
                    this.txtVendor.KeyDown -= this.TxtText_KeyDown;

                    if (this._displayedObject is DiagramItemModel)
                    {
                        (this._displayedObject as DiagramItemModel).PropertyChanged -=
                            this.DiagramItemModel_PropertyChanged;
                    }
                }
                catch
                {
                    ;
                }

                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Private Fields

        /// <summary>
        /// Holds a DiagramItemModel, a DataflowModel or any other value; other values and null are
        /// shown as hidden panels.
        /// </summary>
        private object _displayedObject;
        private bool _isReadOnly;
        private IContainer components;
        private Label lblType;
        private Label lblName;
        private Label lblVendor;
        private Label lblIPAddress;
        private System.Windows.Forms.PictureBox pbType;
        private Panel panDevice;
        private Panel panGeneral;
        private Panel panDescription;
        private Label lblDescription;
        private TextBox txtIPAddress;
        private TextBox txtVendor;
        private TextBox txtName;
        private TextBox txtDescription;
        private Label lblTypeValue;
        private Panel panIcon;
        private ComboBox cbxIcon;
        private CommonActionButton btnBrowse;
        private TextBox txtDisplayName;
        private Label lblDisplayName;

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer layout. Docked panels are laid out starting from the last one added. panGeneral
        /// takes the top below the 23-pixel top padding (y 23, height 130), panDevice follows at y
        /// 153 with height 90, and panDescription fills the rest from y 243. The browse button's
        /// Click handler is attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblType = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblVendor = new System.Windows.Forms.Label();
            this.lblIPAddress = new System.Windows.Forms.Label();
            this.panDevice = new System.Windows.Forms.Panel();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.txtVendor = new System.Windows.Forms.TextBox();
            this.panGeneral = new System.Windows.Forms.Panel();
            this.txtDisplayName = new System.Windows.Forms.TextBox();
            this.lblDisplayName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblTypeValue = new System.Windows.Forms.Label();
            this.pbType = new System.Windows.Forms.PictureBox();
            this.panDescription = new System.Windows.Forms.Panel();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.panIcon = new System.Windows.Forms.Panel();
            this.btnBrowse = new Almevan.Shared.UI.CommonActionButton();
            this.cbxIcon = new System.Windows.Forms.ComboBox();
            this.panDevice.SuspendLayout();
            this.panGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbType)).BeginInit();
            this.panDescription.SuspendLayout();
            this.panIcon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).BeginInit();
            this.SuspendLayout();
            // 
            // lblType
            // 
            this.lblType.AccessibleName = "lblType";
            this.lblType.AutoSize = true;
            this.lblType.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.lblType.Location = new System.Drawing.Point(3, 1);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(32, 15);
            this.lblType.TabIndex = 0;
            this.lblType.Text = "Type";
            // 
            // lblName
            // 
            this.lblName.AccessibleName = "lblName";
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.lblName.Location = new System.Drawing.Point(3, 44);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(41, 15);
            this.lblName.TabIndex = 2;
            this.lblName.Text = "Name";
            // 
            // lblVendor
            // 
            this.lblVendor.AccessibleName = "lblVendor";
            this.lblVendor.AutoSize = true;
            this.lblVendor.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVendor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.lblVendor.Location = new System.Drawing.Point(3, 0);
            this.lblVendor.Name = "lblVendor";
            this.lblVendor.Size = new System.Drawing.Size(45, 15);
            this.lblVendor.TabIndex = 0;
            this.lblVendor.Text = "Vendor";
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.AccessibleName = "lblIPAddress";
            this.lblIPAddress.AutoSize = true;
            this.lblIPAddress.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIPAddress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.lblIPAddress.Location = new System.Drawing.Point(3, 43);
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.Size = new System.Drawing.Size(66, 15);
            this.lblIPAddress.TabIndex = 2;
            this.lblIPAddress.Text = "IP Address";
            // 
            // panDevice
            // 
            this.panDevice.AccessibleName = "panDevice";
            this.panDevice.BackColor = System.Drawing.Color.Transparent;
            this.panDevice.Controls.Add(this.txtIPAddress);
            this.panDevice.Controls.Add(this.txtVendor);
            this.panDevice.Controls.Add(this.lblIPAddress);
            this.panDevice.Controls.Add(this.lblVendor);
            this.panDevice.Dock = System.Windows.Forms.DockStyle.Top;
            this.panDevice.Font = new System.Drawing.Font("Arial", 9F);
            this.panDevice.Location = new System.Drawing.Point(2, 153);
            this.panDevice.Name = "panDevice";
            this.panDevice.Size = new System.Drawing.Size(156, 90);
            this.panDevice.TabIndex = 0;
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.AccessibleName = "txtIPAddress";
            this.txtIPAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIPAddress.Location = new System.Drawing.Point(6, 61);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(145, 21);
            this.txtIPAddress.TabIndex = 3;
            // 
            // txtVendor
            // 
            this.txtVendor.AccessibleName = "txtVendor";
            this.txtVendor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtVendor.Location = new System.Drawing.Point(6, 18);
            this.txtVendor.Name = "txtVendor";
            this.txtVendor.Size = new System.Drawing.Size(145, 21);
            this.txtVendor.TabIndex = 1;
            // 
            // panGeneral
            // 
            this.panGeneral.AccessibleName = "panGeneral";
            this.panGeneral.BackColor = System.Drawing.Color.Transparent;
            this.panGeneral.Controls.Add(this.txtDisplayName);
            this.panGeneral.Controls.Add(this.panIcon);
            this.panGeneral.Controls.Add(this.lblDisplayName);
            this.panGeneral.Controls.Add(this.lblName);
            this.panGeneral.Controls.Add(this.txtName);
            this.panGeneral.Controls.Add(this.lblTypeValue);
            this.panGeneral.Controls.Add(this.pbType);
            this.panGeneral.Controls.Add(this.lblType);
            this.panGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            this.panGeneral.Font = new System.Drawing.Font("Arial", 9F);
            this.panGeneral.Location = new System.Drawing.Point(2, 23);
            this.panGeneral.Name = "panGeneral";
            this.panGeneral.Size = new System.Drawing.Size(156, 130);
            this.panGeneral.TabIndex = 1;
            // 
            // txtDisplayName
            // 
            this.txtDisplayName.AccessibleName = "txtDisplayName";
            this.txtDisplayName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDisplayName.Location = new System.Drawing.Point(6, 102);
            this.txtDisplayName.Name = "txtDisplayName";
            this.txtDisplayName.Size = new System.Drawing.Size(145, 21);
            this.txtDisplayName.TabIndex = 14;
            // 
            // lblDisplayName
            // 
            this.lblDisplayName.AccessibleName = "lblDisplayName";
            this.lblDisplayName.AutoSize = true;
            this.lblDisplayName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDisplayName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.lblDisplayName.Location = new System.Drawing.Point(3, 84);
            this.lblDisplayName.Name = "lblDisplayName";
            this.lblDisplayName.Size = new System.Drawing.Size(85, 15);
            this.lblDisplayName.TabIndex = 13;
            this.lblDisplayName.Text = "Display Name";
            // 
            // txtName
            // 
            this.txtName.AccessibleName = "txtName";
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(6, 60);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(145, 21);
            this.txtName.TabIndex = 3;
            // 
            // lblTypeValue
            // 
            this.lblTypeValue.AccessibleName = "lblTypeValue";
            this.lblTypeValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTypeValue.ForeColor = System.Drawing.Color.Black;
            this.lblTypeValue.Location = new System.Drawing.Point(36, 20);
            this.lblTypeValue.MinimumSize = new System.Drawing.Size(115, 23);
            this.lblTypeValue.Name = "lblTypeValue";
            this.lblTypeValue.Size = new System.Drawing.Size(115, 23);
            this.lblTypeValue.TabIndex = 2;
            this.lblTypeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbType
            // 
            this.pbType.AccessibleName = "pbType";
            this.pbType.Location = new System.Drawing.Point(6, 19);
            this.pbType.Name = "pbType";
            this.pbType.Size = new System.Drawing.Size(24, 24);
            this.pbType.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbType.TabIndex = 12;
            this.pbType.TabStop = false;
            // 
            // panDescription
            // 
            this.panDescription.AccessibleName = "panDescription";
            this.panDescription.BackColor = System.Drawing.Color.Transparent;
            this.panDescription.Controls.Add(this.txtDescription);
            this.panDescription.Controls.Add(this.lblDescription);
            this.panDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panDescription.Font = new System.Drawing.Font("Arial", 9F);
            this.panDescription.Location = new System.Drawing.Point(2, 243);
            this.panDescription.Name = "panDescription";
            this.panDescription.Size = new System.Drawing.Size(156, 132);
            this.panDescription.TabIndex = 1;
            this.panDescription.Visible = false;
            // 
            // txtDescription
            // 
            this.txtDescription.AccessibleName = "txtDescription";
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.Location = new System.Drawing.Point(6, 18);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(145, 111);
            this.txtDescription.TabIndex = 1;
            // 
            // lblDescription
            // 
            this.lblDescription.AccessibleName = "lblDescription";
            this.lblDescription.AutoSize = true;
            this.lblDescription.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.lblDescription.Location = new System.Drawing.Point(3, 0);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(70, 15);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "Description";
            // 
            // panIcon
            // 
            this.panIcon.AccessibleName = "panIcon";
            this.panIcon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panIcon.BackColor = System.Drawing.Color.Transparent;
            this.panIcon.Controls.Add(this.cbxIcon);
            this.panIcon.Controls.Add(this.btnBrowse);
            this.panIcon.Location = new System.Drawing.Point(34, 19);
            this.panIcon.Name = "panIcon";
            this.panIcon.Size = new System.Drawing.Size(119, 23);
            this.panIcon.TabIndex = 3;
            this.panIcon.Visible = false;
            // 
            // btnBrowse
            // 
            this.btnBrowse.AccessibleName = "btnBrowse";
            this.btnBrowse.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Icon;
            this.btnBrowse.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnBrowse.Location = new System.Drawing.Point(95, 0);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Padding = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.btnBrowse.Size = new System.Drawing.Size(24, 23);
            this.btnBrowse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowse.TabIndex = 15;
            this.btnBrowse.TabStop = false;
            this.btnBrowse.ToolTipDuration = 1500;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // cbxIcon
            // 
            this.cbxIcon.AccessibleName = "cbxIcon";
            this.cbxIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxIcon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxIcon.Font = new System.Drawing.Font("Arial", 9F);
            this.cbxIcon.ForeColor = System.Drawing.Color.Black;
            this.cbxIcon.FormattingEnabled = true;
            this.cbxIcon.Location = new System.Drawing.Point(0, 0);
            this.cbxIcon.MinimumSize = new System.Drawing.Size(75, 0);
            this.cbxIcon.Name = "cbxIcon";
            this.cbxIcon.Size = new System.Drawing.Size(95, 23);
            this.cbxIcon.TabIndex = 1;
            // 
            // DiagramInformationControl
            // 
            this.AccessibleName = "DiagramInformationControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panDescription);
            this.Controls.Add(this.panDevice);
            this.Controls.Add(this.panGeneral);
            this.Name = "DiagramInformationControl";
            this.Padding = new System.Windows.Forms.Padding(2, 23, 2, 13);
            this.Size = new System.Drawing.Size(160, 388);
            this.Text = "Information";
            this.panDevice.ResumeLayout(false);
            this.panDevice.PerformLayout();
            this.panGeneral.ResumeLayout(false);
            this.panGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbType)).EndInit();
            this.panDescription.ResumeLayout(false);
            this.panDescription.PerformLayout();
            this.panIcon.ResumeLayout(false);
            this.panIcon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
