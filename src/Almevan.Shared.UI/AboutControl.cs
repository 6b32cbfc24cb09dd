/*
 * Shows the properties of a library folder, a library document, a profile library or folder
 * settings in a two-column table of caption and value labels. Each DisplayData overload suspends
 * layout on tlpMain, sets _shortcutPath, pushes values through write-only private properties that
 * set each row's visibility and text, sizes the spacer row and then resumes layout. _shortcutPath
 * must be set before Type, ShortcutType, ShortcutPath and FileVersion, because those setters read
 * IsShortcut. Clicks on the change-target button are passed on through ChangeShortcutPath_Clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI
{
    public class AboutControl : UserControl
    {
        /// <summary>
        /// Raised when the change-target button is clicked, with the button as sender.
        /// </summary>
        public event EventHandler<EventArgs> ChangeShortcutPath_Clicked;

        /// <summary>
        /// Each DisplayData overload sets this before any other setter. It is null for every folder
        /// and library overload, and for a null document it is the empty string, so IsShortcut is
        /// false in both cases.
        /// </summary>
        private string _shortcutPath;

        private IContainer components;
        private Panel panHeader;
        private PictureBox pbType;
        private Label lblGeneralNotice;
        private Label lblNameValue;
        private Label lblTypeValue;
        private Label lblType;
        private Label lblCreationDateValue;
        private Label lblCreationDate;
        private Label lblDateModifiedValue;
        private Label lblDateModified;
        private Label lblOwnerValue;
        private Label lblOwner;
        private Label lblLastContributorValue;
        private Label lblLastContributor;
        private Label lblFileSizeValue;
        private Label lblFileSize;
        private Label lblFileVersionValue;
        private Label lblFileVersion;
        private Label lblShortcutPathValue;
        private Label lblShortcutPath;
        private Label lblShortcutTypeValue;
        private Label lblShortcutType;
        private CommonActionButton btnChangeShortcutPath;
        private FlowLayoutPanel flpShortcutPathValue;
        private TableLayoutPanel tlpMain;
        private TableLayoutPanel tlpShortcutPathValue;

        public AboutControl()
        {
            InitializeComponent();
        }

        private bool IsShortcut
        {
            get
            {
                return !string.IsNullOrEmpty(_shortcutPath);
            }
        }

        private string GeneralNotice
        {
            set
            {
                lblGeneralNotice.Text = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Hides the Type row for folders and profile libraries. ElementName runs later and sets
        /// the same two labels' visibility again, so its result is the one that remains. The text
        /// is the shortcut resource string when IsShortcut is true, otherwise the type's display
        /// name.
        /// </summary>
        private DocumentPackageType Type
        {
            set
            {
                var visible = (value != DocumentPackageType.DOCUMENTFOLDER && value != DocumentPackageType.PROFILELIBRARY);

                lblType.Visible = visible;
                lblTypeValue.Visible = visible;
                pbType.Image = DocumentPackageTypeUtil.GetIcon32(value, IsShortcut);
                lblTypeValue.Text = IsShortcut ? ResourceUtil.GetResource(Resource.ResourceManager, "lblAboutControl_Shortcut") : Almevan.Shared.DocumentPackageTypeUtil.GetDisplayName(value);
            }

        }

        /// <summary>
        /// Receives the same document type that Type receives, and shows it only on the target-type
        /// row of a shortcut.
        /// </summary>
        private DocumentPackageType ShortcutType
        {
            set
            {
                lblShortcutType.Visible = IsShortcut;
                lblShortcutTypeValue.Visible = IsShortcut;
                lblShortcutTypeValue.Text = IsShortcut ? Almevan.Shared.DocumentPackageTypeUtil.GetDisplayName(value) : string.Empty;
            }
        }

        /// <summary>
        /// The value is ignored, and the label shows _shortcutPath. The handler is removed before
        /// it is added, so repeated DisplayData calls never attach it twice (removing an unattached
        /// delegate does nothing). After this setter runs, the Resize handler is attached only
        /// while a shortcut is shown.
        /// </summary>
        private string ShortcutPath
        {
            set
            {
                lblShortcutPath.Visible = IsShortcut;
                tlpShortcutPathValue.Visible = IsShortcut;
                lblShortcutPathValue.Text = _shortcutPath;
                Resize -= AboutControl_Resize;

                if (IsShortcut)
                {
                    Resize += AboutControl_Resize;
                }
            }
        }

        /// <summary>
        /// A null name hides the header panel and the Type row.
        /// </summary>
        private string ElementName
        {
            set
            {
                var visible = value != null;

                panHeader.Visible = visible;
                lblType.Visible = visible;
                lblTypeValue.Visible = visible;
                lblNameValue.Text = value ?? string.Empty;
            }
        }

        /// <summary>
        /// DateTime.MinValue means "no date", and callers map a missing source to it. ToLocalTime
        /// treats a value whose Kind is Unspecified as UTC, and the result is formatted with the
        /// current culture.
        /// </summary>
        private DateTime CreationDate
        {
            set
            {
                var visible = value != DateTime.MinValue;

                lblCreationDate.Visible = visible;
                lblCreationDateValue.Visible = visible;
                lblCreationDateValue.Text = visible ? value.ToLocalTime().ToString() : string.Empty;
            }
        }

        /// <summary>
        /// The LibrarySettings overload always passes MinValue here, so this row is hidden for
        /// profile libraries.
        /// </summary>
        private DateTime ModificationDate
        {
            set
            {
                var visible = value != DateTime.MinValue;

                lblDateModified.Visible = visible;
                lblDateModifiedValue.Visible = visible;
                lblDateModifiedValue.Text = visible ? value.ToLocalTime().ToString() : string.Empty; 
            }
        }

        private string Creator
        {
            set
            {
                var visible = value != null;

                lblOwner.Visible = visible;
                lblOwnerValue.Visible = visible;
                lblOwnerValue.Text = value ?? string.Empty;
            }
        }

        private string LastContributor
        {
            set
            {
                var visible = value != null;

                lblLastContributor.Visible = visible;
                lblLastContributorValue.Visible = visible;
                lblLastContributorValue.Text = value ?? string.Empty;
            }
        }

        private string FileSize
        {
            set
            {
                var visible = value != null;

                lblFileSize.Visible = visible;
                lblFileSizeValue.Visible = visible;
                lblFileSizeValue.Text = value ?? string.Empty;
            }
        }

        /// <summary>
        /// The row is hidden for shortcuts even when a version is given, although the text is still
        /// written.
        /// </summary>
        private string FileVersion
        {
            set
            {
                var visible = !IsShortcut && value != null;

                lblFileVersion.Visible = visible;
                lblFileVersionValue.Visible = visible;
                lblFileVersionValue.Text = value ?? string.Empty;
            }
        }

        /// <summary>
        /// For folders the type is fixed and there is no shortcut, and the size and version rows
        /// are always hidden.
        /// </summary>
        public void DisplayData(LibraryFolder libraryFolder)
        {
            tlpMain.SuspendLayout();

            GeneralNotice = ResourceUtil.GetResource(Resource.ResourceManager, "lblAboutControlGeneralNoticeFolder");
            _shortcutPath = null;
            Type = DocumentPackageType.DOCUMENTFOLDER;
            ShortcutType = DocumentPackageType.DOCUMENTFOLDER;
            ShortcutPath = null;
            ElementName = libraryFolder?.Name;
            CreationDate = libraryFolder?.CreationDate ?? DateTime.MinValue;
            Creator = libraryFolder?.Creator;
            ModificationDate = libraryFolder?.LastModifiedDate ?? DateTime.MinValue;
            LastContributor = libraryFolder?.LastContributor;
            FileSize = null;
            FileVersion = null;
            UpdateSpacerDisplay();

            tlpMain.ResumeLayout();
        }

        /// <summary>
        /// A null document passes UNKNOWN as the type and null to every other setter, which hides
        /// those rows.
        /// </summary>
        public void DisplayData(LibraryDocument libraryDocument)
        {
            tlpMain.SuspendLayout();

            GeneralNotice = ResourceUtil.GetResource(Resource.ResourceManager, "lblAboutControlGeneralNoticeFile");
            _shortcutPath = libraryDocument != null ? libraryDocument.ShortcutPath : string.Empty;
            Type = libraryDocument?.Type ?? DocumentPackageType.UNKNOWN;
            ShortcutType = libraryDocument?.Type ?? DocumentPackageType.UNKNOWN;
            ShortcutPath = libraryDocument?.ShortcutPath;
            ElementName = libraryDocument?.Name;
            CreationDate = libraryDocument?.CreationDate ?? DateTime.MinValue;
            Creator = libraryDocument?.Creator;
            ModificationDate = libraryDocument?.LastModifiedDate ?? DateTime.MinValue;
            LastContributor = libraryDocument?.LastContributor;
            // The size is formatted as KB text, for example 1536 bytes shows as "1 KB".
            FileSize = libraryDocument != null ? ConvertByteToKBString(libraryDocument.Size) : null;
            FileVersion = libraryDocument?.Version;
            UpdateSpacerDisplay();

            tlpMain.ResumeLayout();
        }

        /// <summary>
        /// Profile libraries have no modification date or last contributor, and the creator is
        /// taken from Owner.UserId.
        /// </summary>
        public void DisplayData(LibrarySettings librarySettings)
        {
            tlpMain.SuspendLayout();

            GeneralNotice = ResourceUtil.GetResource(Resource.ResourceManager, "lblManageLibraryGeneralNoticeProfileLibrary");
            _shortcutPath = null;
            Type = DocumentPackageType.PROFILELIBRARY;
            ShortcutType = DocumentPackageType.PROFILELIBRARY;
            ShortcutPath = null;
            ElementName = librarySettings?.DisplayName;
            CreationDate = librarySettings?.Created ?? DateTime.MinValue;
            Creator = librarySettings?.Owner?.UserId;
            ModificationDate = DateTime.MinValue;
            LastContributor = null;
            FileSize = librarySettings != null ? ConvertByteToKBString(librarySettings.Size) : null;
            FileVersion = null;
            UpdateSpacerDisplay();

            tlpMain.ResumeLayout();
        }

        /// <summary>
        /// The creator is taken from Owner.DisplayMember; the rest follows the folder overload.
        /// </summary>
        public void DisplayData(FolderSettings folderSetings)
        {
            tlpMain.SuspendLayout();

            GeneralNotice = ResourceUtil.GetResource(Resource.ResourceManager, "lblManageLibraryGeneralNoticeFolder");
            _shortcutPath = null;
            Type = DocumentPackageType.DOCUMENTFOLDER;
            ShortcutType = DocumentPackageType.DOCUMENTFOLDER;
            ShortcutPath = null;
            ElementName = folderSetings?.Name;
            CreationDate = folderSetings?.Created ?? DateTime.MinValue;
            Creator = folderSetings?.Owner?.DisplayMember; 
            ModificationDate = folderSetings?.LastModifiedDate ?? DateTime.MinValue;
            LastContributor = folderSetings?.LastContributor;
            FileSize = null;
            FileVersion = null;
            UpdateSpacerDisplay();

            tlpMain.ResumeLayout();
        }

        protected void OnChangeShortcutPath_Clicked(object sender, EventArgs e)
        {
            ChangeShortcutPath_Clicked?.Invoke(sender, e);
        }

        /// <summary>
        /// Integer division truncates toward zero. For example, 1536 gives 1, so "1 KB"; 500 gives
        /// 0 with a positive input, so "500 bytes"; 0 gives "0 KB"; and -500 also gives "0 KB". The
        /// N0 format adds group separators for the current culture, so in en-US 2097152 bytes shows
        /// as "2,048 KB".
        /// </summary>
        private string ConvertByteToKBString(long byteValue)
        {
            var kbValue = byteValue / 1024;

            if (kbValue == 0 && byteValue > 0)
            {
                return $"{byteValue.ToString("N0")} bytes";
            }
            else
            {
                return $"{kbValue.ToString("N0")} KB";
            }
        }

        /// <summary>
        /// Row 6 is the 10-pixel absolute spacer between the version row and the creation date row.
        /// It collapses to 0 when the type, size and version rows are all hidden. Visible reports
        /// the effective state, so while the control itself is not shown every check is false and
        /// the spacer collapses.
        /// </summary>
        private void UpdateSpacerDisplay()
        {
            tlpMain.RowStyles[6].Height = (lblType.Visible || lblFileSize.Visible || lblFileVersion.Visible) ? 10 : 0;
        }

        /// <summary>
        /// Caps the width of the path's flow panel so that a long path is cut short by AutoEllipsis
        /// rather than pushing the button out of view. For example, with a host width of 255 and
        /// button margins 3 + width 22 + 0, the cap is 230. A height of 0 sets no height limit.
        /// </summary>
        private void AboutControl_Resize(object sender, EventArgs e)
        {
            if (flpShortcutPathValue.Visible)
            {
                var btnWidth = btnChangeShortcutPath.Visible ? btnChangeShortcutPath.Margin.Left + btnChangeShortcutPath.Width + btnChangeShortcutPath.Margin.Right : 0;
                flpShortcutPathValue.MaximumSize = new Size(tlpShortcutPathValue.Width - btnWidth, 0);
            }
        }

        /// <summary>
        /// Passes the click to the public event through the protected raiser.
        /// </summary>
        private void btnChangeShortcutPath_Click(object sender, EventArgs e)
        {
            OnChangeShortcutPath_Clicked(sender, e);
        }

        /// <summary>
        /// Detaches the handlers and swallows any exception, so that component disposal and
        /// base.Dispose still run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Resize -= AboutControl_Resize;
                    btnChangeShortcutPath.Click -= btnChangeShortcutPath_Click;
                }
                catch
                {
                    ///Swallow
                }
                

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the table with the header in row 0 spanning both columns, then rows for type,
        /// target type, target path, size and version. Row 6 is the spacer, followed by rows for
        /// created, creator, modified and last contributor. Row 3 holds a nested table containing
        /// the path panel and the button. The placeholder label texts are replaced by DisplayData.
        /// </summary>
        private void InitializeComponent()
        {
            panHeader = new Panel();
            pbType = new PictureBox();
            lblGeneralNotice = new Label();
            lblNameValue = new Label();
            lblTypeValue = new Label();
            lblType = new Label();
            lblCreationDateValue = new Label();
            lblCreationDate = new Label();
            lblDateModifiedValue = new Label();
            lblDateModified = new Label();
            lblOwnerValue = new Label();
            lblOwner = new Label();
            lblLastContributorValue = new Label();
            lblLastContributor = new Label();
            lblFileSizeValue = new Label();
            lblFileSize = new Label();
            lblFileVersionValue = new Label();
            lblFileVersion = new Label();
            lblShortcutPathValue = new Label();
            lblShortcutPath = new Label();
            lblShortcutTypeValue = new Label();
            lblShortcutType = new Label();
            flpShortcutPathValue = new FlowLayoutPanel();
            tlpMain = new TableLayoutPanel();
            tlpShortcutPathValue = new TableLayoutPanel();
            btnChangeShortcutPath = new CommonActionButton();
            panHeader.SuspendLayout();
            ((ISupportInitialize)pbType).BeginInit();
            flpShortcutPathValue.SuspendLayout();
            tlpMain.SuspendLayout();
            tlpShortcutPathValue.SuspendLayout();
            ((ISupportInitialize)btnChangeShortcutPath).BeginInit();
            SuspendLayout();
            // 
            // panHeader
            // 
            panHeader.AccessibleName = "panHeader";
            tlpMain.SetColumnSpan(panHeader, 2);
            panHeader.Controls.Add(pbType);
            panHeader.Controls.Add(lblGeneralNotice);
            panHeader.Controls.Add(lblNameValue);
            panHeader.Dock = DockStyle.Fill;
            panHeader.Location = new Point(0, 0);
            panHeader.Margin = new Padding(0);
            panHeader.Name = "panHeader";
            panHeader.Size = new Size(338, 77);
            panHeader.TabIndex = 0;
            // 
            // pbType
            // 
            pbType.AccessibleName = "pbType";
            pbType.ImeMode = ImeMode.NoControl;
            pbType.Location = new Point(9, 30);
            pbType.Name = "pbType";
            pbType.Size = new Size(32, 32);
            pbType.TabIndex = 24;
            pbType.TabStop = false;
            // 
            // lblGeneralNotice
            // 
            lblGeneralNotice.AccessibleName = "lblGeneralNotice";
            lblGeneralNotice.AutoSize = true;
            lblGeneralNotice.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            lblGeneralNotice.ImeMode = ImeMode.NoControl;
            lblGeneralNotice.Location = new Point(9, 5);
            lblGeneralNotice.Name = "lblGeneralNotice";
            lblGeneralNotice.Size = new Size(52, 13);
            lblGeneralNotice.TabIndex = 0;
            lblGeneralNotice.Text = "About...";
            lblGeneralNotice.Visible = false;
            // 
            // lblNameValue
            // 
            lblNameValue.AccessibleName = "lblNameValue";
            lblNameValue.AutoSize = true;
            lblNameValue.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblNameValue.ImeMode = ImeMode.NoControl;
            lblNameValue.Location = new Point(58, 38);
            lblNameValue.Name = "lblNameValue";
            lblNameValue.Size = new Size(83, 17);
            lblNameValue.TabIndex = 1;
            lblNameValue.Text = "Name value";
            lblNameValue.UseMnemonic = false;
            // 
            // lblTypeValue
            // 
            lblTypeValue.AccessibleName = "lblTypeValue";
            lblTypeValue.Anchor = AnchorStyles.Left;
            lblTypeValue.AutoSize = true;
            lblTypeValue.ImeMode = ImeMode.NoControl;
            lblTypeValue.Location = new Point(83, 80);
            lblTypeValue.Margin = new Padding(0, 3, 0, 3);
            lblTypeValue.Name = "lblTypeValue";
            lblTypeValue.Size = new Size(60, 13);
            lblTypeValue.TabIndex = 1;
            lblTypeValue.Text = "Type value";
            lblTypeValue.UseMnemonic = false;
            // 
            // lblType
            // 
            lblType.AccessibleName = "lblType";
            lblType.Anchor = AnchorStyles.Right;
            lblType.AutoSize = true;
            lblType.ImeMode = ImeMode.NoControl;
            lblType.Location = new Point(49, 80);
            lblType.Margin = new Padding(0, 3, 0, 3);
            lblType.Name = "lblType";
            lblType.Size = new Size(34, 13);
            lblType.TabIndex = 0;
            lblType.Text = "Type:";
            // 
            // lblCreationDateValue
            // 
            lblCreationDateValue.AccessibleName = "lblCreationDateValue";
            lblCreationDateValue.Anchor = AnchorStyles.Left;
            lblCreationDateValue.AutoSize = true;
            lblCreationDateValue.ImeMode = ImeMode.NoControl;
            lblCreationDateValue.Location = new Point(83, 188);
            lblCreationDateValue.Margin = new Padding(0, 3, 0, 3);
            lblCreationDateValue.Name = "lblCreationDateValue";
            lblCreationDateValue.Size = new Size(98, 13);
            lblCreationDateValue.TabIndex = 1;
            lblCreationDateValue.Text = "Date created value";
            // 
            // lblCreationDate
            // 
            lblCreationDate.AccessibleName = "lblCreationDate";
            lblCreationDate.Anchor = AnchorStyles.Right;
            lblCreationDate.AutoSize = true;
            lblCreationDate.ImeMode = ImeMode.NoControl;
            lblCreationDate.Location = new Point(36, 188);
            lblCreationDate.Margin = new Padding(0, 3, 0, 3);
            lblCreationDate.Name = "lblCreationDate";
            lblCreationDate.Size = new Size(47, 13);
            lblCreationDate.TabIndex = 0;
            lblCreationDate.Text = "Created:";
            // 
            // lblDateModifiedValue
            // 
            lblDateModifiedValue.AccessibleName = "lblDateModifiedValue";
            lblDateModifiedValue.Anchor = AnchorStyles.Left;
            lblDateModifiedValue.AutoSize = true;
            lblDateModifiedValue.Location = new Point(83, 226);
            lblDateModifiedValue.Margin = new Padding(0, 3, 0, 3);
            lblDateModifiedValue.Name = "lblDateModifiedValue";
            lblDateModifiedValue.Size = new Size(101, 13);
            lblDateModifiedValue.TabIndex = 1;
            lblDateModifiedValue.Text = "Date modified value";
            // 
            // lblDateModified
            // 
            lblDateModified.AccessibleName = "lblDateModified";
            lblDateModified.Anchor = AnchorStyles.Right;
            lblDateModified.AutoSize = true;
            lblDateModified.Location = new Point(33, 226);
            lblDateModified.Margin = new Padding(0, 3, 0, 3);
            lblDateModified.Name = "lblDateModified";
            lblDateModified.Size = new Size(50, 13);
            lblDateModified.TabIndex = 0;
            lblDateModified.Text = "Modified:";
            // 
            // lblOwnerValue
            // 
            lblOwnerValue.AccessibleName = "lblOwnerValue";
            lblOwnerValue.Anchor = AnchorStyles.Left;
            lblOwnerValue.AutoSize = true;
            lblOwnerValue.ImeMode = ImeMode.NoControl;
            lblOwnerValue.Location = new Point(83, 207);
            lblOwnerValue.Margin = new Padding(0, 3, 0, 3);
            lblOwnerValue.Name = "lblOwnerValue";
            lblOwnerValue.Size = new Size(70, 13);
            lblOwnerValue.TabIndex = 1;
            lblOwnerValue.Text = "Creator value";
            lblOwnerValue.UseMnemonic = false;
            // 
            // lblOwner
            // 
            lblOwner.AccessibleName = "lblOwner";
            lblOwner.Anchor = AnchorStyles.Right;
            lblOwner.AutoSize = true;
            lblOwner.ImeMode = ImeMode.NoControl;
            lblOwner.Location = new Point(39, 207);
            lblOwner.Margin = new Padding(0, 3, 0, 3);
            lblOwner.Name = "lblOwner";
            lblOwner.Size = new Size(44, 13);
            lblOwner.TabIndex = 0;
            lblOwner.Text = "Creator:";
            // 
            // lblLastContributorValue
            // 
            lblLastContributorValue.AccessibleName = "lblLastContributorValue";
            lblLastContributorValue.AutoSize = true;
            lblLastContributorValue.Location = new Point(83, 245);
            lblLastContributorValue.Margin = new Padding(0, 3, 0, 3);
            lblLastContributorValue.Name = "lblLastContributorValue";
            lblLastContributorValue.Size = new Size(109, 13);
            lblLastContributorValue.TabIndex = 1;
            lblLastContributorValue.Text = "Last contributor value";
            lblLastContributorValue.UseMnemonic = false;
            // 
            // lblLastContributor
            // 
            lblLastContributor.AccessibleName = "lblLastContributor";
            lblLastContributor.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblLastContributor.AutoSize = true;
            lblLastContributor.Location = new Point(0, 245);
            lblLastContributor.Margin = new Padding(0, 3, 0, 3);
            lblLastContributor.Name = "lblLastContributor";
            lblLastContributor.Size = new Size(83, 13);
            lblLastContributor.TabIndex = 0;
            lblLastContributor.Text = "Last contributor:";
            // 
            // lblFileSizeValue
            // 
            lblFileSizeValue.AccessibleName = "lblFileSizeValue";
            lblFileSizeValue.Anchor = AnchorStyles.Left;
            lblFileSizeValue.AutoSize = true;
            lblFileSizeValue.Location = new Point(83, 140);
            lblFileSizeValue.Margin = new Padding(0, 3, 0, 3);
            lblFileSizeValue.Name = "lblFileSizeValue";
            lblFileSizeValue.Size = new Size(73, 13);
            lblFileSizeValue.TabIndex = 1;
            lblFileSizeValue.Text = "File size value";
            // 
            // lblFileSize
            // 
            lblFileSize.AccessibleName = "lblFileSize";
            lblFileSize.Anchor = AnchorStyles.Right;
            lblFileSize.AutoSize = true;
            lblFileSize.Location = new Point(50, 140);
            lblFileSize.Margin = new Padding(0, 3, 0, 3);
            lblFileSize.Name = "lblFileSize";
            lblFileSize.Size = new Size(33, 13);
            lblFileSize.TabIndex = 0;
            lblFileSize.Text = "Size: ";
            // 
            // lblFileVersionValue
            // 
            lblFileVersionValue.AccessibleName = "lblFileVersionValue";
            lblFileVersionValue.Anchor = AnchorStyles.Left;
            lblFileVersionValue.AutoSize = true;
            lblFileVersionValue.Location = new Point(83, 159);
            lblFileVersionValue.Margin = new Padding(0, 3, 0, 3);
            lblFileVersionValue.Name = "lblFileVersionValue";
            lblFileVersionValue.Size = new Size(89, 13);
            lblFileVersionValue.TabIndex = 1;
            lblFileVersionValue.Text = "File version value";
            // 
            // lblFileVersion
            // 
            lblFileVersion.AccessibleName = "lblFileVersion";
            lblFileVersion.Anchor = AnchorStyles.Right;
            lblFileVersion.AutoSize = true;
            lblFileVersion.Location = new Point(35, 159);
            lblFileVersion.Margin = new Padding(0, 3, 0, 3);
            lblFileVersion.Name = "lblFileVersion";
            lblFileVersion.Size = new Size(48, 13);
            lblFileVersion.TabIndex = 0;
            lblFileVersion.Text = "Version: ";
            // 
            // lblShortcutPathValue
            // 
            lblShortcutPathValue.AccessibleName = "lblShortcutPathValue";
            lblShortcutPathValue.Anchor = AnchorStyles.Left;
            lblShortcutPathValue.AutoEllipsis = true;
            lblShortcutPathValue.AutoSize = true;
            lblShortcutPathValue.Location = new Point(0, 3);
            lblShortcutPathValue.Margin = new Padding(0, 3, 0, 3);
            lblShortcutPathValue.Name = "lblShortcutPathValue";
            lblShortcutPathValue.Size = new Size(96, 13);
            lblShortcutPathValue.TabIndex = 1;
            lblShortcutPathValue.Text = "ShortcutPathValue";
            // 
            // lblShortcutPath
            // 
            lblShortcutPath.AccessibleName = "lblShortcutPath";
            lblShortcutPath.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblShortcutPath.AutoSize = true;
            lblShortcutPath.Location = new Point(39, 118);
            lblShortcutPath.Margin = new Padding(0, 3, 0, 3);
            lblShortcutPath.Name = "lblShortcutPath";
            lblShortcutPath.Size = new Size(44, 13);
            lblShortcutPath.TabIndex = 0;
            lblShortcutPath.Text = "Target: ";
            // 
            // lblShortcutTypeValue
            // 
            lblShortcutTypeValue.AccessibleName = "lblShortcutTypeValue";
            lblShortcutTypeValue.Anchor = AnchorStyles.Left;
            lblShortcutTypeValue.AutoSize = true;
            lblShortcutTypeValue.ImeMode = ImeMode.NoControl;
            lblShortcutTypeValue.Location = new Point(83, 99);
            lblShortcutTypeValue.Margin = new Padding(0, 3, 0, 3);
            lblShortcutTypeValue.Name = "lblShortcutTypeValue";
            lblShortcutTypeValue.Size = new Size(90, 13);
            lblShortcutTypeValue.TabIndex = 1;
            lblShortcutTypeValue.Text = "Target type value";
            lblShortcutTypeValue.UseMnemonic = false;
            // 
            // lblShortcutType
            // 
            lblShortcutType.AccessibleName = "lblShortcutType";
            lblShortcutType.Anchor = AnchorStyles.Right;
            lblShortcutType.AutoSize = true;
            lblShortcutType.ImeMode = ImeMode.NoControl;
            lblShortcutType.Location = new Point(19, 99);
            lblShortcutType.Margin = new Padding(0, 3, 0, 3);
            lblShortcutType.Name = "lblShortcutType";
            lblShortcutType.Size = new Size(64, 13);
            lblShortcutType.TabIndex = 0;
            lblShortcutType.Text = "Target type:";
            // 
            // flpShortcutPathValue
            // 
            flpShortcutPathValue.AccessibleName = "flpShortcutPathValue";
            flpShortcutPathValue.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            flpShortcutPathValue.AutoSize = true;
            flpShortcutPathValue.Controls.Add(lblShortcutPathValue);
            flpShortcutPathValue.Location = new Point(0, 0);
            flpShortcutPathValue.Margin = new Padding(0);
            flpShortcutPathValue.MaximumSize = new Size(249, 0);
            flpShortcutPathValue.Name = "flpShortcutPathValue";
            flpShortcutPathValue.Size = new Size(96, 22);
            flpShortcutPathValue.TabIndex = 3;
            // 
            // tlpMain
            // 
            tlpMain.AccessibleName = "tlpMain";
            tlpMain.AutoSize = true;
            tlpMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpMain.ColumnCount = 2;
            tlpMain.ColumnStyles.Add(new ColumnStyle());
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpMain.Controls.Add(tlpShortcutPathValue, 1, 3);
            tlpMain.Controls.Add(lblLastContributorValue, 1, 10);
            tlpMain.Controls.Add(lblDateModifiedValue, 1, 9);
            tlpMain.Controls.Add(lblLastContributor, 0, 10);
            tlpMain.Controls.Add(lblOwnerValue, 1, 8);
            tlpMain.Controls.Add(lblDateModified, 0, 9);
            tlpMain.Controls.Add(lblCreationDateValue, 1, 7);
            tlpMain.Controls.Add(lblOwner, 0, 8);
            tlpMain.Controls.Add(lblFileVersionValue, 1, 5);
            tlpMain.Controls.Add(lblCreationDate, 0, 7);
            tlpMain.Controls.Add(lblFileSizeValue, 1, 4);
            tlpMain.Controls.Add(lblFileVersion, 0, 5);
            tlpMain.Controls.Add(lblFileSize, 0, 4);
            tlpMain.Controls.Add(lblShortcutTypeValue, 1, 2);
            tlpMain.Controls.Add(lblShortcutPath, 0, 3);
            tlpMain.Controls.Add(lblTypeValue, 1, 1);
            tlpMain.Controls.Add(lblShortcutType, 0, 2);
            tlpMain.Controls.Add(panHeader, 0, 0);
            tlpMain.Controls.Add(lblType, 0, 1);
            tlpMain.Dock = DockStyle.Fill;
            tlpMain.Location = new Point(0, 0);
            tlpMain.Margin = new Padding(0);
            tlpMain.Name = "tlpMain";
            tlpMain.RowCount = 11;
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.Size = new Size(338, 261);
            tlpMain.TabIndex = 27;
            // 
            // tlpShortcutPathValue
            // 
            tlpShortcutPathValue.AccessibleName = "tlpShortcutPathValue";
            tlpShortcutPathValue.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tlpShortcutPathValue.AutoSize = true;
            tlpShortcutPathValue.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpShortcutPathValue.ColumnCount = 2;
            tlpShortcutPathValue.ColumnStyles.Add(new ColumnStyle());
            tlpShortcutPathValue.ColumnStyles.Add(new ColumnStyle());
            tlpShortcutPathValue.Controls.Add(btnChangeShortcutPath, 1, 0);
            tlpShortcutPathValue.Controls.Add(flpShortcutPathValue, 0, 0);
            tlpShortcutPathValue.Location = new Point(83, 115);
            tlpShortcutPathValue.Margin = new Padding(0);
            tlpShortcutPathValue.Name = "tlpShortcutPathValue";
            tlpShortcutPathValue.RowCount = 1;
            tlpShortcutPathValue.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpShortcutPathValue.Size = new Size(255, 22);
            tlpShortcutPathValue.TabIndex = 28;
            // 
            // btnChangeShortcutPath
            // 
            btnChangeShortcutPath.AccessibleName = "btnChangeShortcutPath";
            btnChangeShortcutPath.ActionType = default(CommonActionType);
            btnChangeShortcutPath.Anchor = AnchorStyles.Left;
            btnChangeShortcutPath.Location = new Point(99, 0);
            btnChangeShortcutPath.Margin = new Padding(3, 0, 0, 0);
            btnChangeShortcutPath.Name = "btnChangeShortcutPath";
            btnChangeShortcutPath.Padding = new Padding(3);
            btnChangeShortcutPath.Size = new Size(22, 22);
            btnChangeShortcutPath.SizeMode = PictureBoxSizeMode.AutoSize;
            btnChangeShortcutPath.TabIndex = 2;
            btnChangeShortcutPath.TabStop = false;
            btnChangeShortcutPath.ToolTipDuration = 1500;
            btnChangeShortcutPath.Click += btnChangeShortcutPath_Click;
            // 
            // AboutControl
            // 
            AccessibleName = "AboutControl";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tlpMain);
            Name = "AboutControl";
            Size = new Size(338, 261);
            Resize += AboutControl_Resize;
            panHeader.ResumeLayout(false);
            panHeader.PerformLayout();
            ((ISupportInitialize)pbType).EndInit();
            flpShortcutPathValue.ResumeLayout(false);
            flpShortcutPathValue.PerformLayout();
            tlpMain.ResumeLayout(false);
            tlpMain.PerformLayout();
            tlpShortcutPathValue.ResumeLayout(false);
            tlpShortcutPathValue.PerformLayout();
            ((ISupportInitialize)btnChangeShortcutPath).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
