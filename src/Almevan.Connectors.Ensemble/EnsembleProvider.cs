/*
 * Connects the host application's connector framework to a message database by overriding
 * BaseConnectorProvider for data access, data import, diagram import, network connections, and
 * specification export and import. Connection parameters and arguments are trimmed to this
 * connector's own names on the caller's BaseDataAccessConnection, edited through presenters from
 * NavigationManager, and sent back to the host as events that carry the object rebuilt from the
 * edited model. Message import runs one SQL query over a named database connection and raises an
 * event per distinct message until the rows run out or StopImportDataAsync sets the shared stop
 * flag, then raises a finished event. Diagram and network-connection import both read the
 * interface list from EnsembleUtil and turn each source/target pair into diagram items, dataflows
 * or network connections, while specifications move to and from XML files through the Export type.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Almevan.Connectors.Ensemble.UI.Presentation;
using Almevan.Connectors.Ensemble.UI.Properties;
using Almevan.Connectors.Ensemble.Util;
using Almevan.Connectors.HL7;
using Almevan.Connectors.Util;
using Almevan.Shared;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Res = Almevan.Connectors.Ensemble.Resources.Resource;
using DataAccessConnectionInformationEventArgs = Almevan.Connectors.Ensemble.UI.Presentation.DataAccessConnectionInformationEventArgs;
using DataImporterConfigurationEventArgs = Almevan.Connectors.Ensemble.UI.Presentation.DataImporterConfigurationEventArgs;
using DatabaseUtil = Almevan.Connectors.Util.DatabaseUtil;
using NetworkUtil = Almevan.Shared.Util.NetworkUtil;
using ResourceUtil = Almevan.Shared.Util.ResourceUtil;

namespace Almevan.Connectors.Ensemble
{
    /// <summary>
    /// The connector's single entry point: the same instance serves every supported connector
    /// interface, and per-call state lives only in the import stop flag.
    /// </summary>
    public class EnsembleProvider : Almevan.Connectors.HL7.BaseConnectorProvider, IConnector, IDataAccessConnector, IDataImporterConnector, IDiagramImporterConnector, INetworkConnectionConnector, ISpecificationDefinitionExporterConnector, ISpecificationDefinitionImporterConnector
    {
        //----Fields
        public const string PARAMETER_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
        /// <summary>
        /// Names of the only four arguments GetDataAccessConnectionArguments keeps on a connection;
        /// DataImporterConfigurationModel is built from the same connection, and GetQuery reads its
        /// Source, Target, StartDate and EndDate.
        /// </summary>
        public const string ARGUMENT_SOURCE = "Source";
        public const string ARGUMENT_TARGET = "Target";
        public const string ARGUMENT_START_DATE = "StartDate";
        public const string ARGUMENT_END_DATE = "EndDate";
        
        /// <summary>
        /// Cancellation flag shared by ImportDataAsync and StopImportDataAsync. ImportDataAsync
        /// clears it at the start of every run and checks it before each row is read.
        /// </summary>
        private bool _stopImportDataAsync;



        //----Constructors
        public EnsembleProvider()
        {
            // Publishes this instance through the Context singleton; because it is a plain
            // assignment, the most recently constructed provider is the one stored there.
            Context.Instance.Connector = this;
        }

        //----Propeties
        public override string Version
        {
            // The version comes from ConnectorContext, a different singleton from the Context that
            // the constructor writes to.
            get { return ConnectorContext.Instance.ConnectorVersion; }
        }

        public override string Name
        {
            // Display strings are looked up in the resource manager on every get, so they follow
            // whatever culture is current when the property is read.
            get { return ResourceUtil.GetResource(Res.ResourceManager, "lblConnectorName"); }
        }

        public override string DisplayName
        {
            get { return ResourceUtil.GetResource(Res.ResourceManager, "lblConnectorDisplayName"); }
        }

        public override string Vendor
        {
            get { return ResourceUtil.GetResource(Res.ResourceManager, "lblConnectorVendor"); }
        }



        //----Methods
        public override List<Type> GetSupportedConnectors()
        {
            // Six connector interfaces are reported; each has an overridden implementation further
            // down in this class.
            return new List<Type>
                   {
                       typeof (IDataAccessConnector),
                       typeof (IDataImporterConnector),
                       typeof (IDiagramImporterConnector),
                       typeof (ISpecificationDefinitionExporterConnector),
                       typeof (ISpecificationDefinitionImporterConnector),
                       typeof (INetworkConnectionConnector)
                   };
        }



        //----Methods - IDataAccessConnector
        public override event EventHandler<ShowDataAccessConnectionInformationEventArgs> ShowDataAccessConnectionInformation_DataChanged;

        /// <summary>
        /// Keeps DatabaseConnectionName as the connection's only parameter, creating it when
        /// missing, and hands back the same connection object inside the result.
        /// </summary>
        public override GetDataAccessConnectionResult GetDataAccessConnection(GetDataAccessConnectionParam param)
        {
            if ((param != null) && (param.DataAccessConnection != null))
            {
                BaseDataAccessConnection baseDataAccessConnection = param.DataAccessConnection;
                // Removing the other parameters first means a connection that was set up for a
                // different connector loses its foreign parameters before this connector's one is
                // ensured.
                baseDataAccessConnection.RemoveOtherParameters(PARAMETER_DATABASE_CONNECTION_NAME);
                baseDataAccessConnection.CreateParameterIfNotExist(PARAMETER_DATABASE_CONNECTION_NAME, true, false);
            }

            return new GetDataAccessConnectionResult(param.DataAccessConnection);
        }

        /// <summary>
        /// Opens the connection editor through NavigationManager and fills it from the connection.
        /// Edits come back asynchronously through
        /// DataAccessConnectionInformationControlPresenter_ConnectionInformation_Changed, not
        /// through the returned result, which carries no data.
        /// </summary>
        public override ShowDataAccessConnectionInformationResult ShowDataAccessConnectionInformation(ShowDataAccessConnectionInformationParam param)
        {
            if ((param != null) && (param.DataAccessConnection != null))
            {
                DataAccessConnectionInformationControlPresenter _presenter = NavigationManager.Instance.ShowDataAccessConnectionInformationControl(param.DataAccessConnectionEditor);
                // The handler is attached before DisplayData is called, so any change the
                // presenter reports while it displays the model is already forwarded to the host.
                _presenter.ConnectionInformation_Changed += DataAccessConnectionInformationControlPresenter_ConnectionInformation_Changed;
                _presenter.DisplayData(new DataAccessConnectionInformationModel(param.DataAccessConnection));
            }

            return new ShowDataAccessConnectionInformationResult();
        }

        /// <summary>
        /// Rebuilds the connection object from the edited model with GetObjectFromModel and
        /// re-raises it as ShowDataAccessConnectionInformation_DataChanged, with this provider as
        /// sender. Events without arguments or without a model are ignored.
        /// </summary>
        private void DataAccessConnectionInformationControlPresenter_ConnectionInformation_Changed(object sender, DataAccessConnectionInformationEventArgs e)
        {
            if ((e != null) && (e.DataAccessConnectionInformation != null))
            {
                OnShowDataAccessConnectionInformation_DataChanged(this, new ShowDataAccessConnectionInformationEventArgs(e.DataAccessConnectionInformation.GetObjectFromModel()));
            }
        }

        /// <summary>
        /// Raises the event only when at least one handler is attached; with no subscribers the
        /// change is dropped.
        /// </summary>
        protected void OnShowDataAccessConnectionInformation_DataChanged(object sender, ShowDataAccessConnectionInformationEventArgs e)
        {
            //----RAISE EVENT
            if (ShowDataAccessConnectionInformation_DataChanged != null)
            {
                ShowDataAccessConnectionInformation_DataChanged(sender, e);
            }
        }



        //----Methods - IDataImporterConnector
        public override event EventHandler<ShowDataImporterConfigurationEventArgs> ShowDataImporterConfiguration_DataChanged;

        public override event EventHandler<DataImporterResultEntryEventArgs> ImportDataAsync_EntryRead;

        public override event EventHandler<EventArgs> ImportDataAsync_Finished;

        /// <summary>
        /// Restricts the connection's arguments to Source, Target, StartDate and EndDate, then
        /// creates any of the four that are missing. Target is created with a different first flag
        /// from the other three.
        /// </summary>
        public override GetDataAccessConnectionArgumentsResult GetDataAccessConnectionArguments(GetDataAccessConnectionArgumentsParam param)
        {
            if ((param != null) && (param.DataAccessConnection != null))
            {
                BaseDataAccessConnection baseDataAccessConnection = param.DataAccessConnection;
                baseDataAccessConnection.RemoveOtherArguments(ARGUMENT_SOURCE, ARGUMENT_TARGET, ARGUMENT_START_DATE, ARGUMENT_END_DATE);
                baseDataAccessConnection.CreateArgumentIfNotExist(ARGUMENT_SOURCE, true, false);
                baseDataAccessConnection.CreateArgumentIfNotExist(ARGUMENT_TARGET, false, false);
                baseDataAccessConnection.CreateArgumentIfNotExist(ARGUMENT_START_DATE, true, false);
                baseDataAccessConnection.CreateArgumentIfNotExist(ARGUMENT_END_DATE, true, false);
            }

            return new GetDataAccessConnectionArgumentsResult(param.DataAccessConnection);
        }

        /// <summary>
        /// Opens the importer configuration editor and fills it from the connection; edits come
        /// back through DataImporterConfigurationControlPresenter_Configuration_Changed as
        /// ShowDataImporterConfiguration_DataChanged events.
        /// </summary>
        public override ShowDataImporterConfigurationResult ShowDataImporterConfiguration(ShowDataImporterConfigurationParam param)
        {
            if ((param != null) && (param.DataAccessConnection != null))
            {
                DataImporterConfigurationControlPresenter _presenter = NavigationManager.Instance.ShowDataImporterConfigurationControl(param.DataImporterConfigurationEditor);
                _presenter.Configuration_Changed += DataImporterConfigurationControlPresenter_Configuration_Changed;
                _presenter.DisplayData(new DataImporterConfigurationModel(param.DataAccessConnection));
            }

            return new ShowDataImporterConfigurationResult();
        }

        /// <summary>
        /// Despite its name, the method blocks until the reader is exhausted, stopped or fails;
        /// each message reaches the caller through ImportDataAsync_EntryRead, so
        /// StopImportDataAsync can only interrupt it when called from another thread.
        /// </summary>
        public override void ImportDataAsync(GetDataParam param)
        {
            // Clearing the flag here keeps a stop requested during an earlier run from cancelling
            // this one before its first row.
            _stopImportDataAsync = false;

            if ((param != null) && (param.DataAccessConnection != null))
            {
                DataImporterConfigurationModel configuration = new DataImporterConfigurationModel(param.DataAccessConnection);
                // When a required parameter or argument is missing, nothing is queried, but
                // ImportDataAsync_Finished is still raised below, so the caller sees an empty,
                // finished import.
                if (param.DataAccessConnection.AllRequiredParameterAndArgumentPopulated)
                {
                    try
                    {
                        // Column 0 of the query is the raw message content and column 1 is the
                        // message ID; the checks below depend on that column order from GetQuery.
                        DbDataReader reader = DatabaseUtil.ExecuteSelectQueryWithReader(configuration.DatabaseConnectionName, GetQuery(configuration));
                        if (reader != null)
                        {
                            // The query joins message bodies to their headers, so one message with
                            // several headers can come back on several rows; this set of IDs
                            // already seen makes each message be reported once.
                            HashSet<object> msgIdentifierSaved = new HashSet<object>();
                            using (reader)
                            {
                                // The stop flag is tested before each Read, so a stop request
                                // takes effect between rows and the row already being processed is
                                // still reported.
                                while (!_stopImportDataAsync && reader.Read())
                                {
                                    if (reader.FieldCount > 0 && reader[0] != null)
                                    {
                                        // A row is reported when there is no ID column, the ID is
                                        // null, or the ID is new. Example: rows (A, 5), (B, 5),
                                        // (C, 7) raise events for A and C only, because B repeats
                                        // ID 5.
                                        if ((reader.FieldCount < 2) || (reader[1] == null) || (!msgIdentifierSaved.Contains(reader[1])))
                                        {
                                            OnImportDataAsync_EntryRead(this, new DataImporterResultEntryEventArgs(reader[0].ToString()));
                                            if (reader.FieldCount > 1)
                                            {
                                                // The ID is recorded only after the entry event has
                                                // been raised for it.
                                                msgIdentifierSaved.Add(reader[1]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    catch (OdbcException ex)
                    {
                        // One specific native error and SQL state pair is turned into an
                        // AccessDenied EnsembleException with a localized message; every other
                        // ODBC error becomes a Sql EnsembleException that keeps the original as
                        // its inner exception.
                        if ((ex.Errors != null) && (ex.Errors.Count > 0) && (ex.Errors[0].NativeError == 417) && (ex.Errors[0].SQLState == "S1000"))
                        {
                            throw new EnsembleException(ResourceUtil.GetResource(Res.ResourceManager, "lblEnsemble_GetDataAsync_AccessDenied"), EnsembleExceptionType.AccessDenied);
                        }
                        throw new EnsembleException(ex.Message, ex, EnsembleExceptionType.Sql);
                    }
                    catch (Exception ex)
                    {
                        // This handler is a sibling of the ODBC one, so the EnsembleException
                        // thrown there passes straight out and is not wrapped a second time here.
                        throw new EnsembleException(ex.Message, ex, EnsembleExceptionType.Sql);
                    }
                    finally
                    {
                        // Connections are closed whether the read finished, was stopped or threw.
                        DatabaseUtil.CloseDbConnections();
                    }
                }
            }

            // Reached only when no exception escaped, so a failed import ends with an exception
            // and never with ImportDataAsync_Finished.
            OnImportDataAsync_Finished(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only sets the flag; ImportDataAsync notices it the next time its loop condition is
        /// evaluated, and the flag stays set until the next import clears it.
        /// </summary>
        public override void StopImportDataAsync()
        {
            _stopImportDataAsync = true;
        }

        private void DataImporterConfigurationControlPresenter_Configuration_Changed(object sender, DataImporterConfigurationEventArgs e)
        {
            if ((e != null) && (e.DataImporterConfiguration != null))
            {
                OnShowDataImporterConfiguration_DataChanged(this, new ShowDataImporterConfigurationEventArgs(e.DataImporterConfiguration.GetObjectFromModel()));
            }
        }

        protected void OnShowDataImporterConfiguration_DataChanged(object sender, ShowDataImporterConfigurationEventArgs e)
        {
            //----RAISE EVENT
            if (ShowDataImporterConfiguration_DataChanged != null)
            {
                ShowDataImporterConfiguration_DataChanged(sender, e);
            }
        }

        protected void OnImportDataAsync_EntryRead(object sender, DataImporterResultEntryEventArgs e)
        {
            //----RAISE EVENT
            if (ImportDataAsync_EntryRead != null)
            {
                ImportDataAsync_EntryRead(sender, e);
            }
        }

        protected void OnImportDataAsync_Finished(object sender, EventArgs e)
        {
            //----RAISE EVENT
            if (ImportDataAsync_Finished != null)
            {
                ImportDataAsync_Finished(sender, e);
            }
        }

        /// <summary>
        /// Builds the import query: message content and ID from message bodies joined to headers,
        /// headers created within the configured date range, an optional source/target filter, and
        /// rows ordered by message ID.
        /// </summary>
        private string GetQuery(DataImporterConfigurationModel configuration)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT msg.RawContent, msg.ID FROM EnsLib_HL7.Message msg, Ens.MessageHeader hd WHERE (hd.MessageBodyId = msg.ID)");
            // The doubled braces in the format string produce literal braces, giving ODBC
            // timestamp escapes of the form {ts 'yyyy-MM-dd HH:mm:ss'}; BETWEEN includes both the
            // start and the end time.
            sb.AppendFormat(" AND (hd.TimeCreated BETWEEN {{ts '{0}'}} AND {{ts '{1}'}})", configuration.StartDate.ToString("yyyy-MM-dd HH:mm:ss"), configuration.EndDate.ToString("yyyy-MM-dd HH:mm:ss"));

            // Source and Target are inserted verbatim inside IN (...), so each value must already
            // be in the form an IN list accepts.
            if (!string.IsNullOrEmpty(configuration.Source) || !string.IsNullOrEmpty(configuration.Target))
            {
                string sourceStatement = !string.IsNullOrEmpty(configuration.Source) ? string.Format("(hd.SourceConfigName IN ({0}))", configuration.Source) : string.Empty;
                // The pieces combine as follows: Source only gives AND ((hd.SourceConfigName IN
                // (s))); both give AND ((hd.SourceConfigName IN (s)) OR (hd.TargetConfigName IN
                // (t))), so a header matching either side is included.
                string orStatement = !string.IsNullOrEmpty(configuration.Source) && !string.IsNullOrEmpty(configuration.Target) ? " OR " : string.Empty;
                string targetStatement = !string.IsNullOrEmpty(configuration.Target) ? string.Format("(hd.TargetConfigName IN ({0}))", configuration.Target) : string.Empty;
                sb.AppendFormat(" AND ({0}{1}{2})", sourceStatement, orStatement, targetStatement);
            }
            // Rows come back in ascending message ID, which is the order in which entry events are
            // raised.
            sb.Append(" ORDER BY msg.ID");
            return sb.ToString();
        }



        //----Methods - IDiagramImporterConnector
        public override DiagramImporterResult GetDiagram(DiagramImporterParam param)
        {
            // Builds a diagram with the server as root item, one item per distinct source and
            // target, and one two-segment dataflow per interface routed through the server. Any
            // failure other than an EnsembleException is wrapped as an Other EnsembleException.
            try
            {
                //----BUILD RESULT
                BaseDiagram diagram = null;
                // Collects every newly created diagram item together with its role (Server,
                // Channel, Receiver) for the host; items that are reused are not added again.
                List<BaseInsertDiagramItem> insertBaseDiagramItems = new List<BaseInsertDiagramItem>();
                // With no param or no connection, the result holds a null diagram and an empty
                // item list.
                if ((param != null) && (param.DataAccessConnection != null))
                {
                    //----INIT VALUES
                    diagram = new BaseDiagram();
                    diagram.RootItem = new BaseDiagramItem();
                    DataAccessConnectionInformationModel informationModel = new DataAccessConnectionInformationModel(param.DataAccessConnection);



                    //----------------------BUILD DATAFLOWS

                    //----IMPORT SOURCE
                    BaseDiagramImportSource importSource = new BaseDiagramImportSource(param.DataAccessConnection);
                    // Every item and segment created below is stamped with this import source's Id
                    // through its ImportContext.
                    diagram.ImportSourceManager.AddImportSource(importSource);

                    //----ICON
                    BaseDiagramItemIcon icon = new BaseDiagramItemIcon(ResourceUtil.GetResource(Res.ResourceManager, "lblConnectorName"), UI.Properties.Resource.Ensemble);
                    // A fixed id lets rootItem point at this icon through IconId.
                    icon.Id = "5BB2338A-A79F-4129-80B9-72189B348C97";
                    diagram.IconManager.AddIcon(icon);

                    //----ROOT ITEM
                    DiagramItemUid rootItemUid = new DiagramItemUid(informationModel.Id, string.Empty);
                    BaseDiagramItem rootItem = new BaseDiagramItem(informationModel.Name, informationModel.Name);
                    rootItem.Uid = rootItemUid.GetUid();
                    rootItem.IconId = icon.Id;

                    // The root is placed at index 0 on the left; sources are stacked downward and
                    // targets to the right, each with its own counter.
                    rootItem.Location = DiagramItemUtil.GetDiagramItemInsertLocation(0, InsertDiagramItemType.Left);
                    rootItem.ImportContext.ImportSourceId = importSource.Id;
                    // The server's address, DataSourceOrServer, also stands in for localhost
                    // addresses in SetDataflowSegmentItemProperties and GetNetworkConnections.
                    rootItem.IpAddress = informationModel.DataSourceOrServer;
                    rootItem.Vendor = Vendor;
                    diagram.RootItem.AddItem(rootItem);
                    insertBaseDiagramItems.Add(new BaseInsertDiagramItem(rootItem, BaseInsertDiagramItemType.Server));

                    //----ROOT DATAFLOW SEGMENT ITEM
                    BaseDataflowSegmentItem rootEndPoint = new BaseDataflowSegmentItem(rootItem.Id, BaseDataflowSegmentItemType.ChannelPrivate);

                    //----GET INTERFACES
                    List<EnsembleInterface> interfaces = EnsembleUtil.GetEnsembleInterfaces(informationModel.DatabaseConnectionName);
                    // The counters advance only when a new item is created, so reused items leave
                    // no gaps in the downward and rightward stacks.
                    int cntSrc = 0;
                    int cntTrgt = 0;
                    if (interfaces != null)
                    {
                        foreach (EnsembleInterface ensInterface in interfaces)
                        {
                            // Interfaces lacking a source or a target are skipped entirely,
                            // producing neither items nor a dataflow.
                            if ((ensInterface.Source != null) && (ensInterface.Target != null))
                            {
                                //----GET PAYLOAD
                                Stream payload = StreamUtil.GetStream(ensInterface);
                                Stream sourcePayload = StreamUtil.GetStream(ensInterface.Source);
                                Stream targetPayload = StreamUtil.GetStream(ensInterface.Target);



                                //----SOURCE

                                //----DIAGRAM ITEM
                                DiagramItemUid sourceDiagramItemUid = new DiagramItemUid(informationModel.Id, ensInterface.Source.ID);
                                string sourceDiagramItemName = ensInterface.Source.Name;
                                // Looking the item up by uid merges interfaces that share a
                                // source. Example: two interfaces whose Source.ID are both S give
                                // one item at down position 0, and the second interface reuses it
                                // while cntSrc stays at 1.
                                BaseDiagramItem sourceDiagramItem = diagram.RootItem.GetDiagramItemByUid(sourceDiagramItemUid.GetUid());
                                if (sourceDiagramItem == null)
                                {
                                    sourceDiagramItem = new BaseDiagramItem(sourceDiagramItemName, sourceDiagramItemName);
                                    sourceDiagramItem.Uid = sourceDiagramItemUid.GetUid();
                                    sourceDiagramItem.IconId = BaseDiagramItemIcon.HL7System.Id;
                                    sourceDiagramItem.Location = DiagramItemUtil.GetDiagramItemInsertLocation(cntSrc++, InsertDiagramItemType.Down);
                                    sourceDiagramItem.ImportContext.ImportSourceId = importSource.Id;
                                    sourceDiagramItem.ImportContext.SetContent(sourcePayload);
                                    diagram.RootItem.AddItem(sourceDiagramItem);
                                    insertBaseDiagramItems.Add(new BaseInsertDiagramItem(sourceDiagramItem, BaseInsertDiagramItemType.Channel));
                                }

                                //----DATAFLOW SEGMENT ITEM
                                DataflowSegmentItemUid sourceDataflowSegmentItemUid = new DataflowSegmentItemUid(informationModel.Id, ensInterface.Id, "1", "1");
                                // The endpoint type comes from the item's own properties through
                                // GetType, before any localhost address is replaced.
                                BaseDataflowSegmentItem source = new BaseDataflowSegmentItem(sourceDiagramItem.Id, GetType(ensInterface.Source));
                                source.Uid = sourceDataflowSegmentItemUid.GetUid();
                                SetDataflowSegmentItemProperties(source, ensInterface.Source, informationModel.DataSourceOrServer);
                                // Lets the diagram item take an address from this endpoint when it
                                // has none yet; a reused item keeps the address it already has.
                                sourceDiagramItem.SetIpAddressIfEmpty(source);



                                //----TARGET
                                //----DIAGRAM ITEM
                                DiagramItemUid targetDiagramItemUid = new DiagramItemUid(informationModel.Id, ensInterface.Target.ID);
                                string targetDiagramItemName = ensInterface.Target.Name;
                                BaseDiagramItem targetDiagramItem = diagram.RootItem.GetDiagramItemByUid(targetDiagramItemUid.GetUid());
                                if (targetDiagramItem == null)
                                {
                                    targetDiagramItem = new BaseDiagramItem(targetDiagramItemName, targetDiagramItemName);
                                    targetDiagramItem.Uid = targetDiagramItemUid.GetUid();
                                    targetDiagramItem.IconId = BaseDiagramItemIcon.HL7System.Id;
                                    targetDiagramItem.Location = DiagramItemUtil.GetDiagramItemInsertLocation(cntTrgt++, InsertDiagramItemType.Right);
                                    targetDiagramItem.ImportContext.ImportSourceId = importSource.Id;
                                    targetDiagramItem.ImportContext.SetContent(targetPayload);
                                    diagram.RootItem.AddItem(targetDiagramItem);
                                    insertBaseDiagramItems.Add(new BaseInsertDiagramItem(targetDiagramItem, BaseInsertDiagramItemType.Receiver));
                                }

                                //----DATAFLOW SEGMENT ITEM
                                DataflowSegmentItemUid targetDataflowSegmentItemUid = new DataflowSegmentItemUid(informationModel.Id, ensInterface.Id, "2", "2");
                                BaseDataflowSegmentItem target = new BaseDataflowSegmentItem(targetDiagramItem.Id, GetType(ensInterface.Target));
                                target.Uid = targetDataflowSegmentItemUid.GetUid();
                                SetDataflowSegmentItemProperties(target, ensInterface.Target, informationModel.DataSourceOrServer);
                                targetDiagramItem.SetIpAddressIfEmpty(target);



                                //----DATAFLOW
                                //----DIAGRAM ITEM
                                DataflowUid dataflowUid = new DataflowUid(informationModel.Id, ensInterface.Id);
                                // The dataflow name is a localized format filled with the source
                                // and target names; GetNetworkConnections uses the same format for
                                // its connection names.
                                string dataflowName = string.Format(ResourceUtil.GetResource(Res.ResourceManager, "lblGetDiagram_DataflowName"), sourceDiagramItemName, targetDiagramItemName);
                                BaseDataflow dataflow = new BaseDataflow(dataflowName, dataflowName);
                                dataflow.Uid = dataflowUid.GetUid();

                                //----SEGMENT 1
                                DataflowSegmentUid dataflowSegmentUid1 = new DataflowSegmentUid(informationModel.Id, ensInterface.Id, "1");
                                DataflowSegmentItemUid rootDataflowSegmentItemUid1 = new DataflowSegmentItemUid(informationModel.Id, ensInterface.Id, "1", "2");
                                BaseDataflowSegmentItem rootDataflowSegmentItem1 = new BaseDataflowSegmentItem(rootEndPoint);
                                rootDataflowSegmentItem1.Uid = rootDataflowSegmentItemUid1.GetUid();
                                // The server-side end of segment 1 copies the source's type and
                                // properties, so both ends of the segment describe the same
                                // channel.
                                rootDataflowSegmentItem1.Type = source.Type;
                                SetDataflowSegmentItemProperties(rootDataflowSegmentItem1, ensInterface.Source, informationModel.DataSourceOrServer);
                                // Segment 1 runs from the source into the server, and segment 2
                                // below runs from the server out to the target, so every dataflow
                                // passes through rootItem.
                                BaseDataflowSegment dataflowSegment1 = new BaseDataflowSegment(source, rootDataflowSegmentItem1);
                                dataflowSegment1.Uid = dataflowSegmentUid1.GetUid();
                                dataflowSegment1.ImportContext.ImportSourceId = importSource.Id;
                                dataflowSegment1.ImportContext.SetContent(payload);

                                //----SEGMENT 2
                                DataflowSegmentUid dataflowSegmentUid2 = new DataflowSegmentUid(informationModel.Id, ensInterface.Id, "2");
                                DataflowSegmentItemUid rootDataflowSegmentItemUid2 = new DataflowSegmentItemUid(informationModel.Id, ensInterface.Id, "2", "1");
                                BaseDataflowSegmentItem rootDataflowSegmentItem2 = new BaseDataflowSegmentItem(rootEndPoint);
                                rootDataflowSegmentItem2.Uid = rootDataflowSegmentItemUid2.GetUid();
                                // The server-side end of segment 2 mirrors the target's type and
                                // properties in the same way.
                                rootDataflowSegmentItem2.Type = target.Type;
                                SetDataflowSegmentItemProperties(rootDataflowSegmentItem2, ensInterface.Target, informationModel.DataSourceOrServer);
                                BaseDataflowSegment dataflowSegment2 = new BaseDataflowSegment(rootDataflowSegmentItem2, target);
                                dataflowSegment2.Uid = dataflowSegmentUid2.GetUid();
                                dataflowSegment2.ImportContext.ImportSourceId = importSource.Id;
                                dataflowSegment2.ImportContext.SetContent(payload);

                                dataflow.Segments.Add(dataflowSegment1);
                                dataflow.Segments.Add(dataflowSegment2);
                                // The segments are added in source-to-target order before the
                                // dataflow is attached to the diagram.
                                diagram.AddDataflow(dataflow);

                            }
                        }
                    }


                }
                return new DiagramImporterResult(diagram, insertBaseDiagramItems);
            }
            catch (EnsembleException)
            {
                // EnsembleExceptions from EnsembleUtil or elsewhere pass through unchanged so
                // their type is kept; only other exceptions are wrapped.
                throw;
            }
            catch (Exception ex)
            {
                throw new EnsembleException(ex.Message, ex, EnsembleExceptionType.Other);
            }
        }

        /// <summary>
        /// Gets the BaseDataflowSegmentItemType defined from the File Path, IP Address and Port properties.
        /// </summary>
        /// <param name="item">The Item (source or target).</param>
        /// <returns>
        /// The BaseDataflowSegmentItemType for the Item.
        /// </returns>
        protected BaseDataflowSegmentItemType GetType(Item item)
        {
            string filePathProperty = item.GetProperty(EnsemblePropertyTypeUtil.GetValue(EnsemblePropertyType.FilePath));
            string ipAddressProperty = item.GetProperty(EnsemblePropertyTypeUtil.GetValue(EnsemblePropertyType.IPAddress));
            string portProperty = item.GetProperty(EnsemblePropertyTypeUtil.GetValue(EnsemblePropertyType.Port));
            string ftpServer = item.GetProperty(EnsemblePropertyTypeUtil.GetValue(EnsemblePropertyType.FtpServer));
            string ftpPort = item.GetProperty(EnsemblePropertyTypeUtil.GetValue(EnsemblePropertyType.FtpPort));
            
            
            // The three checks form a decision table on which of the three properties are set:
            // file only gives File; IP and port without file give TcpIp; port alone gives Queue.
            // Every other mix, such as file plus port or IP alone, gives Unknown.
            if (!string.IsNullOrEmpty(filePathProperty) && (string.IsNullOrEmpty(ipAddressProperty)) && string.IsNullOrEmpty(portProperty))
            {
                return BaseDataflowSegmentItemType.File;
            }
            else if (string.IsNullOrEmpty(filePathProperty) && (!string.IsNullOrEmpty(ipAddressProperty)) && !string.IsNullOrEmpty(portProperty))
            {
                return BaseDataflowSegmentItemType.TcpIp;
            }
            else if (string.IsNullOrEmpty(filePathProperty) && (string.IsNullOrEmpty(ipAddressProperty)) && !string.IsNullOrEmpty(portProperty))
            {
                return BaseDataflowSegmentItemType.Queue;
            }
            return BaseDataflowSegmentItemType.Unknown;
        }

        /// <summary>
        /// Copies the item's address details onto the endpoint using the same three cases as
        /// GetType; for any other mix of properties the endpoint is left unchanged.
        /// </summary>
        private void SetDataflowSegmentItemProperties(BaseDataflowSegmentItem endPoint, Item item, string localhostIpAddress)
        {
            string filePathProperty = item.GetProperty(EnsemblePropertyTypeUtil.GetValue(EnsemblePropertyType.FilePath));
            string ipAddressProperty = item.GetProperty(EnsemblePropertyTypeUtil.GetValue(EnsemblePropertyType.IPAddress));
            string portProperty = item.GetProperty(EnsemblePropertyTypeUtil.GetValue(EnsemblePropertyType.Port));
            string ftpServer = item.GetProperty(EnsemblePropertyTypeUtil.GetValue(EnsemblePropertyType.FtpServer));
            string ftpPort = item.GetProperty(EnsemblePropertyTypeUtil.GetValue(EnsemblePropertyType.FtpPort));
            
            // A localhost address is replaced by the server address first. Example: IP localhost
            // with port 5000 sets Host to DataSourceOrServer and Port to 5000; if the server
            // address is empty, IP becomes empty and only Port is set.
            if (NetworkUtil.IsLocalhostIpAddress(ipAddressProperty))
            {
                ipAddressProperty = localhostIpAddress;
            }

            if (!string.IsNullOrEmpty(filePathProperty) && (string.IsNullOrEmpty(ipAddressProperty)) && string.IsNullOrEmpty(portProperty))
            {
                endPoint.SetProperty(BaseDataflowSegmentItemPropertyType.File, filePathProperty);
            }
            else if (string.IsNullOrEmpty(filePathProperty) && (!string.IsNullOrEmpty(ipAddressProperty)) && !string.IsNullOrEmpty(portProperty))
            {
                endPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Host, ipAddressProperty);
                endPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Port, portProperty);
            }
            else if (string.IsNullOrEmpty(filePathProperty) && (string.IsNullOrEmpty(ipAddressProperty)) && !string.IsNullOrEmpty(portProperty))
            {
                endPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Port, portProperty);
            }
        }



        //----Methods -INetworkConnectionConnector
        public override GetNetworkConnectionsResult GetNetworkConnections(GetNetworkConnectionsParam param)
        {
            try
            {
                GetNetworkConnectionsResult result = new GetNetworkConnectionsResult();

                DataAccessConnectionInformationModel informationModel = new DataAccessConnectionInformationModel(param.DataAccessConnection);
                List<EnsembleInterface> interfaces = EnsembleUtil.GetEnsembleInterfaces(informationModel.DatabaseConnectionName);
                if (interfaces != null)
                {
                    foreach (EnsembleInterface ensInterface in interfaces)
                    {
                        if ((ensInterface.Source != null) && (ensInterface.Target != null) && (GetType(ensInterface.Source) == BaseDataflowSegmentItemType.Queue))
                        {
                            // The uid combines the connection Id and the interface Id, so the same
                            // interface imported again gets the same uid.
                            NetworkConnectionImportUid networkConnectionImportUid = new NetworkConnectionImportUid(param.DataAccessConnection.Id, ensInterface.Id);

                            BaseNetworkConnectionImport importInformation = new BaseNetworkConnectionImport(param.DataAccessConnection.Id, networkConnectionImportUid.GetUid());
                            string networkConnectionName = string.Format(ResourceUtil.GetResource(Res.ResourceManager, "lblGetDiagram_DataflowName"), ensInterface.Source.Name, ensInterface.Target.Name);
                            BaseConnectorNetworkConnection networkConnection = new BaseConnectorNetworkConnection();
                            networkConnection.ImportInformation = importInformation;
                            networkConnection.Name = networkConnectionName;
                            
                            // A Queue source has an empty IP property, so for these interfaces the
                            // server address is the one that is used.
                            string ip = ensInterface.Source.GetProperty(EnsemblePropertyTypeUtil.GetValue(EnsemblePropertyType.IPAddress));
                            if (string.IsNullOrEmpty(ip) || NetworkUtil.IsLocalhostIpAddress(ip))
                            {
                                ip = informationModel.DataSourceOrServer;
                            }
                            networkConnection.Ip = ip;

                            // The port text is parsed with FormatUtil.TryParseInt instead of a
                            // plain parse.
                            networkConnection.Port = FormatUtil.TryParseInt(ensInterface.Source.GetProperty(EnsemblePropertyTypeUtil.GetValue(EnsemblePropertyType.Port)));
                            result.NetworkConnections.Add(networkConnection);
                        }
                    }
                }

                return result;
            }
            catch (EnsembleException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new EnsembleException(ex.Message, ex, EnsembleExceptionType.Other);
            }
        }



        //----Methods - ISpecificationDefinitionExporterConnector
        public override List<BaseSpecificationFilterType> GetExportFilterTypes()
        {
            // Four filter types are offered for export: segment, message, field and table value.
            return new List<BaseSpecificationFilterType> { BaseSpecificationFilterType.Segment, BaseSpecificationFilterType.Message, BaseSpecificationFilterType.Field, BaseSpecificationFilterType.TableValue };
        }

        /// <summary>
        /// A null param writes nothing and still returns an empty result.
        /// </summary>
        public override SpecificationDefinitionExporterResult ExportSpecificationDefinition(SpecificationDefinitionExporterParam param)
        {
            if (param != null)
            {
                ExportSpecificationDefinition(param.FolderPathDestination, param.Name, param.SpecificationDefinition, param.SimpleSpecificationFilter);
            }
            return new SpecificationDefinitionExporterResult();
        }

        private void ExportSpecificationDefinition(string folderPathDestination, string name, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            // A missing folder or a null specification makes the export do nothing, without an
            // error.
            if (!string.IsNullOrEmpty(folderPathDestination) && Directory.Exists(folderPathDestination) && specificationDefinition != null)
            {
                Export ensembleSpecificationDefinition = Export.GetFromSpecification(specificationDefinition, name, simpleSpecificationFilter);
                if (ensembleSpecificationDefinition != null)
                {
                    // Writes <folder>/<name>.xml, using the caller's name verbatim as the file
                    // name.
                    XmlUtil.Serialize(string.Format(@"{0}/{1}.xml", folderPathDestination, name), ensembleSpecificationDefinition);
                }
            }
        }

        //----Methods - ISpecificationDefinitionImporterConnector
        public override event EventHandler<SpecificationDefinitionImporterEventArgs> Import_Finished;

        /// <summary>
        /// Runs on the calling thread: an open dialog, the import with a loading icon shown, then
        /// Import_Finished. Cancelling the dialog, or a missing caller form, raises no event.
        /// </summary>
        public override void ImportSpecificationDefinitionAsync(SpecificationDefinitionImporterParam param)
        {
            if ((param != null) && (param.CallerForm != null))
            {
                //----Instanciates
                string fileDialogFilter = ResourceUtil.GetResource(Res.ResourceManager, "fltImportSpecification");
                string fileDialogTitle = ResourceUtil.GetResource(Res.ResourceManager, "ttlImportSpecification");
                string fileDialogFilterFolder = ResourceUtil.GetResource(Res.ResourceManager, "ffrImportSpecification");

                //----Step 1: Open File
                OpenDialogResult openResult = FormUtil.ShowLocalOpenDialog(param.CallerForm, fileDialogTitle, fileDialogFilter, fileDialogFilterFolder, OpenDialogType.Simple);
                // A null dialog result and a null entry list are both treated as a cancelled
                // dialog.
                List<OpenSaveEntry> openSaveEntries = openResult == null ? null : openResult.OpenEntries;
                if (openSaveEntries != null)
                {
                    //----Step 2: Import Specification
                    FormUtil.ShowLoadingIcon(param.CallerForm);
                    // Only the local full paths of the chosen entries are passed on, and
                    // ImportSpecificationDefinition reads just the first of them.
                    SpecificationDefinitionImporterResult result = new SpecificationDefinitionImporterResult(ImportSpecificationDefinition(openSaveEntries.Select(entry => entry.LocalFullName).ToList()));
                    FormUtil.HideLoadingIcon(param.CallerForm);

                    // raise event
                    OnImport_Finished(this, new SpecificationDefinitionImporterEventArgs(result));
                }
            }
        }

        protected void OnImport_Finished(object sender, SpecificationDefinitionImporterEventArgs e)
        {
            if (Import_Finished != null)
            {
                Import_Finished(sender, e);
            }
        }

        /// <summary>
        /// Returns a specification that starts with empty Fields, Segments and Messages
        /// dictionaries, so when no file is read the caller still gets empty collections, with
        /// TableLibrary left unset.
        /// </summary>
        private BaseSpecificationDefinition ImportSpecificationDefinition(List<string> pathSources)
        {
            //----Init Result
            BaseSpecificationDefinition specificationDefinition = new BaseSpecificationDefinition();
            specificationDefinition.Fields = new Dictionary<string, BaseFieldDefinition>();
            specificationDefinition.Segments = new Dictionary<string, BaseSegmentDefinition>();
            specificationDefinition.Messages = new Dictionary<string, BaseMessageDefinition>();


            //----Check Path Source
            if (pathSources != null)
            {
                // Only the first path is used; an empty list gives an empty path, which the
                // File.Exists check then rejects.
                string pathSource = pathSources.Count > 0 ? pathSources[0] : string.Empty;
                if (!string.IsNullOrEmpty(pathSource) && File.Exists(pathSource))
                {
                    Export ensembleSpecificationDefinition = XmlUtil.Deserialize<Export>(pathSource);
                    if (ensembleSpecificationDefinition != null)
                    {
                        BaseSpecificationDefinition bsd = ensembleSpecificationDefinition.GetSpecificationDefinition();
                        if (bsd != null)
                        {
                            // The collections from the deserialized file replace the empty ones
                            // outright, so they are only as complete as GetSpecificationDefinition
                            // makes them.
                            specificationDefinition.Messages = bsd.Messages;
                            specificationDefinition.Segments = bsd.Segments;
                            specificationDefinition.Fields = bsd.Fields;
                            specificationDefinition.TableLibrary = bsd.TableLibrary;
                        }
                    }
                }
            }
            return specificationDefinition;
        }
    }
}
