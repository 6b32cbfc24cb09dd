/*
 * Builds a 500 by 500 dialog in code. A drop-down list of specifications is docked at the top, a
 * panel fills the middle for the trigger event list, and a right-to-left row of OK and Cancel
 * buttons sits at the bottom. Each control event is raised again as one of the view's own events,
 * with the dialog as sender, so the presenter holds the logic. The presenter fills Specifications,
 * reads SelectedSpecification and switches OkEnabled. ShowTriggerEventListControl passes the work
 * to NavigationManager, and AddControlTriggerEventList puts a given tree into the panel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Dialog choosing a specification and one of its trigger events, to create a message of it.
    /// </summary>
    public class SelectMessage : BaseForm, ISelectMessageView
    {
        #region Members

        private readonly SelectMessagePresenter _presenter;
        private readonly ComboBox _cbxSpecification;
        private readonly Panel _panTriggerEvents;
        private readonly Button _btnOk;
        private readonly Button _btnCancel;
        /// <summary>
        /// Never null after the setter, which turns null into an empty list; the combo box items
        /// are rebuilt from this list on each set.
        /// </summary>
        private List<LibraryDocument> _specifications = new List<LibraryDocument>();

        #endregion

        #region Events

        public event EventHandler<EventArgs> SpecificationDefinition_SelectionChanged;
        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Constructors

        public SelectMessage(SelectMessagePresenter presenter)
        {
            _presenter = presenter;
            Size = new System.Drawing.Size(500, 500);
            // DisplayMember "Name" shows each specification's Name property. DropDownList blocks
            // free text, so SelectedItem is one of the items or null.
            _cbxSpecification = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
            _panTriggerEvents = new Panel { Dock = DockStyle.Fill };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            _btnOk = new Button { Text = "OK", AutoSize = true };
            _btnCancel = new Button { Text = "Cancel", AutoSize = true };
            // With RightToLeft flow the first control added sits rightmost, so Cancel ends at the
            // right edge with OK to its left.
            buttons.Controls.AddRange(new Control[] { _btnCancel, _btnOk });
            // Adding the Fill panel first puts it at the front of the z-order, which WinForms
            // docks last, so it takes only the space the top combo box and bottom buttons leave.
            Controls.Add(_panTriggerEvents);
            Controls.Add(_cbxSpecification);
            Controls.Add(buttons);

            _cbxSpecification.SelectedIndexChanged += (sender, e) => SpecificationDefinition_SelectionChanged?.Invoke(this, EventArgs.Empty);
            _btnOk.Click += (sender, e) => Ok_Clicked?.Invoke(this, EventArgs.Empty);
            _btnCancel.Click += (sender, e) => Cancel_Clicked?.Invoke(this, EventArgs.Empty);

            // Comes after the controls are built and the events wired, so whatever the presenter
            // does on registration finds them in place.
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public bool OkEnabled
        {
            set { _btnOk.Enabled = value; }
        }

        public List<LibraryDocument> Specifications
        {
            get { return _specifications; }
            set
            {
                _specifications = value ?? new List<LibraryDocument>();
                // Replacing the list drops the old items and with them the current selection.
                _cbxSpecification.Items.Clear();
                foreach (var specification in _specifications)
                {
                    _cbxSpecification.Items.Add(specification);
                }
            }
        }

        public LibraryDocument SelectedSpecification
        {
            get { return _cbxSpecification.SelectedItem as LibraryDocument; }
            // A programmatic change of the selected index also raises
            // SpecificationDefinition_SelectionChanged through the handler wired in the
            // constructor.
            set { _cbxSpecification.SelectedItem = value; }
        }

        #endregion

        #region Methods

        public void CloseSelectMessage()
        {
            Close();
        }

        public TriggerEventListControlPresenter ShowTriggerEventListControl()
        {
            return NavigationManager.Instance.ShowTriggerEventListControl(this);
        }

        /// <summary>
        /// Shows the trigger event tree in the dialog.
        /// </summary>
        /// <param name="control">Trigger event tree.</param>
        internal void AddControlTriggerEventList(TriggerEventListControl control)
        {
            control.Dock = DockStyle.Fill;
            // Clearing first means a second call replaces the tree instead of stacking another one
            // in the panel.
            _panTriggerEvents.Controls.Clear();
            _panTriggerEvents.Controls.Add(control);
        }

        #endregion
    }
}
