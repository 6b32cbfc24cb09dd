/*
 * Reads channel definitions and per-channel statistics from a Mirth database, using SQL text kept
 * in the Resource string table. Every query goes through Query, which rejects a missing connection
 * name and hands the text to DatabaseUtil. Query templates that take a channel or alert id receive
 * it through string.Format, after EscapeSqlValue has doubled its quotes. GetChannels maps each row
 * of the first result table to a Channel. The five statistics getters each run the statistics
 * query again and read one column from its first row.
 */
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Connectors.Util;
using Almevan.Shared.Util;
using ResourceUtil = Almevan.Connectors.Util.ResourceUtil;
using DatabaseUtil = Almevan.Connectors.Util.DatabaseUtil;
using System;
using System.Collections.Generic;
using System.Data;
namespace Almevan.Connectors.Mirth.UI.Presentation.Util
{
	public class MirthUtil
	{
		/// <summary>
		/// Returns an empty list, not null, when the query yields no data set or no tables. Rows in
		/// any table after the first are not read.
		/// </summary>
		public static List<Channel> GetChannels(string databaseConnectionName)
		{
			List<Channel> channels = new List<Channel>();
			DataSet datasetChannels = MirthUtil.GetAllChannels(databaseConnectionName);
			if (datasetChannels != null && datasetChannels.Tables.Count > 0)
			{
				foreach (DataRow row in datasetChannels.Tables[0].Rows)
				{
					channels.Add(MirthUtil.GetChannel(row));
				}
			}
			return channels;
		}
		public static string GetReceivedByChannelID(string databaseConnectionName, string channelId)
		{
			DataTable dt = MirthUtil.GetChannelStatisticsByChannelID(databaseConnectionName, channelId);
			// Returns an empty string when there is no table or the table has no rows. Otherwise
			// it returns the first row's RECEIVED value as text.
			if (dt != null && dt.Rows.Count > 0 && dt.Rows[0]["RECEIVED"] != null)
			{
				return dt.Rows[0]["RECEIVED"].ToString();
			}
			return string.Empty;
		}
		public static string GetSentByChannelID(string databaseConnectionName, string channelId)
		{
			DataTable dt = MirthUtil.GetChannelStatisticsByChannelID(databaseConnectionName, channelId);
			if (dt != null && dt.Rows.Count > 0 && dt.Rows[0]["SENT"] != null)
			{
				return dt.Rows[0]["SENT"].ToString();
			}
			return string.Empty;
		}
		public static string GetErrorByChannelID(string databaseConnectionName, string channelId)
		{
			DataTable dt = MirthUtil.GetChannelStatisticsByChannelID(databaseConnectionName, channelId);
			if (dt != null && dt.Rows.Count > 0 && dt.Rows[0]["ERROR"] != null)
			{
				return dt.Rows[0]["ERROR"].ToString();
			}
			return string.Empty;
		}
		public static string GetFilteredByChannelID(string databaseConnectionName, string channelId)
		{
			DataTable dt = MirthUtil.GetChannelStatisticsByChannelID(databaseConnectionName, channelId);
			if (dt != null && dt.Rows.Count > 0 && dt.Rows[0]["FILTERED"] != null)
			{
				return dt.Rows[0]["FILTERED"].ToString();
			}
			return string.Empty;
		}
		public static string GetQueueByChannelID(string databaseConnectionName, string channelId)
		{
			DataTable dt = MirthUtil.GetChannelStatisticsByChannelID(databaseConnectionName, channelId);
			if (dt != null && dt.Rows.Count > 0 && dt.Rows[0]["QUEUE"] != null)
			{
				return dt.Rows[0]["QUEUE"].ToString();
			}
			return string.Empty;
		}
		private static DataTable GetChannelStatisticsByChannelID(string databaseConnectionName, string channelId)
		{
			// The id is escaped and then placed into the resource's query template as format
			// argument 0, so the template decides where it lands in the SQL.
			string query = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblMirthStatisticsByChannelId"), MirthUtil.EscapeSqlValue(channelId));
			DataSet datasetChannelStatistics = MirthUtil.Query(databaseConnectionName, query);
			if (datasetChannelStatistics != null && datasetChannelStatistics.Tables.Count > 0)
			{
				return datasetChannelStatistics.Tables[0];
			}
			// A null result here also covers Query returning null, which it does when the query
			// text is empty.
			return null;
		}
		private static Channel GetChannel(DataRow row)
		{
			Channel channel = new Channel();
			// Each column is copied as text, with the empty string as the fallback. The Channel
			// receives the connector and script columns as raw strings, not parsed models.
			channel.Id = ((row["ID"] != null) ? row["ID"].ToString() : string.Empty);
			channel.Name = ((row["NAME"] != null) ? row["NAME"].ToString() : string.Empty);
			channel.Description = ((row["DESCRIPTION"] != null) ? row["DESCRIPTION"].ToString() : string.Empty);
			// IS_ENABLED counts as enabled only when FormatUtil.TryParseInt yields 1.
			channel.IsEnabled = (row["IS_ENABLED"] != null && FormatUtil.TryParseInt(row["IS_ENABLED"]) == 1);
			channel.Version = ((row["VERSION"] != null) ? row["VERSION"].ToString() : string.Empty);
			channel.Revision = ((row["REVISION"] != null) ? row["REVISION"].ToString() : string.Empty);
			// A value that is not a DateTime, such as DBNull for a missing timestamp, becomes
			// DateTime.MinValue.
			channel.LastModified = ((row["LAST_MODIFIED"] != null && row["LAST_MODIFIED"] is DateTime) ? ((DateTime)row["LAST_MODIFIED"]) : DateTime.MinValue);
			channel.SourceConnector = ((row["SOURCE_CONNECTOR"] != null) ? row["SOURCE_CONNECTOR"].ToString() : string.Empty);
			channel.DestinationConnectors = ((row["DESTINATION_CONNECTORS"] != null) ? row["DESTINATION_CONNECTORS"].ToString() : string.Empty);
			channel.Properties = ((row["PROPERTIES"] != null) ? row["PROPERTIES"].ToString() : string.Empty);
			channel.PreProcessingScript = ((row["PREPROCESSING_SCRIPT"] != null) ? row["PREPROCESSING_SCRIPT"].ToString() : string.Empty);
			channel.PostProcessingScript = ((row["POSTPROCESSING_SCRIPT"] != null) ? row["POSTPROCESSING_SCRIPT"].ToString() : string.Empty);
			channel.DeployScript = ((row["DEPLOY_SCRIPT"] != null) ? row["DEPLOY_SCRIPT"].ToString() : string.Empty);
			channel.ShutdownScript = ((row["SHUTDOWN_SCRIPT"] != null) ? row["SHUTDOWN_SCRIPT"].ToString() : string.Empty);
			return channel;
		}
		private static DataSet GetAllChannels(string databaseConnectionName)
		{
			string resource = ResourceUtil.GetResource(Resource.ResourceManager, "lblMirthAllChannelsQuery");
			return MirthUtil.Query(databaseConnectionName, resource);
		}
		private static DataSet GetAlertByAlertId(string databaseConnectionName, string alertId)
		{
			string query = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblMirthAlertByAlertId"), MirthUtil.EscapeSqlValue(alertId));
			return MirthUtil.Query(databaseConnectionName, query);
		}
		private static DataSet GetAlertIdByChannelId(string databaseConnectionName, string channelId)
		{
			string query = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblMirthAlertIdByChannelId"), MirthUtil.EscapeSqlValue(channelId));
			return MirthUtil.Query(databaseConnectionName, query);
		}
		private static DataSet GetAllAlerts(string databaseConnectionName)
		{
			string resource = ResourceUtil.GetResource(Resource.ResourceManager, "lblMirthAllAlerts");
			return MirthUtil.Query(databaseConnectionName, resource);
		}
		private static DataSet GetAllEvents(string databaseConnectionName)
		{
			string resource = ResourceUtil.GetResource(Resource.ResourceManager, "lblMirthAllEvents");
			return MirthUtil.Query(databaseConnectionName, resource);
		}
		private static string EscapeSqlValue(string value)
		{
			// Null passes through unchanged. Otherwise each single quote is doubled, as SQL string
			// literals require, so a'b becomes a''b.
			if (value == null)
			{
				return null;
			}
			return value.Replace("'", "''");
		}
		private static DataSet Query(string databaseConnectionName, string query)
		{
			// A null or empty connection name throws a MirthException with a message from the
			// resources, before the query text is checked.
			if (string.IsNullOrEmpty(databaseConnectionName))
			{
				throw new MirthException(ResourceUtil.GetResource(Resource.ResourceManager, "lblMirth_NoDatabaseConnectionSet"));
			}
			// An empty query text returns null without touching the database, which is why callers
			// test the data set for null.
			if (!string.IsNullOrEmpty(query))
			{
				return DatabaseUtil.ExecuteSelectQuery(databaseConnectionName, query);
			}
			return null;
		}
	}
}
