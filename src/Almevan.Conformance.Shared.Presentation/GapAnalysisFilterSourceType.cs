/*
 * Enumerates two filter sources with explicit values: File 0, New 1.
 */
namespace Almevan.Conformance.Shared.Presentation
{
    public enum GapAnalysisFilterSourceType { File = 0, New = 1 }
}
