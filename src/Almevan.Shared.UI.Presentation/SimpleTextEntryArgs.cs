using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation
{
    public class SimpleTextEntryArgs
    {
        /// <summary>
        /// The dialog box title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The text shown above text entry
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// The default text displayed in text entry
        /// </summary>
        public string DefaultText { get; set; }

        /// <summary>
        /// Resizable text entry
        /// </summary>
        public bool Resizable { get; set; }

        /// <summary>
        /// The Button1 text
        /// </summary>
        public string Button1Text { get; set; }

        /// <summary>
        /// The Button2 text
        /// </summary>
        public string Button2Text { get; set; }

        /// <summary>
        /// The Button3 text
        /// </summary>
        public string Button3Text { get; set; }

        /// <summary>
        /// The Button1 dialog result
        /// </summary>
        public DialogResult Button1DialogResult { get; set; }

        /// <summary>
        /// The Button2 dialog result
        /// </summary>
        public DialogResult Button2DialogResult { get; set; }

        /// <summary>
        /// The Button3 dialog result
        /// </summary>
        public DialogResult Button3DialogResult { get; set; }

        /// <summary>
        /// If text is mandatory for button 1
        /// </summary>
        public bool Button1TextMandatory { get; set; }

        /// <summary>
        /// If text is mandatory for button 2
        /// </summary>
        public bool Button2TextMandatory { get; set; }

        /// <summary>
        /// If text is mandatory for button 3
        /// </summary>
        public bool Button3TextMandatory { get; set; }

        public SimpleTextEntryArgs()
        {
            Button1DialogResult = DialogResult.OK;
            Button2DialogResult = DialogResult.Cancel;
        }
    }
}
