/*
 * Adapts channel configurations and a message table, read through a database connection, to the
 * host application's connector roles: connection settings, message import, diagram import, network
 * connection listing and step export. Editors report changes through presenter events that this
 * class converts and re-raises as its own events. Import runs one SQL query built from the
 * importer configuration and streams each row's first column to subscribers until the rows end or
 * StopImportDataAsync sets the shared stop flag. Diagram and network imports load channels through
 * GetChannels, type each connector with GetType and fill end points with
 * SetDataflowSegmentItemProperties.
 */
using Almevan.Connectors.Mirth.Resources;
using Almevan.Connectors.Mirth.UI;
using Almevan.Connectors.Mirth.UI.Presentation;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Config = Almevan.Connectors.Mirth3;

namespace Almevan.Connectors.Mirth
{
    /// <summary>
    /// One instance serves every role listed in GetSupportedConnectors, and each override below
    /// answers one interface call. Apart from event subscribers, the only field declared here is
    /// the stop flag, so two imports started on the same instance share it.
    /// </summary>
    public class MirthProvider : Almevan.Connectors.HL7.BaseConnectorProvider, IConnector, IDataAccessConnector, IDataImporterConnector,
        IDiagramImporterConnector, INetworkConnectionConnector, Almevan.Connectors.HL7.ISpecificationDefinitionExporterConnector
    {
        #region Const

        /// <summary>
        /// GetDataAccessConnection keeps only this parameter on a connection and creates it when it
        /// is missing.
        /// </summary>
        public const String PARAMETER_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";

        /// <summary>
        /// GetDataAccessConnectionArguments keeps exactly these three arguments on a connection.
        /// GetQuery treats the configured channel id as a comma-separated list and uses the two
        /// dates as an inclusive creation-date range.
        /// </summary>
        public const String ARGUMENT_CHANNEL_ID = "ChannelId";
        public const String ARGUMENT_START_DATE = "StartDate";
        public const String ARGUMENT_END_DATE = "EndDate";

        #endregion

        /// <summary>
        /// Stop flag for ImportDataAsync. It is reset to false when each import starts, set by
        /// StopImportDataAsync, and tested before every row read.
        /// </summary>
        private Boolean _stopImportDataAsync;

        public MirthProvider()
            :
            base()
        {
            // Stores this instance on the shared Context singleton. Each new MirthProvider
            // overwrites the previous value, so Context holds the most recently constructed
            // instance.
            Context.Instance.Connector = this;
        }

        #region Interface Override

        public override String Version
        {
            get
            {
                // Read from ConnectorContext.Instance on every access and not cached in this
                // class.
                ConnectorContext connector = ConnectorContext.Instance;
                return connector.ConnectorVersion;
            }
        }

        public override String Name
        {
            get
            {
                // Name, DisplayName and Vendor are looked up from the resource manager on each
                // access. GetDiagram reuses the lblConnectorName key for the icon label and copies
                // Vendor onto the system diagram item.
                return Almevan.Shared.Util.ResourceUtil.GetResource(Resource.ResourceManager, "lblConnectorName");
            }
        }
        public override String DisplayName
        {
            get
            {
                return Almevan.Shared.Util.ResourceUtil.GetResource(Resource.ResourceManager, "lblConnectorDisplayName");
            }
        }
        public override String Vendor
        {
            get
            {
                return Almevan.Shared.Util.ResourceUtil.GetResource(Resource.ResourceManager, "lblConnectorVendor");
            }
        }

        public override List<Type> GetSupportedConnectors()
        {
            // Lists each role interface in the class declaration except IConnector, five types in
            // all; keep this list in step with that declaration.
            return new List<Type>() { typeof(IDataAccessConnector), typeof(IDataImporterConnector), typeof(IDiagramImporterConnector), typeof(Almevan.Connectors.HL7.ISpecificationDefinitionExporterConnector), typeof(INetworkConnectionConnector) };
        }

        /// <summary>
        /// Occurs when user has approved changes.
        /// </summary>
        public override event EventHandler<ShowDataAccessConnectionInformationEventArgs> ShowDataAccessConnectionInformation_DataChanged;

        public override GetDataAccessConnectionResult GetDataAccessConnection(GetDataAccessConnectionParam param)
        {
            // RemoveOtherParameters is given only DatabaseConnectionName to keep, then
            // CreateParameterIfNotExist adds that parameter when it is absent. A connection with
            // other parameters is therefore normalized in place.
            if (param != null && param.DataAccessConnection != null)
            {
                BaseDataAccessConnection dataAccessConnection = param.DataAccessConnection;

                dataAccessConnection.RemoveOtherParameters(new String[] { PARAMETER_DATABASE_CONNECTION_NAME });

                dataAccessConnection.CreateParameterIfNotExist(PARAMETER_DATABASE_CONNECTION_NAME, true, false);
            }

            // Wraps param.DataAccessConnection, the same object changed above.
            return new GetDataAccessConnectionResult(param.DataAccessConnection);
        }

        public override ShowDataAccessConnectionInformationResult ShowDataAccessConnectionInformation(ShowDataAccessConnectionInformationParam param)
        {
            if (param != null && param.DataAccessConnection != null)
            {
                // The handler is attached before DisplayData, so changes the presenter reports
                // from then on are forwarded by
                // DataAccessConnectionInformationControlPresenter_ConnectionInformation_Changed.
                // When param or its connection is null, nothing is shown and an empty result is
                // still returned.
                var presenter = NavigationManager.Instance.ShowDataAccessConnectionInformationControl(param.DataAccessConnectionEditor);
                presenter.ConnectionInformation_Changed += DataAccessConnectionInformationControlPresenter_ConnectionInformation_Changed;

                presenter.DisplayData(new DataAccessConnectionInformationModel(param.DataAccessConnection));
            }

            return new ShowDataAccessConnectionInformationResult();
        }

        /// <summary>
        /// Converts the edited model back into a connection object with GetObjectFromModel and
        /// republishes it through ShowDataAccessConnectionInformation_DataChanged, with this
        /// provider as sender. Events without information are dropped.
        /// </summary>
        private void DataAccessConnectionInformationControlPresenter_ConnectionInformation_Changed(object sender, DataAccessConnectionInformationEventArgs e)
        {
            if (e != null && e.DataAccessConnectionInformation != null)
            {
                OnShowDataAccessConnectionInformation_DataChanged(this, new ShowDataAccessConnectionInformationEventArgs(e.DataAccessConnectionInformation.GetObjectFromModel()));
            }
        }

        /// <summary>
        /// Raises the event only when at least one handler is attached, so no call is made on a
        /// null delegate. The other On... raisers below follow the same pattern.
        /// </summary>
        protected void OnShowDataAccessConnectionInformation_DataChanged(object sender, ShowDataAccessConnectionInformationEventArgs e)
        {
            if (ShowDataAccessConnectionInformation_DataChanged != null)
            {
                ShowDataAccessConnectionInformation_DataChanged(sender, e);
            }
        }

        /// <summary>
        /// Occurs when user has approved changes.
        /// </summary>
        public override event EventHandler<ShowDataImporterConfigurationEventArgs> ShowDataImporterConfiguration_DataChanged;

        /// <summary>
        /// Both events are invoked synchronously inside ImportDataAsync, on the thread that called
        /// it: EntryRead once per row that is used, Finished once at the end.
        /// </summary>
        public override event EventHandler<DataImporterResultEntryEventArgs> ImportDataAsync_EntryRead;
        public override event EventHandler<EventArgs> ImportDataAsync_Finished;

        public override GetDataAccessConnectionArgumentsResult GetDataAccessConnectionArguments(GetDataAccessConnectionArgumentsParam param)
        {
            if (param != null && param.DataAccessConnection != null)
            {
                BaseDataAccessConnection dataAccessConnection = param.DataAccessConnection;

                // Arguments are normalized the same way as parameters. Any argument other than
                // ChannelId, StartDate and EndDate is removed first, then each missing one is
                // created with the same flags.
                dataAccessConnection.RemoveOtherArguments(new String[] { ARGUMENT_CHANNEL_ID, ARGUMENT_START_DATE, ARGUMENT_END_DATE });

                dataAccessConnection.CreateArgumentIfNotExist(ARGUMENT_CHANNEL_ID, true, false);
                dataAccessConnection.CreateArgumentIfNotExist(ARGUMENT_START_DATE, true, false);
                dataAccessConnection.CreateArgumentIfNotExist(ARGUMENT_END_DATE, true, false);
            }

            return new GetDataAccessConnectionArgumentsResult(param.DataAccessConnection);
        }

        public override ShowDataImporterConfigurationResult ShowDataImporterConfiguration(ShowDataImporterConfigurationParam param)
        {
            if (param != null && param.DataAccessConnection != null)
            {
                // Uses the same presenter pattern as the connection editor, but with the importer
                // configuration control. Changes come back through
                // DataImporterConfigurationControlPresenter_Configuration_Changed.
                var presenter = NavigationManager.Instance.ShowDataImporterConfigurationControl(param.DataImporterConfigurationEditor);
                presenter.Configuration_Changed += DataImporterConfigurationControlPresenter_Configuration_Changed;

                presenter.DisplayData(new DataImporterConfigurationModel(param.DataAccessConnection));
            }

            return new ShowDataImporterConfigurationResult();
        }

        public override void ImportDataAsync(GetDataParam param)
        {
            // Reset first, so that a stop requested during an earlier import does not end this one
            // before it reads anything.
            _stopImportDataAsync = false;

            if (param != null && param.DataAccessConnection != null)
            {
                var configuration = new DataImporterConfigurationModel(param.DataAccessConnection);
                // Nothing is queried unless every required parameter and argument has a value. In
                // that case, and when param or its connection is null, the method goes straight to
                // the Finished event without raising any EntryRead.
                if (param.DataAccessConnection.AllRequiredParameterAndArgumentPopulated)
                {
                    try
                    {
                        // GetQuery builds the SQL text from the configuration, and DatabaseUtil
                        // runs it on the named database connection and hands back a reader.
                        DbDataReader result = Almevan.Connectors.Util.DatabaseUtil.ExecuteSelectQueryWithReader(configuration.DatabaseConnectionName, GetQuery(configuration));

                        if (result != null)
                        {
                            using (result)
                            {
                                // The flag is tested before Read, so once StopImportDataAsync has
                                // run, the loop ends without reading another row.
                                while (!_stopImportDataAsync && result.Read())
                                {
                                    // Only the first column is used. A database NULL arrives as
                                    // DBNull rather than null, so it passes this check and is
                                    // raised as an empty string.
                                    if (result.FieldCount > 0 && result[0] != null)
                                    {
                                        OnImportDataAsync_EntryRead(this, new DataImporterResultEntryEventArgs(result[0].ToString()));
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure from the query, the reader or an EntryRead handler is
                        // rethrown as a Database MirthException with the original as inner
                        // exception. Because the throw leaves the method, Finished is then not
                        // raised.
                        throw new MirthException(ex.Message, ex, MirthExceptionType.Database);
                    }
                    finally
                    {
                        // Runs on success and on failure. By this point the using block has
                        // already disposed the reader, and the connections held by DatabaseUtil
                        // are closed here.
                        Almevan.Connectors.Util.DatabaseUtil.CloseDbConnections();
                    }
                }
            }

            // Raised after the rows run out, after a stop, and when the import was skipped, so
            // subscribers get a completion signal on every path that does not throw.
            OnImportDataAsync_Finished(this, EventArgs.Empty);
        }

        public override void StopImportDataAsync()
        {
            // Only sets the flag. A running import notices it at its next check before Read, so
            // the row being raised at that moment still completes.
            _stopImportDataAsync = true;
        }

        private void DataImporterConfigurationControlPresenter_Configuration_Changed(object sender, DataImporterConfigurationEventArgs e)
        {
            if (e != null && e.DataImporterConfiguration != null)
            {
                // Republishes the edited importer configuration as a plain object, with this
                // provider as sender. Events without a configuration are dropped.
                OnShowDataImporterConfiguration_DataChanged(this, new ShowDataImporterConfigurationEventArgs(e.DataImporterConfiguration.GetObjectFromModel()));
            }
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

        /// <summary>
        /// Selects RAW_DATA from rows whose connector_name is 'Source' and that were created within
        /// the configured date range. The rows are optionally limited to the listed channels and
        /// ordered by creation date, so entries are raised oldest first.
        /// </summary>
        private String GetQuery(DataImporterConfigurationModel configuration)
        {
            StringBuilder template = new StringBuilder();

            template.Append("SELECT msg.RAW_DATA FROM message msg WHERE msg.connector_name = 'Source'");
            // Both dates are written as text literals in a fixed year-month-day, 24-hour pattern
            // with seconds. BETWEEN includes both ends, so a row created exactly at EndDate is
            // imported.
            template.AppendFormat(" AND (msg.DATE_CREATED BETWEEN '{0}' AND '{1}')", configuration.StartDate.ToString("yyyy-MM-dd HH:mm:ss"), configuration.EndDate.ToString("yyyy-MM-dd HH:mm:ss"));

            // A null or empty ChannelId adds no channel filter, so every channel's rows in the
            // date range are returned.
            if (!String.IsNullOrEmpty(configuration.ChannelId))
            {
                // Each comma-separated entry is trimmed of spaces, then of surrounding single
                // quotes, and any quote left inside is doubled before the entry is wrapped in
                // quotes. Example: "a, 'b', c'd" becomes 'a','b','c''d'. An empty entry, as in
                // "a,,b", yields '' in the list.
                String channelIds = String.Join(",", configuration.ChannelId.Split(',').Select(p => String.Format("'{0}'", p.Trim().Trim('\'').Replace("'", "''"))));
                template.AppendFormat(" AND msg.CHANNEL_ID IN ({0})", channelIds);
            }

            template.Append(" ORDER BY msg.DATE_CREATED");

            return template.ToString();
        }

        /// <summary>
        /// Builds a diagram with one system item for the server, one item per channel source and
        /// one item per resolved destination. Each destination gets a dataflow of two segments,
        /// source to system and system to destination. Uids are composed from the connection id,
        /// the channel id and position numbers. An item whose Uid is already in the diagram is
        /// reused; each newly created item is also appended to insert with its placement kind. With
        /// a null param or connection, the result carries a null diagram and an empty insert list.
        /// </summary>
        public override Almevan.Connectors.DiagramImporterResult GetDiagram(Almevan.Connectors.DiagramImporterParam param)
        {
            try
            {
                Almevan.Connectors.BaseDiagram diagram = null;
                List<Almevan.Connectors.BaseInsertDiagramItem> insert = new List<Almevan.Connectors.BaseInsertDiagramItem>();

                if (param != null && param.DataAccessConnection != null)
                {
                    // Every item created below is added to this root item as a direct child.
                    diagram = new Almevan.Connectors.BaseDiagram()
                    {
                        RootItem = new Almevan.Connectors.BaseDiagramItem(),
                    };

                    DataAccessConnectionInformationModel dataAccessConnectionInformationModel = new DataAccessConnectionInformationModel(param.DataAccessConnection);
                    Almevan.Connectors.BaseDiagramImportSource importSource = new Almevan.Connectors.BaseDiagramImportSource(param.DataAccessConnection);
                    // A single import source stands for this connection. Every item and segment
                    // created below records its Id in ImportContext.ImportSourceId.
                    diagram.ImportSourceManager.AddImportSource(importSource);

                    // The connector's own icon, labelled with the connector name. The system item
                    // references it through this fixed Id, while source and destination items use
                    // the shared HL7System icon.
                    Almevan.Connectors.BaseDiagramItemIcon icon = new Almevan.Connectors.BaseDiagramItemIcon(Almevan.Shared.Util.ResourceUtil.GetResource(Resource.ResourceManager,"lblConnectorName"), UI.Properties.Resource.MirthConnect)
                    {
                        Id = "E77FA438-D07C-4d75-BA81-417B65D814E9",
                    };
                    diagram.IconManager.AddIcon(icon);

                    // The system item's Uid has the connection id with empty channel and position
                    // parts.
                    Config.DiagramItemUid hl7SystemUid = new Config.DiagramItemUid(dataAccessConnectionInformationModel.Id, String.Empty, String.Empty);
                    Almevan.Connectors.BaseDiagramItem hl7System = new Almevan.Connectors.BaseDiagramItem(dataAccessConnectionInformationModel.Name, dataAccessConnectionInformationModel.Name)
                    {
                        Uid = hl7SystemUid.GetUid(),
                        IconId = icon.Id,
                    };

                    // The system item takes insert slot 0 of the Cell layout, and its address is
                    // the connection's data source or server.
                    hl7System.Location = Almevan.Shared.UI.Util.DiagramItemUtil.GetDiagramItemInsertLocation(0, Almevan.Shared.InsertDiagramItemType.Cell);

                    hl7System.ImportContext.ImportSourceId = importSource.Id;
                    hl7System.IpAddress = dataAccessConnectionInformationModel.DataSourceOrServer;
                    hl7System.Vendor = this.Vendor;

                    diagram.RootItem.AddItem(hl7System);
                    insert.Add(new Almevan.Connectors.BaseInsertDiagramItem(hl7System, Almevan.Connectors.BaseInsertDiagramItemType.Cell));

                    // Template end point on the system side, of Application type and bound to the
                    // system item. It is not placed in a segment itself; each dataflow copies it
                    // for the system ends of both of its segments.
                    Almevan.Connectors.BaseDataflowSegmentItem outboundDataflowSegmentItem = new Almevan.Connectors.BaseDataflowSegmentItem(hl7System.Id, Almevan.Connectors.BaseDataflowSegmentItemType.Application);
                    List<Channel> channels = GetChannels(param.DataAccessConnection);
                    // Separate layout counters for sources and destinations. They advance only
                    // when a new item is created, so a reused item does not take a slot.
                    Int32 sourceDiagramItemLocationCount = 0;
                    Int32 destinationDiagramItemLocationCount = 0;

                    if (channels != null)
                    {
                        foreach (Channel channel in channels)
                        {
                            // The channel is turned into a stream once and attached as content to
                            // both segments of every dataflow of this channel.
                            Stream channelStream = Almevan.Shared.Util.StreamUtil.GetStream(channel);

                            Almevan.Connectors.BaseDataflowSegmentItem inboundDataflowSegmentItem = null;

                            Connector sourceConnector = new Connector();
                            sourceConnector = channel.GetSourceConnector();
                            if (sourceConnector != null)
                            {
                                Stream sourceConnectorStream = Almevan.Shared.Util.StreamUtil.GetStream(sourceConnector);

                                // A source item's position part is "1" and destinations use 2 and
                                // up. For example, a channel with two destinations yields
                                // positions 1, 2 and 3.
                                Config.DiagramItemUid sourceLegacyApplicationUid = new Config.DiagramItemUid(dataAccessConnectionInformationModel.Id, channel.Id, "1");
                                String sourceLegacyApplicationName = String.Format(Almevan.Shared.Util.ResourceUtil.GetResource(Resource.ResourceManager,"lblGetDiagram_SourceName"), channel.Name);
                                Almevan.Connectors.BaseDiagramItem sourceLegacyApplication = diagram.RootItem.GetDiagramItemByUid(sourceLegacyApplicationUid.GetUid());
                                if (sourceLegacyApplication == null)
                                {
                                    sourceLegacyApplication = new Almevan.Connectors.BaseDiagramItem(sourceLegacyApplicationName, sourceLegacyApplicationName)
                                    {
                                        Uid = sourceLegacyApplicationUid.GetUid(),
                                        IconId = Almevan.Connectors.BaseDiagramItemIcon.HL7System.Id,
                                    };

                                    // Post-increment gives the first new source slot 0, the next
                                    // slot 1, and so on, counting across all channels.
                                    sourceLegacyApplication.Location = Almevan.Shared.UI.Util.DiagramItemUtil.GetDiagramItemInsertLocation(sourceDiagramItemLocationCount++, Almevan.Shared.InsertDiagramItemType.EigrpStars);

                                    sourceLegacyApplication.ImportContext.ImportSourceId = importSource.Id;
                                    sourceLegacyApplication.ImportContext.SetContent(sourceConnectorStream);
                                    diagram.RootItem.AddItem(sourceLegacyApplication);
                                    insert.Add(new Almevan.Connectors.BaseInsertDiagramItem(sourceLegacyApplication, Almevan.Connectors.BaseInsertDiagramItemType.EigrpStars));
                                }

                                // Source-side end point, typed from the source connector's
                                // Transport string through GetType and filled with Left
                                // orientation. The source item takes its address from this end
                                // point when it has none yet.
                                inboundDataflowSegmentItem = new Almevan.Connectors.BaseDataflowSegmentItem(sourceLegacyApplication.Id, GetType(sourceConnector.GetProperty(ConnectorPropertyType.Transport)));
                                SetDataflowSegmentItemProperties(inboundDataflowSegmentItem, sourceConnector, inboundDataflowSegmentItem.Type, ConnectorOrientation.Left, dataAccessConnectionInformationModel.DataSourceOrServer);
                                sourceLegacyApplication.SetIpAddressIfEmpty(inboundDataflowSegmentItem);
                            }

                            // A Channel Writer destination is replaced here by the destinations of
                            // the channel it writes to, so the loop below sees only the end points
                            // at the end of such chains.
                            List<Connector> destinationConnectors = GetDestinationConnectors(channel, channels, dataAccessConnectionInformationModel.DataSourceOrServer);
                            if (destinationConnectors != null)
                            {
                                for (Int32 destinationIndex = 0; destinationIndex < destinationConnectors.Count; destinationIndex++)
                                {
                                    Connector destinationConnector = destinationConnectors[destinationIndex];

                                    Stream destinationConnectorStream = Almevan.Shared.Util.StreamUtil.GetStream(destinationConnector);

                                    // The position is destinationIndex + 2 because position 1
                                    // belongs to the source item, so the first destination gets 2.
                                    Config.DiagramItemUid destinationLegacyApplicationUid = new Config.DiagramItemUid(dataAccessConnectionInformationModel.Id, channel.Id, (destinationIndex + 2).ToString());
                                    String destinationLegacyApplicationName = String.Format(Almevan.Shared.Util.ResourceUtil.GetResource(Resource.ResourceManager, "lblGetDiagram_DestinationName"), channel.Name, destinationConnector.Name);
                                    Almevan.Connectors.BaseDiagramItem destinationLegacyApplication = diagram.RootItem.GetDiagramItemByUid(destinationLegacyApplicationUid.GetUid());
                                    if (destinationLegacyApplication == null)
                                    {
                                        destinationLegacyApplication = new Almevan.Connectors.BaseDiagramItem(destinationLegacyApplicationName, destinationLegacyApplicationName)
                                        {
                                            Uid = destinationLegacyApplicationUid.GetUid(),
                                            IconId = Almevan.Connectors.BaseDiagramItemIcon.HL7System.Id,
                                        };

                                        // Destinations use their own counter and the triangle
                                        // layout, apart from the star layout used for sources.
                                        destinationLegacyApplication.Location = Almevan.Shared.UI.Util.DiagramItemUtil.GetDiagramItemInsertLocation(destinationDiagramItemLocationCount++, Almevan.Shared.InsertDiagramItemType.EigrpTriangles);

                                        destinationLegacyApplication.ImportContext.ImportSourceId = importSource.Id;
                                        destinationLegacyApplication.ImportContext.SetContent(destinationConnectorStream);
                                        diagram.RootItem.AddItem(destinationLegacyApplication);
                                        insert.Add(new Almevan.Connectors.BaseInsertDiagramItem(destinationLegacyApplication, Almevan.Connectors.BaseInsertDiagramItemType.EigrpTriangles));
                                    }

                                    // Uid for the destination-side end point: dataflow
                                    // destinationIndex + 1, segment 2, item 2. Despite its name,
                                    // this item becomes the last end point of the inbound segment
                                    // built below.
                                    Config.DataflowSegmentItemUid outboundDataflowSegmentItemUidTemp = new Config.DataflowSegmentItemUid(dataAccessConnectionInformationModel.Id, channel.Id, (destinationIndex + 1).ToString(), "2", "2");
                                    Almevan.Connectors.BaseDataflowSegmentItem inboundDataflowSegmentItemTemp = new Almevan.Connectors.BaseDataflowSegmentItem(destinationLegacyApplication.Id, GetType(destinationConnector.GetProperty(ConnectorPropertyType.Transport))) { Uid = outboundDataflowSegmentItemUidTemp.GetUid() };
                                    // Right orientation makes web services read ServicePort, and
                                    // makes HTTP split the host and port out of Host.
                                    SetDataflowSegmentItemProperties(inboundDataflowSegmentItemTemp, destinationConnector, inboundDataflowSegmentItemTemp.Type, ConnectorOrientation.Right, dataAccessConnectionInformationModel.DataSourceOrServer);
                                    destinationLegacyApplication.SetIpAddressIfEmpty(inboundDataflowSegmentItemTemp);

                                    // Dataflows are numbered from 1 within each channel, so
                                    // destination index 0 gives dataflow 1 while its item has
                                    // position 2. The name is formatted from the channel name and
                                    // that number.
                                    Config.DataflowUid dataflowUid = new Config.DataflowUid(dataAccessConnectionInformationModel.Id, channel.Id, (destinationIndex + 1).ToString());
                                    String dataflowName = String.Format(Almevan.Shared.Util.ResourceUtil.GetResource(Resource.ResourceManager, "lblGetDiagram_DataflowName"), channel.Name, destinationIndex + 1);
                                    Almevan.Connectors.BaseDataflow dataflow = new Almevan.Connectors.BaseDataflow(dataflowName, dataflowName) { Uid = dataflowUid.GetUid() };

                                    Config.DataflowSegmentUid outboundDataflowSegmentUid = new Config.DataflowSegmentUid(dataAccessConnectionInformationModel.Id, channel.Id, (destinationIndex + 1).ToString(), "1");
                                    Config.DataflowSegmentItemUid outboundDataflowSegmentItemUid1 = new Config.DataflowSegmentItemUid(dataAccessConnectionInformationModel.Id, channel.Id, (destinationIndex + 1).ToString(), "1", "1");
                                    // Outbound segment, number 1. Item 1 copies the source end
                                    // point and item 2 copies the system template. When a source
                                    // connector exists, item 2 takes the source's type and its
                                    // Left properties, so both ends describe the source transport.
                                    Almevan.Connectors.BaseDataflowSegmentItem outboundDataflowSegmentItem1 = new Almevan.Connectors.BaseDataflowSegmentItem(inboundDataflowSegmentItem) { Uid = outboundDataflowSegmentItemUid1.GetUid() };
                                    Config.DataflowSegmentItemUid outboundDataflowSegmentItemUid2 = new Config.DataflowSegmentItemUid(dataAccessConnectionInformationModel.Id, channel.Id, (destinationIndex + 1).ToString(), "1", "2");
                                    Almevan.Connectors.BaseDataflowSegmentItem outboundDataflowSegmentItem2 = new Almevan.Connectors.BaseDataflowSegmentItem(outboundDataflowSegmentItem) { Uid = outboundDataflowSegmentItemUid2.GetUid() };
                                    if (sourceConnector != null)
                                    {
                                        outboundDataflowSegmentItem2.Type = inboundDataflowSegmentItem.Type;
                                        SetDataflowSegmentItemProperties(outboundDataflowSegmentItem2, sourceConnector, outboundDataflowSegmentItem2.Type, ConnectorOrientation.Left, dataAccessConnectionInformationModel.DataSourceOrServer);
                                    }
                                    // Both segments of a dataflow carry the same import source id
                                    // and the same channel stream as content.
                                    Almevan.Connectors.BaseDataflowSegment outboundDataflowSegment = new Almevan.Connectors.BaseDataflowSegment(outboundDataflowSegmentItem1, outboundDataflowSegmentItem2) { Uid = outboundDataflowSegmentUid.GetUid() };
                                    outboundDataflowSegment.ImportContext.ImportSourceId = importSource.Id;
                                    outboundDataflowSegment.ImportContext.SetContent(channelStream);

                                    Config.DataflowSegmentUid inboundDataflowSegmentUid = new Config.DataflowSegmentUid(dataAccessConnectionInformationModel.Id, channel.Id, (destinationIndex + 1).ToString(), "2");
                                    Config.DataflowSegmentItemUid inboundDataflowSegmentItemUid1 = new Config.DataflowSegmentItemUid(dataAccessConnectionInformationModel.Id, channel.Id, (destinationIndex + 1).ToString(), "2", "1");
                                    // Inbound segment, number 2. Item 1 copies the system template
                                    // and takes the destination's type and Right properties. Item
                                    // 2 is the destination end point built above, so the segment
                                    // runs from the system to the destination.
                                    Almevan.Connectors.BaseDataflowSegmentItem inboundDataflowSegmentItem1 = new Almevan.Connectors.BaseDataflowSegmentItem(outboundDataflowSegmentItem) { Uid = inboundDataflowSegmentItemUid1.GetUid() };
                                    inboundDataflowSegmentItem1.Type = inboundDataflowSegmentItemTemp.Type;
                                    SetDataflowSegmentItemProperties(inboundDataflowSegmentItem1, destinationConnector, inboundDataflowSegmentItem1.Type, ConnectorOrientation.Right, dataAccessConnectionInformationModel.DataSourceOrServer);
                                    Almevan.Connectors.BaseDataflowSegment inboundDataflowSegment = new Almevan.Connectors.BaseDataflowSegment(inboundDataflowSegmentItem1, inboundDataflowSegmentItemTemp) { Uid = inboundDataflowSegmentUid.GetUid() };
                                    inboundDataflowSegment.ImportContext.ImportSourceId = importSource.Id;
                                    inboundDataflowSegment.ImportContext.SetContent(channelStream);

                                    dataflow.Segments.Add(outboundDataflowSegment);
                                    dataflow.Segments.Add(inboundDataflowSegment);

                                    // One dataflow is added per resolved destination. A channel
                                    // whose destination list resolves to empty gets only its
                                    // source item.
                                    diagram.AddDataflow(dataflow);
                                }
                            }
                        }
                    }
                }

                return new Almevan.Connectors.DiagramImporterResult(diagram, insert);
            }
            catch (MirthException)
            {
                // A MirthException is rethrown unchanged so its type survives. Any other exception
                // becomes an Internal MirthException with the original as inner exception.
                throw;
            }
            catch (Exception ex)
            {
                throw new MirthException(ex.Message, ex, MirthExceptionType.Internal);
            }
        }

        /// <summary>
        /// Public and static, so no provider instance is needed. It reads the database connection
        /// name through the connection model and lets MirthUtil load the channels. GetDiagram and
        /// GetNetworkConnections both call it, and its exception wrapping matches theirs.
        /// </summary>
        public static List<Channel> GetChannels(BaseDataAccessConnection dataAccessConnection)
        {
            try
            {
                DataAccessConnectionInformationModel dataAccessConnectionInformationModel = new DataAccessConnectionInformationModel(dataAccessConnection);

                return UI.Presentation.Util.MirthUtil.GetChannels(dataAccessConnectionInformationModel.DatabaseConnectionName);
            }
            catch (MirthException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new MirthException(ex.Message, ex, MirthExceptionType.Internal);
            }
        }

        /// <summary>
        /// Copies connector properties onto an end point according to type, which callers pass
        /// separately from item.Type. Loopback hosts are replaced with localhostIpAddress, the
        /// connection's server address. Types without a case here, such as Ci or Ftp, get no
        /// properties.
        /// </summary>
        private void SetDataflowSegmentItemProperties(Almevan.Connectors.BaseDataflowSegmentItem item, Connector connector, Almevan.Connectors.BaseDataflowSegmentItemType type, ConnectorOrientation orientation, String localhostIpAddress)
        {
            switch (type)
            {
                case Almevan.Connectors.BaseDataflowSegmentItemType.File:
                    {
                        var scheme = connector.GetProperty(ConnectorPropertyType.Scheme);
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.File_Path, connector.GetProperty(ConnectorPropertyType.Host));
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.File_FileNamePattern, connector.GetProperty(ConnectorPropertyType.FileMask));
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.File_Recursively, connector.GetProperty(ConnectorPropertyType.ProcessSubdirectories));

                        // Only the exact lowercase scheme "ftp" switches the item to Ftp and adds
                        // credentials. The path, mask and recursion values set above stay on the
                        // item.
                        if (scheme == "ftp")
                        {
                            item.Type = Almevan.Connectors.BaseDataflowSegmentItemType.Ftp;
                            item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Username, connector.GetProperty(ConnectorPropertyType.Username));
                            item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Password, connector.GetProperty(ConnectorPropertyType.Password));
                        }
                    }
                    break;
                case Almevan.Connectors.BaseDataflowSegmentItemType.WebService:
                    {
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Uri, connector.GetProperty(ConnectorPropertyType.Name));
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Host, connector.GetProperty(ConnectorPropertyType.Host));
                        // Left, used for sources, reads Port; Right, used for destinations, reads
                        // ServicePort.
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Port, connector.GetProperty(orientation == ConnectorOrientation.Left ? ConnectorPropertyType.Port : ConnectorPropertyType.ServicePort));
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Method, connector.GetProperty(ConnectorPropertyType.Method));
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Username, connector.GetProperty(ConnectorPropertyType.Username));
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Password, connector.GetProperty(ConnectorPropertyType.Password));
                    }
                    break;
                case Almevan.Connectors.BaseDataflowSegmentItemType.JavaScript:
                    {
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Host, connector.GetProperty(ConnectorPropertyType.Host));
                    }
                    break;
                case Almevan.Connectors.BaseDataflowSegmentItemType.Hl7:
                    {
                        String host = connector.GetProperty(ConnectorPropertyType.Host);

                        // A loopback host is replaced by the server address passed in
                        // localhostIpAddress. The Http, Minlp and Jvm cases repeat the same swap.
                        if (Almevan.Shared.Util.NetworkUtil.IsLocalhostIpAddress(host))
                        {
                            host = localhostIpAddress;
                        }

                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Host, host);
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Port, connector.GetProperty(ConnectorPropertyType.Port));
                        // The response timeout is copied unchanged as the connect timeout, whereas
                        // GetNetworkConnections divides the same property by 1000.
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Hl7_ServerSocketConnectTimeOut, connector.GetProperty(ConnectorPropertyType.ResponseTimeout));
                    }
                    break;
                case Almevan.Connectors.BaseDataflowSegmentItemType.Http:
                    {
                        String host = connector.GetProperty(ConnectorPropertyType.Host);
                        String port = connector.GetProperty(ConnectorPropertyType.Port);

                        // For destinations, Host holds the host and port together. Example:
                        // "srv:8080" gives host "srv" and port "8080", and "srv" alone gives an
                        // empty port. Sources keep Host and Port as separate properties.
                        if (orientation == ConnectorOrientation.Right)
                        {
                            String[] splitedHost = host.Split(':');

                            host = splitedHost[0];
                            port = splitedHost.Length > 1 ? splitedHost[1] : String.Empty;
                        }

                        if (Almevan.Shared.Util.NetworkUtil.IsLocalhostIpAddress(host))
                        {
                            host = localhostIpAddress;
                        }

                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Host, host);
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Port, port);
                    }
                    break;
                case Almevan.Connectors.BaseDataflowSegmentItemType.Minlp:
                    {
                        String host = connector.GetProperty(ConnectorPropertyType.Host);

                        if (Almevan.Shared.Util.NetworkUtil.IsLocalhostIpAddress(host))
                        {
                            host = localhostIpAddress;
                        }

                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Host, host);
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Port, connector.GetProperty(ConnectorPropertyType.Port));
                    }
                    break;
                case Almevan.Connectors.BaseDataflowSegmentItemType.Database:
                    {
                        // GetDatabaseUrl reduces the URL to the part after "://", and
                        // GetDatabaseType turns the driver class string into a database type.
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Uri, GetDatabaseUrl(connector.GetProperty(ConnectorPropertyType.DatabaseReader_Url)));
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Database_Type, GetDatabaseType(connector.GetProperty(ConnectorPropertyType.DatabaseReader_Driver)));
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Database_DatabaseName, connector.GetProperty(ConnectorPropertyType.DatabaseReader_Username));
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Username, connector.GetProperty(ConnectorPropertyType.Username));
                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Password, connector.GetProperty(ConnectorPropertyType.Password));
                    }
                    break;
                case Almevan.Connectors.BaseDataflowSegmentItemType.Jvm:
                    {
                        // GetDestinationConnectors reads this Host value back and looks for a
                        // channel whose Id equals it.
                        String host = connector.GetProperty(ConnectorPropertyType.Host);

                        if (Almevan.Shared.Util.NetworkUtil.IsLocalhostIpAddress(host))
                        {
                            host = localhostIpAddress;
                        }

                        item.SetProperty(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Host, host);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Produces a flat destination list by following each Channel Writer into the channel whose
        /// Id matches its Host value. Each pass walks a copy of the work list, moves ordinary
        /// connectors to the result, and replaces a writer with the target channel's destinations.
        /// Example: channel A has [W writing to B, F] and B has [H]. Pass one adds H and moves F;
        /// pass two moves H. The result is [F, H].
        /// </summary>
        private List<Connector> GetDestinationConnectors(Channel channel, List<Channel> allChannels, String localhostIpAddress)
        {
            List<Connector> destinationConnectors = channel.GetDestinationConnectors();
            // Records every connector pulled in from a target channel, so channels that write to
            // each other stop being expanded instead of adding the same connectors forever.
            List<Connector> proccessedDestinationConnectors = new List<Connector>();
            List<Connector> channelDestinationConnectors = new List<Connector>();

            if (destinationConnectors != null)
            {
                while (destinationConnectors.Count > 0)
                {
                    // Iterates over a copy because the body adds to and removes from
                    // destinationConnectors. The while loop repeats until the connectors added
                    // during a pass have been handled as well.
                    foreach (Connector destinationConnector in new List<Connector>(destinationConnectors))
                    {
                        Almevan.Connectors.BaseDataflowSegmentItem destinationDataflowSegmentItem = new Almevan.Connectors.BaseDataflowSegmentItem();

                        // Only the Channel Writer transport maps to Jvm, so every other connector
                        // goes straight into the result.
                        destinationDataflowSegmentItem.Type = GetType(destinationConnector.GetProperty(ConnectorPropertyType.Transport));

                        if (destinationDataflowSegmentItem.Type == Almevan.Connectors.BaseDataflowSegmentItemType.Jvm)
                        {
                            SetDataflowSegmentItemProperties(destinationDataflowSegmentItem, destinationConnector, destinationDataflowSegmentItem.Type, ConnectorOrientation.Right, localhostIpAddress);

                            String destinationId = destinationDataflowSegmentItem.GetProperty<String>(Almevan.Connectors.BaseDataflowSegmentItemPropertyType.Host);
                            // If the Host value matches no channel, or the target channel has no
                            // destinations, the writer is simply dropped from the list.
                            Channel destinationChannel = allChannels.FirstOrDefault(p => p.Id == destinationId);
                            List<Connector> jvmDestinationConnectors = destinationChannel == null ? null : destinationChannel.GetDestinationConnectors();
                            if (jvmDestinationConnectors != null)
                            {
                                foreach (Connector jvmDestinationConnector in jvmDestinationConnectors)
                                {
                                    if (!proccessedDestinationConnectors.Contains(jvmDestinationConnector))
                                    {
                                        proccessedDestinationConnectors.Add(jvmDestinationConnector);

                                        destinationConnectors.Add(jvmDestinationConnector);
                                    }
                                    else
                                    {
                                        // A connector already pulled in once is removed instead of
                                        // added again. This ends the expansion for channels that
                                        // write to each other.
                                        destinationConnectors.Remove(jvmDestinationConnector);
                                    }
                                }
                            }

                            destinationConnectors.Remove(destinationConnector);
                        }
                        else
                        {
                            channelDestinationConnectors.Add(destinationConnector);
                            destinationConnectors.Remove(destinationConnector);
                        }
                    }
                }
            }

            return channelDestinationConnectors;
        }

        /// <summary>
        /// Maps a Transport string to an end point type. The sender and receiver of one transport
        /// share a type. Any other string, including null, falls to Ci. Only Channel Writer maps to
        /// Jvm, which GetDestinationConnectors relies on to follow channel chains.
        /// </summary>
        private Almevan.Connectors.BaseDataflowSegmentItemType GetType(String mirthType)
        {
            switch (mirthType)
            {
                case "TCP Sender":
                case "TCP Listener":
                    return Almevan.Connectors.BaseDataflowSegmentItemType.Minlp;

                case "LLP Sender":
                case "LLP Listener":
                    return Almevan.Connectors.BaseDataflowSegmentItemType.Hl7;

                case "HTTP Sender":
                case "HTTP Listener":
                    return Almevan.Connectors.BaseDataflowSegmentItemType.Http;

                case "File Reader":
                case "File Writer":
                    return Almevan.Connectors.BaseDataflowSegmentItemType.File;

                case "Database Reader":
                case "Database Writer":
                    return Almevan.Connectors.BaseDataflowSegmentItemType.Database;

                case "Web Service Receiver":
                case "Web Service Sender":
                    return Almevan.Connectors.BaseDataflowSegmentItemType.WebService;

                case "JavaScript Reader":
                case "JavaScript Writer":
                    return Almevan.Connectors.BaseDataflowSegmentItemType.JavaScript;

                case "Channel Writer":
                    return Almevan.Connectors.BaseDataflowSegmentItemType.Jvm;

                default:
                    return Almevan.Connectors.BaseDataflowSegmentItemType.Ci;
            }
        }

        private String GetDatabaseUrl(String url)
        {
            Int32 index = String.IsNullOrEmpty(url) ? -1 : url.IndexOf("://");
            if (index >= 0 && url.Length > (index + 3))
            {
                return url.Substring(index + 3);
            }

            return String.Empty;
        }

        /// <summary>
        /// Each listed driver class string maps to its database type. Any other driver, including
        /// null, falls back to Odbc, the same value the bridge driver string gets.
        /// </summary>
        private Almevan.Connectors.BaseDatabaseType GetDatabaseType(String driver)
        {
            switch (driver)
            {
                case "net.sourceforge.jtds.jdbc.Driver":
                    return Almevan.Connectors.BaseDatabaseType.Ids;

                case "sun.jdbc.JdbcOdbcDriver":
                    return Almevan.Connectors.BaseDatabaseType.Odbc;

                case "com.mysql.jdbc.Driver":
                    return Almevan.Connectors.BaseDatabaseType.MySql;

                case "oracle.jdbc.driver.OracleDriver":
                    return Almevan.Connectors.BaseDatabaseType.Oracle;

                case "org.postgresql.Driver":
                    return Almevan.Connectors.BaseDatabaseType.PostgreSql;

                default:
                    return Almevan.Connectors.BaseDatabaseType.Odbc;
            }
        }

        /// <summary>
        /// Returns one network connection per channel whose source transport maps to Hl7. Channels
        /// with another source type, or with no source, are skipped. Each entry uses the channel
        /// name, the source host with loopback replaced by the server address, the parsed port, and
        /// the response timeout in whole thousandths.
        /// </summary>
        public override GetNetworkConnectionsResult GetNetworkConnections(GetNetworkConnectionsParam param)
        {
            try
            {
                GetNetworkConnectionsResult result = new GetNetworkConnectionsResult();

                List<Channel> channels = GetChannels(param.DataAccessConnection);

                if (channels != null)
                {
                    DataAccessConnectionInformationModel dataAccessConnectionInformationModel = new DataAccessConnectionInformationModel(param.DataAccessConnection);

                    foreach (Channel channel in channels)
                    {
                        Connector sourceConnector = channel.GetSourceConnector();

                        if (sourceConnector != null && GetType(sourceConnector.GetProperty(ConnectorPropertyType.Transport)) == Almevan.Connectors.BaseDataflowSegmentItemType.Hl7)
                        {
                            // The import Uid is built from the connection id and the channel id,
                            // one per channel.
                            Config.NetworkConnectionImportUid networkConnectionImportUid = new Config.NetworkConnectionImportUid(param.DataAccessConnection.Id, channel.Id);
                            Almevan.Connectors.BaseNetworkConnectionImport networkConnectionImport = new Almevan.Connectors.BaseNetworkConnectionImport(param.DataAccessConnection.Id, networkConnectionImportUid.GetUid());
                            Almevan.Connectors.BaseConnectorNetworkConnection networkConnection = new Almevan.Connectors.BaseConnectorNetworkConnection();
                            networkConnection.ImportInformation = networkConnectionImport;

                            networkConnection.Name = channel.Name;

                            String hostNetworkAddress = sourceConnector.GetProperty(ConnectorPropertyType.Host);

                            if (Almevan.Shared.Util.NetworkUtil.IsLocalhostIpAddress(hostNetworkAddress))
                            {
                                hostNetworkAddress = dataAccessConnectionInformationModel.DataSourceOrServer;
                            }

                            networkConnection.Ip = hostNetworkAddress;
                            networkConnection.Port = Almevan.Shared.Util.FormatUtil.TryParseInt(sourceConnector.GetProperty(ConnectorPropertyType.Port));
                            // Integer division truncates, so 30000 becomes 30 and 1500 becomes 1.
                            networkConnection.Timeout = Almevan.Shared.Util.FormatUtil.TryParseInt(sourceConnector.GetProperty(ConnectorPropertyType.ResponseTimeout)) / 1000;

                            result.NetworkConnections.Add(networkConnection);
                        }
                    }
                }

                return result;
            }
            catch (MirthException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new MirthException(ex.Message, ex, MirthExceptionType.Internal);
            }
        }

        public override List<Almevan.Connectors.HL7.BaseSpecificationFilterType> GetExportFilterTypes()
        {
            // Only entity filtering is offered. GenerateSteps checks the filter against each
            // segment key.
            return new List<Almevan.Connectors.HL7.BaseSpecificationFilterType>() { Almevan.Connectors.HL7.BaseSpecificationFilterType.Entity };
        }

        public override Almevan.Connectors.HL7.SpecificationDefinitionExporterResult ExportSpecificationDefinition(Almevan.Connectors.HL7.SpecificationDefinitionExporterParam param)
        {
            // A null param writes nothing and still returns an empty result.
            if (param != null)
            {
                ExportSpecificationDefinition(param.FolderPathDestination, param.Name, param.SpecificationDefinition, param.SimpleSpecificationFilter);
            }

            return new Almevan.Connectors.HL7.SpecificationDefinitionExporterResult();
        }

        private void ExportSpecificationDefinition(String folderPathDestination, String name, Almevan.Connectors.HL7.BaseSpecificationDefinition specificationDefinition, Almevan.Connectors.HL7.BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            // Writes nothing unless the folder is non-empty and exists and a definition is given.
            // The file is named after name plus ".xml", and only the generated Transformer is
            // serialized, not the Connector that holds it.
            if (!String.IsNullOrEmpty(folderPathDestination) && Directory.Exists(folderPathDestination) && specificationDefinition != null)
            {
                Connector connector = new Connector();

                GenerateSteps(connector, specificationDefinition, simpleSpecificationFilter);

                Almevan.Shared.Util.XmlUtil.Serialize<Transformer>(Path.Combine(folderPathDestination, String.Format("{0}.xml", name)), connector.Transformer, null, true);
            }
        }

        /// <summary>
        /// Adds one mapper step per leaf. A field whose data type has no child references gets one
        /// step at component 1. Otherwise, each child whose data type is defined gets its own step.
        /// Segments rejected by a non-null filter are skipped, and fields whose data type is
        /// unknown produce nothing. Field and component positions are 1-based.
        /// </summary>
        private Connector GenerateSteps(Connector connector, Almevan.Connectors.HL7.BaseSpecificationDefinition specificationDefinition, Almevan.Connectors.HL7.BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            if (connector != null && specificationDefinition != null && specificationDefinition.Segments != null)
            {
                // Sequence numbers start at the transformer's current step count and rise by one
                // for each step added.
                Int32 count = connector.Transformer.Steps.Count;

                foreach (KeyValuePair<String, Almevan.Connectors.HL7.BaseSegmentDefinition> segment in specificationDefinition.Segments)
                {
                    if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedSegmentFilter(segment.Key))
                    {
                        if (segment.Value.FieldReferences != null)
                        {
                            for (Int32 fieldIndex = 0; fieldIndex < segment.Value.FieldReferences.Count; fieldIndex++)
                            {
                                Almevan.Connectors.HL7.BaseFieldLink componentReference = segment.Value.FieldReferences[fieldIndex];
                                Almevan.Connectors.HL7.BaseFieldDefinition componentDefinition = specificationDefinition.GetField(componentReference.DataType);
                                if (componentDefinition != null)
                                {
                                    if (componentDefinition.FieldReferences == null || componentDefinition.FieldReferences.Count == 0)
                                    {
                                        String name = ToPascalCaseWithUnderscore(componentReference.Name);
                                        connector.Transformer.Steps.Add(CreateStep(count++, name, segment.Key, fieldIndex + 1, 1, null));
                                    }
                                    else
                                    {
                                        for (Int32 subComponentIndex = 0; subComponentIndex < componentDefinition.FieldReferences.Count; subComponentIndex++)
                                        {
                                            Almevan.Connectors.HL7.BaseFieldLink subComponentReference = componentDefinition.FieldReferences[subComponentIndex];
                                            // A component whose data type is undefined is skipped,
                                            // but it still uses up its index, so the positions of
                                            // later components keep matching the definition.
                                            if (specificationDefinition.GetField(subComponentReference.DataType) != null)
                                            {
                                                String name = ToPascalCaseWithUnderscore(subComponentReference.Name);
                                                connector.Transformer.Steps.Add(CreateStep(count++, name, segment.Key, fieldIndex + 1, subComponentIndex + 1, null));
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
        /// Builds the mapping path and the variable name together. Example: segment PID, field 3,
        /// component 1 and name Id give the path ['PID']['PID.3']['PID.3.1'] and the variable
        /// PID_3_1_Id. subComponent would add a fourth level, but GenerateSteps always passes null
        /// for it.
        /// </summary>
        private Step CreateStep(Int32 sequence, String name, String segment, Int32 field, Int32? component, Int32? subComponent)
        {
            String mappingPath = String.Format("['{0}']['{0}.{1}']", segment, field);
            String variableName = String.Format("{0}_{1}", segment, field);
            if (component != null)
            {
                mappingPath = String.Format("{0}['{1}.{2}.{3}']", mappingPath, segment, field, component);
                variableName = String.Format("{0}_{1}", variableName, component);
                if (subComponent != null)
                {
                    mappingPath = String.Format("{0}['{1}.{2}.{3}.{4}']", mappingPath, segment, field, component, subComponent);
                    variableName = String.Format("{0}_{1}", variableName, subComponent);
                }
            }

            // The name is converted again; a name already in this form is unchanged, so Patient_Id
            // stays Patient_Id.
            variableName = String.Format("{0}_{1}", variableName, ToPascalCaseWithUnderscore(name));

            // The script reads the path from msg. If the read throws, it logs the error and uses
            // an empty string instead. It then stores the validated value in channelMap under the
            // variable name. Doubled braces are how String.Format emits literal braces.
            Step step = new Step(sequence, variableName, "Mapper")
            {
                Script = String.Format("var mapping; try {{ mapping = msg{0}.toString(); }} catch (e) {{ logger.error(e); mapping = ''; }} channelMap.put('{1}', validate( mapping , '', new Array()));", mappingPath, variableName),
                Data = new Data("map"),
            };

            // The entries record the same variable, an empty default value, the same mapping
            // expression, no regular expressions and channel scope as the script above.
            step.Data.Entries.Add(new Entry(new List<Object>() { "Variable", variableName }));
            step.Data.Entries.Add(new Entry(new List<Object>() { "DefaultValue", String.Empty }));
            step.Data.Entries.Add(new Entry(new List<Object>() { "Mapping", String.Format("msg{0}.toString()", mappingPath) }));
            step.Data.Entries.Add(new Entry(new List<Object>() { "RegularExpressions", new List<Object>() }));
            step.Data.Entries.Add(new Entry(new List<Object>() { "isGlobal", "channel" }));

            return step;
        }

        /// <summary>
        /// Splits on every character other than an ASCII letter or digit, capitalizes the first
        /// letter of each piece, lowercases the rest, and joins the pieces with one underscore.
        /// Example: "patient ID-number" becomes Patient_Id_Number. Null gives null, and an empty
        /// string gives an empty string.
        /// </summary>
        private static String ToPascalCaseWithUnderscore(String input)
        {
            if (input == null)
                return null;

            // Regular expression to match non-alphanumeric characters
            String pattern = @"[^a-zA-Z0-9]";

            // Find matches
            MatchCollection matches = Regex.Matches(input, pattern);

            // StringBuilder to hold the result
            StringBuilder result = new StringBuilder();
            int lastIndex = 0;

            foreach (Match match in matches)
            {
                // Append the part of the string before the match
                int currentIndex = match.Index;
                // A separator at the start, or right after another separator, leaves an empty gap
                // and adds nothing, so ".ab" gives Ab and "a--b" gives A_B. A piece followed only
                // by a single final separator gets no underscore, so "ab." gives Ab.
                if (currentIndex > lastIndex && lastIndex < input.Length)
                {
                    var part = input.Substring(lastIndex, currentIndex - lastIndex);
                    if (!String.IsNullOrEmpty(part))
                    {
                        result.Append(part[0].ToString().ToUpper());
                        if (part.Length > 1)
                            result.Append(part.Substring(1).ToLower());
                    }

                    // Add underscore if there is a next part
                    if (!(result.Length > 0 && result[result.Length - 1] == '_') && currentIndex < input.Length - 1)
                        result.Append("_");
                }

                // The pattern matches one character at a time, so the next piece starts right
                // after this separator.
                lastIndex = currentIndex + match.Length;
            }

            // Append the remaining part of the string
            if (lastIndex < input.Length)
            {
                // The text after the last separator is appended the same way. It is non-empty here
                // because lastIndex is below the input length.
                var part = input.Substring(lastIndex);
                result.Append(part[0].ToString().ToUpper());
                if (part.Length > 1)
                    result.Append(part.Substring(1).ToLower());
            }

            return result.ToString();
        }

        #endregion
    }
}
