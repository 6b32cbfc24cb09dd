using System;
using System.Drawing;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Picture box (used as an image button) that shows <see cref="ImageHovered"/> while the mouse is over it.
    /// </summary>
    public class MouseHoverPictureBox : PictureBox
    {
        #region Member Variables
        private Image _imageHovered;
        private Image _imageNormal;
        private bool _showsHoveredImage;
        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the image shown while the mouse is over the control (null: the normal image stays).
        /// </summary>
        public Image ImageHovered
        {
            get
            {
                return _imageHovered;
            }
            set
            {
                if (_showsHoveredImage && Image != _imageHovered)
                {
                    // The normal image was changed while the hovered one was shown
                    _imageNormal = Image;
                }

                _imageHovered = value;
                if (_showsHoveredImage)
                {
                    Image = value ?? _imageNormal;
                }
            }
        }

        #endregion

        #region Overrides

        protected override void OnMouseEnter(EventArgs e)
        {
            if (_imageHovered != null && !_showsHoveredImage)
            {
                _imageNormal = Image;
                _showsHoveredImage = true;
                Image = _imageHovered;
            }
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (_showsHoveredImage)
            {
                _showsHoveredImage = false;
                if (Image == _imageHovered)
                {
                    Image = _imageNormal;
                }
            }
            base.OnMouseLeave(e);
        }

        #endregion
    }
}
