/*
 * Builds in code the dialog content for editing and running a JsScript. A header holds the name,
 * the description and an optional group. Below it, a split holds the code editor area on top, and
 * the test data, results and log tabs with an Execute button underneath. Setting JsScript rebinds
 * the text boxes to the script. Execute raises Execute_Clicked, and results come back through
 * ResetExecution, AppendCallback and AppendLog. The code editor, connection editor and snippet
 * manager are opened through NavigationManager.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Editor and debugger of a JavaScript rule: name, description (and group), the script in the code editor,
    /// the test data it runs on, and the results (callbacks) and log of a run.
    /// </summary>
    public class JavascriptDebuggerControl : GenericDialogControl, IJavascriptDebuggerControlView
    {
        #region Member Variables
        private readonly JavascriptDebuggerControlPresenter _presenter;
        /// <summary>
        /// Backing field of JsScript; Execute raises nothing while it is null.
        /// </summary>
        private JsScript _jsScript;
        private TableLayoutPanel tlpHeader;
        private TextBox txtName;
        private TextBox txtDescription;
        private Label lblGroupName;
        private TextBox txtGroupName;
        private SplitContainer splMain;
        private Panel panEditor;
        private TabControl tabOutput;
        private TextBox txtTestData;
        private TextBox txtCallback;
        private TextBox txtLog;
        private Button btnExecute;
        #endregion

        #region Events

        public event EventHandler<ObjectEventArgs<JsScript>> Execute_Clicked;

        #endregion

        #region Constructor

        public JavascriptDebuggerControl(JavascriptDebuggerControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the script edited.
        /// </summary>
        public JsScript JsScript
        {
            get
            {
                return _jsScript;
            }
            set
            {
                _jsScript = value;
                // All four bindings are cleared before rebinding, so no box stays bound to the
                // previous script. Setting null leaves them unbound but keeps the last ReadOnly
                // flags.
                txtName.DataBindings.Clear();
                txtDescription.DataBindings.Clear();
                txtGroupName.DataBindings.Clear();
                txtTestData.DataBindings.Clear();
                if (value != null)
                {
                    txtName.DataBindings.Add("Text", value, "Name", false, DataSourceUpdateMode.OnPropertyChanged);
                    txtDescription.DataBindings.Add("Text", value, "Description", false, DataSourceUpdateMode.OnPropertyChanged);
                    txtGroupName.DataBindings.Add("Text", value, "GroupName", false, DataSourceUpdateMode.OnPropertyChanged);
                    txtTestData.DataBindings.Add("Text", value, "TestData", false, DataSourceUpdateMode.OnPropertyChanged);
                    // Only the three header boxes take the read-only flag; test data stays
                    // editable.
                    bool readOnly = value.IsReadOnly;
                    txtName.ReadOnly = readOnly;
                    txtDescription.ReadOnly = readOnly;
                    txtGroupName.ReadOnly = readOnly;
                }
            }
        }

        #endregion

        #region Methods

        public JavascriptEditorControlPresenter ShowJavascriptEditorControl()
        {
            // NavigationManager creates the editor and passes it to this callback, which fills
            // panEditor with it. The returned presenter lets the caller drive the editor.
            return NavigationManager.Instance.ShowJavascriptEditorControl(control =>
            {
                control.Dock = DockStyle.Fill;
                panEditor.Controls.Add(control);
            });
        }

        public NetworkConnectionEditorPresenter ShowNetworkConnectionEditor(string selectedConnectionId)
        {
            // The connection editor opens over TopForm with the given connection id selected.
            return NavigationManager.Instance.ShowNetworkConnectionEditor(TopForm, selectedConnectionId);
        }

        public JavascriptSnippetManagerControlPresenter ShowJavascriptSnippetManagerControl()
        {
            return NavigationManager.Instance.ShowJavascriptSnippetManagerControl(TopForm);
        }

        /// <summary>
        /// Clear the results and the log of the previous run.
        /// </summary>
        public void ResetExecution()
        {
            txtCallback.Clear();
            txtLog.Clear();
        }

        public void AppendCallback(string result)
        {
            // A null result is written as an empty line, and each call adds exactly one line.
            txtCallback.AppendText((result ?? string.Empty) + Environment.NewLine);
            // Index 1 is the Results page because of the order in which InitializeControls adds
            // the pages (Test data, Results, Log). Reordering them would change which tab is
            // brought up.
            tabOutput.SelectedTab = tabOutput.TabPages[1];
        }

        public void AppendLog(string log)
        {
            // Unlike AppendCallback, this does not switch tabs.
            txtLog.AppendText((log ?? string.Empty) + Environment.NewLine);
        }

        /// <summary>
        /// Show the group of the script (rules grouped by group).
        /// </summary>
        public void ShowGroupTextBox()
        {
            lblGroupName.Visible = true;
            txtGroupName.Visible = true;
        }

        private void InitializeControls()
        {
            tlpHeader = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Name = "tlpHeader" };
            // The first column fits the labels; the second takes all remaining width for the text
            // boxes.
            tlpHeader.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            txtName = new TextBox { Dock = DockStyle.Fill, Name = "txtName" };
            txtDescription = new TextBox { Dock = DockStyle.Fill, Name = "txtDescription" };
            // The group label and box start hidden until ShowGroupTextBox reveals them.
            lblGroupName = new Label { Text = "Group:", AutoSize = true, Anchor = AnchorStyles.Left, Visible = false, Name = "lblGroupName" };
            txtGroupName = new TextBox { Dock = DockStyle.Fill, Visible = false, Name = "txtGroupName" };
            tlpHeader.Controls.Add(new Label { Text = "Name:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            tlpHeader.Controls.Add(txtName, 1, 0);
            tlpHeader.Controls.Add(new Label { Text = "Description:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            tlpHeader.Controls.Add(txtDescription, 1, 1);
            tlpHeader.Controls.Add(lblGroupName, 0, 2);
            tlpHeader.Controls.Add(txtGroupName, 1, 2);

            panEditor = new Panel { Dock = DockStyle.Fill, Name = "panEditor" };

            txtTestData = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, Name = "txtTestData" };
            txtCallback = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, BackColor = Color.White, Name = "txtCallback" };
            txtLog = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, BackColor = Color.White, Name = "txtLog" };
            tabOutput = new TabControl { Dock = DockStyle.Fill, Name = "tabOutput" };
            tabOutput.Controls.Add(CreatePage("Test data", txtTestData));
            tabOutput.Controls.Add(CreatePage("Results", txtCallback));
            tabOutput.Controls.Add(CreatePage("Log", txtLog));
            // The test data page is shown first.
            tabOutput.SelectedIndex = 0;

            btnExecute = new Button { Text = "Execute", Name = "btnExecute", Dock = DockStyle.Bottom, Height = 28, ButtonStyle = ButtonStyle.Highlight };
            btnExecute.Click += btnExecute_Click;

            splMain = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, Name = "splMain" };
            splMain.Panel1.Controls.Add(panEditor);
            splMain.Panel2.Controls.Add(tabOutput);
            // The button is added last, so it is docked first at the bottom and the fill-docked
            // tab control takes the rest of the panel.
            splMain.Panel2.Controls.Add(btnExecute);

            BackColor = Color.White;
            Controls.Add(splMain);
            // Added after splMain, the header is docked first, taking the top while the split
            // fills what is left.
            Controls.Add(tlpHeader);
            MinimumSize = new Size(500, 400);
            Name = "JavascriptDebuggerControl";
        }

        private static TabPage CreatePage(string text, Control content)
        {
            TabPage page = new TabPage { Text = text, Displayed = true };
            page.Controls.Add(content);
            return page;
        }

        #endregion

        #region Event Handlers

        private void btnExecute_Click(object sender, EventArgs e)
        {
            // With no script loaded the click does nothing.
            if (_jsScript != null)
            {
                Execute_Clicked?.Invoke(this, new ObjectEventArgs<JsScript>(_jsScript));
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Detaches this view from its presenter; the null check skips the call when no
                    // presenter was given.
                    _presenter?.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
