/*
 * Button styles with six distinct values, 0 to 5, and further names that reuse them.
 */
namespace Almevan.Shared.UI
{
    public enum ButtonStyle : int 
    {
                Normal,
                Highlight,
                Primary,
                Secondary,
                Member,
                Fill,
                /// <summary>
                /// Aliases share their target's number, e.g. Confirm equals Highlight (1), so
                /// comparisons cannot tell them apart.
                /// </summary>
                Default = Normal,
                DialogBox = Normal,
                Standard = Normal,
                Confirm = Highlight,
                Positive = Primary,
                Dialog = DialogBox,
                LittleDotNet = Normal
    }
}
