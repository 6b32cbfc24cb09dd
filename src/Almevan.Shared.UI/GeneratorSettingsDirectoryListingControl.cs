/*
 * Settings view for the directory listing generator: a text box for the directory, a browse
 * button, and a label with the previous value of the sequence. Setting GeneratorSettings moves the
 * PropertyChanged subscription to the new model and rebinds through ResetBinding. The directory
 * binding writes back to the model and the previous value only displays; model changes are passed
 * on as GeneratorSettings_PropertyChanged. The browse button only raises BrowseDirectory_Clicked,
 * and the whole table is disabled when the model is read-only.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Settings of the directory listing generator: the directory whose file names are generated one after the other,
    /// and the previous value of the sequence.
    /// </summary>
    public class GeneratorSettingsDirectoryListingControl : BaseControl, IGeneratorSettingsDirectoryListingControlView
    {
        #region Member Variables
        private readonly GeneratorSettingsDirectoryListingControlPresenter _presenter;
        private GeneratorSettingsDirectoryListingModel _generatorSettings;
        private TableLayoutPanel tlpMain;
        private TextBox txtDirectory;
        private CommonActionButton btnBrowseDirectory;
        private Label lblPreviousValue;
        #endregion

        #region Events

        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        public event EventHandler<EventArgs> BrowseDirectory_Clicked;

        #endregion

        #region Constructor

        public GeneratorSettingsDirectoryListingControl(GeneratorSettingsDirectoryListingControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
            // Controls are built before RegisterView so the view handed to the presenter is
            // complete.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public GeneratorSettingsDirectoryListingModel GeneratorSettings
        {
            get
            {
                return _generatorSettings;
            }
            set
            {
                // Unhooking the previous model first means a replaced model no longer raises
                // events through this view.
                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged -= GeneratorSettings_PropertyChangedHandler;
                }

                _generatorSettings = value;
                ResetBinding();

                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged += GeneratorSettings_PropertyChangedHandler;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Bindings are cleared first so a repeated call does not bind the same property twice,
        /// which DataBindings.Add rejects; IsReadOnly is read only here, so a later change to it
        /// shows only after another call.
        /// </summary>
        public void ResetBinding()
        {
            txtDirectory.DataBindings.Clear();
            lblPreviousValue.DataBindings.Clear();

            if (_generatorSettings != null)
            {
                // OnValidation writes the text into the model's Directory when the text box
                // validates, for example when focus leaves it, not on each keystroke.
                txtDirectory.DataBindings.Add("Text", _generatorSettings, GeneratorSettingsDirectoryListingModel.PROPERTY_DIRECTORY, false, DataSourceUpdateMode.OnValidation);
                // DataSourceUpdateMode.Never keeps the previous value one way, from the model to
                // the label.
                lblPreviousValue.DataBindings.Add("Text", _generatorSettings, GeneratorSettingsDirectoryListingModel.PROPERTY_PREVIOUS_VALUE, false, DataSourceUpdateMode.Never);
                tlpMain.Enabled = !_generatorSettings.IsReadOnly;
            }
        }

        private void InitializeControls()
        {
            // Three columns: the caption sizes to its text, the middle column takes 100% of the
            // width left over, and the browse button sizes to itself; in row 1 the third column
            // stays empty.
            tlpMain = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 3, Name = "tlpMain" };
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            txtDirectory = new TextBox { Dock = DockStyle.Fill, Name = "txtDirectory" };
            btnBrowseDirectory = new CommonActionButton { ActionType = CommonActionType.BrowseFolder, SizeMode = PictureBoxSizeMode.AutoSize, Name = "btnBrowseDirectory" };
            btnBrowseDirectory.Click += btnBrowseDirectory_Click;
            lblPreviousValue = new Label { AutoSize = true, Anchor = AnchorStyles.Left, Name = "lblPreviousValue" };

            tlpMain.Controls.Add(new Label { Text = "Directory:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            tlpMain.Controls.Add(txtDirectory, 1, 0);
            tlpMain.Controls.Add(btnBrowseDirectory, 2, 0);
            tlpMain.Controls.Add(new Label { Text = "Previous value:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            tlpMain.Controls.Add(lblPreviousValue, 1, 1);

            BackColor = Color.White;
            Controls.Add(tlpMain);
            Name = "GeneratorSettingsDirectoryListingControl";
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The model is passed on as the sender.
        /// </summary>
        private void GeneratorSettings_PropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            GeneratorSettings_PropertyChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Choosing the directory is up to the handler; the view only raises the event.
        /// </summary>
        private void btnBrowseDirectory_Click(object sender, EventArgs e)
        {
            BrowseDirectory_Clicked?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// When disposing, unhooks the model's PropertyChanged and unregisters from the presenter.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (_generatorSettings != null)
                    {
                        _generatorSettings.PropertyChanged -= GeneratorSettings_PropertyChangedHandler;
                    }
                    _presenter?.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
