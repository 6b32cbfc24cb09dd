/*
 * Holds one string, the Content of a data cell in a ChannelStatusTr row.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public class ChannelStatusTd
    {
        #region Properties

        public string Content { get; set; }

        #endregion Properties
    }
}
