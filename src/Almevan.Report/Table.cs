/*
 * Builds one WordprocessingML table in memory and hands it to the caller as an OpenXML element.
 * The constructor lays down the child order that the other methods rely on: table properties, an
 * optional BookmarkStart, an empty grid, and an optional BookmarkEnd. AddColumn grows the grid and
 * the header row, AddRow appends data rows whose cell widths come from the grid, and
 * GetLastRowElement pads the last row so a cell can be filled directly. Columns must therefore be
 * added before rows. New rows are inserted just before a trailing BookmarkEnd so the bookmark
 * keeps enclosing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using A = DocumentFormat.OpenXml.Drawing;
using D = DocumentFormat.OpenXml.VariantTypes;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml;
using Almevan.Report.Util;

namespace Almevan.Report
{
    /// <summary>
    /// Represents a specific <see cref="Table"/> element within
    /// the global context of the word document.
    /// </summary>
    public class Table
    {
        #region private vars

        /// <summary>
        /// Every method edits this element in place; its children run in the order properties,
        /// optional BookmarkStart, grid, rows, optional BookmarkEnd.
        /// </summary>
        private DocumentFormat.OpenXml.Wordprocessing.Table _content;
        /// <summary>
        /// Kept so WriteBookmarkEnd can close the bookmark the constructor opened; null means the
        /// table has no bookmark.
        /// </summary>
        private int? _bookmarkId;
        /// <summary>
        /// Cache behind ContainsBookmark; null until the property is first read.
        /// </summary>
        private bool? _containsBookmark;
        /// <summary>
        /// Set on the first read of TableGrid or TableProperties by searching the children of
        /// _content.
        /// </summary>
        private TableGrid _tableGrid;
        private TableProperties _tableProperties;

        #endregion private vars

        #region contructor

        /// <summary>
        /// Initializes a new instance of <see cref="Table"/>.
        /// </summary>
        public Table(string style, int width, TableWidthUnitValues widthType, bool noBorder, JustificationValues justification,
            int indentation, string look)
            : this(style, width, widthType, noBorder, justification, indentation, look, null, string.Empty, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Table"/>.
        /// </summary>
        public Table(string style, int width, TableWidthUnitValues widthType, bool noBorder, JustificationValues justification, int indentation,
            string look, int? bookmarkId, string bookmarkRef, bool writeBookmarkEnd)
        {
            _bookmarkId = bookmarkId;
            // The indentation reuses the table width's unit, and the width is written as a string,
            // as the schema's width attribute expects.
            _content = new DocumentFormat.OpenXml.Wordprocessing.Table(
                                        new TableProperties(
                                            new TableStyle() { Val = style },
                                            new TableWidth { Width = width.ToString(), Type = widthType },
                                            new Justification { Val = justification },
                                            new TableIndentation { Width = indentation, Type = widthType },
                                            new TableLook() { Val = look }
                                        ));
            // The BookmarkStart sits between the properties and the grid, so it comes before every
            // row added later.
            if (bookmarkId.HasValue)
            {
                _content.Append(
                    new BookmarkStart()
                    {
                        Id = bookmarkId.ToString(),
                        Name = bookmarkRef
                    });
            }
            // Reaching the properties through the TableProperties property finds the element
            // created just above and caches it for later reads; each of the six edges is set to
            // None with zero size.
            if (noBorder)
            {
                TableProperties.Append(
                    new TableBorders(
                        new TopBorder()
                        {
                            Val = BorderValues.None,
                            Size = 0,
                            Space = 0,
                            Color = "auto"
                        },
                        new LeftBorder()
                        {
                            Val = BorderValues.None,
                            Size = 0,
                            Space = 0,
                            Color = "auto"
                        },
                        new BottomBorder()
                        {
                            Val = BorderValues.None,
                            Size = 0,
                            Space = 0,
                            Color = "auto"
                        },
                        new RightBorder()
                        {
                            Val = BorderValues.None,
                            Size = 0,
                            Space = 0,
                            Color = "auto"
                        },
                        new InsideHorizontalBorder()
                        {
                            Val = BorderValues.None,
                            Size = 0,
                            Space = 0,
                            Color = "auto"
                        },
                        new InsideVerticalBorder()
                        {
                            Val = BorderValues.None,
                            Size = 0,
                            Space = 0,
                            Color = "auto"
                        }
                    )
                );
            }

            // The grid starts with no columns. AddColumn decides whether a header row is needed
            // from the grid's position relative to the end of the children, so it must remain the
            // last child apart from BookmarkEnd.
            _content.Append(
                    new TableGrid()
                );
            // When writeBookmarkEnd is false, the end can be appended later through
            // WriteBookmarkEnd. The short constructor passes a null id, so it writes neither
            // marker.
            if (writeBookmarkEnd && bookmarkId.HasValue)
            {
                _content.Append(
                    new BookmarkEnd()
                    {
                        Id = bookmarkId.ToString()
                    });
            }
        }

        #endregion contructor

        #region private properties

        /// <summary>
        /// True when a direct child is a BookmarkEnd. AddColumn and AddRow then insert rows before
        /// the last child instead of appending them.
        /// </summary>
        private bool ContainsBookmark
        {
            get
            {
                // The value is computed once and never refreshed, so a BookmarkEnd appended after
                // the first read does not change it.
                if (!_containsBookmark.HasValue)
                {
                    if (_content != null)
                    {
                        // Only the end marker counts: a table with just a BookmarkStart reports
                        // false, and its rows are appended at the end.
                        _containsBookmark = _content.Where(e => e is BookmarkEnd).Any();
                    }
                    else
                    {
                        _containsBookmark = false;
                    }
                }
                return _containsBookmark.Value;
            }
        }

        private TableProperties TableProperties
        {
            get
            {
                if (_tableProperties == null && _content != null)
                {
                    _tableProperties = _content.Where(e => e is TableProperties)
                    .Select(e => e as TableProperties).FirstOrDefault();
                }
                return _tableProperties;
            }
        }

        private TableGrid TableGrid
        {
            get
            {
                if (_tableGrid == null && _content != null)
                {
                    _tableGrid = _content.Where(e => e is TableGrid)
                    .Select(e => e as TableGrid).FirstOrDefault();
                }
                return _tableGrid;
            }
        }

        /// <summary>
        /// Position among all children, not among rows alone, and -1 when no row exists; it is
        /// recomputed on every read. With a BookmarkStart, the first row sits at 3.
        /// </summary>
        private int FirstRowIndex
        {
            get
            {
                if (_content != null)
                {
                    var firstRow = _content.Where(e => e is TableRow).FirstOrDefault();
                    if (firstRow != null)
                    {
                        return _content.ToList().IndexOf(firstRow);
                    }
                }
                return -1;
            }
        }

        /// <summary>
        /// Same as FirstRowIndex but for the last row. Rows are appended or inserted only before
        /// the trailing BookmarkEnd, so the rows lie between these two indexes.
        /// </summary>
        private int LastRowIndex
        {
            get
            {
                if (_content != null)
                {
                    OpenXmlElement lastRow = _content.Where(e => e is TableRow).LastOrDefault();
                    if (lastRow != null)
                    {
                        return _content.ToList().IndexOf(lastRow);
                    }
                }
                return -1;
            }
        }

        #endregion private methods

        #region public methods

        public void AddColumn(string title, int width, TableWidthUnitValues widthType)
        {
            // An id of 0 fails the positive-id test below, so no bookmark is written in the header
            // cell.
            this.AddColumn(title, width, widthType, 0, null);
        }

        public void AddColumn(string title, int width, TableWidthUnitValues widthType, int bookmarkId, string bookmarkName)
        {
            // The constructor always creates the grid, so this check only fails for a table
            // without one.
            if (TableGrid != null)
            {
                TableGrid.Append(new GridColumn() { Width = width.ToString() });
                // With an empty title, only the grid grows and no row receives a cell for this
                // column.
                if (!string.IsNullOrEmpty(title))
                {
                    // Despite the name, this holds the grid's position among the children.
                    int lastRowIndex = _content.ToList().IndexOf(TableGrid);
                    int contentQuantity = _content.Count();
                    int expectedContentQuantity;
                    if (!ContainsBookmark)
                    {
                        expectedContentQuantity = 1;
                    }
                    else
                    {
                        expectedContentQuantity = 2;
                    }
                    // The grid being last, or only followed by BookmarkEnd, means there are no
                    // rows yet, so a header row is created. Example: properties, BookmarkStart,
                    // grid, BookmarkEnd gives 2 == 4 - 2, and the row is inserted at 3.
                    if (lastRowIndex == contentQuantity - expectedContentQuantity)
                    {
                        if (ContainsBookmark)
                        {
                            _content.InsertAt(new TableRow(), _content.Count() - 1);
                        }
                        else
                        {
                            _content.Append(new TableRow());
                        }
                    }

                    var bookMark = new Paragraph();
                    // Both a positive id and a name are required; otherwise the header paragraph
                    // holds only the title.
                    if (bookmarkId > 0 && !string.IsNullOrEmpty(bookmarkName))
                    {
                        bookMark.Append(
                            new BookmarkStart { Id = bookmarkId.ToString(), Name = bookmarkName });

                        bookMark.Append(
                            new BookmarkEnd { Id = bookmarkId.ToString() });
                    }

                    bookMark.Append(
                        new Run(
                            new Text(title)
                        ));

                    // The first row serves as the header row, so every titled column adds its
                    // header cell there.
                    _content.ElementAt(FirstRowIndex).Append(new TableCell(
                                new TableCellProperties(new TableCellWidth() { Width = width.ToString(), Type = widthType }),
                                bookMark
                             ));

                    // Every later row gets an empty cell of the same width, so each row has a cell
                    // for the new column.
                    for (int i = FirstRowIndex + 1; i <= LastRowIndex; i++)
                    {
                        _content.ElementAt(i).Append(
                            new TableCell(
                                    new TableCellProperties(
                                            new TableCellWidth() { Width = width.ToString(), Type = widthType }),
                                    new Paragraph()
                                 ));
                    }
                }
            }
        }

        public void AddRow(params IElement[] values)
        {
            if (TableGrid != null)
            {
                var widths = new List<StringValue>();
                // Widths are copied as strings from the grid in column order; with no columns, the
                // row is still added but stays empty.
                foreach (var element in TableGrid)
                {
                    if (element is GridColumn)
                    {
                        widths.Add(((GridColumn)element).Width);
                    }
                }

                // The row is placed before any cells are built, so an empty call adds an empty
                // row.
                var row = new TableRow();
                if (ContainsBookmark)
                {
                    //Insert a new row just before BookmarkEnd.
                    _content.InsertAt(row, _content.Count() - 1);
                }
                else
                {
                    _content.Append(row);
                }

                // Cells always use twentieths of a point, whatever unit the columns were given.
                var widthType = TableWidthUnitValues.Dxa;
                int valuesCount = values.Count();
                for (int i = 0; i < valuesCount; i++)
                {
                    // Values beyond the number of grid columns are ignored.
                    if (widths.Count > i)
                    {
                        // Values of any other type produce no cell, so later values shift left.
                        // Example: with 3 columns and values Text, other, Text, the row gets 2
                        // cells, sized widths[0] and widths[2].
                        if (values[i] is TextElement)
                        {
                            TextElement textElement = (TextElement)values[i];
                            row.Append(
                                    new TableCell(
                                        new TableCellProperties(
                                            new TableCellWidth() { Width = widths[i], Type = widthType }),
                                        new Paragraph(
                                            new Run(
                                                new Text(textElement.Text) { Space = SpaceProcessingModeValues.Preserve })
                                        )));
                        }
                        else if (values[i] is HyperlinkElement)
                        {
                            HyperlinkElement hyperlinkElement = (HyperlinkElement)values[i];
                            row.Append(
                                    new TableCell(
                                        new TableCellProperties(
                                            new TableCellWidth() { Width = widths[i], Type = widthType }),
                                        new Paragraph(
                                            new Run(
                                                    new Text() { Space = SpaceProcessingModeValues.Preserve, Text = hyperlinkElement.Prefix }
                                                ),
                                            new Hyperlink(
                                                        new Run(
                                                                new RunProperties(
                                                                    new RunStyle() { Val = "Hyperlink" },
                                                                    new NoProof(),
                                                                    new WebHidden()
                                                                ),
                                                                new Text() { Space = SpaceProcessingModeValues.Preserve, Text = hyperlinkElement.Hyperlink }
                                                            )
                                                    )
                                                    {
                                                        // The anchor names a bookmark inside the document;
                                                        // the link text is shown between the prefix and
                                                        // suffix runs.
                                                        Anchor = hyperlinkElement.PageRef,
                                                        History = new OnOffValue(true)
                                                    },
                                            new Run(
                                                    new Text() { Space = SpaceProcessingModeValues.Preserve, Text = hyperlinkElement.Suffix }
                                                )
                                        )));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pads the last row with cells until index columnId exists, then returns that cell so the
        /// caller can fill it.
        /// </summary>
        public OpenXmlElement GetLastRowElement(int columnId)
        {
            // Properties and grid occupy positions 0 and 1, so an index above 1 means at least one
            // row exists.
            if (TableGrid != null && LastRowIndex > 1)
            {
                var widths = new List<int>();
                foreach (var element in TableGrid)
                {
                    if (element is GridColumn)
                    {
                        // Widths were stored from int.ToString in AddColumn, so parsing them back
                        // gives the column widths in grid order.
                        widths.Add(int.Parse(((GridColumn)element).Width));
                    }
                }

                var lastRow = _content.ElementAt(LastRowIndex);
                int i = 0;

                // Example: an empty last row and columnId 2 give two cells with empty paragraphs,
                // sized widths[0] and widths[1], then a bare cell sized widths[2], which is
                // returned.
                while (lastRow.Count() < columnId + 1)
                {
                    // Cells before the target get an empty paragraph; the target cell gets only
                    // its properties, and its content is left to the caller.
                    if (lastRow.Count() < columnId)
                    {
                        lastRow.Append(
                                    new TableCell(
                                        new TableCellProperties(
                                            new TableCellWidth() { Width = widths[i].ToString(), Type = TableWidthUnitValues.Dxa }),
                                        DocumentUtil.CreateTextParagraph(string.Empty, string.Empty))
                            );
                    }
                    else
                    {
                        lastRow.Append(
                                new TableCell(
                                    new TableCellProperties(
                                        new TableCellWidth() { Width = widths[i].ToString(), Type = TableWidthUnitValues.Dxa }))
                            );
                    }

                    // i counts the cells appended in this call, and that count picks the width
                    // from the grid.
                    i++;
                }

                return lastRow.ElementAt(columnId);
            }
            // Without rows, the caller receives a new cell that is not attached to the table.
            return new TableCell();
        }

        /// <summary>
        /// Appends the closing marker for the constructor's bookmark, typically after the rows are
        /// added. No check is made for an existing BookmarkEnd. If ContainsBookmark was already
        /// read as false, later rows are appended after this marker.
        /// </summary>
        public void WriteBookmarkEnd()
        {
            if (_content != null && _bookmarkId.HasValue)
            {
                _content.Append(
                    new BookmarkEnd()
                    {
                        Id = _bookmarkId.Value.ToString()
                    });
            }
        }

        /// <summary>
        /// Returns the live element held in _content, so changes made through this object
        /// afterwards still reach it.
        /// </summary>
        public OpenXmlElement GetOpenXmlElement()
        {
            return _content;
        }

        #endregion public methods
    }
}
