/*
 * Enumerates two distribution modes with fixed values: AllTriggerEvent 0, SpecificTriggerEvent 1.
 */
namespace Almevan.Conformance.Shared.Presentation
{
    public enum FieldDataDistributionMode { AllTriggerEvent = 0, SpecificTriggerEvent = 1}
}
