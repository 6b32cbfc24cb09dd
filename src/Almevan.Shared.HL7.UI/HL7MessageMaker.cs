/*
 * Hosts the message maker: a left panel for the trigger event list, a fill panel for the messages
 * and a bottom panel for the message flows, each filled by a control that the presenter requests
 * through a Show method. The same window serves either with the File menu (browse profiles, save
 * results, quit) or as a step with an OK button and a header, and the presenter picks between them
 * through ShowMenu, ShowOKButton and SetWindowText. Menu items and the OK button only raise
 * events; the presenter does the work.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// HL7 message maker window: the trigger events of the specification, the messages made and their flows,
    /// a menu (browse profiles, save results, quit) or, as a wizard step, an OK button.
    /// </summary>
    public class HL7MessageMaker : BaseForm, IHL7MessageMakerView
    {
        #region Members

        private readonly HL7MessageMakerPresenter _presenter;
        private readonly MenuStrip _menu;
        private readonly Label _lblHeader;
        private readonly Panel _panTriggerEvents;
        private readonly Panel _panMessages;
        private readonly Panel _panMessageFlows;
        private readonly Button _btnOK;

        #endregion

        #region Events

        public event EventHandler<EventArgs> MessageMaker_Quit_Clicked;
        public event EventHandler<EventArgs> SaveResults_Clicked;
        public event EventHandler<EventArgs> BrowseProfiles_Clicked;
        public event EventHandler<EventArgs> OK_Clicked;

        #endregion

        #region Constructors

        public HL7MessageMaker(HL7MessageMakerPresenter presenter)
        {
            _presenter = presenter;
            Size = new System.Drawing.Size(1024, 768);

            _menu = new MenuStrip { Dock = DockStyle.Top };
            var mnuFile = new ToolStripMenuItem("File");
            mnuFile.DropDownItems.Add("Browse profiles...", null, (sender, e) => BrowseProfiles_Clicked?.Invoke(this, EventArgs.Empty));
            mnuFile.DropDownItems.Add("Save results...", null, (sender, e) => SaveResults_Clicked?.Invoke(this, EventArgs.Empty));
            mnuFile.DropDownItems.Add("Quit", null, (sender, e) => MessageMaker_Quit_Clicked?.Invoke(this, EventArgs.Empty));
            _menu.Items.Add(mnuFile);

            // Hidden until SetWindowText receives a non-empty header.
            _lblHeader = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 24, Visible = false };
            _panTriggerEvents = new Panel { Dock = DockStyle.Left, Width = 300 };
            _panMessageFlows = new Panel { Dock = DockStyle.Bottom, Height = 200 };
            _panMessages = new Panel { Dock = DockStyle.Fill };

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            // Hidden until ShowOKButton asks for it; the menu stays visible until ShowMenu(false).
            _btnOK = new Button { Text = "OK", Visible = false };
            _btnOK.Click += (sender, e) => OK_Clicked?.Invoke(this, EventArgs.Empty);
            buttons.Controls.Add(_btnOK);

            // The fill panel is added first and the menu last, so the menu takes the top edge, the
            // header sits below it, and the messages panel gets the space the other panels leave.
            Controls.Add(_panMessages);
            Controls.Add(_panMessageFlows);
            Controls.Add(_panTriggerEvents);
            Controls.Add(buttons);
            Controls.Add(_lblHeader);
            Controls.Add(_menu);
            // Registers the strip as the form's main menu so keyboard menu access goes to it.
            MainMenuStrip = _menu;

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// These auto-properties only hold state for the presenter; nothing in this form reads them
        /// or shows them.
        /// </summary>
        public bool IsMessageListChanged { get; set; }

        public LibraryDocument SpecificationDocument { get; set; }

        public SpecificationDefinition SpecificationDefinition { get; set; }

        public HL7MessageMakerModel MessageModel { get; set; }

        public bool EnableOKButton
        {
            get { return _btnOK.Enabled; }
            set { _btnOK.Enabled = value; }
        }

        #endregion

        #region Methods

        public void CloseMessageMaker()
        {
            Close();
        }

        public void ShowMenu(bool show)
        {
            _menu.Visible = show;
        }

        public void ShowOKButton(bool show, string text)
        {
            _btnOK.Visible = show;
            // A null or empty text keeps the button's current caption, so ShowOKButton(true, null)
            // just shows it.
            if (!string.IsNullOrEmpty(text))
            {
                _btnOK.Text = text;
            }
        }

        public void SetWindowText(string windowTitle, string headerText)
        {
            Text = windowTitle;
            _lblHeader.Text = headerText;
            // The header shows only when it has text, so an empty string hides it again.
            _lblHeader.Visible = !string.IsNullOrEmpty(headerText);
        }

        public TriggerEventListControlPresenter ShowTriggerEventListControl()
        {
            // Each Show method lets NavigationManager build the child control with this form as
            // its owner and returns that control's presenter, whose control then arrives through
            // one of the Add methods.
            return NavigationManager.Instance.ShowTriggerEventListControl(this);
        }

        public LogMessageListControlPresenter ShowLogMessageListControl()
        {
            return NavigationManager.Instance.ShowLogMessageListControl(this);
        }

        public MessageFlowsPresenter ShowMessageFlowsControl()
        {
            return NavigationManager.Instance.ShowMessageFlowsControl(this);
        }

        public HL7MessageEditorPresenter ShowHL7MessageEditor(HL7MessageEditorModel data)
        {
            return NavigationManager.Instance.ShowHL7MessageEditor(this, data);
        }

        /// <summary>
        /// Shows the trigger event list in the window.
        /// </summary>
        public void AddControlTriggerEventList(Control control)
        {
            AddControl(_panTriggerEvents, control);
        }

        /// <summary>
        /// Shows the message list in the window.
        /// </summary>
        public void AddControlToMessages(Control control)
        {
            AddControl(_panMessages, control);
        }

        /// <summary>
        /// Shows the message flows in the window.
        /// </summary>
        public void AddMessageFlowControl(Control control)
        {
            AddControl(_panMessageFlows, control);
        }

        #endregion

        #region Private methods

        private static void AddControl(Panel panel, Control control)
        {
            // The panel is cleared first, so each Add call replaces the previous control instead
            // of stacking a second one.
            control.Dock = DockStyle.Fill;
            panel.Controls.Clear();
            panel.Controls.Add(control);
        }

        #endregion
    }
}
