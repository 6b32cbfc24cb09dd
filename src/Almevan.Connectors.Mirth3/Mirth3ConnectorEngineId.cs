using System;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents Mirth EngineId with ChannelId and ConnectorName; shall not contain delimiter in ChannelId
    /// </summary>
    public class Mirth3ConnectorEngineId
    {
        public Mirth3ConnectorEngineId(string engineId)
        {
            int pipeIndex = string.IsNullOrEmpty(engineId) ? -1 : engineId.IndexOf("|");
            ChannelId = pipeIndex > 0 && pipeIndex < engineId.Length ? engineId.Substring(0, pipeIndex) : String.Empty;
            ConnectorName = pipeIndex >= 0 && pipeIndex + 1 < engineId.Length ? engineId.Substring(pipeIndex).Trim('|') : String.Empty;          
        }

        /// <summary>
        /// Creates object from channelId and  connectorName 
        /// </summary>
        public Mirth3ConnectorEngineId(string channelId, string connectorName)
        {
            ChannelId = channelId;
            ConnectorName = connectorName;
        }
    
        public string ChannelId { get; private set; }
     
        public string ConnectorName { get; private set; }
        
        /// <summary>
        /// Gets stirng with overriden EngineId
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}|{1}", ChannelId, ConnectorName);
        }

    }
}
