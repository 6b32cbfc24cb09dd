using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    [Designer(typeof(TabPageDesigner))]
    public class TabPage : ContainerControl
    {
        #region Memeber Variables
        private int _imgIndex;
        private bool _isHighlighted;
        private bool _displayed = true;
        #endregion

        #region Constructor
        public TabPage()
        {
            InitializeComponent();

            base.Dock = DockStyle.Fill;
            _imgIndex = -1;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the defined tab icon that's held in the image list bound to the parent tab control
        /// </summary>
        public int ImageIndex
        {
            get
            {
                return _imgIndex;
            }

            set
            {
                _imgIndex = value;
            }
        }

        /// <summary>
        /// Gets/Sets state of the Tab
        /// </summary>
        public bool Displayed
        {
            get
            {
                return _displayed;
            }
            set
            {
                _displayed = value;
                // The tab strip shows the tabs of the displayed pages only.
                if (Parent != null)
                {
                    Parent.PerformLayout();
                    Parent.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets/Sets highlight status of Tab
        /// </summary>
        public bool IsHighlighted
        {
            get
            {
                return _isHighlighted;
            }
            set
            {
                _isHighlighted = value;
            }
        }

        /// <summary>
        /// Docking is not a possibility
        /// </summary>
        public override DockStyle Dock
        {
            get
            {
                return base.Dock;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets/Sets Text representation of Tab
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        #endregion


        /// <summary>
        /// Use a different collection that allows only adding TabPages to the TabControl
        /// </summary>
        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new TabPage.ControlCollection(this);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.BackColor = Color.White;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The TabPage.ControlCollection will only allow the addition of TabPages and and derived classes.
        /// </summary>
        public class ControlCollection : Control.ControlCollection
        {
            public ControlCollection(Control owner)
                : base(owner)
            {
                if (owner == null)
                {
                    throw new ArgumentNullException("owner", "Tried to create a TabPage.ControlCollection with a null owner.");
                }
                if (!(owner is TabPage))
                {
                    throw new ArgumentException("Tried to create a TabPage.ControlCollection with a non-TabPage owner.", "owner");
                }
            }

            public override void Add(Control value)
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "Tried to add a null value to the TabPage.ControlCollection.");
                }
                if (value is TabPage)
                {
                    throw new ArgumentException("Tried to add a TabPage control to the TabPage.ControlCollection.", "value");
                }
                base.Add(value);
            }
        }
    }
}
