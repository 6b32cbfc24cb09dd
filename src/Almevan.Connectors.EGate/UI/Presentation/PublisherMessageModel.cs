using System.Collections.Generic;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// The publisher messages of an exported eGate schema, the messages can be extracted from.
    /// </summary>
    public class PublisherMessageModel
    {
        #region Constructors

        public PublisherMessageModel(SchemaExport schemaExport)
        {
            Entries = new List<PublisherMessageEntryModel>();
            if (schemaExport != null)
            {
                foreach (var publisherMessage in schemaExport.PublisherMessages)
                {
                    Entries.Add(new PublisherMessageEntryModel(publisherMessage));
                }
            }
        }

        #endregion

        #region Properties

        public List<PublisherMessageEntryModel> Entries { get; private set; }

        #endregion
    }
}
