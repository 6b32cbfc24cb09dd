using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Path of folders shown as links separated by "&gt;"; a click on a link raises <see cref="Breadcrumb_Clicked"/>
    /// with the value of that step of the path.
    /// </summary>
    public class Breadcrumb : BaseControl
    {
        #region Member Variables
        private readonly FlowLayoutPanel _flpPath;
        private List<KeyValuePair<string, object>> _breadcrumbPath = new List<KeyValuePair<string, object>>();
        #endregion

        #region Events

        /// <summary>
        /// Raised when a step of the path is clicked; the argument holds that step's value.
        /// </summary>
        public event EventHandler<ObjectEventArgs> Breadcrumb_Clicked;

        #endregion

        #region Constructor

        /// <summary>
        /// Create an empty breadcrumb.
        /// </summary>
        public Breadcrumb()
        {
            _flpPath = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                WrapContents = false,
                AutoScroll = false,
                Margin = new Padding(0),
                Padding = new Padding(0),
                BackColor = Color.Transparent
            };
            Controls.Add(_flpPath);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the steps of the path (text shown, value given back when clicked), from the root.
        /// </summary>
        public List<KeyValuePair<string, object>> BreadcrumbPath
        {
            get
            {
                return _breadcrumbPath;
            }
            set
            {
                _breadcrumbPath = value ?? new List<KeyValuePair<string, object>>();
                UpdateBreadcrumb();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Remove all steps.
        /// </summary>
        public void ClearBreadcrumb()
        {
            BreadcrumbPath = null;
        }

        private void UpdateBreadcrumb()
        {
            _flpPath.SuspendLayout();
            foreach (Control control in _flpPath.Controls)
            {
                if (control is LinkLabel)
                {
                    ((LinkLabel)control).LinkClicked -= Step_LinkClicked;
                }
            }
            while (_flpPath.Controls.Count > 0)
            {
                _flpPath.Controls[0].Dispose();
            }

            for (int i = 0; i < _breadcrumbPath.Count; i++)
            {
                if (i > 0)
                {
                    _flpPath.Controls.Add(new Label { Text = ">", AutoSize = true, ForeColor = ForeColor, Margin = new Padding(0, 3, 0, 0) });
                }

                LinkLabel step = new LinkLabel
                {
                    Text = _breadcrumbPath[i].Key,
                    Tag = _breadcrumbPath[i].Value,
                    AutoSize = true,
                    LinkBehavior = LinkBehavior.HoverUnderline,
                    LinkColor = ForeColor,
                    ActiveLinkColor = ForeColor,
                    Margin = new Padding(0, 3, 0, 0)
                };
                step.LinkClicked += Step_LinkClicked;
                _flpPath.Controls.Add(step);
            }
            _flpPath.ResumeLayout(true);
        }

        #endregion

        #region Event Handling

        private void Step_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Breadcrumb_Clicked?.Invoke(this, new ObjectEventArgs(((LinkLabel)sender).Tag));
        }

        #endregion
    }
}
