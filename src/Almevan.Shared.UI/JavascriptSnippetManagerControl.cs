// ReSharper disable LocalizableElement
namespace Almevan.Shared.UI
{
  using System;
  using System.Diagnostics;
  using System.Windows.Forms;
  using Almevan.Shared.UI.Presentation;
  using Almevan.Shared.UI.Util;
  using Almevan.Shared.Util;

  /// <summary>
  /// Control to manage javascript snippets
  /// </summary>
  public class JavascriptSnippetManagerControl : BaseForm, IJavascriptSnippetManagerControlView
  {
    #region Variables

    // Presenter
    private readonly JavascriptSnippetManagerControlPresenter _presenter;

    private System.ComponentModel.IContainer components;
    private Button btnOk;
    private Button btnCancel;
    private CxPanel panJavascriptValidationRulesControl;
    private LinkLabel lblDescription;
    #endregion Variables


    /// <summary>
    /// Initializes a new instance of the <see cref="JavascriptSnippetManagerControl"/> class.
    /// </summary>
    /// <param name="presenter"> The presenter object.</param>
    public JavascriptSnippetManagerControl(JavascriptSnippetManagerControlPresenter presenter)
    {
      this._presenter = presenter;
      this.InitializeComponent();
      this._presenter.RegisterView(this, Resources.Resource.ResourceManager);
    }

    #region Presenter-level methods

    /// <summary>
    /// shows the javascript validation rules control
    /// </summary>
    /// <returns>The Javascript validation rules control presenter.</returns>
    public JavascriptValidationRulesControlPresenter ShowJavascriptValidationRulesControl()
    {
      return NavigationManager.Instance.ShowJavascriptValidationRulesControl(AddJavascriptValidationRulesControl);
    }

    /// <summary>
    /// Shows the javascript debugger control as a modal form
    /// </summary>
    /// <returns>Javascript debugger control presenter</returns>
    public JavascriptDebuggerControlPresenter ShowJavascriptDebuggerControl()
    {
      return NavigationManager.Instance.ShowJavascriptDebuggerControl(this.TopForm, false);
    }

    /// <summary>
    /// closes the javascript snippet manager control
    /// </summary>
    public void CloseJavascriptSnippetManagerControl()
    {
      this.FormClosing -= JavascriptSnippetManagerControl_FormClosing;
      this.Close();
    }
    #endregion Presenter-level methods

    #region Event Handlers

    /// <summary>
    /// Handling OK button click
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event arguments</param>
    private void btnOk_Click(object sender, EventArgs e)
    {
      OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.OK));
    }

    /// <summary>
    /// Handling Cancel button click
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event arguments</param>
    private void btnCancel_Click(object sender, EventArgs e)
    {
      OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.Cancel));
    }

    /// <summary>
    /// Form is closing event handler. we need to override because we are starting as a modal form that stays opened behind the main window of the app.
    /// </summary>
    /// <param name="sender">The event sender</param>
    /// <param name="e">The event arguments</param>
    private void JavascriptSnippetManagerControl_FormClosing(object sender, FormClosingEventArgs e)
    {
      e.Cancel = true;
      OnQuit_Clicked(new QuitClickedEventArgs(DialogResult.Abort));
    }

    /// <summary>
    /// Opening api docs.
    /// </summary>
    /// <param name="sender">The event sender</param>
    /// <param name="e">The event arguments</param>
    private void lblDescription_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      try
      {
        Process.Start("https://help.example/help-center/v3/javascript-api/");
      }
      catch (Exception ex)
      {
        ex.LogError();
      }
    }
    #endregion Event Handlers

    #region Event handler methods

    /// <summary>
    /// Triggers the quit event
    /// </summary>
    /// <param name="e">Event arguments</param>
    protected void OnQuit_Clicked(QuitClickedEventArgs e)
    {
      this.Quit_Clicked?.Invoke(this, e);
    }
    #endregion Event handler methods

    #region Private methods

    /// <summary>
    /// Adds the javascript validation rule controls
    /// </summary>
    /// <param name="newControl">The javascript validation rule control to add</param>
    private void AddJavascriptValidationRulesControl(Control newControl)
    {
      if (newControl != null)
      {
        newControl.Dock = DockStyle.Fill;
        this.panJavascriptValidationRulesControl.Controls.Add(newControl);
      }
    }
    #endregion Private methods

    #region IDisposable Support

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        this._presenter?.UnregisterView();
        this.components?.Dispose();
      }

      base.Dispose(disposing);
    }
    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.btnOk = new Button();
      this.btnCancel = new Button();
      this.panJavascriptValidationRulesControl = new CxPanel();
      this.lblDescription = new LinkLabel();
      this.SuspendLayout();
      // btnOk
      this.btnOk.AccessibleName = "btnOk";
      this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOk.ButtonStyle = ButtonStyle.Highlight;
      this.btnOk.Location = new System.Drawing.Point(702, 530);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 23);
      this.btnOk.TabIndex = 0;
      this.btnOk.Text = "OK";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // btnCancel
      this.btnCancel.AccessibleName = "btnCancel";
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.Location = new System.Drawing.Point(621, 530);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 1;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // panJavascriptValidationRulesControl
      this.panJavascriptValidationRulesControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.panJavascriptValidationRulesControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
      this.panJavascriptValidationRulesControl.BorderColor = System.Drawing.Color.Empty;
      this.panJavascriptValidationRulesControl.DisplayCustomBorders = false;
      this.panJavascriptValidationRulesControl.Location = new System.Drawing.Point(0, 52);
      this.panJavascriptValidationRulesControl.Name = "panJavascriptValidationRulesControl";
      this.panJavascriptValidationRulesControl.Padding = new System.Windows.Forms.Padding(4);
      this.panJavascriptValidationRulesControl.Size = new System.Drawing.Size(785, 472);
      this.panJavascriptValidationRulesControl.TabIndex = 2;
      // lblDescription
      this.lblDescription.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
      this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.lblDescription.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
      this.lblDescription.LinkArea = new System.Windows.Forms.LinkArea(117, 13);
      this.lblDescription.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.lblDescription.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
      this.lblDescription.Location = new System.Drawing.Point(3, 2);
      this.lblDescription.Name = "lblDescription";
      this.lblDescription.Padding = new System.Windows.Forms.Padding(8);
      this.lblDescription.Size = new System.Drawing.Size(782, 47);
      this.lblDescription.TabIndex = 3;
      this.lblDescription.TabStop = true;
      this.lblDescription.Text = "Create, edit and test JavaScript code snippets to insert them into a JavaScript editor using the OK button. Read the [online help] to see the available objects to interact with.";
      this.lblDescription.UseCompatibleTextRendering = true;
      this.lblDescription.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
      this.lblDescription.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblDescription_LinkClicked);
      // JavascriptSnippetManagerControl
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(784, 561);
      this.Controls.Add(this.lblDescription);
      this.Controls.Add(this.panJavascriptValidationRulesControl);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.Name = "JavascriptSnippetManagerControl";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JavascriptSnippetManagerControl_FormClosing);
      this.ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// Occurs when the user clicks the OK or Cancel buttons on the Form.
    /// </summary>
    public event EventHandler<QuitClickedEventArgs> Quit_Clicked;
  }
}
