/*
 * Builds a Word table-of-contents content control as an in-memory SdtBlock, lets callers add entry
 * paragraphs to it, and reads it back as XML or as the element itself. The constructor creates the
 * block, and AddEntry and both getters all work on that block. Entries can be the paragraphs that
 * TableOfContentEntry produces, passed in through its GetOpenXmlElement.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Linq;
using System.Text;

namespace Almevan.Report
{
    public class TableOfContent
    {
        /// <summary>
        /// The whole control, set once by the constructor. Its child at index 1 is the content
        /// block that entries are appended to.
        /// </summary>
        private SdtBlock _content = null;

        public TableOfContent()
        {
            // Child 0 holds run formatting and marks the block as a Table of Contents doc part.
            // Child 1 holds a Contents heading and a TOC2 paragraph with a complete TOC field
            // (begin, code, separate, end) whose result is empty. The begin marker is flagged
            // dirty so Word recalculates the field. The code pulls heading levels 1 to 3 and maps
            // each listed style to level 4.
            _content = new SdtBlock(
                  new SdtProperties(
                      new RunProperties(
                          new RunFonts { Ascii = "Calibri", EastAsiaTheme = ThemeFontValues.MinorHighAnsi, HighAnsi = "Calibri", ComplexScriptTheme = ThemeFontValues.MinorBidi },
                          new Bold() { Val = false },
                          new BoldComplexScript() { Val = false },
                          new Color() { Val = "auto" },
                          new FontSize() { Val = "22" },
                          new FontSizeComplexScript() { Val = "22" },
                          new Languages() { Val = "en-CA" }),
                      new SdtId() { Val = 116344159 },
                      new SdtContentDocPartObject(
                          new DocPartGallery { Val = "Table of Contents" },
                          new DocPartUnique())),
                  new SdtContentBlock(
                      new Paragraph(
                          new ParagraphProperties(
                              new ParagraphStyleId() { Val = "TOCHeading" }),
                          new Run(
                              new Text("Contents"))),
                      new Paragraph(
                          new ParagraphProperties(
                              new ParagraphStyleId() { Val = "TOC2" },
                              new Tabs(
                                  new TabStop { Val = TabStopValues.Right, Leader = TabStopLeaderCharValues.Dot, Position = new Int32Value(9350) }),
                              new RunProperties(
                                  new RunFonts() { AsciiTheme = ThemeFontValues.MinorHighAnsi, EastAsiaTheme = ThemeFontValues.MinorEastAsia, HighAnsiTheme = ThemeFontValues.MinorHighAnsi },
                                  new NoProof(),
                                  new Languages() { EastAsia = "en-CA" })),
                          new Run(
                              new FieldChar { FieldCharType = FieldCharValues.Begin, Dirty = true }),
                          new Run(
                              new FieldCode(" TOC \\o \"1-3\" \\h \\z \\t \"Trigger Event Name,4,TriggerEventNameComparison,4,Segment Name,4,SegmentNameComparison,4,Data Type Name,4,DataTypeNameComparison,4,Table Name,4,TableNameComparison,4")),
                          new Run(
                              new FieldChar { FieldCharType = FieldCharValues.Separate }),
                          new Run(
                              new FieldChar { FieldCharType = FieldCharValues.End }))));
        }

        /// <summary>
        /// Appends the given elements to the end of the content block, after the field paragraph,
        /// so entries appear in the order of the calls. A null array is ignored without error.
        /// </summary>
        public void AddEntry(params OpenXmlElement[] elements)
        {
            // Count() > 1 confirms that the content block at index 1 exists before the code
            // indexes into it.
            if (elements != null && _content != null && _content.Count() > 1)
            {
                _content.ElementAt(1).Append(elements);
            }
        }

        /// <summary>
        /// Serialises the block as it stands now, including every entry appended so far.
        /// </summary>
        public string GetContent()
        {
            if (_content != null)
                return _content.OuterXml;
            else
                return string.Empty;
        }

        /// <summary>
        /// Returns the live block, not a copy, so later AddEntry calls change what the caller
        /// already holds.
        /// </summary>
        public OpenXmlElement GetOpenXmlElement()
        {
            return _content;
        }
    }
}
