/*
 * Reads channel definitions and per-channel statistics from the database behind a named
 * connection. Every SQL text comes from a resource string, and caller values are quote-doubled
 * before being formatted into the template. All queries run through Query, which rejects an empty
 * connection name. Channels are rebuilt from the XML in each row's CHANNEL column, and each
 * statistics getter returns one column of the first statistics row as a string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using Almevan.Connectors.Mirth3.Resources;
using Almevan.Connectors.Util;
using Almevan.Shared.Util;
using ResourceUtil = Almevan.Connectors.Util.ResourceUtil;
using DatabaseUtil = Almevan.Connectors.Util.DatabaseUtil;

namespace Almevan.Connectors.Mirth3.Util
{
    public class Mirth3Util
    {
        /// <summary>
        /// Returns an empty list, not null, when the query yields no DataSet or no tables.
        /// </summary>
        public static List<Channel> GetChannels(string databaseConnectionName)
        {
            var channels = new List<Channel>();
            var channelResult = GetAllChannels(databaseConnectionName);

            if (channelResult != null && channelResult.Tables.Count > 0)
            {
                foreach (DataRow row in channelResult.Tables[0].Rows)
                {
                    // GetChannel returns null for a row whose CHANNEL value is empty, so the list
                    // can hold null entries.
                    channels.Add(GetChannel(row));
                }
            }

            return channels;
        }

        /// <summary>
        /// Each statistics getter runs its own query, so reading all five counters for one channel
        /// takes five round trips. A DBNull cell passes the null check, and its ToString gives an
        /// empty string, the same as the no-row result.
        /// </summary>
        public static string GetReceivedByChannelID(string databaseConnectionName, string channelId)
        {
            var table = GetChannelStatisticsByChannelID(databaseConnectionName, channelId);

            if (table != null && table.Rows.Count > 0 && table.Rows[0]["RECEIVED"] != null)
            {
                return table.Rows[0]["RECEIVED"].ToString();
            }

            return string.Empty;
        }

        public static string GetSentByChannelID(string databaseConnectionName, string channelId)
        {
            var table = GetChannelStatisticsByChannelID(databaseConnectionName, channelId);

            if (table != null && table.Rows.Count > 0 && table.Rows[0]["SENT"] != null)
            {
                return table.Rows[0]["SENT"].ToString();
            }

            return string.Empty;
        }

        public static string GetErrorByChannelID(string databaseConnectionName, string channelId)
        {
            var table = GetChannelStatisticsByChannelID(databaseConnectionName, channelId);

            if (table != null && table.Rows.Count > 0 && table.Rows[0]["ERROR"] != null)
            {
                return table.Rows[0]["ERROR"].ToString();
            }

            return string.Empty;
        }

        public static string GetFilteredByChannelID(string databaseConnectionName, string channelId)
        {
            var table = GetChannelStatisticsByChannelID(databaseConnectionName, channelId);

            if (table != null && table.Rows.Count > 0 && table.Rows[0]["FILTERED"] != null)
            {
                return table.Rows[0]["FILTERED"].ToString();
            }

            return string.Empty;
        }

        public static string GetQueueByChannelID(string databaseConnectionName, string channelId)
        {
            var table = GetChannelStatisticsByChannelID(databaseConnectionName, channelId);

            if (table != null && table.Rows.Count > 0 && table.Rows[0]["QUEUE"] != null)
            {
                return table.Rows[0]["QUEUE"].ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Only the first table is used. The getters read its first row only, so any further rows
        /// are ignored.
        /// </summary>
        private static DataTable GetChannelStatisticsByChannelID(string databaseConnectionName, string channelId)
        {
            // For a channel id a'b, the template receives a''b, so the quote stays inside the SQL
            // literal.
            var result = Query(databaseConnectionName, string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblMirthStatisticsByChannelId"), EscapeSqlValue(channelId)));

            if (result != null && result.Tables.Count > 0)
            {
                return result.Tables[0];
            }

            // Null covers both a missing DataSet, which Query returns when the resource template
            // is empty, and a DataSet with no tables.
            return null;
        }

        /// <summary>
        /// Parses one row's channel XML into a Channel through its ReadXml.
        /// </summary>
        private static Channel GetChannel(DataRow row)
        {
            var channelXml = row["CHANNEL"] != null ? row["CHANNEL"].ToString() : string.Empty;

            if (!string.IsNullOrEmpty(channelXml))
            {
                var stream = new StringReader(channelXml);
                var xmlTextReader = new XmlTextReader(stream);
                // With no resolver, the reader does not fetch external DTDs or entities referenced
                // by the stored XML.
                xmlTextReader.XmlResolver = null;
                var channel = new Channel();
                channel.ReadXml(xmlTextReader);
                return channel;
            }

            return null;
        }

        private static DataSet GetAllChannels(string databaseConnectionName)
        {
            return Query(databaseConnectionName, ResourceUtil.GetResource(Resource.ResourceManager, "lblMirthAllChannelsQuery"));
        }

        /// <summary>
        /// Returns the raw DataSet, which is null if the resource template is empty.
        /// </summary>
        private static DataSet GetAlertByAlertId(string databaseConnectionName, string alertId)
        {
            return Query(databaseConnectionName, string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblMirthAlertByAlertId"), EscapeSqlValue(alertId)));
        }

        private static DataSet GetAlertIdByChannelId(string databaseConnectionName, string channelId)
        {
            return Query(databaseConnectionName, string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblMirthAlertIdByChannelId"), EscapeSqlValue(channelId)));
        }

        private static DataSet GetAllAlerts(string databaseConnectionName)
        {
            return Query(databaseConnectionName, ResourceUtil.GetResource(Resource.ResourceManager, "lblMirthAllAlerts"));
        }

        private static DataSet GetAllEvents(string databaseConnectionName)
        {
            return Query(databaseConnectionName, ResourceUtil.GetResource(Resource.ResourceManager, "lblMirthAllEvents"));
        }

        /// <summary>
        /// Doubles every single quote. A null value stays null, which string.Format renders as an
        /// empty string in the template.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// An empty connection name throws Mirth3Exception before any query runs. An empty query
        /// skips execution and returns null, which every caller treats as no data.
        /// </summary>
        private static DataSet Query(string databaseConnectionName, string query)
        {
            if (string.IsNullOrEmpty(databaseConnectionName))
                throw new Mirth3Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblMirth_NoDatabaseConnectionSet"));

            if (!string.IsNullOrEmpty(query))
            {
                return DatabaseUtil.ExecuteSelectQuery(databaseConnectionName, query);
            }

            return null;
        }
    }
}
