/*
 * Names the three steps of importing a message definition.
 */
namespace Almevan.Connectors.Ensemble
{
    #region Enum

    public enum ImportMessageDefinitionStepType
    {
        Opening,
        SegmentName,
        Closing
    }
    #endregion
}
