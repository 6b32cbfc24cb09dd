namespace Almevan.Shared
{
    /// <summary>
    /// A part of a text shown with its own style (normal, bold, difference …).
    /// </summary>
    public class StringPart
    {
        public StringPart(string text, StringPartType partType)
        {
            Text = text;
            PartType = partType;
        }

        public string Text { get; set; }

        public StringPartType PartType { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
