/*
 * Holds one string, the Content of a header cell in a ChannelStatusTr row.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public class ChannelStatusTh
    {
        #region Properties

        public string Content { get; set; }

        #endregion Properties
    }
}
