/*
 * Starting point for a generated date: now, the actual value, a specific date or a variable.
 */
namespace Almevan.Shared
{
    public enum DateGeneratorReferenceBase
    {
        Now,
        ActualValue,
        SpecificDate,
        Variable
    }
}
