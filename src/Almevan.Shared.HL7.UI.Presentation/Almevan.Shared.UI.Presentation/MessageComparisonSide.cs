/*
 * Names the left and right sides of a message comparison.
 */
namespace Almevan.Shared.UI.Presentation
{
    public enum MessageComparisonSide
    {
        Left,
        Right
    }
}
