// ReSharper disable LocalizableElement
namespace Almevan.Shared.UI
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;
  using AutocompleteMenuNS;
  using Almevan.Shared.UI.Presentation;
  using Almevan.Shared.UI.Util;
  using Almevan.Shared.Util;
  using ScintillaNET;

  /// <summary>
  /// Control to manage javascript editors
  /// </summary>
  public class JavascriptEditorControl : BaseControl, IJavascriptEditorControlView
  {
    #region Variables

    // Presenter
    private readonly JavascriptEditorControlPresenter _presenter;

    // Javascript editor model
    private JavascriptEditorControlModel _javascriptEditor;

    // The javascript keywords
    private const string JAVASCRIPT_KEYWORDS = "abstract arguments await boolean break byte case catch char class const continue debugger default delete do double else enum eval export extends false final finally float for function goto if implements import in instanceof int interface let long native new null package private protected public return short static super switch synchronized this throw throws transient true try typeof var void volatile while with yield";

    private System.ComponentModel.IContainer components;
    private ScintillaNET.Scintilla javascriptTextBox;
    private System.Windows.Forms.ContextMenuStrip ctxMenu;
    private System.Windows.Forms.ToolStripMenuItem placeholderElement;
    private AutocompleteMenuNS.AutocompleteMenu autocompleteMenu;
    #endregion Variables

    /// <summary>
    /// Initializes a new instance of the <see cref="JavascriptEditorControl"/> class.
    /// </summary>
    /// <param name="presenter"> The presenter object.</param>
    public JavascriptEditorControl(JavascriptEditorControlPresenter presenter)
    {
      this._presenter = presenter;
      InitializeComponent();
      this.InitializeDisplay();
      this._presenter.RegisterView(this, Resources.Resource.ResourceManager);
    }

    /// <summary>
    /// Javascript editor model value property.
    /// </summary>
    /// <value>
    /// The JavascriptEditor.
    /// </value>
    public JavascriptEditorControlModel JavascriptEditor
    {
      get
      {
        return this._javascriptEditor;
      }

      set
      {
        this.ClearJavascriptEditorBindings();
        this._javascriptEditor = value;
        this.ResetJavascriptEditorBindings();
      }
    }

    /// <summary>
    /// Occurs when the actions for the text selection are needed.
    /// </summary>
    public event EventHandler<TextSelectionActionsNeededEventArgs> Actions_Needed;

    /// <summary>
    /// javascript editor property was modified event.
    /// </summary>
    public event EventHandler<PropertyChangedEventArgs> JavascriptEditor_PropertyChanged;

    #region Event Handlers

    /// <summary>
    /// Private properties changed event handler
    /// </summary>
    /// <param name="sender">event sender</param>
    /// <param name="e">event arguments.</param>
    private void JavascriptEditorOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      JavascriptEditor_PropertyChanged?.Invoke(sender, e);
    }

    /// <summary>
    /// Occurs before the context menu is displayed
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event arguments</param>
    private void ctxMenu_Opening(object sender, CancelEventArgs e)
    {
      try
      {
        MenuUtil.ClearToolStripItemCollection(this.ctxMenu.Items, MenuUtil.ItemClickEventHandler);

        var textSelectionActionsNeededEventArgs = new TextSelectionActionsNeededEventArgs(this.javascriptTextBox.SelectionStart, this.javascriptTextBox.SelectionEnd, this.javascriptTextBox.SelectedText);
        if (OnActions_Needed(textSelectionActionsNeededEventArgs))
        {
          MenuUtil.AddToolStripItemsToCollection(this.ctxMenu.Items, textSelectionActionsNeededEventArgs.Actions, true, MenuUtil.ItemClickEventHandler);
        }
      }
      catch (Exception ex)
      {
        ex.LogError();
      }
    }

    /// <summary>
    /// This override adds auto-tabbing.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event arguments.</param>
    private void javascriptTextBox_InsertCheck(object sender, InsertCheckEventArgs e)
    {
      try
      {
        e.Text = this.AddIndentAfterOpeningBracket(e.Text, e.Position);
      }
      catch (Exception ex)
      {
        ex.LogError();
      }
    }

    /// <summary>
    /// This override adds auto-tabbing.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event arguments.</param>
    private void javascriptTextBox_CharAdded(object sender, CharAddedEventArgs e)
    {
      try
      {
        this.RemoveIndentAfterClosingBracket((char)e.Char);
      }
      catch (Exception ex)
      {
        ex.LogError();
      }
    }
    #endregion Event Handlers

    /// <summary>
    /// Replaces the selected text with the given value.
    /// </summary>
    /// <param name="value">The new value.</param>
    public void ReplaceJsScriptSelectionWithValue(string value)
    {
      try
      {
        this.javascriptTextBox.ReplaceSelection(value);
      }
      catch (Exception ex)
      {
        ex.LogError();
      }
    }

    #region Events

    /// <summary>
    /// Triggers the actions needed event
    /// </summary>
    /// <param name="e">The event arguments</param>
    /// <returns>True if the event was not cancelled, false otherwise.</returns>
    private bool OnActions_Needed(TextSelectionActionsNeededEventArgs e)
    {
      Actions_Needed?.Invoke(this, e);
      return !e.Cancel;
    }
    #endregion Events

    #region Private Methods

    /// <summary>
    /// Inits the display.
    /// </summary>
    private void InitializeDisplay()
    {
      this.ctxMenu.Renderer = MenuRenderer.Instance;

      ConfigureJavascriptTextBoxStyles();

      ConfigureAutocompleteMenu();
    }

    /// <summary>
    /// Configures the styles used in the textbox.
    /// </summary>
    private void ConfigureJavascriptTextBoxStyles()
    {
      // Reset the styles
      this.javascriptTextBox.StyleResetDefault();

      // Set the default styles with the correct font.
      this.javascriptTextBox.Styles[Style.Default].Font = "Consolas";
      this.javascriptTextBox.Styles[Style.Default].Size = 10;
      this.javascriptTextBox.StyleClearAll();

      // Set the styles
      var normalColor = Color.FromArgb(0, 128, 0);
      var stringColor = Color.FromArgb(163, 21, 21);

      this.javascriptTextBox.Styles[Style.Cpp.Comment].ForeColor = normalColor;
      this.javascriptTextBox.Styles[Style.Cpp.CommentLine].ForeColor = normalColor;
      this.javascriptTextBox.Styles[Style.Cpp.CommentLineDoc].ForeColor = normalColor;
      this.javascriptTextBox.Styles[Style.Cpp.Number].ForeColor = Color.FromArgb(9, 134, 88);
      this.javascriptTextBox.Styles[Style.Cpp.Word].ForeColor = Color.Blue;
      this.javascriptTextBox.Styles[Style.Cpp.String].ForeColor = stringColor;
      this.javascriptTextBox.Styles[Style.Cpp.Character].ForeColor = stringColor;
      this.javascriptTextBox.Styles[Style.Cpp.Regex].ForeColor = Color.FromArgb(129, 31, 63);

      // Set the lexer and the keywords
      this.javascriptTextBox.Lexer = Lexer.Cpp;
      this.javascriptTextBox.SetKeywords(0, JAVASCRIPT_KEYWORDS);
    }

    /// <summary>
    /// Configures the autocomplete menu.
    /// </summary>
    private void ConfigureAutocompleteMenu()
    {
      this.autocompleteMenu.TargetControlWrapper = new ScintillaWrapper(this.javascriptTextBox);

      var items = JAVASCRIPT_KEYWORDS.Split(' ').ToList().Select(x => new SnippetAutocompleteItem(x) { ImageIndex = 1 });

      this.autocompleteMenu.SetAutocompleteItems(items);
      this.autocompleteMenu.Colors.BackColor = Color.FromArgb(243, 243, 243);
      this.autocompleteMenu.Colors.SelectedBackColor = Color.FromArgb(214, 235, 255);
      this.autocompleteMenu.Colors.SelectedForeColor = Color.FromArgb(0, 102, 191);
    }

    /// <summary>
    /// clears the bindings of the javascript code textbox
    /// </summary>
    private void ClearJavascriptEditorBindings()
    {
      try
      {
        if (this.JavascriptEditor != null)
        {
          this.JavascriptEditor.PropertyChanged -= JavascriptEditorOnPropertyChanged;
        }

        // Under Mono the cleared bindings would go on writing the editor's next script into the script shown before.
        FormUtil.StopBindings(new Control[] { this.javascriptTextBox });
        this.javascriptTextBox.DataBindings.Clear();
      }
      catch (Exception ex)
      {
        ex.LogError();
      }
    }

    /// <summary>
    /// resets the bindings of the javascript code textbox
    /// </summary>
    private void ResetJavascriptEditorBindings()
    {
      this.ClearJavascriptEditorBindings();

      try
      {
        this.javascriptTextBox.DataBindings.Add("Text", this.JavascriptEditor, "Script", false, DataSourceUpdateMode.OnValidation);
        this.javascriptTextBox.DataBindings.Add("ReadOnly", this.JavascriptEditor, "IsReadOnly");

        this.JavascriptEditor.PropertyChanged += JavascriptEditorOnPropertyChanged;
      }
      catch (Exception ex)
      {
        ex.LogError();
      }
    }

    /// <summary>
    /// Adds Indent after the opening bracket.
    /// </summary>
    /// <param name="insertedText">The inserted text.</param>
    /// <param name="insertPosition">The inserted position.</param>
    /// <returns>Computes the new inserted text that must be used when '\n' or '\r' is encountered in the text</returns>
    private string AddIndentAfterOpeningBracket(string insertedText, int insertPosition)
    {
      if (!insertedText.EndsWith("\r") && !insertedText.EndsWith("\n")) // Only process in this code path when new lines are inserted
      {
        return insertedText;
      }

      // Get the indent of the previous line
      var currentLinePosition = this.javascriptTextBox.Lines[this.javascriptTextBox.LineFromPosition(this.javascriptTextBox.CurrentPosition)].Position;
      var textPriorInsertedText = this.javascriptTextBox.GetTextRange(currentLinePosition, insertPosition - currentLinePosition);

      var indentationMatch = System.Text.RegularExpressions.Regex.Match(textPriorInsertedText, @"^[ \t]*");
      insertedText += indentationMatch.Value;

      // If the prior line ends with an opening bracket, add an indent to the new line
      if (System.Text.RegularExpressions.Regex.IsMatch(textPriorInsertedText, @"{\s*$"))
      {
        insertedText += "\t";
      }

      return insertedText;
    }

    /// <summary>
    /// Takes away the indentation after we have added a closing bracket
    /// </summary>
    /// <param name="addedCharacter">The added character.</param>
    private void RemoveIndentAfterClosingBracket(char addedCharacter)
    {
      if (addedCharacter != '}')
      {
        return;
      }

      var currentLineNumber = this.javascriptTextBox.LineFromPosition(this.javascriptTextBox.CurrentPosition);

      if (this.javascriptTextBox.Lines[currentLineNumber].Text.Trim() == "}")
      {
        SetIndent(currentLineNumber, GetIndent(currentLineNumber) - this.javascriptTextBox.TabWidth);
      }
    }

    /// <summary>
    /// Sets the indent of the given line to the given value. 2126 is the message that sets the indent of a line.
    /// </summary>
    /// <param name="line">The line.</param>
    /// <param name="indent">The indentation.</param>
    private void SetIndent(int line, int indent)
    {
      this.javascriptTextBox.DirectMessage(2126, new IntPtr(line), new IntPtr(indent));
    }

    /// <summary>
    /// Gets the indent of the given line. 2127 is the message that gets the indent of a line.
    /// </summary>
    /// <param name="line">Line.</param>
    /// <returns>The indentation.</returns>
    private int GetIndent(int line)
    {
      return this.javascriptTextBox.DirectMessage(2127, new IntPtr(line), IntPtr.Zero).ToInt32();
    }
    #endregion Private Methods

    #region IDisposable

    /// <summary>
    ///Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        this.ClearJavascriptEditorBindings();
        this._presenter?.UnregisterView();
        this.components?.Dispose();
      }

      base.Dispose(disposing);
    }
    #endregion IDisposable

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JavascriptEditorControl));
      this.javascriptTextBox = new ScintillaNET.Scintilla();
      this.ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.placeholderElement = new System.Windows.Forms.ToolStripMenuItem();
      this.autocompleteMenu = new AutocompleteMenuNS.AutocompleteMenu();
      this.ctxMenu.SuspendLayout();
      this.SuspendLayout();
      // javascriptTextBox
      this.javascriptTextBox.ContextMenuStrip = this.ctxMenu;
      this.javascriptTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.javascriptTextBox.Location = new System.Drawing.Point(0, 0);
      this.javascriptTextBox.Name = "javascriptTextBox";
      this.javascriptTextBox.Size = new System.Drawing.Size(240, 150);
      this.javascriptTextBox.TabIndex = 0;
      this.javascriptTextBox.TabWidth = 2;
      this.javascriptTextBox.CharAdded += new System.EventHandler<ScintillaNET.CharAddedEventArgs>(this.javascriptTextBox_CharAdded);
      this.javascriptTextBox.InsertCheck += new System.EventHandler<ScintillaNET.InsertCheckEventArgs>(this.javascriptTextBox_InsertCheck);
      // ctxMenu
      this.ctxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
      this.placeholderElement});
      this.ctxMenu.Name = "ctxMenu";
      this.ctxMenu.Size = new System.Drawing.Size(137, 26);
      this.ctxMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ctxMenu_Opening);
      // placeholderElement
      this.placeholderElement.Name = "placeholderElement";
      this.placeholderElement.Size = new System.Drawing.Size(136, 22);
      this.placeholderElement.Text = "Placeholder";
      // autocompleteMenu
      this.autocompleteMenu.AppearInterval = 100;
      this.autocompleteMenu.Colors = ((AutocompleteMenuNS.Colors)(resources.GetObject("autocompleteMenu.Colors")));
      this.autocompleteMenu.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.autocompleteMenu.ImageList = null;
      this.autocompleteMenu.Items = new string[0];
      this.autocompleteMenu.TargetControlWrapper = null;
      // JavascriptEditorControl
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.javascriptTextBox);
      this.Name = "JavascriptEditorControl";
      this.Size = new System.Drawing.Size(240, 150);
      this.ctxMenu.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
