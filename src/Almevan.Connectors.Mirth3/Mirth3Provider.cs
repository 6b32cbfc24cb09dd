/*
 * Presents data read through a configured database connection as a connector with five roles:
 * connection setup, import of stored message content, diagram import, network connection listing
 * and transformer export. Connection and importer settings are edited through presenters from
 * NavigationManager, and this provider raises its own events for their change events. GetChannels
 * reads the channel list, which feeds GetDiagram and GetNetworkConnections. GetDiagram turns each
 * channel into a source system, endpoints and two-segment dataflows. ImportDataAsync runs a query
 * built from the importer configuration, raises one event per row and then a finished event;
 * StopImportDataAsync sets a flag that the read loop checks. ExportSpecificationDefinition turns
 * specification segments and fields into mapper steps and serializes them to an XML file.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Almevan.Connectors.Mirth3.UI.Presentation;
using Almevan.Connectors.Util;
using Almevan.Shared.Util;
using ResourceUtil = Almevan.Connectors.Util.ResourceUtil;
using DatabaseUtil = Almevan.Connectors.Util.DatabaseUtil;
using NetworkUtil = Almevan.Shared.Util.NetworkUtil;
using Almevan.Connectors.Mirth3.Util;
using Almevan.Connectors.Mirth3.UI.Properties;
using Almevan.Shared;
using Almevan.Shared.UI.Util;
using System.IO;
using Almevan.Connectors.HL7;
using Res = Almevan.Connectors.Mirth3.Resources.Resource;
using ConnectorResult = Almevan.Connectors.HL7.SpecificationDefinitionExporterResult;
using ConnectorParameter = Almevan.Connectors.HL7.SpecificationDefinitionExporterParam;
using DataImporterConfigurationEventArgs = Almevan.Connectors.Mirth3.UI.Presentation.DataImporterConfigurationEventArgs;
using DataAccessConnectionInformationEventArgs = Almevan.Connectors.Mirth3.UI.Presentation.DataAccessConnectionInformationEventArgs;

namespace Almevan.Connectors.Mirth3 {
    /// <summary>
    /// Implements the HL7 base connector and IDataImporterConnector. Every operation is driven by a
    /// BaseDataAccessConnection, read through DataAccessConnectionInformationModel or
    /// DataImporterConfigurationModel. Failures that are not already Mirth3Exception are wrapped in
    /// one, typed Sql or Other, so callers see a single exception type.
    /// </summary>
    public class Mirth3Provider : Almevan.Connectors.HL7.BaseConnectorProvider, IDataImporterConnector {

        #region Fields

        /// <summary>
        /// Name of the only connection parameter kept by GetDataAccessConnection. It holds the
        /// database connection name that is later passed to DatabaseUtil and Mirth3Util.
        /// </summary>
        public const string PARAMETER_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
        /// <summary>
        /// These three argument names are the only arguments kept by
        /// GetDataAccessConnectionArguments. Together they select the stored messages that
        /// ImportDataAsync reads: one channel and a received-date range.
        /// </summary>
        public const string ARGUMENT_CHANNEL_ID = "ChannelId";
        public const string ARGUMENT_START_DATE = "StartDate";
        public const string ARGUMENT_END_DATE = "EndDate";
        /// <summary>
        /// Set by StopImportDataAsync and checked before each row in ImportDataAsync.
        /// ImportDataAsync resets it to false when it starts, so a stop requested before a run
        /// begins has no effect on that run.
        /// </summary>
        private bool _stopImportDataAsync;

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the newest instance in the shared Context singleton, so
        /// Context.Instance.Connector holds whichever provider was constructed last.
        /// </summary>
        public Mirth3Provider() {
            Context.Instance.Connector = this;
        }

        #endregion

        #region Properties

        #region IConnector

        /// <summary>
        /// Read from ConnectorContext rather than stored here. Name, DisplayName and Vendor below
        /// come from the Res resource table, so changing them means changing resource entries, not
        /// this class.
        /// </summary>
        public override string Version {
            get {
                return ConnectorContext.Instance.ConnectorVersion;
            }
        }

        public override string Name {
            get {
                return ResourceUtil.GetResource(Res.ResourceManager, "lblConnectorName");
            }
        }

        public override string DisplayName {
            get {
                return ResourceUtil.GetResource(Res.ResourceManager, "lblConnectorDisplayName");
            }
        }

        public override string Vendor {
            get {
                return ResourceUtil.GetResource(Res.ResourceManager, "lblConnectorVendor");
            }
        }

        #endregion

        #endregion

        #region Methods

        #region IConnector

        /// <summary>
        /// Lists the five connector interfaces this provider implements; each has its own region
        /// below.
        /// </summary>
        public override List<Type> GetSupportedConnectors() {
            return new List<Type>() { typeof(IDataAccessConnector), typeof(IDataImporterConnector), typeof(IDiagramImporterConnector), typeof(ISpecificationDefinitionExporterConnector), typeof(INetworkConnectionConnector) };
        }

        #endregion

        #endregion

        #region IDataAccessConnector

        /// <summary>
        /// Raised through OnShowDataAccessConnectionInformation_DataChanged whenever the connection
        /// information presenter reports an edit.
        /// </summary>
        public override event EventHandler<ShowDataAccessConnectionInformationEventArgs> ShowDataAccessConnectionInformation_DataChanged;

        /// <summary>
        /// Normalizes the connection's parameter set. Every parameter except DatabaseConnectionName
        /// is removed first, then that one is created if absent, so only it is left. The caller's
        /// connection object is edited in place and returned in the result.
        /// </summary>
        public override GetDataAccessConnectionResult GetDataAccessConnection(GetDataAccessConnectionParam param) {
            if (param != null && param.DataAccessConnection != null) {
                var connection = param.DataAccessConnection;
                connection.RemoveOtherParameters(PARAMETER_DATABASE_CONNECTION_NAME);
                connection.CreateParameterIfNotExist(PARAMETER_DATABASE_CONNECTION_NAME, true, false);
            }
            return new GetDataAccessConnectionResult(param.DataAccessConnection);
        }

        /// <summary>
        /// Opens the connection information editor and subscribes to its change event before
        /// DisplayData loads the model, so a change raised while loading is not missed. Returns an
        /// empty result whether or not anything was shown.
        /// </summary>
        public override ShowDataAccessConnectionInformationResult ShowDataAccessConnectionInformation(ShowDataAccessConnectionInformationParam param) {
            if (param != null && param.DataAccessConnection != null) {
                var dataAccessConnectionInformationControlPresenter = NavigationManager.Instance.ShowDataAccessConnectionInformationControl(param.DataAccessConnectionEditor);
                dataAccessConnectionInformationControlPresenter.ConnectionInformation_Changed += new EventHandler<DataAccessConnectionInformationEventArgs>(DataAccessConnectionInformationControlPresenter_ConnectionInformation_Changed);
                dataAccessConnectionInformationControlPresenter.DisplayData(new DataAccessConnectionInformationModel(param.DataAccessConnection));
            }
            return new ShowDataAccessConnectionInformationResult();
        }

        /// <summary>
        /// Converts the edited model back to a connection object with GetObjectFromModel and
        /// republishes it with this provider as sender. Events carrying no information are dropped.
        /// </summary>
        private void DataAccessConnectionInformationControlPresenter_ConnectionInformation_Changed(object sender, DataAccessConnectionInformationEventArgs e) {
            if (e != null && e.DataAccessConnectionInformation != null) {
                OnShowDataAccessConnectionInformation_DataChanged(this, new ShowDataAccessConnectionInformationEventArgs(e.DataAccessConnectionInformation.GetObjectFromModel()));
            }
        }

        /// <summary>
        /// Raises the event only when at least one handler is attached; with none, the call does
        /// nothing.
        /// </summary>
        protected void OnShowDataAccessConnectionInformation_DataChanged(object sender, ShowDataAccessConnectionInformationEventArgs e) {
            if (ShowDataAccessConnectionInformation_DataChanged != null) {
                ShowDataAccessConnectionInformation_DataChanged(sender, e);
            }
        }

        #endregion

        #region IDataImporterConnector

        /// <summary>
        /// Raised for each edit reported by the importer configuration presenter, carrying the
        /// rebuilt configuration object.
        /// </summary>
        public override event EventHandler<ShowDataImporterConfigurationEventArgs> ShowDataImporterConfiguration_DataChanged;

        /// <summary>
        /// Raised once per row read by ImportDataAsync, carrying the first column as text.
        /// </summary>
        public override event EventHandler<DataImporterResultEntryEventArgs> ImportDataAsync_EntryRead;

        /// <summary>
        /// Raised once when ImportDataAsync returns without throwing, including when it had nothing
        /// to read.
        /// </summary>
        public override event EventHandler<EventArgs> ImportDataAsync_Finished;

        /// <summary>
        /// Keeps only the channel id, start date and end date arguments and makes sure all three
        /// exist. Like GetDataAccessConnection, it edits the caller's connection object and returns
        /// it.
        /// </summary>
        public override GetDataAccessConnectionArgumentsResult GetDataAccessConnectionArguments(GetDataAccessConnectionArgumentsParam param) {
            if (param != null && param.DataAccessConnection != null) {
                var connection = param.DataAccessConnection;
                connection.RemoveOtherArguments(ARGUMENT_CHANNEL_ID, ARGUMENT_START_DATE, ARGUMENT_END_DATE);
                connection.CreateArgumentIfNotExist(ARGUMENT_CHANNEL_ID, true, false);
                connection.CreateArgumentIfNotExist(ARGUMENT_START_DATE, true, false);
                connection.CreateArgumentIfNotExist(ARGUMENT_END_DATE, true, false);
            }
            return new GetDataAccessConnectionArgumentsResult(param.DataAccessConnection);
        }

        /// <summary>
        /// Shows the importer configuration editor and wires its Configuration_Changed event before
        /// loading the model, then returns an empty result. Nothing is shown when there is no
        /// connection.
        /// </summary>
        public override ShowDataImporterConfigurationResult ShowDataImporterConfiguration(ShowDataImporterConfigurationParam param) {
            if (param != null && param.DataAccessConnection != null) {
                var dataImporterConfigurationControlPresenter = NavigationManager.Instance.ShowDataImporterConfigurationControl(param.DataImporterConfigurationEditor);
                dataImporterConfigurationControlPresenter.Configuration_Changed += new EventHandler<DataImporterConfigurationEventArgs>(DataImporterConfigurationControlPresenter_Configuration_Changed);
                dataImporterConfigurationControlPresenter.DisplayData(new DataImporterConfigurationModel(param.DataAccessConnection));
            }
            return new ShowDataImporterConfigurationResult();
        }

        /// <summary>
        /// Streams stored message content for the configured channel and date range. The query from
        /// GetQuery runs on the configured database connection, and each row's first column is
        /// raised through ImportDataAsync_EntryRead. If the param is null, or a required parameter
        /// or argument is missing, nothing is queried and only the finished event is raised.
        /// </summary>
        public override void ImportDataAsync(GetDataParam param) {
            // Reset first so a stop left over from an earlier run does not end this one at once.
            _stopImportDataAsync = false;
            if (param != null && param.DataAccessConnection != null) {
                var model = new DataImporterConfigurationModel(param.DataAccessConnection);
                if (param.DataAccessConnection.AllRequiredParameterAndArgumentPopulated) {
                    try {
                        // The connection name and the query both come from the same model, built
                        // from the connection passed in.
                        DbDataReader dataReader = DatabaseUtil.ExecuteSelectQueryWithReader(model.DatabaseConnectionName, GetQuery(model));
                        if (dataReader != null) {
                            using (dataReader) {
                                // The stop flag is tested before each Read. A stop request lets
                                // the current row's event finish and ends the loop before the next
                                // row is fetched.
                                while (!_stopImportDataAsync && dataReader.Read()) {
                                    // Only the first column is used, and a row with no columns is
                                    // skipped. A DBNull value is not null, so it passes this check
                                    // and is raised as an empty string.
                                    if (dataReader.FieldCount > 0 && dataReader[0] != null) {
                                        OnImportDataAsync_EntryRead(this, new DataImporterResultEntryEventArgs(dataReader[0].ToString()));
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception exception) {
                        // Any failure, including one thrown by an EntryRead handler, is rethrown
                        // as a Mirth3Exception of type Sql. Because this throw leaves the method,
                        // ImportDataAsync_Finished is not raised when a failure occurs.
                        throw new Mirth3Exception(exception.Message, exception, Mirth3ExceptionType.Sql);
                    }
                    finally {
                        // Runs on success, stop and failure alike, so DatabaseUtil's connections
                        // are closed before Finished is raised or the exception propagates.
                        DatabaseUtil.CloseDbConnections();
                    }
                }
            }
            // Reached on every path that does not throw, including the cases above that skip the
            // query.
            OnImportDataAsync_Finished(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only sets the flag. The loop in ImportDataAsync notices it before fetching its next row.
        /// </summary>
        public override void StopImportDataAsync() {
            _stopImportDataAsync = true;
        }

        /// <summary>
        /// Rebuilds the configuration object from the edited model and republishes it as this
        /// provider's ShowDataImporterConfiguration_DataChanged event.
        /// </summary>
        private void DataImporterConfigurationControlPresenter_Configuration_Changed(object sender, DataImporterConfigurationEventArgs e) {
            if (e != null && e.DataImporterConfiguration != null) {
                OnShowDataImporterConfiguration_DataChanged(this, new ShowDataImporterConfigurationEventArgs(e.DataImporterConfiguration.GetObjectFromModel()));
            }
        }

        protected void OnShowDataImporterConfiguration_DataChanged(object sender, ShowDataImporterConfigurationEventArgs e) {
            if (ShowDataImporterConfiguration_DataChanged != null) {
                ShowDataImporterConfiguration_DataChanged(sender, e);
            }
        }

        protected void OnImportDataAsync_EntryRead(object sender, DataImporterResultEntryEventArgs e) {
            if (ImportDataAsync_EntryRead != null) {
                ImportDataAsync_EntryRead(sender, e);
            }
        }

        protected void OnImportDataAsync_Finished(object sender, EventArgs e) {
            if (ImportDataAsync_Finished != null) {
                ImportDataAsync_Finished(sender, e);
            }
        }

        /// <summary>
        /// Builds the message-content query. The channel id becomes part of two table names, so
        /// every character except ASCII letters, digits and underscore is stripped first; channel
        /// id ab-1 gives tables D_MCab1 and D_Mab1. A null channel id leaves the suffix empty.
        /// Dates are written as yyyy-MM-dd HH:mm:ss literals, and BETWEEN makes the range inclusive
        /// at both ends. Rows are ordered by received date, so entries are raised oldest first.
        /// </summary>
        private string GetQuery(DataImporterConfigurationModel configuration) {
            var builder = new StringBuilder();
            var channelId = System.Text.RegularExpressions.Regex.Replace(Convert.ToString(configuration.ChannelId), "[^A-Za-z0-9_]", string.Empty);
            builder.AppendFormat("SELECT MC.CONTENT FROM D_MC{0} AS MC, D_M{0} AS M WHERE MC.MESSAGE_ID = M.ID", channelId);
            builder.AppendFormat(" AND (M.RECEIVED_DATE BETWEEN '{0}' AND '{1}')", configuration.StartDate.ToString("yyyy-MM-dd HH:mm:ss"), configuration.EndDate.ToString("yyyy-MM-dd HH:mm:ss"));
            builder.Append(" AND MC.METADATA_ID = 0 AND MC.CONTENT_TYPE = 1 ORDER BY M.RECEIVED_DATE");
            return builder.ToString();
        }

        #endregion

        #region IDiagramImporterConnector

        /// <summary>
        /// Builds a diagram from the channels read through the connection. It creates one
        /// application item for the server, one system item per channel with a source connector,
        /// and one endpoint per resolved destination. Each destination also gets a dataflow of two
        /// segments: source system to application, then application to endpoint. Items already in
        /// the diagram are found by Uid and reused rather than created again. New items are also
        /// listed in insertDiagramItems, which is returned with the diagram.
        /// </summary>
        public override DiagramImporterResult GetDiagram(DiagramImporterParam param) {
            try {
                #region Init

                BaseDiagram diagram = null;
                List<BaseInsertDiagramItem> insertDiagramItems = new List<BaseInsertDiagramItem>();
                if (param != null && param.DataAccessConnection != null) {
                    diagram = new BaseDiagram();
                    diagram.RootItem = new BaseDiagramItem();
                    var details = new DataAccessConnectionInformationModel(param.DataAccessConnection);

                    #region Import source

                    // Every item and segment created below records this import source's id, which
                    // ties it back to this connection.
                    var importSource = new BaseDiagramImportSource(param.DataAccessConnection);
                    diagram.ImportSourceManager.AddImportSource(importSource);

                    #endregion

                    #region Icon

                    // A fixed icon id, so the application item can refer to this icon through
                    // IconId.
                    var icon = new BaseDiagramItemIcon(ResourceUtil.GetResource(Res.ResourceManager, "lblConnectorName"), Resource.MirthConnect);
                    icon.Id = "B4338BB1-B071-45ec-94C0-B5A913CECF05";
                    diagram.IconManager.AddIcon(icon);

                    #endregion

                    #region Application

                    // The application stands for the server itself. Its Uid has empty channel and
                    // position parts, it takes the first application insert location, and its IP
                    // address is the connection's data source or server.
                    var application = new BaseDiagramItem(details.Name, details.Name);
                    application.Uid = new DiagramItemUid(details.Id, string.Empty, string.Empty).GetUid();
                    application.IconId = icon.Id;
                    application.Location = DiagramItemUtil.GetDiagramItemInsertLocation(0, InsertDiagramItemType.Application);
                    application.ImportContext.ImportSourceId = importSource.Id;
                    application.IpAddress = details.DataSourceOrServer;
                    application.Vendor = Vendor;
                    diagram.RootItem.AddItem(application);
                    insertDiagramItems.Add(new BaseInsertDiagramItem(application, BaseInsertDiagramItemType.Application));

                    #endregion

                    #region Application IP Address

                    // Not added to the diagram. It is passed to the BaseDataflowSegmentItem
                    // constructor for the application side of both segments of every dataflow.
                    var applicationIpAddress = new BaseDataflowSegmentItem(application.Id, BaseDataflowSegmentItemType.IpAddress);

                    #endregion

                    // Throws Mirth3Exception on failure, and the catch at the end of this method
                    // rethrows it unchanged.
                    var channels = GetChannels(param.DataAccessConnection);
                    // These counters advance only when a new system or endpoint is created. Insert
                    // locations therefore stay consecutive even when an item with the same Uid
                    // already exists.
                    int systemCount = 0;
                    int endpointCount = 0;

                    if (channels != null) {
                        foreach (var channel in channels) {

                            // Attached as import content to both segments of every dataflow this
                            // channel produces.
                            var contentChannel = StreamUtil.GetStream(channel);
                            // Stays null when the channel has no source connector. Otherwise it is
                            // the system-side item used as the sender of each dataflow's first
                            // segment.
                            BaseDataflowSegmentItem receivingDataflowSegmentItem = null;

                            #region Source Connector

                            var sourceConnector = channel.SourceConnector;
                            if (sourceConnector != null) {
                                var contentSourceConnector = StreamUtil.GetStream(sourceConnector);
                                // Position 1 is reserved for the source system, and this channel's
                                // endpoints use positions from 2 upward, so the two never share a
                                // Uid.
                                var systemUid = new DiagramItemUid(details.Id, channel.Id, "1");

                                #region System

                                var systemName = string.Format(ResourceUtil.GetResource(Res.ResourceManager, "lblGetDiagram_SourceName"), channel.Name);
                                var system = diagram.RootItem.GetDiagramItemByUid(systemUid.GetUid());
                                if (system == null) {
                                    system = new BaseDiagramItem(systemName, systemName);
                                    system.Uid = systemUid.GetUid();
                                    system.IconId = BaseDiagramItemIcon.HL7System.Id;
                                    system.Location = DiagramItemUtil.GetDiagramItemInsertLocation(systemCount++, InsertDiagramItemType.System);
                                    system.ImportContext.ImportSourceId = importSource.Id;
                                    system.ImportContext.SetContent(contentSourceConnector);
                                    diagram.RootItem.AddItem(system);
                                    insertDiagramItems.Add(new BaseInsertDiagramItem(system, BaseInsertDiagramItemType.System));
                                }

                                #endregion

                                #region System IP Address

                                // The item type comes from the source connector, but the property
                                // setter may change it; a file receiver with scheme ftp becomes
                                // FtpReceiver. Code below therefore reads the type back from this
                                // item.
                                receivingDataflowSegmentItem = new BaseDataflowSegmentItem(system.Id, sourceConnector.Type);
                                SetSourceDataflowSegmentItemProperties(receivingDataflowSegmentItem, sourceConnector, receivingDataflowSegmentItem.Type, details.DataSourceOrServer);
                                system.SetIpAddressIfEmpty(receivingDataflowSegmentItem);

                                #endregion

                            }

                            #endregion

                            #region Destination Connectors

                            // Channel-writer destinations are replaced by the destinations of the
                            // channels they write to, so endpoints stand for the final targets
                            // that are not channels.
                            var destinationConnectors = GetDestinationConnectors(channel, channels, details.DataSourceOrServer);
                            if (destinationConnectors != null) {
                                for (int i = 0; i < destinationConnectors.Count; i++) {
                                    var destinationConnector = destinationConnectors[i];
                                    var contentDestinationConnector = StreamUtil.GetStream(destinationConnector);
                                    // For the destination at index i, the endpoint position is i +
                                    // 2 while the dataflow and its segments use i + 1. With two
                                    // destinations, the endpoints are 2 and 3 and the dataflows
                                    // are 1 and 2.
                                    var endpointUid = new DiagramItemUid(details.Id, channel.Id, (i + 2).ToString());

                                    #region Endpoint

                                    var endpointName = string.Format(ResourceUtil.GetResource(Res.ResourceManager, "lblGetDiagram_DestinationName"), channel.Name, destinationConnector.Name);
                                    var endpoint = diagram.RootItem.GetDiagramItemByUid(endpointUid.GetUid());
                                    if (endpoint == null) {
                                        endpoint = new BaseDiagramItem(endpointName, endpointName);
                                        endpoint.Uid = endpointUid.GetUid();
                                        endpoint.IconId = BaseDiagramItemIcon.HL7System.Id;
                                        endpoint.Location = DiagramItemUtil.GetDiagramItemInsertLocation(endpointCount++, InsertDiagramItemType.Endpoint);
                                        endpoint.ImportContext.ImportSourceId = importSource.Id;
                                        endpoint.ImportContext.SetContent(contentDestinationConnector);
                                        diagram.RootItem.AddItem(endpoint);
                                        insertDiagramItems.Add(new BaseInsertDiagramItem(endpoint, BaseInsertDiagramItemType.Endpoint));
                                    }

                                    #endregion

                                    #region Endpoint IP Address

                                    // Uses the same Uid parts as the second segment's receiver
                                    // (dataflow i + 1, segment 2, item 2), so the endpoint's
                                    // address and that receiver carry the same Uid.
                                    var endpointIpAddressItemUid = new DataflowSegmentItemUid(details.Id, channel.Id, (i + 1).ToString(), "2", "2");
                                    BaseDataflowSegmentItem endpointIpAddress = new BaseDataflowSegmentItem(endpoint.Id, destinationConnector.Type);
                                    endpointIpAddress.Uid = endpointIpAddressItemUid.GetUid();
                                    // As with the source, the destination setter may switch the
                                    // item's type. Segment 2 reads the type back from this item.
                                    SetDestinationDataflowSegmentItemProperties(endpointIpAddress, destinationConnector, endpointIpAddress.Type, details.DataSourceOrServer);
                                    endpoint.SetIpAddressIfEmpty(endpointIpAddress);

                                    #endregion

                                    #region Dataflow

                                    // The dataflow name is formatted from the channel name and the
                                    // 1-based destination number.
                                    var dataflowUid = new DataflowUid(details.Id, channel.Id, (i + 1).ToString());
                                    var dataflowName = string.Format(ResourceUtil.GetResource(Res.ResourceManager, "lblGetDiagram_DataflowName"), channel.Name, i + 1);
                                    var dataflow = new BaseDataflow(dataflowName, dataflowName);
                                    dataflow.Uid = dataflowUid.GetUid();

                                    #region Dataflow Segment 1

                                    var dataflowSegment1Uid = new DataflowSegmentUid(details.Id, channel.Id, (i + 1).ToString(), "1");

                                    #region Sender

                                    var sender = new DataflowSegmentItemUid(details.Id, channel.Id, (i + 1).ToString(), "1", "1");
                                    // Built from the source system's item, so its type and
                                    // properties follow the source connector.
                                    BaseDataflowSegmentItem senderIpAddress = new BaseDataflowSegmentItem(receivingDataflowSegmentItem);
                                    senderIpAddress.Uid = sender.GetUid();

                                    #endregion

                                    #region Receiver

                                    var receiverIpAddressUid = new DataflowSegmentItemUid(details.Id, channel.Id, (i + 1).ToString(), "1", "2");
                                    // Starts from the application's IpAddress item. When there is
                                    // a source connector it then takes the source's type and
                                    // properties, so the application side of segment 1 describes
                                    // the same listener as the sender.
                                    BaseDataflowSegmentItem receiverIpAddress = new BaseDataflowSegmentItem(applicationIpAddress);
                                    receiverIpAddress.Uid = receiverIpAddressUid.GetUid();

                                    if (sourceConnector != null) {
                                        receiverIpAddress.Type = receivingDataflowSegmentItem.Type;
                                        SetSourceDataflowSegmentItemProperties(receiverIpAddress, sourceConnector, receiverIpAddress.Type, details.DataSourceOrServer);
                                    }

                                    #endregion

                                    // Segment 1 runs from the source system to the application.
                                    var dataflowSegment1 = new BaseDataflowSegment(senderIpAddress, receiverIpAddress);
                                    dataflowSegment1.Uid = dataflowSegment1Uid.GetUid();
                                    dataflowSegment1.ImportContext.ImportSourceId = importSource.Id;
                                    dataflowSegment1.ImportContext.SetContent(contentChannel);

                                    #endregion

                                    #region Dataflow Segment 2

                                    var dataflowSegment2Uid = new DataflowSegmentUid(details.Id, channel.Id, (i + 1).ToString(), "2");

                                    #region Sender

                                    var senderEndpointUid = new DataflowSegmentItemUid(details.Id, channel.Id, (i + 1).ToString(), "2", "1");
                                    // Starts from the application item, then takes the endpoint's
                                    // type and destination properties.
                                    BaseDataflowSegmentItem endpointSenderIpAddress = new BaseDataflowSegmentItem(applicationIpAddress);
                                    endpointSenderIpAddress.Uid = senderEndpointUid.GetUid();
                                    endpointSenderIpAddress.Type = endpointIpAddress.Type;
                                    SetDestinationDataflowSegmentItemProperties(endpointSenderIpAddress, destinationConnector, endpointSenderIpAddress.Type, details.DataSourceOrServer);

                                    #endregion

                                    #region Receiver

                                    var receiverIpAddress1Uid = new DataflowSegmentItemUid(details.Id, channel.Id, (i + 1).ToString(), "2", "2");
                                    // Built from the endpoint's address item, which makes the
                                    // endpoint the receiver of segment 2.
                                    BaseDataflowSegmentItem receiverIpAddress1 = new BaseDataflowSegmentItem(endpointIpAddress);
                                    receiverIpAddress1.Uid = receiverIpAddress1Uid.GetUid();

                                    #endregion

                                    // Segment 2 runs from the application to the endpoint; both
                                    // segments carry the same channel content.
                                    var dataflowSegment2 = new BaseDataflowSegment(endpointSenderIpAddress, receiverIpAddress1);
                                    dataflowSegment2.Uid = dataflowSegment2Uid.GetUid();
                                    dataflowSegment2.ImportContext.ImportSourceId = importSource.Id;
                                    dataflowSegment2.ImportContext.SetContent(contentChannel);

                                    #endregion

                                    // Segments are added in flow order, source side first.
                                    dataflow.Segments.Add(dataflowSegment1);
                                    dataflow.Segments.Add(dataflowSegment2);
                                    diagram.AddDataflow(dataflow);

                                    #endregion

                                }
                            }
                        }

                        #endregion

                    }
                }
                #endregion

                // When the param or its connection is null, this returns a null diagram and an
                // empty list.
                return new DiagramImporterResult(diagram, insertDiagramItems);
            }
            catch (Mirth3Exception exception) {
                throw;
            }
            catch (Exception exception) {
                throw new Mirth3Exception(exception.Message, exception, Mirth3ExceptionType.Other);
            }
        }

        /// <summary>
        /// Reads all channels for the connection's configured database connection name. Static and
        /// stateless. Failures other than Mirth3Exception become a Mirth3Exception of type Other.
        /// </summary>
        public static List<Channel> GetChannels(BaseDataAccessConnection dataAccessConnection) {
            try {
                var configuration = new DataAccessConnectionInformationModel(dataAccessConnection);
                return Mirth3Util.GetChannels(configuration.DatabaseConnectionName);
            }
            catch (Mirth3Exception exception) {
                throw;
            }
            catch (Exception exception) {
                throw new Mirth3Exception(exception.Message, exception, Mirth3ExceptionType.Other);
            }
        }

        /// <summary>
        /// Copies the settings relevant to a source connector of the given type onto the item. The
        /// type decides which properties class is expected; if connector.Properties is some other
        /// class, the item is left unchanged. Types with no case, including Other, set nothing.
        /// </summary>
        private void SetSourceDataflowSegmentItemProperties(BaseDataflowSegmentItem item, Connector connector, BaseDataflowSegmentItemType type, string localhostIpAddress) {
            switch (type) {
                case BaseDataflowSegmentItemType.FileReceiver:
                    FileReceiverProperties file = connector.Properties as FileReceiverProperties;
                    if (file != null) {
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Host, file.Host);
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.FileFilter, file.FileFilter);
                        // Only the exact lowercase scheme ftp switches the item to FtpReceiver and
                        // adds credentials. Any other scheme leaves a plain file receiver with
                        // host and filter.
                        if (file.Scheme == "ftp") {
                            item.Type = BaseDataflowSegmentItemType.FtpReceiver;
                            item.SetProperty(BaseDataflowSegmentItemPropertyType.Username, file.Username);
                            item.SetProperty(BaseDataflowSegmentItemPropertyType.Password, file.Password);
                        }
                    }
                    break;

                case BaseDataflowSegmentItemType.WebServiceReceiver:
                    WebServiceReceiverProperties webServiceReceiver = connector.Properties as WebServiceReceiverProperties;
                    if (webServiceReceiver != null) {
                        // Host and port come from the listener settings; credentials come from the
                        // receiver's Usernames and Passwords properties.
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.ListenerHost, webServiceReceiver.ListenerConnectorProperties.Host);
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Port, webServiceReceiver.ListenerConnectorProperties.Port);
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Service, webServiceReceiver.ServiceName);
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Username, webServiceReceiver.Usernames);
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Password, webServiceReceiver.Passwords);
                    }
                    break;

                case BaseDataflowSegmentItemType.JavaScriptReceiver:
                    JavaScriptReceiverProperties javascriptReceiver = connector.Properties as JavaScriptReceiverProperties;
                    if (javascriptReceiver != null) {
                        // The script text is stored under ListenerHost.
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.ListenerHost, javascriptReceiver.Script);
                    }
                    break;

                // LLP and TCP sources both expect TcpReceiverProperties and are filled the same
                // way.
                case BaseDataflowSegmentItemType.LowerLayerProtocolReceiver:
                case BaseDataflowSegmentItemType.TcpReceiver:
                    TcpReceiverProperties tcpReceiver = connector.Properties as TcpReceiverProperties;
                    if (tcpReceiver != null) {
                        string receiverHost = tcpReceiver.ListenerConnectorProperties.Host;
                        // A local listener host is shown as localhostIpAddress instead; callers
                        // pass the connection's data source or server. For example, a local host
                        // with server address S is recorded as S.
                        if (NetworkUtil.IsLocalhostIpAddress(receiverHost)) {
                            receiverHost = localhostIpAddress;
                        }
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.ListenerHost, receiverHost);
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Port, tcpReceiver.ListenerConnectorProperties.Port);
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.ReceiveTimeout, tcpReceiver.ReceiveTimeout);
                    }
                    break;

                case BaseDataflowSegmentItemType.HttpReceiver:
                    HttpReceiverProperties httpReceiver = connector.Properties as HttpReceiverProperties;
                    if (httpReceiver != null) {
                        string receiverHost = httpReceiver.ListenerConnectorProperties.Host;
                        // The port is stored as text here, whereas the TCP case passes the port
                        // value unchanged.
                        string receiverPort = httpReceiver.ListenerConnectorProperties.Port.ToString();
                        if (NetworkUtil.IsLocalhostIpAddress(receiverHost)) {
                            receiverHost = localhostIpAddress;
                        }
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.ListenerHost, receiverHost);
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Port, receiverPort);
                    }
                    break;

                case BaseDataflowSegmentItemType.DatabaseReceiver:
                    DatabaseReceiverProperties databaseReceiver = connector.Properties as DatabaseReceiverProperties;
                    if (databaseReceiver != null) {
                        // Only the part of the URL after the scheme separator is kept, and the
                        // driver class name is mapped to a database type.
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Url, GetDatabaseUrl(databaseReceiver.Url));
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.DatabaseType, GetDatabaseType(databaseReceiver.Driver));
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Query, databaseReceiver.Select);
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Username, databaseReceiver.Username);
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Password, databaseReceiver.Password);
                    }
                    break;

                // The properties are cast, but no property is set for a channel reader source.
                case BaseDataflowSegmentItemType.ChannelReader:
                    VmReceiverProperties channelReader = connector.Properties as VmReceiverProperties;
                    break;
            }
        }

        /// <summary>
        /// Destination counterpart of SetSourceDataflowSegmentItemProperties, reading the
        /// dispatcher properties classes. The type values and the localhost replacement work the
        /// same way, but the fields read differ per case.
        /// </summary>
        private void SetDestinationDataflowSegmentItemProperties(BaseDataflowSegmentItem item, Connector connector, BaseDataflowSegmentItemType type, string localhostIpAddress) {
            switch (type) {
                case BaseDataflowSegmentItemType.FileReceiver:
                    FileDispatcherProperties file = connector.Properties as FileDispatcherProperties;
                    if (file != null) {
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Host, file.Host);
                        // Destinations record the output pattern under OutputPath, where sources
                        // record a file filter.
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.OutputPath, file.OutputPattern);
                        if (file.Scheme == "ftp") {
                            item.Type = BaseDataflowSegmentItemType.FtpReceiver;
                            item.SetProperty(BaseDataflowSegmentItemPropertyType.Username, file.Username);
                            item.SetProperty(BaseDataflowSegmentItemPropertyType.Password, file.Password);
                        }
                    }
                    break;

                case BaseDataflowSegmentItemType.WebServiceReceiver:
                    WebServiceDispatcherProperties webServiceReceiver = connector.Properties as WebServiceDispatcherProperties;
                    if (webServiceReceiver != null) {
                        // The WSDL URL is stored under ListenerHost and the operation under
                        // Service.
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.ListenerHost, webServiceReceiver.WsdlUrl);
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Port, webServiceReceiver.Port);
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Service, webServiceReceiver.Operation);
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Username, webServiceReceiver.Username);
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Password, webServiceReceiver.Password);
                    }
                    break;

                case BaseDataflowSegmentItemType.JavaScriptReceiver:
                    JavaScriptDispatcherProperties javascriptReceiver = connector.Properties as JavaScriptDispatcherProperties;
                    if (javascriptReceiver != null) {
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.ListenerHost, javascriptReceiver.Script);
                    }
                    break;

                case BaseDataflowSegmentItemType.LowerLayerProtocolReceiver:
                case BaseDataflowSegmentItemType.TcpReceiver:
                    TcpDispatcherProperties tcpReceiver = connector.Properties as TcpDispatcherProperties;
                    if (tcpReceiver != null) {
                        // TCP and LLP destinations use the dispatcher's local address and port,
                        // and a local address is replaced by localhostIpAddress.
                        string receiverHost = tcpReceiver.LocalAddress;
                        if (NetworkUtil.IsLocalhostIpAddress(receiverHost)) {
                            receiverHost = localhostIpAddress;
                        }
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.ListenerHost, receiverHost);
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Port, tcpReceiver.LocalPort);
                    }
                    break;

                case BaseDataflowSegmentItemType.HttpReceiver:
                    // Only the host is recorded for HTTP destinations; no port is set.
                    HttpDispatcherProperties httpReceiver = connector.Properties as HttpDispatcherProperties;
                    if (httpReceiver != null) {
                        string receiverHost = httpReceiver.Host;
                        if (NetworkUtil.IsLocalhostIpAddress(receiverHost)) {
                            receiverHost = localhostIpAddress;
                        }
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.ListenerHost, receiverHost);
                    }
                    break;

                case BaseDataflowSegmentItemType.DatabaseReceiver:
                    DatabaseDispatcherProperties databaseReceiver = connector.Properties as DatabaseDispatcherProperties;
                    if (databaseReceiver != null) {
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Url, GetDatabaseUrl(databaseReceiver.Url));
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.DatabaseType, GetDatabaseType(databaseReceiver.Driver));
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Query, databaseReceiver.Query);
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Username, databaseReceiver.Username);
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.Password, databaseReceiver.Password);
                    }
                    break;

                case BaseDataflowSegmentItemType.ChannelReader:
                    // Records the target channel id; GetDestinationConnectors reads the same value
                    // to follow the channel.
                    VmDispatcherProperties channelReader = connector.Properties as VmDispatcherProperties;
                    if (channelReader != null) {
                        item.SetProperty(BaseDataflowSegmentItemPropertyType.ChannelId, channelReader.ChannelId);
                    }
                    break;
            }
        }

        /// <summary>
        /// Resolves a channel's destinations into connectors that are not channel writers, using a
        /// pending list. Ordinary connectors move straight to the result. A connector with
        /// VmDispatcherProperties is removed and replaced by the destinations of the channel it
        /// names, so chains of channel writers are followed. Example: channel A has a file writer
        /// and a channel writer to B, and B has a TCP sender; the result is the file writer, then
        /// the TCP sender. An id of none, or one matching no channel, contributes nothing.
        /// </summary>
        private List<Connector> GetDestinationConnectors(Channel channel, List<Channel> allChannels, string localhostIpAddress) {
            List<Connector> connectors;
            List<Connector> vmDestinationConnectors = new List<Connector>();
            List<Connector> connectorsAlreadySearchInChannelConnector = new List<Connector>();
            List<Connector> channelDestinationConnectors = new List<Connector>();

            // A copy, so removals never touch the channel's own list. A channel with no
            // destinations yields an empty result.
            connectors = channel.DestinationConnectors != null ? new List<Connector>(channel.DestinationConnectors) : null;
            if (connectors != null) {
                // Repeats until every pending connector has been handled, including connectors
                // added from target channels.
                while (connectors.Count > 0) {
                    // Iterates a snapshot so the loop body can add and remove entries in the live
                    // list.
                    foreach (var connector in new List<Connector>(connectors)) {
                        var baseDataflowSegmentItem = new BaseDataflowSegmentItem();
                        baseDataflowSegmentItem.Type = connector.Type;
                        if (connector.Properties is VmDispatcherProperties) {
                            SetDestinationDataflowSegmentItemProperties(baseDataflowSegmentItem, connector, baseDataflowSegmentItem.Type, localhostIpAddress);
                            string destinationChannelId = (connector.Properties as VmDispatcherProperties).ChannelId;
                            if (destinationChannelId != "none") {
                                var destinationChannel = allChannels.FirstOrDefault(p => p.Id == destinationChannelId);
                                vmDestinationConnectors = destinationChannel != null ? destinationChannel.DestinationConnectors : null;
                                if (vmDestinationConnectors != null) {
                                    foreach (var vmDestinationConnector in vmDestinationConnectors) {
                                        // A target channel's connector is queued only the first
                                        // time it is met; on a later meeting it is removed from
                                        // the pending list instead. Channels whose writers point
                                        // at each other therefore run out of new connectors and
                                        // the loop ends.
                                        if (!connectorsAlreadySearchInChannelConnector.Contains(vmDestinationConnector)) {
                                            connectorsAlreadySearchInChannelConnector.Add(vmDestinationConnector);
                                            connectors.Add(vmDestinationConnector);
                                        }
                                        else {
                                            connectors.Remove(vmDestinationConnector);
                                        }
                                    }
                                }
                            }
                            connectors.Remove(connector);
                        }
                        else {
                            // Any connector without VmDispatcherProperties is a final target and
                            // keeps the order in which it was found.
                            channelDestinationConnectors.Add(connector);
                            connectors.Remove(connector);
                        }
                    }
                }
            }

            return channelDestinationConnectors;
        }

        /// <summary>
        /// Maps a connector type name to a segment item type. Sender and listener, or reader and
        /// writer, of one transport share a type, and Channel Writer maps to ChannelReader. Any
        /// other name, including null, gives Other.
        /// </summary>
        private BaseDataflowSegmentItemType GetType(string mirthType) {
            switch (mirthType) {
                case "TCP Sender":
                case "TCP Listener":
                    return BaseDataflowSegmentItemType.TcpReceiver;

                case "LLP Sender":
                case "LLP Listener":
                    return BaseDataflowSegmentItemType.LowerLayerProtocolReceiver;

                case "HTTP Sender":
                case "HTTP Listener":
                    return BaseDataflowSegmentItemType.HttpReceiver;

                case "File Reader":
                case "File Writer":
                    return BaseDataflowSegmentItemType.FileReceiver;

                case "Database Reader":
                case "Database Writer":
                    return BaseDataflowSegmentItemType.DatabaseReceiver;

                case "Web Service Receiver":
                case "Web Service Sender":
                    return BaseDataflowSegmentItemType.WebServiceReceiver;

                case "JavaScript Reader":
                case "JavaScript Writer":
                    return BaseDataflowSegmentItemType.JavaScriptReceiver;

                case "Channel Writer":
                    return BaseDataflowSegmentItemType.ChannelReader;

                default:
                    return BaseDataflowSegmentItemType.Other;
            }
        }

        private string GetDatabaseUrl(string url) {
            int startIndex = !string.IsNullOrEmpty(url) ? url.IndexOf("://") : -1;
            if (startIndex >= 0 && (url.Length > startIndex + 3)) {
                return url.Substring(startIndex + 3);
            }
            return string.Empty;
        }

        /// <summary>
        /// Matches the driver class name exactly, case included. Any name not listed, and null,
        /// falls back to MsAccess.
        /// </summary>
        private BaseDatabaseType GetDatabaseType(string driver) {
            switch (driver) {
                case "net.sourceforge.jtbc.jdbc.Drive":
                    return BaseDatabaseType.SqlServer;

                case "sun.jdbc.JdbcOdbcDriver":
                    return BaseDatabaseType.MsAccess;

                case "com.mysql.jdbc.Driver":
                    return BaseDatabaseType.MySql;

                case "oracle.jdbc.drvier.OracleDriver":
                    return BaseDatabaseType.Oracle;

                case "org.postgresql.Driver":
                    return BaseDatabaseType.PostgreSql;

                default:
                    return BaseDatabaseType.MsAccess;
            }
        }

        #endregion

        #region INetworkConnectionConnector
        /// <summary>
        /// Lists one network connection for each channel whose source type is
        /// LowerLayerProtocolReceiver and whose properties are TcpReceiverProperties; other
        /// channels are skipped. Each entry has an import Uid built from the connection id and
        /// channel id, plus the channel name, listener host, port and receive timeout.
        /// </summary>
        public override GetNetworkConnectionsResult GetNetworkConnections(GetNetworkConnectionsParam param)
        {
            try
            {
                var result = new GetNetworkConnectionsResult();

                var channels = GetChannels(param.DataAccessConnection);
                if(channels != null)
                {
                    var details = new DataAccessConnectionInformationModel(param.DataAccessConnection);
                    foreach(var channel in channels)
                    {
                        var source = channel.SourceConnector;
                        // A missing source connector is treated as type Other, so such channels
                        // are skipped without dereferencing null.
                        if ((source != null ? source.Type : BaseDataflowSegmentItemType.Other) == BaseDataflowSegmentItemType.LowerLayerProtocolReceiver)
                        {
                            var uid = new NetworkConnectionImportUid(param.DataAccessConnection.Id, channel.Id);
                            var networkConnection = new BaseNetworkConnectionImport(param.DataAccessConnection.Id, uid.GetUid());

                            var networkConnectionResult = new BaseConnectorNetworkConnection();
                            networkConnectionResult.ImportInformation = networkConnection;
                            networkConnectionResult.Name = channel.Name;
                            
                            TcpReceiverProperties tcpReceiver = source.Properties as TcpReceiverProperties;
                            if (tcpReceiver != null)
                            {
                                var receiverHost = tcpReceiver.ListenerConnectorProperties.Host;
                                // Same rule as the diagram: a local listener host is reported as
                                // the connection's data source or server.
                                if (NetworkUtil.IsLocalhostIpAddress(receiverHost))
                                {
                                    receiverHost = details.DataSourceOrServer;
                                }

                                networkConnectionResult.Ip = receiverHost;
                                networkConnectionResult.Port = tcpReceiver.ListenerConnectorProperties.Port;
                                networkConnectionResult.Timeout = tcpReceiver.ReceiveTimeout;

                                result.NetworkConnections.Add(networkConnectionResult);
                            }
                        }
                    }
                }

                // Empty when the channel list is null or no channel qualifies.
                return result;
            } catch (Mirth3Exception exception)
            {
                throw;
            } catch (Exception exception) {
                throw new Mirth3Exception(exception.Message, exception, Mirth3ExceptionType.Other);
            }
        }
        #endregion

        #region ISpecificationDefinitionExporterConnector

        /// <summary>
        /// Only the simple filter type is offered, matching the BaseSimpleSpecificationFilter that
        /// ExportSpecificationDefinition accepts.
        /// </summary>
        public override List<BaseSpecificationFilterType> GetExportFilterTypes() {
            return new List<BaseSpecificationFilterType>() { BaseSpecificationFilterType.Simple };
        }

        /// <summary>
        /// Returns an empty result in every case. A null param, a missing folder or a null
        /// definition simply writes nothing.
        /// </summary>
        public override ConnectorResult ExportSpecificationDefinition(ConnectorParameter param) {
            if (param != null) {
                ExportSpecificationDefinition(param.FolderPathDestination, param.Name, param.SpecificationDefinition, param.SimpleSpecificationFilter);
            }
            return new ConnectorResult();
        }

        /// <summary>
        /// Writes the generated transformer to name.xml inside the destination folder, which must
        /// already exist because nothing here creates it. A new Connector is used each time, so the
        /// file holds only steps from this definition.
        /// </summary>
        private void ExportSpecificationDefinition(string folderPathDestination, string name, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter) {
            if (!string.IsNullOrEmpty(folderPathDestination) && Directory.Exists(folderPathDestination) && specificationDefinition != null) {
                var connector = new Connector();
                GenerateSteps(connector, specificationDefinition, simpleSpecificationFilter);
                XmlUtil.Serialize<Transformer>(Path.Combine(folderPathDestination, string.Format("{0}.xml", name)), connector.Transformer, null, true);
            }
        }

        /// <summary>
        /// For each segment the filter selects, appends one mapper step per field, or one per
        /// component when a field's type has components. A null filter selects every segment, and
        /// sequence numbers continue from the steps already present. The field number is the
        /// field's 1-based position in the list, so a field whose type is not found still uses up
        /// its number. Example: if PID's third field has a two-component type, steps are made for
        /// PID.3.1 and PID.3.2.
        /// </summary>
        private Connector GenerateSteps(Connector connector, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter) {
            if (connector != null && specificationDefinition != null && specificationDefinition.Segments != null) {
                int sequence = connector.Transformer.Steps.Count;
                foreach (var segment in specificationDefinition.Segments) {
                    if (simpleSpecificationFilter == null || (simpleSpecificationFilter.ContainsSelectedSegmentFilter(segment.Key))) {
                        if (segment.Value.FieldReferences != null) {
                            for (int i = 0; i < segment.Value.FieldReferences.Count; i++) {
                                BaseFieldLink field = segment.Value.FieldReferences[i];
                                BaseFieldDefinition fieldDefinition = specificationDefinition.GetField(field.DataType);
                                if (fieldDefinition != null) {

                                    // A field with no component references becomes one step with
                                    // component 1, so simple fields are still addressed at
                                    // component level.
                                    if (fieldDefinition.FieldReferences == null || fieldDefinition.FieldReferences.Count == 0) {
                                        string name = ToPascalCaseWithUnderscore(field.Name);
                                        connector.Transformer.Steps.Add(CreateStep(sequence++, name, segment.Key, i + 1, 1, null));
                                    }
                                    else {
                                        for (int j = 0; j < fieldDefinition.FieldReferences.Count; j++) {
                                            BaseFieldLink componentField = fieldDefinition.FieldReferences[j];
                                            // A component whose type cannot be resolved is skipped
                                            // but keeps its position, so later components keep
                                            // their numbers.
                                            if (specificationDefinition.GetField(componentField.DataType) != null) {
                                                string name = ToPascalCaseWithUnderscore(componentField.Name);
                                                connector.Transformer.Steps.Add(CreateStep(sequence++, name, segment.Key, i + 1, j + 1, null));
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
            return connector;
        }

        /// <summary>
        /// Builds a mapper step whose script reads one path from msg and stores it in channelMap
        /// under a variable derived from that path and the name. Example: segment PID, field 5,
        /// component 1, no subcomponent and name Family_Name give path ['PID']['PID.5']['PID.5.1']
        /// and variable PID_5_1_Family_Name. Doubled braces in the format string produce literal
        /// braces in the script. If reading the path throws, the error is logged and an empty
        /// string is mapped.
        /// </summary>
        private Step CreateStep(int sequence, string name, string segment, int field, int? component = null, int? subComponent = null) {
            var data = string.Format("['{0}']['{0}.{1}']", segment, field);
            var variable = string.Format("{0}_{1}", segment, field);
            // A subcomponent is used only together with a component; without one it is ignored.
            if (component != null) {
                data = string.Format("{0}['{1}.{2}.{3}']", data, segment, field, component.Value);
                variable = string.Format("{0}_{1}", variable, component.Value);
                if (subComponent != null) {
                    data = string.Format("{0}['{1}.{2}.{3}.{4}']", data, segment, field, component.Value, subComponent.Value);
                    variable = string.Format("{0}_{1}", variable, subComponent.Value);
                }
            }
            variable = string.Format("{0}_{1}", variable, ToPascalCaseWithUnderscore(name));
            var script = string.Format("var mapping; try {{ mapping = msg{0}.toString(); }} catch (e) {{ logger.error(e); mapping = ''; }} channelMap.put('{1}', validate( mapping , '', new Array()));", data, variable);
            var step = new Step(sequence, variable, "Mapper");
            step.Script = script;
            step.Data = new Data("map");
            // The map entries repeat the variable and mapping expression from the script, with an
            // empty default value and no regular expressions.
            step.Data.Entries.Add(new Entry(new List<object>() { "Variable", variable }));
            step.Data.Entries.Add(new Entry(new List<object>() { "DefaultValue", string.Empty }));
            step.Data.Entries.Add(new Entry(new List<object>() { "Mapping", string.Format("msg{0}.toString()", data) }));
            step.Data.Entries.Add(new Entry(new List<object>() { "RegularExpressions", new List<object>() { } }));
            step.Data.Entries.Add(new Entry(new List<object>() { "isGlobal", "channel" }));
            return step;
        }

        /// <summary>
        /// Splits the input at each character that is not an ASCII letter or digit. Each part is
        /// written with its first letter uppercased and the rest lowercased, and parts are joined
        /// with single underscores. Runs of separators collapse and leading separators add nothing.
        /// Example: Set ID - PID gives Set_Id_Pid. Null returns null and an empty string returns an
        /// empty string.
        /// </summary>
        private static string ToPascalCaseWithUnderscore(string input) {
            if (input == null) {
                return null;
            }

            var pattern = @"[^a-zA-Z0-9]";

            var matches = System.Text.RegularExpressions.Regex.Matches(input, pattern);

            var result = new StringBuilder();
            int lastIndex = 0;

            foreach (System.Text.RegularExpressions.Match match in matches) {
                int index = match.Index;

                // Only a non-empty stretch since the previous separator is written, so consecutive
                // separators produce no empty parts.
                if (index > lastIndex && lastIndex < input.Length) {
                    String part = input.Substring(lastIndex, index - lastIndex);
                    if (!string.IsNullOrEmpty(part)) {
                        result.Append(part[0].ToString().ToUpper());
                        if (part.Length > 1) {
                            result.Append(part.Substring(1).ToLower());
                        }
                    }
                    // No underscore is added when the separator is the last character, so abc.
                    // gives Abc rather than Abc_.
                    if (!(result.Length > 0 && result[result.Length - 1] == '_') && index < input.Length - 1) {
                        result.Append("_");
                    }
                }

                lastIndex = index + match.Length;
            }

            // The text after the final separator, or the whole input when there is none, is
            // capitalized the same way.
            if (lastIndex < input.Length) {
                String remaining = input.Substring(lastIndex);
                result.Append(remaining[0].ToString().ToUpper());
                if (remaining.Length > 1) {
                    result.Append(remaining.Substring(1).ToLower());
                }
            }
            return result.ToString();
        }
        #endregion

    }
}
