/*
 * Edits the run settings of one scenario, action or task in place. A two-column table of labels
 * and inputs is built in code, and UpdateDisplay copies the model's IConfigurationDetail into the
 * inputs. Any input change runs Field_Changed, which writes every input back to that same object
 * and raises ConfigurationDetail_DataChanged. The _updating flag keeps the two directions apart,
 * so filling the inputs never counts as a user edit. The presenter is registered last, once every
 * input and handler exists.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;

namespace Almevan.Test.Shared
{
    /// <summary>
    /// The execution settings of a scenario, action or task: waits before and after, loop quantity,
    /// percentage of executions and when the generated values are instantiated.
    /// </summary>
    public class ConfigurationDetailControl : BaseControl, IConfigurationDetailControlView
    {
        #region Members

        private readonly ConfigurationDetailControlPresenter _presenter;
        private ConfigurationDetailModel _configurationDetail;
        private readonly TableLayoutPanel _tlpMain;
        private readonly NumericUpDown _numMinWaitBeforeStart;
        private readonly NumericUpDown _numMaxWaitBeforeStart;
        private readonly NumericUpDown _numMinWaitAfterEnd;
        private readonly NumericUpDown _numMaxWaitAfterEnd;
        private readonly TextBox _txtLoopQuantity;
        private readonly NumericUpDown _numPercentToExecute;
        private readonly CheckBox _chkInstanciateNow;
        /// <summary>
        /// True only while UpdateDisplay writes to the inputs. Field_Changed returns at once while
        /// it is set; without it, every Value or Text assignment there would write the model back
        /// and raise ConfigurationDetail_DataChanged.
        /// </summary>
        private bool _updating;

        #endregion

        #region Events

        public event EventHandler<EventArgs> ConfigurationDetail_DataChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationDetailControl"/> class.
        /// </summary>
        /// <param name="presenter">The presenter of the control.</param>
        public ConfigurationDetailControl(ConfigurationDetailControlPresenter presenter)
        {
            _presenter = presenter;

            // Column 0 holds the labels and column 1 the inputs. AutoScroll lets the rows scroll
            // when the control is shorter than the table.
            _tlpMain = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            // Rows appear in the order of these calls, because AddRow puts each one at the current
            // RowCount.
            _numMinWaitBeforeStart = AddNumeric("lblConfigurationDetailControl_MinWaitBeforeStart", int.MaxValue);
            _numMaxWaitBeforeStart = AddNumeric("lblConfigurationDetailControl_MaxWaitBeforeStart", int.MaxValue);
            _numMinWaitAfterEnd = AddNumeric("lblConfigurationDetailControl_MinWaitAfterEnd", int.MaxValue);
            _numMaxWaitAfterEnd = AddNumeric("lblConfigurationDetailControl_MaxWaitAfterEnd", int.MaxValue);
            // The loop quantity is free text, not a number, and Field_Changed stores it exactly as
            // typed.
            _txtLoopQuantity = new TextBox { Width = 200 };
            AddRow("lblConfigurationDetailControl_LoopQuantity", _txtLoopQuantity);
            _numPercentToExecute = AddNumeric("lblConfigurationDetailControl_PercentToExecute", 100);
            _chkInstanciateNow = new CheckBox { AutoSize = true };
            AddRow("lblConfigurationDetailControl_InstanciateGeneratedParameterValuesNow", _chkInstanciateNow);
            Controls.Add(_tlpMain);

            // The numeric inputs are hooked inside AddNumeric, so only the text box and the check
            // box need hooking here.
            _txtLoopQuantity.TextChanged += Field_Changed;
            _chkInstanciateNow.CheckedChanged += Field_Changed;

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The settings shown.
        /// </summary>
        public ConfigurationDetailModel ConfigurationDetail
        {
            get { return _configurationDetail; }
            set
            {
                _configurationDetail = value;
                UpdateDisplay();
            }
        }

        /// <summary>
        /// Whether the settings changed since the flag was last cleared.
        /// </summary>
        public bool ConfigurationDetailDataChanged { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Shows the values of the model.
        /// </summary>
        public void UpdateDisplay()
        {
            // The flag is set before any input is touched and cleared in finally, so an exception
            // from an assignment cannot leave Field_Changed muted for good.
            _updating = true;
            try
            {
                IConfigurationDetail detail = _configurationDetail?.ConfigurationDetail;
                // Disabling the table disables every input in it, so nothing can be edited when
                // there is no model or the model is read-only. The inputs then keep whatever they
                // last showed.
                _tlpMain.Enabled = detail != null && !_configurationDetail.IsReadOnly;
                if (detail != null)
                {
                    _numMinWaitBeforeStart.Value = detail.MinWaitBeforeStart;
                    _numMaxWaitBeforeStart.Value = detail.MaxWaitBeforeStart;
                    _numMinWaitAfterEnd.Value = detail.MinWaitAfterEnd;
                    _numMaxWaitAfterEnd.Value = detail.MaxWaitAfterEnd;
                    _txtLoopQuantity.Text = detail.LoopQuantity;
                    // Clamped to the input's range of 0 to 100, because NumericUpDown.Value throws
                    // outside Minimum and Maximum: 150 shows as 100 and -5 as 0. The model keeps
                    // 150 until any field changes, and Field_Changed then writes 100 back.
                    _numPercentToExecute.Value = Math.Max(0, Math.Min(100, detail.PercentToExecute));
                    _chkInstanciateNow.Checked = detail.InstanciateGeneratedParameterValuesNow;
                }
            }
            finally
            {
                _updating = false;
            }
        }

        #endregion

        #region Private methods

        private NumericUpDown AddNumeric(string labelKey, int maximum)
        {
            // Minimum 0 and the given maximum bound what the user can enter. With no decimal
            // places, the value casts to int without loss in Field_Changed.
            var numeric = new NumericUpDown { Minimum = 0, Maximum = maximum, Width = 120 };
            numeric.ValueChanged += Field_Changed;
            AddRow(labelKey, numeric);
            return numeric;
        }

        private void AddRow(string labelKey, Control control)
        {
            var label = new Label { AutoSize = true, Text = ResourceUtil.GetResource(Resource.ResourceManager, labelKey), Anchor = AnchorStyles.Left };
            // RowCount serves as the index of the next free row: the first call fills row 0 and
            // leaves RowCount at 1.
            _tlpMain.Controls.Add(label, 0, _tlpMain.RowCount);
            _tlpMain.Controls.Add(control, 1, _tlpMain.RowCount);
            _tlpMain.RowCount++;
        }

        private void Field_Changed(object sender, EventArgs e)
        {
            // Every input is written back on any single change, not just the one that fired, so
            // the model always matches the whole form. Nothing happens while UpdateDisplay runs or
            // when no model is set.
            IConfigurationDetail detail = _configurationDetail?.ConfigurationDetail;
            if (_updating || detail == null)
            {
                return;
            }

            detail.MinWaitBeforeStart = (int)_numMinWaitBeforeStart.Value;
            detail.MaxWaitBeforeStart = (int)_numMaxWaitBeforeStart.Value;
            detail.MinWaitAfterEnd = (int)_numMinWaitAfterEnd.Value;
            detail.MaxWaitAfterEnd = (int)_numMaxWaitAfterEnd.Value;
            detail.LoopQuantity = _txtLoopQuantity.Text;
            detail.PercentToExecute = (int)_numPercentToExecute.Value;
            detail.InstanciateGeneratedParameterValuesNow = _chkInstanciateNow.Checked;

            ConfigurationDetail_DataChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
