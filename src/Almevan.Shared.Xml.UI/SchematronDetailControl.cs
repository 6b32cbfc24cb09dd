/*
 * Builds, at run time, one label and one text box for each writable string property of the
 * selected entity, and binds each box to that property. The presenter is registered in the
 * constructor and unregistered on dispose. Setting SchematronDetail removes the old rows,
 * unhooking their handlers, and then builds new ones. Each edit raises
 * SchematronDetail_PropertyChanged with the property name, which is read back from the text box
 * name. IsReadOnly is stored, so rows built later get it, and it is also applied at once to the
 * boxes already shown.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.Xml.UI.Presentation;

namespace Almevan.Shared.Xml.UI
{
    /// <summary>
    /// Detail of the part selected in the Schematron editor: a text box for each of its texts (id, title, context, test...).
    /// </summary>
    public class SchematronDetailControl : BaseControl, ISchematronDetailControlView
    {
        #region Private Variables

        private readonly SchematronDetailControlPresenter _presenter;
        private SchematronDetailModel _schematronDetail;
        private TableLayoutPanel tlpMain;
        /// <summary>
        /// Kept so that text boxes created by a later SchematronDetail assignment start with the
        /// current read-only state.
        /// </summary>
        private bool _isReadOnly;

        #endregion

        #region Constructors

        public SchematronDetailControl(SchematronDetailControlPresenter presenter)
        {
            _presenter = presenter;
            // tlpMain must exist before any property setter runs, so the layout is built before
            // the view is handed to the presenter.
            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Events

        public event EventHandler<PropertyChangingEventArgs> SchematronDetail_PropertyChanging;
        public event EventHandler<PropertyChangedEventArgs> SchematronDetail_PropertyChanged;

        #endregion

        #region Public Properties

        public SchematronDetailModel SchematronDetail
        {
            get { return _schematronDetail; }
            set
            {
                _schematronDetail = value;
                // Controls.Clear removes the boxes without disposing them, so their handlers are
                // detached first to stop them forwarding events.
                foreach (TextBox textBox in tlpMain.Controls.OfType<TextBox>())
                {
                    textBox.TextChanged -= txtProperty_TextChanged;
                }
                tlpMain.Controls.Clear();
                // The loop below uses RowCount as the index of the next free row, so it must
                // restart at 0.
                tlpMain.RowCount = 0;

                if (value != null && value.Entity != null)
                {
                    // Only writable string properties of the runtime type get a row, in the order
                    // reflection returns them. For example, an entity with string Id, string Title
                    // and int Count gets two rows: Id and Title.
                    foreach (PropertyInfo property in value.Entity.GetType().GetProperties().Where(entry => entry.PropertyType == typeof(string) && entry.CanWrite))
                    {
                        // The "txt" prefix is what txtProperty_TextChanged strips off to recover
                        // the property name.
                        TextBox textBox = new TextBox { Dock = DockStyle.Fill, Name = "txt" + property.Name, ReadOnly = _isReadOnly };
                        tlpMain.Controls.Add(new Label { Text = property.Name, AutoSize = true, Anchor = AnchorStyles.Left }, 0, tlpMain.RowCount);
                        tlpMain.Controls.Add(textBox, 1, tlpMain.RowCount);
                        tlpMain.RowCount++;
                        // OnPropertyChanged writes each edit back to the entity as the text
                        // changes, not only when focus leaves the box.
                        textBox.DataBindings.Add("Text", value.Entity, property.Name, false, DataSourceUpdateMode.OnPropertyChanged);
                        // The handler is attached after the binding, so filling the box with its
                        // initial value raises no PropertyChanged.
                        textBox.TextChanged += txtProperty_TextChanged;
                    }
                }
            }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                foreach (TextBox textBox in tlpMain.Controls.OfType<TextBox>())
                {
                    textBox.ReadOnly = value;
                }
            }
        }

        #endregion

        #region Private Methods

        private void txtProperty_TextChanged(object sender, EventArgs e)
        {
            // Drops the three-character "txt" prefix, so "txtTitle" is reported as "Title".
            SchematronDetail_PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(((TextBox)sender).Name.Substring(3)));
        }

        private void InitializeComponent()
        {
            tlpMain = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Name = "tlpMain" };
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            Controls.Add(tlpMain);
            Name = "SchematronDetailControl";
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the same handlers the SchematronDetail setter attached for the rows
                // still shown.
                foreach (TextBox textBox in tlpMain.Controls.OfType<TextBox>())
                {
                    textBox.TextChanged -= txtProperty_TextChanged;
                }
                _presenter?.UnregisterView();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
