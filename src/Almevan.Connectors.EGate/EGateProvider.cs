/*
 * Plugs an HL7 connector into the host through its connector interfaces. It declares the
 * parameters and import arguments a connection needs, shows editors for them, pulls messages
 * asynchronously through STCUtil, and walks the user through dialogs that build a specification
 * definition. Data access and data import share one connection object. GetDataAccessConnection and
 * GetDataAccessConnectionArguments shape its item lists, DataImporterConfigurationModel reads them
 * back, and ImportDataAsync passes them to STCUtil.ExtractMessagesAsync, whose completion callback
 * raises one entry event per extracted file and then a finished event. Specification import chains
 * a schema selector, an event type selector and a trigger event dialog, each handler detaching
 * itself and opening the next, with _currentParam carrying the caller form between them.
 */
using System;
using System.Collections.Generic;
using Almevan.Connectors.EGate.Resources;
using Almevan.Connectors.EGate.UI.Presentation;
using Almevan.Connectors.HL7;
using Almevan.Shared;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

namespace Almevan.Connectors.EGate
{
    #region EGateProvider class

    public class EGateProvider : Almevan.Connectors.HL7.BaseConnectorProvider, IConnector, IDataAccessConnector, IDataImporterConnector, ISpecificationDefinitionImporterConnector
    {
        #region Constants

        /// <summary>
        /// Keys under which GetDataAccessConnection creates the connection parameters; any other
        /// parameter on the connection is removed there.
        /// </summary>
        public const string PARAMETER_WORKING_PATH = "WorkingPath";
        public const string PARAMETER_REGISTRY_HOST = "RegistryHost";
        public const string PARAMETER_SCHEMA_NAME = "SchemaName";
        public const string PARAMETER_USERNAME = "Username";
        public const string PARAMETER_PASSWORD = "Password";

        /// <summary>
        /// Applied as a group by GetDataAccessConnection, and only when the registry host parameter
        /// is empty.
        /// </summary>
        private const string DEFAULT_VALUE_REGISTRY_HOST = "localhost";
        private const string DEFAULT_VALUE_SCHEMA_NAME = "MySchema";
        private const string DEFAULT_VALUE_REGISTRY_USERNAME = "Administrator";
        private const string DEFAULT_VALUE_REGISTRY_PASSWORD = "STC";

        /// <summary>
        /// Keys of the import arguments created by GetDataAccessConnectionArguments; the first
        /// three get the first flag true, the remaining four get it false.
        /// </summary>
        public const string ARGUMENT_IQ_LOGICAL_NAME = "IQLogicalName";
        public const string ARGUMENT_PUBLISHER_LOGICAL_NAME = "PublisherLogicalName";
        public const string ARGUMENT_MESSAGE_LOGICAL_NAME = "MessageLogicalName";
        public const string ARGUMENT_START_DATE = "StartDate";
        public const string ARGUMENT_END_DATE = "EndDate";
        public const string ARGUMENT_ARCHIVED_MESSAGES_ONLY = "ArchivedMessagesOnly";
        public const string ARGUMENT_LIVE_MESSAGES_ONLY = "LiveMessagesOnly";

        #endregion

        #region Private fields

        /// <summary>
        /// Set by StopImportDataAsync and cleared at the start of every ImportDataAsync; the
        /// extraction callback reads it before the file loop and again before each file.
        /// </summary>
        private bool _stopImportDataAsync;
        /// <summary>
        /// Parameter of the latest ImportSpecificationDefinitionAsync call, kept so the dialog
        /// handlers that run later can reach CallerForm; each new call overwrites it, and a null
        /// parameter makes those handlers do nothing.
        /// </summary>
        private SpecificationDefinitionImporterParam _currentParam;

        #endregion

        #region Constructor

        public EGateProvider()
        {
            // Registers this instance in the shared Context singleton, so whichever provider was
            // constructed last is the one Context refers to.
            Context.Instance.Connector = this;
        }

        #endregion

        #region IConnector Members

        public override string Version
        {
            get { return ConnectorContext.Instance.ConnectorVersion; }
        }

        /// <summary>
        /// Name, DisplayName and Vendor are looked up by key in the Resource resource file, so
        /// changing them means editing resources rather than code.
        /// </summary>
        public override string Name
        {
            get { return ResourceUtil.GetResource(Resource.ResourceManager, "lblConnectorName"); }
        }

        public override string DisplayName
        {
            get { return ResourceUtil.GetResource(Resource.ResourceManager, "lblConnectorDisplayName"); }
        }

        public override string Vendor
        {
            get { return ResourceUtil.GetResource(Resource.ResourceManager, "lblConnectorVendor"); }
        }

        public override List<Type> GetSupportedConnectors()
        {
            // Lists the three capability interfaces the host may query; IConnector itself is not
            // in the list.
            return new List<Type> { typeof(IDataAccessConnector), typeof(IDataImporterConnector), typeof(ISpecificationDefinitionImporterConnector) };
        }

        #endregion

        #region IDataAccessConnector Members

        public override event EventHandler<ShowDataAccessConnectionInformationEventArgs> ShowDataAccessConnectionInformation_DataChanged;

        public override GetDataAccessConnectionResult GetDataAccessConnection(GetDataAccessConnectionParam param)
        {
            if (param != null && param.DataAccessConnection != null)
            {
                var dataAccessConnection = param.DataAccessConnection;

                // Documentation: In the GetDataAccessConnection method, using dataAccessConnection.Remove(*) before using dataAccessConnection.CreateParameterIfNotExist(*) or dataAccessConnection.Set(*) or dataAccessConnection.CreateArgumentIfNotExist(*) or dataAccessConnection.SetValue(*) can be very useful because setting an item sequence number is cumbersome. In this case, calling the Remove method is not mandatory but can keep the item list consistent (without gap in the sequence number).
                dataAccessConnection.RemoveOtherParameters(PARAMETER_WORKING_PATH, PARAMETER_REGISTRY_HOST, PARAMETER_SCHEMA_NAME, PARAMETER_USERNAME, PARAMETER_PASSWORD);

                // Every parameter gets the first flag true; only the password also gets the second
                // flag true, both here and when its default is written below.
                dataAccessConnection.CreateParameterIfNotExist(PARAMETER_WORKING_PATH, true, false);
                dataAccessConnection.CreateParameterIfNotExist(PARAMETER_REGISTRY_HOST, true, false);
                dataAccessConnection.CreateParameterIfNotExist(PARAMETER_SCHEMA_NAME, true, false);
                dataAccessConnection.CreateParameterIfNotExist(PARAMETER_USERNAME, true, false);
                dataAccessConnection.CreateParameterIfNotExist(PARAMETER_PASSWORD, true, true);
                // An empty working path is filled from STCUtil.SearchWorkingDirectory, so the
                // search runs on every call until a value is stored.
                if (string.IsNullOrEmpty(dataAccessConnection.GetParameterValue(PARAMETER_WORKING_PATH)))
                {
                    dataAccessConnection.SetParameterValue(PARAMETER_WORKING_PATH, STCUtil.SearchWorkingDirectory(), true, false);
                }
                // The registry host alone decides whether defaults are written, and then all four
                // registry values are overwritten together; a connection with an empty host but a
                // custom username ends up with the default username.
                if (string.IsNullOrEmpty(dataAccessConnection.GetParameterValue(PARAMETER_REGISTRY_HOST)))
                {
                    dataAccessConnection.SetParameterValue(PARAMETER_REGISTRY_HOST, DEFAULT_VALUE_REGISTRY_HOST, true, false);
                    dataAccessConnection.SetParameterValue(PARAMETER_SCHEMA_NAME, DEFAULT_VALUE_SCHEMA_NAME, true, false);
                    dataAccessConnection.SetParameterValue(PARAMETER_USERNAME, DEFAULT_VALUE_REGISTRY_USERNAME, true, false);
                    dataAccessConnection.SetParameterValue(PARAMETER_PASSWORD, DEFAULT_VALUE_REGISTRY_PASSWORD, true, true);
                }
            }

            // Returns the same connection object that was modified in place above.
            return new GetDataAccessConnectionResult(param.DataAccessConnection);
        }

        public override ShowDataAccessConnectionInformationResult ShowDataAccessConnectionInformation(ShowDataAccessConnectionInformationParam param)
        {
            if (param != null && param.DataAccessConnection != null)
            {
                // The control is hosted in the editor supplied by the caller, and its change
                // events are relayed to the host through
                // ShowDataAccessConnectionInformation_DataChanged.
                var presenter = NavigationManager.Instance.ShowDataAccessConnectionInformationControl(param.DataAccessConnectionEditor);
                presenter.ConnectionInformation_Changed += DataAccessConnectionInformationControlPresenter_ConnectionInformation_Changed;
                presenter.DisplayData(new DataAccessConnectionInformationModel(param.DataAccessConnection));
            }

            return new ShowDataAccessConnectionInformationResult();
        }

        private void DataAccessConnectionInformationControlPresenter_ConnectionInformation_Changed(object sender, DataAccessConnectionInformationEventArgs e)
        {
            if (e != null && e.DataAccessConnectionInformation != null)
            {
                // GetObjectFromModel turns the edited model back into a connection object, and the
                // event is raised with this provider as sender rather than the presenter.
                OnShowDataAccessConnectionInformation_DataChanged(this, new ShowDataAccessConnectionInformationEventArgs(e.DataAccessConnectionInformation.GetObjectFromModel()));
            }
        }

        protected void OnShowDataAccessConnectionInformation_DataChanged(object sender, ShowDataAccessConnectionInformationEventArgs e)
        {
            // The null check makes raising the event a no-op when nobody subscribed; the other On
            // methods below follow the same pattern.
            if (ShowDataAccessConnectionInformation_DataChanged != null)
            {
                ShowDataAccessConnectionInformation_DataChanged(sender, e);
            }
        }

        #endregion

        #region IDataImporterConnector Members

        public override event EventHandler<ShowDataImporterConfigurationEventArgs> ShowDataImporterConfiguration_DataChanged;

        public override event EventHandler<DataImporterResultEntryEventArgs> ImportDataAsync_EntryRead;

        public override event EventHandler<EventArgs> ImportDataAsync_Finished;

        public override GetDataAccessConnectionArgumentsResult GetDataAccessConnectionArguments(GetDataAccessConnectionArgumentsParam param)
        {
            if (param != null && param.DataAccessConnection != null)
            {
                var dataAccessConnection = param.DataAccessConnection;

                // Documentation: In the GetDataAccessConnectionArguments method, using dataAccessConnection.Remove(*) before using dataAccessConnection.CreateParameterIfNotExist(*) or dataAccessConnection.Set(*) or dataAccessConnection.CreateArgumentIfNotExist(*) or dataAccessConnection.SetValue(*) can be very useful because setting an item sequence number is cumbersome. In this case, calling the Remove method is not mandatory but can keep the item list consistent (without gap in the sequence number).
                dataAccessConnection.RemoveOtherArguments(ARGUMENT_IQ_LOGICAL_NAME, ARGUMENT_PUBLISHER_LOGICAL_NAME, ARGUMENT_MESSAGE_LOGICAL_NAME, ARGUMENT_START_DATE, ARGUMENT_END_DATE, ARGUMENT_ARCHIVED_MESSAGES_ONLY, ARGUMENT_LIVE_MESSAGES_ONLY);

                // Existing arguments are kept, so values already entered survive repeated calls;
                // only missing ones are created.
                dataAccessConnection.CreateArgumentIfNotExist(ARGUMENT_IQ_LOGICAL_NAME, true, false);
                dataAccessConnection.CreateArgumentIfNotExist(ARGUMENT_PUBLISHER_LOGICAL_NAME, true, false);
                dataAccessConnection.CreateArgumentIfNotExist(ARGUMENT_MESSAGE_LOGICAL_NAME, true, false);
                dataAccessConnection.CreateArgumentIfNotExist(ARGUMENT_START_DATE, false, false);
                dataAccessConnection.CreateArgumentIfNotExist(ARGUMENT_END_DATE, false, false);
                dataAccessConnection.CreateArgumentIfNotExist(ARGUMENT_ARCHIVED_MESSAGES_ONLY, false, false);
                dataAccessConnection.CreateArgumentIfNotExist(ARGUMENT_LIVE_MESSAGES_ONLY, false, false);
            }

            return new GetDataAccessConnectionArgumentsResult(param.DataAccessConnection);
        }

        public override ShowDataImporterConfigurationResult ShowDataImporterConfiguration(ShowDataImporterConfigurationParam param)
        {
            if (param != null && param.DataAccessConnection != null)
            {
                // Same pattern as the connection information editor: the presenter's
                // Configuration_Changed is relayed as ShowDataImporterConfiguration_DataChanged.
                var presenter = NavigationManager.Instance.ShowDataImporterConfigurationControl(param.DataImporterConfigurationEditor);
                presenter.Configuration_Changed += DataImporterConfigurationControlPresenter_Configuration_Changed;
                presenter.DisplayData(new DataImporterConfigurationModel(param.DataAccessConnection));
            }

            return new ShowDataImporterConfigurationResult();
        }

        public override void ImportDataAsync(GetDataParam param)
        {
            // Cleared before anything else so that a stop requested during an earlier run does not
            // cancel this one.
            _stopImportDataAsync = false;

            if (param != null && param.DataAccessConnection != null)
            {
                var model = new DataImporterConfigurationModel(param.DataAccessConnection);
                // When any required parameter or argument is empty, nothing is started and neither
                // ImportDataAsync_EntryRead nor ImportDataAsync_Finished is raised.
                if (param.DataAccessConnection.AllRequiredParameterAndArgumentPopulated)
                {
                    // Removing before adding keeps exactly one subscription even if a handler from
                    // an earlier run is still attached, so each extraction is delivered once.
                    STCUtil.ExtractMessages_Finished -= STCUtil_ExtractMessages_Finished;
                    STCUtil.ExtractMessages_Finished += STCUtil_ExtractMessages_Finished;
                    // All values come from the model built on the connection, which reads the
                    // parameters and arguments declared above.
                    STCUtil.ExtractMessagesAsync(model.WorkingPath, model.RegistryHost, model.SchemaName, model.Username, model.Password, model.IQLogicalName, model.PublisherLogicalName, model.MessageLogicalName, model.StartDate, model.EndDate, model.ArchivedMessagesOnly, model.LiveMessagesOnly);
                }
            }
        }

        public override void StopImportDataAsync()
        {
            // Only sets the flag; a running extraction is not interrupted, and its callback still
            // deletes the working directory and raises ImportDataAsync_Finished.
            _stopImportDataAsync = true;
        }

        private void DataImporterConfigurationControlPresenter_Configuration_Changed(object sender, DataImporterConfigurationEventArgs e)
        {
            if (e != null && e.DataImporterConfiguration != null)
            {
                OnShowDataImporterConfiguration_DataChanged(this, new ShowDataImporterConfigurationEventArgs(e.DataImporterConfiguration.GetObjectFromModel()));
            }
        }

        private void STCUtil_ExtractMessages_Finished(object sender, ExtractMessagesEventArgs e)
        {
            // Detached first, so this handler does not fire again for a later extraction that was
            // not started by ImportDataAsync.
            STCUtil.ExtractMessages_Finished -= STCUtil_ExtractMessages_Finished;

            // Entries are delivered only for a successful extraction that produced files; any
            // other status skips straight to cleanup and the finished event.
            if (!_stopImportDataAsync && e != null && e.Status == ExtractMesagesStatus.Succeeded && e.ContainsExtractedMessageFile)
            {
                foreach (var fileInfo in e.ExtractedMessageFiles)
                {
                    // Checked per file so a stop takes effect mid-loop: with five files and a stop
                    // arriving while the second is delivered, the second completes, files three to
                    // five are skipped, and Finished still follows.
                    if (!_stopImportDataAsync)
                    {
                        // Each file is read whole as one string in the HL7 reader's default
                        // encoding and becomes a single entry.
                        string message = FileUtil.ReadStringFromFile(fileInfo.FullName, ApplicationContext.Instance.GetHL7ReaderDefaultEncoding());
                        OnImportDataAsync_EntryRead(this, new DataImporterResultEntryEventArgs(message));
                    }
                }
            }

            // Runs whatever the status or stop flag, so extracted files are removed before the
            // host hears that the import has finished.
            STCUtil.DeleteWorkingDirectory();

            OnImportDataAsync_Finished(this, EventArgs.Empty);
        }

        protected void OnShowDataImporterConfiguration_DataChanged(object sender, ShowDataImporterConfigurationEventArgs e)
        {
            if (ShowDataImporterConfiguration_DataChanged != null)
            {
                ShowDataImporterConfiguration_DataChanged(sender, e);
            }
        }

        protected void OnImportDataAsync_EntryRead(object sender, DataImporterResultEntryEventArgs e)
        {
            if (ImportDataAsync_EntryRead != null)
            {
                ImportDataAsync_EntryRead(sender, e);
            }
        }

        protected void OnImportDataAsync_Finished(object sender, EventArgs e)
        {
            if (ImportDataAsync_Finished != null)
            {
                ImportDataAsync_Finished(sender, e);
            }
        }

        #endregion

        #region ISpecificationDefinitionImporterConnector Members

        public override event EventHandler<SpecificationDefinitionImporterEventArgs> Import_Finished;

        public override void ImportSpecificationDefinitionAsync(SpecificationDefinitionImporterParam param)
        {
            // Stored before the null check so later handlers always see the parameter of this
            // call.
            _currentParam = param;

            if (param != null && param.CallerForm != null)
            {
                // The working directory is cleared under a loading icon before the schema selector
                // opens, so files from an earlier run do not remain.
                FormUtil.ShowLoadingIcon(param.CallerForm);
                STCUtil.DeleteWorkingDirectory();
                FormUtil.HideLoadingIcon(param.CallerForm);

                var presenter = NavigationManager.Instance.ShowSchemaSelector(param.CallerForm);
                presenter.Schema_Selected += SchemaSelectorPresenter_Schema_Selected;
                presenter.Cancelled += SchemaSelectorPresenter_Cancelled;
            }
        }

        private void SchemaSelectorPresenter_Schema_Selected(object sender, SchemaSelectorEventArgs e)
        {
            // Each handler unsubscribes both events of the presenter that raised it, so a dialog
            // reports at most once; if the sender is not of the expected type the subscriptions
            // stay.
            var presenter = sender as SchemaSelectorPresenter;
            if (presenter != null)
            {
                presenter.Schema_Selected -= SchemaSelectorPresenter_Schema_Selected;
                presenter.Cancelled -= SchemaSelectorPresenter_Cancelled;
            }

            if (_currentParam != null && e != null && e.SchemaExport != null)
            {
                // A schema without messages shows a warning and ends the chain here, with no
                // further dialog and no Import_Finished.
                if (!e.SchemaExport.ContainsMessage)
                {
                    // Documentation: If a message does not contain any message definition to import, warn the user about the importation failure.
                    string title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlSpecificationDefinitionImporter_SchemaDoesNotContainMessageDefinition");
                    string label = ResourceUtil.GetResource(Resource.ResourceManager, "lblSpecificationDefinitionImporter_SchemaDoesNotContainMessageDefinition");
                    FormUtil.ShowWarning(_currentParam.CallerForm, new WarningMessage(title, label));
                }
                else
                {
                    // The event type selector is built from the selected schema export and
                    // continues the chain on the same caller form.
                    var eventTypeSelectorPresenter = NavigationManager.Instance.ShowEventTypeSelector(_currentParam.CallerForm, new EventTypeModel(e.SchemaExport));
                    eventTypeSelectorPresenter.EventType_Selected += EventTypeSelectorPresenter_EventType_Selected;
                    eventTypeSelectorPresenter.Cancelled += EventTypeSelectorPresenter_Cancelled;
                }
            }
        }

        private void SchemaSelectorPresenter_Cancelled(object sender, EventArgs e)
        {
            var presenter = sender as SchemaSelectorPresenter;
            if (presenter != null)
            {
                presenter.Schema_Selected -= SchemaSelectorPresenter_Schema_Selected;
                presenter.Cancelled -= SchemaSelectorPresenter_Cancelled;
            }

            // A cancel clears the working directory and raises no Import_Finished; the later
            // cancel handlers do the same.
            STCUtil.DeleteWorkingDirectory();
        }

        private void EventTypeSelectorPresenter_EventType_Selected(object sender, EventTypeSelectorEventArgs e)
        {
            var presenter = sender as EventTypeSelectorPresenter;
            if (presenter != null)
            {
                presenter.EventType_Selected -= EventTypeSelectorPresenter_EventType_Selected;
                presenter.Cancelled -= EventTypeSelectorPresenter_Cancelled;
            }

            if (_currentParam != null && e != null && e.SelectedEventTypes != null)
            {
                // All selected event types are merged into one specification definition: each file
                // path is resolved from schema name, directory and file name, read by
                // MsgStructReader, and converted against the shared definition before being added.
                FormUtil.ShowLoadingIcon(_currentParam.CallerForm);

                var specificationDefinition = new BaseSpecificationDefinition();
                foreach (var eventTypeEntry in e.SelectedEventTypes)
                {
                    string filePath = STCUtil.GetResourcePath(eventTypeEntry.SchemaName, eventTypeEntry.DirectoryPath, eventTypeEntry.FileName);
                    var messageDescription = MsgStructReader.ReadMessageStructure(filePath, eventTypeEntry.SchemaName, true);
                    var messageDefinition = messageDescription.GetMessageDefinition(specificationDefinition);
                    specificationDefinition.AddMessage(messageDefinition);
                }

                FormUtil.HideLoadingIcon(_currentParam.CallerForm);

                // The built definition goes to the trigger event dialog, which returns the
                // configuration used for the final result.
                var triggerEventConfigurationPresenter = NavigationManager.Instance.ShowTriggerEventConfiguration(_currentParam.CallerForm, new TriggerEventConfigurationModel(specificationDefinition));
                triggerEventConfigurationPresenter.TriggerEvent_Configured += TriggerEventConfigurationPresenter_TriggerEvent_Configured;
                triggerEventConfigurationPresenter.Cancelled += TriggerEventConfigurationPresenter_Cancelled;
            }
        }

        private void EventTypeSelectorPresenter_Cancelled(object sender, EventArgs e)
        {
            var presenter = sender as EventTypeSelectorPresenter;
            if (presenter != null)
            {
                presenter.EventType_Selected -= EventTypeSelectorPresenter_EventType_Selected;
                presenter.Cancelled -= EventTypeSelectorPresenter_Cancelled;
            }

            STCUtil.DeleteWorkingDirectory();
        }

        private void TriggerEventConfigurationPresenter_TriggerEvent_Configured(object sender, TriggerEventConfigurationEventArgs e)
        {
            var presenter = sender as TriggerEventConfigurationPresenter;
            if (presenter != null)
            {
                presenter.TriggerEvent_Configured -= TriggerEventConfigurationPresenter_TriggerEvent_Configured;
                presenter.Cancelled -= TriggerEventConfigurationPresenter_Cancelled;
            }

            if (e != null && e.TriggerEventConfiguration != null)
            {
                // The result wraps the definition taken from the trigger event configuration, not
                // the local one built earlier.
                OnImport_Finished(this, new SpecificationDefinitionImporterEventArgs(new SpecificationDefinitionImporterResult(e.TriggerEventConfiguration.SpecificationDefinition)));
            }

            // Cleanup runs after the result event, and also when the event arguments are missing.
            STCUtil.DeleteWorkingDirectory();
        }

        private void TriggerEventConfigurationPresenter_Cancelled(object sender, EventArgs e)
        {
            var presenter = sender as TriggerEventConfigurationPresenter;
            if (presenter != null)
            {
                presenter.TriggerEvent_Configured -= TriggerEventConfigurationPresenter_TriggerEvent_Configured;
                presenter.Cancelled -= TriggerEventConfigurationPresenter_Cancelled;
            }

            STCUtil.DeleteWorkingDirectory();
        }

        protected void OnImport_Finished(object sender, SpecificationDefinitionImporterEventArgs e)
        {
            if (Import_Finished != null)
            {
                Import_Finished(sender, e);
            }
        }

        #endregion
    }

    #endregion
}
