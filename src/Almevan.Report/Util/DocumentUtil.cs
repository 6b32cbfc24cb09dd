using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Almevan.Report.Util
{
    using Table = DocumentFormat.OpenXml.Wordprocessing.Table;

    public static class DocumentUtil
    {
        /// <summary>
        /// Creates the page spacing.
        /// </summary>
        /// <returns></returns>
        public static OpenXmlElement CreatePageSpacing()
        {
            return new Paragraph(
                                   new ParagraphProperties(
                                       new SpacingBetweenLines()
                                       {
                                           After = "200",
                                           Line = "276",
                                           LineRule = LineSpacingRuleValues.Auto
                                       },
                                       new ContextualSpacing() { Val = new OnOffValue(false) }
                                   ),
                                   new Run(
                                       new Break()
                                       {
                                           Type = BreakValues.Page
                                       }
                                   )
                               );
        }

        /// <summary>
        /// Creates the blank paragraph.
        /// </summary>
        /// <returns></returns>
        public static OpenXmlElement CreateBlankParagraph()
        {
            return new Paragraph();
        }

        /// <summary>
        /// Creates the hyperlink paragraph.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="hyperlink">The hyperlink.</param>
        /// <returns></returns>
        public static OpenXmlElement CreateHyperlinkParagraph(string style, HyperlinkElement hyperlink)
        {
            return new Paragraph(
                                    new ParagraphProperties(
                                        new ParagraphStyleId() { Val = style }
                                    ),
                                     new Run(
                                         new Text()
                                         {
                                             Space = SpaceProcessingModeValues.Preserve,
                                             Text = Almevan.Shared.Util.XmlUtil.SanitizeXmlString(hyperlink.Prefix)
                                         }
                                     ),
                                    new Hyperlink(
                                        new Run(
                                            new RunProperties(
                                                new RunStyle() { Val = "Hyperlink" },
                                                new NoProof(),
                                                new WebHidden()
                                            ),
                                            new Text()
                                            {
                                                Space = SpaceProcessingModeValues.Preserve,
                                                Text = Almevan.Shared.Util.XmlUtil.SanitizeXmlString(hyperlink.Hyperlink)
                                            }
                                        )
                                    )
                                    { Anchor = hyperlink.PageRef, History = new OnOffValue(true) },
                                     new Run(
                                         new Text()
                                         {
                                             Space = SpaceProcessingModeValues.Preserve,
                                             Text = Almevan.Shared.Util.XmlUtil.SanitizeXmlString(hyperlink.Suffix)
                                         }
                                     )
                                   );
        }

        /// <summary>
        /// Creates the bookmark start.
        /// </summary>
        /// <param name="bookmarkId">The bookmark identifier.</param>
        /// <param name="bookmarkRef">The bookmark reference.</param>
        /// <returns></returns>
        public static OpenXmlElement CreateBookmarkStart(int bookmarkId, string bookmarkRef)
        {
            return new BookmarkStart()
            {
                Id = bookmarkId.ToString(),
                Name = bookmarkRef
            };
        }

        /// <summary>
        /// Creates the bookmark end.
        /// </summary>
        /// <param name="bookmarkId">The bookmark identifier.</param>
        /// <returns></returns>
        public static OpenXmlElement CreateBookmarkEnd(int bookmarkId)
        {
            return new BookmarkEnd() { Id = bookmarkId.ToString() };
        }

        /// <summary>
        /// Creates the text paragraph.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        public static OpenXmlElement CreateTextParagraph(string style, string text)
        {
            string bookmarkRef;
            return CreateTextParagraph(style, text, null, out bookmarkRef);
        }

        /// <summary>
        /// Creates the text paragraph.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="text">The text.</param>
        /// <param name="bookmarkId">The bookmark ID.</param>
        /// <param name="bookmarkRef">The bookmark reference.</param>
        /// <returns></returns>
        public static OpenXmlElement CreateTextParagraph(string style, string text, int? bookmarkId, string bookmarkRef)
        {
            string bookmarkRef2 = string.Empty;

            return CreateTextParagraph(style, text, bookmarkId, ref bookmarkRef, false, null, ref bookmarkRef2, false);
        }

        /// <summary>
        /// Creates the text paragraph.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="text">The text.</param>
        /// <param name="bookmarkId">The bookmark ID.</param>
        /// <param name="bookmarkRef">The bookmark reference.</param>
        /// <returns></returns>
        public static OpenXmlElement CreateTextParagraph(string style, string text, int? bookmarkId, out string bookmarkRef)
        {
            bookmarkRef = string.Empty;
            string bookmarkRef2 = string.Empty;

            return CreateTextParagraph(style, text, bookmarkId, ref bookmarkRef, true, null, ref bookmarkRef2, false);
        }

        /// <summary>
        /// Creates the text paragraph.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="text">The text.</param>
        /// <param name="bookmarkId2">The bookmark ID2.</param>
        /// <param name="bookmarkRef2">The bookmark reference2.</param>
        /// <param name="IsSecond">if set to <c>true</c> [is second].</param>
        /// <returns></returns>
        public static OpenXmlElement CreateTextParagraph(string style, string text, int? bookmarkId2, string bookmarkRef2, bool IsSecond)
        {
            string bookmarkRef = string.Empty;

            return CreateTextParagraph(style, text, null, ref bookmarkRef, false, bookmarkId2, ref bookmarkRef2, false);
        }

        /// <summary>
        /// Creates the text paragraph.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="text">The text.</param>
        /// <param name="bookmarkId2">The bookmark ID2.</param>
        /// <param name="bookmarkRef2">The bookmark reference2.</param>
        /// <param name="IsSecond">if set to <c>true</c> [is second].</param>
        /// <returns></returns>
        public static OpenXmlElement CreateTextParagraph(string style, string text, int? bookmarkId2, out string bookmarkRef2, bool IsSecond)
        {
            bookmarkRef2 = string.Empty;
            string bookmarkRef = string.Empty;

            return CreateTextParagraph(style, text, null, ref bookmarkRef, true, bookmarkId2, ref bookmarkRef2, true);
        }

        /// <summary>
        /// Creates the text paragraph.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="text">The text.</param>
        /// <param name="bookmarkId">The bookmark ID.</param>
        /// <param name="bookmarkRef">The bookmark reference.</param>
        /// <param name="bookmarkId2">The bookmark ID2.</param>
        /// <param name="bookmarkRef2">The bookmark reference2.</param>
        /// <returns></returns>
        public static OpenXmlElement CreateTextParagraph(string style, string text, int? bookmarkId, string bookmarkRef, int? bookmarkId2, string bookmarkRef2)
        {
            return CreateTextParagraph(style, text, bookmarkId, ref bookmarkRef, false, bookmarkId2, ref bookmarkRef2, false);
        }

        /// <summary>
        /// Creates the text paragraph.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="text">The text.</param>
        /// <param name="bookmarkId">The bookmark ID.</param>
        /// <param name="bookmarkId2">The bookmark ID2.</param>
        /// <param name="bookmarkRef2">The bookmark reference2.</param>
        /// <param name="bookmarkRef">The bookmark reference.</param>
        /// <returns></returns>
        public static OpenXmlElement CreateTextParagraph(string style, string text, int? bookmarkId, out string bookmarkRef, int? bookmarkId2, string bookmarkRef2)
        {
            bookmarkRef = string.Empty;
            return CreateTextParagraph(style, text, bookmarkId, ref bookmarkRef, true, bookmarkId2, ref bookmarkRef2, false);
        }

        /// <summary>
        /// Creates the place holder paragraph.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="text">The text.</param>
        /// <param name="sdtAlias">The SDT alias.</param>
        /// <param name="sdtTag">The SDT tag.</param>
        /// <param name="sdtId">The SDT ID.</param>
        /// <param name="placeHolderId">The place holder ID.</param>
        /// <returns></returns>
        public static OpenXmlElement CreatePlaceHolderParagraph(string style, string text, string sdtAlias, string sdtTag, out int sdtId, out string placeHolderId)
        {
            string bookmarkRef;

            return CreatePlaceHolderParagraph(style, text, null, out bookmarkRef, sdtAlias, sdtTag, out sdtId, out placeHolderId);
        }

        /// <summary>
        /// Creates the place holder paragraph.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="text">The text.</param>
        /// <param name="bookmarkId">The bookmark ID.</param>
        /// <param name="bookmarkRef">The bookmark reference.</param>
        /// <param name="sdtAlias">The SDT alias.</param>
        /// <param name="sdtTag">The SDT tag.</param>
        /// <param name="sdtId">The SDT ID.</param>
        /// <param name="placeHolderId">The place holder ID.</param>
        /// <returns></returns>
        public static OpenXmlElement CreatePlaceHolderParagraph(string style, string text, int? bookmarkId, string bookmarkRef, string sdtAlias, string sdtTag, int sdtId, out string placeHolderId)
        {
            return CreatePlaceHolderParagraph(style, text, bookmarkId, ref bookmarkRef, sdtAlias, sdtTag, ref sdtId, out placeHolderId, false);
        }

        /// <summary>
        /// Creates the place holder paragraph.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="text">The text.</param>
        /// <param name="bookmarkId">The bookmark ID.</param>
        /// <param name="bookmarkRef">The bookmark reference.</param>
        /// <param name="sdtAlias">The SDT alias.</param>
        /// <param name="sdtTag">The SDT tag.</param>
        /// <param name="sdtId">The SDT ID.</param>
        /// <param name="placeHolderId">The place holder ID.</param>
        /// <returns></returns>
        public static OpenXmlElement CreatePlaceHolderParagraph(string style, string text, int? bookmarkId, out string bookmarkRef, string sdtAlias, string sdtTag, out int sdtId, out string placeHolderId)
        {
            bookmarkRef = string.Empty;
            sdtId = -1;
            return CreatePlaceHolderParagraph(style, text, bookmarkId, ref bookmarkRef, sdtAlias, sdtTag, ref sdtId, out placeHolderId, true);
        }

        /// <summary>
        /// Creates the picture paragraph.
        /// </summary>
        /// <param name="picture">The picture.</param>
        /// <returns></returns>
        public static OpenXmlElement CreatePictureParagraph(Picture picture)
        {
            return new Paragraph(
                        new Run(picture.GetOpenXmlElement())
                    );
        }

        /// <summary>
        /// Gets the new sdt id.
        /// </summary>
        /// <returns></returns>
        public static Int32 GetNewSdtId()
        {
            string tickString = DateTime.Now.Ticks.ToString();
            return Int32.Parse(tickString.Substring(tickString.Length - 9, 9));
        }

        /// <summary>
        /// Gets the new bookmark reference.
        /// </summary>
        /// <returns></returns>
        public static string GetNewBookmarkRef()
        {
            return Guid.NewGuid().ToString().Replace("-", string.Empty);
        }

        /// <summary>
        /// Finds the bookmarked paragraph.
        /// </summary>
        /// <param name="body">The body.</param>
        /// <param name="bookmarkRef">The bookmark reference.</param>
        /// <param name="exact">if set to <c>true</c> [exact].</param>
        /// <returns></returns>
        public static Paragraph FindBookmarkedParagraph(this OpenXmlElement body, string bookmarkRef, bool exact)
        {
            if (body != null && !string.IsNullOrEmpty(bookmarkRef))
            {
                var paragraphs = body.ToList().Where(p => p.ToList().Where(e => e is BookmarkStart
                                                                                     && (exact ? ((BookmarkStart)e).Name.ToString().Equals(bookmarkRef) : ((BookmarkStart)e).Name.ToString().Contains(bookmarkRef))
                                                                             ).Count() > 0);

                if (paragraphs.Count() > 0)
                {
                    return paragraphs.First() as Paragraph;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the bookmarked paragraph.
        /// </summary>
        /// <param name="body">The body.</param>
        /// <param name="bookmarkRefs">The bookmark refs.</param>
        /// <param name="exact">if set to <c>true</c> [exact].</param>
        /// <param name="searchOthersParagraph">if set to <c>true</c> [search others paragraph].</param>
        /// <returns></returns>
        public static Dictionary<string, List<Paragraph>> FindBookmarkedParagraph(this OpenXmlElement body, List<string> bookmarkRefs, bool exact, bool searchOthersParagraph)
        {
            Dictionary<string, List<Paragraph>> result = new Dictionary<string, List<Paragraph>>();

            if (body != null && bookmarkRefs != null && bookmarkRefs.Count > 0)
            {
                var paragraphs = body.ToList().Where(p => p.ToList().Where(e => e is BookmarkStart ? !exact ? bookmarkRefs.Where(b => ((BookmarkStart)e).Name.ToString().Contains(b)).Count() > 0 : bookmarkRefs.Contains(((BookmarkStart)e).Name.ToString()) : false
                                                                             ).Count() > 0).Select(p => p as Paragraph).Where(p => p != null);

                if (paragraphs.Count() > 0)
                {
                    foreach (Paragraph paragraph in paragraphs)
                    {
                        string curStyleID = string.Empty;

                        var bookmarkStarts = paragraph.ToList().Where(e => e is BookmarkStart ? !exact ? bookmarkRefs.Where(b => ((BookmarkStart)e).Name.ToString().Contains(b)).Count() > 0 : bookmarkRefs.Contains(((BookmarkStart)e).Name.ToString()) : false
                                                                             ).Select(e => e as BookmarkStart);
                        var styleIds = paragraph.ToList().SelectMany(p => p.ToList(), (p, s) => new { p = p, s = s }).Where(b => b.p is ParagraphProperties && b.s is ParagraphStyleId).Select(b => b.s as ParagraphStyleId);

                        if (styleIds.Count() > 0 && styleIds.First().Val.HasValue && !string.IsNullOrEmpty(styleIds.First().Val.Value))
                        {
                            curStyleID = styleIds.First().Val.Value;
                        }

                        if (bookmarkStarts.Count() > 0)
                        {
                            if (!result.ContainsKey(bookmarkStarts.First().Name))
                            {
                                result.Add(bookmarkStarts.First().Name, new List<Paragraph>());
                            }

                            List<Paragraph> additionalParagraph = new List<Paragraph>();

                            if (searchOthersParagraph)
                            {
                                //Search all of paragraph belong to current bookmark
                                OpenXmlElement nextSibling = paragraph.NextSibling();
                                bool cont = true;
                                while (cont && nextSibling != null && nextSibling is Paragraph)
                                {
                                    cont = false;

                                    var nextSiblingStyleIds = nextSibling.ToList().SelectMany(p => p.ToList(), (p, s) => new { p = p, s = s }).Where(b => b.p is ParagraphProperties && b.s is ParagraphStyleId).Select(b => b.s as ParagraphStyleId);

                                    if (string.IsNullOrEmpty(curStyleID) || (nextSiblingStyleIds.Count() > 0 && nextSiblingStyleIds.First().Val.HasValue && nextSiblingStyleIds.First().Val.Value.Equals(curStyleID)))
                                    {
                                        if (!(nextSibling.ToList().Count <= 0
                                            || nextSibling.ToList().Where(e => e is BookmarkStart || e is BookmarkEnd).Count() > 0))
                                        {
                                            additionalParagraph.Add(nextSibling as Paragraph);
                                            nextSibling = nextSibling.NextSibling();
                                            cont = true;
                                        }
                                    }
                                }
                            }

                            result[bookmarkStarts.First().Name].Add(paragraph);

                            foreach (Paragraph p in additionalParagraph)
                            {
                                result[bookmarkStarts.First().Name].Add(p);
                            }
                        }
                    }

                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the bookmarked table.
        /// </summary>
        /// <param name="body">The body.</param>
        /// <param name="bookmarkRef">The bookmark reference.</param>
        /// <param name="exact">if set to <c>true</c> [exact].</param>
        /// <returns></returns>
        public static Dictionary<string, Table> FindBookmarkedTable(this OpenXmlElement body, string bookmarkRef, bool exact)
        {
            Dictionary<string, Table> result = new Dictionary<string, Table>();

            if (body != null && !string.IsNullOrEmpty(bookmarkRef))
            {
                foreach (Table table in body.Where(t => t is Table && CheckTableContainsBookmark(t, bookmarkRef, exact)).Select(t => t as Table))
                {
                    result.Add(GetBookmarkInTable(table), table);
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Finds the specific bookmarked paragraph.
        /// </summary>
        /// <param name="dictionaryParagraphs">The dictionary paragraphs.</param>
        /// <param name="bookmarkRef">The bookmark reference.</param>
        /// <returns></returns>
        public static List<Paragraph> FindSpecificBookmarkedParagraph(this Dictionary<string, List<Paragraph>> dictionaryParagraphs, string bookmarkRef)
        {
            if (dictionaryParagraphs != null && dictionaryParagraphs.Count > 0 && !string.IsNullOrEmpty(bookmarkRef) && dictionaryParagraphs.ContainsKey(bookmarkRef))
            {
                return dictionaryParagraphs[bookmarkRef];
            }

            return null;
        }

        /// <summary>
        /// Finds the bookmarked table.
        /// </summary>
        /// <param name="dictionaryTables">The dictionary tables.</param>
        /// <param name="bookmarkRef">The bookmark reference.</param>
        /// <param name="sequenceColumnIndex">Index of the sequence column.</param>
        /// <param name="sequence">The sequence.</param>
        /// <returns></returns>
        public static TableRow FindBookmarkedTable(this Dictionary<string, Table> dictionaryTables, string bookmarkRef, int sequenceColumnIndex, int sequence)
        {
            if (dictionaryTables != null && dictionaryTables.ContainsKey(bookmarkRef) && !string.IsNullOrEmpty(bookmarkRef) && sequenceColumnIndex >= 0 && sequence >= 0)
            {
                return dictionaryTables[bookmarkRef].Where(r => r is TableRow).Select(r => GetSubTableRow(r as TableRow, sequenceColumnIndex)).SelectMany(p => p).Where(r => IsBookmarkedTableRow(r, sequenceColumnIndex, sequence)).FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Finds the bookmarked table.
        /// </summary>
        /// <param name="dictionaryTables">The dictionary tables.</param>
        /// <param name="bookmarkRef">The bookmark reference.</param>
        /// <param name="startIndex">The start index.</param>
        /// <returns></returns>
        public static List<TableRow> FindBookmarkedTable(this Dictionary<string, Table> dictionaryTables, string bookmarkRef, int startIndex)
        {
            if (dictionaryTables != null && dictionaryTables.ContainsKey(bookmarkRef) && !string.IsNullOrEmpty(bookmarkRef) && startIndex >= 0)
            {
                List<TableRow> resultTableRows = dictionaryTables[bookmarkRef].Where(r => r is TableRow).Select(r => r as TableRow).ToList();

                if (resultTableRows.Count > startIndex)
                {
                    return resultTableRows.GetRange(startIndex, resultTableRows.Count - startIndex);
                }
                else
                {
                    return new List<TableRow>();
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the name of the column.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="startColumn">The start column.</param>
        /// <returns></returns>
        public static List<string> GetColumnName(this Table table, int startColumn)
        {
            List<string> result = new List<string>();

            if (table != null && startColumn >= 0)
            {
                var tableRows = table.FirstOrDefault(p => p is TableRow);

                if (tableRows != null)
                {
                    var tableCells = tableRows.Where(p => p is TableCell).ToList();

                    for (int i = startColumn; i < tableCells.Count; i++)
                    {
                        Paragraph paragraph = tableCells[i].FirstOrDefault(p => p is Paragraph) as Paragraph;
                        BookmarkStart bookmarkStart = paragraph?.FirstOrDefault(p => p is BookmarkStart) as BookmarkStart;

                        string[] name = bookmarkStart?.Name?.HasValue == true ? bookmarkStart.Name.Value.Split('_') : null;

                        if (name != null && name.Length > 2)
                        {
                            result.Add(name[2]);
                        }
                        else
                        {
                            result.Add(tableCells[i].InnerText);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the remaining bookmarked table.
        /// </summary>
        /// <param name="dictionaryTables">The dictionary tables.</param>
        /// <param name="bookmarkRef">The bookmark reference.</param>
        /// <param name="sequenceColumnIndex">Index of the sequence column.</param>
        /// <param name="processedSequences">The processed sequences.</param>
        /// <returns></returns>
        public static List<TableRow> FindRemainingBookmarkedTable(this Dictionary<string, Table> dictionaryTables, string bookmarkRef, int sequenceColumnIndex, List<int> processedSequences)
        {
            if (dictionaryTables != null && dictionaryTables.ContainsKey(bookmarkRef) && !string.IsNullOrEmpty(bookmarkRef) && sequenceColumnIndex >= 0 && processedSequences != null && processedSequences.Count > 0)
            {
                Table curTable = dictionaryTables[bookmarkRef];
                List<TableRow> result = new List<TableRow>();

                foreach (TableRow row in curTable.Where(p => p is TableRow).Select(r => GetSubTableRow(r as TableRow, sequenceColumnIndex)).SelectMany(r => r))
                {
                    List<TableCell> cells = row.Where(c => c is TableCell).Select(c => c as TableCell).ToList();

                    if (cells.Count > sequenceColumnIndex)
                    {
                        Int32 sequence = Shared.Util.FormatUtil.TryParseInt(cells[sequenceColumnIndex].InnerText);
                        if (sequence > 0 && !processedSequences.Contains(sequence))
                        {
                            result.Add(row);
                        }
                    }
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Gets the table cell value.
        /// </summary>
        /// <param name="tableRow">The table row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <returns></returns>
        public static string GetTableCellValue(this TableRow tableRow, int columnIndex)
        {
            List<TableCell> tableCells = tableRow == null ? new List<TableCell>() : tableRow.Where(c => c is TableCell).Select(c => c as TableCell).ToList();

            if (columnIndex >= 0 && tableCells.Count > columnIndex)
            {
                return tableCells[columnIndex].InnerText;
            }

            return null;
        }

        /// <summary>
        /// Gets the paragraph content.
        /// </summary>
        /// <param name="listParagraph">The list paragraph.</param>
        /// <returns></returns>
        public static string GetParagraphContent(this List<Paragraph> listParagraph)
        {
            StringBuilder wordParagraph = new StringBuilder();

            if (listParagraph != null)
            {
                foreach (Paragraph paragraph in listParagraph)
                {
                    StringBuilder stringBuilder = new StringBuilder();

                    if (paragraph != null)
                    {
                        foreach (OpenXmlElement element in paragraph.ToList())
                        {
                            if (element is Run)
                            {
                                foreach (OpenXmlElement e in element.ToList())
                                {
                                    if (e is Text)
                                    {
                                        stringBuilder.Append(((Text)e).Text);
                                    }
                                    else if (e is CarriageReturn)
                                    {
                                        stringBuilder.Append(Environment.NewLine);
                                    }
                                }
                            }
                        }
                    }

                    wordParagraph.Append(wordParagraph.Length > 0 ? Environment.NewLine : string.Empty).Append(stringBuilder);
                }
            }

            return wordParagraph.ToString();
        }

        /// <summary>
        /// Creates the text paragraph.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="text">The text.</param>
        /// <param name="bookmarkId">The bookmark ID.</param>
        /// <param name="bookmarkRef">The bookmark reference.</param>
        /// <param name="bookmarkId2">The bookmark ID2.</param>
        /// <param name="bookmarkRef2">The bookmark reference2.</param>
        /// <param name="generateBookmark">if set to <c>true</c> [generate bookmark].</param>
        /// <param name="generateBookmark2">if set to <c>true</c> [generate bookmark2].</param>
        /// <returns></returns>
        private static OpenXmlElement CreateTextParagraph(string style, string text, int? bookmarkId, ref string bookmarkRef, bool generateBookmark, int? bookmarkId2, ref string bookmarkRef2, bool generateBookmark2)
        {
            bookmarkRef = !bookmarkId.HasValue ? string.Empty : string.IsNullOrEmpty(bookmarkRef) ? GetNewBookmarkRef() : bookmarkRef;
            bookmarkRef2 = !bookmarkId2.HasValue ? string.Empty : string.IsNullOrEmpty(bookmarkRef2) ? GetNewBookmarkRef() : bookmarkRef2;

            Paragraph paragraph = new Paragraph(
                                    new ParagraphProperties(
                                       new ParagraphStyleId() { Val = style }
                                    )
                                );

            if (bookmarkId.HasValue)
            {
                paragraph.Append(
                    new BookmarkStart() { Id = bookmarkId.ToString(), Name = bookmarkRef }
                );
            }

            if (bookmarkId2.HasValue)
            {
                paragraph.Append(
                    new BookmarkStart() { Id = bookmarkId2.ToString(), Name = bookmarkRef2 }
                );
            }

            Run run = new Run();
            paragraph.Append(run);

            text = Almevan.Shared.Util.XmlUtil.SanitizeXmlString(text);

            foreach (string line in !string.IsNullOrEmpty(text) ? Regex.Split(text, Environment.NewLine) : new string[] { text })
            {
                if (run.Count() > 0)
                {
                    run.Append(
                        new CarriageReturn()
                    );
                }

                run.Append(
                    new Text() { Space = SpaceProcessingModeValues.Preserve, Text = line }
                );
            }

            if (bookmarkId.HasValue)
            {
                paragraph.Append(
                    new BookmarkEnd() { Id = bookmarkId.ToString() }
                );
            }

            if (bookmarkId2.HasValue)
            {
                paragraph.Append(
                    new BookmarkEnd() { Id = bookmarkId2.ToString() }
                );
            }

            return paragraph;
        }

        /// <summary>
        /// Creates the place holder paragraph.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="text">The text.</param>
        /// <param name="bookmarkId">The bookmark ID.</param>
        /// <param name="bookmarkRef">The bookmark reference.</param>
        /// <param name="sdtAlias">The SDT alias.</param>
        /// <param name="sdtTag">The SDT tag.</param>
        /// <param name="sdtId">The SDT ID.</param>
        /// <param name="placeHolderId">The place holder ID.</param>
        /// <param name="generateBookmark">if set to <c>true</c> [generate bookmark].</param>
        /// <returns></returns>
        private static OpenXmlElement CreatePlaceHolderParagraph(string style, string text, int? bookmarkId, ref string bookmarkRef, string sdtAlias, string sdtTag, ref int sdtId, out string placeHolderId, bool generateBookmark)
        {
            sdtId = sdtId == -1 ? GetNewSdtId() : sdtId;
            bookmarkRef = !bookmarkId.HasValue ? string.Empty : string.IsNullOrEmpty(bookmarkRef) ? GetNewBookmarkRef() : bookmarkRef;
            placeHolderId = Guid.NewGuid().ToString().Replace("-", string.Empty);

            SdtBlock paragraph = new SdtBlock(
                                        new SdtProperties(
                                            new SdtAlias() { Val = sdtAlias },
                                            new Tag() { Val = sdtTag },
                                            new SdtId() { Val = sdtId },
                                            new SdtPlaceholder(
                                                new DocPartReference() { Val = placeHolderId }
                                            ),
                                            new ShowingPlaceholder()
                                        )
                                );

            SdtContentBlock sdtContentBlock = new SdtContentBlock();
            paragraph.Append(sdtContentBlock);

            if (bookmarkId.HasValue)
            {
                sdtContentBlock.Append(
                    new BookmarkStart() { Id = bookmarkId.ToString(), Name = bookmarkRef }
                );
            }

            text = Almevan.Shared.Util.XmlUtil.SanitizeXmlString(text);
            sdtContentBlock.Append(
                new Paragraph(
                    new Run(
                        new RunProperties(
                            new RunStyle() { Val = style }
                        ),
                        new Text() { Space = SpaceProcessingModeValues.Preserve, Text = text }
                    )
                )
            );

            if (bookmarkId.HasValue)
            {
                sdtContentBlock.Append(
                    new BookmarkEnd() { Id = bookmarkId.ToString() }
                );
            }
            return paragraph;
        }

        /// <summary>
        /// Checks the table contains bookmark.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="bookmarkRef">The bookmark reference.</param>
        /// <param name="exact">if set to <c>true</c> [exact].</param>
        /// <returns></returns>
        private static bool CheckTableContainsBookmark(OpenXmlElement table, string bookmarkRef, bool exact)
        {
            string result = GetBookmarkInTable(table);

            if (!string.IsNullOrEmpty(result))
            {
                return !exact ? result.Contains(bookmarkRef) : result == bookmarkRef;
            }

            return false;
        }

        /// <summary>
        /// Gets the bookmark in table.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <returns></returns>
        private static string GetBookmarkInTable(OpenXmlElement table)
        {
            if (table != null && table.Count() > 2)
            {
                OpenXmlElement curElement = table.ElementAt(1);

                if (curElement is BookmarkStart)
                {
                    return ((BookmarkStart)curElement).Name.ToString();
                }
                else
                {
                    curElement = table.ElementAt(2);

                    if (curElement is TableRow && curElement.Count() > 1)
                    {
                        curElement = curElement.ElementAt(1);

                        if (curElement is TableCell && curElement.Count() > 1)
                        {
                            var paragraph = curElement.ElementAt(1) as Paragraph;

                            var bookmarkStarts = paragraph?.Where(b => b is BookmarkStart).Select(b => b as BookmarkStart).ToList() ?? new List<BookmarkStart>();
                            var bookmarkEnds = paragraph?.Where(b => b is BookmarkEnd).Select(b => b as BookmarkEnd).ToList() ?? new List<BookmarkEnd>();

                            if (bookmarkStarts.Count == 1)
                            {
                                return bookmarkStarts[0].Name;
                            }
                            else if (bookmarkStarts.Count > 1)
                            {
                                foreach (BookmarkStart bookmarkStart in bookmarkStarts)
                                {
                                    if (!bookmarkEnds.Any(p => p.Id.Value == bookmarkStart.Id.Value))
                                    {
                                        return bookmarkStart.Name;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Determines whether [is bookmarked table row] [the specified table row].
        /// </summary>
        /// <param name="tableRow">The table row.</param>
        /// <param name="sequenceColumnIndex">Index of the sequence column.</param>
        /// <param name="sequence">The sequence.</param>
        /// <returns>
        ///   <c>true</c> if [is bookmarked table row] [the specified table row]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsBookmarkedTableRow(TableRow tableRow, int sequenceColumnIndex, int sequence)
        {
            List<TableCell> tableCells = tableRow.Where(c => c is TableCell).Select(c => c as TableCell).ToList();

            return tableCells.Count() > sequenceColumnIndex && tableCells[sequenceColumnIndex].InnerText == sequence.ToString();
        }

        /// <summary>
        /// Gets the sub table row.
        /// </summary>
        /// <param name="tableRow">The table row.</param>
        /// <param name="sequenceColumnIndex">Index of the sequence column.</param>
        /// <returns></returns>
        private static List<TableRow> GetSubTableRow(TableRow tableRow, int sequenceColumnIndex)
        {
            var cells = tableRow.Where(c => c is TableCell).Select(c => c as TableCell).ToList();

            if (cells.Count > sequenceColumnIndex)
            {
                var cellParagraphCount = cells[sequenceColumnIndex].Where(p => p is Paragraph).Count();
                if (cellParagraphCount <= 1)
                {
                    return new List<TableRow> { tableRow };
                }
                else
                {
                    List<TableRow> result = new List<TableRow>();

                    var sourceParagraphs = cells[sequenceColumnIndex].Where(p => p is Paragraph);
                    var indexSequence = 0;
                    while (indexSequence < sourceParagraphs.Count())
                    {
                        TableRow newTableRow = new TableRow();
                        result.Add(newTableRow);

                        // If tableRow contains table row properties
                        if (tableRow.ElementAt(0) is TableRowProperties)
                        {
                            newTableRow.Append(tableRow.ElementAt(0).CloneNode(true));
                        }

                        for (var indexCell = 0; indexCell < cells.Count; indexCell++)
                        {
                            var newCell = cells[indexCell].CloneNode(false);
                            newTableRow.Append(newCell);

                            var paragraphOffset = 0;
                            // If tableCell contains table cell properties
                            if (cells[indexCell].Count() > 0
                                && cells[indexCell].ElementAt(0) is TableCellProperties)
                            {
                                newCell.Append(cells[indexCell].ElementAt(0).CloneNode(true));
                                paragraphOffset = 1;
                            }

                            var paragraph = cells[indexCell].Where(p => p is Paragraph)
                                .Where(p => cells[indexCell].ToList().IndexOf(p) == (indexSequence + paragraphOffset))
                                .FirstOrDefault();

                            if (paragraph != null)
                            {
                                newCell.Append(paragraph.CloneNode(true));
                            }
                            else
                            {
                                newCell.Append(new Paragraph());
                            }
                        }

                        indexSequence++;
                    }

                    return result;
                }
            }

            return new List<TableRow>();
        }
    }
}
