/*
 * Filtering modes for data distribution, where SemiGuided shares Basic's value.
 */
namespace Almevan.Shared.HL7.UI.Presentation
{
    public enum DataFilteringMode
    {
        Basic,
        Advanced,
        SemiGuided = Basic
    }
}
