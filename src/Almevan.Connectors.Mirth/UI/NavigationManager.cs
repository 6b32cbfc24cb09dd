using System.Windows.Forms;
using Almevan.Connectors.Mirth.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Mirth.UI
{
    /// <summary>
    /// Creates the views of the Mirth connector with their presenters and places them in the host's editors.
    /// </summary>
    public class NavigationManager
    {
        #region Fields
        private static NavigationManager _instance;
        private static readonly object padlock = new object();
        #endregion

        #region Constructor
        protected NavigationManager()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the single instance.
        /// </summary>
        public static NavigationManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (padlock)
                    {
                        if (_instance == null)
                        {
                            _instance = new NavigationManager();
                        }
                    }
                }

                return _instance;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds the choice of the Mirth database connection to the host's data access connection editor.
        /// </summary>
        public DataAccessConnectionInformationControlPresenter ShowDataAccessConnectionInformationControl(IDataAccessConnectionEditor dataAccessConnectionEditor)
        {
            var presenter = new DataAccessConnectionInformationControlPresenter();
            var control = new DataAccessConnectionInformationControl(presenter);
            dataAccessConnectionEditor.AddConnectionControl(control);
            return presenter;
        }

        /// <summary>
        /// Adds the choice of channels and dates to the host's data importer configuration editor.
        /// </summary>
        public DataImporterConfigurationControlPresenter ShowDataImporterConfigurationControl(IDataImporterConfigurationEditor dataImporterConfigurationEditor)
        {
            var presenter = new DataImporterConfigurationControlPresenter();
            var control = new DataImporterConfigurationControl(presenter);
            dataImporterConfigurationEditor.AddConfigurationControl(control);
            return presenter;
        }

        /// <summary>
        /// Shows the suite's database connection editor.
        /// </summary>
        public DatabaseConnectionEditorPresenter ShowDatabaseConnectionEditor(Form owner, DatabaseConnectionEditorModel data)
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowDatabaseConnectionEditor(owner, data);
        }

        /// <summary>
        /// Shows the JavaScript of a filter rule inside the filter control.
        /// </summary>
        public JavascriptControlPresenter ShowJavascriptControl(FilterControl filterControl)
        {
            var presenter = new JavascriptControlPresenter();
            filterControl.AddRuleControl(new JavascriptControl(presenter));
            return presenter;
        }

        /// <summary>
        /// Shows the external script of a filter rule inside the filter control.
        /// </summary>
        public ExternalScriptControlPresenter ShowExternalScriptControl(FilterControl filterControl)
        {
            var presenter = new ExternalScriptControlPresenter();
            filterControl.AddRuleControl(new ExternalScriptControl(presenter));
            return presenter;
        }

        /// <summary>
        /// Shows a rule builder rule inside the filter control.
        /// </summary>
        public RuleBuilderControlPresenter ShowRuleBuilderControl(FilterControl filterControl)
        {
            var presenter = new RuleBuilderControlPresenter();
            filterControl.AddRuleControl(new RuleBuilderControl(presenter));
            return presenter;
        }
        /// <summary>
        /// Shows the settings of a file reader source connector inside the channel's source control.
        /// </summary>
        public ConnectorFileReaderControlPresenter ShowConnectorFileReaderControl(ChannelSourceControl channelSourceControl)
        {
            var presenter = new ConnectorFileReaderControlPresenter();
            channelSourceControl.AddConnectorControl(new ConnectorFileReaderControl(presenter));
            return presenter;
        }

        /// <summary>
        /// Shows the settings of an LLP listener source connector inside the channel's source control.
        /// </summary>
        public ConnectorLLPListenerControlPresenter ShowConnectorLLPListenerControl(ChannelSourceControl channelSourceControl)
        {
            var presenter = new ConnectorLLPListenerControlPresenter();
            channelSourceControl.AddConnectorControl(new ConnectorLLPListenerControl(presenter));
            return presenter;
        }

        /// <summary>
        /// Opens the rules of a connector's filter in a window of its own.
        /// </summary>
        public FilterControlPresenter ShowFilterControl(Form owner, string title)
        {
            var presenter = new FilterControlPresenter();
            ShowDialogControl(owner, title, new FilterControl(presenter));
            return presenter;
        }

        /// <summary>
        /// Opens the steps of a connector's transformer in a window of its own.
        /// </summary>
        public TransformerControlPresenter ShowTransformerControl(Form owner, string title)
        {
            var presenter = new TransformerControlPresenter();
            ShowDialogControl(owner, title, new TransformerControl(presenter));
            return presenter;
        }

        /// <summary>
        /// Shows the JavaScript of a transformer step inside the transformer control.
        /// </summary>
        public JavascriptControlPresenter ShowJavascriptControl(TransformerControl transformerControl)
        {
            var presenter = new JavascriptControlPresenter();
            transformerControl.AddStepControl(new JavascriptControl(presenter));
            return presenter;
        }

        /// <summary>
        /// Shows the external script of a transformer step inside the transformer control.
        /// </summary>
        public ExternalScriptControlPresenter ShowExternalScriptControl(TransformerControl transformerControl)
        {
            var presenter = new ExternalScriptControlPresenter();
            transformerControl.AddStepControl(new ExternalScriptControl(presenter));
            return presenter;
        }

        /// <summary>
        /// Shows a mapper step inside the transformer control.
        /// </summary>
        public MapperControlPresenter ShowMapperControl(TransformerControl transformerControl)
        {
            var presenter = new MapperControlPresenter();
            transformerControl.AddStepControl(new MapperControl(presenter));
            return presenter;
        }

        /// <summary>
        /// Shows a message builder step inside the transformer control.
        /// </summary>
        public MessageBuilderControlPresenter ShowMessageBuilderControl(TransformerControl transformerControl)
        {
            var presenter = new MessageBuilderControlPresenter();
            transformerControl.AddStepControl(new MessageBuilderControl(presenter));
            return presenter;
        }

        /// <summary>
        /// Shows an XSLT step inside the transformer control.
        /// </summary>
        public XSLTStepControlPresenter ShowXSLTStepControl(TransformerControl transformerControl)
        {
            var presenter = new XSLTStepControlPresenter();
            transformerControl.AddStepControl(new XSLTStepControl(presenter));
            return presenter;
        }

        private static void ShowDialogControl(Form owner, string title, Control control)
        {
            var dialog = new GenericDialog
            {
                Size = new System.Drawing.Size(800, 600)
            };
            dialog.UpdateHeaderText(title);
            dialog.AddControl(control);
            if (owner != null)
            {
                dialog.Show(owner);
            }
            else
            {
                dialog.Show();
            }
        }
        #endregion
    }
}
