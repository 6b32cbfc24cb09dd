using System.Windows.Forms;
using Almevan.Connectors.Mirth.UI.Presentation;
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
        #endregion
    }
}
