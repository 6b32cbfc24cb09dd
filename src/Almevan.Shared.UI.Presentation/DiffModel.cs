/*
 * Holds two titled texts and a DiffLevel for showing a comparison of them. The five-argument
 * constructor sets every value, and the empty one leaves them null or default.
 */
namespace Almevan.Shared.UI.Presentation
{
    public class DiffModel
    {
        public DiffModel()
        { }

        public DiffModel(string title1, string title2, string text1, string text2, DiffLevel level)
        {
            this.Title1 = title1;
            this.Title2 = title2;
            this.Text1 = text1;
            this.Text2 = text2;
            this.Level = level;
        }

        public string Title1 { get; set; }
        public string Title2 { get; set; }
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public DiffLevel Level { get; set; }
    }
}
