namespace Almevan.Connectors.Ensemble.UI.Presentation
{
    /// <summary>
    /// One row of the source list of the data importer configuration: an Ensemble production item and whether it is selected.
    /// </summary>
    public class SourceDefinitionEntryModel : DefinitionEntryModel
    {
        #region Members

        private SourceDefinition _sourceDefinition;

        #endregion

        #region Constructors

        public SourceDefinitionEntryModel(SourceDefinition sourceDefinition)
        {
            _sourceDefinition = sourceDefinition;
        }

        #endregion

        #region Properties

        public override string Name
        {
            get
            {
                return _sourceDefinition == null ? string.Empty : _sourceDefinition.Name;
            }
        }

        #endregion
    }
}
