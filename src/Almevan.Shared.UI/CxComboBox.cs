using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI
{
    public class CxComboBox : ComboBox
    {
        #region Ctor
        public CxComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
        }
        #endregion

        #region Protected Methods
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            try
            {
                e.DrawBackground();
                if (e.State == DrawItemState.Focus)
                {
                    //Useful for when the user is reviewing items using the arrow keys.
                    e.DrawFocusRectangle();
                }

                int indexItem = e.Index;

                //A valid index? If not, make sure the drawing eventually stops.
                if (indexItem < 0 || indexItem >= Items.Count)
                {
                    return;
                }

                // Get the object at the current index
                var item = Items[indexItem];

                Color textColor = e.ForeColor;
                // Get display text from item
                String text = GetItemText(item);

                using (SolidBrush textBrush = new SolidBrush(textColor))
                {
                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    e.Graphics.DrawString(text, e.Font, textBrush, e.Bounds);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);

            try
            {
                int currentDropDownWidth = DropDownWidth;
                var g = this.CreateGraphics();
                Font font = this.Font;
                int scrollbarSize = (this.Items.Count > MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0;

                // Determine the width of the widest item (including the potential scrollbar)
                foreach (string item in Items.Cast<object>().Select(item => this.GetItemText(item)))
                {
                    int itemWidth = (int)g.MeasureString(item, font).Width + scrollbarSize;

                    if (currentDropDownWidth < itemWidth)
                    {
                        currentDropDownWidth = itemWidth;
                    }
                }

                // Set the width of the drop down list to the width of the widest item
                DropDownWidth = currentDropDownWidth;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            //Do not allow the typing to change the content if in ReadOnly mode.
            e.Handled = ReadOnly;

            base.OnKeyPress(e);
        }
        #endregion

        #region Properties
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get
            {
                return DropDownStyle == ComboBoxStyle.Simple;
            }
            set
            {
                DropDownStyle = value ? ComboBoxStyle.Simple : ComboBoxStyle.DropDownList;
            }
        }
        #endregion
    }
}
