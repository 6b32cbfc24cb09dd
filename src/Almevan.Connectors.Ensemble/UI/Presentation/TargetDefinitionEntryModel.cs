namespace Almevan.Connectors.Ensemble.UI.Presentation
{
    /// <summary>
    /// One row of the target list of the data importer configuration: an Ensemble production item and whether it is selected.
    /// </summary>
    public class TargetDefinitionEntryModel : DefinitionEntryModel
    {
        #region Members

        private TargetDefinition _targetDefinition;

        #endregion

        #region Constructors

        public TargetDefinitionEntryModel(TargetDefinition targetDefinition)
        {
            _targetDefinition = targetDefinition;
        }

        #endregion

        #region Properties

        public override string Name
        {
            get
            {
                return _targetDefinition == null ? string.Empty : _targetDefinition.Name;
            }
        }

        #endregion
    }
}
