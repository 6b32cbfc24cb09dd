/*
 * Windows Forms control for choosing which named database connection a data access connection
 * uses. A combo box lists the connections by name, and its SelectedValue is bound to the model's
 * DatabaseConnectionName, which is written back on each change. The control follows the model's
 * PropertyChanged to refresh the combo box and to forward the change. A link raises
 * OpenDatabaseConnectionEditor_Clicked, and the presenter then opens the editor through
 * ShowDatabaseConnectionEditor. The presenter is registered in the constructor, once the designer
 * has created the combo box that the presenter fills.
 */
using Almevan.Connectors.Ensemble.UI.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Almevan.Connectors.Ensemble.UI
{
    public partial class DataAccessConnectionInformationControl : BaseControl, Presentation.IDataAccessConnectionInformationControlView
    {
        private DataAccessConnectionInformationControlPresenter _presenter;
        private DataAccessConnectionInformationModel _dataAccessConnectionInformation;

        public event EventHandler<PropertyChangedEventArgs> DataAccessConnectionInformation_PropertyChanged;
        public event EventHandler<EventArgs> OpenDatabaseConnectionEditor_Clicked;

        public DataAccessConnectionInformationControl(DataAccessConnectionInformationControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();

            // Registration comes after InitializeComponent because the presenter sets
            // DatabaseConnections, which needs the combo box to exist.
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        private void DataAccessConnectionInformationModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mono's bindings follow no PropertyChanged of their object: the box reads the database the connection holds again.
            ReadBindings(cbxDatabaseConnection);
            this.OnDataAccessConnectionInformation_PropertyChanged(sender, e);
        }

        private void btnOpenDatabaseConnectionEditor_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnOpenDatabaseConnectionEditor_Clicked(sender, e);
        }

        public DataAccessConnectionInformationModel DataAccessConnectionInformation
        {
            get => _dataAccessConnectionInformation;
            set
            {
                // The old model's handler is removed before the swap, so a model that is no longer
                // shown cannot refresh or report through this control. Bindings are rebuilt before
                // the new model is subscribed.
                if (_dataAccessConnectionInformation != null)
                {
                    _dataAccessConnectionInformation.PropertyChanged -= this.DataAccessConnectionInformationModel_PropertyChanged;
                }

                _dataAccessConnectionInformation = value;

                ResetAllBinding();

                if (_dataAccessConnectionInformation != null)
                {
                    _dataAccessConnectionInformation.PropertyChanged += this.DataAccessConnectionInformationModel_PropertyChanged;
                }
            }
        }

        public List<DatabaseConnection> DatabaseConnections
        {
            get => this.cbxDatabaseConnection.DataSource as List<DatabaseConnection>;
            set
            {
                // DisplayMember and ValueMember are set before DataSource, so both members are
                // Name when the list binds. SelectedValue is then the connection's name string,
                // which matches DatabaseConnectionName.
                this.cbxDatabaseConnection.DisplayMember = nameof(DatabaseConnection.Name);
                this.cbxDatabaseConnection.ValueMember = nameof(DatabaseConnection.Name);
                this.cbxDatabaseConnection.DataSource = value;
            }
        }


        public DatabaseConnectionEditorPresenter ShowDatabaseConnectionEditor(DatabaseConnectionEditorModel data)
        {
            return NavigationManager.Instance.ShowDatabaseConnectionEditor(this.TopForm, data);
        }

        protected void OnDataAccessConnectionInformation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.DataAccessConnectionInformation_PropertyChanged != null)
            {
                DataAccessConnectionInformation_PropertyChanged(sender, e);
            }
        }

        protected void OnOpenDatabaseConnectionEditor_Clicked(object sender, EventArgs e)
        {
            if (this.OpenDatabaseConnectionEditor_Clicked != null)
            {
                OpenDatabaseConnectionEditor_Clicked(sender, e);
            }
        }

        private void ClearAllBinding()
        {
            this.cbxDatabaseConnection.DataBindings.Clear();
        }

        private void ResetAllBinding()
        {
            this.ClearAllBinding();
            if (this.DataAccessConnectionInformation != null)
            {
                // SelectedValue is written to DatabaseConnectionName as soon as it changes. With
                // DataSourceNullValue set to null, an empty selection writes null, and the model's
                // setter stores that as an empty string.
                this.cbxDatabaseConnection.DataBindings.Add(new Binding(nameof(cbxDatabaseConnection.SelectedValue), this.DataAccessConnectionInformation, nameof(DataAccessConnectionInformation.DatabaseConnectionName), false, DataSourceUpdateMode.OnPropertyChanged) { DataSourceNullValue = null });
            }
        }
    }
}
