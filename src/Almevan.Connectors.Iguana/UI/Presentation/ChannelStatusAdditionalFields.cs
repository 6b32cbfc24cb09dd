/*
 * Type with no members beyond an empty parameterless constructor, so its instances carry no data.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    using System.Xml.Serialization;
    using System.Xml.Schema;

    public class ChannelStatusAdditionalFields
    {
        #region Constructors

        public ChannelStatusAdditionalFields()
        {
            
        }

        #endregion Constructors
    }
}
