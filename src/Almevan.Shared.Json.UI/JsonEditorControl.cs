/*
 * A WinForms control that edits JSON text in a text box, with debounced validation, line
 * highlighting and a context menu that subscribers can extend. Each edit schedules a parse; a
 * parse failure shows an error icon with the reader's message, while success raises JsonChanged.
 * Opening the menu rebuilds it: the control adds a format entry when editable, then raises
 * Actions_Needed with the token under the mouse, and fills and shows the menu only if actions
 * exist and none cancelled. The Json property parses the current text on every read, so
 * highlighting, formatting and the menu all work from the live text rather than a cached tree.
 */
using Almevan.Shared.Json.UI.Presentation;
using Almevan.Shared.Json.Utils;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Almevan.Shared.Json.UI
{
    public partial class JsonEditorControl : UserControl
    {
        private DebounceDispatcher _textChangedDebounceDispatcher;

        public event EventHandler<JsonActionsNeededEventArgs> Actions_Needed;
        public event EventHandler JsonChanged;

        public JsonEditorControl()
        {
            InitializeComponent();
            InitializeDisplay();
        }

        private void txtJson_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Passes validation to the dispatcher with a 2000 ms delay at application-idle
                // priority instead of parsing inline on every keystroke.
                _textChangedDebounceDispatcher.Debounce(2000,
                    new Action(ValidateJsonAndRaiseJsonChanged), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void ctxActions_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                // Clears entries from the previous opening so they don't pile up across
                // right-clicks.
                MenuUtil.ClearToolStripItemCollection(ctxActions.Items, MenuUtil.ItemClickEventHandler);
                // Reading the token parses the text, so invalid JSON throws here, the error is
                // logged and no menu is built.
                var args = new JsonActionsNeededEventArgs(GetMousePositionToken());
                // Formatting rewrites the text, so it is offered only when the box is editable.
                if (!ReadOnly)
                {
                    args.Actions.Add(CreateFormatDocumentMenuEntry());
                }
                if (OnActions_Needed(this, args))
                {
                    MenuUtil.AddToolStripItemsToCollection(ctxActions.Items, args.Actions, true, MenuUtil.ItemClickEventHandler);
                    ctxActions.Show(Control.MousePosition);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public JToken Json
        {
            get
            {
                // Empty or null text reads as null; non-empty invalid text throws
                // JsonReaderException to the caller.
                if (string.IsNullOrEmpty(txtJson.Text))
                {
                    return null;
                }
                else
                {
                    return JToken.Parse(txtJson.Text);
                }
            }
            set
            {
                txtJson.Text = value?.ToString(Formatting.Indented);
            }
        }

        public bool ReadOnly
        {
            get
            {
                return txtJson.ReadOnly;
            }
            set
            {
                txtJson.ReadOnly = value;
            }
        }

        public void ResetHighlight()
        {
            txtJson.ResetHighlight();
        }

        public void HighlightPath(string path, System.Drawing.Color color)
        {
            // A path that matches nothing yields null and nothing is highlighted; invalid text
            // throws from the Json read.
            var token = Json?.SelectToken(path);
            if (token != null)
            {
                HighlightItem(token, color);
            }
        }

        public void SynchronizeWith(JsonEditorControl otherControl)
        {
            txtJson.SynchronizeWith(otherControl.txtJson);
        }

        private void InitializeDisplay()
        {
            try
            {
                _textChangedDebounceDispatcher = new DebounceDispatcher();
                pbError.Visible = false;
                pbError.Image = ResourceBranding.ErrorIndicator_Red;
                ctxActions.Renderer = MenuRenderer.Instance;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void HighlightItem(JToken item, System.Drawing.Color color)
        {
            var startLineNumber = (item as IJsonLineInfo)?.LineNumber - 1;
            var endLineNumber = !item.HasValues ? (startLineNumber + 1) : ((item.Last as IJsonLineInfo)?.LineNumber + 1);
            if (startLineNumber != null)
            {
                var start = txtJson.GetFirstCharIndexFromLine((int)startLineNumber);
                var end = txtJson.GetFirstCharIndexFromLine((int)endLineNumber);
                txtJson.HighlightText(start, end - start, color);
            }
        }

        private void ValidateJsonAndRaiseJsonChanged()
        {
            try
            {
                pbError.Visible = false;
                // The parse only validates; its result is discarded, and empty text counts as
                // valid and still raises JsonChanged.
                if (!string.IsNullOrEmpty(txtJson.Text))
                {
                    var jt = JToken.Parse(txtJson.Text);
                }
                JsonChanged?.Invoke(this, System.EventArgs.Empty);
            }
            catch (JsonReaderException ex)
            {
                pbError.Visible = true;
                pbError.ToolTipText = ex.Message;
            }
        }

        private JToken GetMousePositionToken()
        {
            var mouseCharIndex = txtJson.GetCharIndexFromPosition(txtJson.PointToClient(MousePosition));
            // Converts the 0-based text box line to the 1-based line number passed on.
            var mouseLine = txtJson.GetLineFromCharIndex(mouseCharIndex) + 1;
            return JsonUtil.GetTokenFromLine(Json, mouseLine);
        }

        private MenuEntry CreateFormatDocumentMenuEntry()
        {
            return new MenuEntry
            {
                DisplayName = "Format Document",
                GroupID = 4,
                ShortcutKeys = Keys.F | Keys.Shift | Keys.Alt,
                EventHandler = new MenuEntryEventHandler((args) =>
                {
                    FormatDocument();
                })
            };
        }

        private void FormatDocument()
        {
            try
            {
                // The caret index refers to the old text, so after reindenting it may land on a
                // different character.
                var caretPosition = txtJson.SelectionStart;
                // If the text does not parse, the exception is swallowed and the text is left
                // unchanged.
                txtJson.Text = Json?.ToString(Formatting.Indented);
                txtJson.SelectionStart = caretPosition;
            }
            catch
            {
            }
        }

        private bool OnActions_Needed(object sender, JsonActionsNeededEventArgs e)
        {
            Actions_Needed?.Invoke(sender, e);
            // The format entry counts as an action, so an editable control shows its menu unless a
            // subscriber cancels.
            return !e.Cancel && e.ContainsAction;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes menu items and event hooks before the components are disposed.
                MenuUtil.ClearToolStripItemCollection(ctxActions.Items, MenuUtil.ItemClickEventHandler);
                txtJson.TextChanged -= txtJson_TextChanged;
                ctxActions.Opening -= ctxActions_Opening;
                components?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
