namespace Almevan.Test.Shared
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using Almevan.Shared;
    using Almevan.Shared.UI;
    using Almevan.Shared.UI.Presentation;
    using Almevan.Shared.Util;
    using Almevan.Test.Shared.Presentation;

    /// <summary>
    /// Custom Control for modifying CommandLine tasks
    /// </summary>
    public partial class CommandLineTaskDetailControl : BaseControl, ICommandLineTaskDetailControlView
    {
        #region Members

        private CommandLineTaskDetailControlPresenter _presenter;
        private CommandLineTaskDetailModel _commandLineTaskDetail;

        #endregion

        #region Events

        /// <summary>
        /// Raise this event when task has changed
        /// </summary>
        public event System.EventHandler<PropertyChangedEventArgs> CommandLineTaskDetail_DataChanged;

        /// <summary>
        /// Raise this event when file browse has been clicked.
        /// </summary>
        public event System.EventHandler<System.EventArgs> Browse_Clicked;

        /// <summary>
        /// Raise this event when the text selection actions are needed
        /// </summary>
        public event System.EventHandler<TextSelectionActionsNeededEventArgs> Actions_Needed;

        /// <summary>
        /// Raises the BrowseLogsFilePath_Clicked event.
        /// </summary>
        public event System.EventHandler<System.EventArgs> BrowseLogsFilePath_Clicked;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the CommandLineTaskDetailControl class.
        /// </summary>
        public CommandLineTaskDetailControl( CommandLineTaskDetailControlPresenter presenter )
        {
            _presenter = presenter;
            this.InitializeComponent();
            this.InitializeDisplay();
            _presenter.RegisterView( this, Test.Shared.Resources.Resource.ResourceManager );
        }

        #endregion

        #region Public Vars

        /// <summary>
        /// Gets or sets the command line task detail.
        /// </summary>
        /// <value>The command line task detail.</value>
        public CommandLineTaskDetailModel CommandLineTaskDetail
        {
            get => _commandLineTaskDetail;
            set
            {
                if ( _commandLineTaskDetail != null )
                {
                    _commandLineTaskDetail.PropertyChanged -= CommandLineTaskDetailModel_PropertyChanged;
                }

                _commandLineTaskDetail = value;
                this.ResetCommandLineTaskDetailBindings();

                if ( _commandLineTaskDetail != null )
                {
                    _commandLineTaskDetail.PropertyChanged += CommandLineTaskDetailModel_PropertyChanged;
                }
            }
        }

        #endregion

        #region IView

        /// <summary>
        /// Shows the Generator detail.
        /// </summary>
        /// <param name="data">Generators model</param>
        /// <param name="selectedGenerator">selected generator</param>
        /// <param name="title">Title window</param>
        /// <returns>GeneratorDetailPresenter</returns>
        public GeneratorsDetailPresenter ShowGeneratorsDetail( GeneratorsDetailModel data, GeneratorModel selectedGenerator, string title )
        {
            return NavigationManager.Instance.ShowGeneratorsDetail( this.TopForm, data, selectedGenerator, title );
        }

        /// <summary>
        /// Shows the criteria editor.
        /// </summary>
        /// <param name="data">Model</param>
        /// <returns>Criteria editor presenter</returns>
        public TestCriteriaEditorPresenter ShowCriteriaEditor( TestCriteriaEditorModel data )
        {
            return NavigationManager.Instance.ShowCriteriaEditor( this.TopForm, data );
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Called when the command line task detail has changed
        /// </summary>
        /// <param name="sender">Command line task detail</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        private void CommandLineTaskDetailModel_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            // Mono's bindings follow no PropertyChanged of their object: the logs choice, its file box, the paths and parameters the
            // presenter sets are read again.
            ReadBindings( this.chkLogsEnabled, this.panLogsFilePath, this.txtPath, this.txtParameters );
            this.OnCommandLineTaskDetail_DataChanged( sender, e );
        }

        /// <summary>
        /// Handle the click on the Browse button
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event arguments</param>
        private void btnBrowse_Click( object sender, System.EventArgs e )
        {
            this.OnBrowse_Clicked( sender, e );
        }

        /// <summary>
        /// Handle the need for the text selection actions
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event arguments</param>
        private void txtParameters_Actions_Needed( object sender, TextSelectionActionsNeededEventArgs e )
        {
            this.OnActions_Needed( e );
        }

        #endregion

        #region Events Handler

        /// <summary>
        /// Raises the CommandLineTaskDetail_DataChanged event.
        /// </summary>
        protected void OnCommandLineTaskDetail_DataChanged( object sender, PropertyChangedEventArgs e )
        {
            if ( this.CommandLineTaskDetail_DataChanged != null )
            {
                this.CommandLineTaskDetail_DataChanged( sender, e );
            }
        }

        /// <summary>
        /// Raises the Browse_Clicked event.
        /// </summary>
        protected void OnBrowse_Clicked( object sender, System.EventArgs e )
        {
            if ( this.Browse_Clicked != null )
            {
                this.Browse_Clicked( sender, e );
            }
        }

        /// <summary>
        /// Raises the Actions_Needed event.
        /// </summary>
        protected void OnActions_Needed( TextSelectionActionsNeededEventArgs e )
        {
            if ( this.Actions_Needed != null )
            {
                this.Actions_Needed( this, e );
            }
        }

        #endregion

        #region Data Bindings.

        /// <summary>
        /// Clear command line task detail bindings.
        /// </summary>
        private void ClearCommandLineTaskDetailBindings()
        {
            Almevan.Shared.UI.Util.FormUtil.StopBindings( new Control[] { this.txtMinWaitBeforeStart, this.txtMaxWaitBeforeStart, this.txtMinWaitAfterEnd, this.txtMaxWaitAfterEnd, this.txtPath, this.txtParameters, this.btnBrowse, this.chkLogsEnabled, this.panLogsFilePath, this.txtLogsFilePath, this.ckLogFileAppend } );
            this.txtMinWaitBeforeStart.DataBindings.Clear();
            this.txtMaxWaitBeforeStart.DataBindings.Clear();
            this.txtMinWaitAfterEnd.DataBindings.Clear();
            this.txtMaxWaitAfterEnd.DataBindings.Clear();
            this.txtPath.DataBindings.Clear();
            this.txtParameters.DataBindings.Clear();
            this.btnBrowse.DataBindings.Clear();
            this.chkLogsEnabled.DataBindings.Clear();
            this.panLogsFilePath.DataBindings.Clear();
            this.txtLogsFilePath.DataBindings.Clear();
            this.ckLogFileAppend.DataBindings.Clear();
        }

        /// <summary>
        /// Resets the command line task detail bindings.
        /// </summary>
        private void ResetCommandLineTaskDetailBindings()
        {
            this.ClearCommandLineTaskDetailBindings();

            if ( this.CommandLineTaskDetail != null )
            {
                //Value
                this.txtMinWaitBeforeStart.DataBindings.Add( "Text", this.CommandLineTaskDetail, "MinWaitBeforeStart", false, DataSourceUpdateMode.OnPropertyChanged );
                this.txtMaxWaitBeforeStart.DataBindings.Add( "Text", this.CommandLineTaskDetail, "MaxWaitBeforeStart", false, DataSourceUpdateMode.OnPropertyChanged );
                this.txtMinWaitAfterEnd.DataBindings.Add( "Text", this.CommandLineTaskDetail, "MinWaitAfterEnd", false, DataSourceUpdateMode.OnPropertyChanged );
                this.txtMaxWaitAfterEnd.DataBindings.Add( "Text", this.CommandLineTaskDetail, "MaxWaitAfterEnd", false, DataSourceUpdateMode.OnPropertyChanged );
                this.txtPath.DataBindings.Add( "Text", this.CommandLineTaskDetail, "FilePath", false, DataSourceUpdateMode.OnValidation );
                this.txtParameters.DataBindings.Add( "Text", this.CommandLineTaskDetail, "Parameters", false, DataSourceUpdateMode.OnValidation );
                this.chkLogsEnabled.DataBindings.Add( "Checked", this.CommandLineTaskDetail, "LogsEnabled", false, DataSourceUpdateMode.OnPropertyChanged );
                this.panLogsFilePath.DataBindings.Add( "Visible", this.CommandLineTaskDetail, "LogsEnabled", false, DataSourceUpdateMode.Never );
                this.txtLogsFilePath.DataBindings.Add( "Text", this.CommandLineTaskDetail, "LogsFilePath", false, DataSourceUpdateMode.OnPropertyChanged );
                this.ckLogFileAppend.DataBindings.Add( "Checked", this.CommandLineTaskDetail, "LogsFileAppend", false, DataSourceUpdateMode.OnPropertyChanged );

                //Readonly
                this.txtMinWaitBeforeStart.DataBindings.Add( "ReadOnly", this.CommandLineTaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never );
                this.txtMaxWaitBeforeStart.DataBindings.Add( "ReadOnly", this.CommandLineTaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never );
                this.txtMinWaitAfterEnd.DataBindings.Add( "ReadOnly", this.CommandLineTaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never );
                this.txtMaxWaitAfterEnd.DataBindings.Add( "ReadOnly", this.CommandLineTaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never );
                this.txtPath.DataBindings.Add( "ReadOnly", this.CommandLineTaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never );
                this.txtParameters.DataBindings.Add( "ReadOnly", this.CommandLineTaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never );

                //Enable
                this.btnBrowse.DataBindings.Add( new NegateBinding( "Enabled", this.CommandLineTaskDetail, "IsReadOnly", DataSourceUpdateMode.Never ) );
                this.chkLogsEnabled.DataBindings.Add( new NegateBinding( "Enabled", this.CommandLineTaskDetail, "IsReadOnly", DataSourceUpdateMode.Never ) );
                this.txtLogsFilePath.DataBindings.Add( "ReadOnly", this.CommandLineTaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never );
                this.AddAndSelectCustomEncoding( !string.IsNullOrEmpty( this.CommandLineTaskDetail.LogsFileEncoding ) ? this.CommandLineTaskDetail.LogsFileEncoding : "windows-1252" );
            }
        }

        #endregion

        /// <summary>
        /// Initializes the combobox.
        /// </summary>
        private void InitializeDisplay()
        {
            try
            {
                this.cboEncoding.DropDownStyle = ComboBoxStyle.DropDown;
                this.cboEncoding.DisplayMember = nameof( KeyValuePair<string, string>.Key );
                this.cboEncoding.ValueMember = nameof( KeyValuePair<string, string>.Value );
                this.cboEncoding.DataSource = new BindingList<KeyValuePair<string, string>>( EncodingUtil.GetEncodingList( false, true ) );
            }
            catch ( System.Exception ex )
            {
                ErrorUtil.LogError( ex );
            }
        }

        /// <summary>
        /// Adds the custom encoding.
        /// </summary>
        /// <param name="encoding">Encoding.</param>
        private void AddAndSelectCustomEncoding( string encoding )
        {
            try
            {
                var dataSource = ( BindingList<KeyValuePair<string, string>> )this.cboEncoding.DataSource;
                var item = dataSource.FirstOrDefault( x => x.Value.Equals( encoding, System.StringComparison.InvariantCultureIgnoreCase ) );

                if ( item.Equals( default( KeyValuePair<string, string> ) ) )
                {
                    item = new KeyValuePair<string, string>( encoding.ToUpper(), encoding.ToLower() );
                    dataSource.Insert( 0, item );
                }

                this.cboEncoding.SelectedItem = item;
            }
            catch ( System.Exception ex )
            {
                ErrorUtil.LogError( ex );
            }
        }

        /// <summary>
        /// Raises the BrowseLogsFilePath_Clicked event.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Args</param>
        protected void OnBrowseLogsFilePath_Clicked( object sender, System.EventArgs e )
        {
            if ( this.BrowseLogsFilePath_Clicked != null )
            {
                this.BrowseLogsFilePath_Clicked( sender, e );
            }
        }

        /// <summary>
        /// Handles the BrowseLogsFilePath_Clicked event.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Args.</param>
        private void btnBrowseLogsFilePath_Click( object sender, System.EventArgs e )
        {
            this.OnBrowseLogsFilePath_Clicked( sender, e );
        }

        /// <summary>
        /// Handles the key up event of the encoding combobox.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Key event args.</param>
        private void cboEncoding_KeyUp( object sender, KeyEventArgs e )
        {
            try
            {
                if ( e.KeyCode == Keys.Return && !string.IsNullOrEmpty( this.cboEncoding.Text ) )
                {
                    this.AddAndSelectCustomEncoding( this.cboEncoding.Text );
                }
            }
            catch ( System.Exception ex )
            {
                ErrorUtil.LogError( ex );
            }
        }

        /// <summary>
        /// Handles the SelectedValueChanged event of the cboEncoding combobox.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Args.</param>
        private void cboEncoding_SelectedValueChanged( object sender, System.EventArgs e )
        {
            try
            {
                if ( this.CommandLineTaskDetail != null )
                {
                    this.CommandLineTaskDetail.LogsFileEncoding = this.cboEncoding.SelectedValue as string;
                }
            }
            catch ( System.Exception ex )
            {
                ErrorUtil.LogError( ex );
            }
        }
    }
}
