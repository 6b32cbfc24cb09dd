using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Combo box of the text encodings (name shown, encoding name as value); another encoding name may be typed.
    /// </summary>
    public class EncodingComboBox : ComboBox
    {
        #region Events

        /// <summary>
        /// Raised when the selected or typed encoding changed (the binding of <see cref="SelectedEncoding"/> listens to it).
        /// </summary>
        public event EventHandler SelectedEncodingChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the encoding name: the value of the selected item, or the typed text.
        /// </summary>
        public string SelectedEncoding
        {
            get
            {
                string value = SelectedValue as string;
                return value != null ? value : (string.IsNullOrEmpty(Text) ? null : Text);
            }
            set
            {
                List<KeyValuePair<string, string>> items = DataSource as List<KeyValuePair<string, string>>;
                if (items != null && value != null && items.Any(item => string.Equals(item.Value, value, StringComparison.OrdinalIgnoreCase)))
                {
                    SelectedValue = items.First(item => string.Equals(item.Value, value, StringComparison.OrdinalIgnoreCase)).Value;
                }
                else
                {
                    SelectedIndex = -1;
                    Text = value ?? string.Empty;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fill the list with the known encodings.
        /// </summary>
        /// <param name="addDefaultSystemEncodingItem">true to offer the HL7 reader's default encoding as first item</param>
        /// <param name="sortEncoding">true to sort the encodings by name</param>
        public void InitializeComponent(bool addDefaultSystemEncodingItem, bool sortEncoding)
        {
            List<KeyValuePair<string, string>> items = EncodingUtil.GetEncodingList(addDefaultSystemEncodingItem, true);
            if (sortEncoding)
            {
                items = items.OrderBy(item => item.Key, StringComparer.OrdinalIgnoreCase).ToList();
            }

            string selectedEncoding = SelectedEncoding;
            DisplayMember = "Key";
            ValueMember = "Value";
            DataSource = items;
            SelectedEncoding = selectedEncoding;
        }

        #endregion

        #region Overrides

        protected override void OnSelectedValueChanged(EventArgs e)
        {
            base.OnSelectedValueChanged(e);
            SelectedEncodingChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnTextUpdate(EventArgs e)
        {
            base.OnTextUpdate(e);
            SelectedEncodingChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Draw the item names (the designer sets an owner drawn list).
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        #endregion
    }
}
