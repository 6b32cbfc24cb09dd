/*
 * Builds iTextSharp PDF content for reports: documents, full-width layout tables, styled titles
 * and paragraphs, lists, zebra-striped data grids and a connection summary. Initialize, run once
 * by the static constructor, loads the two base fonts and the gray and orange palette into static
 * fields that every builder reads. A caller creates a Document, opens it, adds the elements these
 * methods return, then closes it. The grid builders turn either a list of string rows or a
 * TableData tree into a PdfPTable. Cells that hold a TableData recurse back into CreateGrid, which
 * yields nested tables.
 */
using Almevan.Report.Resources;
using Almevan.Shared;
using Almevan.Shared.Util;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace Almevan.Report.Util
{
    public static class PDFUtil
    {
        #region constants 

        /// <summary>
        /// Used as the spacing before and after every paragraph and as the left and right padding
        /// of grid cells; POS_1 also equals it.
        /// </summary>
        private const float PADDING = 5.0F;

        /// <summary>
        /// Each WIDTH_n is n times 49, so WIDTH_12 is 588. A PdfPTable treats these as relative
        /// widths: { WIDTH_2, WIDTH_10 } gives a 2:10 split of the table width.
        /// </summary>
        public const float WIDTH_1 = 49.0F;
        public const float WIDTH_2 = 98.0F;
        public const float WIDTH_3 = 147.0F;
        public const float WIDTH_4 = 196.0F;
        public const float WIDTH_5 = 245.0F;
        public const float WIDTH_6 = 294.0F;
        public const float WIDTH_7 = 343.0F;
        public const float WIDTH_8 = 392.0F;
        public const float WIDTH_9 = 441.0F;
        public const float WIDTH_10 = 490.0F;
        public const float WIDTH_11 = 539.0F;
        public const float WIDTH_12 = 588.0F;

        /// <summary>
        /// Each POS_n is PADDING plus 49 times (n - 1), the left edge of column n on the same
        /// 49-unit grid. For example, POS_3 = 5 + 98 = 103.
        /// </summary>
        public const float POS_1 = 5.0F;
        public const float POS_2 = 54.0F;
        public const float POS_3 = 103.0F;
        public const float POS_4 = 152.0F;
        public const float POS_5 = 201.0F;
        public const float POS_6 = 250.0F;
        public const float POS_7 = 299.0F;
        public const float POS_8 = 348.0F;
        public const float POS_9 = 397.0F;
        public const float POS_10 = 446.0F;
        public const float POS_11 = 495.0F;
        public const float POS_12 = 544.0F;

        /// <summary>
        /// These match iTextSharp's Element alignment codes and are assigned directly to
        /// PdfPCell.HorizontalAlignment.
        /// </summary>
        public const int ALIGN_LEFT = 0;
        public const int ALIGN_RIGHT = 2;
        #endregion constants

        #region properties

        /// <summary>
        /// Set by Initialize; each holds either the Myriad Pro file or a Helvetica fallback, so the
        /// field names do not guarantee the face actually used.
        /// </summary>
        private static BaseFont MYRIADPRO_LIGHT;
        private static BaseFont MYRIADPRO_SEMIBOLD;

        #endregion properties

        #region color constants

        /// <summary>
        /// Shared cell and text colors for all builders, created in Initialize; CLEAR_GRAY and
        /// LIGHT_GRAY fill body and header cells, ORANGE colors warnings.
        /// </summary>
        private static BaseColor CLEAR_GRAY;
        private static BaseColor LIGHT_GRAY;
        private static BaseColor MEDIUM_GRAY;
        private static BaseColor GRAY;
        private static BaseColor ORANGE;

        #endregion color constants

        #region constructors

        /// <summary>
        /// Runs before any member of the class is used, so the fonts and colors are never null when
        /// a builder reads them.
        /// </summary>
        static PDFUtil()
        {
            PDFUtil.Initialize();
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// Public, so it can be called again; each call rebuilds all fonts and colors and replaces
        /// the static fields.
        /// </summary>
        public static void Initialize()
        {
            // Font files are looked up under the machine-wide application data folder, not beside
            // the executable.
            string baseDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string lightFontPath = Path.Combine(baseDirectory, "Caristix", "Common", "Report", "PDF", "MYRIADPRO-LIGHT.otf");
            string semiboldFontPath = Path.Combine(baseDirectory, "Caristix", "Common", "Report", "PDF", "MYRIADPRO-SEMIBOLD.otf");
            // The Myriad Pro fonts are not shipped: the PDF library's built-in Helvetica stands in when they are absent.
            PDFUtil.MYRIADPRO_LIGHT = File.Exists(lightFontPath)
                ? BaseFont.CreateFont(lightFontPath, BaseFont.CP1252, true)
                : BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
            // Loaded fonts are CP1252-encoded and the third argument embeds them in the PDF; the
            // Helvetica fallbacks are standard fonts and are not embedded.
            PDFUtil.MYRIADPRO_SEMIBOLD = File.Exists(semiboldFontPath)
                ? BaseFont.CreateFont(semiboldFontPath, BaseFont.CP1252, true)
                : BaseFont.CreateFont(BaseFont.HELVETICA_BOLD, BaseFont.CP1252, false);

            PDFUtil.CLEAR_GRAY = new BaseColor(Color.FromArgb(228, 227, 223));
            PDFUtil.LIGHT_GRAY = new BaseColor(Color.FromArgb(208, 202, 194));
            PDFUtil.MEDIUM_GRAY = new BaseColor(Color.FromArgb(134, 132, 126));
            PDFUtil.GRAY = new BaseColor(Color.FromArgb(109, 104, 98));
            PDFUtil.ORANGE = new BaseColor(Color.DarkOrange);
        }

        #region document

        /// <summary>
        /// Binds a PdfWriter to a new file stream. FileMode.Create overwrites any existing file at
        /// filePath. The document comes back unopened: the caller must Open it before adding
        /// content and Close it to finish the file.
        /// </summary>
        public static Document CreateDocument(string filePath)
        {
            Document document = new Document();
            PdfWriter.GetInstance(document, new FileStream(filePath, FileMode.Create));

            return document;
        }

        /// <summary>
        /// Writes a one-page PDF holding only the image. The returned Document is already closed,
        /// so nothing more can be added to it.
        /// </summary>
        public static Document CreateImageDocument(string filePath, System.Drawing.Image image)
        {
            Document document = PDFUtil.CreateDocument(filePath);
            document.Open();

            using (MemoryStream memoryStream = new MemoryStream())
            {
                // The System.Drawing image is re-encoded as PNG so iTextSharp can read it from
                // bytes, whatever the source format was.
                image.Save(memoryStream, ImageFormat.Png);

                iTextSharp.text.Image pdfImage = iTextSharp.text.Image.GetInstance(memoryStream.ToArray());
                // Scales to the page area inside the margins and keeps the aspect ratio, so a
                // large image shrinks to fit.
                pdfImage.ScaleToFit(document.Right - document.Left, document.Top - document.Bottom);

                document.Add(pdfImage);
            }

            document.Close();

            return document;
        }

        #endregion document

        #region aligments

        /// <summary>
        /// Full-width borderless layout grid used to place elements side by side; pair it with
        /// CreateAlignmentCell so no lines are drawn.
        /// </summary>
        public static iTextSharp.text.pdf.PdfPTable CreateAlignmentTable(int numColumns)
        {
            return new iTextSharp.text.pdf.PdfPTable(numColumns)
            {
                WidthPercentage = 100.0F
            };
        }

        public static iTextSharp.text.pdf.PdfPTable CreateAlignmentTable(float[] relativeWidths)
        {
            return new iTextSharp.text.pdf.PdfPTable(relativeWidths)
            {
                WidthPercentage = 100.0F
            };
        }

        public static iTextSharp.text.pdf.PdfPCell CreateAlignmentCell()
        {
            return new iTextSharp.text.pdf.PdfPCell
            {
                Border = iTextSharp.text.Rectangle.NO_BORDER
            };
        }

        /// <summary>
        /// Passing false keeps the image at its own size instead of stretching it to the cell
        /// width.
        /// </summary>
        public static iTextSharp.text.pdf.PdfPCell CreateImageCell(byte[] imageData)
        {
            return new iTextSharp.text.pdf.PdfPCell(iTextSharp.text.Image.GetInstance(imageData), false)
            {
                Border = iTextSharp.text.Rectangle.NO_BORDER
            };
        }

        #endregion alignments

        #region paragraphs

        /// <summary>
        /// Top-level heading: Myriad Pro Light, or its fallback, at 21 points, with the standard
        /// paragraph spacing.
        /// </summary>
        public static iTextSharp.text.Paragraph CreateTitle1(string text)
        {
            iTextSharp.text.Paragraph paragraph = CreateParagraph();
            iTextSharp.text.Phrase phrase = new iTextSharp.text.Phrase(text, new iTextSharp.text.Font(PDFUtil.MYRIADPRO_LIGHT, 21.0F));
            paragraph.Add(phrase);

            return paragraph;
        }

        public static iTextSharp.text.Paragraph CreateTitle2(string text)
        {
            iTextSharp.text.Paragraph paragraph = CreateParagraph();
            iTextSharp.text.Phrase phrase = new iTextSharp.text.Phrase(text, new iTextSharp.text.Font(PDFUtil.MYRIADPRO_SEMIBOLD, 13.0F));
            paragraph.Add(phrase);

            return paragraph;
        }

        /// <summary>
        /// Body text at Helvetica 8 normal, inside a paragraph spaced PADDING above and below.
        /// </summary>
        public static iTextSharp.text.Paragraph CreateParagraph(string text)
        {
            iTextSharp.text.Paragraph paragraph = CreateParagraph();

            iTextSharp.text.Phrase phrase = CreateText(text);

            paragraph.Add(phrase);

            return paragraph;
        }

        /// <summary>
        /// Renders "label text" on one line: the label in bold with a trailing space, then the text
        /// in normal weight, both Helvetica 8.
        /// </summary>
        public static iTextSharp.text.Paragraph CreateParagraph(string label, string text)
        {
            iTextSharp.text.Paragraph paragraph = CreateParagraph();

            paragraph.Add(new iTextSharp.text.Phrase(label + " ", new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 8, iTextSharp.text.Font.BOLD)));
            paragraph.Add(CreateText(text));

            return paragraph;
        }

        /// <summary>
        /// Returns a Phrase rather than a Paragraph, so several lines can be stacked in one
        /// container with no extra spacing. The newline chunk ends the line. No space is added
        /// between label and text, so the label must include its own separator.
        /// </summary>
        public static iTextSharp.text.Phrase CreateLine(string label, string text)
        {
            iTextSharp.text.Phrase line = new iTextSharp.text.Phrase();
            line.Add(new iTextSharp.text.Chunk(label, new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 8, iTextSharp.text.Font.BOLD)));
            line.Add(new iTextSharp.text.Chunk(text, new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 8, iTextSharp.text.Font.NORMAL)));
            line.Add(new iTextSharp.text.Chunk("\n"));

            return line;
        }

        /// <summary>
        /// Same layout as the labelled paragraph, but at 10 points in orange.
        /// </summary>
        public static iTextSharp.text.Paragraph CreateWarning(string label, string text)
        {
            iTextSharp.text.Paragraph paragraph = CreateParagraph();

            paragraph.Add(new iTextSharp.text.Phrase(label + " ", new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 10, iTextSharp.text.Font.BOLD, ORANGE)));
            paragraph.Add(new iTextSharp.text.Phrase(text, new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 10, iTextSharp.text.Font.NORMAL, ORANGE)));

            return paragraph;
        }

        /// <summary>
        /// Shared base for every paragraph builder, so spacing changes apply to all of them.
        /// </summary>
        private static iTextSharp.text.Paragraph CreateParagraph()
        {
            return new iTextSharp.text.Paragraph()
            {
                SpacingBefore = PADDING,
                SpacingAfter = PADDING
            };
        }

        #endregion paragraphs

        #region texts

        public static iTextSharp.text.Phrase CreateText(string text)
        {
            return new iTextSharp.text.Phrase(text, new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 8, iTextSharp.text.Font.NORMAL));
        }

        public static iTextSharp.text.Phrase CreateBoldText(string text)
        {
            return new iTextSharp.text.Phrase(text, new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 8, iTextSharp.text.Font.BOLD));
        }

        #endregion texts

        #region lists

        /// <summary>
        /// One list item per string, in 8-point Helvetica italic; an empty list gives a List with
        /// no items.
        /// </summary>
        public static iTextSharp.text.List CreateList(List<string> items)
        {
            iTextSharp.text.List list = new iTextSharp.text.List();

            foreach (string item in items)
            {
                iTextSharp.text.ListItem listItem = new iTextSharp.text.ListItem(
                    new iTextSharp.text.Phrase(item, new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 8, iTextSharp.text.Font.ITALIC))
                );

                list.Add(listItem);
            }

            return list;
        }

        #endregion lists

        #region tables

        /// <summary>
        /// With no label or description, only the first data row becomes the repeating header.
        /// </summary>
        public static iTextSharp.text.pdf.PdfPTable CreateGrid(float[] relativeWidths, List<List<string>> data)
        {
            return CreateGrid(string.Empty, string.Empty, relativeWidths, data);
        }

        public static iTextSharp.text.pdf.PdfPTable CreateGrid(string label, float[] relativeWidths, List<List<string>> data)
        {
            return CreateGrid(label, string.Empty, relativeWidths, data);
        }


        /// <summary>
        /// The first inner list in data is always the header row and the rest are body rows. Header
        /// cells are bold on light gray; null body values become empty strings. Each row should
        /// hold relativeWidths.Length cells for rows to line up.
        /// </summary>
        public static iTextSharp.text.pdf.PdfPTable CreateGrid(string label, string description, float[] relativeWidths, List<List<string>> data)
        {
            iTextSharp.text.pdf.PdfPTable table = new iTextSharp.text.pdf.PdfPTable(relativeWidths);
            table.WidthPercentage = 100.0F;

            // Starts at 1 for the header data row and grows by one for each optional title row.
            // For example, with both label and description set, the first three rows repeat at the
            // top of every page.
            int numHeadersRow = 1;

            if (!string.IsNullOrEmpty(label))
            {
                iTextSharp.text.pdf.PdfPCell cell = PDFUtil.CreateAlignmentCell();
                cell.Phrase = new iTextSharp.text.Phrase(label, new iTextSharp.text.Font(PDFUtil.MYRIADPRO_SEMIBOLD, 13.0F));
                cell.Colspan = relativeWidths.Length;

                table.AddCell(cell);

                numHeadersRow++;
            }

            if (!string.IsNullOrEmpty(description))
            {
                iTextSharp.text.pdf.PdfPCell cell = PDFUtil.CreateAlignmentCell();
                cell.Phrase = new iTextSharp.text.Phrase(description, new iTextSharp.text.Font(PDFUtil.MYRIADPRO_LIGHT, 13.0F));
                cell.Colspan = relativeWidths.Length;

                table.AddCell(cell);

                numHeadersRow++;
            }

            // even flips after every row, the header included, so the first body row sees true and
            // is drawn white, the second clear gray, and so on.
            bool head = true;
            bool even = false;
            foreach (List<string> row in data)
            {
                foreach (string column in row)
                {
                    if (head)
                    {
                        table.AddCell(PDFUtil.CreateHeaderCell(column, true));
                    }
                    else
                    {
                        // The string overload of CreateDefaultCell does not replace null, so the
                        // substitution is done here.
                        table.AddCell(PDFUtil.CreateDefaultCell((column != null) ? column : string.Empty, even, false));
                    }
                }

                head = false;
                even = !even;
            }

            // iTextSharp repeats the first numHeadersRow rows when the table breaks across pages.
            table.HeaderRows = numHeadersRow;

            return table;
        }

        /// <summary>
        /// Builds a grid from a TableData tree. Optional title and description rows span every
        /// column. Rows marked IsHeader are counted as repeating headers. Any cell holding a nested
        /// TableData becomes a whole sub-table through CreateTableCell.
        /// </summary>
        public static iTextSharp.text.pdf.PdfPTable CreateGrid(TableData tableData)
        {
            iTextSharp.text.pdf.PdfPTable outerInstanceTable = new iTextSharp.text.pdf.PdfPTable(tableData.RelativeWidths.ToArray());
            outerInstanceTable.WidthPercentage = 100.0F;

            // Starts at 0 because header rows come from IsHeader flags, not from position. Since
            // HeaderRows counts the first N rows, header rows must come before body rows to repeat
            // correctly.
            int numHeadersRow = 0;

            if (!string.IsNullOrEmpty(tableData.Title))
            {
                 iTextSharp.text.pdf.PdfPCell titleCell = PDFUtil.CreateAlignmentCell();
                titleCell.Phrase = new iTextSharp.text.Phrase(tableData.Title, new iTextSharp.text.Font(PDFUtil.MYRIADPRO_SEMIBOLD, 13.0F));
                titleCell.Colspan = tableData.RelativeWidths.Count;

                outerInstanceTable.AddCell(titleCell);

                numHeadersRow++;
            }

            if (!string.IsNullOrEmpty(tableData.Description))
            {
                 iTextSharp.text.pdf.PdfPCell descriptionCell = PDFUtil.CreateAlignmentCell();
                descriptionCell.Phrase = new iTextSharp.text.Phrase(tableData.Description, new iTextSharp.text.Font(PDFUtil.MYRIADPRO_LIGHT, 13.0F));
                descriptionCell.Colspan = tableData.RelativeWidths.Count;

                outerInstanceTable.AddCell(descriptionCell);

                numHeadersRow++;
            }

            bool even = false;
            foreach (TableDataRow row in tableData.Rows)
            {
                foreach (TableDataCell cell in row.Cells)
                {
                    if (row.IsHeader)
                    {
                        outerInstanceTable.AddCell(cell.IsTable ? PDFUtil.CreateTableCell(cell.Table) : PDFUtil.CreateHeaderCell(cell));
                    }
                    else
                    {
                        // & binds tighter than ||, so a row is white when automatic striping is on
                        // and even is true, or whenever row.ColorSwitch is set. With striping off,
                        // only ColorSwitch rows are white and the rest are clear gray.
                        outerInstanceTable.AddCell(cell.IsTable ? PDFUtil.CreateTableCell(cell.Table) : PDFUtil.CreateDefaultCell(cell, tableData.AutoAlternateRowColor & even || row.ColorSwitch));
                    }
                }

                if (row.IsHeader)
                {
                    numHeadersRow++;
                }

                // Toggled for header rows too, so header rows shift the stripe order of the body
                // rows that follow.
                even = !even;
            }

            outerInstanceTable.HeaderRows = numHeadersRow;

            return outerInstanceTable;
        }
        #endregion tables

        #region custom

        /// <summary>
        /// Lays out a two-column block: the bold label on the left (WIDTH_2) and, on the right
        /// (WIDTH_10), a list with the connection's name, its type, and, when present, one item
        /// each for its parameters and arguments.
        /// </summary>
        public static iTextSharp.text.IElement CreateDataAccessConnectionSection(string label, DataAccessConnection dataAccessConnection)
        {
            iTextSharp.text.pdf.PdfPTable table = PDFUtil.CreateAlignmentTable(new float[] { PDFUtil.WIDTH_2, PDFUtil.WIDTH_10 });

            iTextSharp.text.pdf.PdfPCell cellTitle = PDFUtil.CreateAlignmentCell();
            cellTitle.AddElement(PDFUtil.CreateBoldText(label));

            List<string> items = new List<string>();
            // The resource strings are format strings whose {0} takes the connection name or type.
            items.Add(string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDataAccessConnectionName"), dataAccessConnection.Name));
            items.Add(string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDataAccessConnectionType"), dataAccessConnection.Type));

            if (dataAccessConnection.ContainsParameter)
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendLine(ResourceUtil.GetResource(Resource.ResourceManager, "lblDataAccessConnectionParameters"));

                foreach (DataAccessConnectionParameter parameter in dataAccessConnection.Parameters)
                {
                    // Required entries get four leading spaces; optional ones get three spaces
                    // plus an opening bracket, so names line up in both cases. Each entry is its
                    // own line inside a single list item.
                    string format = (parameter.IsRequired) ? "    {0} {1}" : "   [{0} {1}]";
                    // Values flagged as sensitive are masked before they reach the PDF.
                    string value = (parameter.ContainsSensibleInformation) ? PDFUtil.RemoveSensibleInformation(parameter.Value) : parameter.Value;

                    builder.AppendLine(string.Format(format, parameter.Name, value));
                }

                items.Add(builder.ToString());
            }

            if (dataAccessConnection.ContainsArgument)
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendLine(ResourceUtil.GetResource(Resource.ResourceManager, "lblDataAccessConnectionArguments"));

                foreach (DataAccessConnectionArgument parameter in dataAccessConnection.Arguments)
                {
                    string format = (parameter.IsRequired) ? "    {0} {1}" : "   [{0} {1}]";
                    string value = (parameter.ContainsSensibleInformation) ? PDFUtil.RemoveSensibleInformation(parameter.Value) : parameter.Value;

                    builder.AppendLine(string.Format(format, parameter.Name, value));
                }

                items.Add(builder.ToString());
            }

            iTextSharp.text.pdf.PdfPCell cellValue = PDFUtil.CreateAlignmentCell();
            cellValue.AddElement(PDFUtil.CreateList(items));

            table.AddCell(cellTitle);
            table.AddCell(cellValue);

            return table;
        }

        /// <summary>
        /// Keeps the length but hides the content: "secret" becomes "******". Null and empty values
        /// come back unchanged.
        /// </summary>
        private static string RemoveSensibleInformation(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return new string('*', value.Length);
            }

            return value;
        }

        /// <summary>
        /// Recurses into CreateGrid, so nesting goes as deep as the TableData tree and each level
        /// applies its own title, header and striping rules.
        /// </summary>
        private static iTextSharp.text.pdf.PdfPCell CreateTableCell(TableData tableData)
        {
            return new iTextSharp.text.pdf.PdfPCell(PDFUtil.CreateGrid(tableData));
        }

        /// <summary>
        /// Bit flags: combine sides with | and cast to int for PdfPCell.Border; All (15) sets all
        /// four bits and None (0) sets none.
        /// </summary>
        public enum Border
        {
            None = 0,
            Left = 8,
            Top = 4,
            Right = 2,
            Bottom = 1,
            All = 15
        }

        /// <summary>
        /// A null cell or unset values fall back to empty text, bold, and a span of one column.
        /// </summary>
        private static iTextSharp.text.pdf.PdfPCell CreateHeaderCell(TableDataCell tableDataCell)
        {
            string text = (tableDataCell != null) ? tableDataCell.Text : string.Empty;
            bool bold = (tableDataCell != null && tableDataCell.Bold != null) ? tableDataCell.Bold.Value : true;

            iTextSharp.text.pdf.PdfPCell pdfPCell = PDFUtil.CreateHeaderCell(text, bold);
            pdfPCell.Colspan = (tableDataCell != null && tableDataCell.ColSpan != null) ? tableDataCell.ColSpan.Value : 1;
            
            return pdfPCell;
        }

        /// <summary>
        /// Header style: Helvetica 8 on light gray with horizontal padding. Null text becomes an
        /// empty phrase.
        /// </summary>
        private static iTextSharp.text.pdf.PdfPCell CreateHeaderCell(string text, bool bold)
        {
            int font = (bold) ? iTextSharp.text.Font.BOLD : iTextSharp.text.Font.NORMAL;

            return new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(
                 text ?? string.Empty,
                 new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 8, font)
            ))
            {
                BackgroundColor = PDFUtil.LIGHT_GRAY,
                PaddingLeft = PDFUtil.PADDING,
                PaddingRight = PDFUtil.PADDING
            };
        }

        /// <summary>
        /// Applies the cell's optional overrides: bold defaults to false, Border to All, ColSpan to
        /// 1 and alignment to ALIGN_LEFT. A set Border value is used as a raw iTextSharp border
        /// mask.
        /// </summary>
        private static iTextSharp.text.pdf.PdfPCell CreateDefaultCell(TableDataCell tableDataCell, bool colorSwitch)
        {
            string text = (tableDataCell != null) ? tableDataCell.Text : string.Empty;
            bool bold = (tableDataCell != null && tableDataCell.Bold != null) ? tableDataCell.Bold.Value : false;

            iTextSharp.text.pdf.PdfPCell pdfPCell = PDFUtil.CreateDefaultCell(text, colorSwitch, bold);
            pdfPCell.Border = (tableDataCell != null && tableDataCell.Border != null) ? tableDataCell.Border.Value : (int)PDFUtil.Border.All;
            pdfPCell.Colspan = (tableDataCell != null && tableDataCell.ColSpan != null) ? tableDataCell.ColSpan.Value : 1;
            pdfPCell.HorizontalAlignment = (tableDataCell != null && tableDataCell.HorizontalAlignment != null) ? tableDataCell.HorizontalAlignment.Value : PDFUtil.ALIGN_LEFT;

            return pdfPCell;
        }

        /// <summary>
        /// Body cells use 6-point Helvetica, smaller than the 8-point header text. colorSwitch true
        /// means white, false means clear gray.
        /// </summary>
        private static iTextSharp.text.pdf.PdfPCell CreateDefaultCell(string text, bool colorSwitch, bool bold)
        {
            int font = (bold) ? iTextSharp.text.Font.BOLD : iTextSharp.text.Font.NORMAL;

            return new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(
                 text,
                 new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 6, font)
            ))
            {
                BackgroundColor = (colorSwitch) ? iTextSharp.text.BaseColor.White : PDFUtil.CLEAR_GRAY,
                PaddingLeft = PDFUtil.PADDING,
                PaddingRight = PDFUtil.PADDING
            };
        }

        #endregion custom

        #endregion methods
    }
}
