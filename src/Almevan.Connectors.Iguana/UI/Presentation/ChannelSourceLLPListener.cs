/*
 * Settings bag for an LLP listener channel source, serialized by ChannelSource.
 * ChannelLLPListenerModel edits only port, encoding, remote host checking and connection timeout,
 * and the other settings pass through unchanged.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Settings of an Iguana "LLP Listener" channel source.
    /// </summary>
    public class ChannelSourceLLPListener
    {
        public AckStyleType SrcAckStyle { get; set; }

        public string SrcAckVmdPath { get; set; }

        public string SrcAlternateRemoteHost { get; set; }

        public bool SrcCheckRemoteHost { get; set; }

        public FileEncodingType SrcEncoding { get; set; }

        public bool SrcEscape { get; set; }

        public EscapeCharacterMethodType SrcEscapeMethod { get; set; }

        public bool SrcIpV6Supported { get; set; }

        public LLPDelimiterType SrcLlpNormal { get; set; }

        public int SrcPort { get; set; }

        public string SrcRemoteHost { get; set; }

        public string SrcSslCertificateAuthorityFile { get; set; }

        public string SrcSslCertificateKeyFile { get; set; }

        public string SrcSslPrivateKeyFile { get; set; }

        public bool SrcUseConnectionTimeout { get; set; }

        public bool SrcUseSsl { get; set; }

        /// <summary>
        /// Explicit defaults are a connection timeout of 10000 and SrcSslVerifyPeer true. Other
        /// properties start at null, 0, false or an enum's zero value.
        /// </summary>
        private int _srcConnectionTimeout = 10000;
        public int SrcConnectionTimeout
        {
            get { return _srcConnectionTimeout; }
            set { _srcConnectionTimeout = value; }
        }

        /// <summary>
        /// The doubled backslashes are C# escapes. SrcEscapeChar holds one backslash, and
        /// SrcLlpStart and SrcLlpEnd hold text beginning with a literal backslash, not control
        /// characters.
        /// </summary>
        private string _srcEscapeChar = "\\";
        public string SrcEscapeChar
        {
            get { return _srcEscapeChar; }
            set { _srcEscapeChar = value; }
        }

        private string _srcLlpEnd = "\\x1C\\x0D";
        public string SrcLlpEnd
        {
            get { return _srcLlpEnd; }
            set { _srcLlpEnd = value; }
        }

        private string _srcLlpStart = "\\x0B";
        public string SrcLlpStart
        {
            get { return _srcLlpStart; }
            set { _srcLlpStart = value; }
        }

        private bool _srcSslVerifyPeer = true;
        public bool SrcSslVerifyPeer
        {
            get { return _srcSslVerifyPeer; }
            set { _srcSslVerifyPeer = value; }
        }
    }
}
