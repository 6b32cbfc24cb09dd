/*
 * Builds a dialog whose one filling panel hosts the log reference selector control passed to
 * ChangeControl, titled from the resource table under the key ttlHL7ReferenceSelector. The
 * selector control and its presenter are created by the navigation manager through
 * ShowLogReferenceSelector. The form's FormClosed is passed on as Form_Closed, and the presenter
 * is registered last, after the panel exists.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Dialog hosting the log reference selector: the specification and the message files or data access
    /// connection of a log.
    /// </summary>
    public class HL7ReferenceSelector : BaseForm, IHL7ReferenceSelectorView
    {
        #region Members

        private readonly HL7ReferenceSelectorPresenter _presenter;
        private readonly Panel _panSelector;

        #endregion

        #region Events

        public event EventHandler<EventArgs> Form_Closed;

        #endregion

        #region Constructors

        public HL7ReferenceSelector(HL7ReferenceSelectorPresenter presenter)
        {
            _presenter = presenter;
            Size = new System.Drawing.Size(800, 720);
            // Set before registration, so any title the presenter assigns through Title replaces
            // this resource title.
            Text = Almevan.Shared.Util.ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlHL7ReferenceSelector");
            _panSelector = new Panel { Dock = DockStyle.Fill };
            Controls.Add(_panSelector);
            // Raised after the form has closed, whether through CloseHL7ReferenceSelector or by
            // the user closing the window.
            FormClosed += (sender, e) => Form_Closed?.Invoke(this, EventArgs.Empty);

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public string Title
        {
            // Maps straight onto the form's caption.
            get { return Text; }
            set { Text = value; }
        }

        #endregion

        #region Methods

        public void CloseHL7ReferenceSelector()
        {
            Close();
        }

        public LogReferenceSelectorControlPresenter ShowLogReferenceSelector()
        {
            // This dialog is passed as the owner; the returned presenter drives the selector.
            return NavigationManager.Instance.ShowLogReferenceSelector(this);
        }

        /// <summary>
        /// Shows the selector control in the dialog.
        /// </summary>
        /// <param name="control">Log reference selector.</param>
        public void ChangeControl(Control control)
        {
            // Docking before adding makes the selector fill the panel at once; clearing first
            // leaves the given control as the panel's only child, replacing any earlier selector.
            control.Dock = DockStyle.Fill;
            _panSelector.Controls.Clear();
            _panSelector.Controls.Add(control);
        }

        #endregion
    }
}
