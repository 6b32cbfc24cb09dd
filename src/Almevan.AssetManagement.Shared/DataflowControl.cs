using System.Drawing;
using Almevan.Shared.UI;

namespace Almevan.AssetManagement.Shared
{
    /// <summary>
    /// The "Dataflow" tool of the Drawings toolbox: dragged onto a system of the canvas, it starts a new dataflow there.
    /// Greyed when no dataflow can be created (read-only diagram, fewer than two systems).
    /// </summary>
    public class DataflowControl : DescriptivePicture
    {
        #region Fields

        private bool _canCreateDataflow = true;
        private bool _readOnly;
        private bool _highlighted;
        private bool _mouseOver;

        #endregion

        #region Properties

        /// <summary>
        /// The name shown under the tool.
        /// </summary>
        public string ItemName
        {
            get { return Text; }
            set { Text = value; }
        }

        public bool CanCreateDataflow
        {
            get { return _canCreateDataflow; }
            set
            {
                _canCreateDataflow = value;
                UpdateState();
            }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                UpdateState();
            }
        }

        public bool Highlighted
        {
            get { return _highlighted; }
            set
            {
                _highlighted = value;
                UpdateState();
            }
        }

        public bool MouseOver
        {
            get { return _mouseOver; }
            set
            {
                _mouseOver = value;
                UpdateState();
            }
        }

        #endregion

        #region Methods

        protected override void OnMouseEnter(System.EventArgs e)
        {
            MouseOver = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            MouseOver = false;
            base.OnMouseLeave(e);
        }

        private void UpdateState()
        {
            ForeColor = _canCreateDataflow && !_readOnly ? (_highlighted || _mouseOver ? Color.FromArgb(22, 116, 178) : Color.Black) : Color.Gray;
        }

        #endregion
    }
}
