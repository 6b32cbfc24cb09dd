using System.Collections.Generic;

namespace Almevan.Connectors.Ensemble.UI.Presentation
{
    /// <summary>
    /// The target list of the data importer configuration: the Ensemble production items a message may go to.
    /// </summary>
    public class TargetDefinitionModel : DefinitionModel<TargetDefinitionEntryModel>
    {
        #region Constructors

        public TargetDefinitionModel(List<TargetDefinition> targetDefinitions)
        {
            if (targetDefinitions != null)
            {
                foreach (TargetDefinition targetDefinition in targetDefinitions)
                {
                    Entries.Add(new TargetDefinitionEntryModel(targetDefinition));
                }
            }
        }

        #endregion
    }
}
