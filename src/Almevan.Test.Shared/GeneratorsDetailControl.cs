/*
 * Shows the generators of a model in a list bound to its Generators collection, with buttons to
 * add, copy and delete all. It also hosts the settings control of one generator in the right-hand
 * panel. The buttons and the list selection only raise events, and ShowGeneratorSettingsControl
 * and HideGeneratorSettingsControl swap what the right panel shows. Changes to the model and to
 * any single generator are both forwarded as GeneratorsDetail_PropertyChanged. The model's events
 * stay hooked only while that model is the one assigned.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;

namespace Almevan.Test.Shared
{
    /// <summary>
    /// The generators (variables) of a scenario suite: the list of generators on the left, the settings of the
    /// selected generator on the right. Shown in the <see cref="GeneratorsDetail"/> dialog.
    /// </summary>
    public class GeneratorsDetailControl : BaseControl, IGeneratorsDetailControlView
    {
        #region Members

        private readonly GeneratorsDetailControlPresenter _presenter;
        private GeneratorsDetailModel _generatorsDetail;
        private readonly SplitContainer _splMain;
        private readonly ToolStrip _tlsGenerators;
        private readonly ToolStripButton _btnAdd;
        private readonly ToolStripButton _btnCopy;
        private readonly ToolStripButton _btnDeleteAll;
        private readonly ListBox _lstGenerators;

        #endregion

        #region Events

        public event EventHandler<EventArgs> Generators_AddClick;
        public event EventHandler<EventArgs> Generators_DeleteAllClick;
        public event EventHandler<EventArgs> Generators_SelectionChanged;
        public event EventHandler<ObjectEventArgs> CopyGenerator_Clicked;
        public event EventHandler<PropertyChangingEventArgs> GeneratorsDetail_PropertyChanging;
        public event EventHandler<PropertyChangedEventArgs> GeneratorsDetail_PropertyChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorsDetailControl"/> class.
        /// </summary>
        /// <param name="presenter">The presenter of the control.</param>
        public GeneratorsDetailControl(GeneratorsDetailControlPresenter presenter)
        {
            _presenter = presenter;

            // Panel1 holds the tool strip and the list; Panel2 holds the settings of the selected
            // generator.
            _splMain = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 220 };
            _tlsGenerators = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            _btnAdd = new ToolStripButton(ResourceUtil.GetResource(Resource.ResourceManager, "lblVariablesDetailControlAddVariable"));
            _btnCopy = new ToolStripButton(ResourceUtil.GetResource(Resource.ResourceManager, "lblVariablesDetailControlCopyVariable"));
            _btnDeleteAll = new ToolStripButton(ResourceUtil.GetResource(Resource.ResourceManager, "lblVariablesDetailControlDeleteAll"));
            _lstGenerators = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name", IntegralHeight = false };

            _tlsGenerators.Items.AddRange(new ToolStripItem[] { _btnAdd, _btnCopy, _btnDeleteAll });
            // The list is added before the tool strip, so the strip docks at the top and the list
            // fills what is left.
            _splMain.Panel1.Controls.Add(_lstGenerators);
            _splMain.Panel1.Controls.Add(_tlsGenerators);
            Controls.Add(_splMain);

            _btnAdd.Click += (sender, e) => Generators_AddClick?.Invoke(this, EventArgs.Empty);
            _btnDeleteAll.Click += (sender, e) => Generators_DeleteAllClick?.Invoke(this, EventArgs.Empty);
            // SelectedGenerator is null when nothing is selected, and it is passed on as it is.
            _btnCopy.Click += (sender, e) => CopyGenerator_Clicked?.Invoke(this, new ObjectEventArgs(SelectedGenerator));
            _lstGenerators.SelectedIndexChanged += (sender, e) => Generators_SelectionChanged?.Invoke(this, EventArgs.Empty);

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The generators shown.
        /// </summary>
        public GeneratorsDetailModel GeneratorsDetail
        {
            get { return _generatorsDetail; }
            set
            {
                // The previous model is unhooked first, so its property and list changes no longer
                // reach this control once another model replaces it.
                if (_generatorsDetail != null)
                {
                    _generatorsDetail.PropertyChanged -= GeneratorsDetailModel_PropertyChanged;
                    _generatorsDetail.Generators.ListChanged -= Generators_ListChanged;
                }

                _generatorsDetail = value;
                // A null model leaves nothing hooked, and InitializeDisplay then empties the list
                // and disables the buttons.
                if (_generatorsDetail != null)
                {
                    _generatorsDetail.PropertyChanged += GeneratorsDetailModel_PropertyChanged;
                    _generatorsDetail.Generators.ListChanged += Generators_ListChanged;
                }

                InitializeDisplay();
            }
        }

        /// <summary>
        /// The generator selected in the list.
        /// </summary>
        public GeneratorModel SelectedGenerator
        {
            // The as cast gives null when nothing is selected. Setting a generator selects it in
            // the list.
            get { return _lstGenerators.SelectedItem as GeneratorModel; }
            set { _lstGenerators.SelectedItem = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the generators of the model and enables the commands that change them.
        /// </summary>
        public void InitializeDisplay()
        {
            // Binding to the collection itself lets the list follow the additions and removals it
            // raises, without a rebuild. DisplayMember shows each generator's Name.
            _lstGenerators.DataSource = _generatorsDetail == null ? null : _generatorsDetail.Generators;
            // No model counts as read-only. Add, copy and delete all are enabled only for a model
            // that can change.
            bool canChange = _generatorsDetail != null && !_generatorsDetail.IsReadOnly;
            _btnAdd.Enabled = canChange;
            _btnCopy.Enabled = canChange;
            _btnDeleteAll.Enabled = canChange;
        }

        /// <summary>
        /// Shows the settings of the selected generator.
        /// </summary>
        public GeneratorSettingsHL7ControlPresenter ShowGeneratorSettingsControl()
        {
            // The right panel is cleared first, so the new settings control replaces any one
            // already shown.
            HideGeneratorSettingsControl();

            GeneratorSettingsHL7ControlPresenter presenter = new GeneratorSettingsHL7ControlPresenter();
            // The preprocessor is turned off for generators edited here. The returned presenter is
            // the caller's only handle for giving this control its data.
            GeneratorSettingsControl control = new GeneratorSettingsControl(presenter)
            {
                PreprocessorEnabled = false,
                Dock = DockStyle.Fill
            };
            _splMain.Panel2.Controls.Add(control);
            return presenter;
        }

        /// <summary>
        /// Removes the settings of the generator shown.
        /// </summary>
        public void HideGeneratorSettingsControl()
        {
            // The removed controls are disposed, not just detached, so their window handles are
            // released.
            foreach (Control control in _splMain.Panel2.Controls)
            {
                control.Dispose();
            }

            _splMain.Panel2.Controls.Clear();
        }

        private void GeneratorsDetailModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwarded with the model as sender, so handlers can tell it apart from an item
            // change forwarded below.
            GeneratorsDetail_PropertyChanged?.Invoke(sender, e);
        }

        private void Generators_ListChanged(object sender, ListChangedEventArgs e)
        {
            // a generator changed: the presenter updates the settings shown
            if (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor != null)
            {
                // Only a change to one property of an existing generator passes this test.
                // e.NewIndex picks that generator, which becomes the sender, and the descriptor
                // gives the property name. Additions, removals and resets are left to the list box
                // binding.
                GeneratorsDetail_PropertyChanged?.Invoke(_generatorsDetail.Generators[e.NewIndex], new PropertyChangedEventArgs(e.PropertyDescriptor.Name));
            }
        }

        #endregion
    }
}
