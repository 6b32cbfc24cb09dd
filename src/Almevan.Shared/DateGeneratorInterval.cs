/*
 * Units of time a date generator can step by, from milliseconds up to years.
 */
namespace Almevan.Shared
{
    public enum DateGeneratorInterval
    {
        Millisecond,
        Second,
        Minute,
        Hour,
        Day,
        Month,
        Year
    }
}
