/*
 * Holds a channel id and connector name as one "channel|connector" string, parsed by the string
 * constructor and rebuilt by ToString.
 */
using System;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// Using this id to support SendMessageDirect multi channel destination
    /// </summary>
    public class MirthConnectorEngineId
    {
        public MirthConnectorEngineId(string engineId)
        {
            // Finds the first pipe; null or empty input gives -1, leaving both parts empty.
            var i = !string.IsNullOrEmpty(engineId) ? engineId.IndexOf("|") : -1;

            // No pipe, or a pipe at index 0, gives an empty channel id; "abc|Dest 1" gives "abc".
            ChannelId = i > 0 && i < engineId.Length
                            ? engineId.Substring(0, i)
                            : string.Empty;
            // Trims pipes from both ends of the remainder, so "abc||Dest|" gives "Dest".
            ConnectorName = i >= 0 && i + 1 < engineId.Length
                                ? engineId.Substring(i).Trim('|')
                                : string.Empty;
        }

        public MirthConnectorEngineId(string channelId, string connectorName)
        {
            ChannelId = channelId;
            ConnectorName = connectorName;
        }

        public string ChannelId { get; private set; }
        public string ConnectorName { get; private set; }

        public override string ToString()
        {
            // The string constructor reads this back only while neither part contains a pipe.
            return string.Format("{0}|{1}", ChannelId, ConnectorName);
        }
    }
}
