using System;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// A path box with a browse button that opens a file (or folder) dialog.
    /// </summary>
    public class BrowseFileControl : BaseControl
    {
        #region Member Variables
        private readonly TableLayoutPanel _tlpMain;
        private readonly TextBox _txtPath;
        private readonly CommonActionButton _btnBrowse;
        #endregion

        #region Events

        /// <summary>
        /// Raised when the path changed (the binding of <see cref="Path"/> listens to it).
        /// </summary>
        public event EventHandler PathChanged;

        #endregion

        #region Constructor

        public BrowseFileControl()
        {
            _txtPath = new TextBox { Dock = DockStyle.Fill, Margin = new Padding(0, 3, 3, 0) };
            _txtPath.TextChanged += TxtPath_TextChanged;
            _btnBrowse = new CommonActionButton { SizeMode = PictureBoxSizeMode.AutoSize, Anchor = AnchorStyles.Left };
            _btnBrowse.Click += BtnBrowse_Click;

            _tlpMain = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1, AutoSize = true, Margin = new Padding(0) };
            _tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _tlpMain.Controls.Add(_txtPath, 0, 0);
            _tlpMain.Controls.Add(_btnBrowse, 1, 0);
            Controls.Add(_tlpMain);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the path.
        /// </summary>
        public string Path
        {
            get { return _txtPath.Text; }
            set { _txtPath.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets/sets what is browsed: a file (default) or a folder.
        /// </summary>
        public BrowseFileType BrowseFileType { get; set; }

        /// <summary>
        /// Gets/sets the title of the dialog.
        /// </summary>
        public string BrowserTitle { get; set; }

        /// <summary>
        /// Gets/sets the filter of the file dialog ("Text files|*.txt").
        /// </summary>
        public string BrowserFilter { get; set; }

        /// <summary>
        /// Gets/sets the default extension of the file dialog.
        /// </summary>
        public string BrowserExtension { get; set; }

        #endregion

        #region Event Handlers

        private void TxtPath_TextChanged(object sender, EventArgs e)
        {
            PathChanged?.Invoke(this, EventArgs.Empty);
        }

        private void BtnBrowse_Click(object sender, EventArgs e)
        {
            if (BrowseFileType == BrowseFileType.Folder)
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog { Description = BrowserTitle ?? string.Empty, SelectedPath = Path })
                {
                    if (dialog.ShowDialog(TopForm) == DialogResult.OK)
                    {
                        Path = dialog.SelectedPath;
                    }
                }
                return;
            }

            using (OpenFileDialog dialog = new OpenFileDialog { Title = BrowserTitle ?? string.Empty, Filter = BrowserFilter ?? string.Empty, DefaultExt = BrowserExtension ?? string.Empty, FileName = Path })
            {
                if (dialog.ShowDialog(TopForm) == DialogResult.OK)
                {
                    Path = dialog.FileName;
                }
            }
        }

        #endregion
    }
}
