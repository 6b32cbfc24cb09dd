using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI;

namespace Almevan.Connectors.Iguana.UI
{
    /// <summary>
    /// A tab of the channel control: rows of labelled fields bound to one model of the channel.
    /// </summary>
    public abstract class ChannelTabControl<TModel> : BaseControl
        where TModel : class
    {
        #region Fields

        private TModel _channel;
        private TableLayoutPanel panMain;
        private int _rowCount;

        #endregion

        #region Constructors and destructors

        protected ChannelTabControl()
        {
            panMain = new TableLayoutPanel { Name = "panMain", Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            panMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            BackColor = Color.White;
            Controls.Add(panMain);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearAllBindings();
                UnregisterPresenter();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Properties

        public TModel Channel
        {
            get { return _channel; }
            set
            {
                _channel = value;
                ClearAllBindings();

                if (_channel != null)
                {
                    AddBindings();
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Binds the fields to the model in <see cref="Channel"/>.
        /// </summary>
        protected abstract void AddBindings();

        /// <summary>
        /// Unregisters the view from its presenter.
        /// </summary>
        protected abstract void UnregisterPresenter();

        /// <summary>
        /// Removes the bindings of the fields.
        /// </summary>
        protected virtual void ClearAllBindings()
        {
            foreach (Control control in panMain.Controls)
            {
                control.DataBindings.Clear();
            }
        }

        /// <summary>
        /// Binds a property of a field to a property of the model, written back as the field changes.
        /// </summary>
        protected void Bind(Control control, string propertyName, string dataMember)
        {
            control.DataBindings.Add(propertyName, Channel, dataMember, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Adds a row with a label and a field.
        /// </summary>
        protected T AddRow<T>(string label, T control) where T : Control
        {
            panMain.Controls.Add(new Label { AutoSize = true, Text = label, Anchor = AnchorStyles.Left }, 0, _rowCount);
            panMain.Controls.Add(control, 1, _rowCount++);
            return control;
        }

        /// <summary>
        /// Adds a row with a field over both columns.
        /// </summary>
        protected T AddWideRow<T>(T control) where T : Control
        {
            panMain.Controls.Add(control, 0, _rowCount++);
            panMain.SetColumnSpan(control, 2);
            return control;
        }

        #endregion
    }
}
