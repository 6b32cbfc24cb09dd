using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// An event type (message definition) of an eGate schema, shown in the event type selector.
    /// </summary>
    public class EventTypeEntryModel
    {
        #region Constructors

        public EventTypeEntryModel(String schemaName, RegistryMessage message)
        {
            SchemaName = schemaName;
            Name = message.LogicalName;
            DirectoryPath = message.FileReaderStructureDirectory;
            FileName = message.FileReaderStructureFile;
        }

        #endregion

        #region Properties

        public String SchemaName { get; private set; }

        public String Name { get; private set; }

        public String DirectoryPath { get; private set; }

        public String FileName { get; private set; }

        #endregion
    }
}
