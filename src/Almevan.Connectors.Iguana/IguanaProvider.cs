using Almevan.Connectors.HL7;
using Almevan.Connectors.Iguana.Resources;
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Connectors.Iguana.UI.Presentation.Util;
using Almevan.Connectors.Util;
using Almevan.Shared;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using NetworkUtil = Almevan.Shared.Util.NetworkUtil;
using ResourceUtil = Almevan.Shared.Util.ResourceUtil;
using DataAccessConnectionInformationEventArgs = Almevan.Connectors.Iguana.UI.Presentation.DataAccessConnectionInformationEventArgs;
using DataImporterConfigurationEventArgs = Almevan.Connectors.Iguana.UI.Presentation.DataImporterConfigurationEventArgs;

namespace Almevan.Connectors.Iguana
{
    /// <summary>
    /// Implements every interface that GetSupportedConnectors lists. Each interface event is
    /// overridden with explicit add/remove accessors over a private event field. A protected On...
    /// method raises that field and does nothing when there are no subscribers.
    /// </summary>
    public class IguanaProvider : Almevan.Connectors.HL7.BaseConnectorProvider, IDataAccessConnector, IDataImporterConnector,
                                 IDiagramExporterConnector, IDiagramImporterConnector,
                                 INetworkConnectionConnector, ISpecificationDefinitionExporterConnector, ISpecificationDefinitionImporterConnector
    {
        #region Properties

        /// <summary>
        /// Parameter names under which the connection stores the server URL and credentials.
        /// GetDataAccessConnection removes every other parameter, and
        /// DataAccessConnectionInformationModel reads these three back for each remote call.
        /// </summary>
        public const string PARAMETER_URL = "Url";
        public const string PARAMETER_USERNAME = "Username";
        public const string PARAMETER_PASSWORD = "Password";

        /// <summary>
        /// Argument names for a data import run. GetQuery writes both dates into every request but
        /// adds the channel filter only when ChannelName is non-empty, so a blank channel name
        /// sends no source filter.
        /// </summary>
        public const string ARGUMENT_CHANNEL_NAME = "ChannelName";
        public const string ARGUMENT_START_DATE = "StartDate";
        public const string ARGUMENT_END_DATE = "EndDate";

        #endregion

        #region Constructors

        /// <summary>
        /// Hands this instance to the shared Context singleton so other connector code can reach
        /// the active provider through it.
        /// </summary>
        public IguanaProvider()
        {
            Context.Instance.Connector = this;
        }

        #endregion

        #region BaseConnectorProvider

        /// <summary>
        /// Version comes from the shared ConnectorContext. Name, DisplayName and Vendor are looked
        /// up in the connector's resource file, so they follow its localisation.
        /// </summary>
        public override string Version
        {
            get { return ConnectorContext.Instance.ConnectorVersion; }
        }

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

        /// <summary>
        /// Keep this list in step with the interfaces on the class declaration; both currently name
        /// the same seven roles.
        /// </summary>
        public override List<Type> GetSupportedConnectors()
        {
            return new List<Type>
            {
                typeof (IDataAccessConnector),
                typeof(IDataImporterConnector),
                typeof (IDiagramImporterConnector),
                typeof (IDiagramExporterConnector),
                typeof (ISpecificationDefinitionExporterConnector),
                typeof (ISpecificationDefinitionImporterConnector),
                typeof (INetworkConnectionConnector)
            };
        }

        #endregion

        #region IDataAccessConnector

        /// <summary>
        /// Private backing field for the overriding event below. The explicit accessors send
        /// subscriptions here so that OnShowDataAccessConnectionInformation_DataChanged can test
        /// and invoke the delegate directly, which C# allows only for an event field declared in
        /// this class.
        /// </summary>
        private event EventHandler<ShowDataAccessConnectionInformationEventArgs> _ShowDataAccessConnectionInformation_DataChanged;
        public override event EventHandler<ShowDataAccessConnectionInformationEventArgs> ShowDataAccessConnectionInformation_DataChanged
        {
            add { _ShowDataAccessConnectionInformation_DataChanged += value; }
            remove { _ShowDataAccessConnectionInformation_DataChanged -= value; }
        }

        /// <summary>
        /// Reduces the connection's parameter set to exactly URL, username and password. Other
        /// parameters are dropped first, then any of the three that is missing is created; the last
        /// flag is true only for the password. Values already held by the three are kept, because
        /// creation happens only when a parameter is absent.
        /// </summary>
        public override GetDataAccessConnectionResult GetDataAccessConnection(GetDataAccessConnectionParam param)
        {
            if (param != null && param.DataAccessConnection != null)
            {
                BaseDataAccessConnection baseDataAccessConnection = param.DataAccessConnection;
                baseDataAccessConnection.RemoveOtherParameters(PARAMETER_URL, PARAMETER_USERNAME, PARAMETER_PASSWORD);
                baseDataAccessConnection.CreateParameterIfNotExist(PARAMETER_URL, true, false);
                baseDataAccessConnection.CreateParameterIfNotExist(PARAMETER_USERNAME, true, false);
                baseDataAccessConnection.CreateParameterIfNotExist(PARAMETER_PASSWORD, true, true);
            }
            
            return new GetDataAccessConnectionResult(param.DataAccessConnection);
        }

        /// <summary>
        /// Shows the connection editor control for the given editor and wires its change event back
        /// to this provider. Each edit travels from the presenter through
        /// DataAccessConnectionInformationControlPresenter_ConnectionInformation_Changed to
        /// OnShowDataAccessConnectionInformation_DataChanged, so the host hears about changes
        /// through the provider's own event.
        /// </summary>
        public override ShowDataAccessConnectionInformationResult ShowDataAccessConnectionInformation(ShowDataAccessConnectionInformationParam param)
        {
            if (param != null && param.DataAccessConnection != null)
            {
                DataAccessConnectionInformationControlPresenter dataAccessConnectionInformationControlPresenter = NavigationManager.Instance.ShowDataAccessConnectionInformationControl(param.DataAccessConnectionEditor);
                // The handler is attached before DisplayData. If loading the initial model raises
                // a change notification, that notification also reaches the host.
                dataAccessConnectionInformationControlPresenter.ConnectionInformation_Changed += DataAccessConnectionInformationControlPresenter_ConnectionInformation_Changed;
                // The model wraps the connection itself. GetObjectFromModel in the handler turns
                // the edited values back into the object passed up to the host.
                dataAccessConnectionInformationControlPresenter.DisplayData(new DataAccessConnectionInformationModel(param.DataAccessConnection));
            }

            return new ShowDataAccessConnectionInformationResult();
        }

        /// <summary>
        /// Converts the edited model back with GetObjectFromModel and republishes it with this
        /// provider as the sender. Null event args or a null model are ignored.
        /// </summary>
        private void DataAccessConnectionInformationControlPresenter_ConnectionInformation_Changed(object sender, DataAccessConnectionInformationEventArgs e)
        {
            if (e != null && e.DataAccessConnectionInformation != null)
            {
                OnShowDataAccessConnectionInformation_DataChanged(this, new ShowDataAccessConnectionInformationEventArgs(e.DataAccessConnectionInformation.GetObjectFromModel()));
            }
        }
        
        /// <summary>
        /// Raises the public event only when at least one handler is attached, because invoking a
        /// null delegate would throw a NullReferenceException.
        /// </summary>
        protected void OnShowDataAccessConnectionInformation_DataChanged(object sender, ShowDataAccessConnectionInformationEventArgs e)
        {
            if (_ShowDataAccessConnectionInformation_DataChanged != null)
            {
                _ShowDataAccessConnectionInformation_DataChanged(sender, e);
            }
        }

        #endregion
        
        #region IDataImporterConnector

        /// <summary>
        /// Backing fields for the three data-import events. ImportDataAsync raises EntryRead once
        /// per exported message and raises Finished when a run ends without throwing.
        /// </summary>
        private event EventHandler<ShowDataImporterConfigurationEventArgs> _ShowDataImporterConfiguration_DataChanged;
        public override event EventHandler<ShowDataImporterConfigurationEventArgs> ShowDataImporterConfiguration_DataChanged
        {
            add { _ShowDataImporterConfiguration_DataChanged += value; }
            remove { _ShowDataImporterConfiguration_DataChanged -= value; }
        }

        private event EventHandler<DataImporterResultEntryEventArgs> _ImportDataAsync_EntryRead;
        public override event EventHandler<DataImporterResultEntryEventArgs> ImportDataAsync_EntryRead
        {
            add { _ImportDataAsync_EntryRead += value; }
            remove { _ImportDataAsync_EntryRead -= value; }
        }

        private event EventHandler<EventArgs> _ImportDataAsync_Finished;
        public override event EventHandler<EventArgs> ImportDataAsync_Finished
        {
            add { _ImportDataAsync_Finished += value; }
            remove { _ImportDataAsync_Finished -= value; }
        }

        /// <summary>
        /// Cancellation flag shared by ImportDataAsync and StopImportDataAsync. ImportDataAsync
        /// clears it on entry, so a stop requested before a run starts is discarded. During a run
        /// the flag is checked after the HTTP call, after deserialisation and before each message.
        /// </summary>
        private bool _stopImportDataAsync;

        /// <summary>
        /// Follows the same pattern as GetDataAccessConnection, but for import arguments. Anything
        /// other than channel name, start date and end date is removed, then any missing one of the
        /// three is created. The two dates get true for the first flag and the channel name gets
        /// false.
        /// </summary>
        public override GetDataAccessConnectionArgumentsResult GetDataAccessConnectionArguments(GetDataAccessConnectionArgumentsParam param)
        {
            if (param != null && param.DataAccessConnection != null)
            {
                BaseDataAccessConnection baseDataAccessConnection = param.DataAccessConnection;
                baseDataAccessConnection.RemoveOtherArguments(ARGUMENT_CHANNEL_NAME, ARGUMENT_START_DATE, ARGUMENT_END_DATE);
                baseDataAccessConnection.CreateArgumentIfNotExist(ARGUMENT_CHANNEL_NAME, false, false);
                baseDataAccessConnection.CreateArgumentIfNotExist(ARGUMENT_START_DATE, true, false);
                baseDataAccessConnection.CreateArgumentIfNotExist(ARGUMENT_END_DATE, true, false);
            }

            return new GetDataAccessConnectionArgumentsResult(param.DataAccessConnection);
        }

        /// <summary>
        /// Mirrors ShowDataAccessConnectionInformation for the import configuration editor. The
        /// presenter is shown, its Configuration_Changed is forwarded through
        /// DataImporterConfigurationControlPresenter_Configuration_Changed, and the model is built
        /// from the same connection whose arguments GetDataAccessConnectionArguments prepared.
        /// </summary>
        public override ShowDataImporterConfigurationResult ShowDataImporterConfiguration(ShowDataImporterConfigurationParam param)
        {
            if (param != null && param.DataAccessConnection != null)
            {
                DataImporterConfigurationControlPresenter dataImporterConfigurationControlPresenter = NavigationManager.Instance.ShowDataImporterConfigurationControl(param.DataImporterConfigurationEditor);
                dataImporterConfigurationControlPresenter.Configuration_Changed += DataImporterConfigurationControlPresenter_Configuration_Changed;
                dataImporterConfigurationControlPresenter.DisplayData(new DataImporterConfigurationModel(param.DataAccessConnection));
            }

            return new ShowDataImporterConfigurationResult();
        }

        /// <summary>
        /// Fetches exported messages for the configured date range, raises
        /// ImportDataAsync_EntryRead once per message, then raises ImportDataAsync_Finished. The
        /// request and every event handler run inside this call. StopImportDataAsync therefore
        /// takes effect only when called from another thread or from within an EntryRead handler.
        /// </summary>
        public override void ImportDataAsync(GetDataParam param)
        {
            // Reset first so that a stop left over from an earlier run does not cancel this one.
            _stopImportDataAsync = false;

            if (param != null && param.DataAccessConnection != null)
            {
                DataImporterConfigurationModel configurationModel = new DataImporterConfigurationModel(param.DataAccessConnection);
                // If any required parameter or argument is empty, nothing is fetched, but Finished
                // is still raised at the end of the method.
                if (param.DataAccessConnection.AllRequiredParameterAndArgumentPopulated)
                {
                    if (!configurationModel.Url.Contains("http://") && !configurationModel.Url.Contains("https://"))
                    {
                        configurationModel.Url = string.Format("http://{0}", configurationModel.Url);
                    }
                    
                    // The GET request sits outside the try block below. Its failures propagate as
                    // whatever CallServiceGET throws and are not rewrapped as CannotReadData.
                    string xmlContent = IguanaApiUtil.CallServiceGET(configurationModel.Url, GetQuery(configurationModel));
                    // A stop requested while the request was running, or an empty response, skips
                    // parsing entirely.
                    if (!_stopImportDataAsync && !string.IsNullOrEmpty(xmlContent))
                    {
                        try
                        {
                            // The response text is encoded as UTF-8 bytes so that XmlUtil can
                            // deserialise it from a stream into the Export root object.
                            byte[] byteArray = Encoding.UTF8.GetBytes(xmlContent);
                            MemoryStream memoryStream = new MemoryStream(byteArray);
                            Export export = XmlUtil.Deserialize<Export>(memoryStream);
                            // Entries are raised only when the export reports Success and has a
                            // message list. An export that reports failure produces no entries and
                            // no error.
                            if (!_stopImportDataAsync && export != null && export.Success && export.Messages != null)
                            {
                                foreach (ExportMessage exportMessage in export.Messages)
                                {
                                    // Checked before each message, so a stop requested inside an
                                    // EntryRead handler takes effect on the next iteration.
                                    if (_stopImportDataAsync)
                                    {
                                        break;
                                    }

                                    // Only the Data payload of each message is handed to
                                    // subscribers.
                                    OnImportDataAsync_EntryRead(this, new DataImporterResultEntryEventArgs(exportMessage.Data));
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            // This catch also covers exceptions thrown by EntryRead subscribers,
                            // which are rethrown as CannotReadData as well. Because the throw
                            // leaves the method, ImportDataAsync_Finished is not raised in that
                            // case.
                            throw new IguanaException("Unable to read data from Iguana", exception, IguanaExceptionType.CannotReadData);
                        }
                    }
                }
            }
            
            // Reached on every path that does not throw: a null parameter, missing settings, a
            // stop request, an empty response or a completed run.
            OnImportDataAsync_Finished(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only sets the shared flag. A running import notices it at its next check and still
        /// raises Finished.
        /// </summary>
        public override void StopImportDataAsync()
        {
            _stopImportDataAsync = true;
        }

        /// <summary>
        /// Forwards configuration edits the same way connection edits are forwarded. Null args or a
        /// null model are ignored; otherwise the model's object is republished with this provider
        /// as the sender.
        /// </summary>
        private void DataImporterConfigurationControlPresenter_Configuration_Changed(object sender, DataImporterConfigurationEventArgs e)
        {
            if (e != null && e.DataImporterConfiguration != null)
            {
                OnShowDataImporterConfiguration_DataChanged(this, new ShowDataImporterConfigurationEventArgs(e.DataImporterConfiguration.GetObjectFromModel()));
            }
        }

        protected void OnShowDataImporterConfiguration_DataChanged(object sender, ShowDataImporterConfigurationEventArgs e)
        {
            if (_ShowDataImporterConfiguration_DataChanged != null)
            {
                _ShowDataImporterConfiguration_DataChanged(sender, e);
            }
        }

        /// <summary>
        /// Called synchronously for each message inside ImportDataAsync's try block, so an
        /// exception from a handler ends the import.
        /// </summary>
        protected void OnImportDataAsync_EntryRead(object sender, DataImporterResultEntryEventArgs e)
        {
            if (_ImportDataAsync_EntryRead != null)
            {
                _ImportDataAsync_EntryRead(sender, e);
            }
        }

        protected void OnImportDataAsync_Finished(object sender, EventArgs e)
        {
            if (_ImportDataAsync_Finished != null)
            {
                _ImportDataAsync_Finished(sender, e);
            }
        }

        /// <summary>
        /// Builds the relative path and query string that CallServiceGET combines with the server
        /// URL: credentials first, then the date window, then an optional channel filter. Every
        /// value goes through HttpUtility.UrlEncode, so a password containing &amp; or = stays
        /// inside its own parameter; for example, an ampersand becomes %26.
        /// </summary>
        private string GetQuery(DataImporterConfigurationModel configuration)
        {
            StringBuilder query = new StringBuilder();
            
            query.AppendFormat("api_query?type=messages&username={0}&password={1}", 
                               HttpUtility.UrlEncode(configuration.Username), 
                               HttpUtility.UrlEncode(configuration.Password));
            
            // Dates are formatted with the invariant culture as year/month/day hour:minute:second
            // on a 24-hour clock, so the machine's locale cannot change separators or digits.
            // UrlEncode then turns each slash into %2f, each colon into %3a and the space into +.
            query.AppendFormat("&after={0}&before={1}",
                               HttpUtility.UrlEncode(configuration.StartDate.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture)),
                               HttpUtility.UrlEncode(configuration.EndDate.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture)));
            
            // An empty channel name adds no source parameter, so no channel filter is sent.
            if (!string.IsNullOrEmpty(configuration.ChannelName))
            {
                query.AppendFormat("&source={0}", HttpUtility.UrlEncode(configuration.ChannelName));
            }

            return query.ToString();
        }
        
        #endregion
        
        #region IDiagramExporterConnector

        /// <summary>
        /// Turns each dataflow in the diagram into one Channel and creates them all on the server
        /// through SetChannels. The source comes from the first item of the first segment and the
        /// destination from the second item of the last segment. A flow with segments A→B, B→C, C→D
        /// therefore becomes a channel from A to D, and the middle items are not used. Dataflows
        /// without segments are skipped.
        /// </summary>
        public override DiagramExporterResult SetDiagram(DiagramExporterParam param)
        {
            try
            {
                if (param != null && param.DataAccessConnection != null && param.Diagram != null)
                {
                    List<Channel> channels = new List<Channel>();
                    
                    if (param.Diagram.ContainsDataflow)
                    {
                        foreach (BaseDataflow baseDataflow in param.Diagram.Dataflows.Values)
                        {
                            if (baseDataflow.ContainsSegment)
                            {
                                BaseDataflowSegmentItem sourceDataflowSegmentItem = baseDataflow.Segments[0].Item1;
                                BaseDataflowSegmentItem destinationDataflowSegmentItem = baseDataflow.Segments[baseDataflow.Segments.Count - 1].Item2;

                                // Both ends must be non-null; a dataflow with a missing end is
                                // left out.
                                if (sourceDataflowSegmentItem != null && destinationDataflowSegmentItem != null)
                                {
                                    Channel channel = new Channel(baseDataflow.Name);
                                    channel.Source = GetChannelSource(sourceDataflowSegmentItem);
                                    channel.Destination = GetChannelDestination(destinationDataflowSegmentItem);
                                    
                                    channels.Add(channel);
                                }
                            }
                        }
                    }
                    
                    // Called even when no dataflow qualified. With an empty list SetChannels
                    // creates nothing, but it still reads the dashboard when the credentials are
                    // set.
                    SetChannels(param.DataAccessConnection, channels);
                }

                return new DiagramExporterResult();
            }
            catch (Exception exception)
            {
                // Every exception, including an IguanaException coming from SetChannels, is
                // wrapped as CannotComplyWithOperation with the inner exception's message.
                throw new IguanaException(exception.Message, exception, IguanaExceptionType.CannotComplyWithOperation);
            }
        }
        
        /// <summary>
        /// Creates each channel remotely, then makes a second pass that reads the GUIDs the server
        /// assigned and pushes translator code. Two passes are needed because the GUIDs are only
        /// available after creation: the dashboard gives each channel's GUID by name, and that
        /// channel's status data gives the mapper GUIDs for source, filter and destination. The
        /// Channel objects passed in are updated in place with Id and MapperId values. Nothing runs
        /// unless URL, username and password are all non-empty.
        /// </summary>
        public static void SetChannels(BaseDataAccessConnection baseDataAccessConnection, List<Channel> channels)
        {
            try
            {
                DataAccessConnectionInformationModel dataAccessConnectionInformation = new DataAccessConnectionInformationModel(baseDataAccessConnection);
                string url = dataAccessConnectionInformation.Url;
                string username = dataAccessConnectionInformation.Username;
                string password = dataAccessConnectionInformation.Password;
                if (!string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
                {
                    if (!url.Contains("http://") && !url.Contains("https://"))
                    {
                        url = string.Format("http://{0}", url);
                    }
    
                    // Channels with no name, or with a null source or destination, are not
                    // created. Options are concatenated in the order source, filter, destination
                    // into one list, which CreateChannel receives together with the source and
                    // destination type values.
                    foreach (Channel channel in channels)
                    {
                        if (!string.IsNullOrEmpty(channel.Name) && channel.Source != null && channel.Destination != null)
                        {
                            List<KeyValuePair<string, string>> options = new List<KeyValuePair<string, string>>();
                            options.AddRange(GetSourceOptions(channel.Source));
                            options.AddRange(GetFilterOptions(channel.UseMessageFilter, channel.Filter));
                            options.AddRange(GetDestinationOptions(channel.Destination));
                            
                            IguanaApiUtil.CreateChannel(url, username, password, channel.Name, channel.Description, channel.Source.FromType, channel.Destination.ToType, options);
                        }
                    }
                    
                    // The dashboard is read again after all creations. Channels are matched by
                    // exact, case-sensitive name with FirstOrDefault, so if two dashboard channels
                    // share a name the first one wins.
                    DashboardData dashboardData = IguanaApiUtil.GetDashboardData(url, username, password);
                    if (dashboardData != null && dashboardData.Channels != null)
                    {
                        foreach (Channel channel in channels)
                        {
                            ChannelDefinition channelDefinition = dashboardData.Channels.FirstOrDefault(p => p.Name == channel.Name);
                            if (channelDefinition != null)
                            {
                                channel.Id = channelDefinition.Guid;

                                ChannelStatusData channelStatusData = IguanaApiUtil.GetChannelStatusData(url, username, password, channelDefinition.Guid);
                                if (channelStatusData != null)
                                {
                                    // The status data gives the mapper GUID of each of the three
                                    // channel parts; the translator steps below use these GUIDs.
                                    channel.Source.MapperId = channelStatusData.SourceEndPointStatus.MapperGuid;
                                    channel.Filter.MapperId = channelStatusData.FilterStatus.MapperGuid;
                                    channel.Destination.MapperId = channelStatusData.DestinationEndPointStatus.MapperGuid;
                                }
                            }

                            // Source code is pushed only when the source is a translator, its main
                            // content is non-empty and a mapper GUID is known. For each part that
                            // qualifies, the calls are made in the order InitEditor, InsertCode
                            // into the script named main, then CreateMilestone named
                            // InitialMilestone, all against that part's mapper GUID.
                            if (channel.Source.FromType == FromChannelType.FromTranslator &&
                                !string.IsNullOrEmpty(channel.Source.FromTranslator.MainContent) &&
                                !string.IsNullOrEmpty(channel.Source.MapperId))
                            {
                                IguanaApiUtil.InitEditor(url, username, password, channel.Source.MapperId);
                                IguanaApiUtil.InsertCode(url, username, password, channel.Source.MapperId, "main", channel.Source.FromTranslator.MainContent);
                                IguanaApiUtil.CreateMilestone(url, username, password, "InitialMilestone", channel.Source.MapperId);
                            }

                            // The filter gets the same three calls, but only when the channel uses
                            // its message filter and the filter type is Translator.
                            if (channel.UseMessageFilter && 
                                channel.Filter.FilterType == FilterType.Translator && 
                                !string.IsNullOrEmpty(channel.Filter.MainContent) &&
                                !string.IsNullOrEmpty(channel.Filter.MapperId))
                            {
                                IguanaApiUtil.InitEditor(url, username, password, channel.Filter.MapperId);
                                IguanaApiUtil.InsertCode(url, username, password, channel.Filter.MapperId, "main", channel.Filter.MainContent);
                                IguanaApiUtil.CreateMilestone(url, username, password, "InitialMilestone", channel.Filter.MapperId);
                            }

                            // A translator destination gets the same sequence against its own
                            // mapper GUID.
                            if (channel.Destination.ToType == ToChannelType.ToTranslator &&
                                !string.IsNullOrEmpty(channel.Destination.ToTranslator.MainContent) &&
                                !string.IsNullOrEmpty(channel.Destination.MapperId))
                            {
                                IguanaApiUtil.InitEditor(url, username, password, channel.Destination.MapperId);
                                IguanaApiUtil.InsertCode(url, username, password, channel.Destination.MapperId, "main", channel.Destination.ToTranslator.MainContent);
                                IguanaApiUtil.CreateMilestone(url, username, password, "InitialMilestone", channel.Destination.MapperId);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // There is no separate catch for IguanaException here, so any exception, an
                // IguanaException included, is wrapped again as CannotComplyWithOperation with its
                // message.
                throw new IguanaException(exception.Message, exception, IguanaExceptionType.CannotComplyWithOperation);
            }
        }

        /// <summary>
        /// Returns an empty list when the filter is off, so the channel is created without filter
        /// keys. When the filter is on, the flags are sent as on/off, except FilterUseMostRecent,
        /// which is sent as the lower-case text true or false.
        /// </summary>
        private static List<KeyValuePair<string, string>> GetFilterOptions(bool useFilter, ChannelFilter filter)
        {
            List<KeyValuePair<string, string>> options = new List<KeyValuePair<string, string>>();

            if (useFilter)
            {
                options.Add(new KeyValuePair<string, string>("UseMessageFilter", useFilter ? "on" : "off"));
                options.Add(new KeyValuePair<string, string>("FilterAfterLogging", FilterLoggingTypeUtil.GetValue(filter.FilterAfterLogging)));
                options.Add(new KeyValuePair<string, string>("LogPrePostFilterMessage", filter.LogPrePostFilterMessage ? "on" : "off"));
                options.Add(new KeyValuePair<string, string>("FilterType", FilterTypeUtil.GetValue(filter.FilterType)));
                options.Add(new KeyValuePair<string, string>("FilterUseMostRecent", filter.FilterUseMostRecent.ToString().ToLower()));

                // A specific milestone is sent only when FilterUseMostRecent is false and a
                // milestone name is given. If FilterUseMostRecent is true, or the name is empty,
                // no Milestone key is added.
                if (!filter.FilterUseMostRecent && !string.IsNullOrEmpty(filter.Milestone))
                {
                    options.Add(new KeyValuePair<string, string>("Milestone", filter.Milestone));
                }
            }

            return options;
        }

        /// <summary>
        /// Flattens the source settings for its FromType into option pairs for CreateChannel. Most
        /// toggles that have dependent settings are sent only when switched on, together with those
        /// settings; a toggle that is off is left out rather than sent as off. Choice values get
        /// their text from the matching ...TypeUtil.GetValue, and numbers are sent with ToString().
        /// </summary>
        private static List<KeyValuePair<string, string>> GetSourceOptions(ChannelSource source)
        {
            List<KeyValuePair<string, string>> options = new List<KeyValuePair<string, string>>();

            switch (source.FromType)
            {
                // LLP listener: encoding, delimiter style, port, IPv6 support and ack style are
                // always sent. Escaping, remote-host checking, connection timeout and SSL add
                // their keys only when enabled.
                case FromChannelType.LLPListener:
                    options.Add(new KeyValuePair<string, string>("SrcEncoding", FileEncodingTypeUtil.GetValue(source.LLPListener.SrcEncoding)));
                    if (source.LLPListener.SrcEscape)
                    {
                        options.Add(new KeyValuePair<string, string>("SrcEscape", source.LLPListener.SrcEscape ? "on" : "off"));
                        options.Add(new KeyValuePair<string, string>("SrcEscapeMethod", EscapeCharacterMethodTypeUtil.GetValue(source.LLPListener.SrcEscapeMethod)));
                        // An escape character is sent only for the Specific method; the other
                        // methods send no SrcEscapeChar.
                        if (source.LLPListener.SrcEscapeMethod == EscapeCharacterMethodType.Specific)
                        {
                            options.Add(new KeyValuePair<string, string>("SrcEscapeChar", source.LLPListener.SrcEscapeChar));
                        }
                    }
                    options.Add(new KeyValuePair<string, string>("SrcLlpNormal", LLPDelimiterTypeUtil.GetValue(source.LLPListener.SrcLlpNormal)));
                    // Only the Custom delimiter style sends explicit start and end delimiter text.
                    if (source.LLPListener.SrcLlpNormal == LLPDelimiterType.Custom)
                    {
                        options.Add(new KeyValuePair<string, string>("SrcLlpStart", source.LLPListener.SrcLlpStart));
                        options.Add(new KeyValuePair<string, string>("SrcLlpEnd", source.LLPListener.SrcLlpEnd));
                    }
                    options.Add(new KeyValuePair<string, string>("SrcPort", source.LLPListener.SrcPort.ToString()));
                    if (source.LLPListener.SrcCheckRemoteHost)
                    {
                        options.Add(new KeyValuePair<string, string>("SrcCheckRemoteHost", source.LLPListener.SrcCheckRemoteHost ? "on" : "off"));
                        options.Add(new KeyValuePair<string, string>("SrcRemoteHost", source.LLPListener.SrcRemoteHost));
                        options.Add(new KeyValuePair<string, string>("SrcAlternateRemoteHost", source.LLPListener.SrcAlternateRemoteHost));
                    }
                    if (source.LLPListener.SrcUseConnectionTimeout)
                    {
                        options.Add(new KeyValuePair<string, string>("SrcUseConnectionTimeout", source.LLPListener.SrcUseConnectionTimeout ? "on" : "off"));
                        options.Add(new KeyValuePair<string, string>("SrcConnectionTimeout", source.LLPListener.SrcConnectionTimeout.ToString()));
                    }
                    options.Add(new KeyValuePair<string, string>("SrcIpV6Supported", source.LLPListener.SrcIpV6Supported ? "on" : "off"));
                    options.Add(new KeyValuePair<string, string>("SrcAckStyle", AckStyleTypeUtil.GetValue(source.LLPListener.SrcAckStyle)));
                    // A VMD path accompanies the ack style only when the style is LegacyVMD.
                    if (source.LLPListener.SrcAckStyle == AckStyleType.LegacyVMD)
                    {
                        options.Add(new KeyValuePair<string, string>("SrcAckVmdPath", source.LLPListener.SrcAckVmdPath));
                    }

                    if (source.LLPListener.SrcUseSsl)
                    {
                        options.Add(new KeyValuePair<string, string>("SrcUseSsl", source.LLPListener.SrcUseSsl ? "on" : "off"));
                        options.Add(new KeyValuePair<string, string>("SrcSslCertificateKeyFile", source.LLPListener.SrcSslCertificateKeyFile));
                        options.Add(new KeyValuePair<string, string>("SrcSslPrivateKeyFile", source.LLPListener.SrcSslPrivateKeyFile));
                        // Peer verification and its certificate-authority file are nested inside
                        // the SSL block, so they are not sent when SSL is off, even if
                        // SrcSslVerifyPeer is set.
                        if (source.LLPListener.SrcSslVerifyPeer)
                        {
                            options.Add(new KeyValuePair<string, string>("SrcSslVerifyPeer", source.LLPListener.SrcSslVerifyPeer ? "on" : "off"));
                            options.Add(new KeyValuePair<string, string>("SrcSslCertificateAuthorityFile", source.LLPListener.SrcSslCertificateAuthorityFile));
                        }
                    }
                    break;
                // Database source: API, data source, credentials, generator VMD path and poll time
                // are always sent. The column-ordering keys are sent only when ordering by a
                // column.
                case FromChannelType.FromDatabase:
                    options.Add(new KeyValuePair<string, string>("SrcDatabaseApi", DatabaseAPIUtil.GetValue(source.FromDatabase.SrcDatabaseApi)));
                    options.Add(new KeyValuePair<string, string>("SrcDataSource", source.FromDatabase.SrcDataSource));
                    options.Add(new KeyValuePair<string, string>("SrcDatabaseUserName", source.FromDatabase.SrcDatabaseUserName));
                    options.Add(new KeyValuePair<string, string>("SrcDatabasePassword", source.FromDatabase.SrcDatabasePassword));
                    options.Add(new KeyValuePair<string, string>("SrcGeneratorVmdPath", source.FromDatabase.SrcGeneratorVmdPath));
                    options.Add(new KeyValuePair<string, string>("SrcPollTime", source.FromDatabase.SrcPollTime.ToString()));
                    if (source.FromDatabase.SrcOrderByColumn)
                    {
                        options.Add(new KeyValuePair<string, string>("SrcOrderByColumn", source.FromDatabase.SrcOrderByColumn ? "on" : "off"));
                        options.Add(new KeyValuePair<string, string>("SrcOrderColumnName", source.FromDatabase.SrcOrderColumnName));
                        options.Add(new KeyValuePair<string, string>("SrcOrderDescending", OrderDirectionTypeUtil.GetValue(source.FromDatabase.SrcOrderDescending)));
                    }
                    options.Add(new KeyValuePair<string, string>("SrcMaxReconnectsChoiceBox", MaxReconnectsTypeUtil.GetValue(source.FromDatabase.SrcMaxReconnectsChoiceBox)));
                    // The reconnect count is sent only for Yes_With_Limit. The reconnect interval
                    // and database timeout are sent for every reconnect choice.
                    if (source.FromDatabase.SrcMaxReconnectsChoiceBox == MaxReconnectsType.Yes_With_Limit)
                    {
                        options.Add(new KeyValuePair<string, string>("SrcMaxReconnects", source.FromDatabase.SrcMaxReconnects.ToString()));
                    }
                    options.Add(new KeyValuePair<string, string>("SrcReconnectInterval", source.FromDatabase.SrcReconnectInterval.ToString()));
                    options.Add(new KeyValuePair<string, string>("SrcDatabaseTimeout", source.FromDatabase.SrcDatabaseTimeout.ToString()));
                    break;
                case FromChannelType.FromFile:
                    // File source: the FTP keys come first and are sent only when FTP is used. The
                    // local directory, polling, extension, archiving and parsing keys after this
                    // block are sent in every case.
                    if (source.FromFile.SrcUseFtp)
                    {
                        options.Add(new KeyValuePair<string, string>("SrcUseFtp", source.FromFile.SrcUseFtp ? "on" : "off"));
                        options.Add(new KeyValuePair<string, string>("SrcFtpProtocol", FTPProtocolTypeUtil.GetValue(source.FromFile.SrcFtpProtocol)));
                        // The SSH authentication choice is sent only for SFTP.
                        if (source.FromFile.SrcFtpProtocol == FTPProtocolType.SFTP)
                        {
                            options.Add(new KeyValuePair<string, string>("SrcFtpSecureShellPasswordAuthentication", AuthenticationTypeUtil.GetValue(source.FromFile.SrcFtpSecureShellPasswordAuthentication)));
                        }
                        options.Add(new KeyValuePair<string, string>("SrcFtpServer", source.FromFile.SrcFtpServer));
                        options.Add(new KeyValuePair<string, string>("SrcFtpPort", source.FromFile.SrcFtpPort.ToString()));
                        options.Add(new KeyValuePair<string, string>("SrcFtpUsername", source.FromFile.SrcFtpUsername));
                        // The password is left out only for SFTP with private/public key
                        // authentication. Plain FTP, FTPS, and SFTP with password authentication
                        // all send it.
                        if (source.FromFile.SrcFtpProtocol != FTPProtocolType.SFTP || source.FromFile.SrcFtpSecureShellPasswordAuthentication != AuthenticationType.PrivatePublicKey)
                        {
                            options.Add(new KeyValuePair<string, string>("SrcFtpPassword", source.FromFile.SrcFtpPassword));
                        }
                        options.Add(new KeyValuePair<string, string>("SrcFtpPath", source.FromFile.SrcFtpPath));
                        // The host fingerprint is sent only for SFTP with fingerprint verification
                        // turned on.
                        if (source.FromFile.SrcFtpProtocol == FTPProtocolType.SFTP && source.FromFile.SrcFtpSecureShellVerifyHostFingerprint)
                        {
                            options.Add(new KeyValuePair<string, string>("SrcFtpSecureShellVerifyHostFingerprint", source.FromFile.SrcFtpSecureShellVerifyHostFingerprint ? "on" : "off"));
                            options.Add(new KeyValuePair<string, string>("SrcFtpSecureShellHostFingerprint", source.FromFile.SrcFtpSecureShellHostFingerprint));
                        }

                        if (source.FromFile.SrcFtpProtocol == FTPProtocolType.FTPS)
                        {
                            options.Add(new KeyValuePair<string, string>("SrcFtpSslCertificateKeyFile", source.FromFile.SrcFtpSslCertificateKeyFile));
                            options.Add(new KeyValuePair<string, string>("SrcFtpSslPrivateKeyFile", source.FromFile.SrcFtpSslPrivateKeyFile));
                        }

                        // Peer verification here depends only on its own flag, not on the
                        // protocol.
                        if (source.FromFile.SrcFtpSslVerifyPeer)
                        {
                            options.Add(new KeyValuePair<string, string>("SrcFtpSslVerifyPeer", source.FromFile.SrcFtpSslVerifyPeer ? "on" : "off"));
                            options.Add(new KeyValuePair<string, string>("SrcFtpSslCertificateAuthorityFile", source.FromFile.SrcFtpSslCertificateAuthorityFile));
                        }

                        // Key file paths are sent when the protocol is SFTP or when the
                        // authentication choice is PrivatePublicKey; either condition alone is
                        // enough.
                        if (source.FromFile.SrcFtpProtocol == FTPProtocolType.SFTP || source.FromFile.SrcFtpSecureShellPasswordAuthentication == AuthenticationType.PrivatePublicKey)
                        {
                            options.Add(new KeyValuePair<string, string>("SrcFtpSecureShellPrivateKeyFile", source.FromFile.SrcFtpSecureShellPrivateKeyFile));
                            options.Add(new KeyValuePair<string, string>("SrcFtpSecureShellPublicKeyFile", source.FromFile.SrcFtpSecureShellPublicKeyFile));
                        }

                        options.Add(new KeyValuePair<string, string>("SrcFtpMaxReconnectsChoiceBox", MaxReconnectsTypeUtil.GetValue(source.FromFile.SrcFtpMaxReconnectsChoiceBox)));
                        // Reconnect keys follow a three-way choice. Yes_Unlimited sends neither
                        // count nor interval, Yes_With_Limit sends both, and any other choice
                        // sends only the interval.
                        if (source.FromFile.SrcFtpMaxReconnectsChoiceBox != MaxReconnectsType.Yes_Unlimited)
                        {
                            if (source.FromFile.SrcFtpMaxReconnectsChoiceBox == MaxReconnectsType.Yes_With_Limit)
                            {
                                options.Add(new KeyValuePair<string, string>("SrcFtpMaxReconnects", source.FromFile.SrcFtpMaxReconnects.ToString()));
                            }
                            options.Add(new KeyValuePair<string, string>("SrcFtpReconnectInterval", source.FromFile.SrcFtpReconnectInterval.ToString()));
                        }
                        options.Add(new KeyValuePair<string, string>("SrcFtpDeleteAfterDownload", ActionAfterDownloadTypeUtil.GetValue(source.FromFile.SrcFtpDeleteAfterDownload)));
                        // A remote directory for downloaded files is sent only when the
                        // after-download action is Move.
                        if (source.FromFile.SrcFtpDeleteAfterDownload == ActionAfterDownloadType.Move)
                        {
                            options.Add(new KeyValuePair<string, string>("SrcFtpRemoteDownloadedDir", source.FromFile.SrcFtpRemoteDownloadedDir));
                        }
                    }
                    options.Add(new KeyValuePair<string, string>("SrcDirectory", source.FromFile.SrcDirectory));
                    options.Add(new KeyValuePair<string, string>("SrcPollTime", source.FromFile.SrcPollTime.ToString()));
                    // The extension is sent without a leading wildcard or dots: '*.hl7' becomes
                    // 'hl7' and '..txt' becomes 'txt', because TrimStart removes every leading '*'
                    // or '.' in any order. A null or empty extension is sent as an empty string.
                    options.Add(new KeyValuePair<string, string>("SrcExtension", !string.IsNullOrEmpty(source.FromFile.SrcExtension) ? source.FromFile.SrcExtension.TrimStart('*', '.') : string.Empty));
                    options.Add(new KeyValuePair<string, string>("SrcMinimumFileAge", source.FromFile.SrcMinimumFileAge.ToString()));
                    options.Add(new KeyValuePair<string, string>("SrcArchiveProcessedFiles", ActionAfterProcessTypeUtil.GetValue(source.FromFile.SrcArchiveProcessedFiles)));
                    // The error and processed directories are sent only when processed files are
                    // moved.
                    if (source.FromFile.SrcArchiveProcessedFiles == ActionAfterProcessType.Move)
                    {
                        options.Add(new KeyValuePair<string, string>("SrcErrorDirectory", source.FromFile.SrcErrorDirectory));
                        options.Add(new KeyValuePair<string, string>("SrcProcessedDirectory", source.FromFile.SrcProcessedDirectory));
                    }
                    options.Add(new KeyValuePair<string, string>("SrcFileFormat", FileFormatTypeUtil.GetValue(source.FromFile.SrcFileFormat)));
                    // Header text is sent only for the CustomHeader file format.
                    if (source.FromFile.SrcFileFormat == FileFormatType.CustomHeader)
                    {
                        options.Add(new KeyValuePair<string, string>("SrcCustomHeader", source.FromFile.SrcCustomHeader));
                    }
                    options.Add(new KeyValuePair<string, string>("SrcIgnoredSegments", source.FromFile.SrcIgnoredSegments));
                    options.Add(new KeyValuePair<string, string>("SrcSegmentDelimiter", SegmentDelimiterTypeUtil.GetValue(source.FromFile.SrcSegmentDelimiter)));
                    options.Add(new KeyValuePair<string, string>("SrcMessageDelimiter", MessageDelimiterTypeUtil.GetValue(source.FromFile.SrcMessageDelimiter)));
                    options.Add(new KeyValuePair<string, string>("SrcEncoding", FileEncodingTypeUtil.GetValue(source.FromFile.SrcEncoding)));
                    options.Add(new KeyValuePair<string, string>("SrcEndOfFile", source.FromFile.SrcEndOfFile));
                    break;
                // Plugin source: SrcAutoRun is always sent as on/off. The executable, working
                // directory, parameters and start/stop timeouts are sent only when auto-run is on.
                // Poll time and RPC timeout are always sent.
                case FromChannelType.FromPlugin:
                    options.Add(new KeyValuePair<string, string>("SrcAutoRun", source.FromPlugin.SrcAutoRun ? "on" : "off"));
                    if (source.FromPlugin.SrcAutoRun)
                    {
                        options.Add(new KeyValuePair<string, string>("SrcExecutablePath", source.FromPlugin.SrcExecutablePath));
                        options.Add(new KeyValuePair<string, string>("SrcUseDefaultWorkingDirectory", WorkingDirectoryTypeUtil.GetValue(source.FromPlugin.SrcUseDefaultWorkingDirectory)));
                        if (source.FromPlugin.SrcUseDefaultWorkingDirectory == WorkingDirectoryType.Alternate)
                        {
                            options.Add(new KeyValuePair<string, string>("SrcWorkingDirectory", source.FromPlugin.SrcWorkingDirectory));
                        }
                        options.Add(new KeyValuePair<string, string>("SrcProgramParameters", source.FromPlugin.SrcProgramParameters));
                        options.Add(new KeyValuePair<string, string>("SrcStartupTimeOut", source.FromPlugin.SrcStartupTimeOut.ToString()));
                        options.Add(new KeyValuePair<string, string>("SrcShutdownTimeOut", source.FromPlugin.SrcShutdownTimeOut.ToString()));
                    }
                    options.Add(new KeyValuePair<string, string>("SrcPollTime", source.FromPlugin.SrcPollTime.ToString()));
                    options.Add(new KeyValuePair<string, string>("SrcRpcTimeOut", source.FromPlugin.SrcRpcTimeOut.ToString()));
                    break;
                // HTTPS source: the mapper URL path is sent only for the Translator HTTP type.
                // SrcUseMostRecent is sent as lower-case true/false, and Milestone is sent
                // whatever its value.
                case FromChannelType.FromHTTPS:
                    options.Add(new KeyValuePair<string, string>("SrcFromHttpType", HttpTypeUtil.GetValue(source.FromHTTPS.SrcFromHttpType)));
                    if (source.FromHTTPS.SrcFromHttpType == HttpType.Translator)
                    {
                        options.Add(new KeyValuePair<string, string>("SrcMapperUrlPath", source.FromHTTPS.SrcMapperUrlPath));
                    }
                    options.Add(new KeyValuePair<string, string>("SrcUseMostRecent", source.FromHTTPS.SrcUseMostRecent.ToString().ToLower()));
                    options.Add(new KeyValuePair<string, string>("Milestone", source.FromHTTPS.Milestone));
                    break;
                // Channel-to-channel source: one key per upstream channel id, so ids x and y give
                // use_channel_x=true and use_channel_y=true. An empty id list sends nothing.
                case FromChannelType.FromChannel:
                    foreach (string channelId in source.FromChannel.ChannelIds)
                    {
                        options.Add(new KeyValuePair<string, string>(string.Format("use_channel_{0}", channelId), "true"));
                    }
                    break;
                // A translator source has no options here; SetChannels inserts its code after the
                // channel exists.
                case FromChannelType.FromTranslator:
                    break;
            }

            return options;
        }

        /// <summary>
        /// Destination counterpart of GetSourceOptions, using Dst-prefixed keys in most places. An
        /// enabled toggle is sent with its dependent settings and a disabled one is left out, apart
        /// from the flags each case always sends as on/off.
        /// </summary>
        private static List<KeyValuePair<string, string>> GetDestinationOptions(ChannelDestination destination)
        {
            List<KeyValuePair<string, string>> options = new List<KeyValuePair<string, string>>();

            switch (destination.ToType)
            {
                // A translator destination sends only its most-recent flag as on/off; SetChannels
                // inserts the code later.
                case ToChannelType.ToTranslator:
                    options.Add(new KeyValuePair<string, string>("DstUseMostRecent", destination.ToTranslator.DstUseMostRecent ? "on" : "off"));
                    break;
                // Database destination: the retry-on-non-fatal keys appear only when that retry is
                // enabled. Reconnect keys follow the Yes_Unlimited / Yes_With_Limit / other split
                // used for the file source.
                case ToChannelType.ToDatabase:
                    options.Add(new KeyValuePair<string, string>("DstDatabaseApi", DatabaseAPIUtil.GetValue(destination.ToDatabase.DstDatabaseApi)));
                    options.Add(new KeyValuePair<string, string>("DstDataSource", destination.ToDatabase.DstDataSource));
                    options.Add(new KeyValuePair<string, string>("DstDatabaseUserName", destination.ToDatabase.DstDatabaseUserName));
                    options.Add(new KeyValuePair<string, string>("DstDatabasePassword", destination.ToDatabase.DstDatabasePassword));
                    if (destination.ToDatabase.DstRetryNonFatal)
                    {
                        options.Add(new KeyValuePair<string, string>("DstRetryNonFatal", destination.ToDatabase.DstRetryNonFatal ? "on" : "off"));
                        options.Add(new KeyValuePair<string, string>("DstRetryNonFatalPattern", destination.ToDatabase.DstRetryNonFatalPattern));
                        options.Add(new KeyValuePair<string, string>("DstRetryNonFatalLimit", destination.ToDatabase.DstRetryNonFatalLimit.ToString()));
                        options.Add(new KeyValuePair<string, string>("DstRetryNonFatalDelay", destination.ToDatabase.DstRetryNonFatalDelay.ToString()));
                    }
                    options.Add(new KeyValuePair<string, string>("DstActionOnDbError", ActionOnDbErrorTypeUtil.GetValue(destination.ToDatabase.DstActionOnDbError)));
                    options.Add(new KeyValuePair<string, string>("DstParserVmdPath", destination.ToDatabase.DstParserVmdPath));
                    options.Add(new KeyValuePair<string, string>("DstActionOnParseError", ActionOnParseErrorTypeUtil.GetValue(destination.ToDatabase.DstActionOnParseError)));
                    options.Add(new KeyValuePair<string, string>("DstInsertSorted", DataInsertionOrderTypeUtil.GetValue(destination.ToDatabase.DstInsertSorted)));
                    options.Add(new KeyValuePair<string, string>("DstMaxReconnectsChoiceBox", MaxReconnectsTypeUtil.GetValue(destination.ToDatabase.DstMaxReconnectsChoiceBox)));
                    if (destination.ToDatabase.DstMaxReconnectsChoiceBox != MaxReconnectsType.Yes_Unlimited)
                    {
                        if (destination.ToDatabase.DstMaxReconnectsChoiceBox == MaxReconnectsType.Yes_With_Limit)
                        {
                            options.Add(new KeyValuePair<string, string>("DstMaxReconnects", destination.ToDatabase.DstMaxReconnects.ToString()));
                        }
                        options.Add(new KeyValuePair<string, string>("DstReconnectInterval", destination.ToDatabase.DstReconnectInterval.ToString()));
                    }
                    break;
                // LLP client: host, port, encoding, delimiter style, persistence choice and
                // reconnect choice are always sent. Escaping, waiting for acks and SSL add keys
                // only when enabled.
                case ToChannelType.LLPClient:
                    options.Add(new KeyValuePair<string, string>("DstHostAddress", destination.LLPClient.DstHostAddress));
                    options.Add(new KeyValuePair<string, string>("DstHostPort", destination.LLPClient.DstHostPort.ToString()));
                    options.Add(new KeyValuePair<string, string>("DstEncoding", FileEncodingTypeUtil.GetValue(destination.LLPClient.DstEncoding)));
                    if (destination.LLPClient.DstEscape)
                    {
                        options.Add(new KeyValuePair<string, string>("DstEscape", destination.LLPClient.DstEscape ? "on" : "off"));
                        options.Add(new KeyValuePair<string, string>("DstEscapeMethod", EscapeCharacterMethodTypeUtil.GetValue(destination.LLPClient.DstEscapeMethod)));
                        if (destination.LLPClient.DstEscapeMethod == EscapeCharacterMethodType.Specific)
                        {
                            options.Add(new KeyValuePair<string, string>("DstEscapeChar", destination.LLPClient.DstEscapeChar));
                        }
                    }
                    options.Add(new KeyValuePair<string, string>("DstLlpNormal", LLPDelimiterTypeUtil.GetValue(destination.LLPClient.DstLlpNormal)));
                    if (destination.LLPClient.DstLlpNormal == LLPDelimiterType.Custom)
                    {
                        options.Add(new KeyValuePair<string, string>("DstLlpStart", destination.LLPClient.DstLlpStart));
                        options.Add(new KeyValuePair<string, string>("DstLlpEnd", destination.LLPClient.DstLlpEnd));
                    }
                    // Every acknowledgement key sits under DstWaitForAck: timeout, verification
                    // type, both retry flags as on/off, and error handling. The ack VMD path is
                    // left out only for AnyAckMessage verification.
                    if (destination.LLPClient.DstWaitForAck)
                    {
                        options.Add(new KeyValuePair<string, string>("DstWaitForAck", destination.LLPClient.DstWaitForAck ? "on" : "off"));
                        options.Add(new KeyValuePair<string, string>("DstAckTimeout", destination.LLPClient.DstAckTimeout.ToString()));
                        options.Add(new KeyValuePair<string, string>("DstAckVerificationType", AckVerificationTypeUtil.GetValue(destination.LLPClient.DstAckVerificationType)));
                        if (destination.LLPClient.DstAckVerificationType != AckVerificationType.AnyAckMessage)
                        {
                            options.Add(new KeyValuePair<string, string>("DstAckVmdPath", destination.LLPClient.DstAckVmdPath));
                        }
                        options.Add(new KeyValuePair<string, string>("DstRetryOnAckTimeout", destination.LLPClient.DstRetryOnAckTimeout ? "on" : "off"));
                        options.Add(new KeyValuePair<string, string>("DstRetryOnAckVerificationFailed", destination.LLPClient.DstRetryOnAckVerificationFailed ? "on" : "off"));
                        // Retry settings are sent when either retry flag is on. The retry count is
                        // sent only for the Specific retry type, and the reconnect interval only
                        // when disconnecting between retries.
                        if (destination.LLPClient.DstRetryOnAckTimeout || destination.LLPClient.DstRetryOnAckVerificationFailed)
                        {
                            options.Add(new KeyValuePair<string, string>("DstUnlimitedNumberOfRetries", RetryTypeUtil.GetValue(destination.LLPClient.DstUnlimitedNumberOfRetries)));
                            if (destination.LLPClient.DstUnlimitedNumberOfRetries == RetryType.Specific)
                            {
                                options.Add(new KeyValuePair<string, string>("DstNumberOfRetries", destination.LLPClient.DstNumberOfRetries.ToString()));
                            }
                            if (destination.LLPClient.DstDisconnectBetweenRetries)
                            {
                                options.Add(new KeyValuePair<string, string>("DstDisconnectBetweenRetries", destination.LLPClient.DstDisconnectBetweenRetries ? "on" : "off"));
                                options.Add(new KeyValuePair<string, string>("DstAckReconnectInterval", destination.LLPClient.DstAckReconnectInterval.ToString()));
                            }
                        }
                        options.Add(new KeyValuePair<string, string>("DstAckErrorHandling", AckErrorHandlingTypeUtil.GetValue(destination.LLPClient.DstAckErrorHandling)));
                    }
                    options.Add(new KeyValuePair<string, string>("DstPersistentConnectionChoiceBox", PersistentConnectionTypeUtil.GetValue(destination.LLPClient.DstPersistentConnectionChoiceBox)));
                    // A connection timeout is sent only for the NoDisconnectTimeout persistence
                    // choice.
                    if (destination.LLPClient.DstPersistentConnectionChoiceBox == PersistentConnectionType.NoDisconnectTimeout)
                    {
                        options.Add(new KeyValuePair<string, string>("DstConnectionTimeout", destination.LLPClient.DstConnectionTimeout.ToString()));
                    }
                    options.Add(new KeyValuePair<string, string>("DstMaxReconnectsChoiceBox", MaxReconnectsTypeUtil.GetValue(destination.LLPClient.DstMaxReconnectsChoiceBox)));
                    // Yes_Unlimited sends neither count nor interval, Yes_With_Limit sends both,
                    // and any other choice sends only the lost-connection reconnect interval.
                    if (destination.LLPClient.DstMaxReconnectsChoiceBox != MaxReconnectsType.Yes_Unlimited)
                    {
                        if (destination.LLPClient.DstMaxReconnectsChoiceBox == MaxReconnectsType.Yes_With_Limit)
                        {
                            options.Add(new KeyValuePair<string, string>("DstMaxReconnects", destination.LLPClient.DstMaxReconnects.ToString()));
                        }
                        options.Add(new KeyValuePair<string, string>("DstConnectionLostReconnectInterval", destination.LLPClient.DstConnectionLostReconnectInterval.ToString()));
                    }
                    if (destination.LLPClient.DstUseSsl)
                    {
                        options.Add(new KeyValuePair<string, string>("DstUseSsl", destination.LLPClient.DstUseSsl ? "on" : "off"));
                        options.Add(new KeyValuePair<string, string>("DstSslCertificateKeyFile", destination.LLPClient.DstSslCertificateKeyFile));
                        options.Add(new KeyValuePair<string, string>("DstSslPrivateKeyFile", destination.LLPClient.DstSslPrivateKeyFile));
                        if (destination.LLPClient.DstSslVerifyPeer)
                        {
                            options.Add(new KeyValuePair<string, string>("DstSslVerifyPeer", destination.LLPClient.DstSslVerifyPeer ? "on" : "off"));
                            options.Add(new KeyValuePair<string, string>("DstSslCertificateAuthorityFile", destination.LLPClient.DstSslCertificateAuthorityFile));
                        }
                    }
                    break;
                // File destination: the output directory and the single/separate-file choice are
                // always sent, followed by the keys of the chosen mode.
                case ToChannelType.ToFile:
                    options.Add(new KeyValuePair<string, string>("DstOutputDirectory", destination.ToFile.DstOutputDirectory));
                    options.Add(new KeyValuePair<string, string>("DstWriteToSeparateFile", MessageDestinationTypeUtil.GetValue(destination.ToFile.DstWriteToSeparateFile)));
                    switch (destination.ToFile.DstWriteToSeparateFile)
                    {
                        case MessageDestinationType.SingleFile:
                            options.Add(new KeyValuePair<string, string>("DstSingleOutputFilename", destination.ToFile.DstSingleOutputFilename));
                            break;
                        // Separate files: the padding width is sent only for PaddedIntegerIndex,
                        // the next index for both integer index types, and the filename mask and
                        // temporary extensions for every id type. IntegerIndex, for example, sends
                        // DstNextFileIndex but not DstCountOfPaddedDigit.
                        case MessageDestinationType.SeparateFiles:
                            options.Add(new KeyValuePair<string, string>("DstFileIdType", FileIDTypeUtil.GetValue(destination.ToFile.DstFileIdType)));
                            if (destination.ToFile.DstFileIdType == FileIDType.PaddedIntegerIndex)
                            {
                                options.Add(new KeyValuePair<string, string>("DstCountOfPaddedDigit", destination.ToFile.DstCountOfPaddedDigit.ToString()));
                            }
                            if (destination.ToFile.DstFileIdType == FileIDType.IntegerIndex || destination.ToFile.DstFileIdType == FileIDType.PaddedIntegerIndex)
                            {
                                options.Add(new KeyValuePair<string, string>("DstNextFileIndex", destination.ToFile.DstNextFileIndex.ToString()));
                            }
                            options.Add(new KeyValuePair<string, string>("DstOutputFilenameMask", destination.ToFile.DstOutputFilenameMask));
                            options.Add(new KeyValuePair<string, string>("DstTemporaryFileExtensions", destination.ToFile.DstTemporaryFileExtensions));
                            break;
                    }
                    options.Add(new KeyValuePair<string, string>("DstEncoding", FileEncodingTypeUtil.GetValue(destination.ToFile.DstEncoding)));
                    if (destination.ToFile.DstEscape)
                    {
                        options.Add(new KeyValuePair<string, string>("DstEscape", destination.ToFile.DstEscape ? "on" : "off"));
                        options.Add(new KeyValuePair<string, string>("DstEscapeMethod", EscapeCharacterMethodTypeUtil.GetValue(destination.ToFile.DstEscapeMethod)));
                        if (destination.ToFile.DstEscapeMethod == EscapeCharacterMethodType.Specific)
                        {
                            options.Add(new KeyValuePair<string, string>("DstEscapeChar", destination.ToFile.DstEscapeChar));
                        }
                    }

                    // FTP upload keys are sent only when DstUseFtp is on. The password is left
                    // out, and the key files are sent, only for SFTP with key authentication. SSL
                    // key files and peer verification are sent only for FTPS. The host fingerprint
                    // depends on its own flag alone.
                    if (destination.ToFile.DstUseFtp)
                    {
                        options.Add(new KeyValuePair<string, string>("DstUseFtp", destination.ToFile.DstUseFtp ? "on" : "off"));
                        options.Add(new KeyValuePair<string, string>("DstFtpProtocol", FTPProtocolTypeUtil.GetValue(destination.ToFile.DstFtpProtocol)));
                        if (destination.ToFile.DstFtpProtocol == FTPProtocolType.SFTP)
                        {
                            options.Add(new KeyValuePair<string, string>("DstFtpSecureShellPasswordAuthentication", AuthenticationTypeUtil.GetValue(destination.ToFile.DstFtpSecureShellPasswordAuthentication)));
                        }
                        options.Add(new KeyValuePair<string, string>("DstFtpServer", destination.ToFile.DstFtpServer));
                        options.Add(new KeyValuePair<string, string>("DstFtpPort", destination.ToFile.DstFtpPort.ToString()));
                        options.Add(new KeyValuePair<string, string>("DstFtpUsername", destination.ToFile.DstFtpUsername));
                        if (destination.ToFile.DstFtpProtocol != FTPProtocolType.SFTP || destination.ToFile.DstFtpSecureShellPasswordAuthentication != AuthenticationType.PrivatePublicKey)
                        {
                            options.Add(new KeyValuePair<string, string>("DstFtpPassword", destination.ToFile.DstFtpPassword));
                        }
                        options.Add(new KeyValuePair<string, string>("DstFtpPath", destination.ToFile.DstFtpPath));
                        if (destination.ToFile.DstFtpSecureShellVerifyHostFingerprint)
                        {
                            options.Add(new KeyValuePair<string, string>("DstFtpSecureShellVerifyHostFingerprint", destination.ToFile.DstFtpSecureShellVerifyHostFingerprint ? "on" : "off"));
                            options.Add(new KeyValuePair<string, string>("DstFtpSecureShellHostFingerprint", destination.ToFile.DstFtpSecureShellHostFingerprint));
                        }

                        if (destination.ToFile.DstFtpProtocol == FTPProtocolType.FTPS)
                        {
                            options.Add(new KeyValuePair<string, string>("DstFtpSslCertificateKeyFile", destination.ToFile.DstFtpSslCertificateKeyFile));
                            options.Add(new KeyValuePair<string, string>("DstFtpSslPrivateKeyFile", destination.ToFile.DstFtpSslPrivateKeyFile));
                        }

                        if (destination.ToFile.DstFtpProtocol == FTPProtocolType.FTPS && destination.ToFile.DstFtpSslVerifyPeer)
                        {
                            options.Add(new KeyValuePair<string, string>("DstFtpSslVerifyPeer", destination.ToFile.DstFtpSslVerifyPeer ? "on" : "off"));
                            options.Add(new KeyValuePair<string, string>("DstFtpSslCertificateAuthorityFile", destination.ToFile.DstFtpSslCertificateAuthorityFile));
                        }

                        if (destination.ToFile.DstFtpProtocol == FTPProtocolType.SFTP && destination.ToFile.DstFtpSecureShellPasswordAuthentication == AuthenticationType.PrivatePublicKey)
                        {
                            options.Add(new KeyValuePair<string, string>("DstFtpSecureShellPrivateKeyFile", destination.ToFile.DstFtpSecureShellPrivateKeyFile));
                            options.Add(new KeyValuePair<string, string>("DstFtpSecureShellPublicKeyFile", destination.ToFile.DstFtpSecureShellPublicKeyFile));
                        }

                        options.Add(new KeyValuePair<string, string>("DstFtpUseRemoteTempFile", destination.ToFile.DstFtpUseRemoteTempFile ? "on" : "off"));
                        // The count is sent only for Yes_With_Limit and the interval for anything
                        // but Yes_Unlimited. This gives the same three-way split as elsewhere,
                        // written as two separate tests.
                        options.Add(new KeyValuePair<string, string>("DstFtpMaxReconnectsChoiceBox", MaxReconnectsTypeUtil.GetValue(destination.ToFile.DstFtpMaxReconnectsChoiceBox)));
                        if (destination.ToFile.DstFtpMaxReconnectsChoiceBox == MaxReconnectsType.Yes_With_Limit)
                        {
                            options.Add(new KeyValuePair<string, string>("DstFtpMaxReconnects", destination.ToFile.DstFtpMaxReconnects.ToString()));
                        }
                        if (destination.ToFile.DstFtpMaxReconnectsChoiceBox != MaxReconnectsType.Yes_Unlimited)
                        {
                            options.Add(new KeyValuePair<string, string>("DstFtpReconnectInterval", destination.ToFile.DstFtpReconnectInterval.ToString()));
                        }
                        options.Add(new KeyValuePair<string, string>("DstKeepLocalFile", destination.ToFile.DstKeepLocalFile ? "on" : "off"));
                        options.Add(new KeyValuePair<string, string>("DstFtpOverride", FTPOverrideTypeUtil.GetValue(destination.ToFile.DstFtpOverride)));
                    }
                    break;
                // Plugin destination: DstAutoRun is sent only when on, together with its
                // executable settings. The RPC timeout is always sent.
                case ToChannelType.ToPlugin:
                    if (destination.ToPlugin.DstAutoRun)
                    {
                        options.Add(new KeyValuePair<string, string>("DstAutoRun", destination.ToPlugin.DstAutoRun ? "on" : "off"));
                        options.Add(new KeyValuePair<string, string>("DstExecutablePath", destination.ToPlugin.DstExecutablePath));
                        options.Add(new KeyValuePair<string, string>("DstUseDefaultWorkingDirectory", WorkingDirectoryTypeUtil.GetValue(destination.ToPlugin.DstUseDefaultWorkingDirectory)));
                        if (destination.ToPlugin.DstUseDefaultWorkingDirectory == WorkingDirectoryType.Alternate)
                        {
                            options.Add(new KeyValuePair<string, string>("DstWorkingDirectory", destination.ToPlugin.DstWorkingDirectory));
                        }
                        options.Add(new KeyValuePair<string, string>("DstProgramParameters", destination.ToPlugin.DstProgramParameters));
                        options.Add(new KeyValuePair<string, string>("DstStartupTimeOut", destination.ToPlugin.DstStartupTimeOut.ToString()));
                        options.Add(new KeyValuePair<string, string>("DstShutdownTimeOut", destination.ToPlugin.DstShutdownTimeOut.ToString()));
                    }
                    options.Add(new KeyValuePair<string, string>("DstRpcTimeOut", destination.ToPlugin.DstRpcTimeOut.ToString()));
                    // Logging keys use unprefixed names (API, Database, Username, Password,
                    // Tablename, CustomFields) and Dest-prefixed reconnect names. They are sent
                    // only when logging is active, and the purge time only when purging is on.
                    if (destination.ToPlugin.LoggingActive)
                    {
                        options.Add(new KeyValuePair<string, string>("LoggingActive", destination.ToPlugin.LoggingActive ? "on" : "off"));
                        options.Add(new KeyValuePair<string, string>("API", DatabaseAPIUtil.GetValue(destination.ToPlugin.API)));
                        options.Add(new KeyValuePair<string, string>("Database", destination.ToPlugin.Database));
                        options.Add(new KeyValuePair<string, string>("Username", destination.ToPlugin.Username));
                        options.Add(new KeyValuePair<string, string>("Password", destination.ToPlugin.Password));
                        options.Add(new KeyValuePair<string, string>("Tablename", destination.ToPlugin.Tablename));
                        if (destination.ToPlugin.DoPurge)
                        {
                            options.Add(new KeyValuePair<string, string>("DoPurge", destination.ToPlugin.DoPurge ? "on" : "off"));
                            options.Add(new KeyValuePair<string, string>("PurgeTime", destination.ToPlugin.PurgeTime.ToString()));
                        }
                        options.Add(new KeyValuePair<string, string>("CustomFields", destination.ToPlugin.CustomFields));
                        options.Add(new KeyValuePair<string, string>("DestMaxReconnectsChoiceBox", MaxReconnectsTypeUtil.GetValue(destination.ToPlugin.DestMaxReconnectsChoiceBox)));
                        if (destination.ToPlugin.DestMaxReconnectsChoiceBox != MaxReconnectsType.Yes_Unlimited)
                        {
                            if (destination.ToPlugin.DestMaxReconnectsChoiceBox == MaxReconnectsType.Yes_With_Limit)
                            {
                                options.Add(new KeyValuePair<string, string>("DestMaxReconnects", destination.ToPlugin.DestMaxReconnects.ToString()));
                            }
                            options.Add(new KeyValuePair<string, string>("DestReconnectInterval", destination.ToPlugin.DestReconnectInterval.ToString()));
                        }
                    }
                    break;
                // HTTPS destination: host, port, remote channel name, timeout and both SSL file
                // paths are always sent. Peer verification and its CA file are sent only when
                // verification is on.
                case ToChannelType.ToHTTPS:
                    options.Add(new KeyValuePair<string, string>("DstRemoteHost", destination.ToHTTPS.DstRemoteHost));
                    options.Add(new KeyValuePair<string, string>("DstRemotePort", destination.ToHTTPS.DstRemotePort.ToString()));
                    options.Add(new KeyValuePair<string, string>("DstRemoteChannelName", destination.ToHTTPS.DstRemoteChannelName));
                    options.Add(new KeyValuePair<string, string>("DstHttpTimeout", destination.ToHTTPS.DstHttpTimeout.ToString()));
                    options.Add(new KeyValuePair<string, string>("DstSslCertificateKeyFile", destination.ToHTTPS.DstSslCertificateKeyFile));
                    options.Add(new KeyValuePair<string, string>("DstSslPrivateKeyFile", destination.ToHTTPS.DstSslPrivateKeyFile));
                    if (destination.ToHTTPS.DstSslVerifyPeer)
                    {
                        options.Add(new KeyValuePair<string, string>("DstSslVerifyPeer", destination.ToHTTPS.DstSslVerifyPeer ? "on" : "off"));
                        options.Add(new KeyValuePair<string, string>("DstSslCertificateAuthorityFile", destination.ToHTTPS.DstSslCertificateAuthorityFile));
                    }
                    break;
                // One use_to_channel_{id}=true pair per target channel id.
                case ToChannelType.ToChannel:
                    foreach (string toChannelId in destination.ToChannel.ChannelIds)
                    {
                        options.Add(new KeyValuePair<string, string>(string.Format("use_to_channel_{0}", toChannelId), "true"));
                    }
                    break;
            }

            return options;
        }

        /// <summary>
        /// Builds a channel source from a diagram item. IguanaApiUtil.GetFromChannelType maps the
        /// item type to a source kind, and only the few settings a diagram item holds are copied;
        /// every other setting keeps the value set by new ChannelSource(). SetChannels later turns
        /// the result into options through GetSourceOptions.
        /// </summary>
        private ChannelSource GetChannelSource(BaseDataflowSegmentItem sourceDataflowSegmentItem)
        {
            ChannelSource channelSource = new ChannelSource();
            channelSource.FromType = IguanaApiUtil.GetFromChannelType(sourceDataflowSegmentItem.Type);
            switch (channelSource.FromType)
            {
                case FromChannelType.LLPListener:
                    // The port text is parsed with FormatUtil.TryParseInt, with 8888 passed as its
                    // second argument for the listener. The destination-side port parses below
                    // pass no such value.
                    channelSource.LLPListener.SrcPort = FormatUtil.TryParseInt(sourceDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.Port), 8888);
                    break;
                case FromChannelType.FromDatabase:
                    channelSource.FromDatabase.SrcDatabaseApi = IguanaApiUtil.GetDatabaseApi(sourceDataflowSegmentItem.GetProperty<BaseDatabaseType>(BaseDataflowSegmentItemPropertyType.DatabaseProtocol));
                    channelSource.FromDatabase.SrcDataSource = sourceDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.ServiceName);
                    channelSource.FromDatabase.SrcDatabaseUserName = sourceDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.UserName);
                    // The database password comes from the item's Security property and the
                    // generator VMD path from its Location property.
                    channelSource.FromDatabase.SrcDatabasePassword = sourceDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.Security);
                    channelSource.FromDatabase.SrcGeneratorVmdPath = sourceDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.Location);
                    break;
                case FromChannelType.FromFile:
                    channelSource.FromFile.SrcDirectory = sourceDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.Directory);
                    string extension = sourceDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.FileExtension);
                    // Wildcard and dot prefixes are stripped here as well, so '*.txt' is stored as
                    // 'txt'; a null or empty extension is stored unchanged. GetSourceOptions trims
                    // again, which leaves an already trimmed value as it is.
                    channelSource.FromFile.SrcExtension = !string.IsNullOrEmpty(extension) ? extension.TrimStart('*', '.') : extension;
                    break;
                case FromChannelType.FromPlugin:
                    channelSource.FromPlugin.SrcExecutablePath = sourceDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.Location);
                    channelSource.FromPlugin.SrcProgramParameters = sourceDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.Parameter);
                    break;
                case FromChannelType.FromHTTPS:
                    channelSource.FromHTTPS.SrcMapperUrlPath = sourceDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.ServiceName);
                    break;
                // Channel and translator sources copy nothing from the diagram item.
                case FromChannelType.FromChannel:
                    break;
                case FromChannelType.FromTranslator:
                    break;
            }
            return channelSource;
        }

        /// <summary>
        /// Destination counterpart of GetChannelSource. IguanaApiUtil.GetToChannelType picks the
        /// destination kind, and only the settings the diagram holds (host, port, paths,
        /// credentials, file name) are copied; everything else keeps the ChannelDestination
        /// defaults.
        /// </summary>
        private ChannelDestination GetChannelDestination(BaseDataflowSegmentItem destinationDataflowSegmentItem)
        {
            ChannelDestination channelDestination = new ChannelDestination();
            channelDestination.ToType = IguanaApiUtil.GetToChannelType(destinationDataflowSegmentItem.Type);
            switch (channelDestination.ToType)
            {
                case ToChannelType.ToDatabase:
                    channelDestination.ToDatabase.DstDatabaseApi = IguanaApiUtil.GetDatabaseApi(destinationDataflowSegmentItem.GetProperty<BaseDatabaseType>(BaseDataflowSegmentItemPropertyType.DatabaseProtocol));
                    channelDestination.ToDatabase.DstDataSource = destinationDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.ServiceName);
                    channelDestination.ToDatabase.DstDatabaseUserName = destinationDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.UserName);
                    channelDestination.ToDatabase.DstDatabasePassword = destinationDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.Security);
                    channelDestination.ToDatabase.DstParserVmdPath = destinationDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.Location);
                    break;
                case ToChannelType.LLPClient:
                    channelDestination.LLPClient.DstHostAddress = destinationDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.Host);
                    channelDestination.LLPClient.DstHostPort = FormatUtil.TryParseInt(destinationDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.Port));
                    break;
                case ToChannelType.ToFile:
                    channelDestination.ToFile.DstOutputDirectory = destinationDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.Directory);
                    // The item's file name becomes the single-output filename. Whether
                    // GetDestinationOptions sends it depends on DstWriteToSeparateFile, which
                    // keeps its default here.
                    channelDestination.ToFile.DstSingleOutputFilename = destinationDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.FileName);
                    break;
                case ToChannelType.ToPlugin:
                    channelDestination.ToPlugin.DstExecutablePath = destinationDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.Location);
                    channelDestination.ToPlugin.DstProgramParameters = destinationDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.Parameter);
                    break;
                case ToChannelType.ToHTTPS:
                    // An HTTPS destination takes host, port and remote channel from the item, and
                    // the certificate and key paths from its CertFilePath and KeyFilePath
                    // properties.
                    channelDestination.ToHTTPS.DstRemoteHost = destinationDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.Host);
                    channelDestination.ToHTTPS.DstRemotePort = FormatUtil.TryParseInt(destinationDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.Port));
                    channelDestination.ToHTTPS.DstRemoteChannelName = destinationDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.ChannelName);
                    channelDestination.ToHTTPS.DstSslCertificateKeyFile = destinationDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.CertFilePath);
                    channelDestination.ToHTTPS.DstSslPrivateKeyFile = destinationDataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.KeyFilePath);
                    break;
                case ToChannelType.ToTranslator:
                case ToChannelType.ToChannel:
                    break;
            }
            return channelDestination;
        }

        #endregion

        #region IDiagramImporterConnector

        /// <summary>
        /// Reads the server's channels and builds a new diagram from them. The diagram has one item
        /// for the integration engine, plus a source system item, a destination system item and a
        /// two-segment dataflow (source endpoint → engine → destination endpoint) for each channel.
        /// Each created item is also returned in insertDiagramItems, tagged Child, Source or
        /// Destination. If any connection setting is missing, the diagram is null and the insert
        /// list is empty.
        /// </summary>
        public override DiagramImporterResult GetDiagram(DiagramImporterParam param)
        {
            try
            {
                BaseDiagram diagram = null;
                List<BaseInsertDiagramItem> insertDiagramItems = new List<BaseInsertDiagramItem>();

                if (param != null && param.DataAccessConnection != null)
                {
                    DataAccessConnectionInformationModel dataAccessConnectionInformation = new DataAccessConnectionInformationModel(param.DataAccessConnection);
                    string url = dataAccessConnectionInformation.Url;
                    string username = dataAccessConnectionInformation.Username;
                    string password = dataAccessConnectionInformation.Password;
                    if (!string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
                    {
                        // The import source records which connection the diagram came from. Each
                        // created item and segment stores its Id in ImportContext.ImportSourceId.
                        diagram = new BaseDiagram {RootItem = new BaseDiagramItem()};
                        BaseDiagramImportSource diagramImportSource = new BaseDiagramImportSource(param.DataAccessConnection);
                        diagram.ImportSourceManager.AddImportSource(diagramImportSource);

                        if (!url.Contains("http://") && !url.Contains("https://"))
                        {
                            url = string.Format("http://{0}", url);
                        }
                        
                        // The engine icon is registered under a fixed Id so that the engine item
                        // can refer to it through IconId.
                        BaseDiagramItemIcon mirthConnectIcon = new BaseDiagramItemIcon(ResourceUtil.GetResource(Resource.ResourceManager, "lblConnectorName"), UI.Properties.Resource.Iguana) { Id = "3A5BBF71-1D4D-409e-BBF8-D3A79AF9B6D8" };
                        diagram.IconManager.AddIcon(mirthConnectIcon);

                        // The engine item's Uid uses the connection Id with empty channel and
                        // suffix parts. The item is placed at insert index 0 in the
                        // IntegrationEngine position and takes its IP address from the
                        // connection's Server value.
                        DiagramItemUid integrationEngineDiagramItemUid = new DiagramItemUid(dataAccessConnectionInformation.Id, string.Empty, string.Empty);
                        BaseDiagramItem integrationEngineDiagramItem = new BaseDiagramItem(dataAccessConnectionInformation.Name, dataAccessConnectionInformation.Name)
                        {
                            Uid = integrationEngineDiagramItemUid.GetUid(),
                            IconId = mirthConnectIcon.Id,
                            Location = DiagramItemUtil.GetDiagramItemInsertLocation(0, InsertDiagramItemType.IntegrationEngine),
                            ImportContext = { ImportSourceId = diagramImportSource.Id },
                            IpAddress = dataAccessConnectionInformation.Server,
                            Vendor = Vendor
                        };
                        diagram.RootItem.AddItem(integrationEngineDiagramItem);
                        insertDiagramItems.Add(new BaseInsertDiagramItem(integrationEngineDiagramItem, BaseInsertDiagramItemType.Child));

                        // Template for the engine-side segment items. Each dataflow copies it
                        // twice, as the input of its first segment and as the output of its
                        // second, and then overrides the copy's Type.
                        BaseDataflowSegmentItem integrationEngineDataflowSegmentItem = new BaseDataflowSegmentItem(integrationEngineDiagramItem.Id, BaseDataflowSegmentItemType.MirthConnect);

                        DashboardData dashboardData = IguanaApiUtil.GetDashboardData(url, username, password);
                        // Separate running indexes place source items in the SystemA position and
                        // destination items in the SystemB position. An index advances only when a
                        // new item is created, so the third new source item goes to SystemA index
                        // 2.
                        int sourceLocationIndex = 0;
                        int destinationLocationIndex = 0;
                        if (dashboardData != null && dashboardData.Channels != null)
                        {
                            foreach (ChannelDefinition channelDefinition in dashboardData.Channels)
                            {
                                // The raw source and destination definitions are turned into
                                // streams and stored as each system item's import content.
                                Stream sourceStream = StreamUtil.GetStream(channelDefinition.Source);
                                Stream destinationStream = StreamUtil.GetStream(channelDefinition.Destination);

                                // Suffix 1 marks the source side and 2 the destination side of a
                                // channel in every Uid below. The lookup by Uid before creation
                                // means an item already present under that Uid is reused and not
                                // added again.
                                DiagramItemUid sourceDiagramItemUid = new DiagramItemUid(dataAccessConnectionInformation.Id, channelDefinition.Guid, "1");
                                // The display name comes from a resource format string with the
                                // channel name as its argument.
                                string sourceName = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGetDiagram_SourceName"), channelDefinition.Name);

                                BaseDiagramItem sourceDiagramItem = diagram.RootItem.GetDiagramItemByUid(sourceDiagramItemUid.GetUid());
                                if (sourceDiagramItem == null)
                                {
                                    sourceDiagramItem = new BaseDiagramItem(sourceName, sourceName)
                                    {
                                        Uid = sourceDiagramItemUid.GetUid(),
                                        IconId = BaseDiagramItemIcon.HL7System.Id,
                                        Location = DiagramItemUtil.GetDiagramItemInsertLocation(sourceLocationIndex++, InsertDiagramItemType.SystemA)
                                    };
                                    sourceDiagramItem.ImportContext.ImportSourceId = diagramImportSource.Id;
                                    sourceDiagramItem.ImportContext.SetContent(sourceStream);
                                    diagram.RootItem.AddItem(sourceDiagramItem);
                                    insertDiagramItems.Add(new BaseInsertDiagramItem(sourceDiagramItem, BaseInsertDiagramItemType.Source));
                                }

                                DataflowSegmentItemUid sourceDataflowSegmentItemUid = new DataflowSegmentItemUid(dataAccessConnectionInformation.Id, channelDefinition.Guid, "1", "1");
                                // The source kind is parsed from the definition's Source.Name,
                                // with LLPListener passed as EnumUtil.TryParse's second argument;
                                // the destination parse below passes ToTranslator.
                                BaseDataflowSegmentItemType sourceDataflowSegmentItemType = IguanaApiUtil.GetEndPointType(EnumUtil.TryParse(channelDefinition.Source.Name, FromChannelType.LLPListener));
                                BaseDataflowSegmentItem sourceEndPoint = new BaseDataflowSegmentItem(sourceDiagramItem.Id, sourceDataflowSegmentItemType) { Uid = sourceDataflowSegmentItemUid.GetUid() };

                                DiagramItemUid destinationDiagramItemUid = new DiagramItemUid(dataAccessConnectionInformation.Id, channelDefinition.Guid, "2");
                                string destinationName = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGetDiagram_DestinationName"), channelDefinition.Name);

                                BaseDiagramItem destinationDiagramItem = diagram.RootItem.GetDiagramItemByUid(destinationDiagramItemUid.GetUid());
                                if (destinationDiagramItem == null)
                                {
                                    destinationDiagramItem = new BaseDiagramItem(destinationName, destinationName)
                                    {
                                        Uid = destinationDiagramItemUid.GetUid(),
                                        IconId = BaseDiagramItemIcon.HL7System.Id,
                                        Location = DiagramItemUtil.GetDiagramItemInsertLocation(destinationLocationIndex++, InsertDiagramItemType.SystemB)
                                    };
                                    destinationDiagramItem.ImportContext.ImportSourceId = diagramImportSource.Id;
                                    destinationDiagramItem.ImportContext.SetContent(destinationStream);
                                    diagram.RootItem.AddItem(destinationDiagramItem);
                                    insertDiagramItems.Add(new BaseInsertDiagramItem(destinationDiagramItem, BaseInsertDiagramItemType.Destination));
                                }

                                DataflowSegmentItemUid destinationDataflowSegmentItemUid = new DataflowSegmentItemUid(dataAccessConnectionInformation.Id, channelDefinition.Guid, "2", "2");
                                BaseDataflowSegmentItemType destinationDataflowSegmentItemType = IguanaApiUtil.GetEndPointType(EnumUtil.TryParse(channelDefinition.Destination.Name, ToChannelType.ToTranslator));
                                BaseDataflowSegmentItem destinationEndPoint = new BaseDataflowSegmentItem(destinationDiagramItem.Id, destinationDataflowSegmentItemType) { Uid = destinationDataflowSegmentItemUid.GetUid() };

                                DataflowUid dataflowUid = new DataflowUid(dataAccessConnectionInformation.Id, channelDefinition.Guid);
                                string dataflowName = channelDefinition.Name;
                                // The dataflow takes the channel name, and its Uid combines the
                                // connection Id and the channel GUID.
                                BaseDataflow dataflow = new BaseDataflow(dataflowName, dataflowName)
                                {
                                    Uid = dataflowUid.GetUid()
                                };

                                DataflowSegmentUid firstDataflowSegmentUid = new DataflowSegmentUid(dataAccessConnectionInformation.Id, channelDefinition.Guid, "1");

                                // First segment: the source endpoint, then an engine item given
                                // the source endpoint's type. Item suffixes pair up as source
                                // endpoint 1,1 → engine input 1,2 and engine output 2,1 →
                                // destination endpoint 2,2.
                                DataflowSegmentItemUid firstDataflowSegmentInputDataflowSegmentItemUid = new DataflowSegmentItemUid(dataAccessConnectionInformation.Id, channelDefinition.Guid, "1", "2");
                                BaseDataflowSegmentItem firstDataflowSegmentInputDataflowSegmentItem = new BaseDataflowSegmentItem(integrationEngineDataflowSegmentItem) { Uid = firstDataflowSegmentInputDataflowSegmentItemUid.GetUid() };
                                firstDataflowSegmentInputDataflowSegmentItem.Type = sourceEndPoint.Type;
                                BaseDataflowSegment firstDataflowSegment = new BaseDataflowSegment(sourceEndPoint, firstDataflowSegmentInputDataflowSegmentItem) { Uid = firstDataflowSegmentUid.GetUid() };
                                firstDataflowSegment.ImportContext.ImportSourceId = diagramImportSource.Id;
                                

                                DataflowSegmentUid secondDataflowSegmentUid = new DataflowSegmentUid(dataAccessConnectionInformation.Id, channelDefinition.Guid, "2");

                                DataflowSegmentItemUid secondDataflowSegmentOutputDataflowSegmentItemUid = new DataflowSegmentItemUid(dataAccessConnectionInformation.Id, channelDefinition.Guid, "2", "1");
                                BaseDataflowSegmentItem secondDataflowSegmentOutputDataflowSegmentItem = new BaseDataflowSegmentItem(integrationEngineDataflowSegmentItem) { Uid = secondDataflowSegmentOutputDataflowSegmentItemUid.GetUid() };
                                secondDataflowSegmentOutputDataflowSegmentItem.Type = destinationEndPoint.Type;
                                // Second segment: an engine item given the destination endpoint's
                                // type, then the destination endpoint.
                                BaseDataflowSegment secondDataflowSegment = new BaseDataflowSegment(secondDataflowSegmentOutputDataflowSegmentItem, destinationEndPoint) { Uid = secondDataflowSegmentUid.GetUid() };
                                secondDataflowSegment.ImportContext.ImportSourceId = diagramImportSource.Id;

                                // Segments are added in flow order. SetDiagram reads the channel
                                // source from Segments[0] and the destination from the last
                                // segment, so it depends on this order.
                                dataflow.Segments.Add(firstDataflowSegment);
                                dataflow.Segments.Add(secondDataflowSegment);
                                diagram.AddDataflow(dataflow);

                                // Status data is fetched inside a try for each channel. A failing
                                // channel is logged and the loop moves on, while the dataflow
                                // already added for that channel stays in the diagram without
                                // endpoint properties.
                                try
                                {
                                    ChannelStatusData channelStatusData = IguanaApiUtil.GetChannelStatusData(url, username, password, channelDefinition.Guid);
                                    if (channelStatusData != null)
                                    {
                                        // The whole channel definition becomes the import content
                                        // of both segments, and the same stream object is set on
                                        // each.
                                        Stream stream = StreamUtil.GetStream(channelDefinition);
                                        firstDataflowSegment.ImportContext.SetContent(stream);
                                        secondDataflowSegment.ImportContext.SetContent(stream);
                                        // Properties are written to each endpoint and to its
                                        // engine-side mirror item, so both segments carry the same
                                        // endpoint details. The connection's Server value is
                                        // passed as the local address.
                                        SetSourceDataflowSegmentItemProperties(sourceEndPoint, channelStatusData.SourceEndPointStatus, dataAccessConnectionInformation.Server);
                                        SetSourceDataflowSegmentItemProperties(firstDataflowSegmentInputDataflowSegmentItem, channelStatusData.SourceEndPointStatus, dataAccessConnectionInformation.Server);
                                        SetDestinationDataflowSegmentItemProperties(destinationEndPoint, channelStatusData.DestinationEndPointStatus, dataAccessConnectionInformation.Server);
                                        SetDestinationDataflowSegmentItemProperties(secondDataflowSegmentOutputDataflowSegmentItem, channelStatusData.DestinationEndPointStatus, dataAccessConnectionInformation.Server);
                                        // Fills each system item's IP address from its endpoint
                                        // when the item has no address yet.
                                        sourceDiagramItem.SetIpAddressIfEmpty(sourceEndPoint);
                                        destinationDiagramItem.SetIpAddressIfEmpty(destinationEndPoint);
                                    }
                                }
                                catch (Exception exception)
                                {
                                    ConnectorUtil.LogMessage(LogType.Error, "Unable to get Iguana channel status data", exception);
                                }
                            }
                        }
                    }
                }

                return new DiagramImporterResult(diagram, insertDiagramItems);
            }
            catch (IguanaException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new IguanaException(exception.Message, exception, IguanaExceptionType.CannotComplyWithOperation);
            }
        }

        /// <summary>
        /// Lists the server's channels as Channel objects carrying Id, name, source and destination
        /// kinds, groups and mapper GUIDs. A failure reading one channel's status is not caught per
        /// channel, so it ends the whole call through the outer catch. Returns an empty list when
        /// the connection is null or a setting is missing.
        /// </summary>
        public static List<Channel> GetChannels(BaseDataAccessConnection baseDataAccessConnection)
        {
            try
            {
                List<Channel> channels = new List<Channel>();
                
                if (baseDataAccessConnection != null)
                {
                    DataAccessConnectionInformationModel dataAccessConnectionInformation = new DataAccessConnectionInformationModel(baseDataAccessConnection);
                    string url = dataAccessConnectionInformation.Url;
                    string username = dataAccessConnectionInformation.Username;
                    string password = dataAccessConnectionInformation.Password;
                    if (!string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
                    {
                        if (!url.Contains("http://") && !url.Contains("https://"))
                        {
                            url = string.Format("http://{0}", url);
                        }

                        DashboardData dashboardData = IguanaApiUtil.GetDashboardData(url, username, password);
                        if (dashboardData != null && dashboardData.Channels != null)
                        {
                            foreach (ChannelDefinition channelDefinition in dashboardData.Channels)
                            {
                                Channel channel = new Channel();
                                channel.Id = channelDefinition.Guid;
                                channel.Name = channelDefinition.Name;
                                // FromTranslator and ToTranslator are passed as
                                // EnumUtil.TryParse's second argument here, whereas GetDiagram
                                // passes LLPListener for the source.
                                channel.Source.FromType = EnumUtil.TryParse(channelDefinition.Source.Name, FromChannelType.FromTranslator);
                                channel.Destination.ToType = EnumUtil.TryParse(channelDefinition.Destination.Name, ToChannelType.ToTranslator);
                                // GroupList is split on commas without trimming: 'a,b' gives [a,
                                // b] and 'a, b' gives [a, ' b']. A null or empty list gives null,
                                // not an empty list.
                                channel.Groups = !string.IsNullOrEmpty(channelDefinition.GroupList) ? channelDefinition.GroupList.Split(',').ToList() : null;
                                // The channel is added before its status is read; the MapperId
                                // values are then set on the same object.
                                channels.Add(channel);
                                
                                ChannelStatusData channelStatusData = IguanaApiUtil.GetChannelStatusData(url, username, password, channelDefinition.Guid);
                                if (channelStatusData != null)
                                {
                                    channel.Source.MapperId = channelStatusData.SourceEndPointStatus.MapperGuid;
                                    channel.Filter.MapperId = channelStatusData.FilterStatus.MapperGuid;
                                    channel.Destination.MapperId = channelStatusData.DestinationEndPointStatus.MapperGuid;
                                }
                            }
                        }
                    }
                }

                return channels;
            }
            catch (IguanaException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new IguanaException(exception.Message, exception, IguanaExceptionType.CannotComplyWithOperation);
            }
        }

        /// <summary>
        /// Copies one source endpoint's status values onto a diagram segment item, picking the
        /// properties by the endpoint's FromChannelType; any kind not listed leaves the item
        /// untouched. GetDiagram calls it twice per channel, once for the endpoint and once for its
        /// engine-side mirror.
        /// </summary>
        private void SetSourceDataflowSegmentItemProperties(BaseDataflowSegmentItem sourceEndPoint, ChannelEndPointStatus channelEndPointStatus, string localhostIpAddress)
        {
            if (sourceEndPoint != null && channelEndPointStatus != null)
            {
                switch (channelEndPointStatus.FromChannelType)
                {
                    // Translator and HTTPS sources both record the in-process endpoint name as the
                    // channel name.
                    case FromChannelType.FromTranslator:
                        sourceEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.ChannelName, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.InProcessEndPointName));
                        break;
                    case FromChannelType.FromDatabase:
                        // The API text is mapped to the shared database type by
                        // IguanaApiUtil.GetDatabaseType. The database password is not copied.
                        sourceEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.DatabaseProtocol, IguanaApiUtil.GetDatabaseType(channelEndPointStatus.GetProperty(ChannelStatusPropertyType.DatabaseAPI)));
                        sourceEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.ServiceName, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.DataSource));
                        sourceEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.UserName, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.DatabaseUsername));
                        sourceEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Location, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.FullParserVMDPath));
                        break;
                    case FromChannelType.FromFile:
                        sourceEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Directory, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.SourceDirectory));
                        sourceEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.FileExtension, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.ExtensionOfFilesToRead));
                        break;
                    case FromChannelType.FromPlugin:
                        sourceEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Location, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.FullExecutablePath));
                        sourceEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Parameter, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.ExecutableParameters));
                        break;
                    case FromChannelType.FromChannel:
                        sourceEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.ChannelName, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.SourceChannel));
                        break;
                    // The listener's host is set to the connection's Server value, not to a value
                    // from the status data. Port and connection timeout are stored as the status
                    // reports them.
                    case FromChannelType.LLPListener:
                        sourceEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Host, localhostIpAddress);
                        sourceEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Port, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.Port));
                        sourceEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Timeout, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.ConnectionTimeout));
                        break;
                    case FromChannelType.FromHTTPS:
                        sourceEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.ChannelName, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.InProcessEndPointName));
                        sourceEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.ServiceName, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.UrlPath));
                        sourceEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Port, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.Port));
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Destination counterpart: sets item properties chosen by the endpoint's ToChannelType
        /// from its status values; the same item pair is updated as on the source side.
        /// </summary>
        private void SetDestinationDataflowSegmentItemProperties(BaseDataflowSegmentItem destinationEndPoint, ChannelEndPointStatus channelEndPointStatus, string localhostIpAddress)
        {
            if (destinationEndPoint != null && channelEndPointStatus != null)
            {
                switch (channelEndPointStatus.ToChannelType)
                {
                    case ToChannelType.LLPClient:
                        // A localhost host reported by the server is replaced with the
                        // connection's Server address, so the diagram records the engine's own
                        // address and not a loopback value. Any other host is kept as reported.
                        string ipAddress = channelEndPointStatus.GetProperty(ChannelStatusPropertyType.Host);
                        if (NetworkUtil.IsLocalhostIpAddress(ipAddress))
                        {
                            ipAddress = localhostIpAddress;
                        }
                        destinationEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Host, ipAddress);
                        destinationEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Port, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.Port));
                        break;
                    // A channel destination records the SourceChannel status value as its channel
                    // name.
                    case ToChannelType.ToChannel:
                        destinationEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.ChannelName, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.SourceChannel));
                        break;
                    case ToChannelType.ToDatabase:
                        destinationEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.DatabaseProtocol, IguanaApiUtil.GetDatabaseType(channelEndPointStatus.GetProperty(ChannelStatusPropertyType.DatabaseAPI)));
                        destinationEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.ServiceName, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.DataSource));
                        destinationEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.UserName, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.DatabaseUsername));
                        destinationEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Location, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.FullParserVMDPath));
                        break;
                    case ToChannelType.ToFile:
                        destinationEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Directory, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.DestinationDirectory));
                        destinationEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.FileName, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.File));
                        break;
                    case ToChannelType.ToHTTPS:
                        destinationEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Host, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.RemoteHttpsHostName));
                        destinationEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Port, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.RemoteHostPort));
                        destinationEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.ChannelName, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.RemoteChannelName));
                        destinationEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.CertFilePath, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.SSLCertificate));
                        destinationEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.KeyFilePath, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.SSLPrivateKey));
                        break;
                    case ToChannelType.ToPlugin:
                        destinationEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Location, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.FullExecutablePath));
                        destinationEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.Parameter, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.ExecutableParameters));
                        break;
                    case ToChannelType.ToTranslator:
                        destinationEndPoint.SetProperty(BaseDataflowSegmentItemPropertyType.ChannelName, channelEndPointStatus.GetProperty(ChannelStatusPropertyType.InProcessEndPointName));
                        break;
                }
            }
        }

        #endregion

        #region INetworkConnectionConnector

        /// <summary>
        /// Produces one network connection for each channel whose source is an LLP listener. The IP
        /// is the connection's Server value, and the port and timeout come from that listener's
        /// status. Channels of other source kinds, or with no status, are skipped.
        /// </summary>
        public override GetNetworkConnectionsResult GetNetworkConnections(GetNetworkConnectionsParam param)
        {
            try
            {
                GetNetworkConnectionsResult result = new GetNetworkConnectionsResult();

                DataAccessConnectionInformationModel dataAccessConnectionInformation = new DataAccessConnectionInformationModel(param.DataAccessConnection);
                string url = dataAccessConnectionInformation.Url;
                string username = dataAccessConnectionInformation.Username;
                string password = dataAccessConnectionInformation.Password;
                if (!string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
                {
                    if (!url.Contains("http://") && !url.Contains("https://"))
                    {
                        url = string.Format("http://{0}", url);
                    }

                    DashboardData dashboardData = IguanaApiUtil.GetDashboardData(url, username, password);
                    if (dashboardData != null && dashboardData.Channels != null)
                    {
                        foreach (ChannelDefinition channelDefinition in dashboardData.Channels)
                        {
                            ChannelStatusData channelStatusData = IguanaApiUtil.GetChannelStatusData(url, username, password, channelDefinition.Guid);
                            if(channelStatusData != null && channelStatusData.SourceEndPointStatus != null && channelStatusData.SourceEndPointStatus.FromChannelType == FromChannelType.LLPListener)
                            {
                                // The import Uid ties the entry to this connection Id and channel
                                // GUID.
                                NetworkConnectionImportUid networkConnectionImportUid = new NetworkConnectionImportUid(param.DataAccessConnection.Id, channelDefinition.Guid);
                                BaseNetworkConnectionImport baseNetworkConnectionImport = new BaseNetworkConnectionImport(param.DataAccessConnection.Id, networkConnectionImportUid.GetUid());

                                BaseConnectorNetworkConnection networkConnection = new BaseConnectorNetworkConnection();
                                networkConnection.ImportInformation = baseNetworkConnectionImport;
                                networkConnection.Name = channelDefinition.Name;
                                networkConnection.Ip = dataAccessConnectionInformation.Server;
                                networkConnection.Port = FormatUtil.TryParseInt(channelStatusData.SourceEndPointStatus.GetProperty(ChannelStatusPropertyType.Port));
                                // The status timeout is divided by 1000 using integer division:
                                // '30000' gives 30 and '1500' gives 1.
                                networkConnection.Timeout = FormatUtil.TryParseInt(channelStatusData.SourceEndPointStatus.GetProperty(ChannelStatusPropertyType.ConnectionTimeout)) / 1000;
                                result.NetworkConnections.Add(networkConnection);
                            }
                        }
                    }
                }

                return result;
            }
            catch (IguanaException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new IguanaException(exception.Message, exception, IguanaExceptionType.CannotComplyWithOperation);
            }
        }

        #endregion

        #region ISpecificationDefinitionExporterConnector

        /// <summary>
        /// Only SpecificationSource filtering is offered for export.
        /// </summary>
        public override List<BaseSpecificationFilterType> GetExportFilterTypes()
        {
            return new List<BaseSpecificationFilterType> { BaseSpecificationFilterType.SpecificationSource };
        }

        /// <summary>
        /// Writes the specification as an XML .vmd file. A null parameter does nothing, and the
        /// result returned is empty in every case.
        /// </summary>
        public override SpecificationDefinitionExporterResult ExportSpecificationDefinition(SpecificationDefinitionExporterParam param)
        {
            if (param != null)
            {
                ExportSpecificationDefinition(param.FolderPathDestination, param.Name, param.SpecificationDefinition, param.SimpleSpecificationFilter);
            }

            return new SpecificationDefinitionExporterResult();
        }

        /// <summary>
        /// Returns without writing when the destination folder is empty or does not exist, or when
        /// there is no definition. Otherwise it converts the definition, narrowed by the filter,
        /// into an Engine and serialises it; folder 'out' with name 'v2' gives the path
        /// 'out/v2.vmd'.
        /// </summary>
        private void ExportSpecificationDefinition(string folderPathDestination, string name, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            if (!string.IsNullOrEmpty(folderPathDestination) && Directory.Exists(folderPathDestination) && specificationDefinition != null)
            {
                Engine engine = Engine.GetFromSpecificationDefinition(specificationDefinition, simpleSpecificationFilter);
                if (engine != null)
                {
                    XmlUtil.Serialize(string.Format("{0}/{1}.vmd", folderPathDestination, name), engine);
                }
            }
        }

        #endregion

        #region ISpecificationDefinitionImporterConnector

        /// <summary>
        /// Backing field for Import_Finished, which is raised after a file selection has been
        /// imported.
        /// </summary>
        private event EventHandler<SpecificationDefinitionImporterEventArgs> _Import_Finished;
        public override event EventHandler<SpecificationDefinitionImporterEventArgs> Import_Finished
        {
            add { _Import_Finished += value; }
            remove { _Import_Finished -= value; }
        }

        /// <summary>
        /// Prompts for a file using the title, filter and format text from resources, and does
        /// nothing when the caller form is null or the dialog returns no entries. The import runs
        /// on the calling thread between showing and hiding the loading icon, and Import_Finished
        /// is raised afterwards with the result.
        /// </summary>
        public override void ImportSpecificationDefinitionAsync(SpecificationDefinitionImporterParam param)
        {
            if (param != null && param.CallerForm != null)
            {
                string filter = ResourceUtil.GetResource(Resource.ResourceManager, "fltImportSpecification");
                string title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlImportSpecification");
                string fileFormat = ResourceUtil.GetResource(Resource.ResourceManager, "ffrImportSpecification");
                OpenDialogResult openDialogResult = FormUtil.ShowLocalOpenDialog(param.CallerForm, title, filter, fileFormat, OpenDialogType.Simple);
                List<OpenSaveEntry> openEntries = openDialogResult != null ? openDialogResult.OpenEntries : null;
                if (openEntries != null)
                {
                    FormUtil.ShowLoadingIcon(param.CallerForm);
                    // Every selected local path is passed, but ImportSpecificationDefinition reads
                    // only the first.
                    SpecificationDefinitionImporterResult result = new SpecificationDefinitionImporterResult(ImportSpecificationDefinition(openEntries.Select(entry => entry.LocalFullName).ToList()));
                    FormUtil.HideLoadingIcon(param.CallerForm);
                    OnImport_Finished(this, new SpecificationDefinitionImporterEventArgs(result));
                }
            }
        }

        protected void OnImport_Finished(object sender, SpecificationDefinitionImporterEventArgs e)
        {
            if (_Import_Finished != null)
            {
                _Import_Finished(sender, e);
            }
        }

        /// <summary>
        /// Reads fields, segments and messages from the Engine XML at the first path into a fresh
        /// definition. The dictionaries and table library are non-null even when the path list is
        /// empty or the file does not exist. For duplicate keys the first definition seen is kept,
        /// and entries with an empty key are skipped.
        /// </summary>
        private BaseSpecificationDefinition ImportSpecificationDefinition(List<string> pathSources)
        {
            BaseSpecificationDefinition specificationDefinition = new BaseSpecificationDefinition();
            specificationDefinition.TableLibrary = new BaseTableLibrary();
            specificationDefinition.Fields = new Dictionary<string, BaseFieldDefinition>();
            specificationDefinition.Segments = new Dictionary<string, BaseSegmentDefinition>();
            specificationDefinition.Messages = new Dictionary<string, BaseMessageDefinition>();

            if (pathSources != null && pathSources.Count > 0)
            {
                // Only the first path is read; any further selections are ignored.
                string pathSource = pathSources[0];
                if (File.Exists(pathSource))
                {
                    Engine engine = XmlUtil.Deserialize<Engine>(pathSource);
                    if (engine != null && engine.Config != null)
                    {
                        Config config = engine.Config;
                        foreach (ConfigComposite composite in config.Composites)
                        {
                            // Composites become field definitions keyed by DataType; a second
                            // composite with the same DataType is dropped.
                            BaseFieldDefinition fieldDefinition = composite.GetFieldDefinition();
                            if (!string.IsNullOrEmpty(fieldDefinition.DataType) && !specificationDefinition.ContainsField(fieldDefinition.DataType))
                            {
                                specificationDefinition.AddField(fieldDefinition);
                            }
                        }

                        foreach (ConfigSegment segment in config.Segments)
                        {
                            // Segments are keyed by Name, so a repeated segment name keeps its
                            // first definition.
                            BaseSegmentDefinition segmentDefinition = segment.GetSegmentDefinition();
                            if (!string.IsNullOrEmpty(segmentDefinition.Name) && !specificationDefinition.ContainsSegment(segmentDefinition.Name))
                            {
                                specificationDefinition.AddSegment(segmentDefinition);
                            }
                        }

                        foreach (ConfigMessage message in config.Messages)
                        {
                            // Messages are keyed by MsgStructID, so repeated structure ids keep
                            // their first definition.
                            BaseMessageDefinition messageDefinition = message.GetMessageDefinition();
                            if (!string.IsNullOrEmpty(messageDefinition.MsgStructID) && !specificationDefinition.ContainsMessage(messageDefinition.MsgStructID))
                            {
                                specificationDefinition.AddMessage(messageDefinition);
                            }
                        }
                    }
                }
            }

            return specificationDefinition;
        }

        #endregion
    }
}
