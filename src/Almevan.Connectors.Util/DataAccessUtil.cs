/*
 * Converts connections between the DataAccessConnection form that callers use and the
 * BaseDataAccessConnection form that connectors use. It also sends edit and display requests to
 * the data-access connector whose Name equals the connection Type. Each public call converts the
 * caller's connection, finds a connector through GetConnector, and converts any returned
 * connection back. When no connector or no result is found, the caller's original is kept. Change
 * notifications from a connector are converted the same way and raised again through the static
 * ShowDataAccessConnectionInformation_DataChanged event, which is the only state the class holds.
 */
using Almevan.Shared;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Almevan.Connectors.Util
{
    public class DataAccessUtil
    {
        /// <summary>
        /// The event is static, so one set of subscribers hears changes from every connector that
        /// ShowDataAccessConnectionInformation has attached to.
        /// </summary>
        public static event EventHandler<DataAccessConnectionInformationEventArgs> ShowDataAccessConnectionInformation_DataChanged;
        
        /// <summary>
        /// Builds a new built-in provider on every read just to report its Name, which is the key
        /// GetConnector matches against.
        /// </summary>
        public static string CustomDataAccessProviderName
        {
            get { return new CustomDataAccessProvider().Name; }
        }
        
        /// <summary>
        /// The built-in provider always comes first, followed by whatever ConnectorUtil returns, so
        /// the list is never empty.
        /// </summary>
        public static List<IDataAccessConnector> GetDataAccessConnectors()
        {
            List<IDataAccessConnector> dataAccessConnectors = new List<IDataAccessConnector>();
            dataAccessConnectors.Add(new CustomDataAccessProvider());
            dataAccessConnectors.AddRange(ConnectorUtil.GetConnectors<IDataAccessConnector>());

            return dataAccessConnectors;
        }

        /// <summary>
        /// The type argument overrides any Type stored in the connection, so a stored Type of A
        /// with type B looks up connector B. A null connection still converts to an empty object,
        /// but if no connector matches, the caller gets its own argument back unchanged, null
        /// included.
        /// </summary>
        public static DataAccessConnection GetDataAccessConnection(Form callerForm, DataAccessConnection dataAccessConnection, string type)
        {
            BaseDataAccessConnection dataAccessConnectionBase = ConvertDataAccessConnection(dataAccessConnection);
            dataAccessConnectionBase.Type = type;
            IDataAccessConnector connector = GetConnector(dataAccessConnectionBase.Type);

            if (connector != null)
            {
                GetDataAccessConnectionParam parameters = new GetDataAccessConnectionParam(callerForm, dataAccessConnectionBase);
                dataAccessConnectionBase = connector.GetDataAccessConnection(parameters).DataAccessConnection;

                // A null connection from the connector leaves the caller's original object as the
                // result instead of an empty converted one.
                if (dataAccessConnectionBase != null)
                {
                    dataAccessConnection = ConvertBaseDataAccessConnection(dataAccessConnectionBase);
                }
            }

            return dataAccessConnection;
        }

        /// <summary>
        /// Looks up the connector by the connection's own Type and does nothing when none matches;
        /// edits come back through ShowDataAccessConnectionInformation_DataChanged rather than a
        /// return value.
        /// </summary>
        public static void ShowDataAccessConnectionInformation(Form callerForm, DataAccessConnection dataAccessConnection, IDataAccessConnectionEditor dataAccessConnectionEditor)
        {
            BaseDataAccessConnection dataAccessConnectionBase = ConvertDataAccessConnection(dataAccessConnection);
            IDataAccessConnector connector = GetConnector(dataAccessConnectionBase.Type);

            if (connector != null)
            {
                ShowDataAccessConnectionInformationParam showDataAccessConnectionInformationParameters = 
                    new ShowDataAccessConnectionInformationParam(
                        callerForm,
                        dataAccessConnectionBase,
                        dataAccessConnectionEditor);
                // The handler is attached before the call so that changes the connector raises
                // while showing the information are forwarded; the subscription is made on the
                // instance GetConnector returned for this call.
                connector.ShowDataAccessConnectionInformation_DataChanged += Connector_ShowDataAccessConnectionInformation_DataChanged;
                connector.ShowDataAccessConnectionInformation(showDataAccessConnectionInformationParameters);
            }
        }

        public static bool ConnectorExists(string type)
        {
            return GetConnector(type) != null;
        }

        /// <summary>
        /// Drops notifications that have no arguments or no connection, converts the rest to the
        /// caller-side type and passes the connector through as the sender.
        /// </summary>
        private static void Connector_ShowDataAccessConnectionInformation_DataChanged(object sender, ShowDataAccessConnectionInformationEventArgs e)
        {
            if (e != null && e.DataAccessConnection != null)
            {
                OnShowDataAccessConnectionInformation_DataChanged(sender, new DataAccessConnectionInformationEventArgs(ConvertBaseDataAccessConnection(e.DataAccessConnection)));
            }
        }

        /// <summary>
        /// An event with no subscribers is null, so raising is skipped then.
        /// </summary>
        protected static void OnShowDataAccessConnectionInformation_DataChanged(object sender, DataAccessConnectionInformationEventArgs e)
        {
            if (ShowDataAccessConnectionInformation_DataChanged != null)
            {
                ShowDataAccessConnectionInformation_DataChanged(sender, e);
            }
        }

        /// <summary>
        /// Returns a new object in every case, and null input gives an empty DataAccessConnection
        /// rather than null. Version, Id, Name and Type are copied directly. Parameters and
        /// arguments are converted one by one and appended only when the matching Contains flag is
        /// true.
        /// </summary>
        public static DataAccessConnection ConvertBaseDataAccessConnection(BaseDataAccessConnection baseDataAccessConnection)
        {
            DataAccessConnection dataAccessConnection = new DataAccessConnection();

            if (baseDataAccessConnection != null)
            {
                dataAccessConnection.Version = baseDataAccessConnection.Version;
                dataAccessConnection.Id = baseDataAccessConnection.Id;
                dataAccessConnection.Name = baseDataAccessConnection.Name;
                dataAccessConnection.Type = baseDataAccessConnection.Type;

                if (baseDataAccessConnection.ContainsParameter)
                {
                    foreach (BaseDataAccessConnectionParameter parameter in baseDataAccessConnection.Parameters)
                    {
                        dataAccessConnection.Parameters.Add(ConvertBaseDataAccessConnectionParameter(parameter));
                    }
                }
                if (baseDataAccessConnection.ContainsArgument)
                {
                    foreach (BaseDataAccessConnectionArgument argument in baseDataAccessConnection.Arguments)
                    {
                        dataAccessConnection.Arguments.Add(ConvertBaseDataAccessConnectionArgument(argument));
                    }
                }
            }

            return dataAccessConnection;
        }

        /// <summary>
        /// Copies Name, Value, IsRequired and ContainsSensibleInformation; a null entry becomes an
        /// empty parameter rather than being skipped, so the output count matches the source
        /// collection.
        /// </summary>
        private static DataAccessConnectionParameter ConvertBaseDataAccessConnectionParameter(BaseDataAccessConnectionParameter baseDataAccessConnectionParameter)
        {
            DataAccessConnectionParameter dataAccessConnectionParameter = new DataAccessConnectionParameter();

            if (baseDataAccessConnectionParameter != null)
            {
                dataAccessConnectionParameter.Name = baseDataAccessConnectionParameter.Name;
                dataAccessConnectionParameter.Value = baseDataAccessConnectionParameter.Value;
                dataAccessConnectionParameter.IsRequired = baseDataAccessConnectionParameter.IsRequired;
                dataAccessConnectionParameter.ContainsSensibleInformation = baseDataAccessConnectionParameter.ContainsSensibleInformation;
            }

            return dataAccessConnectionParameter;
        }

        /// <summary>
        /// Copies the same four fields as the parameter version, for arguments; null input gives an
        /// empty argument.
        /// </summary>
        private static DataAccessConnectionArgument ConvertBaseDataAccessConnectionArgument(BaseDataAccessConnectionArgument baseDataAccessConnectionArgument)
        {
            DataAccessConnectionArgument dataAccessConnectionArgument = new DataAccessConnectionArgument();

            if (baseDataAccessConnectionArgument != null)
            {
                dataAccessConnectionArgument.Name = baseDataAccessConnectionArgument.Name;
                dataAccessConnectionArgument.Value = baseDataAccessConnectionArgument.Value;
                dataAccessConnectionArgument.IsRequired = baseDataAccessConnectionArgument.IsRequired;
                dataAccessConnectionArgument.ContainsSensibleInformation = baseDataAccessConnectionArgument.ContainsSensibleInformation;
            }

            return dataAccessConnectionArgument;
        }

        /// <summary>
        /// Mirrors ConvertBaseDataAccessConnection in the other direction, with the same null and
        /// Contains-flag rules, so a round trip carries over Version, Id, Name, Type, parameters
        /// and arguments.
        /// </summary>
        public static BaseDataAccessConnection ConvertDataAccessConnection(DataAccessConnection dataAccessConnection)
        {
            BaseDataAccessConnection baseDataAccessConnection = new BaseDataAccessConnection();

            if (dataAccessConnection != null)
            {
                baseDataAccessConnection.Version = dataAccessConnection.Version;
                baseDataAccessConnection.Id = dataAccessConnection.Id;
                baseDataAccessConnection.Name = dataAccessConnection.Name;
                baseDataAccessConnection.Type = dataAccessConnection.Type;

                if (dataAccessConnection.ContainsParameter)
                {
                    foreach (DataAccessConnectionParameter parameter in dataAccessConnection.Parameters)
                    {
                        baseDataAccessConnection.Parameters.Add(ConvertDataAccessConnectionParameter(parameter));
                    }
                }
                if (dataAccessConnection.ContainsArgument)
                {
                    foreach (DataAccessConnectionArgument argument in dataAccessConnection.Arguments)
                    {
                        baseDataAccessConnection.Arguments.Add(ConvertDataAccessConnectionArgument(argument));
                    }
                }
            }

            return baseDataAccessConnection;
        }

        /// <summary>
        /// Null input yields an empty BaseDataAccessConnectionParameter, keeping one output entry
        /// per input entry.
        /// </summary>
        private static BaseDataAccessConnectionParameter ConvertDataAccessConnectionParameter(DataAccessConnectionParameter dataAccessConnectionParameter)
        {
            BaseDataAccessConnectionParameter baseDataAccessConnectionParameter = new BaseDataAccessConnectionParameter();

            if (dataAccessConnectionParameter != null)
            {
                baseDataAccessConnectionParameter.Name = dataAccessConnectionParameter.Name;
                baseDataAccessConnectionParameter.Value = dataAccessConnectionParameter.Value;
                baseDataAccessConnectionParameter.IsRequired = dataAccessConnectionParameter.IsRequired;
                baseDataAccessConnectionParameter.ContainsSensibleInformation = dataAccessConnectionParameter.ContainsSensibleInformation;
            }

            return baseDataAccessConnectionParameter;
        }

        /// <summary>
        /// Argument counterpart of ConvertDataAccessConnectionParameter, copying the same four
        /// fields.
        /// </summary>
        private static BaseDataAccessConnectionArgument ConvertDataAccessConnectionArgument(DataAccessConnectionArgument dataAccessConnectionArgument)
        {
            BaseDataAccessConnectionArgument baseDataAccessConnectionArgument = new BaseDataAccessConnectionArgument();

            if (dataAccessConnectionArgument != null)
            {
                baseDataAccessConnectionArgument.Name = dataAccessConnectionArgument.Name;
                baseDataAccessConnectionArgument.Value = dataAccessConnectionArgument.Value;
                baseDataAccessConnectionArgument.IsRequired = dataAccessConnectionArgument.IsRequired;
                baseDataAccessConnectionArgument.ContainsSensibleInformation = dataAccessConnectionArgument.ContainsSensibleInformation;
            }

            return baseDataAccessConnectionArgument;
        }

        #region Helpers

        /// <summary>
        /// Matches by exact Name, and C# string equality is ordinal and case-sensitive, so type
        /// "sql" does not find a connector named "SQL". The built-in provider is tested first, so
        /// an external connector with the same Name is never returned. External types are then
        /// tried in the order ConnectorContext lists them, and the first match wins. Returns null
        /// when nothing matches, which ConnectorExists reports as false.
        /// </summary>
        private static IDataAccessConnector GetConnector(string type)
        {
            //Built-in connector
            CustomDataAccessProvider customDataAccessProvider = new CustomDataAccessProvider();

            if (customDataAccessProvider.Name == type)
            {
                return customDataAccessProvider;
            }

            //External connectors
            foreach (Type connetorType in ConnectorContext.Instance.GetConnectors(typeof(IDataAccessConnector)))
            {
                IDataAccessConnector connector = ConnectorUtil.GetConnectorInstance<IDataAccessConnector>(connetorType);

                // A null instance is skipped so the search goes on with the next type.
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
