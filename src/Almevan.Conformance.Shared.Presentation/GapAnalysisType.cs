/*
 * Enumerates two analysis kinds with fixed values: SpecVsSpec 0, SpecVsLogs 1.
 */
namespace Almevan.Conformance.Shared.Presentation
{
    public enum GapAnalysisType { SpecVsSpec = 0, SpecVsLogs = 1 }
}
