/*
 * Builds one table-of-contents line as a Word paragraph holding the entry text, a tab to a
 * right-aligned dot-leader stop, and a PAGEREF field that shows a bookmark's page, all wrapped in
 * a hyperlink to that bookmark. The paragraph is created once in the constructor. It can be read
 * back as XML or passed to TableOfContent.AddEntry through GetOpenXmlElement.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Almevan.Report
{
    public class TableOfContentEntry
    {
        private Paragraph _content = null;
        /// <summary>
        /// pageRef is used both as the hyperlink anchor and as the PAGEREF bookmark name, so the
        /// link and the page number resolve only if it names a bookmark in the document. For
        /// example, "_Toc5" gives the field code " PAGEREF _Toc5 \h ". name becomes the visible
        /// text.
        /// </summary>
        public TableOfContentEntry(string name, string pageRef)
        {
            // Paragraph style, tab stop and fonts match the TOC2 paragraph in TableOfContent. The
            // tab run moves the page number to the stop at position 9350. The run between separate
            // and end is the field's shown result, the fixed text "3", which stays until Word
            // updates fields.
            _content = new Paragraph(
                new ParagraphProperties(
                    new ParagraphStyleId() { Val = "TOC2" },
                    new Tabs(
                        new TabStop { Val = TabStopValues.Right, Leader = TabStopLeaderCharValues.Dot, Position = new Int32Value(9350) }),
                    new RunProperties(
                        new RunFonts() { AsciiTheme = ThemeFontValues.MinorHighAnsi, EastAsiaTheme = ThemeFontValues.MinorEastAsia, HighAnsiTheme = ThemeFontValues.MinorHighAnsi },
                        new NoProof(),
                        new Languages() { EastAsia = "en-CA" })),
                    new Hyperlink(
                        new Run(
                            new RunProperties(
                                new RunStyle { Val = "Hyperlink" },
                                new NoProof(),
                                new WebHidden()),
                            new Text(name)),
                        new Run(
                            new RunProperties(
                                new NoProof(),
                                new WebHidden()),
                            new TabStop()),
                        new Run(
                            new RunProperties(
                                new NoProof(),
                                new WebHidden()),
                            new FieldChar { FieldCharType = FieldCharValues.Begin }),
                        new Run(
                            new RunProperties(
                                new NoProof(),
                                new WebHidden()),
                            new FieldCode($" PAGEREF {pageRef} \\h ") { Space = SpaceProcessingModeValues.Preserve }),
                        new Run(
                            new RunProperties(
                                new NoProof(),
                                new WebHidden())),
                        new Run(
                            new RunProperties(
                                new NoProof(),
                                new WebHidden()),
                            new FieldChar { FieldCharType = FieldCharValues.Separate }),
                        new Run(
                            new RunProperties(
                                new NoProof(),
                                new WebHidden()),
                            new Text("3")),
                        new Run(
                            new RunProperties(
                                new NoProof(),
                                new WebHidden()),
                            new FieldChar { FieldCharType = FieldCharValues.End }))
                    { Anchor = pageRef, History = true });
        }

        /// <summary>
        /// Returns the paragraph's XML, or an empty string if the paragraph is null.
        /// </summary>
        public string GetContent()
        {
            if (_content != null)
                return _content.OuterXml;
            else
                return string.Empty;
        }

        /// <summary>
        /// Returns the same paragraph instance on every call, not a new one.
        /// </summary>
        public OpenXmlElement GetOpenXmlElement()
        {
            return _content;
        }
    }
}
