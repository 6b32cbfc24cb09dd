namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the text editor control: the text, whether it can be changed and what is shown when it is empty.
    /// </summary>
    public class TextBoxEditorModel
    {
        #region Properties

        public string Text { get; set; }

        public bool IsReadOnly { get; set; }

        public string NullText { get; set; }

        #endregion
    }
}
