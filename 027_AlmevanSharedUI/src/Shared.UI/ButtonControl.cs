namespace Almevan.Shared.UI
{
    public enum ButtonStyle : int 
    {
                Normal,
                Highlight,
                Primary,
                Default = Normal,
                DialogBox = Normal,
                Confirm = Highlight
    }
}
