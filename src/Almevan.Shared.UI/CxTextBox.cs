namespace Almevan.Shared.UI
{
    /// <summary>
    /// Text box of the suite: the <see cref="CxRichTextBox"/> (its context menu of actions through Actions_Needed),
    /// under the name the task detail designers use.
    /// </summary>
    public class CxTextBox : CxRichTextBox
    {
    }
}
