/*
 * Provides a Windows Forms options panel for the default HL7 parser encoding and the custom
 * message-beginning, message-ending and segment-ending delimiters. The control is bound to a
 * MessageDelimitersOptionModel supplied through the MessageDelimitersOption property. Its controls
 * write edits into that model, and the model's PropertyChanged notifications are re-raised through
 * this control's own event. Each delimiter's text box and option checkboxes sit in a panel whose
 * visibility follows that delimiter's "Use a custom ..." checkbox. The presenter receives the view
 * when the control is built and releases it on dispose.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Resource = Almevan.Shared.HL7.UI.Resources.Resource;

namespace Almevan.Shared.HL7.UI
{
    public class MessageDelimitersOptionControl : BaseControl, IMessageDelimitersOptionControlView
    {
        /// <summary>
        /// Set once in the constructor; Dispose uses it to unregister this view.
        /// </summary>
        private readonly MessageDelimitersOptionControlPresenter _presenter;
        /// <summary>
        /// Backing field for MessageDelimitersOption. While it is non-null, this control is
        /// subscribed to its PropertyChanged event.
        /// </summary>
        private MessageDelimitersOptionModel _messageDelimitersOption;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtMessageBeginningDelimiter;
        private System.Windows.Forms.CheckBox chkUseMessageEndingDelimiter;
        private System.Windows.Forms.CheckBox chkLineEndingSegmentEndingDelimiter;
        private System.Windows.Forms.TextBox txtMessageEndingDelimiter;
        private System.Windows.Forms.CheckBox chkUseRegexMessageBeginningDelimiter;
        private System.Windows.Forms.CheckBox chkUseRegexSegmentEndingDelimiter;
        private System.Windows.Forms.CheckBox chkLineBeginningMessageEndingDelimiter;
        private System.Windows.Forms.TextBox txtSegmentEndingDelimiter;
        private System.Windows.Forms.CheckBox chkLineBeginningMessageBeginningDelimiter;
        private System.Windows.Forms.CheckBox chkUseMessageBeginningDelimiter;
        private System.Windows.Forms.CheckBox chkUseRegexMessageEndingDelimiter;
        private System.Windows.Forms.CheckBox chkUseSegmentEndingDelimiter;
        private System.Windows.Forms.TableLayoutPanel tlpMessageBeginningDelimiter;
        private System.Windows.Forms.TableLayoutPanel tlpMessageEndingDelimiter;
        private System.Windows.Forms.TableLayoutPanel tlpSegmentEndingDelimiter;
        private System.Windows.Forms.Label lblEncoding;
        private Almevan.Shared.UI.EncodingComboBox cboHL7ParserDefaultEncoding;
        private System.Windows.Forms.Label lblDelimiters;
        private Almevan.Shared.UI.LinkLabel lnkEncodingList;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;

        /// <summary>
        /// Re-raises the bound model's PropertyChanged notifications with the model as sender, so
        /// listeners do not need to subscribe to each new model themselves.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> MessageDelimitersOption_PropertyChanged;

        /// <summary>
        /// Order matters here: the designer controls must exist before InitializeDisplay fills the
        /// encoding combo. Registration with the presenter comes last, so the presenter sees a
        /// fully built view.
        /// </summary>
        public MessageDelimitersOptionControl(MessageDelimitersOptionControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            InitializeDisplay();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        /// <summary>
        /// Relays a change from the current model outward. It passes the original sender and
        /// arguments through unchanged.
        /// </summary>
        private void messageDelimitersOption_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnMessageDelimitersOption_PropertyChanged(sender, e);
        }

        private void linkEncodings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Hands a fixed web address to Process.Start, which opens it with the system's default
            // handler.
            Process.Start("https://docs.microsoft.com/en-us/dotnet/api/system.text.encoding?view=netframework-3.5#remarks");
        }

        public MessageDelimitersOptionModel MessageDelimitersOption
        {
            get => _messageDelimitersOption;
            // Swaps the model in a fixed order. First it detaches from the old model so that model
            // stops raising events into this control. Then it rebinds the controls. Last it
            // subscribes to the new model. Assigning null clears all bindings and leaves nothing
            // subscribed.
            set
            {
                if (_messageDelimitersOption != null)
                {
                    _messageDelimitersOption.PropertyChanged -= messageDelimitersOption_PropertyChanged;
                }

                _messageDelimitersOption = value;
                ResetMessageDelimiterOptionBindings();

                if (_messageDelimitersOption != null)
                {
                    _messageDelimitersOption.PropertyChanged += messageDelimitersOption_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// The null-conditional invoke makes this a no-op when nothing is listening.
        /// </summary>
        protected void OnMessageDelimitersOption_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MessageDelimitersOption_PropertyChanged?.Invoke(sender, e);
        }

        private void InitializeDisplay()
        {
            // A failure to fill the encoding list is logged instead of thrown, so the control
            // still finishes construction.
            try
            {
                cboHL7ParserDefaultEncoding.InitializeComponent(addDefaultSystemEncodingItem: false, sortEncoding: false);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Removes every binding the reset method creates, including the three panels' Visible
        /// bindings. Re-adding a binding for a property that is already bound throws in Windows
        /// Forms, so this must run before any rebind.
        /// </summary>
        private void ClearMessageDelimiterOptionBindings()
        {
            cboHL7ParserDefaultEncoding.DataBindings.Clear();

            chkUseMessageBeginningDelimiter.DataBindings.Clear();
            txtMessageBeginningDelimiter.DataBindings.Clear();
            chkLineBeginningMessageBeginningDelimiter.DataBindings.Clear();
            chkUseRegexMessageBeginningDelimiter.DataBindings.Clear();
            tlpMessageBeginningDelimiter.DataBindings.Clear();

            chkUseMessageEndingDelimiter.DataBindings.Clear();
            txtMessageEndingDelimiter.DataBindings.Clear();
            chkLineBeginningMessageEndingDelimiter.DataBindings.Clear();
            chkUseRegexMessageEndingDelimiter.DataBindings.Clear();
            tlpMessageEndingDelimiter.DataBindings.Clear();

            chkUseSegmentEndingDelimiter.DataBindings.Clear();
            txtSegmentEndingDelimiter.DataBindings.Clear();
            chkLineEndingSegmentEndingDelimiter.DataBindings.Clear();
            chkUseRegexSegmentEndingDelimiter.DataBindings.Clear();
            tlpSegmentEndingDelimiter.DataBindings.Clear();
        }

        /// <summary>
        /// Rebuilds all bindings against the current model. Checkboxes and the encoding combo use
        /// OnPropertyChanged, so each click reaches the model at once. Text boxes use OnValidation,
        /// so typed delimiters are written only when the box validates, typically on leaving it.
        /// With no model, the controls stay unbound.
        /// </summary>
        private void ResetMessageDelimiterOptionBindings()
        {
            ClearMessageDelimiterOptionBindings();

            if (MessageDelimitersOption != null)
            {

                cboHL7ParserDefaultEncoding.DataBindings.Add("SelectedEncoding", MessageDelimitersOption,
                    nameof(MessageDelimitersOption.HL7ParserDefaultEncoding), false, DataSourceUpdateMode.OnPropertyChanged);

                chkUseMessageBeginningDelimiter.DataBindings.Add("Checked", MessageDelimitersOption,
                    nameof(MessageDelimitersOption.UseMessageBeginningDelimiter), false, DataSourceUpdateMode.OnPropertyChanged);
                txtMessageBeginningDelimiter.DataBindings.Add("Text", MessageDelimitersOption,
                    nameof(MessageDelimitersOption.MessageBeginningDelimiter), false, DataSourceUpdateMode.OnValidation);
                chkLineBeginningMessageBeginningDelimiter.DataBindings.Add("Checked", MessageDelimitersOption,
                    nameof(MessageDelimitersOption.LineBeginningMessageBeginningDelimiter), false, DataSourceUpdateMode.OnPropertyChanged);
                chkUseRegexMessageBeginningDelimiter.DataBindings.Add("Checked", MessageDelimitersOption,
                    nameof(MessageDelimitersOption.UseRegexMessageBeginningDelimiter), false, DataSourceUpdateMode.OnPropertyChanged);
                // This binding is one-way from the checkbox to the panel (Never), so hiding the
                // panel cannot write back. The checkbox is itself bound to the model, so a model
                // change flows through the checkbox to the panel's visibility. For example,
                // setting UseMessageBeginningDelimiter to false hides the text box and both option
                // checkboxes for that delimiter.
                tlpMessageBeginningDelimiter.DataBindings.Add("Visible",
                    chkUseMessageBeginningDelimiter, "Checked", false, DataSourceUpdateMode.Never);

                chkUseMessageEndingDelimiter.DataBindings.Add("Checked", MessageDelimitersOption,
                    nameof(MessageDelimitersOption.UseMessageEndingDelimiter), false, DataSourceUpdateMode.OnPropertyChanged);
                txtMessageEndingDelimiter.DataBindings.Add("Text", MessageDelimitersOption,
                    nameof(MessageDelimitersOption.MessageEndingDelimiter), false, DataSourceUpdateMode.OnValidation);
                chkLineBeginningMessageEndingDelimiter.DataBindings.Add("Checked", MessageDelimitersOption,
                    nameof(MessageDelimitersOption.LineBeginningMessageEndingDelimiter), false, DataSourceUpdateMode.OnPropertyChanged);
                chkUseRegexMessageEndingDelimiter.DataBindings.Add("Checked", MessageDelimitersOption,
                    nameof(MessageDelimitersOption.UseRegexMessageEndingDelimiter), false, DataSourceUpdateMode.OnPropertyChanged);
                tlpMessageEndingDelimiter.DataBindings.Add("Visible",
                    chkUseMessageEndingDelimiter, "Checked", false, DataSourceUpdateMode.Never);

                chkUseSegmentEndingDelimiter.DataBindings.Add("Checked", MessageDelimitersOption,
                    nameof(MessageDelimitersOption.UseSegmentEndingDelimiter), false, DataSourceUpdateMode.OnPropertyChanged);
                txtSegmentEndingDelimiter.DataBindings.Add("Text", MessageDelimitersOption,
                    nameof(MessageDelimitersOption.SegmentEndingDelimiter), false, DataSourceUpdateMode.OnValidation);
                chkLineEndingSegmentEndingDelimiter.DataBindings.Add("Checked", MessageDelimitersOption,
                    nameof(MessageDelimitersOption.LineEndingSegmentEndingDelimiter), false, DataSourceUpdateMode.OnPropertyChanged);
                chkUseRegexSegmentEndingDelimiter.DataBindings.Add("Checked", MessageDelimitersOption,
                    nameof(MessageDelimitersOption.UseRegexSegmentEndingDelimiter), false, DataSourceUpdateMode.OnPropertyChanged);
                tlpSegmentEndingDelimiter.DataBindings.Add("Visible",
                    chkUseSegmentEndingDelimiter, "Checked", false, DataSourceUpdateMode.Never);
            }
        }

        /// <summary>
        /// Tears down in order: bindings, then the model subscription, then the presenter
        /// registration. Exceptions in that teardown are caught, so the components and the base
        /// class are still disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ClearMessageDelimiterOptionBindings();

                    if (_messageDelimitersOption != null)
                    {
                        _messageDelimitersOption.PropertyChanged -= messageDelimitersOption_PropertyChanged;
                    }

                    _presenter?.UnregisterView();
                }
                catch { }

                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The outer six-row table alternates each "Use a custom ..." checkbox
        /// with its two-row panel. Each panel puts the delimiter text box across both columns in
        /// row 0, and the line-position and regex checkboxes in row 1. This is also where the link
        /// label's click handler is attached.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtMessageBeginningDelimiter = new System.Windows.Forms.TextBox();
            this.chkUseMessageEndingDelimiter = new System.Windows.Forms.CheckBox();
            this.chkLineEndingSegmentEndingDelimiter = new System.Windows.Forms.CheckBox();
            this.txtMessageEndingDelimiter = new System.Windows.Forms.TextBox();
            this.chkUseRegexMessageBeginningDelimiter = new System.Windows.Forms.CheckBox();
            this.chkUseRegexSegmentEndingDelimiter = new System.Windows.Forms.CheckBox();
            this.chkLineBeginningMessageEndingDelimiter = new System.Windows.Forms.CheckBox();
            this.txtSegmentEndingDelimiter = new System.Windows.Forms.TextBox();
            this.chkLineBeginningMessageBeginningDelimiter = new System.Windows.Forms.CheckBox();
            this.chkUseMessageBeginningDelimiter = new System.Windows.Forms.CheckBox();
            this.chkUseRegexMessageEndingDelimiter = new System.Windows.Forms.CheckBox();
            this.chkUseSegmentEndingDelimiter = new System.Windows.Forms.CheckBox();
            this.lblEncoding = new System.Windows.Forms.Label();
            this.cboHL7ParserDefaultEncoding = new Almevan.Shared.UI.EncodingComboBox();
            this.tlpSegmentEndingDelimiter = new System.Windows.Forms.TableLayoutPanel();
            this.lblDelimiters = new System.Windows.Forms.Label();
            this.tlpMessageBeginningDelimiter = new System.Windows.Forms.TableLayoutPanel();
            this.tlpMessageEndingDelimiter = new System.Windows.Forms.TableLayoutPanel();
            this.lnkEncodingList = new Almevan.Shared.UI.LinkLabel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpSegmentEndingDelimiter.SuspendLayout();
            this.tlpMessageBeginningDelimiter.SuspendLayout();
            this.tlpMessageEndingDelimiter.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtMessageBeginningDelimiter
            // 
            this.txtMessageBeginningDelimiter.AccessibleName = "txtMessageBeginningDelimiter";
            this.tlpMessageBeginningDelimiter.SetColumnSpan(this.txtMessageBeginningDelimiter, 2);
            this.txtMessageBeginningDelimiter.Location = new System.Drawing.Point(3, 3);
            this.txtMessageBeginningDelimiter.Name = "txtMessageBeginningDelimiter";
            this.txtMessageBeginningDelimiter.Size = new System.Drawing.Size(467, 20);
            this.txtMessageBeginningDelimiter.TabIndex = 34;
            // 
            // chkUseMessageEndingDelimiter
            // 
            this.chkUseMessageEndingDelimiter.AccessibleName = "chkUseMessageEndingDelimiter";
            this.chkUseMessageEndingDelimiter.AutoSize = true;
            this.chkUseMessageEndingDelimiter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkUseMessageEndingDelimiter.Location = new System.Drawing.Point(3, 96);
            this.chkUseMessageEndingDelimiter.Name = "chkUseMessageEndingDelimiter";
            this.chkUseMessageEndingDelimiter.Size = new System.Drawing.Size(212, 17);
            this.chkUseMessageEndingDelimiter.TabIndex = 37;
            this.chkUseMessageEndingDelimiter.Text = "Use a custom message ending delimiter";
            this.chkUseMessageEndingDelimiter.UseVisualStyleBackColor = true;
            // 
            // chkLineEndingSegmentEndingDelimiter
            // 
            this.chkLineEndingSegmentEndingDelimiter.AccessibleName = "chkLineEndingSegmentEndingDelimiter";
            this.chkLineEndingSegmentEndingDelimiter.AutoSize = true;
            this.chkLineEndingSegmentEndingDelimiter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkLineEndingSegmentEndingDelimiter.Location = new System.Drawing.Point(3, 29);
            this.chkLineEndingSegmentEndingDelimiter.Name = "chkLineEndingSegmentEndingDelimiter";
            this.chkLineEndingSegmentEndingDelimiter.Size = new System.Drawing.Size(76, 17);
            this.chkLineEndingSegmentEndingDelimiter.TabIndex = 44;
            this.chkLineEndingSegmentEndingDelimiter.Text = "End of line";
            this.chkLineEndingSegmentEndingDelimiter.UseVisualStyleBackColor = true;
            // 
            // txtMessageEndingDelimiter
            // 
            this.txtMessageEndingDelimiter.AccessibleName = "txtMessageEndingDelimiter";
            this.tlpMessageEndingDelimiter.SetColumnSpan(this.txtMessageEndingDelimiter, 2);
            this.txtMessageEndingDelimiter.Location = new System.Drawing.Point(3, 3);
            this.txtMessageEndingDelimiter.Name = "txtMessageEndingDelimiter";
            this.txtMessageEndingDelimiter.Size = new System.Drawing.Size(467, 20);
            this.txtMessageEndingDelimiter.TabIndex = 38;
            // 
            // chkUseRegexMessageBeginningDelimiter
            // 
            this.chkUseRegexMessageBeginningDelimiter.AccessibleName = "chkUseRegexMessageBeginningDelimiter";
            this.chkUseRegexMessageBeginningDelimiter.AutoSize = true;
            this.chkUseRegexMessageBeginningDelimiter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkUseRegexMessageBeginningDelimiter.Location = new System.Drawing.Point(113, 29);
            this.chkUseRegexMessageBeginningDelimiter.Name = "chkUseRegexMessageBeginningDelimiter";
            this.chkUseRegexMessageBeginningDelimiter.Size = new System.Drawing.Size(111, 17);
            this.chkUseRegexMessageBeginningDelimiter.TabIndex = 36;
            this.chkUseRegexMessageBeginningDelimiter.Text = "Use custom regex";
            this.chkUseRegexMessageBeginningDelimiter.UseVisualStyleBackColor = true;
            // 
            // chkUseRegexSegmentEndingDelimiter
            // 
            this.chkUseRegexSegmentEndingDelimiter.AccessibleName = "chkUseRegexSegmentEndingDelimiter";
            this.chkUseRegexSegmentEndingDelimiter.AutoSize = true;
            this.chkUseRegexSegmentEndingDelimiter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkUseRegexSegmentEndingDelimiter.Location = new System.Drawing.Point(85, 29);
            this.chkUseRegexSegmentEndingDelimiter.Name = "chkUseRegexSegmentEndingDelimiter";
            this.chkUseRegexSegmentEndingDelimiter.Size = new System.Drawing.Size(111, 17);
            this.chkUseRegexSegmentEndingDelimiter.TabIndex = 43;
            this.chkUseRegexSegmentEndingDelimiter.Text = "Use custom regex";
            this.chkUseRegexSegmentEndingDelimiter.UseVisualStyleBackColor = true;
            // 
            // chkLineBeginningMessageEndingDelimiter
            // 
            this.chkLineBeginningMessageEndingDelimiter.AccessibleName = "chkLineBeginningMessageEndingDelimiter";
            this.chkLineBeginningMessageEndingDelimiter.AutoSize = true;
            this.chkLineBeginningMessageEndingDelimiter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkLineBeginningMessageEndingDelimiter.Location = new System.Drawing.Point(3, 29);
            this.chkLineBeginningMessageEndingDelimiter.Name = "chkLineBeginningMessageEndingDelimiter";
            this.chkLineBeginningMessageEndingDelimiter.Size = new System.Drawing.Size(104, 17);
            this.chkLineBeginningMessageEndingDelimiter.TabIndex = 39;
            this.chkLineBeginningMessageEndingDelimiter.Text = "Beginning of line";
            this.chkLineBeginningMessageEndingDelimiter.UseVisualStyleBackColor = true;
            // 
            // txtSegmentEndingDelimiter
            // 
            this.txtSegmentEndingDelimiter.AccessibleName = "txtSegmentEndingDelimiter";
            this.tlpSegmentEndingDelimiter.SetColumnSpan(this.txtSegmentEndingDelimiter, 2);
            this.txtSegmentEndingDelimiter.Location = new System.Drawing.Point(3, 3);
            this.txtSegmentEndingDelimiter.Name = "txtSegmentEndingDelimiter";
            this.txtSegmentEndingDelimiter.Size = new System.Drawing.Size(467, 20);
            this.txtSegmentEndingDelimiter.TabIndex = 42;
            // 
            // chkLineBeginningMessageBeginningDelimiter
            // 
            this.chkLineBeginningMessageBeginningDelimiter.AccessibleName = "chkLineBeginningMessageBeginningDelimiter";
            this.chkLineBeginningMessageBeginningDelimiter.AutoSize = true;
            this.chkLineBeginningMessageBeginningDelimiter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkLineBeginningMessageBeginningDelimiter.Location = new System.Drawing.Point(3, 29);
            this.chkLineBeginningMessageBeginningDelimiter.Name = "chkLineBeginningMessageBeginningDelimiter";
            this.chkLineBeginningMessageBeginningDelimiter.Size = new System.Drawing.Size(104, 17);
            this.chkLineBeginningMessageBeginningDelimiter.TabIndex = 35;
            this.chkLineBeginningMessageBeginningDelimiter.Text = "Beginning of line";
            this.chkLineBeginningMessageBeginningDelimiter.UseVisualStyleBackColor = true;
            // 
            // chkUseMessageBeginningDelimiter
            // 
            this.chkUseMessageBeginningDelimiter.AccessibleName = "chkUseMessageBeginningDelimiter";
            this.chkUseMessageBeginningDelimiter.AutoSize = true;
            this.chkUseMessageBeginningDelimiter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkUseMessageBeginningDelimiter.Location = new System.Drawing.Point(3, 3);
            this.chkUseMessageBeginningDelimiter.Name = "chkUseMessageBeginningDelimiter";
            this.chkUseMessageBeginningDelimiter.Size = new System.Drawing.Size(226, 17);
            this.chkUseMessageBeginningDelimiter.TabIndex = 33;
            this.chkUseMessageBeginningDelimiter.Text = "Use a custom message beginning delimiter";
            this.chkUseMessageBeginningDelimiter.UseVisualStyleBackColor = true;
            // 
            // chkUseRegexMessageEndingDelimiter
            // 
            this.chkUseRegexMessageEndingDelimiter.AccessibleName = "chkUseRegexMessageEndingDelimiter";
            this.chkUseRegexMessageEndingDelimiter.AutoSize = true;
            this.chkUseRegexMessageEndingDelimiter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkUseRegexMessageEndingDelimiter.Location = new System.Drawing.Point(113, 29);
            this.chkUseRegexMessageEndingDelimiter.Name = "chkUseRegexMessageEndingDelimiter";
            this.chkUseRegexMessageEndingDelimiter.Size = new System.Drawing.Size(111, 17);
            this.chkUseRegexMessageEndingDelimiter.TabIndex = 40;
            this.chkUseRegexMessageEndingDelimiter.Text = "Use custom regex";
            this.chkUseRegexMessageEndingDelimiter.UseVisualStyleBackColor = true;
            // 
            // chkUseSegmentEndingDelimiter
            // 
            this.chkUseSegmentEndingDelimiter.AccessibleName = "chkUseSegmentEndingDelimiter";
            this.chkUseSegmentEndingDelimiter.AutoSize = true;
            this.chkUseSegmentEndingDelimiter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkUseSegmentEndingDelimiter.Location = new System.Drawing.Point(3, 189);
            this.chkUseSegmentEndingDelimiter.Name = "chkUseSegmentEndingDelimiter";
            this.chkUseSegmentEndingDelimiter.Size = new System.Drawing.Size(210, 17);
            this.chkUseSegmentEndingDelimiter.TabIndex = 41;
            this.chkUseSegmentEndingDelimiter.Text = "Use a custom segment ending delimiter";
            this.chkUseSegmentEndingDelimiter.UseVisualStyleBackColor = true;
            // 
            // lblEncoding
            // 
            this.lblEncoding.AccessibleName = "lblEncoding";
            this.lblEncoding.AutoSize = true;
            this.lblEncoding.Location = new System.Drawing.Point(3, 15);
            this.lblEncoding.Margin = new System.Windows.Forms.Padding(3);
            this.lblEncoding.Name = "lblEncoding";
            this.lblEncoding.Size = new System.Drawing.Size(88, 13);
            this.lblEncoding.TabIndex = 45;
            this.lblEncoding.Text = "Default encoding";
            // 
            // cboHL7ParserDefaultEncoding
            // 
            this.cboHL7ParserDefaultEncoding.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboHL7ParserDefaultEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHL7ParserDefaultEncoding.FormattingEnabled = true;
            this.cboHL7ParserDefaultEncoding.Location = new System.Drawing.Point(98, 12);
            this.cboHL7ParserDefaultEncoding.Name = "cboHL7ParserDefaultEncoding";
            this.cboHL7ParserDefaultEncoding.SelectedEncoding = null;
            this.cboHL7ParserDefaultEncoding.Size = new System.Drawing.Size(170, 21);
            this.cboHL7ParserDefaultEncoding.TabIndex = 46;
            // 
            // tlpSegmentEndingDelimiter
            // 
            this.tlpSegmentEndingDelimiter.AccessibleName = "tlpSegmentEndingDelimiter";
            this.tlpSegmentEndingDelimiter.ColumnCount = 2;
            this.tlpSegmentEndingDelimiter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpSegmentEndingDelimiter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSegmentEndingDelimiter.Controls.Add(this.txtSegmentEndingDelimiter, 0, 0);
            this.tlpSegmentEndingDelimiter.Controls.Add(this.chkUseRegexSegmentEndingDelimiter, 1, 1);
            this.tlpSegmentEndingDelimiter.Controls.Add(this.chkLineEndingSegmentEndingDelimiter, 0, 1);
            this.tlpSegmentEndingDelimiter.Location = new System.Drawing.Point(15, 212);
            this.tlpSegmentEndingDelimiter.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.tlpSegmentEndingDelimiter.Name = "tlpSegmentEndingDelimiter";
            this.tlpSegmentEndingDelimiter.RowCount = 2;
            this.tlpSegmentEndingDelimiter.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpSegmentEndingDelimiter.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpSegmentEndingDelimiter.Size = new System.Drawing.Size(473, 52);
            this.tlpSegmentEndingDelimiter.TabIndex = 47;
            // 
            // lblDelimiters
            // 
            this.lblDelimiters.AccessibleName = "lblDelimiters";
            this.lblDelimiters.AutoSize = true;
            this.lblDelimiters.Location = new System.Drawing.Point(3, 56);
            this.lblDelimiters.Margin = new System.Windows.Forms.Padding(3);
            this.lblDelimiters.Name = "lblDelimiters";
            this.lblDelimiters.Size = new System.Drawing.Size(162, 13);
            this.lblDelimiters.TabIndex = 48;
            this.lblDelimiters.Text = "Message and Segment delimiters";
            // 
            // tlpMessageBeginningDelimiter
            // 
            this.tlpMessageBeginningDelimiter.AccessibleName = "tlpMessageBeginningDelimiter";
            this.tlpMessageBeginningDelimiter.ColumnCount = 2;
            this.tlpMessageBeginningDelimiter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMessageBeginningDelimiter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMessageBeginningDelimiter.Controls.Add(this.txtMessageBeginningDelimiter, 0, 0);
            this.tlpMessageBeginningDelimiter.Controls.Add(this.chkLineBeginningMessageBeginningDelimiter, 0, 1);
            this.tlpMessageBeginningDelimiter.Controls.Add(this.chkUseRegexMessageBeginningDelimiter, 1, 1);
            this.tlpMessageBeginningDelimiter.Location = new System.Drawing.Point(15, 26);
            this.tlpMessageBeginningDelimiter.Margin = new System.Windows.Forms.Padding(15, 3, 3, 15);
            this.tlpMessageBeginningDelimiter.Name = "tlpMessageBeginningDelimiter";
            this.tlpMessageBeginningDelimiter.RowCount = 2;
            this.tlpMessageBeginningDelimiter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMessageBeginningDelimiter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMessageBeginningDelimiter.Size = new System.Drawing.Size(473, 52);
            this.tlpMessageBeginningDelimiter.TabIndex = 49;
            // 
            // tlpMessageEndingDelimiter
            // 
            this.tlpMessageEndingDelimiter.AccessibleName = "tlpMessageEndingDelimiter";
            this.tlpMessageEndingDelimiter.ColumnCount = 2;
            this.tlpMessageEndingDelimiter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMessageEndingDelimiter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMessageEndingDelimiter.Controls.Add(this.txtMessageEndingDelimiter, 0, 0);
            this.tlpMessageEndingDelimiter.Controls.Add(this.chkUseRegexMessageEndingDelimiter, 1, 1);
            this.tlpMessageEndingDelimiter.Controls.Add(this.chkLineBeginningMessageEndingDelimiter, 0, 1);
            this.tlpMessageEndingDelimiter.Location = new System.Drawing.Point(15, 119);
            this.tlpMessageEndingDelimiter.Margin = new System.Windows.Forms.Padding(15, 3, 3, 15);
            this.tlpMessageEndingDelimiter.Name = "tlpMessageEndingDelimiter";
            this.tlpMessageEndingDelimiter.RowCount = 2;
            this.tlpMessageEndingDelimiter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMessageEndingDelimiter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMessageEndingDelimiter.Size = new System.Drawing.Size(473, 52);
            this.tlpMessageEndingDelimiter.TabIndex = 50;
            // 
            // lnkEncodingList
            // 
            this.lnkEncodingList.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.lnkEncodingList.AutoSize = true;
            this.lnkEncodingList.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.lnkEncodingList.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkEncodingList.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.lnkEncodingList.Location = new System.Drawing.Point(274, 15);
            this.lnkEncodingList.Name = "lnkEncodingList";
            this.lnkEncodingList.Size = new System.Drawing.Size(126, 13);
            this.lnkEncodingList.TabIndex = 51;
            this.lnkEncodingList.TabStop = true;
            this.lnkEncodingList.Text = "see supported encodings";
            this.lnkEncodingList.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.lnkEncodingList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkEncodings_LinkClicked);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.chkUseMessageBeginningDelimiter, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tlpMessageBeginningDelimiter, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tlpMessageEndingDelimiter, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.tlpSegmentEndingDelimiter, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.chkUseMessageEndingDelimiter, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.chkUseSegmentEndingDelimiter, 0, 4);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(34, 75);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 6;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(491, 267);
            this.tableLayoutPanel2.TabIndex = 52;
            // 
            // MessageDelimitersOptionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.lnkEncodingList);
            this.Controls.Add(this.lblDelimiters);
            this.Controls.Add(this.cboHL7ParserDefaultEncoding);
            this.Controls.Add(this.lblEncoding);
            this.Name = "MessageDelimitersOptionControl";
            this.Size = new System.Drawing.Size(547, 351);
            this.tlpSegmentEndingDelimiter.ResumeLayout(false);
            this.tlpSegmentEndingDelimiter.PerformLayout();
            this.tlpMessageBeginningDelimiter.ResumeLayout(false);
            this.tlpMessageBeginningDelimiter.PerformLayout();
            this.tlpMessageEndingDelimiter.ResumeLayout(false);
            this.tlpMessageEndingDelimiter.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
