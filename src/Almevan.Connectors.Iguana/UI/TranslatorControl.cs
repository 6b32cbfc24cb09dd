/*
 * Shows a translator's main content in a line-numbered code box, with a file tree in a left split
 * panel that starts collapsed. The presenter gets this view at construction and drops it on
 * dispose, and setting Translator rebinds the box's Text to the new model.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Shared.UI;
using Telerik.WinControls;

namespace Almevan.Connectors.Iguana.UI
{
  /// <summary>
  /// UI control to display translator code
  /// </summary>
  public class TranslatorControl : GenericDialogControl, ITranslatorControlView
  {
    #region Fields

    // The model
    private TranslatorModel _translator;
    private readonly TranslatorControlPresenter _presenter;

    private IContainer components;
    private CtxTreeView trvProjectFiles;
    private SplitContainer sptMain;
    private NumberedTextBoxControl txtCode;

    #endregion Fields

    #region Constructors

    public TranslatorControl(TranslatorControlPresenter presenter)
    {
      // Child controls are created before the presenter receives the view.
      InitializeComponent();
      _presenter = presenter;
      _presenter.RegisterView(this, Resources.Resource.ResourceManager);
    }

    #endregion Constructors

    #region Methods

    void ClearAllBindings()
    {
      txtCode.DataBindings.Clear();
    }

    protected override void Dispose(bool disposing)
    {
      if(disposing)
      {
        ClearAllBindings();
        _presenter?.UnregisterView();
        components?.Dispose();
      }

      base.Dispose(disposing);
    }

    void ResetAllBindings()
    {
      // Clearing first keeps at most one Text binding on txtCode, and a null Translator leaves the
      // box unbound.
      ClearAllBindings();

      if(Translator != null)
      {
        txtCode.DataBindings.Add("Text", Translator, TranslatorModel.PROPERTY_MAIN_CONTENT);
      }
    }

    private void InitializeComponent()
    {
      trvProjectFiles = new CtxTreeView();
      sptMain = new SplitContainer();
      txtCode = new NumberedTextBoxControl();
      sptMain.Panel1.SuspendLayout();
      sptMain.Panel2.SuspendLayout();
      sptMain.SuspendLayout();
      SuspendLayout();
      //
      // trvProjectFiles
      //
      trvProjectFiles.AccessibleName = "trvProjectFiles";
      trvProjectFiles.Dock = DockStyle.Fill;
      trvProjectFiles.DrawDefault = true;
      trvProjectFiles.DrawMode = TreeViewDrawMode.OwnerDrawText;
      trvProjectFiles.EnabledMultiSelection = false;
      trvProjectFiles.Location = new Point(0, 0);
      trvProjectFiles.Name = "trvProjectFiles";
      trvProjectFiles.Size = new Size(133, 400);
      trvProjectFiles.TabIndex = 0;
      //
      // sptMain
      //
      sptMain.AccessibleName = "sptMain";
      sptMain.Dock = DockStyle.Fill;
      sptMain.Location = new Point(0, 0);
      sptMain.Name = "sptMain";
      sptMain.Panel1.Controls.Add(trvProjectFiles);
      sptMain.Panel1Collapsed = true;
      sptMain.Panel2.Controls.Add(txtCode);
      sptMain.Size = new Size(400, 400);
      sptMain.SplitterDistance = 133;
      sptMain.TabIndex = 1;
      //
      // txtCode
      //
      txtCode.AccessibleName = "txtCode";
      txtCode.AllowDrop = true;
      txtCode.Dock = DockStyle.Fill;
      txtCode.Location = new Point(0, 0);
      txtCode.Margin = new Padding(0);
      txtCode.Name = "txtCode";
      txtCode.ScrollPosition = new Point(0, 0);
      txtCode.SelectionLength = 0;
      txtCode.SelectionStart = 0;
      txtCode.Size = new Size(400, 400);
      txtCode.TabIndex = 0;
      //
      // TranslatorControl
      //
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(sptMain);
      Name = "TranslatorControl";
      Size = new Size(400, 400);
      sptMain.Panel1.ResumeLayout(false);
      sptMain.Panel2.ResumeLayout(false);
      sptMain.ResumeLayout(false);
      ResumeLayout(false);
    }

    #endregion Methods

    #region Properties

    public TranslatorModel Translator
    {
      get { return _translator; }

      set
      {
        // Stored before rebinding, because ResetAllBindings reads the Translator property.
        _translator = value;
        ResetAllBindings();
      }
    }

    #endregion Properties
  }
}
