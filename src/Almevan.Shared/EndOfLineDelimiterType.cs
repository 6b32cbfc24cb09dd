/*
 * Line-ending delimiter choices built from R and N in either order, or UseOriginal.
 */
namespace Almevan.Shared
{
    public enum EndOfLineDelimiterType
    {
        R,
        N,
        RN,
        NR,
        UseOriginal
    }
}
