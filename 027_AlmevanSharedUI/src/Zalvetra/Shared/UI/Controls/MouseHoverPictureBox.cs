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
        private bool _hovered;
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
                _imageHovered = value;
                if (_hovered && value != null)
                {
                    base.Image = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets the normal image.
        /// </summary>
        public new Image Image
        {
            get
            {
                return _imageNormal;
            }
            set
            {
                _imageNormal = value;
                base.Image = _hovered && _imageHovered != null ? _imageHovered : value;
            }
        }

        #endregion

        #region Overrides

        protected override void OnMouseEnter(EventArgs e)
        {
            _hovered = true;
            if (_imageHovered != null)
            {
                base.Image = _imageHovered;
            }
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _hovered = false;
            base.Image = _imageNormal;
            base.OnMouseLeave(e);
        }

        #endregion
    }
}
