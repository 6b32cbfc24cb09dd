/*
 * Holds a custom control choice as a name, a display text and a CustomControlType, plus an
 * optional control that already exists for it.
 */
using System.Windows.Forms;

namespace Almevan.Shared
{
    public class PossibleCustomControlType
    {
        public PossibleCustomControlType() { }

        public PossibleCustomControlType(string name, string text, CustomControlType type)
        {
            Name = name;
            Text = text;
            Type = type;
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public CustomControlType Type { get; set; }

        /// <summary>
        /// This stays null unless it is assigned, since neither constructor sets it.
        /// </summary>
        public CustomControl ExistingControl { get; set; }
    }
}
