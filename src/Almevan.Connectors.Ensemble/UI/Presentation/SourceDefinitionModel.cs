using System.Collections.Generic;

namespace Almevan.Connectors.Ensemble.UI.Presentation
{
    /// <summary>
    /// The source list of the data importer configuration: the Ensemble production items a message may come from.
    /// </summary>
    public class SourceDefinitionModel : DefinitionModel<SourceDefinitionEntryModel>
    {
        #region Constructors

        public SourceDefinitionModel(List<SourceDefinition> sourceDefinitions)
        {
            if (sourceDefinitions != null)
            {
                foreach (SourceDefinition sourceDefinition in sourceDefinitions)
                {
                    Entries.Add(new SourceDefinitionEntryModel(sourceDefinition));
                }
            }
        }

        #endregion
    }
}
