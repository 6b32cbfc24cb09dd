/*
 * Sends importer requests to the IDataImporterConnector whose Name equals the connection Type,
 * reusing DataAccessUtil to convert connections both ways. Configuration and argument requests
 * follow the same path: convert, look up, convert back. An import runs asynchronously:
 * ImportDataAsync stores the chosen connector in the static _currentConnector and forwards its
 * EntryRead and Finished events through this class's static events. The Finished handler detaches
 * both and clears the field. StopImportDataAsync only cuts off entry forwarding and asks the
 * connector to stop.
 */
using Almevan.Shared;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Almevan.Connectors.Util
{
    public class DataImporterUtil
    {
        public static event EventHandler<DataImporterConfigurationEventArgs> ShowDataImporterConfiguration_DataChanged;
        public static event EventHandler<DataImporterResultEntryEventArgs> ImportDataAsync_EntryRead;
        public static event EventHandler<EventArgs> ImportDataAsync_Finished;

        /// <summary>
        /// Holds the connector of the one tracked import; each ImportDataAsync call replaces it,
        /// and it is cleared when that connector reports Finished.
        /// </summary>
        private static IDataImporterConnector _currentConnector;

        /// <summary>
        /// Same built-in provider name that DataAccessUtil.CustomDataAccessProviderName reports.
        /// </summary>
        public static string CustomDataAccessProviderName
        {
            get { return new CustomDataAccessProvider().Name; }
        }
        
        /// <summary>
        /// The built-in provider is listed first, ahead of external importers.
        /// </summary>
        public static List<IDataImporterConnector> GetDataImporterConnectors()
        {
            List<IDataImporterConnector> dataImporterConnectors = new List<IDataImporterConnector>();
            dataImporterConnectors.Add(new CustomDataAccessProvider());
            dataImporterConnectors.AddRange(ConnectorUtil.GetConnectors<IDataImporterConnector>());

            return dataImporterConnectors;
        }

        /// <summary>
        /// The type argument overrides the stored Type before lookup; with no matching connector,
        /// or a null connection from it, the caller's own argument is returned unchanged.
        /// </summary>
        public static DataAccessConnection GetDataAccessConnectionArguments(Form callerForm, DataAccessConnection dataAccessConnection, string type)
        {
            BaseDataAccessConnection dataAccessConnectionBase = DataAccessUtil.ConvertDataAccessConnection(dataAccessConnection);
            dataAccessConnectionBase.Type = type;
            IDataImporterConnector connector = GetConnector(dataAccessConnectionBase.Type);

            if (connector != null)
            {
                GetDataAccessConnectionArgumentsParam parameters = new GetDataAccessConnectionArgumentsParam(callerForm, dataAccessConnectionBase);
                dataAccessConnectionBase = connector.GetDataAccessConnectionArguments(parameters).DataAccessConnection;

                if (dataAccessConnectionBase != null)
                {
                    dataAccessConnection = DataAccessUtil.ConvertBaseDataAccessConnection(dataAccessConnectionBase);
                }
            }

            return dataAccessConnection;
        }
        
        public static void ShowDataImporterConfiguration(Form callerForm, DataAccessConnection dataAccessConnection, IDataImporterConfigurationEditor dataImporterConfigurationEditor)
        {
            BaseDataAccessConnection dataAccessConnectionBase = DataAccessUtil.ConvertDataAccessConnection(dataAccessConnection);
            IDataImporterConnector connector = GetConnector(dataAccessConnectionBase.Type);

            if (connector != null)
            {
                ShowDataImporterConfigurationParam showDataImporterConfigurationParameters = new ShowDataImporterConfigurationParam(callerForm, dataAccessConnectionBase, dataImporterConfigurationEditor);
                // Attached before the call so that configuration changes the connector raises are
                // forwarded through ShowDataImporterConfiguration_DataChanged.
                connector.ShowDataImporterConfiguration_DataChanged += Connector_ShowDataImporterConfiguration_DataChanged;
                connector.ShowDataImporterConfiguration(showDataImporterConfigurationParameters);
            }
        }

        /// <summary>
        /// When no connector matches, _currentConnector becomes null, nothing runs, and neither
        /// EntryRead nor Finished is raised.
        /// </summary>
        public static void ImportDataAsync(Form callerForm, DataAccessConnection dataAccessConnection)
        {
            BaseDataAccessConnection dataAccessConnectionBase = DataAccessUtil.ConvertDataAccessConnection(dataAccessConnection);
            _currentConnector = GetConnector(dataAccessConnectionBase.Type);

            if (_currentConnector != null)
            {
                GetDataParam parameters = new GetDataParam(callerForm, dataAccessConnectionBase);
                // Both handlers are attached before starting, so entries or a finish raised during
                // the call are not lost.
                _currentConnector.ImportDataAsync_EntryRead += Connector_ImportDataAsync_EntryRead;
                _currentConnector.ImportDataAsync_Finished += Connector_ImportDataAsync_Finished;
                _currentConnector.ImportDataAsync(parameters);
            }
        }

        /// <summary>
        /// Detaches only EntryRead, so no further entries reach subscribers, while Finished stays
        /// attached so its handler can still clear _currentConnector. Any exception from the
        /// connector is swallowed, and the field is not cleared here.
        /// </summary>
        public static void StopImportDataAsync()
        {
            try
            {
                if (_currentConnector != null)
                {
                    _currentConnector.ImportDataAsync_EntryRead -= Connector_ImportDataAsync_EntryRead;
                    _currentConnector.StopImportDataAsync();
                }
            }
            catch
            { }
        }

        public static bool ConnectorExists(string type)
        {
            return GetConnector(type) != null;
        }

        /// <summary>
        /// Ignores empty notifications and converts the connection with DataAccessUtil before
        /// raising it again.
        /// </summary>
        private static void Connector_ShowDataImporterConfiguration_DataChanged(object sender, ShowDataImporterConfigurationEventArgs e)
        {
            if (e != null && e.DataAccessConnection != null)
            {
                OnShowDataImporterConfiguration_DataChanged(sender, new DataImporterConfigurationEventArgs(DataAccessUtil.ConvertBaseDataAccessConnection(e.DataAccessConnection)));
            }
        }

        /// <summary>
        /// Entries pass through as they are, with no conversion, unlike configuration changes.
        /// </summary>
        private static void Connector_ImportDataAsync_EntryRead(object sender, DataImporterResultEntryEventArgs e)
        {
            OnImportDataAsync_EntryRead(sender, e);
        }

        /// <summary>
        /// Detaching and clearing _currentConnector before raising Finished lets a subscriber start
        /// a new import from its handler without that new connector being cleared afterwards.
        /// </summary>
        private static void Connector_ImportDataAsync_Finished(object sender, EventArgs e)
        {
            if (_currentConnector != null)
            {
                _currentConnector.ImportDataAsync_EntryRead -= Connector_ImportDataAsync_EntryRead;
                _currentConnector.ImportDataAsync_Finished -= Connector_ImportDataAsync_Finished;
                _currentConnector = null;
            }

            OnImportDataAsync_Finished(sender, e);
        }

        /// <summary>
        /// Each On method checks for null because an event with no subscribers is null.
        /// </summary>
        protected static void OnShowDataImporterConfiguration_DataChanged(object sender, DataImporterConfigurationEventArgs e)
        {
            if (ShowDataImporterConfiguration_DataChanged != null)
            {
                ShowDataImporterConfiguration_DataChanged(sender, e);
            }
        }

        protected static void OnImportDataAsync_EntryRead(object sender, DataImporterResultEntryEventArgs e)
        {
            if (ImportDataAsync_EntryRead != null)
            {
                ImportDataAsync_EntryRead(sender, e);
            }
        }

        protected static void OnImportDataAsync_Finished(object sender, EventArgs e)
        {
            if (ImportDataAsync_Finished != null)
            {
                ImportDataAsync_Finished(sender, e);
            }
        }

        #region Helpers

        /// <summary>
        /// Same lookup as DataAccessUtil.GetConnector but over IDataImporterConnector types:
        /// built-in provider first, then external types in ConnectorContext order, exact
        /// case-sensitive Name match, and null when none matches.
        /// </summary>
        private static IDataImporterConnector GetConnector(string type)
        {
            //Built-in connector
            CustomDataAccessProvider customDataAccessProvider = new CustomDataAccessProvider();

            if (customDataAccessProvider.Name == type)
            {
                return customDataAccessProvider;
            }

            //External connectors
            foreach (Type connetorType in ConnectorContext.Instance.GetConnectors(typeof(IDataImporterConnector)))
            {
                IDataImporterConnector connector = ConnectorUtil.GetConnectorInstance<IDataImporterConnector>(connetorType);

                if (connector != null && connector.Name == type)
                {
                    return connector;
                }
            }

            return null;
        }

        #endregion Helpers
    }
}
