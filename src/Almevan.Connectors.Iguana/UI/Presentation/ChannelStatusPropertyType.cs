/*
 * Enumerates kinds of channel settings, such as directories, host and port, timeouts, database and
 * SSL settings, with no explicit values assigned.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public enum ChannelStatusPropertyType
    {
        /// <summary>
        /// First member, so it is 0 and the default of any unset field of this type.
        /// </summary>
        Other,

        Milestone,
        SourceDirectory,
        DestinationDirectory,
        File,
        ExtensionOfFilesToRead,
        UrlPath,
        FullExecutablePath,
        ExecutableParameters,
        PluginTimeout,
        Speed,
        Host,
        Port,
        ConnectionTimeout,
        ConnectionToHost,
        IPv6Support,
        AcknowledgmentVerification,
        AckStyle,
        SourceChannel,
        DatabaseAPI,
        DataSource,
        DatabaseUsername,
        FullParserVMDPath,
        ReconnectToDb,
        PollTime,
        RemoteHttpsHostName,
        RemoteHostPort,
        RemoteChannelName,
        SSLCertificate,
        SSLPrivateKey,
        InProcessEndPointName,
    }
}
