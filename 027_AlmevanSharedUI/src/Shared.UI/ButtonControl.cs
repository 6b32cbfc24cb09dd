namespace Almevan.Shared.UI
{
    public enum ButtonStyle : int 
    {
                Normal,
                Highlight,
                Default = Normal,
                DialogBox = Normal,
                Primary = Highlight,
                Confirm = Highlight
    }
}
