namespace Almevan.Shared.UI
{
    public enum ButtonStyle : int 
    {
                Normal,
                Highlight,
                Primary,
                Secondary,
                Member,
                Default = Normal,
                DialogBox = Normal,
                Standard = Normal,
                Confirm = Highlight
    }
}
