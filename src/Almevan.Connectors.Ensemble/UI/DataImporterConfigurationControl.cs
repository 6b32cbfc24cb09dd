/*
 * Windows Forms control that edits an import configuration. A start date and an end date are bound
 * to the configuration model, and the source and target grids are bound to the entries of two
 * definition models. When the entries of either definition model change, the selected items are
 * copied into the configuration through UpdateSources or UpdateTargets. The configuration's own
 * property changes are re-raised as DataImporterConfiguration_PropertyChanged. Each model setter
 * detaches the previous model's handler before attaching to the new model, and Dispose detaches
 * all three and unregisters the presenter.
 */
using Almevan.Connectors.Ensemble.UI.Presentation;
using Almevan.Shared.UI;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls;
using Almevan.Connectors.Ensemble.UI.Resources;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Ensemble.UI
{
    public partial class DataImporterConfigurationControl : BaseControl, IDataImporterConfigurationControlView
    {
        #region Members

        private DataImporterConfigurationControlPresenter _presenter = null;

        private DataImporterConfigurationModel _dataImporterConfiguration = null;

        /// <summary>
        /// Source definition model whose Entries fill grdSource. Its selected items are what
        /// UpdateSources receives.
        /// </summary>
        private SourceDefinitionModel _sourceDefinitions = null;

        private TargetDefinitionModel _targetDefinitions = null;

        #endregion

        #region Events

        public event EventHandler<PropertyChangedEventArgs> DataImporterConfiguration_PropertyChanged;

        #endregion

        #region Constructors

        public DataImporterConfigurationControl(DataImporterConfigurationControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Events handlers

        private void DataImporterConfigurationModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnDataImporterConfiguration_PropertyChanged(sender, e);
        }

        private void SourceDefinitionModel_Entries_Changed(object sender, EventArgs e)
        {
            // Both models are needed. Entry changes made before a configuration is set are not
            // copied, and the first change after it is set sends the current selection.
            if (_sourceDefinitions != null &&
                _dataImporterConfiguration != null)
            {
                _dataImporterConfiguration.UpdateSources(_sourceDefinitions.GetSelectedItems());
            }
        }

        private void TargetDefinitionModel_Entries_Changed(object sender, EventArgs e)
        {
            if (_targetDefinitions != null &&
                _dataImporterConfiguration != null)
            {
                _dataImporterConfiguration.UpdateTargets(_targetDefinitions.GetSelectedItems());
            }
        }

        #endregion

        #region Properties

        public DataImporterConfigurationModel DataImporterConfiguration
        {
            get
            {
                return _dataImporterConfiguration;
            }
            set
            {
                // Removing the handler from the previous model stops a replaced model from raising
                // events through this control. A delegate built with new removes the same handler,
                // because delegates compare by target and method.
                if (_dataImporterConfiguration != null)
                {
                    _dataImporterConfiguration.PropertyChanged -= new PropertyChangedEventHandler(DataImporterConfigurationModel_PropertyChanged);
                }

                _dataImporterConfiguration = value;

                // Bindings are cleared and rebuilt against the new value, so the date pickers
                // never stay bound to the replaced model.
                ResetAllBinding();

                if (_dataImporterConfiguration != null)
                {
                    _dataImporterConfiguration.PropertyChanged += new PropertyChangedEventHandler(DataImporterConfigurationModel_PropertyChanged);
                }
            }
        }

        public SourceDefinitionModel SourceDefinitions
        {
            get
            {
                return _sourceDefinitions;
            }
            set
            {
                if (_sourceDefinitions != null)
                {
                    _sourceDefinitions.Entries_Changed -= new EventHandler<EventArgs>(SourceDefinitionModel_Entries_Changed);
                }

                _sourceDefinitions = value;

                // A new BindingSource is made on each set. With a null model it has no data
                // source, which empties grdSource.
                grdSource.DataSource = new BindingSource { DataSource = _sourceDefinitions != null ? _sourceDefinitions.Entries : null };

                if (_sourceDefinitions != null)
                {
                    _sourceDefinitions.Entries_Changed += new EventHandler<EventArgs>(SourceDefinitionModel_Entries_Changed);
                }
            }
        }

        /// <summary>
        /// The setter detaches the old target model before binding grdTarget, as the source side
        /// does, so only the current target model updates the configuration.
        /// </summary>
        public TargetDefinitionModel TargetDefinitions
        {
            set
            {
                if (_targetDefinitions != null)
                {
                    _targetDefinitions.Entries_Changed -= new EventHandler<EventArgs>(TargetDefinitionModel_Entries_Changed);
                }

                _targetDefinitions = value;

                grdTarget.DataSource = new BindingSource { DataSource = _targetDefinitions != null ? _targetDefinitions.Entries : null };

                if (_targetDefinitions != null)
                {
                    _targetDefinitions.Entries_Changed += new EventHandler<EventArgs>(TargetDefinitionModel_Entries_Changed);
                }
            }
            get
            {
                return _targetDefinitions;
            }
        }

        #endregion

        #region Events Triggers

        /// <summary>
        /// The sender passed in is the configuration model rather than this control, so subscribers
        /// receive the model object as sender.
        /// </summary>
        protected void OnDataImporterConfiguration_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (DataImporterConfiguration_PropertyChanged != null)
            {
                DataImporterConfiguration_PropertyChanged(sender, e);
            }
        }

        #endregion

        #region Helper Methods

        private void ClearAllBinding()
        {
            datStartDate.DataBindings.Clear();
            datEndDate.DataBindings.Clear();
        }

        private void ResetAllBinding()
        {
            ClearAllBinding();

            if (DataImporterConfiguration != null)
            {
                // Each date picker's Value is written to StartDate or EndDate on every change,
                // with formatting disabled.
                datStartDate.DataBindings.Add("Value", DataImporterConfiguration, "StartDate", false, DataSourceUpdateMode.OnPropertyChanged);
                datEndDate.DataBindings.Add("Value", DataImporterConfiguration, "EndDate", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Bindings are cleared first so the date pickers stop writing to the model
                    // during teardown. The presenter and the three model subscriptions are then
                    // released, so models that outlive the control keep no reference to it.
                    ClearAllBinding();
                    
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                    
                    if (_dataImporterConfiguration != null)
                    {
                        _dataImporterConfiguration.PropertyChanged -= new PropertyChangedEventHandler(DataImporterConfigurationModel_PropertyChanged);
                    }
                    
                    if (_sourceDefinitions != null)
                    {
                        _sourceDefinitions.Entries_Changed -= new EventHandler<EventArgs>(SourceDefinitionModel_Entries_Changed);
                    }

                    if (_targetDefinitions != null)
                    {
                        _targetDefinitions.Entries_Changed -= new EventHandler<EventArgs>(TargetDefinitionModel_Entries_Changed);
                    }

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }

                // base.Dispose is called whether disposing is true or false.
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
