/*
 * Shows a clickable image for an action kind, with a hand cursor. Setting the action updates the
 * tool tip and the image together. The image comes from the branding resources for four action
 * kinds. Every other kind gets a drawn button with "..." on it, and so does a resource image one
 * pixel wide or less.
 */
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Small image button (browse, edit, refresh …) beside a field; its image and tool tip follow its <see cref="ActionType"/>.
    /// </summary>
    public class CommonActionButton : PictureBox
    {
        #region Member Variables
        private CommonActionType _actionType;
        #endregion

        #region Constructor

        /// <summary>
        /// Create a browse button.
        /// </summary>
        public CommonActionButton()
        {
            Cursor = Cursors.Hand;
            // Goes through the property setter, so a new button already has the image and tool tip
            // of the enum's zero value.
            ActionType = default(CommonActionType);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the action the button stands for.
        /// </summary>
        public CommonActionType ActionType
        {
            get
            {
                return _actionType;
            }
            set
            {
                _actionType = value;
                // The tool tip is the enum member's name, e.g. CommonActionType.Edit shows "Edit".
                ToolTipText = value.ToString();
                Image = GetActionImage(value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The branded image of an action; actions without one get a drawn "..." button.
        /// </summary>
        private static Image GetActionImage(CommonActionType actionType)
        {
            Image image = null;
            // Kinds not listed leave image null and fall through to the drawn bitmap.
            switch (actionType)
            {
                case CommonActionType.Edit:
                    image = ResourceBranding.DataGridCell_Edit;
                    break;
                case CommonActionType.Refresh:
                    image = ResourceBranding.Refresh;
                    break;
                case CommonActionType.Add:
                    image = ResourceBranding.DataGridCell_Add;
                    break;
                case CommonActionType.Import:
                    image = ResourceBranding.DataGridCell_Import;
                    break;
            }

            // A missing image, or one at most one pixel wide, counts as absent.
            if (image != null && image.Width > 1)
            {
                return image;
            }

            // A fresh 22 by 20 bitmap is drawn on every call for such kinds.
            Bitmap bitmap = new Bitmap(22, 20);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(SystemColors.Control);
                // The rectangle is one pixel smaller than the bitmap because DrawRectangle's
                // outline covers width plus one pixels. This keeps the right and bottom edges
                // inside the 22 by 20 area.
                graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, bitmap.Width - 1, bitmap.Height - 1);
                TextRenderer.DrawText(graphics, "...", SystemFonts.DefaultFont, new Rectangle(0, 0, bitmap.Width, bitmap.Height), SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            return bitmap;
        }

        #endregion
    }
}
