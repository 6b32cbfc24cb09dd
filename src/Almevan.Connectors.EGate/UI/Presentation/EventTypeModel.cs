/*
 * Turns an exported eGate schema into a list of event type entries, one for each message in the
 * export's order, each tagged with the schema name.
 */
using System.Collections.Generic;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// The event types (message definitions) of an exported eGate schema.
    /// </summary>
    public class EventTypeModel
    {
        #region Constructors

        public EventTypeModel(SchemaExport schemaExport)
        {
            // The list is created even for a null export, so Entries is never null and a missing
            // export gives an empty list.
            Entries = new List<EventTypeEntryModel>();
            if (schemaExport != null)
            {
                foreach (var message in schemaExport.Messages)
                {
                    Entries.Add(new EventTypeEntryModel(schemaExport.Name, message));
                }
            }
        }

        #endregion

        #region Properties

        public List<EventTypeEntryModel> Entries { get; private set; }

        #endregion
    }
}
