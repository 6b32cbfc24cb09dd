/*
 * Plain settings bag for a file channel source, with directory, format and FTP settings side by
 * side. ChannelSource reads it with XmlSerializer and writes it only when FromType is FromFile.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Settings of an Iguana "From File" channel source (local directory or FTP).
    /// </summary>
    public class ChannelSourceFromFile
    {
        /// <summary>
        /// Auto-properties start at their type's default: null strings, 0 integers, false flags and
        /// the zero value of each enum. On a new instance, SrcUseFtp is false and SrcFtpPort is 0.
        /// </summary>
        public ActionAfterProcessType SrcArchiveProcessedFiles { get; set; }

        public string SrcCustomHeader { get; set; }

        public string SrcDirectory { get; set; }

        public FileEncodingType SrcEncoding { get; set; }

        public string SrcEndOfFile { get; set; }

        public string SrcErrorDirectory { get; set; }

        public string SrcExtension { get; set; }

        public FileFormatType SrcFileFormat { get; set; }

        public ActionAfterDownloadType SrcFtpDeleteAfterDownload { get; set; }

        public MaxReconnectsType SrcFtpMaxReconnectsChoiceBox { get; set; }

        public string SrcFtpPassword { get; set; }

        public string SrcFtpPath { get; set; }

        public int SrcFtpPort { get; set; }

        public FTPProtocolType SrcFtpProtocol { get; set; }

        public string SrcFtpRemoteDownloadedDir { get; set; }

        public string SrcFtpSecureShellHostFingerprint { get; set; }

        public AuthenticationType SrcFtpSecureShellPasswordAuthentication { get; set; }

        public string SrcFtpSecureShellPrivateKeyFile { get; set; }

        public string SrcFtpSecureShellPublicKeyFile { get; set; }

        public bool SrcFtpSecureShellVerifyHostFingerprint { get; set; }

        public string SrcFtpServer { get; set; }

        public string SrcFtpSslCertificateAuthorityFile { get; set; }

        public string SrcFtpSslCertificateKeyFile { get; set; }

        public string SrcFtpSslPrivateKeyFile { get; set; }

        public bool SrcFtpSslVerifyPeer { get; set; }

        public string SrcFtpUsername { get; set; }

        public string SrcIgnoredSegments { get; set; }

        public MessageDelimiterType SrcMessageDelimiter { get; set; }

        public int SrcMinimumFileAge { get; set; }

        public string SrcProcessedDirectory { get; set; }

        public SegmentDelimiterType SrcSegmentDelimiter { get; set; }

        /// <summary>
        /// SrcUseFtp is a separate flag, and the FTP fields keep their values whatever it is set
        /// to.
        /// </summary>
        public bool SrcUseFtp { get; set; }

        /// <summary>
        /// Only these three integers have explicit defaults: FTP reconnects 60, and FTP reconnect
        /// interval and poll time 10000. Because XmlSerializer constructs through the default
        /// constructor, they survive when their elements are absent.
        /// </summary>
        private int _srcFtpMaxReconnects = 60;
        public int SrcFtpMaxReconnects
        {
            get { return _srcFtpMaxReconnects; }
            set { _srcFtpMaxReconnects = value; }
        }

        private int _srcFtpReconnectInterval = 10000;
        public int SrcFtpReconnectInterval
        {
            get { return _srcFtpReconnectInterval; }
            set { _srcFtpReconnectInterval = value; }
        }

        private int _srcPollTime = 10000;
        public int SrcPollTime
        {
            get { return _srcPollTime; }
            set { _srcPollTime = value; }
        }
    }
}
