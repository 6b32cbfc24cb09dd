namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the type of source/destination connector. 
    /// </summary>
    public enum ConnectorType
    {
        #region Source
        /// <summary>
        /// Channel Reader (As source).
        /// </summary>
        ChannelReader = 0,
        /// <summary>
        /// DICOM Endpoint Listener.
        /// </summary>
        DICOMListener = 1,
        /// <summary>
        /// Database Polling File Reader.
        /// </summary>
        DatabaseReader = 2,
        /// <summary>
        /// File Polling File Reader.
        /// </summary>
        FileReader = 3,
        /// <summary>
        /// HTTP Listener.
        /// </summary>
        HTTPListener = 4,
        /// <summary>
        /// JMS Reader.
        /// </summary>
        JMSReader = 5,
        /// <summary>
        /// JavaScript Reader.
        /// </summary>
        JavaScriptReader = 6,
        /// <summary>
        /// Lower Layer Listener.
        /// </summary>
        LLPListener = 7,
        /// <summary>
        /// TCP Listener.
        /// </summary>
        TCPListener = 8,
        /// <summary>
        /// Web Service Listener.
        /// </summary>
        WebServiceListener = 9,
        #endregion
        #region Destination
        /// <summary>
        /// Channel Writer (As destination).
        /// </summary>
        ChannelWriter = 10,
        /// <summary>
        /// DICOM Endpoint Sender.
        /// </summary>
        DICOMSender = 11,
        /// <summary>
        /// Database Writer.
        /// </summary>
        DatabaseWriter = 12,
        /// <summary>
        /// Document Writer.
        /// </summary>
        DocumentWriter = 13,
        /// <summary>
        /// File Writer.
        /// </summary>
        FileWriter = 14,
        /// <summary>
        /// HTTP Sender.
        /// </summary>
        HTTPSender = 15,
        /// <summary>
        /// JMS Writer.
        /// </summary>
        JMSWriter = 16,
        /// <summary>
        /// JavaScript Writer.
        /// </summary>
        JavaScriptWriter = 17,
        /// <summary>
        /// Lower Layer Sender.
        /// </summary>
        LLPSender = 18,
        /// <summary>
        /// TCP Sender.
        /// </summary>
        TCPSender = 19,
        /// <summary>
        /// Web Service Sender.
        /// </summary>
        WebServiceSender = 20,
        #endregion
    }
}
