/*
 * Settings bag for a plugin channel source, serialized by ChannelSource with XmlSerializer.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Settings of an Iguana "From Plugin" channel source.
    /// </summary>
    public class ChannelSourceFromPlugin
    {
        public string SrcExecutablePath { get; set; }

        public WorkingDirectoryType SrcUseDefaultWorkingDirectory { get; set; }

        public string SrcWorkingDirectory { get; set; }

        /// <summary>
        /// Field initializers set SrcAutoRun to true and the poll, RPC, shutdown and startup
        /// timeouts to 10000. These defaults are kept when XmlSerializer finds no element for them.
        /// </summary>
        private bool _srcAutoRun = true;
        public bool SrcAutoRun
        {
            get { return _srcAutoRun; }
            set { _srcAutoRun = value; }
        }

        private int _srcPollTime = 10000;
        public int SrcPollTime
        {
            get { return _srcPollTime; }
            set { _srcPollTime = value; }
        }

        /// <summary>
        /// The default parameter string is four space-separated tokens, each wrapped in dollar
        /// signs. It is stored as given, and nothing in this class replaces the tokens.
        /// </summary>
        private string _srcProgramParameters = "$hostname$ $port$ $channel$ $component$";
        public string SrcProgramParameters
        {
            get { return _srcProgramParameters; }
            set { _srcProgramParameters = value; }
        }

        private int _srcRpcTimeOut = 10000;
        public int SrcRpcTimeOut
        {
            get { return _srcRpcTimeOut; }
            set { _srcRpcTimeOut = value; }
        }

        private int _srcShutdownTimeOut = 10000;
        public int SrcShutdownTimeOut
        {
            get { return _srcShutdownTimeOut; }
            set { _srcShutdownTimeOut = value; }
        }

        private int _srcStartupTimeOut = 10000;
        public int SrcStartupTimeOut
        {
            get { return _srcStartupTimeOut; }
            set { _srcStartupTimeOut = value; }
        }
    }
}
