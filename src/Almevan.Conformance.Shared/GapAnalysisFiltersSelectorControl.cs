/*
 * Offers one radio button per GapAnalysisFiltersType plus a box for a custom filename. The buttons
 * are built from a dictionary in InitializeComponent and stacked 26 pixels apart. The model is
 * copied into the controls when set and read back from them in the getter, so reading the property
 * returns what the user chose. OK, Cancel and the tip's Close link only raise events, and the
 * presenter decides what follows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared.UI;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Dialog choosing the gap analysis filters: one of the flows between the two specifications, no flow, or a custom
    /// filters file; an information tip explains the choice until the user closes it.
    /// </summary>
    public class GapAnalysisFiltersSelectorControl : GenericDialogControl, IGapAnalysisFiltersSelectorControlView
    {
        #region Members

        private readonly GapAnalysisFiltersSelectorControlPresenter _presenter;
        private GapAnalysisFiltersSelectorModel _model;
        /// <summary>
        /// Lets both the getter and the setter map between a type and its button.
        /// </summary>
        private readonly Dictionary<GapAnalysisFiltersType, RadioButton> _radioButtons = new Dictionary<GapAnalysisFiltersType, RadioButton>();
        private TextBox txtCustomFilename;
        private Panel panInfoTip;
        private Button btnOk;
        private Button btnCancel;

        #endregion

        #region Events

        public event EventHandler<EventArgs> OK_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<EventArgs> InfoxBoxCloseClicked;

        #endregion

        #region Constructors

        public GapAnalysisFiltersSelectorControl(GapAnalysisFiltersSelectorControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the choice shown: setting it names the flows after the two specifications.
        /// </summary>
        public GapAnalysisFiltersSelectorModel GapAnalysisFiltersSelectorModel
        {
            get
            {
                if (_model != null)
                {
                    // Radio buttons in one container exclude each other, so at most one matches;
                    // if none is checked, the model keeps its earlier type.
                    foreach (KeyValuePair<GapAnalysisFiltersType, RadioButton> entry in _radioButtons)
                    {
                        if (entry.Value.Checked)
                        {
                            _model.SelectedGapAnalysisFiltersType = entry.Key;
                        }
                    }
                    // Copied on every read, so the getter is also what stores the user's input in
                    // the model.
                    _model.GapAnalysisFiltersTypeCustomFilename = txtCustomFilename.Text;
                }
                return _model;
            }
            set
            {
                _model = value;
                if (_model != null)
                {
                    _radioButtons[GapAnalysisFiltersType.LeftToRight].Text = String.Format("From {0} to {1}", _model.LeftSpecificationName, _model.RightSpecificationName);
                    _radioButtons[GapAnalysisFiltersType.RightToLeft].Text = String.Format("From {0} to {1}", _model.RightSpecificationName, _model.LeftSpecificationName);
                    // A changed filename raises TextChanged, which checks Custom, so the next line
                    // must come after it to leave the saved type checked.
                    txtCustomFilename.Text = _model.GapAnalysisFiltersTypeCustomFilename;
                    _radioButtons[_model.SelectedGapAnalysisFiltersType].Checked = true;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The radio buttons start at 48, below the 40-pixel tip panel, so showing the tip moves
        /// nothing.
        /// </summary>
        public void ShowInfoTip()
        {
            panInfoTip.Visible = true;
        }

        /// <summary>
        /// Each button moves top down 26, so five buttons take it from 48 to 178. The filename box
        /// sits at 178, the buttons at 218, and the height is 255. Typing a filename selects the
        /// Custom choice.
        /// </summary>
        private void InitializeComponent()
        {
            panInfoTip = new Panel { Dock = DockStyle.Top, Height = 40, Visible = false };
            var lblInfoTip = new Label { Text = "The filters keep the differences that matter for the flow of messages between the two specifications.", Dock = DockStyle.Fill };
            var lnkCloseInfoTip = new System.Windows.Forms.LinkLabel { Text = "Close", Dock = DockStyle.Right, AutoSize = true };
            lnkCloseInfoTip.LinkClicked += (sender, e) => InfoxBoxCloseClicked?.Invoke(this, EventArgs.Empty);
            panInfoTip.Controls.Add(lblInfoTip);
            panInfoTip.Controls.Add(lnkCloseInfoTip);

            var texts = new Dictionary<GapAnalysisFiltersType, string>
            {
                { GapAnalysisFiltersType.Bidirectional, "Bidirectional" },
                { GapAnalysisFiltersType.LeftToRight, "Left to right" },
                { GapAnalysisFiltersType.RightToLeft, "Right to left" },
                { GapAnalysisFiltersType.NoFlow, "No flow" },
                { GapAnalysisFiltersType.Custom, "Custom filters file:" }
            };
            int top = 48;
            foreach (KeyValuePair<GapAnalysisFiltersType, string> entry in texts)
            {
                var radioButton = new RadioButton { Text = entry.Value, AutoSize = true, Location = new Point(12, top) };
                _radioButtons.Add(entry.Key, radioButton);
                Controls.Add(radioButton);
                top += 26;
            }
            txtCustomFilename = new TextBox { Location = new Point(32, top), Width = 330, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            txtCustomFilename.TextChanged += (sender, e) => _radioButtons[GapAnalysisFiltersType.Custom].Checked = true;

            btnOk = new Button { Text = "OK", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(206, top + 40), Size = new Size(75, 25) };
            btnCancel = new Button { Text = "Cancel", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(287, top + 40), Size = new Size(75, 25) };
            btnOk.Click += (sender, e) => OK_Clicked?.Invoke(this, e);
            btnCancel.Click += (sender, e) => Cancel_Clicked?.Invoke(this, e);

            Controls.Add(txtCustomFilename);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            Controls.Add(panInfoTip);
            Size = new Size(374, top + 77);
        }

        #endregion
    }
}
