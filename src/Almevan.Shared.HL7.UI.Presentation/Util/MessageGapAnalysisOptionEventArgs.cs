using System;

namespace Almevan.Shared.HL7.UI.Presentation.Util
{
    /// <summary>
    /// Event arguments carrying the message gap analysis options.
    /// </summary>
    public class MessageGapAnalysisOptionEventArgs : EventArgs
    {
        public MessageGapAnalysisOptionEventArgs(MessageGapAnalysisConfigModel config)
        {
            Config = config;
        }

        public MessageGapAnalysisConfigModel Config { get; private set; }
    }
}
