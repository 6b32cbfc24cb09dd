/*
 * Settings bag for an HTTPS channel source, serialized by ChannelSource. Only SrcUseMostRecent has
 * an explicit default, true, while the rest start at null or an enum's zero value.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Settings of an Iguana "From HTTPS" channel source.
    /// </summary>
    public class ChannelSourceFromHTTPS
    {
        public string Milestone { get; set; }

        public HttpType SrcFromHttpType { get; set; }

        public string SrcMapperUrlPath { get; set; }

        private bool _srcUseMostRecent = true;
        public bool SrcUseMostRecent
        {
            get { return _srcUseMostRecent; }
            set { _srcUseMostRecent = value; }
        }
    }
}
